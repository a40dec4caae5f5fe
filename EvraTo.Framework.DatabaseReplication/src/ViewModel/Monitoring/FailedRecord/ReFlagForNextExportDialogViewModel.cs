/*
 * Shows a confirmation dialog listing failed replication records and sends the records the user
 * selects back to the replication API to be flagged again. RefreshAsync reads a parent callback
 * and a list of record ids from a dictionary parameter, joins the ids into a comma-separated
 * string and loads the matching records into ReflagRecordList. Selection changes on that list
 * re-evaluate CanSave, so the save command is enabled only while at least one record is selected.
 * Saving builds one request per selected record, tags it with the current user's id, alerts the
 * outcome, runs the parent callback only on success and closes the dialog either way.
 */
namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.FailedRecord
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Replication;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Re-flag For Next Export Dialog ViewModel
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class ReFlagForNextExportDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Action to continue refresh parent after dialog closed
        /// </summary>
        private System.Action RefreshParentAfterSave;

        /// <summary>
        /// The re-flag record list
        /// </summary>
        private SpecialisedObservableCollection<FailedRecordDetail> _reflagRecordList;

        /// <summary>
        /// The save command
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion Private Members

        #region Public Properties

        /// <summary>
        /// Gets the Re-flag Record List property
        /// </summary>
        /// <value>
        /// Re-flag Record List property type of <seealso cref="SpecialisedObservableCollection<FailedRecordDetail>"/>.
        /// </value>
        public SpecialisedObservableCollection<FailedRecordDetail> ReflagRecordList
        {
            get => _reflagRecordList;
            set => Set(() => ReflagRecordList, ref _reflagRecordList, value);
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion Public Properties

        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReFlagForNextExportDialogViewModel"/> class.
        /// </summary>
        public ReFlagForNextExportDialogViewModel()
          : base("Confirmation For Re-Flagging", "Confirmation For Re-Flagging", null)
        {
        }

        #endregion Constructor/Destructor

        #region Private Methods

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            return ReflagRecordList != null
                && ReflagRecordList.SelectedItems != null
                && ReflagRecordList.SelectedItems.Any();

        }

        /// <summary>
        /// Save Internal Void Operation.
        /// </summary>
        private void Save()
        {
            // Save is the command's synchronous callback, so the task is discarded and the command
            // returns while SaveAsync carries on.
            Task ignored = SaveAsync();
        }

        #endregion Private  Methods

        #region Public Methods

        /// <summary>
        /// Record detail save task.
        /// </summary>
        /// <returns></returns>
        private async Task SaveAsync()
        {
            // The selection is checked again here, so a call with nothing selected sends no
            // request and leaves the dialog open.
            if (CanSave())
            {
                List<ReflagFailedRecordRequest> reflagFailedRecordList = new List<ReflagFailedRecordRequest>();
                // Each selected record becomes one request carrying its unique identifier value as
                // the primary key, plus its site id and table name.
                reflagFailedRecordList.AddRange(ReflagRecordList.SelectedItems.Select(x => new ReflagFailedRecordRequest()
                {
                    PrimaryKeyValue = x.UniqueIdentifierValue,
                    SiteId = x.SiteId,
                    TableName = x.TableName
                }));

                AddIsBusy();
                // An earlier token is released before a new one is created, so this call runs
                // under its own token.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                // Stays false when the call is cancelled, so a cancelled save is reported with the
                // warning alert.
                bool result = false;
                try
                {
                    var _user = await VMService.UserSessionData.GetCurrentUser();
                    // When no current user is returned, an empty string is sent as the user id.
                    result = await VMService.DataService.ReplicationCoreAPI.ReflagFailedRecord(reflagFailedRecordList, _user?.UserId ?? "", cancelToken);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    // Runs in finally so the busy count added above is removed even when the call
                    // throws or is cancelled.
                    RemoveIsBusy();
                }
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Re-flag conflict saved successfully.");
                    // The parent is refreshed only after a successful re-flag.
                    RefreshParentAfterSave?.Invoke();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Re-flag conflict failed.");
                }
                // The dirty flag is cleared and the dialog closed whether or not the re-flag
                // succeeded.
                ClearIsDirty();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// On selected item changed.
        /// </summary>
        private void OnSelectedItemChanged()
        {
            // Attached to the list's OnSelectedItemsChanged in RefreshAsync, so every selection
            // change re-evaluates CanSave.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The command is created lazily on the first read of SaveCommand; before that there is
            // nothing to notify.
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// This method will be invoked when a refresh is requested.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            string failedRecordIds = string.Empty;
            if (parameter != null)
            {
                var input = parameter as Dictionary<string, object>;
                this.RefreshParentAfterSave = input["Action"] as System.Action;

                // Anything other than a List<long> yields null here, leaving the id string empty
                // so nothing is loaded.
                var idList = input["FailedRecordIds"] as List<long>;
                if (idList != null && idList.Any())
                {
                    foreach (var item in idList)
                        failedRecordIds += "," + item.ToString();

                    // Every id is prefixed with a comma, so the leading one is trimmed: ids 5, 12
                    // and 40 build ",5,12,40", which becomes "5,12,40".
                    failedRecordIds = failedRecordIds.Trim(',');
                }
            }

            // A new list is created on each refresh, dropping earlier records and their selection,
            // and the handler is attached to this new instance.
            ReflagRecordList = new SpecialisedObservableCollection<FailedRecordDetail>();

            ReflagRecordList.OnSelectedItemsChanged += OnSelectedItemChanged;

            // With no parameter or no ids the list stays empty and CanSave stays false.
            if (!string.IsNullOrWhiteSpace(failedRecordIds))
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                try
                {
                    var result = await VMService.DataService.ReplicationCoreAPI.GetTablesWithPKForFailedRecord(failedRecordIds, cancelToken);
                    // A null or empty result leaves the list empty.
                    if (result != null && result.Any())
                    {
                        ReflagRecordList.AddRange(result);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            // Closing is refused while the navigation context is busy, that is during loading or
            // saving.
            return NavigationContext != null && !NavigationContext.IsBusy;
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (ReflagRecordList != null)
            {
                ReflagRecordList.Clear();
                ReflagRecordList = null;
            }

            if (RefreshParentAfterSave != null)
            {
                RefreshParentAfterSave = null;
            }


            // Cleared so a later read of SaveCommand builds a new command.
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion Public Methods
    }
}

/*
 * Lets the user enter one comment and save it against a set of event log ids for one site through
 * the replication API. Refresh must run first with a dictionary holding the ids, the site id and a
 * parent callback. Editing Comment marks the view dirty and re-queries Save. Save sends the
 * request, reports the outcome, runs the callback only on success, and then closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs
{
    public class AddEventLogCommentDialogViewModel:BaseNavigationViewModel
    {
        /// <summary>
        /// Read from the "Action" key in Refresh, invoked only after a successful save, and dropped
        /// in Cleanup.
        /// </summary>
        private Action RefreshParentAfterSave;
        /// <summary>
        /// Filled by Refresh from the "EventLogIds" and "SiteId" keys and sent unchanged in the
        /// save request.
        /// </summary>
        private List<long> _eventLogIds;
        private int _siteId;
        #region Variables
        private string _comment;
        #endregion

        #region Commands
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        #endregion

        #region Contructor
        public AddEventLogCommentDialogViewModel() : base("Add Comment", "Add Comment")
        {
        }
        #endregion

        #region Property

        public string Comment
        {
            get { return _comment; }
            set
            {
                // Set returns true only when the value actually changes, so re-entering the same
                // text neither re-queries the commands nor marks the view dirty.
                if (Set(() => Comment, ref _comment, value))
                {
                    RaiseCommandChanges();
                    AddIsDirty();
                }
            }

        }
        #endregion

        #region Commands

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel)); }
        }
        #endregion

        #region Method
        private void Cancel()
        {
            // The dirty mark added by the Comment setter is removed before Close, so cancelling
            // does not leave the typed text counted as a pending change.
            RemoveIsDirty();
            Close();
        }

        private bool CanSave()
        {
            // For example, a comment of "   " keeps Save disabled even when dirty, while typed
            // text enables it once the setter has marked the view dirty.
            return !string.IsNullOrWhiteSpace(Comment) && IsDirty == true; 
        }

        /// <summary>
        /// Wraps the task-returning save in a void handler that RelayCommand can call.
        /// </summary>
        private async void Save()
        {
            await SaveEventLogDetail();
        }
        #endregion

        #region Save

        private async System.Threading.Tasks.Task SaveEventLogDetail()
        {
            bool result = false;
            // Releasing the previous token before creating a new one gives each save its own
            // cancellation token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();

            try
            {
                var request = new EventLogsCommentRequest
                {
                    eventLogIds = _eventLogIds,
                    comment = Comment,
                    SiteId   = _siteId
                };


                result = await VMService.DataService.ReplicationCoreAPI.UpdateEventLogsComment(request, token);
            }
            catch (OperationCanceledException)
            {
                // Operation canceled, just ignore and allow to return
            }


            // Runs after both a completed and a cancelled call because the catch swallows
            // cancellation. A cancelled call leaves result false, so it takes the failure branch.
            RemoveIsBusy();

            // Both branches clear the dirty mark and close, so the dialog closes whether or not
            // the save succeeded.
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Event logs comment saved successfully.");
                

                if (RefreshParentAfterSave != null) { RefreshParentAfterSave(); }

                ClearIsDirty();

                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Event logs save failed!");

                ClearIsDirty();

                CloseAfterSave();
            }

        }


        #endregion


        #region Override

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        protected override void Refresh(object parameter)
        {
            // A null parameter skips everything, including base.Refresh and the title reset.
            if (!ReferenceEquals(parameter, null))
            {
                var permitParameter = parameter as Dictionary<string, object>;
                if (permitParameter != null)
                {
                    // The indexer needs all three keys to be present, and "SiteId" must hold a
                    // boxed int for the cast. "Action" and "EventLogIds" become null when they
                    // hold another type.
                    RefreshParentAfterSave = permitParameter["Action"] as Action;
                    _eventLogIds = permitParameter["EventLogIds"] as List<long>;
                    _siteId = (int)permitParameter["SiteId"];
                }


                Title = "Add Comment";
                Description = "Add Comment";
                base.Refresh(parameter);
                RaiseCommandChanges();
            }
        }

        public override bool CanClose()
        {
            // Closing is allowed only while a navigation context exists and it is not busy.
            return NavigationContext != null && !NavigationContext.IsBusy;
        }

        public override void Cleanup()
        {
            // Dropping the callback and the commands means this view model no longer holds the
            // parent's delegate. The commands are rebuilt lazily if they are read again.
            if (!ReferenceEquals(RefreshParentAfterSave, null)) { RefreshParentAfterSave = null; }

            _saveCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}

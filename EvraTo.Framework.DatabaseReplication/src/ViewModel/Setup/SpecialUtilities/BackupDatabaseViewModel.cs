/*
 * Lets a user request a database backup, shows the shared folders backups go to, and lists past
 * backups, optionally filtered by request number. RefreshAsync resolves the machine name, fetches
 * the backup shared paths and the current user, and then starts loading the history. Each async
 * operation releases the current cancellation token before taking a new one and wraps its API call
 * in AddIsBusy/RemoveIsBusy. Starting a backup asks the API for a request number, reports the
 * outcome in a dialog, and reloads the history only when that dialog closes with true.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.SpecialUtilities
{
    public class BackupDatabaseViewModel : BaseNavigationViewModel
    {
        #region Properties

        /// <summary>
        /// Filled by RefreshAsync from the shared path entry whose type contains "DatabaseBackup".
        /// </summary>
        private string _databaseSharedPath;
        public string DatabaseSharedPath
        {
            get { return _databaseSharedPath; }
            set { Set(() => DatabaseSharedPath, ref _databaseSharedPath, value); }
        }

        private string _replicationSharedPath;
        public string ReplicationSharedPath
        {
            get { return _replicationSharedPath; }
            set { Set(() => ReplicationSharedPath, ref _replicationSharedPath, value); }
        }

        /// <summary>
        /// Stays null until RefreshAsync loads the session user; BackupDatabaseAsync then sends
        /// "Manual" in place of a display name.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.User _user = null;

        private int? _requestNumber = null;
        public int? RequestNumber
        {
            get { return _requestNumber; }
            set
            {
                // Set returns true only when the value actually changes, so command states are
                // re-raised only on a real change of the filter.
                if (Set(() => RequestNumber, ref _requestNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private SpecialisedObservableCollection<DatabaseBackupHistoryDetailViewModel> _backupHistoryList;
        public SpecialisedObservableCollection<DatabaseBackupHistoryDetailViewModel> BackupHistoryList
        {
            get { return _backupHistoryList; }
            set { Set(() => BackupHistoryList, ref _backupHistoryList, value); }
        }
        #endregion

        #region Commands

        private RelayCommand _backupDatabaseCommand;
        /// <summary>
        /// Created lazily with no CanExecute delegate, so the command is always enabled.
        /// </summary>
        public RelayCommand BackupDatabaseCommand { get { return _backupDatabaseCommand ?? (_backupDatabaseCommand = new RelayCommand(Backup)); } }


        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchDatabaseBackupHistory)); }
        }
        #endregion

        #region Constructor
        public BackupDatabaseViewModel()
            : base("Backup Database", "Backup Database", new ResourceIcon("BackupDatabaseGeometry"))
        { }
        #endregion
        #region Methods


        private void SearchDatabaseBackupHistory()
        {
            // The returned task is discarded because a RelayCommand action cannot be awaited.
            var t = GetDatabaseBackupHistoryList();
        }

        private async Task GetDatabaseBackupHistoryList()
        {
            // The list is reset before the query, so rows from an earlier search do not remain
            // when the new call returns nothing.
            if (BackupHistoryList != null)
                BackupHistoryList.Reset();

            AddIsBusy();
            // Releasing the current token before getting a new one gives this query its own token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            List<DatabaseBackupHistoryDetail> result = null;
            try
            {
                result = await VMService.DataService.ReplicationCoreAPI.GetDatabaseBackupHistoryList(RequestNumber, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Each detail is wrapped in a row view model that shares this view's
            // NavigationContext.
            if (result != null && result.Any())
                BackupHistoryList.AddRange(result.Select(x => new DatabaseBackupHistoryDetailViewModel(x, NavigationContext, false)));
        }

        private void Backup()
        {
            var t = BackupDatabaseAsync();
        }

        private async Task BackupDatabaseAsync()
        {
            ReplicationUpdateResponse<int?> response = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            try
            {
                // The backup request is tagged with the user's display name, or "Manual" when no
                // user was loaded.
                response = await VMService.DataService.ReplicationCoreAPI.GenerateDBBackupNumber(_user != null ? _user.UserDisplayName : "Manual", token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A cancelled request also leaves response null, so cancellation ends in the error
            // alert.
            if (response != null)
            {
                // Status 1 with a message means a backup is already running, and Status 0 with a
                // Result carries the new request number. Any other combination, such as Status 2,
                // shows nothing.
                if (response.Status == 1 && !string.IsNullOrWhiteSpace(response.Message))
                {
                    VMService.DialogService.Alert("Database backup already in progress.");
                }
                else if (response.Status == 0 && response.Result != null)
                {
                    DialogParameters dialogParameters = new DialogParameters()
                    {
                        Content = string.Format("Database backup in progress. Request number {0} generated. \nPlease note down 'Request Number' for further references.", response.Result.Value),
                        OkButtonContent = "Ok",
                        Closed = async value =>
                        {
                            // Equals on the boxed value is false for null or false, so only a true
                            // close result reloads the history.
                            if (Equals(value, true))
                                await GetDatabaseBackupHistoryList();
                        }
                    };
                    VMService.DialogService.Alert(dialogParameters);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Failed to generate backup request.");
            }
        }

        protected override void Initialise()
        {
            // The history loader adds rows to this collection, so it must exist before any results
            // arrive.
            BackupHistoryList = new SpecialisedObservableCollection<DatabaseBackupHistoryDetailViewModel>();
        }

        public async override Task RefreshAsync(object parameter)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            List<ReplicationSharedPathResult> paths = new List<ReplicationSharedPathResult>();
            try
            {
                var host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
                // The resolved host name is replaced by the machine name, and the paths request
                // runs only when that name is non-empty.
                host.HostName = Environment.MachineName;
                if (host != null && host.HostName != null && !string.IsNullOrEmpty(host.HostName))
                {
                    paths = await VMService.DataService.ReplicationCoreAPI.GetSharedPathForReplication(DataServices.Shared.Enumerations.Replication.SharedPathRequestType.DBBackup, host.HostName, token);
                    // The user is loaded in the same try block, so a cancelled path request also
                    // skips loading the user.
                    _user = await VMService.UserSessionData.GetCurrentUser();

                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Both path types must be present, matched by substring, before either property
            // changes. If only one type is returned, both properties keep their previous values.
            if (paths != null && paths.Any() && paths.Where(x => x.PathType.Contains("DatabaseBackup")).Any() && paths.Where(x2 => x2.PathType.Contains("ReplicationFilesBackup")).Any())
            {
                DatabaseSharedPath = paths.Where(x => x.PathType.Contains("DatabaseBackup")).FirstOrDefault().SharedPath;
                ReplicationSharedPath = paths.Where(x2 => x2.PathType.Contains("ReplicationFilesBackup")).FirstOrDefault().SharedPath;
            }

            // The history load starts whether or not paths were found, and it is not awaited.
            var t = GetDatabaseBackupHistoryList();
        }
        #endregion
        #region Load and Unload
        public override void RaiseCommandChanges()
        {
            // The search command's state is raised only if its getter has already created it.
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();

        }

        public override void Cleanup()
        {
            ClearIsDirty();
            if (BackupHistoryList != null)
            {
                BackupHistoryList.Cleanup();
                BackupHistoryList = null;
            }

            // Nulling the command fields makes the getters build fresh commands if the view is
            // used again.
            _searchCommand = null;
            _backupDatabaseCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}

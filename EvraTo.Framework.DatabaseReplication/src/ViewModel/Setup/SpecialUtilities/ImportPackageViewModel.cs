/*
 * Shows the import package list and the shared inbox folder the packages come from. RefreshAsync
 * asks the replication API for this machine's shared paths, keeps the first inbox path in
 * SharedPath and then refreshes ImportPackageList. OpenSharedPathCommand opens that folder in
 * Windows Explorer once a directory listing shows it can be read.
 */
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Documents;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Services;
using System.Net;
using System;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.SpecialUtilities
{
    public class ImportPackageViewModel : BaseNavigationViewModel
    {
        private ImportPackageCollectionViewModel _importPackageLogList;
        private string _sharedPath;
        public ImportPackageCollectionViewModel ImportPackageList
        {
            get { return _importPackageLogList; }
            set { Set(() => ImportPackageList, ref _importPackageLogList, value); }
        }

        public string SharedPath
        {
            get { return _sharedPath; }
            set { Set(() => SharedPath, ref _sharedPath, value); }
        }

        public RelayCommand OpenSharedPathCommand
        {
            get { return _openSharedPathCommand ?? (_openSharedPathCommand = new RelayCommand(OpenSharedPath)); }
        }

        private RelayCommand _openSharedPathCommand;

        /// <summary>
        /// Only in design mode does the constructor call Initialise itself.
        /// </summary>
        public ImportPackageViewModel()
           : base("Import Package", "Import Package", null)
        {
            if (IsInDesignMode)
            {
                Initialise();
            }

        }

        /// <summary>
        /// CanRead shows its own alert and log entry, so nothing further happens here when the
        /// folder cannot be listed; a failure to start Explorer gets the same alert.
        /// </summary>
        private void OpenSharedPath()
        {
            var psi = "explorer";

            if (CanRead(SharedPath))
            {
                try
                {
                    Process.Start(psi, SharedPath);
                }
                catch (Exception ex)
                {
                    VMService.DialogService.Alert("Unable to access import folder.");
                    VMService.LoggerService.ErrorWithoutAlert("An error occurred opening the directory! " + Environment.NewLine + ex.Message + Environment.NewLine + ex?.ToString());
                }
            }
        }

        /// <summary>
        /// Probes access by listing the folder's files. A null, empty, missing or unreadable path
        /// throws, which is alerted and logged and returns false, so callers get the alert as a
        /// side effect of a false result.
        /// </summary>
        public bool CanRead(string path)
        {
            var readAllow = false;
            try
            {
                System.IO.Directory.GetFiles(path);
                readAllow = true;
            }
            catch (Exception ex)
            {
                VMService.DialogService.Alert("Unable to access import folder.");
                VMService.LoggerService.ErrorWithoutAlert("An error occurred opening the directory! " + Environment.NewLine + ex.Message + Environment.NewLine + ex?.ToString());
            }

            return readAllow;
        }

        /// <summary>
        /// Creates the list only; it is loaded when RefreshAsync calls its Refresh.
        /// </summary>
        protected override void Initialise()
        {
            ImportPackageList = new ImportPackageCollectionViewModel(NavigationContext);  
        }

        public override async Task RefreshAsync(object parameter)
        {
            AddIsBusy();
            // The previous token is released before the current one is taken for this lookup.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            List<ReplicationSharedPathResult> paths= new List<ReplicationSharedPathResult>();
            try
            {
                // The resolved host name is overwritten with Environment.MachineName, so the
                // request uses the machine name; the DNS lookup still runs first.
                var host = Dns.GetHostEntry(Dns.GetHostName());
                host.HostName = Environment.MachineName;

                if (host != null && host.HostName != null && !string.IsNullOrEmpty(host.HostName))
                {
                    paths= await VMService.DataService.ReplicationCoreAPI.GetSharedPathForReplication(DataServices.Shared.Enumerations.Replication.SharedPathRequestType.Inbox, host.HostName, token);
                }
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Picks the first path whose PathType contains "InboxPath"; without one, SharedPath
            // keeps its previous value.
            if (paths != null && paths.Any() && paths.Where(x => x.PathType.Contains("InboxPath")).Any())
            {
                SharedPath = paths.Where(x => x.PathType.Contains("InboxPath")).FirstOrDefault().SharedPath;
            }
            // The list is refreshed even when the path lookup was cancelled or found nothing.
            if (ImportPackageList != null)
            {
                ImportPackageList.Refresh();
            }
        }

        public override void Cleanup()
        {
            if (ImportPackageList != null)
            {
                ImportPackageList.Cleanup();
                ImportPackageList = null;
            }
            // Nulls the lazily built command so its getter would build a new one.
            _openSharedPathCommand = null;
            base.Cleanup();
        }

    }
}

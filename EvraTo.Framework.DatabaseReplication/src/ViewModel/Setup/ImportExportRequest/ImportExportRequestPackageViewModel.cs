/*
 * Drives a screen that lists replication import/export requests and lets the user create new ones.
 * The filter properties feed Search, which hands a ReplicationRequestListRequest to
 * PackagesCollection and reloads it. The Import, Export and ImportExport commands ask the
 * replication API for a new request, and ShowResult reports the outcome; when the user confirms,
 * it narrows the list to the new request number. Initialise must run first, because it creates
 * PackagesCollection and the filter lists, wires ShowResult into ShowResultAction and starts a
 * ten-minute DispatcherTimer. Refresh loads this machine's shared inbox, outbox and archive
 * folders before searching, and Cleanup stops the timer and drops the collections and commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication.Data;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ImportExportRequest
{
    public class ImportExportRequestPackageViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        /// <summary>
        /// Holds ShowResult once Initialise runs, and is handed to the regenerate view so it can
        /// report its outcome back here.
        /// </summary>
        private Action<object, object> ShowResultAction;
        /// <summary>
        /// Created and started in Initialise; each tick re-runs Search, and Cleanup stops and
        /// unhooks it.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _refreshTimer;

        /// <summary>
        /// Filled by GetSharedPaths from the entries tagged InboxPath, OutboxPath and
        /// ArchiveOutboxPath; a tag missing from the result leaves its property null.
        /// </summary>
        private string _importSharedpath;
        private string _exportSharedpath;
        private string _archiveSharedpath;
        
        public string ImportSharedpath
        {
            get { return _importSharedpath; }
            set
            {
                Set(() => ImportSharedpath, ref _importSharedpath, value);
            }
        }

        public string ExportSharedpath
        {
            get { return _exportSharedpath; }
            set
            {
                Set(() => ExportSharedpath, ref _exportSharedpath, value);
            }
        }

        public string ArchiveSharedpath
        {
            get { return _archiveSharedpath; }
            set
            {
                Set(() => ArchiveSharedpath, ref _archiveSharedpath, value);
            }
        }


        /// <summary>
        /// Null before Initialise and after Cleanup, and Search does nothing while it is null.
        /// </summary>
        private ExportImportRequestCollectionViewModel _packagesCollection;
        public ExportImportRequestCollectionViewModel PackagesCollection
        {
            get { return _packagesCollection; }
            set { Set(() => PackagesCollection, ref _packagesCollection, value); }
        }


        /// <summary>
        /// This and the next two filters call RaiseSearchCommandChanged only when Set reports a
        /// real change, so SearchCommand re-evaluates CanSearch.
        /// </summary>
        private int? _requestNo;
        public int? RequestNo
        {
            get { return _requestNo; }
            set
            {
                if (Set(() => RequestNo, ref _requestNo, value))
                {
                    this.RaiseSearchCommandChanged();
                }
            }
        }

        private ExportImportRequestType? _selectedRequestType;
        public ExportImportRequestType? SelectedRequestType
        {
            get { return _selectedRequestType; }
            set
            {
                if (Set(() => SelectedRequestType, ref _selectedRequestType, value))
                {
                    this.RaiseSearchCommandChanged();
                }
            }
        }

        private ExportImportRequestStatus? _selectedRequestStatus;
        public ExportImportRequestStatus? SelectedRequestStatus
        {
            get { return _selectedRequestStatus; }
            set
            {
                if (Set(() => SelectedRequestStatus, ref _selectedRequestStatus, value))
                {
                    this.RaiseSearchCommandChanged();
                }
            }
        }

        private SpecialisedObservableCollection<ExportImportRequestType> _typeList;
        public SpecialisedObservableCollection<ExportImportRequestType> TypeList
        {
            get { return _typeList; }
            set { Set(() => TypeList, ref _typeList, value); }
        }

        private SpecialisedObservableCollection<ExportImportRequestStatus> _statusList;
        public SpecialisedObservableCollection<ExportImportRequestStatus> StatusList
        {
            get { return _statusList; }
            set { Set(() => StatusList, ref _statusList, value); }
        }


        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                // Uses the same Search as SearchCommand but has no CanSearch guard, so it runs
                // even when every filter is null.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(Search));
            }
        }

        private RelayCommand _importCommand;
        public RelayCommand ImportCommand
        {
            get
            {
                // Commands are built lazily on first read of the property and reused after that.
                return _importCommand ?? (_importCommand = new RelayCommand(ImportRequest, CanImportRequest));
            }
        }

        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand(ExportRequest, CanExportRequest));
            }
        }


        private RelayCommand _regenerateCommand;
        public RelayCommand RegenerateCommand
        {
            get
            {
                return _regenerateCommand ?? (_regenerateCommand = new RelayCommand(RegenerateRequest, CanRegenratetRequest));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearFilter));
            }
        }


        /// <summary>
        /// The parameter is the folder path to open, normally one of the three shared path
        /// properties.
        /// </summary>
        private RelayCommand<string> _openSharedPathCommand;
        public RelayCommand<string> OpenSharedPathCommand
        {
            get
            {
                return _openSharedPathCommand ?? (_openSharedPathCommand = new RelayCommand<string>(OpenSharedPath));
            }
        }

        private RelayCommand _importExportCommand;
        public RelayCommand ImportExportCommand
        {
            get { return _importExportCommand ?? (_importExportCommand = new RelayCommand(ImportExportRequest)); }
        }


        /// <summary>
        /// The design-mode branch is empty, so a designer instance gets only what the base
        /// constructor sets up.
        /// </summary>
        public ImportExportRequestPackageViewModel() : base("Import Export Request", "Import Export Request", new ResourceIcon("ImportExportRequestGeomtery"))
        {
            if (this.IsInDesignMode)
            {
                
            }
        }

        private bool CanSearch()
        {
            // True if at least one filter is set. For example, a status alone enables the command,
            // while all three cleared disable it.
            return RequestNo.HasValue || SelectedRequestStatus.HasValue || SelectedRequestType.HasValue;
        }

        /// <summary>
        /// Copies the three filters into a new request even when some are null. For example,
        /// RequestNo 42 with no type or status sends RequestNo 42 and two null ids.
        /// </summary>
        private void Search()
        {
            if (PackagesCollection != null)
            {
                var request = new ReplicationRequestListRequest();
                request.RequestNo = RequestNo;
                request.RequestTypeId = SelectedRequestType;
                request.RequestStatusId = SelectedRequestStatus;

                // Filters are set before Refresh so the reload uses the values just copied.
                PackagesCollection.SetFilters(request);
                PackagesCollection.Refresh();
            }
        }

        private void OpenSharedPath(string sharedPath)
        {
            // Explorer is started with the path as its argument, so the folder opens in a new
            // window.
            string argument = "explorer";
            
            // CanRead already alerts and logs on failure, so the catch below only covers
            // Process.Start itself failing.
            if (CanRead(sharedPath))
            {
                try
                {
                    System.Diagnostics.Process.Start(argument, sharedPath);
                }
                catch (Exception ex)
                {
                    VMService.DialogService.Alert("Unable to access folder.");
                    VMService.LoggerService.ErrorWithoutAlert("An error occurred opening the directory! " + Environment.NewLine + ex.Message + Environment.NewLine + ex.ToString());
                }
                
            }
        }

        /// <summary>
        /// Probes access by listing the folder's files. Any exception, including a null path from a
        /// missing shared path entry, shows an alert, logs the details and returns false; success
        /// returns true.
        /// </summary>
        public bool CanRead(string path)
        {
            var readAllow = false;
            try
            {
                // The file list is discarded; only whether the call throws matters.
                string[] readallfiles = Directory.GetFiles(path);
                readAllow = true;
            }
            catch (Exception ex)
            {
                VMService.DialogService.Alert("Unable to access folder.");
                VMService.LoggerService.ErrorWithoutAlert("An error occurred opening the directory! " + Environment.NewLine + ex.Message + Environment.NewLine + ex.ToString());
                return readAllow;
            }

            return readAllow;
        }

        /// <summary>
        /// Each setter raises the command refresh, and then Search runs directly, because
        /// SearchCommand's guard would block an all-null search.
        /// </summary>
        private void ClearFilter()
        {
            RequestNo = null;
            SelectedRequestType = null;
            SelectedRequestStatus = null;
            Search();
        }

        private bool CanImportRequest()
        {
           
            return true;
        }

        /// <summary>
        /// Async void because RelayCommand takes an Action; the current cancellation token ties the
        /// call to this view's lifetime.
        /// </summary>
        private async void ImportRequest()
        {
            await this.GenerateNewExportImportRequest(ExportImportRequestType.Import, base.GetCurrentCancellationToken());
        }

        private bool CanExportRequest()
        {

            return true;
        }

        private async void ExportRequest()
        {
            await this.GenerateNewExportImportRequest(ExportImportRequestType.Export, base.GetCurrentCancellationToken());
        }

        private async void ImportExportRequest()
        {
            await this.GenerateNewExportImportRequest(ExportImportRequestType.ImportExport, base.GetCurrentCancellationToken());
        }

        private bool CanRegenratetRequest()
        {

            return true;
        }

        private void RegenerateRequest()
        {
            // ShowResultAction is passed so the regenerate view can report its result through
            // ShowResult.
            VMService.ModuleNavigationService.DatabaseReplication.NavigateExportRegeneratePackageView(NavigationContext, true, ShowResultAction);
        }

        /// <summary>
        /// Takes object parameters so it fits Action&lt;object, object&gt;. The type argument is
        /// unboxed back to ExportImportRequestType, and a response of any other class is ignored.
        /// </summary>
        private void ShowResult(object response, object type)
        {
            var result = response as ReplicationNewReqResponse;
            var serviceType = (ExportImportRequestType)type;

            if (result != null)
            {
                // Only an explicit true counts as success; null or false falls through to the
                // validation message.
                if (result.ValidationSuccess.HasValue && result.ValidationSuccess.Value)
                {
                    
                    DialogParameters dialog = new DialogParameters()
                    {
                        Content = $"{EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<EvraTo.DataServices.Shared.Enumerations.Replication.ExportImportRequestType>(serviceType)} in progress. Request number {result.RequestId} generated. Please note down 'Request Number' for further references.",
                        Closed = (value) =>
                        {
                            // Only a true close result refreshes the list. It filters to the new
                            // request id and clears type and status, so the new row shows on its
                            // own.
                            if (Equals(value, true))
                            {
                                //need refresh
                                RequestNo = result.RequestId;
                                SelectedRequestStatus = null;
                                SelectedRequestType = null;
                                Search();
                            }
                        }
                    };

                    VMService.DialogService.Alert(dialog);
                }
                else
                {
                    // On failure the server's ValidationMessage is shown as an information
                    // message.
                    VMService.DialogService.AlertOnUI(MessageType.Information, result.ValidationMessage);
                }
            }
        }

        #region request webapi

        /// <summary>
        /// Sends a new request of the given type and shows the outcome. The busy indicator is
        /// removed in finally, so it is cleared even if the call is cancelled or throws.
        /// </summary>
        private async Task GenerateNewExportImportRequest(ExportImportRequestType requestType, System.Threading.CancellationToken token)
        {
            var request = new ReplicationNewRequest();
            request.RequestTypeId = requestType;

            AddIsBusy();
            // If the call is cancelled, result keeps this freshly built, non-null object, so
            // ShowResult still runs with it.
            var result = new ReplicationNewReqResponse();
            try
            {
                result = await VMService.DataService.ReplicationCoreAPI.GetNewExportImportRequest(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }


            // A null reply from the API skips ShowResult entirely.
            if (result != null)
            {
                ShowResult(result, requestType);
            }


        }

        /// <summary>
        /// Asks the API for the Request shared paths registered for this machine. Exceptions other
        /// than cancellation are not caught here and reach the awaiting Refresh.
        /// </summary>
        private async Task GetSharedPaths(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            var result = new List<ReplicationSharedPathResult>();
            try
            {
                // HostName is replaced with Environment.MachineName right after the DNS lookup, so
                // the machine name is the value sent to the API.
                var entry = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
                entry.HostName = Environment.MachineName;
                if (entry != null && entry.HostName != null && !string.IsNullOrEmpty(entry.HostName))
                {
                    result = await VMService.DataService.ReplicationCoreAPI.GetSharedPathForReplication(SharedPathRequestType.Request, entry.HostName, token);
                }

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }


            // An empty or null result leaves the three path properties unchanged from the last
            // successful load.
            if (result != null && result.Any())
            {
                ImportSharedpath = result.Where(x => x.PathType == "InboxPath").FirstOrDefault()?.SharedPath;
                ExportSharedpath = result.Where(x => x.PathType == "OutboxPath").FirstOrDefault()?.SharedPath;
                ArchiveSharedpath = result.Where(x => x.PathType == "ArchiveOutboxPath").FirstOrDefault()?.SharedPath;
            }

        }

        #endregion

        #region DispatcherTimer_Tick

        //refresh result every 10 min.
        private void _refreshTimer_Tick(object sender, EventArgs e)
        {
            // DispatcherTimer ticks on the UI dispatcher thread, so Search can update the bound
            // collection directly.
            Search();
            _refreshTimer.Start();
        }

        #endregion

        /// <summary>
        /// Only commands that have already been created are notified; an unread command property
        /// has nothing bound to it yet.
        /// </summary>
        private void RaiseSearchCommandChanged()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }

            if (_clearCommand != null)
            {
                _clearCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Order matters: PackagesCollection must exist before the timer can fire a Search, and the
        /// base Initialise runs last, after all state is ready.
        /// </summary>
        protected override void Initialise()
        {
            PackagesCollection = new ExportImportRequestCollectionViewModel(base.NavigationContext);

            TypeList = new SpecialisedObservableCollection<ExportImportRequestType>();

            // Every value of each enum is offered as a filter choice, in the order Enum.GetValues
            // returns them.
            foreach (ExportImportRequestType type in Enum.GetValues(typeof(ExportImportRequestType)))
            {
                TypeList.Add(type);
            }

            StatusList = new SpecialisedObservableCollection<ExportImportRequestStatus>();

            foreach (ExportImportRequestStatus status in Enum.GetValues(typeof(ExportImportRequestStatus)))
            {
                StatusList.Add(status);
            }

            // Done here rather than in the constructor, so RegenerateRequest passes a null action
            // if it runs before Initialise.
            ShowResultAction += ShowResult;

            _refreshTimer = new System.Windows.Threading.DispatcherTimer();
            _refreshTimer.Interval = TimeSpan.FromMinutes(10);
            _refreshTimer.Tick += _refreshTimer_Tick;
            _refreshTimer.Start();



            base.Initialise();
        }

        /// <summary>
        /// Releases the previous cancellation token before taking a new one, so work started by an
        /// earlier refresh is tied to the old token.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            base.ReleaseCurrentCancelationToken();
            var token = base.GetCurrentCancellationToken();

            // Awaited so the shared paths are loaded before the list search and the base refresh
            // run.
            await GetSharedPaths(token);
            
            Search();
            
            base.Refresh(parameter);
        }

        /// <summary>
        /// Cleans up each owned collection before nulling it, so the references are gone once this
        /// view is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            if (PackagesCollection != null)
            {
                PackagesCollection.Cleanup();
                PackagesCollection = null;
            }

            if (TypeList != null)
            {
                TypeList.Cleanup();
                TypeList = null;
            }

            if (StatusList != null)
            {
                StatusList.Cleanup();
                StatusList = null;
            }

            // Clearing the filters goes through the setters, which also raise the command refresh
            // for SearchCommand and ClearCommand.
            if (SelectedRequestType != null)
            {
                SelectedRequestType = null;
            }
            if (SelectedRequestStatus != null)
            {
                SelectedRequestStatus = null;
            }

            // The timer is stopped and unhooked before being released, so no later tick can call
            // Search.
            if (_refreshTimer != null)
            {
                _refreshTimer.Stop();
                _refreshTimer.Tick -=_refreshTimer_Tick;
                _refreshTimer = null;
            }
            
            // Nulling these fields means any later read of those command properties builds a new
            // command instead of reusing the old one.
            _refreshCommand = null;
           
            _regenerateCommand = null;
            _exportCommand = null;
            _importCommand = null;
            ShowResultAction = null;
            _importExportCommand = null;

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

    }
}

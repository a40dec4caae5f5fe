/*
 * Drives the vessel replication dashboard and lets the user toggle quick import/export.
 * RefreshAsync checks whether this machine is the replication server until that check succeeds,
 * then starts a 60-second timer. It loads the site detail, scheduler list, summary and database
 * health from the replication API into child view models. The timer, the refresh command, the
 * scheduler children (through RefreshManual) and the delayed restart all re-enter RefreshAsync.
 * AllowQuickImportExport saves the flag, stops the scheduler Windows services and schedules their
 * restart 30 seconds later, sharing the skip flag and the stop/start results through fields.
 * Cleanup stops the timer and releases every child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Command;
using System.Net;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.VesselDashboard
{
    public class VesselDashboardViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Set from GetIsArchiveApplicationExecuting. When false, only the AppStart service is
        /// stopped and started; when true, every scheduler service except Archive is.
        /// </summary>
        private bool skipArchiveApplication;
        /// <summary>
        /// Written by AllowQuickImportExport and read again by the delayed-start tick, so both
        /// report against the same save result.
        /// </summary>
        private bool _isQuickImportExportFlagUpdated;
        private bool _isApplicationStopped;
        private bool _isApplicationStarted;
        private string AccessIsDeniedExceptionMessage = "Access is denied";
        #endregion

        #region Property

        /// <summary>
        /// Null until the server check succeeds. RefreshAsync skips its data load while this is
        /// null and skips the check once it has a value.
        /// </summary>
        private bool? _isVerifiedServer;
        public bool? IsVerifiedServer
        {
            get { return _isVerifiedServer; }
            set { Set(() => IsVerifiedServer, ref _isVerifiedServer, value); }
        }

        private bool _isServer;
        public bool IsServer
        {
            get { return _isServer; }
            set { Set(() => IsServer, ref _isServer, value); }
        }

        /// <summary>
        /// Created once by InitialiseTimer and stopped only by Cleanup.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _refreshTimer;
        private SiteDetailViewModel _vesselReplicationDetail;
        public SiteDetailViewModel VesselReplicationDetail
        {
            get { return _vesselReplicationDetail; }
            set
            {
                Set(() => VesselReplicationDetail, ref _vesselReplicationDetail, value);
            }
        }


        private SpecialisedObservableCollection<SchedulerDetailViewModel> _schedulerList = null;
        public SpecialisedObservableCollection<SchedulerDetailViewModel> SchedulerList
        {
            get { return _schedulerList; }
            set
            {
                Set(() => SchedulerList, ref _schedulerList, value);
            }
        }

        private VesselReplicationSummaryDetailViewModel _replicationSummaryDetail;
        public VesselReplicationSummaryDetailViewModel ReplicationSummaryDetail
        {
            get
            {
                return _replicationSummaryDetail;
            }
            set
            {
                Set(() => ReplicationSummaryDetail, ref _replicationSummaryDetail, value);
            }
        }

        private VesselDatabaseReportViewModel _databaseReport;
        public VesselDatabaseReportViewModel DatabaseReport
        {
            get { return _databaseReport; }
            set
            {
                Set(() => DatabaseReport, ref _databaseReport, value);
            }
        }



        private bool _isAllowImportExport;
        public bool IsAllowImportExport
        {
            get { return _isAllowImportExport; }
            set { Set(() => IsAllowImportExport, ref _isAllowImportExport, value); }
        }

        #endregion


        #region Command

        private RelayCommand _refreshCommand;

        public RelayCommand RefreshCommand
        {
            get
            {
                // Created on first access; Cleanup nulls the field, so a later access builds a new
                // command.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshVesselDashBoard));
            }
        }

        private RelayCommand _allowQuickImportExportCommand;
        public RelayCommand AllowQuickImportExportCommand
        {
            get { return _allowQuickImportExportCommand ?? (_allowQuickImportExportCommand = new RelayCommand(AllowQuickImportExport)); }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public VesselDashboardViewModel()
            : base("Dashboard", "Dashboard", new ResourceIcon("ControlRoomGeometry"))
        {
            // Sample data for the designer only; at run time these properties stay null until
            // RefreshAsync fills them.
            if (IsInDesignMode)
            {
                VesselReplicationDetail = new SiteDetailViewModel(new SiteDetail()
                {
                    SiteId = 1,
                    SiteName = "Test Vessel",
                    SiteShortName = "TeVe",
                    TransportTypeId = 1,
                    TransportDesc = "Auto",
                    VesselProfileId = 1,
                    VesselProfileName = "High",
                    IsFileSync = true,
                    IsProfileActive = true
                }, NavigationContext);
                var replicationSummaryDetailTest = new VesselReplicationSummaryDetail()
                {
                    EventLogCount = 10,
                    FailedRecordCountAuto = 10,
                    FailedRecordCountManual = 10,
                    LastPackageInDate = DateTime.Today,
                    LastPackageOutDate = DateTime.Today,
                    LastPackageInNumber = 500,
                    LastPackageOutNumber = 500,
                    UnprocessedLogIn = 10,
                    UnprocessedLogOut = 10
                };
                ReplicationSummaryDetail = new VesselReplicationSummaryDetailViewModel(replicationSummaryDetailTest, NavigationContext);
            }
        }

        #endregion

        #region Command Methed        
        /// <summary>
        /// Command method
        /// </summary>
        protected override void Initialise()
        {
            // RefreshAsync adds into this collection without creating it, so Initialise has to run
            // before the first refresh.
            SchedulerList = new SpecialisedObservableCollection<SchedulerDetailViewModel>();
        }

        /// <summary>
        /// logic for refresh.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {

            // Example: on the first call IsVerifiedServer is null, so the host name is sent to
            // VerifyIsServer. Once it returns true or false, timer ticks go straight to the data
            // load. If the check is cancelled, the value stays null and the next refresh tries
            // again.
            if (IsVerifiedServer == null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var verifyToken = CreateCurrentCancelationToken();
                var host = Dns.GetHostEntry(Dns.GetHostName());
                // The resolved DNS host name is replaced by the local machine name, and that name
                // is what VerifyIsServer receives.
                host.HostName = Environment.MachineName;

                if (host != null && host.HostName != null && !string.IsNullOrEmpty(host.HostName))
                {
                    try
                    {
                        //Allow Import Export
                        IsAllowImportExport = await this.VMService.DataService.ReplicationCoreAPI.GetAllowQuickImportExpotStatus(verifyToken);

                        // Both calls share one token. If the first is cancelled, the second is
                        // skipped and IsVerifiedServer stays null.
                        IsVerifiedServer = await this.VMService.DataService.ReplicationCoreAPI.VerifyIsServer(host.HostName, verifyToken);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                }
            }

            if (IsVerifiedServer != null)
            {
                IsServer = (bool)IsVerifiedServer;

                // Creates the timer only on the first refresh that gets past the server check;
                // later calls find it already set.
                InitialiseTimer();


                AddIsBusy();
                // Each refresh makes its own token after releasing the previous one, whether it
                // came from the timer, the command or a scheduler child.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // The scheduler list is emptied before fetching, so a cancelled or failed load
                // leaves it empty while the other panels keep their previous view models.
                ClearSchedulerList();

                SiteDetail vesselReplicationDetail = null;
                List<SchedulerDetail> schedulerList = null;
                VesselReplicationSummaryDetail replicationSummaryDetail = null;
                VesselDatabaseReport databaseReport = null;

                // Stays 0 when no site detail comes back, and that 0 is what each scheduler child
                // then receives.
                int transportTypeId = 0;

                // The five calls run one after another, so a cancellation skips the rest. Any
                // other exception propagates after the busy count is released in finally.
                try
                {


                    vesselReplicationDetail =
                         await this.VMService.DataService.ReplicationCoreAPI.GetVesselReplicationDetail(token);
                    schedulerList =
                         await this.VMService.DataService.ReplicationCoreAPI.GetSchedulerDetailList(token);


                    replicationSummaryDetail =
                        await this.VMService.DataService.ReplicationCoreAPI.GetVesselReplicationSummary(token);

                    databaseReport =
                        await this.VMService.DataService.ReplicationCoreAPI.GetVesselDatabaseHealthReport(token);

                    // The import/export flag is read again on every refresh, so the toggle
                    // reflects the stored value.
                    IsAllowImportExport = await this.VMService.DataService.ReplicationCoreAPI.GetAllowQuickImportExpotStatus(token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (vesselReplicationDetail != null)
                {
                    transportTypeId = vesselReplicationDetail.TransportTypeId;
                    // The site detail view model is rebuilt on each successful load rather than
                    // updated in place.
                    VesselReplicationDetail = new SiteDetailViewModel(vesselReplicationDetail, NavigationContext);
                }

                // Each scheduler child gets RefreshManual and the busy callbacks, so it can raise
                // this dashboard's busy indicator and trigger a reload of this dashboard.
                if (schedulerList != null && schedulerList.Any())
                {
                    SchedulerList.AddRange(
                        schedulerList.Select(
                            x =>
                                new SchedulerDetailViewModel(x, transportTypeId, this.NavigationContext,
                                    this.RefreshManual, this.AddIsBusy, this.RemoveIsBusy)).ToList());
                }

                if (replicationSummaryDetail != null)
                {
                    ReplicationSummaryDetail = new VesselReplicationSummaryDetailViewModel(replicationSummaryDetail,
                        NavigationContext);
                }

                if (databaseReport != null)
                {
                    DatabaseReport = new VesselDatabaseReportViewModel(NavigationContext, databaseReport);
                }
            }
        }

        #endregion

        #region Refresh Screen Methods
        /// <summary>
        /// Refresh Vessel DashBoard
        /// </summary>
        private void RefreshVesselDashBoard()
        {
            // The refresh runs without being awaited, so the command returns at once.
            var x = RefreshAsync(null);
        }
        /// <summary>
        /// Execute Refresh
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Ticks every 60 seconds on the dispatcher thread and starts the same unawaited
            // refresh.
            var x = RefreshAsync(null);
        }
        /// <summary>
        /// Initialise Timer
        /// </summary>
        private void InitialiseTimer()
        {
            if (_refreshTimer == null)
            {
                this._refreshTimer = new System.Windows.Threading.DispatcherTimer();
                this._refreshTimer.Tick += new EventHandler(DispatcherTimer_Tick);
                // 60 seconds; the timer keeps repeating until Cleanup stops it.
                this._refreshTimer.Interval = new TimeSpan(0, 0, 60);
                this._refreshTimer.Start();
            }
        }

        //This method invokes from Scheduler Detail View Model after Scheduler Execution.
        public void RefreshManual()
        {
            var x = RefreshAsync(null);
        }

        /// <summary>
        /// Allow Quick Import Export for same folder path
        /// </summary>
        private async void AllowQuickImportExport()
        {
            AddIsBusy();
            try
            {

                // Read first because StopApplication and StartApplication use it to choose which
                // services to act on.
                skipArchiveApplication = await this.VMService.DataService.ReplicationCoreAPI.GetIsArchiveApplicationExecuting(base.GetCurrentCancellationToken());

                // Sends the current IsAllowImportExport value; the services are stopped only when
                // the save reports success.
                _isQuickImportExportFlagUpdated = await this.VMService.DataService.ReplicationCoreAPI.SetQuickImportExportFlag(this.IsAllowImportExport, base.GetCurrentCancellationToken());
                if (_isQuickImportExportFlagUpdated)
                {
                    // A true result means a stop was requested for every service in the chosen set
                    // without an InvalidOperationException.
                    _isApplicationStopped = StopApplication();

                    if (_isApplicationStopped)
                    {
                        // 30000 ms, so the services are restarted 30 seconds after they were
                        // stopped.
                        DelayStartApplication(30000);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Cancelled so do nothing since the 
                // new selection will start a new refresh
            }
            finally
            {
                RemoveIsBusy();
            }

            // This runs right after the delayed start is scheduled, before its tick, so only a
            // stop failure is reported here; the delayed start reports the restart result.
            if (_isQuickImportExportFlagUpdated)
            {
                if (!_isApplicationStopped)
                {
                    this.VMService.DialogService.Alert("Quick import export flag updated successfully. Services couldn't restarted due to limited rights.");
                }
                
                // Refreshes right away after the stop; the delayed tick refreshes again after the
                // restart.
                RefreshVesselDashBoard();
            }
        }

        /// <summary>
        /// Delay Start Application After n sec Duration
        /// </summary>
        /// <param name="delay"></param>
        public void DelayStartApplication(int delay)
        {
            // A Windows Forms timer raises Tick through the UI message loop, so the start, the
            // alerts and the refresh in the handler run on the UI thread.
            Timer t = new Timer();
            t.Interval = delay;
            t.Tick += (s, e) =>
            {
                StartApplication();
                // Stopping inside the handler makes the timer fire only once.
                t.Stop();

                if (_isQuickImportExportFlagUpdated)
                {
                    if (_isApplicationStarted)
                    {
                        this.VMService.DialogService.Alert("Quick import export flag updated successfully. Services restarted successfully.");
                    }
                    else
                    {
                        this.VMService.DialogService.Alert("Quick import export flag updated successfully. Services couldn't restarted due to limited rights.");
                    }
                }

                // Reloads the dashboard, then drops the busy count that StopApplication raised
                // before the stop.
                RefreshManual();
                RemoveIsBusy();
            };
            t.Start();
        }

        /// <summary>
        /// Start Application
        /// </summary>
        private void StartApplication()
        {
            string serviceName = string.Empty;
            try
            {
                if (skipArchiveApplication == false)
                {
                    serviceName = GetServiceName(EnumsHelper.GetDescription(SchedulerApplicationName.AppStart));

                    // The service is addressed by the enum value's key value from EnumsHelper.
                    using (var sc = new System.ServiceProcess.ServiceController(EnumsHelper.GetKeyValue(SchedulerApplicationName.AppStart)))
                    {
                        sc.Start();
                    }
                }
                else
                {
                    // Starts the services in enum order. If one throws, the loop ends there: later
                    // services are not started, though the earlier ones stay running.
                    foreach (var schedulerEnumItem in EnumsHelper.GetValues<SchedulerApplicationName>().ToList())
                    {
                        if (schedulerEnumItem != SchedulerApplicationName.Archive)
                        {
                            serviceName = GetServiceName(EnumsHelper.GetDescription(schedulerEnumItem));
                            using (var sc = new System.ServiceProcess.ServiceController(EnumsHelper.GetKeyValue(schedulerEnumItem)))
                            {
                                sc.Start();
                            }

                        }
                    }
                }

                // Reached only when every start call returned without throwing.
                _isApplicationStarted = true;
            }
            catch (System.InvalidOperationException)
            {
                // Only InvalidOperationException, which ServiceController raises when a service
                // cannot be found or controlled, is turned into a failed start; other exceptions
                // leave this method.
                RemoveIsBusy();
                _isApplicationStarted = false;
            }
        }

        /// <summary>
        /// Stop Application
        /// </summary>
        private bool StopApplication()
        {
            string serviceName = string.Empty;
            // Raised here and left raised on success, for the delayed-start tick to remove.
            AddIsBusy();
            try
            {

                if (skipArchiveApplication == false)
                {
                    serviceName = GetServiceName(EnumsHelper.GetDescription(SchedulerApplicationName.AppStart));

                    using (var sc = new System.ServiceProcess.ServiceController(EnumsHelper.GetKeyValue(SchedulerApplicationName.AppStart)))
                    {
                        sc.Stop();
                    }
                }
                else
                {
                    foreach (var schedulerEnumItem in EnumsHelper.GetValues<SchedulerApplicationName>().ToList())
                    {
                        if (schedulerEnumItem != SchedulerApplicationName.Archive)
                        {
                            serviceName = GetServiceName(EnumsHelper.GetDescription(schedulerEnumItem));

                            using (var sc = new System.ServiceProcess.ServiceController(EnumsHelper.GetKeyValue(schedulerEnumItem)))
                            {
                                // Services that are already stopped are skipped, so Stop is not
                                // called on them.
                                if (sc.Status != System.ServiceProcess.ServiceControllerStatus.Stopped)
                                {
                                    sc.Stop();
                                }
                            }

                        }
                    }
                }
                // True means each Stop call returned; ServiceController.Stop does not wait for the
                // service to reach the Stopped state.
                return true;

            }
            catch (System.InvalidOperationException)
            {
                RemoveIsBusy();
                return false;
            }
        }

        /// <summary>
        /// Maps a short scheduler description to its service key value; any description not listed
        /// returns an empty string.
        /// </summary>
        private string GetServiceName(string service)
        {
            switch (service)
            {
                case "TRANS": return EnumsHelper.GetKeyValue(SchedulerApplicationName.Transpose);
                case "ARCHIVE": return EnumsHelper.GetKeyValue(SchedulerApplicationName.Archive);
                case "READSTATUS": return EnumsHelper.GetKeyValue(SchedulerApplicationName.ReadStatus);
                case "WRITESTATUS": return EnumsHelper.GetKeyValue(SchedulerApplicationName.WriteStatus);
                case "APPSTART": return EnumsHelper.GetKeyValue(SchedulerApplicationName.AppStart);
                case "LOGS": return EnumsHelper.GetKeyValue(SchedulerApplicationName.Logs);
                case "TRANSD": return EnumsHelper.GetKeyValue(SchedulerApplicationName.TransposeDelete);
                case "TRANSS": return EnumsHelper.GetKeyValue(SchedulerApplicationName.TransposeSave);
                case "READLOGS": return EnumsHelper.GetKeyValue(SchedulerApplicationName.ReadLogs);
                case "WRITELOGS": return EnumsHelper.GetKeyValue(SchedulerApplicationName.WriteLogs);
                case "READDOC": return EnumsHelper.GetKeyValue(SchedulerApplicationName.ReadDocs);
                case "WRITEDOC": return EnumsHelper.GetKeyValue(SchedulerApplicationName.WriteDocs);
                default: return string.Empty;
            }
        }

        #endregion

        #region UnLoad Method

        public void ClearSchedulerList()
        {
            // CleanupItems releases each child before Clear removes it, so the children's own
            // cleanup runs while they are still in the list.
            if (SchedulerList != null)
            {
                SchedulerList.CleanupItems();
                SchedulerList.Clear();
            }
        }
        /// <summary>
        /// On Unload
        /// </summary>
        public override void Cleanup()
        {
            if (_refreshTimer != null)
            {
                // Stopping the timer and unhooking the tick handler ends periodic refreshes of a
                // dashboard that is being unloaded.
                _refreshTimer.Stop();
                _refreshTimer.Tick -= new EventHandler(DispatcherTimer_Tick);
                _refreshTimer = null;
            }



            if (VesselReplicationDetail != null)
            {
                VesselReplicationDetail.Cleanup();
            }

            if (SchedulerList != null)
            {
                SchedulerList.Cleanup();
            }


            if (ReplicationSummaryDetail != null)
            {
                ReplicationSummaryDetail.Cleanup();
            }
            if (DatabaseReport != null)
            {
                DatabaseReport.Cleanup();
            }

            // These are nulled after their Cleanup, so a later ClearSchedulerList finds no list
            // and does nothing.
            VesselReplicationDetail = null;
            SchedulerList = null;
            ReplicationSummaryDetail = null;
            DatabaseReport = null;

            // The command getters rebuild these commands on next access.
            _refreshCommand = null;
            _allowQuickImportExportCommand = null;
            base.Cleanup();
        }

        #endregion

    }


}

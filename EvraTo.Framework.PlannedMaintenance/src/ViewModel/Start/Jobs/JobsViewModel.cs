/*
 * Drives the planned-maintenance jobs screen for one vessel or daughter craft. It works out which
 * vessel to show from navigation parameters or the current vessel context, then loads that
 * vessel's settings, system-area tree and job list for the chosen tree node. RefreshAsync is the
 * entry point and builds the side filter once. The filter's ApplyFilterAction feeds GetVesselJobs,
 * which rebuilds the tree root; through the SelectedCategoryComponent setter this loads child
 * nodes, the area path and the job details. Vessel-level loads fill _hierarchyTemplateId and
 * _useTreeWithComponentHierarchy and are awaited before any tree request reads them. Menu groups
 * are gated by security keys and wired to relay commands, and Cleanup unregisters messages,
 * detaches handlers and releases the child view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs;
using System.ComponentModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using SystemArea = EvraTo.DataServices.Shared.Constant.SystemArea;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using Criticality = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.Criticality;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs
{
    /// <summary>
    /// Navigation view model titled Jobs. Its inherited ID is the messenger token for the
    /// edited-job and add-job messages, and it is handed to the dialogs and views this screen
    /// opens.
    /// </summary>
    public class JobsViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        #region Public Properties & fields

        /// <summary>
        /// Pending Requests entry created by GetActions. It is kept so that GetPendingCount can
        /// push a new count into the menu after the menu has been built.
        /// </summary>
        private MenuItem _menuItemPendingJobs;
        /// <summary>
        /// Filter parameter shared with JobsSideFilterViewModel. RefreshAsync resets it, then
        /// either creates it or takes it from the filter's Filter. OnSystemAreaSelectionChange
        /// later reuses it to reload jobs.
        /// </summary>
        private PlannedMaintenanceStartParameter _param;
        /// <summary>
        /// Captured by Add and reused by NavigateAddJob when the system-area dialog answers through
        /// the messenger. RefreshAsync also writes _vesselId for vessel views.
        /// </summary>
        private string _vesselName;
        private string _vesselId;
        /// <summary>
        /// Identifier of the vessel whose jobs were last loaded. GetVesselJobsAsync compares
        /// against it to decide whether to reset the job list for a new vessel or only refresh the
        /// current one.
        /// </summary>
        private string _previousVesselId;
        /// <summary>
        /// Area path of the job being located, ordered from the highest Index down. GetAreaPathList
        /// fills it and TraverseThroughSystemAreaList walks it from the tree root.
        /// </summary>
        private List<SystemAreaHierarchyResponse> _areaPathList;
        /// <summary>
        /// Job to reselect once the job list finishes refreshing after a Locate.
        /// </summary>
        private string _selectedJobId;

        /// <summary>
        /// Results of the two pending-request queries, filled concurrently by GetPendingCount.
        /// Their sizes are summed into PendingJobsCount.
        /// </summary>
        private List<PendingJobResponse> _pendingJobRequest;
        private List<PendingJobResponse> _pendingEditWORequest;
        /// <summary>
        /// Hierarchy template and component-hierarchy flag read from vessel-specific attributes.
        /// Both are copied into every SystemAreaTreeSearchRequest built by GetChildComponents and
        /// RefreshSystemAreaTree.
        /// </summary>
        private string _hierarchyTemplateId;
        private bool _useTreeWithComponentHierarchy;

        // Sharing parameters
        private Dictionary<string, object> _navigationParameters;

        /// <summary>
        /// Gets or sets the configuration to the vessel is enabled job survey code or not, for creating job.
        /// </summary>
        /// <value>
        ///   <c>IsEnabledJobSurveyCode</c> is set to vessel configuration from job configurations tab, for vessel,for creating job.
        /// </value>
        private bool _isEnabledJobSurveyCode;
        public bool IsEnabledJobSurveyCode
        {
            get { return _isEnabledJobSurveyCode; }
            set { Set(() => IsEnabledJobSurveyCode, ref _isEnabledJobSurveyCode, value); }
        }

        private int _pendingJobsCount;
        /// <summary>
        /// Sum of pending job requests and pending work-order edits for the selected vessel,
        /// recomputed by GetPendingCount.
        /// </summary>
        public int PendingJobsCount
        {
            get { return _pendingJobsCount; }
            set { Set(() => PendingJobsCount, ref _pendingJobsCount, value); }
        }

        private SpecialisedObservableCollection<Criticality> _criticality;
        /// <summary>
        /// Every value of the Criticality enumeration, built once in RefreshAsync. The first value
        /// becomes the job list's default criticality whenever the vessel changes.
        /// </summary>
        public SpecialisedObservableCollection<Criticality> Criticality
        {
            get { return _criticality; }
            set { Set(() => Criticality, ref _criticality, value); }
        }

        private SpecialisedObservableCollection<MenuItem> _contextOperations;
        /// <summary>
        /// Context menu items. The list holds Add Job only when the add-job security key grants
        /// permission.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> ContextOperations
        {
            get { return _contextOperations; }
            set { Set(() => ContextOperations, ref _contextOperations, value); }
        }

        private JobSideDetailsViewModel _jobSideDetails;
        public JobSideDetailsViewModel JobSideDetails
        {
            get { return _jobSideDetails; }
            set { Set(() => JobSideDetails, ref _jobSideDetails, value); }
        }

        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Vessel or daughter craft whose jobs are shown. Several paths write the backing field
        /// directly, which raises no change notification. GetVesselJobs sets it through the
        /// property, taking the value from the filter.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }
        private JobsSideFilterViewModel _jobsFilterView;
        /// <summary>
        /// Side filter, created once in RefreshAsync. Its ApplyFilterAction calls GetVesselJobs.
        /// </summary>
        public JobsSideFilterViewModel JobsFilterView
        {
            get { return _jobsFilterView; }
            set
            {
                this.Set(() => JobsFilterView, ref _jobsFilterView, value);
            }
        }

        private bool _isDetailsVisible = true;
        public bool IsDetailsVisible
        {
            get { return _isDetailsVisible; }
            set { Set(() => IsDetailsVisible, ref _isDetailsVisible, value); }
        }

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        /// <summary>
        /// Tree shown in the system-area pane. GetVesselJobsAsync replaces its content with a
        /// single root named after the vessel.
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Only a real change starts GetChildComponents, which loads the node's children,
                // area path and jobs. The task is not awaited, so the setter returns before
                // loading ends. TraverseThroughSystemAreaList writes the backing field instead, so
                // it can walk the tree without a load at each step.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    var j = GetChildComponents();
                }
            }
        }

        private ProgressIndicator _progress;
        /// <summary>
        /// Progress sink for report exports. CreateProgess creates it; CleanupProgess drops it when
        /// the export completes or when the export method exits.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                this.Set(() => Progress, ref _progress, value);
            }
        }

        private bool _isSystemAreaTreeOpen = true;
        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }

        private JobDetailsScrollCollectionViewModel _jobDescriptionList;
        public JobDetailsScrollCollectionViewModel JobDescriptionList
        {
            get { return _jobDescriptionList; }
            set
            {
                // When the job list is replaced, an existing Retrieve menu item is pointed at the
                // new list's RetrieveJobsCommand, or at null when the list is cleared.
                // RetrieveActions is then raised so the view reads it again.
                if (Set(() => JobDescriptionList, ref _jobDescriptionList, value))
                {
                    if (_retrieveActions != null)
                    {
                        _retrieveActions.Command = JobDescriptionList != null ? JobDescriptionList.RetrieveJobsCommand : null;
                        RaisePropertyChanged(() => RetrieveActions);
                    }
                }
            }
        }

        private MenuItem _actions;
        public MenuItem Actions
        {
            // Built on first read. GetActions also stores the Pending Requests item so later
            // counts can reach it.
            get { return _actions ?? (_actions = GetActions()); }
        }

        private MenuItem _reportsGroup;
        public MenuItem ReportsGroup
        {
            // Built on first read and kept until Cleanup.
            get { return _reportsGroup ?? (_reportsGroup = CreateReportGroup()); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                this.Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        /// <summary>
        /// Area path of the selected tree node, highest Index first. GetSystemArea joins it into
        /// the SystemArea text.
        /// </summary>
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set
            {
                this.Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
            }
        }

        private string _systemArea;
        /// <summary>
        /// Path text joined with " &gt; ". The job list export passes it as its SystemArea report
        /// parameter.
        /// </summary>
        public string SystemArea
        {
            get { return _systemArea; }
            set { this.Set(() => SystemArea, ref _systemArea, value); }
        }

        private bool _isMasterSystemAreaTreeSelected = false;
        public bool IsMasterSystemAreaTreeSelected
        {
            get { return _isMasterSystemAreaTreeSelected; }
            set
            {
                // A real change reloads the jobs with the current filter parameter, but only when
                // a vessel is selected.
                if (Set(() => IsMasterSystemAreaTreeSelected, ref _isMasterSystemAreaTreeSelected, value))
                {
                    OnSystemAreaSelectionChange();
                }
            }
        }

        private MenuItem _addActions;
        public MenuItem AddActions
        {
            // Unlike Actions, each read builds a new menu from the current permission, and the
            // field keeps only the last one for Cleanup. Returns null when permission is missing.
            get { return (_addActions = GetAddActions()); }
        }

        private MenuItem _retrieveActions;
        public MenuItem RetrieveActions
        {
            // Rebuilt on each read, so it picks up the current job list's RetrieveJobsCommand.
            // Returns null without the retrieve permission.
            get { return (_retrieveActions = GetRetrieveActions()); }
        }

        private SpecialisedObservableCollection<Lookup> _jobTypes;
        public SpecialisedObservableCollection<Lookup> JobTypes
        {
            get { return _jobTypes; }
            set
            {
                Set(() => JobTypes, ref _jobTypes, value);
            }
        }

        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypes;
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypes
        {
            get { return _jobIntervalTypes; }
            set
            {
                Set(() => JobIntervalTypes, ref _jobIntervalTypes, value);
            }
        }

        private MenuItem _pmsBuilderActions;
        public MenuItem PmsBuilderActions
        {
            // Rebuilt on each read from the PMS builder permission; null without it.
            get { return (_pmsBuilderActions = GetPmsBuilderActions()); }
        }

        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _originalSourceList;
        /// <summary>
        /// Origin source choices, with an "All" entry placed first. SetOriginSourceAll selects that
        /// entry on the job list.
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> OriginalSourceList
        {
            get { return _originalSourceList; }
            set
            {
                Set(() => OriginalSourceList, ref _originalSourceList, value);
            }
        }

        #endregion

        #region ICommands

        private RelayCommand _addCommand;

        /// <summary>
        /// Commands are created lazily on first read and pair an action with its CanExecute check.
        /// RaiseCommandChanges re-evaluates them.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }

        private RelayCommand _refreshJobsCommand;
        public RelayCommand RefreshJobsCommand
        {
            get { return _refreshJobsCommand ?? (_refreshJobsCommand = new RelayCommand(Refresh, CanRefresh)); }
        }

        private RelayCommand _pendingJobsCommand;
        public RelayCommand PendingJobsCommand
        {
            get { return _pendingJobsCommand ?? (_pendingJobsCommand = new RelayCommand(PendingJobs, CanPendingJobs)); }
        }

        private RelayCommand _locateJobCommand;
        public RelayCommand LocateJobCommand
        {
            get
            {
                return _locateJobCommand ?? (_locateJobCommand = new RelayCommand(LocateJob, CanLocateJob));
            }
        }

        private RelayCommand _jobDetailsReportCommand;
        public RelayCommand JobDetailsReportCommand
        { get { return _jobDetailsReportCommand ?? (_jobDetailsReportCommand = new RelayCommand(JobDetailsReport, CanJobDetailsReport)); } }

        private RelayCommand _jobListCommand;
        public RelayCommand JobListCommand
        { get { return _jobListCommand ?? (_jobListCommand = new RelayCommand(JobList, CanJobList)); } }

        private RelayCommand _importJobCommand;
        public RelayCommand ImportJobsCommand
        { get { return _importJobCommand ?? (_importJobCommand = new RelayCommand(ImportJobs, CanImportJobs)); } }

        private RelayCommand _mapComponentsCommand;
        public RelayCommand MapComponentsCommand
        { get { return _mapComponentsCommand ?? (_mapComponentsCommand = new RelayCommand(MapComponents, CanMapComponents)); } }
        #endregion

        #region Constructor

        public JobsViewModel()
            : base("Jobs", "Jobs", new ResourceIcon("JobsGeometry"))
        {
            // These messages are received only when sent with this view model's ID as token. A
            // string is treated as the id of an edited job to select. A tree node starts add-job
            // for that node, using the vessel captured by Add.
            Messenger.Default.Register<string>(this, ID, SetEditedJobSelected);
            Messenger.Default.Register<ComponentCategoryTreeResponseViewModel>(this, ID, NavigateAddJob);
            // Any bool sent under the RefreshPendingCount token reloads the pending counts; the
            // value itself is not read.
            Messenger.Default.Register<bool>(this, "RefreshPendingCount", RefreshPendingCounts);
            ContextOperations = new SpecialisedObservableCollection<MenuItem>();

            // The Add Job context item appears only when the add-job security key grants
            // permission. GetAddActions checks the same key.
            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5A6DCBC3-6CCA-4BB8-811D-0B9705FDFFA2").Permission)
            {
                ContextOperations.Add(new MenuItem()
                {
                    Label = "Add Job",
                    Command = AddCommand,
                    Icon = new ResourceIcon("PlusGeometry")
                });
            }

            // Design-time only. Builds a sample tree with an All root holding one category and one
            // component, plus empty side details and an empty job list, so the designer has data
            // to bind.
            if (IsInDesignMode)
            {
                var navigation = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                //// Create a design collection of components, normally this would come from the vm engine
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(navigation);
                var root = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "All"
                }, navigation);

                root.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(navigation);
                root.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "Category"
                }, navigation));
                root.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "Component",
                    ComponentId = "GLAS000001"
                }, navigation));

                var comp = root;
                this.CategoryComponent.Add(comp);
                JobSideDetails = new JobSideDetailsViewModel();
                JobDescriptionList = new JobDetailsScrollCollectionViewModel();
            }
        }
        #endregion

        #region Command Methods

        public override void RaiseCommandChanges()
        {
            // Reading these command properties creates the command if it is missing, so these
            // branches always raise. The import and map commands are read through their fields and
            // are raised only once they have been created.
            if (PendingJobsCommand != null)
            {
                PendingJobsCommand.RaiseCanExecuteChanged();
            }
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }

            if (RefreshJobsCommand != null)
            {
                RefreshJobsCommand.RaiseCanExecuteChanged();
            }

            if (LocateJobCommand != null)
            {
                LocateJobCommand.RaiseCanExecuteChanged();
            }

            if (JobDetailsReportCommand != null)
            {
                JobDetailsReportCommand.RaiseCanExecuteChanged();
            }

            if (JobListCommand != null)
            {
                JobListCommand.RaiseCanExecuteChanged();
            }

            if (_importJobCommand != null)
                _importJobCommand.RaiseCanExecuteChanged();

            if (_mapComponentsCommand != null)
                _mapComponentsCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        #endregion

        /// <summary>
        /// Entry point on navigation. It works out which vessel to show, prepares the filter and
        /// side details, and starts the job load if a vessel is known. It then awaits the drop-down
        /// lists and requests the pending counts.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {

            #region criticality enumeration values

            // The list is built only on the first refresh; later refreshes keep it.
            if (Criticality == null)
            {
                Criticality = new SpecialisedObservableCollection<Criticality>(System.Enum.GetValues(typeof(PlannedMaintenance.ViewModel.Data.Enumerations.Criticality))
                                                                .OfType<PlannedMaintenance.ViewModel.Data.Enumerations.Criticality>().ToList());
            }

            #endregion

            _param = null;
            UserMenuItem selectedVesseleq = null;
            // A string parameter is a serialized page source. It is parsed against a template
            // dictionary that holds an empty UserMenuItem under UserMenuItemParam. Any other
            // parameter must already be the dictionary; otherwise _navigationParameters becomes
            // null.
            if (parameter != null && parameter is string)
            {
                var vesselJob = new Dictionary<string, object>();
                vesselJob.Add("UserMenuItemParam", new UserMenuItem());
                _navigationParameters = ContextDataHelper.GetAllSourceParameters(vesselJob, parameter as string) as Dictionary<string, object>;
            }
            else
            {
                _navigationParameters = parameter as Dictionary<string, object>;
            }

            // In a vessel view, the vessel comes from the VesselId navigation parameter for
            // daughter craft, or from the module's current vessel details. Both branches build a
            // DaughterContainer menu item and write the backing field directly. Outside vessel
            // views it comes from the UserMenuItemParam entry.
            if (IsVesselView)
            {
                if (IsDaughterCraftApplicable && _navigationParameters != null)
                {
                    _vesselId = _navigationParameters.ContainsKey("VesselId") ? _navigationParameters["VesselId"] as string : null;
                    _selectedVessel = new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.DaughterContainer
                    };

                    selectedVesseleq = _selectedVessel;
                }
                else
                {
                    if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                    {
                        _vesselId = VMService.ModuleService.VesselDetails.VesselId;

                        _selectedVessel = new UserMenuItem()
                        {
                            Identifier = _vesselId,
                            UserMenuItemType = UserMenuItemType.DaughterContainer
                        };

                        selectedVesseleq = SelectedVessel;
                    }
                }
            }
            else
            {
                if (_navigationParameters != null)
                    selectedVesseleq = _navigationParameters.ContainsKey("UserMenuItemParam") ? _navigationParameters["UserMenuItemParam"] as UserMenuItem : null;
            }

            // The filter is built only once. On later refreshes its current Filter becomes _param,
            // so the user's filter choices carry over.
            if (JobsFilterView == null)
            {
                if (_param == null)
                {
                    _param = new PlannedMaintenanceStartParameter();
                }

                JobsFilterView = new JobsSideFilterViewModel(_param, NavigationContext);
                JobsFilterView.ApplyFilterAction += GetVesselJobs;
            }
            else
            {
                _param = JobsFilterView.Filter;
            }
            // The filter's vessel picker starts open only outside vessel views.
            JobsFilterView.IsVesselsOpen = !IsVesselView;
            if (_param != null)
            {
                // The resolved vessel, possibly null, goes into the filter parameter before the
                // filter refreshes. GetVesselJobs later reads it back from there as
                // SelectedVessel.
                _param.MenuItem = selectedVesseleq;
            }
            JobsFilterView.Refresh(_param);

            if (JobSideDetails == null)
            {
                JobSideDetails = new JobSideDetailsViewModel(NavigationContext, false);
            }

            // With a known vessel, jobs load at once. Otherwise the user has to pick a vessel in
            // the filter, which reaches GetVesselJobs through ApplyFilterAction.
            if (selectedVesseleq != null)
            {
                GetVesselJobs(null);
            }
            else
            {
                JobsFilterView.IsVesselsOpen = !IsVesselView;
            }
            // The drop-down lists are awaited after the job load has started. The pending-count
            // load that follows is not awaited.
            await GetDropdownDetails();
            RefreshPendingCounts(true);
        }

        /// <summary>
        /// The flag is not read. The method serves both the bool messenger registration and direct
        /// calls, and it starts the count load without awaiting it.
        /// </summary>
        private void RefreshPendingCounts(bool isRefresh)
        {
            var j = GetPendingCount();
        }

        /// <summary>
        /// Loads job types only once. A cancelled or empty response leaves JobTypes null, so the
        /// next GetDropdownDetails asks again.
        /// </summary>
        private async Task GetJobTypeDetail(CancellationToken token)
        {
            if (JobTypes == null)
            {
                List<Lookup> jobType = null;

                AddIsBusy();
                try
                {
                    jobType = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.Both, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (jobType != null && jobType.Any())
                {
                    JobTypes = new SpecialisedObservableCollection<Lookup>(NavigationContext, jobType);
                }
            }
        }

        /// <summary>
        /// Loads the job interval types only once. A cancelled or empty response leaves
        /// JobIntervalTypes null, so a later refresh asks again.
        /// </summary>
        private async Task GetJobIntervalTypeDetail(CancellationToken token)
        {
            if (JobIntervalTypes == null)
            {
                // Starts as an empty list, so a cancelled call still fails the Any check below and
                // leaves JobIntervalTypes unset.
                List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
                List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();

                lookupCodes.Add(JobAttributeEnum.JobIntervalType);

                AddIsBusy();
                try
                {
                    jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);

                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (jobAttributeList != null && jobAttributeList.Any())
                {
                    JobIntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList);
                }
            }
        }

        /// <summary>
        /// Loads origin sources under the Users_VLK_ID code. It returns at once if the list exists.
        /// After a cancelled or empty response the list stays null and is requested again on the
        /// next refresh.
        /// </summary>
        private async Task GetOriginalSource(CancellationToken token)
        {
            if (OriginalSourceList != null)
            {
                return;
            }

            AddIsBusy();
            List<MaintenanceAttributeLookup> result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>()
                {
                    MaintenanceAttributeLookupCode.Users_VLK_ID
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // The "All" entry is added only when the list is first created, so it always stays
                // first. Once the list exists, later calls return early, so it is loaded once.
                if (OriginalSourceList == null)
                {
                    OriginalSourceList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
                    OriginalSourceList.Add(new MaintenanceAttributeLookup() { AttributeName = "All" });
                }
                OriginalSourceList.AddRange(result);
                // After loading, the job list, if it has been created, is set to the All entry.
                SetOriginSourceAll();
            }
        }
        
        /// <summary>
        /// Set Origin source to "All" on vessel change
        /// </summary>
        private void SetOriginSourceAll()
        {
            // Picks the first entry, which GetOriginalSource makes the All item. This runs after
            // origin sources load, after every vessel load, and through the job list's
            // OnClearAction.
            if (JobDescriptionList != null && OriginalSourceList != null && OriginalSourceList.Any())
            {
                JobDescriptionList.OriginSource = OriginalSourceList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Marks the edited job as selected in the job list.
        /// </summary>
        /// <param name="jobId"></param>
        public void SetEditedJobSelected(string jobId)
        {
            // Needs JobDescriptionList, which is created on the first vessel load.
            JobDescriptionList.SetEditedJobSelected(jobId);
        }

        #region Methods

        /// <summary>
        /// Builds the Refresh and Pending Requests buttons. The pending item takes PendingJobsCount
        /// as it is at creation time and is kept in _menuItemPendingJobs so later counts reach it.
        /// </summary>
        private MenuItem GetActions()
        {
            MenuItem actions = new MenuItem();
            actions.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", RefreshJobsCommand)
            {
                DisplaySize = DisplaySize.Both,
            });

            _menuItemPendingJobs = new MenuItem("Pending Requests", "Pending Requests", "PendingJobsGeometry", PendingJobsCommand)
            {
                Count = PendingJobsCount,
                ShowCount = true,
                DisplaySize = DisplaySize.Both,
            };

            actions.Items.Add(_menuItemPendingJobs);

            return actions;
        }

        /// <summary>
        /// A single Jobs print drop-down with two entries: the selected job's detail report, and
        /// the job list export in a chosen format.
        /// </summary>
        private MenuItem CreateReportGroup()
        {
            MenuItem actions = new MenuItem();

            MenuItemDropDownButton button = new MenuItemDropDownButton("Jobs", "PrintGeometry",
                new MenuItem("Individual Job Details", "Individual Job Details", "RightGeometry", JobDetailsReportCommand),
                new MenuItem("Job List", "Job List", "RightGeometry", JobListCommand))
            {
                DisplaySize = DisplaySize.Both,
                EllipseSize = 18,
            };

            actions.Items.Add(button);

            return actions;
        }

        /// <summary>
        /// Gets the pending count.
        /// </summary>
        /// <returns></returns>
        private async Task GetPendingCount()
        {
            // Both queries run together and each fills its own field. The total then sums
            // whichever lists are non-null. Example: 3 pending job requests and 2 pending
            // work-order edits give 5, which also goes to the menu badge once the menu exists.
            await Task.WhenAll(GetPendingRequests(), GetPendingEditWORequests());

            PendingJobsCount = ((_pendingJobRequest != null && _pendingJobRequest.Any()) ? _pendingJobRequest.Count() : 0);
            PendingJobsCount += ((_pendingEditWORequest != null && _pendingEditWORequest.Any()) ? _pendingEditWORequest.Count() : 0);
            if (_menuItemPendingJobs != null)
            {
                _menuItemPendingJobs.Count = PendingJobsCount;
            }
        }

        /// <summary>
        /// Gets the pending requests.
        /// </summary>
        /// <returns></returns>
        private async Task GetPendingRequests()
        {
            // Without a selected vessel no request is sent, and _pendingJobRequest keeps the list
            // from the previous call.
            AddIsBusy();
            PendingJobRequest requestParameter = GetRequestParameter();

            try
            {
                if (requestParameter != null)
                {
                    _pendingJobRequest = await VMService.DataService.SSMarinePMSJobAPI.GetPendingJobRequestList(requestParameter, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

        }

        private async Task GetPendingEditWORequests()
        {
            AddIsBusy();
            PendingJobRequest request = GetRequestParameter();
            // The work-order list is reset on every call, so with no selected vessel it counts as
            // zero.
            _pendingEditWORequest = new List<PendingJobResponse>();

            // totalPages stays null until the first response that carries a count. The local token
            // is the default value and can never be cancelled, so the loop ends only when it
            // reaches the page count or gets a null result.
            int? totalPages = default;
            var pageNumber = 1;
            var token = default(CancellationToken);
            try
            {
                if (request != null)
                {
                    // Example: if page 1 reports TotalPages 3, pages 1, 2 and 3 are fetched, and
                    // the loop stops when pageNumber reaches 4. A null response or null Result
                    // sets totalPages to 0, which ends the loop after that page.
                    while ((totalPages is not int maxPage || pageNumber <= maxPage) && !token.IsCancellationRequested)
                    {
                        request.PageNumber = pageNumber;
                        // Each page asks for 2000 rows, and every page's rows are appended to the
                        // same list.
                        request.PageSize = 2000;
                        var result = await VMService.DataService.SSMarinePMSJobAPI.GetWorkOrderUpdatePendingList(request, token);
                        if (result is not null && result.Result is not null)
                        {
                            _pendingEditWORequest.AddRange(result.Result);
                            // The ??= operator keeps the first page count seen, so later pages
                            // cannot change it.
                            totalPages ??= result.TotalPages;
                        }
                        else
                        {
                            totalPages = 0;
                        }

                        pageNumber++;
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Builds the pending query for the selected vessel. It returns null when no vessel is
        /// selected, which makes both pending loads skip their service calls.
        /// </summary>
        private PendingJobRequest GetRequestParameter()
        {
            if (_selectedVessel != null)
            {
                return new PendingJobRequest
                {
                    IsPendingRequest = true,
                    VesselId = _selectedVessel.Identifier
                };
            }

            return null;
        }

        private MenuItem GetAddActions()
        {
            // Uses the same add-job security key as the Add Job context item in the constructor.
            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5A6DCBC3-6CCA-4BB8-811D-0B9705FDFFA2").Permission)
            {
                MenuItem actions = new MenuItem();
                MenuItem actions1 = new MenuItem("Add", "Add", new ResourceIcon("PlusGeometry"), AddCommand)
                {
                    DisplaySize = DisplaySize.Both,
                };

                actions.Items.Add(actions1);

                return actions;
            }

            return null;
        }

        private MenuItem GetRetrieveActions()
        {
            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "43528915-86F5-4DF0-A98A-9E2A8D0EEB32").Permission)
            {
                MenuItem actions = new MenuItem();
                // The command is the job list's RetrieveJobsCommand, which is null until the list
                // exists. The JobDescriptionList setter updates it when the list changes.
                MenuItem actions1 = new MenuItem("Retrieve", "Retrieve", new ResourceIcon("RetrieveGeometry"), JobDescriptionList?.RetrieveJobsCommand)
                {
                    DisplaySize = DisplaySize.Both,
                };

                actions.Items.Add(actions1);

                return actions;
            }

            return null;
        }

        /// <summary>
        /// Runs when the selected tree node changes. With a vessel selected, it loads the node's
        /// children and its area path concurrently, using the stored hierarchy template and
        /// component-hierarchy flag. Then, with or without a vessel, the job list is refreshed for
        /// that node.
        /// </summary>
        private async Task GetChildComponents()
        {
            // Command states are re-evaluated first because Add and Refresh depend on the selected
            // node.
            RaiseCommandChanges();
            if (SelectedCategoryComponent != null)
            {
                var token = GetCurrentCancellationToken();
                if (SelectedVessel != null)
                {
                    SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
                    {
                        VesselId = SelectedVessel.Identifier,
                        ShowMasterTree = false,
                        RefreshTree = false,
                        HierarchyTemplateId = _hierarchyTemplateId,
                        UseTreeWithComponentHierarchy = (_useTreeWithComponentHierarchy)
                    };

                    await Task.WhenAll(SelectedCategoryComponent.RefreshPMSSystemAreaTree(searchRequest, token), GetSystemAreaPath(token));
                }
                if (JobDescriptionList != null)
                {
                    JobDescriptionList.RefreshJobDetails(SelectedCategoryComponent);
                }
            }
        }

        private void Add()
        {
            // The vessel name and id are stored for NavigateAddJob, which runs later when a node
            // arrives under this view model's ID.
            _vesselName = (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.DisplayText) ? SelectedVessel.DisplayText : null);
            _vesselId = (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) ? SelectedVessel.Identifier : null);
            // The system-area picker dialog opens when no node is selected, when the node has no
            // ParentId, or when its CategoryId equals its ParentId after trimming: such a node is
            // top level, where a job cannot be added. Add-job opens directly when a ParentId is
            // present and the CategoryId is blank or differs from it. The picker call
            // dereferences SelectedCategoryComponent, so CanAdd must keep Add disabled while
            // nothing is selected.
            if (!(SelectedCategoryComponent != null && (string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) || string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentId) || (SelectedCategoryComponent.CategoryId.Trim() != SelectedCategoryComponent.ParentId.Trim()))) || string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentId))
            {

                // ID, the token NavigateAddJob is registered under, is handed to the dialog along
                // with the node's CategoryId and the hierarchy template.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateSystemAreaTreeDialog(NavigationContext, SelectedVessel, ID, SelectedCategoryComponent.CategoryId, false, "", "", true, _hierarchyTemplateId);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(_vesselName, _vesselId, null, SelectedCategoryComponent.CategoryId, ID, false, false, NavigationContext, false, false, false, false);
            }
        }

        /// <summary>
        /// Add stays disabled until a tree node is selected.
        /// </summary>
        private bool CanAdd()
        {
            return (SelectedCategoryComponent != null);
        }

        /// <summary>
        /// Records the page URL first. A non-null parameter, the filter's value, becomes the page
        /// tags and navigation parameter. A null parameter, as passed from RefreshAsync, reuses the
        /// stored navigation parameters.
        /// </summary>
        private void GetVesselJobs(object parameter)
        {
            if (parameter != null)
            {
                SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(parameter),
                    NavigationDetails = new PageSourceNavigationDetails()
                    {
                        ModuleName = "PlannedMaintenance",
                        ViewName = "JobsView",
                        Param = parameter
                    }
                });
            }
            else
            {

                SetURL(new PageSourceParameters { PageTags = ContextDataHelper.GenerateSourceTags(_navigationParameters), NavigationDetails = new PageSourceNavigationDetails() { ModuleName = "PlannedMaintenance", ViewName = "JobsView", Param = _navigationParameters } });
            }

            // Jobs load only when the filter has a vessel list or daughter tree. The vessel picker
            // is closed, and SelectedVessel is taken from the filter's MenuItem. The load is
            // started without being awaited.
            if (JobsFilterView != null && (JobsFilterView.Vessels != null || JobsFilterView.DaughterTree != null))
            {
                JobsFilterView.IsVesselsOpen = false;
                if (JobsFilterView.Filter != null)
                {
                    SelectedVessel = JobsFilterView.Filter.MenuItem;
                }
                var j = GetVesselJobsAsync(parameter);
            }
        }
        /// <summary>
        /// Loads the vessel-wide data first. Header details, hierarchy template, tree-mode flag and
        /// job configuration run together and are awaited, so the tree requests made later see the
        /// new _hierarchyTemplateId and _useTreeWithComponentHierarchy.
        /// </summary>
        private async Task GetVesselJobsAsync(object parameter)
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();

            try
            {
                await Task.WhenAll(GetVesselHeaderDetail(SelectedVessel.Identifier),
                    GetVesselSpecificAttributes(token), CheckNewSysteamAreaComponentTreeApplicable(SelectedVessel.Identifier, token), GetVesselConfigurationAsync(SelectedVessel.Identifier, token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (SelectedVessel != null)
            {
                // The job list is created on first use and wired once. Collection changes toggle
                // side details, selection changes re-evaluate commands, clearing resets the origin
                // source, and the context menu gets Locate plus the first Show Details item from
                // the side details.
                if (JobDescriptionList == null)
                {
                    JobDescriptionList = new JobDetailsScrollCollectionViewModel(NavigationContext, SelectedVessel);
                    JobDescriptionList.CollectionChanged += JobDescriptionList_CollectionChanged;
                    JobDescriptionList.SelectedItemChanged += RaiseCommandChanges;
                    JobDescriptionList.OnClearAction = SetOriginSourceAll;
                    if (JobDescriptionList.ContextMenu != null)
                    {
                        JobDescriptionList.ContextMenu.Add(new MenuItem() { Label = "Locate", Command = LocateJobCommand, Icon = new ResourceIcon("LinkSupplier") });
                        JobDescriptionList.ContextMenu.Add(JobSideDetails.ShowDetailsMenu.FirstOrDefault());
                    }
                }

                // A different identifier, including the first load when _previousVesselId is null,
                // resets the list, assigns the vessel and defaults criticality to the first enum
                // value. The same non-blank identifier only refreshes the list.
                if (!Object.Equals(_previousVesselId, SelectedVessel.Identifier)) // this has to be reset when it is differnet vessel from previous and for daughter craft with differnet Id
                {
                    JobDescriptionList.ResetCollection();
                    JobDescriptionList.SelectedVessel = SelectedVessel;
                    if (Criticality != null && Criticality.Any())
                    {
                        JobDescriptionList.SelectedCriticality = Criticality.FirstOrDefault();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(_previousVesselId))
                {
                    JobDescriptionList.Refresh();
                }
                _previousVesselId = SelectedVessel.Identifier;

                // The tree restarts from one root node named after the vessel. The name comes
                // after GetVesselHeaderDetail may have filled a blank DisplayText.
                var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = SelectedVessel.DisplayText }, NavigationContext);

                if (CategoryComponent == null)
                {
                    CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
                }
                // Old nodes are cleaned up before they are removed.
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Add(categoryComponent);
                // Selecting the new root goes through the property setter, so a changed value
                // loads its children, area path and jobs.
                SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
            }

            // Pending counts, the origin source reset and command states follow every vessel load,
            // including one where no vessel ended up selected.
            RefreshPendingCounts(true);
            SetOriginSourceAll();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Only a non-null response updates IsEnabledJobSurveyCode. A cancelled call keeps the
        /// previous vessel's setting.
        /// </summary>
        private async Task GetVesselConfigurationAsync(string vesselId, CancellationToken cancelToken)
        {
            VesselConfigurationDetails response = null;

            try
            {


                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(vesselId, cancelToken);

            }
            catch (OperationCanceledException)
            {
                //Do nothing.
            }


            if (response != null)
            {
                IsEnabledJobSurveyCode = response.IsEnableJobSurveyCode;

            }


        }


        /// <summary>
        /// Side details are enabled while the job list has items. When it empties they are also
        /// hidden.
        /// </summary>
        private void JobDescriptionList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (JobSideDetails != null)
            {
                if (JobDescriptionList != null && JobDescriptionList.Any())
                {
                    JobSideDetails.IsEnabled = true;
                }
                else
                {
                    JobSideDetails.IsVisible = false;
                    JobSideDetails.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Gets the drop-down details for job types, job interval types and origin sources.
        /// </summary>
        /// <returns></returns>
        public async Task GetDropdownDetails()
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();

            try
            {
                // The three lookups share one token and run together. Each one skips its call when
                // its list is already loaded, so only missing lists are requested.
                await Task.WhenAll(GetJobTypeDetail(token), GetJobIntervalTypeDetail(token), GetOriginalSource(token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Creates the header view model once and rebinds it to this vessel on each call, with
        /// craft details shown and craft changes forwarded to the filter. After the refresh, a
        /// vessel with a blank DisplayText takes the header's vessel name.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            VesselHeaderDetail.ShowCraftDetails = true;
            VesselHeaderDetail.SelectedVesselChanged = OnSelectedCraftChanged;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();

            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                SelectedVessel.DisplayText = VesselHeaderDetail.VesselDetail.Name;
            }
        }

        /// <summary>
        /// Forwards a craft chosen in the header to the filter; a null craft is ignored.
        /// </summary>
        private void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel vessel)
        {
            if (JobsFilterView != null && vessel != null)
            {
                JobsFilterView.OnSelectedCraftChanged(vessel);
            }

        }

        private bool CanRefresh()
        {
            // Refresh is blocked while the screen is busy and until a tree node is selected.
            return !IsBusy && SelectedCategoryComponent != null;
        }

        /// <summary>
        /// One busy count is added here and removed by RemoveJobIsBusy when the job list raises
        /// OnRefreshComplete. That handler detaches itself, so the count pairs with the first
        /// completion. Pending counts reload alongside.
        /// </summary>
        private void Refresh()
        {
            AddIsBusy();
            JobDescriptionList.OnRefreshComplete += RemoveJobIsBusy;
            JobDescriptionList.Refresh();
            RefreshPendingCounts(true);
        }

        private void RemoveJobIsBusy()
        {
            JobDescriptionList.OnRefreshComplete -= RemoveJobIsBusy;
            RemoveIsBusy();
        }

        /// <summary>
        /// Pending requests are per vessel, so the command needs a selected vessel.
        /// </summary>
        private bool CanPendingJobs()
        {
            return (_selectedVessel != null);
        }

        private void PendingJobs()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigatePendingJobDialog(NavigationContext, ID, _selectedVessel);
        }

        /// <summary>
        /// The job details report needs a selected job in the list.
        /// </summary>
        private bool CanJobDetailsReport()
        {
            return (JobDescriptionList != null && JobDescriptionList.SelectedJobDescription != null);
        }
        private void JobDetailsReport()
        {
            var j = PrintJobDetailsAsync();
        }
        /// <summary>
        /// GetSystemArea runs first and creates its own token. That token is then released and
        /// replaced before the report lookup, so the export runs on a fresh token.
        /// </summary>
        private async Task PrintJobDetailsAsync()
        {
            var systemArea = await GetSystemArea();
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // The report definition is looked up by the file-name key of the individual job
                // details report.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.JobDetailsIndividualReport), token);

                if (reportRequest != null)
                {
                    // Forcefully set list type to PDF
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    // Parameters are matched by substrings of their names, and each check is
                    // independent. A name containing several keys ends with the value of the last
                    // match. The vessel and job values are set only when a vessel and a selected
                    // job exist.
                    foreach (var constraint in reportRequest.ReportParameters)
                    {
                        if (constraint.ParameterName.Contains("@sVES_ID") && SelectedVessel != null)
                        {
                            constraint.ValueToSet = new List<object>() { SelectedVessel.Identifier };
                        }

                        if (constraint.ParameterName.Contains("@sPJB_ID") && JobDescriptionList !=null && JobDescriptionList.SelectedJobDescription != null)
                        {
                            constraint.ValueToSet = new List<object>() { JobDescriptionList.SelectedJobDescription.JobId };
                        }

                        if (constraint.ParameterName.Contains("SystemArea"))
                        {
                            constraint.ValueToSet = new List<object>() { systemArea };
                        }
                    }
                  // The progress indicator has to exist before the export receives it. It is
                  // removed on ProgressComplete or in the finally block, whichever comes first.
                  CreateProgess();
                    
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress,token);
                }
                else
                {
                    // Shown when no report definition is found for the key.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                // Gracefully handle graceful shutdown.
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// The job list export needs a vessel with a non-blank identifier.
        /// </summary>
        private bool CanJobList()
        {
            return (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier));
        }

        private void JobList()
        {
            // Opens the format chooser with PDF and Excel. The chosen format comes back through
            // ExportToPdfAndExcelFormat.
            VMService.ModuleNavigationService.Common.NavigateToExportToPdfAndExcelView(NavigationContext, "Job List Report", new List<ReportExportTypes>() { ReportExportTypes.Pdf, ReportExportTypes.Excel }, ExportToPdfAndExcelFormat);
        }

        /// <summary>
        /// Creates the indicator only when none exists and subscribes the completion handler at
        /// that point, so the handler is attached once per indicator.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Detaches the handler before dropping the reference. A second call does nothing, because
        /// Progress is null by then.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Requests the hierarchy for the selected node's CategoryId and sorts it by Index
        /// descending. Without a result, a node with a SyaId becomes a one-entry path under its own
        /// name; otherwise the path is cleared. The joined text is then rebuilt.
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken cancelToken)
        {
            List<SystemAreaHierarchyResponse> areaPathList = new List<SystemAreaHierarchyResponse>();

            try
            {
                if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId))
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(SelectedCategoryComponent.CategoryId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing.
            }

            if (areaPathList != null && areaPathList.Any())
            {
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
                {
                    SystemAreaHierarchyList = new List<SystemAreaHierarchyResponse>() 
                    {
                        new SystemAreaHierarchyResponse()
                        {
                            SystemArea = SelectedCategoryComponent.Name,
                            TopSystemAreaId = SelectedCategoryComponent.SyaId
                        }
                    };
                }
                else
                {
                    SystemAreaHierarchyList = null;
                }
            }

            GetSystemArea(SystemAreaHierarchyList);

        }

        /// <summary>
        /// Rebuilds SystemArea by joining entry names with " &gt; " in list order; entries X, Y, Z
        /// give "X &gt; Y &gt; Z". The separator is added only once the text so far is non-blank.
        /// An empty or null list leaves an empty string.
        /// </summary>
        private void GetSystemArea(List<SystemAreaHierarchyResponse> systemAreaHierarchyList)
        {
            SystemArea = "";
            if (systemAreaHierarchyList != null && systemAreaHierarchyList.Any())
            {
                systemAreaHierarchyList.ForEach(x =>
                {
                    SystemArea += (!string.IsNullOrWhiteSpace(SystemArea) ? " > " : "") + x.SystemArea;
                });
            }
        }

        /// <summary>
        /// Reloads jobs with the stored filter parameter, which sets the page URL from it.
        /// </summary>
        private void OnSystemAreaSelectionChange()
        {
            if (SelectedVessel != null)
            {
                GetVesselJobs(_param);
            }
        }
        /// <summary>
        /// Handles a node sent under this view model's ID. It reuses the vessel name and id stored
        /// by the last Add call.
        /// </summary>
        private void NavigateAddJob(ComponentCategoryTreeResponseViewModel selectedCategoryComponent)
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(_vesselName, _vesselId, null, selectedCategoryComponent.CategoryId, ID, false, false, NavigationContext, false, false, false, false);
        }

        /// <summary>
        /// Locate needs a selected job in the list.
        /// </summary>
        private bool CanLocateJob()
        {
            return (JobDescriptionList != null && JobDescriptionList.SelectedJobDescription != null);
        }

        private void LocateJob()
        {
            var j = LocateJobAsync();
        }
        /// <summary>
        /// Walks the tree to the selected job's system area. The job id is stored and
        /// SetSelectedJob subscribed before the walk, because the walk ends with a job list
        /// refresh, after which the same job is selected again.
        /// </summary>
        private async Task LocateJobAsync()
        {
            _selectedJobId = JobDescriptionList.SelectedJobDescription.JobId;
            JobDescriptionList.OnRefreshComplete += SetSelectedJob;

            await GetAreaPathList();
            await TraverseThroughSystemAreaList();
        }
        /// <summary>
        /// Detaches itself, then selects the job whose id matches. If no job matches, the selection
        /// becomes null.
        /// </summary>
        private void SetSelectedJob()
        {
            JobDescriptionList.OnRefreshComplete -= SetSelectedJob;
            if (JobDescriptionList.Any())
            {
                JobDescriptionList.SelectedJobDescription = JobDescriptionList.FirstOrDefault(job => job.JobId == _selectedJobId);
            }
        }
        /// <summary>
        /// Clears the previous path, then loads the hierarchy for the job's SystemAreaId with a new
        /// token. The result is ordered by Index descending so the walk starts at the top of the
        /// path. Without a job or area id the path stays null and the walk does nothing.
        /// </summary>
        private async Task GetAreaPathList()
        {
            _areaPathList = null;
            if (JobDescriptionList == null || JobDescriptionList.SelectedJobDescription == null || string.IsNullOrWhiteSpace(JobDescriptionList.SelectedJobDescription.SystemAreaId))
            {
                return;
            }
            
            AddIsBusy();
            List<SystemAreaHierarchyResponse> areaPathList = new List<SystemAreaHierarchyResponse>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(JobDescriptionList.SelectedJobDescription.SystemAreaId, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing.
            }
            finally
            {
                RemoveIsBusy();
            }

            if (areaPathList != null && areaPathList.Any())
            {
                _areaPathList = areaPathList.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
        }

        /// <summary>
        /// Starts at the tree root and, for each path entry, loads the current node's children
        /// before choosing one. An entry without a SystemAreaId matches a child by SyaId against
        /// TopSystemAreaId; otherwise it matches by CategoryId. The first entry with no matching
        /// child stops the walk at the deepest node reached.
        /// </summary>
        private async Task TraverseThroughSystemAreaList()
        {
            if (_areaPathList == null || !_areaPathList.Any())
            {
                return;
            }

            // The backing field is written directly, so the steps do not trigger
            // GetChildComponents through the setter.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();

            foreach (SystemAreaHierarchyResponse areaPath in _areaPathList)
            {
                await RefreshSystemAreaTree();

                if (string.IsNullOrWhiteSpace(areaPath.SystemAreaId))
                {
                    var topAreaChild = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.SyaId == areaPath.TopSystemAreaId);
                    if (topAreaChild == null)
                    {
                        break;
                    }
                    _selectedCategoryComponent = topAreaChild;
                }
                else if (_selectedCategoryComponent.ChildCategoryComponent.Any(child => child.CategoryId == areaPath.SystemAreaId))
                {
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.CategoryId == areaPath.SystemAreaId);
                }
                else
                {
                    break;
                }
            }

            // A single notification after the walk shows the final node, and that node's jobs are
            // then loaded.
            RaisePropertyChanged(() => SelectedCategoryComponent);
            if (JobDescriptionList != null)
            {
                JobDescriptionList.RefreshJobDetails(_selectedCategoryComponent);
            }
        }
        /// <summary>
        /// Loads the children of whichever node the walk has reached, with the same tree settings
        /// GetChildComponents uses. It reads _selectedVessel, which the walk expects to be set.
        /// </summary>
        private async Task RefreshSystemAreaTree()
        {
            AddIsBusy();

            SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
            {
                VesselId = _selectedVessel.Identifier,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = _hierarchyTemplateId,
                UseTreeWithComponentHierarchy = (_useTreeWithComponentHierarchy)
            };

            try
            {
                await _selectedCategoryComponent.RefreshPMSSystemAreaTree(searchRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Callback from the export view. It starts the export without awaiting it.
        /// </summary>
        private void ExportToPdfAndExcelFormat(ReportExportTypes isPdfFormate)
        {
            var j = ExportToPdfAndExcelFormatAsync(isPdfFormate);
        }
        private async Task ExportToPdfAndExcelFormatAsync(ReportExportTypes isPdfFormate)
        {
            if (SelectedCategoryComponent == null)
            {
                return;
            }
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // The chosen format selects the PDF or Excel job list report, and the same value
                // becomes the report's output format.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(isPdfFormate == ReportExportTypes.Pdf ? EnumsHelper.GetKeyValue(ReportMaster.JobListPdf) : EnumsHelper.GetKeyValue(ReportMaster.JobListExcel), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = isPdfFormate;
                    // The checks form an else-if chain, so each parameter gets one value.
                    // "@TopSystemArea" is tested before the plain "SystemArea" match because its
                    // name also contains "SystemArea"; reversing the two would give the top-area
                    // parameter the path text.
                    foreach (var constraint in reportRequest.ReportParameters)
                    {
                        if (constraint.ParameterName.Contains("@sVES_ID"))
                        {
                            constraint.ValueToSet = new List<object>() { SelectedVessel.Identifier };
                        }
                        else if (constraint.ParameterName.Contains("@sPGR_ID"))
                        {
                            constraint.ValueToSet = new List<object>() { SelectedCategoryComponent.CategoryId };
                        }
                        else if (constraint.ParameterName.Contains("@TopSystemArea"))
                        {
                            constraint.ValueToSet = new List<object>() { SelectedCategoryComponent.SyaId };
                        }
                        else if (constraint.ParameterName.Contains("SystemArea"))
                        {
                            // The path text comes from the last GetSystemAreaPath run for the
                            // selected tree node.
                            constraint.ValueToSet = new List<object>() { (!string.IsNullOrWhiteSpace(SystemArea) ? SystemArea : string.Empty) };
                        }
                    }
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);

                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                // Gracefully handle graceful shutdown.
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Builds the path text for the selected job, not the selected tree node. It releases and
        /// replaces the current token, loads the hierarchy for the job's SystemAreaId, sorts by
        /// Index descending and joins names with " &gt; ". Example: indices 2, 1, 0 for P, Q, R
        /// give "P &gt; Q &gt; R". Without a job, area id or result it returns an empty string.
        /// </summary>
        private async Task<string> GetSystemArea()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            List<SystemAreaHierarchyResponse> systemAreaHierarchyList = new List<SystemAreaHierarchyResponse>();

            try
            {
                if (JobDescriptionList != null && JobDescriptionList.SelectedJobDescription != null &&  !string.IsNullOrWhiteSpace(JobDescriptionList.SelectedJobDescription.SystemAreaId))
                {
                    systemAreaHierarchyList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(JobDescriptionList.SelectedJobDescription.SystemAreaId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing.
            }
            finally
            {
                RemoveIsBusy();
            }

            string systemArea = "";
            if (systemAreaHierarchyList != null && systemAreaHierarchyList.Any())
            {
                systemAreaHierarchyList.OrderByDescending(y => y.Index).ToList().ForEach(x =>
                {
                    systemArea += (!string.IsNullOrWhiteSpace(systemArea) ? " > " : "") + x.SystemArea;
                });
            }

            return systemArea;
        }

        /// <summary>
        /// Reads the HierarchyTemplateId attribute for the selected vessel. A null or empty
        /// response clears _hierarchyTemplateId. A response that lacks the attribute or its detail
        /// leaves the previous value in place.
        /// </summary>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            AddIsBusy();

            List<VesselSpecificAttribute> vesselSpecificAttributes = null;
            List<VesselSpecificAttributeType> vesselSpecificAttributeTypes = new List<VesselSpecificAttributeType>
            {
                VesselSpecificAttributeType.HierarchyTemplateId
            };

            try
            {
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = SelectedVessel.Identifier,
                        AttributeType = vesselSpecificAttributeTypes
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing.
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                var vesselAttributeHierarchyTemplateDetail = vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.HierarchyTemplateId));
                if (vesselAttributeHierarchyTemplateDetail != null && vesselAttributeHierarchyTemplateDetail.AttributeDetail != null)
                {
                    _hierarchyTemplateId = vesselAttributeHierarchyTemplateDetail.AttributeDetail.AttributeValue;
                }
            }

            else
            {
                _hierarchyTemplateId = null;
            }
        }

        /// <summary>
        /// Sets _useTreeWithComponentHierarchy from the attribute's ValueBit. A blank vessel id, a
        /// cancelled call, a missing attribute or a null bit all leave it false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();


            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>()
                        {
                            VesselSpecificAttributeType.IsApplicableTreeWithComponentHierarchy,
                        }
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing.
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsApplicableTreeWithComponentHierarchy)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsApplicableTreeWithComponentHierarchy));

                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }

            else
            {
                _useTreeWithComponentHierarchy = false;
            }

        }

        /// <summary>
        /// Import Jobs and Map Components are offered together under the PMS builder security key;
        /// without it the group is null.
        /// </summary>
        private MenuItem GetPmsBuilderActions()
        {
            MenuItem actions = null;

            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "7BA82C9C-ED7A-4D27-BA68-B4FFB5186201").Permission)
            {
                actions = new MenuItem();

                actions.Items.Add(new MenuItem("Import Jobs", "Import Jobs", "ImportDataGeometry", ImportJobsCommand)
                {
                    DisplaySize = DisplaySize.Both
                });

                actions.Items.Add(new MenuItem("Map Components", "Map Components", Constant.IconLinkGeometry, MapComponentsCommand)
                {
                    DisplaySize = DisplaySize.Both
                });
            }

            return actions;
        }

        /// <summary>
        /// Both builder commands need a vessel with a non-blank identifier.
        /// </summary>
        private bool CanImportJobs()
        {
            return (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier));
        }

        private void ImportJobs()
        {
            if (_selectedVessel != null)
            {
                // The vessel id and this view model's ID go to the import view as its navigation
                // parameter.
                PMSNavigationParameter parameter = new PMSNavigationParameter() { VesselId = _selectedVessel.Identifier, ParentId = ID };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToImportJobView(NavigationContext, parameter);
            }
        }

        private bool CanMapComponents()
        {
            return (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier));
        }

        private void MapComponents()
        {
            // The map wizard gets the vessel id, the whole vessel item and this view model's ID.
            PMSNavigationParameter parameter = new PMSNavigationParameter() { ParentId = ID, VesselId = _selectedVessel.Identifier, SelectedVessel = _selectedVessel };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMapComponentsToJobsWizard(parameter);
        }
        #endregion

        /// <summary>
        /// Cleans this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Unregistering with the same tokens and handlers stops messages from reaching this
            // instance after cleanup.
            Messenger.Default.Unregister<string>(this, ID, SetEditedJobSelected);
            Messenger.Default.Unregister<ComponentCategoryTreeResponseViewModel>(this, ID, NavigateAddJob);
            Messenger.Default.Unregister<bool>(this, "RefreshPendingCount", RefreshPendingCounts);

            // Each child is cleaned up and then set to null through its property or field, so
            // bound views see the change.
            if (_menuItemPendingJobs != null)
            {
                _menuItemPendingJobs.Cleanup();
                _menuItemPendingJobs = null;
            }

            if (ContextOperations != null)
            {
                ContextOperations.CleanupItems();
                ContextOperations.Clear();
                ContextOperations.Cleanup();
                ContextOperations = null;
            }

            if (JobSideDetails != null)
            {
                JobSideDetails.Cleanup();
                JobSideDetails = null;
            }

            if (CategoryComponent != null)
            {
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }

            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }

            // Handlers are detached before the list is cleared, so the clear does not call back
            // into this instance.
            if (JobDescriptionList != null)
            {
                //unbinding the event
                JobDescriptionList.CollectionChanged -= JobDescriptionList_CollectionChanged;
                JobDescriptionList.SelectedItemChanged -= RaiseCommandChanges;
                JobDescriptionList.CleanupItems();
                JobDescriptionList.Clear();
                JobDescriptionList.Cleanup();
                JobDescriptionList = null;
            }

            if (JobsFilterView != null)
            {
                //unbinding the event
                JobsFilterView.ApplyFilterAction -= GetVesselJobs;
                JobsFilterView.Cleanup();
                JobsFilterView = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (SystemAreaHierarchyList != null)
            {
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }

            if (_addActions != null)
            {
                _addActions.Cleanup();
                _addActions = null;
            }

            if (_retrieveActions != null)
            {
                _retrieveActions.Cleanup();
                _retrieveActions = null;
            }

            if (JobTypes != null)
            {
                JobTypes.Cleanup();
                JobTypes = null;
            }

            if (JobIntervalTypes != null)
            {
                JobIntervalTypes.Cleanup();
                JobIntervalTypes = null;
            }

            if (Criticality != null)
            {
                Criticality.CleanupItems();
                Criticality.Clear();
                Criticality.Cleanup();
                Criticality = null;
            }

            if (_areaPathList != null)
            {
                _areaPathList.Clear();
                _areaPathList = null;
            }

            if (_pendingJobRequest != null)
            {
                _pendingJobRequest.Clear();
                _pendingJobRequest = null;
            }

            if (_pendingEditWORequest != null)
            {
                _pendingEditWORequest.Clear();
                _pendingEditWORequest = null;
            }

            if (_reportsGroup != null)
            {
                _reportsGroup.Cleanup();
                _reportsGroup = null;
            }

            if (OriginalSourceList != null)
            {
                OriginalSourceList.Clear();
                OriginalSourceList = null;
            }

            // Dropping the cached commands makes any later read build fresh ones.
            _addCommand = null;
            _refreshJobsCommand = null;
            _locateJobCommand = null;
            _pendingJobsCommand = null;
            _jobListCommand = null;
            _mapComponentsCommand = null;

            // The base cleanup runs last, after every child has been released.
            base.Cleanup();
        }

    }
}

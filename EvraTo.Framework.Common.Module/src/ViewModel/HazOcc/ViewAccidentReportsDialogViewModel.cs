/*
 * Backs a dialog that lists the accident reports recorded against a maintenance job, along with
 * the vessel, component, work order or system area context around that job. RefreshAsync first
 * copies the ids from a PMSNavigationParameter into private fields, then starts the loaders
 * together on one cancellation token. In job-maintenance mode only the report list and the system
 * area path load; otherwise the vessel header, component hierarchy, component details, work order
 * header and report list load. Each loader brackets its service call with AddIsBusy/RemoveIsBusy,
 * ignores cancellation, and publishes its result through bindable properties. The toggle methods
 * switch which of the description, root cause and direct cause panels is visible, and Cleanup
 * releases the child view models and commands.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.HazOcc
{
    public class ViewAccidentReportsDialogViewModel : BaseNavigationViewModel
    {
        #region Property

        #region Private

        /// <summary>
        /// These ids are filled by ExtractParamter and read by the loaders; a null or whitespace id
        /// makes the matching loader skip its service call.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private string _workOrderId;
        private string _scheduleTaskId;
        private string _pmsLibraryJobId;
        private string _systemAreaId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderHeaderDetailViewModel _headerDetails;
        private bool _showRootCause;
        private bool _showDirectCause;
        /// <summary>
        /// The description panel starts as the visible one; ShowRootCause and ShowDirectCause start
        /// false.
        /// </summary>
        private bool _showDescription = true;
        private SpecialisedObservableCollection<DirectCauseItemViewModel> _rootCauseList;
        private SpecialisedObservableCollection<DirectCauseItemViewModel> _directCauseList;
        private SpecialisedObservableCollection<HazoccReportedOnJobDetailsViewModel> _accidentReportList;
        private HazoccReportedOnJobDetailsViewModel _selectedAccidentReport;
        /// <summary>
        /// Chooses which group of loaders RefreshAsync runs.
        /// </summary>
        private bool _isFromJobMaintaince;
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        private string _jobName;
        private string _jobTypeName;
        /// <summary>
        /// Set from a security permission at the end of RefreshAsync, after the loaders finish.
        /// </summary>
        private bool _showDescriptionControl;

        #endregion Private

        #region Public

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }


        public bool ShowDescription
        {
            get { return _showDescription; }
            set { Set(() => ShowDescription, ref _showDescription, value); }
        }

        public bool ShowRootCause
        {
            get { return _showRootCause; }
            set { Set(() => ShowRootCause, ref _showRootCause, value); }
        }

        public bool ShowDirectCause
        {
            get { return _showDirectCause; }
            set { Set(() => ShowDirectCause, ref _showDirectCause, value); }
        }

        public SpecialisedObservableCollection<DirectCauseItemViewModel> RootCauseList
        {
            get { return _rootCauseList; }
            set { Set(() => RootCauseList, ref _rootCauseList, value); }
        }

        public SpecialisedObservableCollection<DirectCauseItemViewModel> DirectCauseList
        {
            get { return _directCauseList; }
            set { Set(() => DirectCauseList, ref _directCauseList, value); }
        }

        public SpecialisedObservableCollection<HazoccReportedOnJobDetailsViewModel> AccidentReportList
        {
            get { return _accidentReportList; }
            set { Set(() => AccidentReportList, ref _accidentReportList, value); }
        }

        public HazoccReportedOnJobDetailsViewModel SelectedAccidentReport
        {
            get { return _selectedAccidentReport; }
            set { Set(() => SelectedAccidentReport, ref _selectedAccidentReport, value); }
        }

        public bool IsFromJobMaintaince
        {
            get { return _isFromJobMaintaince; }
            set { Set(() => IsFromJobMaintaince, ref _isFromJobMaintaince, value); }
        }

        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }

        public string JobName
        {
            get { return _jobName; }
            set { Set(() => JobName, ref _jobName, value); }
        }

        public string JobTypeName
        {
            get { return _jobTypeName; }
            set { Set(() => JobTypeName, ref _jobTypeName, value); }
        }

        /// <summary>
        /// Its value comes from the security key lookup in RefreshAsync rather than from the
        /// navigation parameter.
        /// </summary>
        public bool ShowDescriptionControl
        {
            get { return _showDescriptionControl; }
            set
            {
                Set(() => ShowDescriptionControl, ref _showDescriptionControl, value);
            }
        }

        #endregion Public
        #endregion Property


        #region Command

        #region ToggleDescriptionCommand

        private RelayCommand _toggleDescriptionCommand;

        public RelayCommand ToggleDescriptionCommand
        {
            // Created lazily on first access; because Cleanup nulls the field, a later access
            // builds a new command bound to the same method.
            get { return _toggleDescriptionCommand ?? (_toggleDescriptionCommand = new RelayCommand(ToggleDescription)); }
        }
        #endregion ToggleDescriptionCommand

        #region ToggleRootCauseCommand

        private RelayCommand _toggleRootCauseCommand;

        public RelayCommand ToggleRootCauseCommand
        {
            get { return _toggleRootCauseCommand ?? (_toggleRootCauseCommand = new RelayCommand(ToggleRootCause)); }
        }
        #endregion ToggleRootCauseCommand

        #region ToggleDirectCauseCommand

        private RelayCommand _toggleDirectCauseCommand;

        public RelayCommand ToggleDirectCauseCommand
        {
            get { return _toggleDirectCauseCommand ?? (_toggleDirectCauseCommand = new RelayCommand(ToggleDirectCause)); }
        }
        #endregion ToggleDirectCauseCommand



        #endregion Command


        #region Constructor

        public ViewAccidentReportsDialogViewModel() : base("View Accident Reports", "View Accident Reports")
        {
            
        }
        #endregion Constructor

        #region Refresh

        /// <summary>
        /// ExtractParamter must run before the loaders start, because they read the id fields and
        /// IsFromJobMaintaince that it sets.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParamter(parameter);
            var token = GetCurrentCancellationToken();

            // Job-maintenance mode loads only the reports and the system area path, so the vessel,
            // component and work order headers keep whatever values they already had.
            if (IsFromJobMaintaince)
            {
                await Task.WhenAll(
                  GetAccidentReportList(token),
                  GetSystemAreaPath(token));
            }
            else
            {
                // The loaders run concurrently; each one except GetVesselHeaderDetail catches
                // OperationCanceledException, so a cancelled token lets WhenAll finish, while any
                // other exception fails the whole refresh.
                await Task.WhenAll(
                    GetVesselHeaderDetail(),
                    GetComponentHierarchy(token),
                    GetComponentDetails(token),
                    GetWorkOrderDetails(token),
                    GetAccidentReportList(token)
                );
            }

            // The permission from this security key lookup decides whether the description control
            // is available.
            ShowDescriptionControl = VMService.ModuleService.GetSecurityKey(null, "AA233A75-F72E-4D6B-B521-B780FA78B806").Permission;
            // Without that permission the root cause panel becomes the visible one, in place of
            // the description panel that is shown by default.
            if (!ShowDescriptionControl)
            {
                ToggleRootCause();
            }
        }
        #endregion Refresh

        #region GetAccidentReportList

        /// <summary>
        /// Fetches the reports linked to the library job and wraps each one in a view model for the
        /// list.
        /// </summary>
        async Task GetAccidentReportList(CancellationToken cancelToken)
        {
            // Guarantees the bound collection is never null, even when no id is present or the
            // call returns nothing.
            if (_accidentReportList == null)
                AccidentReportList = new SpecialisedObservableCollection<HazoccReportedOnJobDetailsViewModel>();


            List<HazoccReportedOnJobDetails> accidentReportList = null;
            AddIsBusy();
            try
            {
                // With no library job id there is nothing to query, and the list stays as it is.
                if (!string.IsNullOrWhiteSpace(_pmsLibraryJobId))
                    accidentReportList = await VMService.DataService.VesselHazoccService.GetHazoccDetailsReportedOnJob(GetHazoccReportedOnJobDetailsRequest(), cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result, including one caused by cancellation, leaves the current
            // list and selection untouched.
            if (accidentReportList != null && accidentReportList.Any())
            {
                // Builds a new collection instead of filling the old one, so the binding sees one
                // property change carrying all the items.
                AccidentReportList = new SpecialisedObservableCollection<HazoccReportedOnJobDetailsViewModel>(NavigationContext,accidentReportList.Select(x => new HazoccReportedOnJobDetailsViewModel(x, NavigationContext)));
                // The first report is preselected, so the details area is populated as soon as the
                // list appears.
                SelectedAccidentReport = AccidentReportList.FirstOrDefault();
            }
        }

        #endregion GetAccidentReportList
        #region Get Systemarea Hierarchy

        /// <summary>
        /// Loads the path of system areas above the job's area. With a blank _systemAreaId nothing
        /// is loaded and SystemAreaHierarchyList keeps its previous value.
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken cancelToken)
        {
            if (!(string.IsNullOrWhiteSpace(_systemAreaId)))
            {
                List<SystemAreaHierarchyResponse> areaPathList = null;
                AddIsBusy();
                {
                    try
                    {
                        areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_systemAreaId, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                if (areaPathList != null && areaPathList.Any())
                {
                    // Sorted by Index from high to low; for example, entries with Index 0, 1 and 2
                    // end up in the order 2, 1, 0.
                    SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
                }
                else
                {
                    // An empty or cancelled result clears the list, so no stale path from an
                    // earlier job is shown.
                    SystemAreaHierarchyList = null;
                }
            }
        }

        #endregion
        #region GetHazoccReportedOnJobDetailsRequest

        /// <summary>
        /// The request carries only the library job id; no vessel or component id is sent.
        /// </summary>
        private HazoccReportedOnJobRequest GetHazoccReportedOnJobDetailsRequest()
        {
            return new HazoccReportedOnJobRequest()
            {
                PmsLibraryJobId = _pmsLibraryJobId
            };
        }

        #endregion GetHazoccReportedOnJobDetailsRequest
        #region GetModuleDetail

        /// <summary>
        /// Only a PMSNavigationParameter is read. A null parameter or any other type leaves every
        /// field as it was, so a refresh reuses the previous ids.
        /// </summary>
        private void ExtractParamter(object parameter)
        {
            if (parameter != null && parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter paramter = (PMSNavigationParameter)parameter;
                // The ids are written straight to the fields, so the public VesselId, ComponentId,
                // PmsLibraryJobId and SystemAreaId properties raise no change notification here.
                _vesselId = paramter.VesselId;
                _componentId = paramter.ComponentId;
                _workOrderId = paramter.WorkOrderId;
                _scheduleTaskId = paramter.ScheduleTaskId;
                _pmsLibraryJobId = paramter.PmsLibraryJobId;
                // IsFromJobMaintaince, JobName and JobTypeName go through their properties, so
                // bound views are notified.
                IsFromJobMaintaince = paramter.IsFromJobMaintaince;
                _systemAreaId = paramter.SystemAreaId;
                JobName = paramter.JobName;
                JobTypeName = paramter.JobType;
            }
        }

        #endregion GetModuleDetail

        #region Get VeseelHeader Data

        /// <summary>
        /// Creates the vessel header child only once and reuses it on later refreshes. This loader
        /// takes no cancellation token and has no catch block, so its exceptions reach
        /// RefreshAsync.
        /// </summary>
        async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
        
            // VesselId must be assigned before RefreshDetail, which loads the header for that
            // vessel.
            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion Get VesselHeader Data

        #region GetComponentHierarchy

        /// <summary>
        /// Starts from an empty list, so if either id is missing the result counts as empty and
        /// ComponentHierarchy is set to null.
        /// </summary>
        async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // The wrapped items are then sorted by Index from high to low, the same ordering
                // used for the system area path.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        #endregion GetComponentHierarchy

        #region GetComponentDetails

        /// <summary>
        /// Loads the header details of the component. A missing id, a cancelled call or a null
        /// result leaves the previous ComponentDetails in place.
        /// </summary>
        async Task GetComponentDetails(CancellationToken cancelToken)
        {
            ComponentSearchResponse componentDetail = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        #endregion GetComponentDetails

        #region GetWorkOrderDetails

        /// <summary>
        /// Loads the header of the work order from one of two services, depending on whether a
        /// schedule task id is present.
        /// </summary>
        async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            WorkOrderHeaderDetail data = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    // When a schedule task id is present, the work order header comes from the
                    // core vessel API; without one, it is loaded as unplanned work from the PMS
                    // service.
                    if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                        data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                    else
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (data != null)
            {
                // The vessel id is passed on with the data so the header view model can use it.
                HeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);
            }
        }

        #endregion GetWorkOrderDetails

        #region Toggle

        /// <summary>
        /// Each toggle writes all three backing fields directly and raises a notification for every
        /// one, so the panel it names becomes visible and the other two are hidden.
        /// </summary>
        private void ToggleDescription()
        {
            _showDescription = true;
            RaisePropertyChanged(() => ShowDescription);
            _showRootCause = false;
            RaisePropertyChanged(() => ShowRootCause);
            _showDirectCause = false;
            RaisePropertyChanged(() => ShowDirectCause);
        }

        private void ToggleRootCause()
        {
            _showDescription = false;
            RaisePropertyChanged(() => ShowDescription);
            _showRootCause = true;
            RaisePropertyChanged(() => ShowRootCause);
            _showDirectCause = false;
            RaisePropertyChanged(() => ShowDirectCause);
        }

        private void ToggleDirectCause()
        {
            _showDescription = false;
            RaisePropertyChanged(() => ShowDescription);
            _showRootCause = false;
            RaisePropertyChanged(() => ShowRootCause);
            _showDirectCause = true;
            RaisePropertyChanged(() => ShowDirectCause);
        }

        #endregion Toggle

        #region Cleanup

        /// <summary>
        /// Cleans up each child view model before dropping the reference to it, then calls
        /// base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy != null)
            {
                // Every hierarchy item gets its own Cleanup before the list is cleared.
                if (_componentHierarchy.Any())
                    _componentHierarchy.ForEach(x => x.Cleanup());
              
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            // Dropping the commands means a later access to a command property rebuilds it instead
            // of reusing the old instance.
            if (_toggleDescriptionCommand != null)
            {
                _toggleDescriptionCommand = null;
            }
            if (_toggleRootCauseCommand != null)
            {
                _toggleRootCauseCommand = null;
            }
            if (_toggleDirectCauseCommand != null)
            {
                _toggleDirectCauseCommand = null;
            }

            if (_directCauseList != null)
            {
                _directCauseList.Cleanup();
                _directCauseList = null;
            }

            if (_rootCauseList != null)
            {
                _rootCauseList.Cleanup();
                _rootCauseList = null;
            }
            // The system area entries are plain responses rather than view models, so the list is
            // only cleared, with no per-item Cleanup.
            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }

            base.Cleanup();
        }

        #endregion Cleanup

        /// <summary>
        /// Unlike the Set-based properties, these setters raise PropertyChanged even when the new
        /// value equals the old one. They share their backing fields with ExtractParamter, so a
        /// later refresh with a PMSNavigationParameter overwrites them.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string PmsLibraryJobId
        {
            get { return _pmsLibraryJobId; }
            set
            {
                _pmsLibraryJobId = value;
                RaisePropertyChanged(() => PmsLibraryJobId);
            }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set
            {
                _systemAreaId = value;
                RaisePropertyChanged(() => SystemAreaId);
            }
        }
    }
}

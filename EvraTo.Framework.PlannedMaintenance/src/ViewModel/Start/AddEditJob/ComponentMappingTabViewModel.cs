/*
 * Drives the component-mapping tab of the add/edit maintenance job screen. It links the job's
 * shared MaintenanceJobViewModel to a list of mapped schedule tasks and to a detail view model for
 * the selected task. The constructor registers three messenger handlers and starts loading in the
 * background. Four lookups load concurrently: departments, interval types, vessel configuration
 * and two vessel attributes. After that, the component list is built with those lookups and
 * callbacks. Then a detail view model is created, chosen by the job's condition-based type
 * (SharedObject.CbtId). Later selection changes re-point that detail view model, SetSave copies
 * dirty tasks into SharedObject.Entity.ScheduleTask and trims that list, and Cleanup reverses the
 * registrations.
 */
#region Namespace

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.View.Start;
using EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.CBM;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.NonCBM;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.CBM;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.NonCBM;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;
#endregion Namespace
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    /// <summary>
    /// Tab item whose title and flags are fixed in the base constructor call. SharedObject is the
    /// same job view model instance given by the caller, so flags read from it, such as
    /// IsComponentMapped, ToolsAndJigsRequired and CbtId, reflect whatever other code has set on it
    /// at the moment of reading.
    /// </summary>
    public class ComponentMappingTabViewModel : TabItemViewModel
    {
        #region Action

        /// <summary>
        /// Action for value changed
        /// </summary>
        public Action ValueChanged;

        /// <summary>
        /// Action when tab is being selected from other tab
        /// </summary>
        public Action OnIsTabSelectedChanged;

        #endregion Action

        #region PrivatePropertyMembers

        private string _jobId;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Filled by SetIntervalData whenever a MaintenanceAttributeLookup message arrives on
        /// Constant.ComponentMappingTabToken, and released in Cleanup.
        /// </summary>
        private MaintenanceAttributeLookup _selectedInterval;
        /// <summary>
        /// Taken from the vessel configuration in GetVesselConfigurationAsync and passed as
        /// IsJobCodeVisible to whichever detail view model is created; it stays false if that call
        /// is cancelled or returns null.
        /// </summary>
        private bool _isShowJobSurveyCode;
        /// <summary>
        /// Read from the vessel-specific attributes in GetVesselAccessList and used as
        /// IsParameterVisible for the fuel oil detail view; false unless the attribute exists and
        /// carries a detail.
        /// </summary>
        private bool _isEnableFuelOilParameter;
        /// <summary>
        /// Same as the fuel oil flag but for the lube oil attribute, and used when CbtId is the
        /// lube oil analysis key.
        /// </summary>
        private bool _isEnableLubeOilParameter;
        /// <summary>
        /// Typed as BaseViewModel because it holds one of five detail view model types, depending
        /// on CbtId; code that uses it casts or type-checks first.
        /// </summary>
        private BaseViewModel _selectedComponent;
        /// <summary>
        /// Built once in InitialiseComponentMappedList after the lookups have loaded, so it is null
        /// until background loading finishes.
        /// </summary>
        private RequiredComponentListViewModel _componentMappedList;
        private MaintenanceJobViewModel _sharedObject;
        private List<Lookup> _departmentList;
        private bool _isInViewMode;
        /// <summary>
        /// This field and the next two are written directly by GetIntervalTypes, bypassing the
        /// property setters, so no change notification is raised for them; their values reach the
        /// list and detail view models by being handed over when those are created.
        /// </summary>
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        #endregion PrivatePropertyMembers

        #region Public Property

        /// <summary>
        /// Gets and sets Job Interval Type List
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get
            {
                return _jobIntervalTypeList;
            }
            set
            {
                Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value);
            }
        }
        /// <summary>
        /// Gets and sets counter based List
        /// </summary>
        public List<Lookup> CounterBasedList
        {
            get
            {
                return _counterBasedList;
            }
            set
            {
                Set(() => CounterBasedList, ref _counterBasedList, value);
            }
        }

        /// <summary>
        /// Gets and sets calendar based List
        /// </summary>
        public List<Lookup> CalendarBasedList
        {
            get
            {
                return _calendarBasedList;
            }
            set
            {
                Set(() => CalendarBasedList, ref _calendarBasedList, value);
            }
        }

        /// <summary>
        /// Returns Whether this view is in Add Mode or Edit Mode
        /// Returns true if in View Mode
        /// Returns false if in Edit Mode
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }

            set
            {
                // MvvmLight's Set returns true only when the stored value actually changes, so the
                // view mode is pushed to the component list only on a real change.
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    OnIsInViewModeChanged();
                }
            }
        }

        /// <summary>
        /// Gets and sets Department List
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        /// <summary>
        /// Gets and sets shared object Attribute form maintenace Job
        /// </summary>
        public MaintenanceJobViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        /// <summary>
        /// Get and set Selected Component from ComponentMappedList
        /// </summary>
        public BaseViewModel SelectedComponent
        {
            get
            {
                return _selectedComponent;
            }
            set
            {
                Set(() => SelectedComponent, ref _selectedComponent, value);
            }
        }

        /// <summary>
        /// Get and Set ComponentMapped List
        /// </summary>
        public RequiredComponentListViewModel ComponentMappedList
        {
            get
            {
                return _componentMappedList;
            }
            set
            {
                Set(() => ComponentMappedList, ref _componentMappedList, value);
            }
        }

        #endregion Public Property

        #region PublicMethods

        /// <summary>
        /// Creates the component mapping tab for the given vessel and job
        /// </summary>
        public ComponentMappingTabViewModel(INavigationContext navigationContext, string vesselId, string vesselName, MaintenanceJobViewModel sharedObject) : base(navigationContext, "COMPONENT MAPPING", true, false)
        {
            // Handlers are registered before loading starts, so messages sent while the lookups
            // are still loading are already received.
            RegisterMessengers();
            _vesselId = vesselId;
            _vesselName = vesselName;
            _sharedObject = sharedObject;

            // Starts the asynchronous load; the constructor returns before any lookup, list or
            // detail view exists.
            OnInitialised();
        }

        /// <summary>
        /// Design-time constructor: it uses the design navigation context and sets up no data.
        /// </summary>
        public ComponentMappingTabViewModel() : base(NavigationContext.DesignContext(), "COMPONENT MAPPING", true, false)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion PublicMethods

        #region Task
        /// <summary>
        /// To Get Department List
        /// </summary>
        private async Task GetDepartments(CancellationToken cancelToken)
        {
            // Stays null if the call is cancelled, which leaves DepartmentList untouched below.
            List<Lookup> departments = null;
            DepartmentFilter deptFilter = new DepartmentFilter();
            // Only departments flagged as used in marine are requested.
            deptFilter.IsUsedInMarine = true;
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException) { }

            // An empty or missing result keeps the previous DepartmentList, which is null on first
            // load; otherwise the result is copied into a new list.
            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Registering messenges to current view model
        /// </summary>
        private void RegisterMessengers()
        {
            // Each registration uses the tab instance as recipient plus a token, and
            // UnregisterMessengers must use the same triples to remove them.
            Messenger.Default.Register<MaintenanceAttributeLookup>(this, Constant.ComponentMappingTabToken, SetIntervalData);
            Messenger.Default.Register<bool>(this, "ClearComponentTabViewToken", ClearComponentView);
            Messenger.Default.Register<bool>(this, "RefreshComponentTabViewToken", RefreshComponentView);
        }

        #endregion PrivateMethods

        #region PrivateMessengers

        /// <summary>
        /// Stores the interval selected in the Attribute Tab of Maintenance job
        /// </summary>
        /// <param name="selectedInterval">The selected interval</param>
        private void SetIntervalData(MaintenanceAttributeLookup selectedInterval)
        {
            _selectedInterval = selectedInterval;
        }
        #endregion

        #region methods

        /// <summary>
        /// To initialise view
        /// </summary>
        private void OnInitialised()
        {
            // The returned task is not awaited, so initialisation runs on after this method
            // returns.
            Task task = InitialiseViews();
        }

        private async Task InitialiseViews()
        {

            // The lookups must be loaded first because the list and detail view models copy them
            // in their object initializers at creation time.
            await GetDropDownValues();
            // Must run before LoadSelectedComponentsView, which relies on
            // SharedObject.IsComponentMapped and ComponentMappedList being set here.
            InitialiseComponentMappedList();
            LoadSelectedComponentsView();
        }

        /// <summary>
        /// Get dropDown values
        /// </summary>
        public async Task GetDropDownValues()
        {
            // Busy state is added here and removed in the finally block, so the indicator is
            // cleared even if one of the loads throws.
            AddIsBusy();
            // One token is shared by all four loads, so a cancellation affects all of them
            // together.
            CancellationToken cancelToken = GetCurrentCancellationToken();

            try
            {
                // The four loads run concurrently. Each one swallows OperationCanceledException,
                // so a cancellation still completes normally, leaving any value not yet fetched at
                // its previous or default value.
                await Task.WhenAll(GetDepartments(cancelToken), GetIntervalTypes(cancelToken), GetVesselConfigurationAsync(cancelToken), GetVesselAccessList(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// To Get the Vessel Configuration
        /// </summary>
        private async Task GetVesselConfigurationAsync(CancellationToken token)
        {
            VesselConfigurationDetails response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(_vesselId, token);
            }
            catch (OperationCanceledException) { }

            if (response != null)
            {
                // Only a non-null response changes the flag; otherwise job survey codes stay
                // hidden.
                _isShowJobSurveyCode = response.IsEnableJobSurveyCode;
            }
        }

        /// <summary>
        /// To Get Vessel Specific Attributes
        /// </summary>
        private async Task GetVesselAccessList(CancellationToken token)
        {
            // Only these two attribute types are requested, so the result can hold entries for no
            // other attributes.
            List<VesselSpecificAttributeType> permissionList = new List<VesselSpecificAttributeType>
            {
                VesselSpecificAttributeType.CanEditLubeOilAnalysisJobParameter,
                VesselSpecificAttributeType.CanEditFuelOilAnalysisJobParameter,
            };
            List<VesselSpecificAttribute> attributeList = null;
            try
            {
                // With a blank vessel id no request is made, attributeList stays null and both oil
                // flags keep their current values, false by default.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    attributeList = await VMService.DataService.VesselServiceCoreAPI
                                .GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                                {
                                    VesselId = _vesselId,
                                    AttributeType = permissionList,
                                }
                                , token);
                }
            }
            catch (OperationCanceledException) { }

            // Attributes are matched by comparing VlkIdLookupCode with the enum's key value. If
            // the attribute is absent, the flag is left as it was; if present but without
            // AttributeDetail, it becomes false.
            if (attributeList != null && attributeList.Any(attribute => attribute.VlkIdLookupCode == VesselSpecificAttributeType.CanEditLubeOilAnalysisJobParameter.GetKeyValue<VesselSpecificAttributeType>()))
            {
                var medicalManager = attributeList.FirstOrDefault(attribute => attribute.VlkIdLookupCode == VesselSpecificAttributeType.CanEditLubeOilAnalysisJobParameter.GetKeyValue<VesselSpecificAttributeType>());
                _isEnableLubeOilParameter = medicalManager != null && medicalManager.AttributeDetail != null ? medicalManager.AttributeDetail.AttributeBoolValue : false;
            }
            // Same matching as above for the fuel oil attribute, setting
            // _isEnableFuelOilParameter.
            if (attributeList != null && attributeList.Any(attribute => attribute.VlkIdLookupCode == VesselSpecificAttributeType.CanEditFuelOilAnalysisJobParameter.GetKeyValue<VesselSpecificAttributeType>()))
            {
                var medicalManager = attributeList.FirstOrDefault(attribute => attribute.VlkIdLookupCode == VesselSpecificAttributeType.CanEditFuelOilAnalysisJobParameter.GetKeyValue<VesselSpecificAttributeType>());
                _isEnableFuelOilParameter = medicalManager != null && medicalManager.AttributeDetail != null ? medicalManager.AttributeDetail.AttributeBoolValue : false;
            }
        }

        /// <summary>
        /// function to get Job Interval Types
        /// </summary>  
        private async Task GetIntervalTypes(CancellationToken token)
        {
            // Starting with empty lists means a cancellation before a call completes leaves that
            // list empty, and the Any() checks below then skip assigning it.
            List<Lookup> counterBasedList = new List<Lookup>();
            List<Lookup> calenderBasedList = new List<Lookup>();
            List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
            List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();
            lookupCodes.Add(JobAttributeEnum.IntervalType);
            try
            {
                // The three calls are awaited one after another. For example, a cancellation
                // during the third call keeps the counter and calendar lists already fetched, but
                // leaves the job attribute list empty, so _jobIntervalTypeList is not replaced.
                counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
                calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
                jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
            }
            catch (OperationCanceledException)
            {

            }

            // The argument true yields the calendar-based list and false the counter-based list;
            // each is copied into a new list only when non-empty.
            if (calenderBasedList != null && calenderBasedList.Any())
            {
                _calendarBasedList = new List<Lookup>(calenderBasedList);
            }

            if (counterBasedList != null && counterBasedList.Any())
            {
                _counterBasedList = new List<Lookup>(counterBasedList);
            }

            if (jobAttributeList != null && jobAttributeList.Any())
            {
                // Interval types are ordered by ascending SortOrder before being wrapped, so the
                // drop-down shows them in that order.
                _jobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(jobAttributeList.OrderBy(x => x.SortOrder).ToList());
            }
        }

        /// <summary>
        /// Initialise ComponentMappedList
        /// </summary>
        private void InitialiseComponentMappedList()
        {
            // The list receives callbacks for selection and value changes plus the current lookups
            // and view mode. Later IsInViewMode changes reach it through OnIsInViewModeChanged,
            // but later lookup reloads are not pushed to it.
            ComponentMappedList = new RequiredComponentListViewModel(NavigationContext, _vesselId, _vesselName, SharedObject)
            {
                SelecedItemChanged = OnSelectedComponentChanged,
                OnValueChanged = RaiseValuesChanged,
                IsInViewMode = IsInViewMode,
                CalendarBasedList = _calendarBasedList,
                CounterBasedList = _counterBasedList,
                JobIntervalTypeList = _jobIntervalTypeList,
            };
            // Tasks are added first and view mode is applied afterwards, so the mode setting
            // reaches every task added here.
            _componentMappedList.AddScheduleTasksToCollection();
            _componentMappedList.SetViewModeForScheduleTasks();

            //Marking component as mapped if atleast one component is mapped
            SharedObject.IsComponentMapped = (ComponentMappedList != null && ComponentMappedList.Any(component => !component.IsDeleted));
        }

        /// <summary>
        /// Loading Selected Single View
        /// </summary>
        private void LoadSelectedComponentsView()
        {
            // Nothing is created unless the job has at least one non-deleted mapped component; in
            // that case SelectedComponent keeps whatever it held before.
            if (SharedObject != null && SharedObject.IsComponentMapped)
            {
                // A blank CbtId means a job that is not condition-based, shown by
                // NonConditionBasedJobViewModel.
                if (string.IsNullOrWhiteSpace(SharedObject.CbtId))
                {
                    // JobType prefers JobTypeName and falls back to JobSubTypeName when that is
                    // blank. Initialize runs after the object initializer, so the lists and ids
                    // assigned there are already in place.
                    SelectedComponent = new NonConditionBasedJobViewModel(NavigationContext, true, _vesselId, GetSelectedComponent(), SharedObject)
                    {
                        IsJobCodeVisible = _isShowJobSurveyCode,
                        DepartmentList = DepartmentList,
                        JobIntervalTypeList = JobIntervalTypeList,
                        CalendarBasedList = CalendarBasedList,
                        CounterBasedList = CounterBasedList,
                        ShowCertificationTrainingGrid = SharedObject.IsCertificationRequiredYes,
                        JobId = SharedObject.PjbId,
                        SystemAreaId = SharedObject.PgrId,
                        JobType = !string.IsNullOrWhiteSpace(SharedObject.JobTypeName) ? SharedObject.JobTypeName : SharedObject.JobSubTypeName,
                    };
                    ((NonConditionBasedJobViewModel)SelectedComponent).Initialize();

                }
                else if (SharedObject.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil.GetKeyValue<ConditionBasedMonitoringParameters>())
                {
                    // Fuel oil and lube oil both use FuelOilJobViewModel. They differ only in the
                    // CbtId passed in and in which vessel flag controls IsParameterVisible.
                    SelectedComponent = new FuelOilJobViewModel(NavigationContext, GetSelectedComponent(), _vesselId, SharedObject.CbtId)
                    {
                        IsJobCodeVisible = _isShowJobSurveyCode,
                        DepartmentList = DepartmentList,
                        JobIntervalTypeList = JobIntervalTypeList,
                        CalendarBasedList = CalendarBasedList,
                        CounterBasedList = CounterBasedList,
                        IsParameterVisible = _isEnableFuelOilParameter,
                    };
                    ((FuelOilJobViewModel)SelectedComponent).SetIntervalDetails();
                }
                else if (SharedObject.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil.GetKeyValue<ConditionBasedMonitoringParameters>())
                {
                    SelectedComponent = new FuelOilJobViewModel(NavigationContext, GetSelectedComponent(), _vesselId, SharedObject.CbtId)
                    {
                        IsJobCodeVisible = _isShowJobSurveyCode,
                        DepartmentList = DepartmentList,
                        JobIntervalTypeList = JobIntervalTypeList,
                        CalendarBasedList = CalendarBasedList,
                        CounterBasedList = CounterBasedList,
                        IsParameterVisible = _isEnableLubeOilParameter,
                    };
                    ((FuelOilJobViewModel)SelectedComponent).SetIntervalDetails();
                }
                else if (SharedObject.CbtId == ConditionBasedMonitoringParameters.ThermographicAnalysis.GetKeyValue<ConditionBasedMonitoringParameters>())
                {
                    // Thermographic jobs get no parameter-visibility flag, only the shared
                    // lookups.
                    SelectedComponent = new ThermographicJobViewModel(NavigationContext, GetSelectedComponent(), _vesselId, SharedObject.CbtId)
                    {
                        IsJobCodeVisible = _isShowJobSurveyCode,
                        DepartmentList = DepartmentList,
                        JobIntervalTypeList = JobIntervalTypeList,
                        CalendarBasedList = CalendarBasedList,
                        CounterBasedList = CounterBasedList
                    };
                    ((ThermographicJobViewModel)SelectedComponent).SetIntervalDetails();
                }
                else if (SharedObject.CbtId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue<ConditionBasedMonitoringParameters>())
                {
                    SelectedComponent = new VibrationJobViewModel(NavigationContext, GetSelectedComponent(), _vesselId, SharedObject.CbtId)
                    {
                        IsJobCodeVisible = _isShowJobSurveyCode,
                        DepartmentList = DepartmentList,
                        JobIntervalTypeList = JobIntervalTypeList,
                        CalendarBasedList = CalendarBasedList,
                        CounterBasedList = CounterBasedList
                    };
                    ((VibrationJobViewModel)SelectedComponent).SetIntervalDetails();
                }
                else if (SharedObject.CbtId == ConditionBasedMonitoringParameters.ParameterAnalysis.GetKeyValue<ConditionBasedMonitoringParameters>())
                {
                    // Unlike the other condition-based views, this constructor receives no CbtId.
                    // A CbtId matching none of these branches creates no detail view model at all.
                    SelectedComponent = new ParameterAnalysisJobViewModel(NavigationContext, GetSelectedComponent(), _vesselId)
                    {
                        IsJobCodeVisible = _isShowJobSurveyCode,
                        DepartmentList = DepartmentList,
                        JobIntervalTypeList = JobIntervalTypeList,
                        CalendarBasedList = CalendarBasedList,
                        CounterBasedList = CounterBasedList
                    };
                    ((ParameterAnalysisJobViewModel)SelectedComponent).SetIntervalDetails();
                }
            }
        }
        #endregion Methods

        #region PrivateMessenger
        /// <summary>
        /// To Reset the Component Mapping Tab View 
        /// when other tab selection is canceled
        /// </summary>
        /// <param name="shouldRefresh">Whether the view should be reloaded</param>
        private void RefreshComponentView(bool shouldRefresh)
        {
            // A true message rebuilds the detail view model from the current SharedObject state;
            // false is ignored.
            if (shouldRefresh)
            {
                LoadSelectedComponentsView();
            }
        }
        #endregion

        #region PrivateMethod
        /// <summary>
        /// Get selected Component
        /// </summary>
        private ScheduleTaskViewModel GetSelectedComponent()
        {
            // Returns null when the list is missing, when every entry is deleted, or when nothing
            // is selected.
            if (ComponentMappedList != null && ComponentMappedList.Any(component => !component.IsDeleted) && ComponentMappedList.SelectedItem != null)
            {
                // Before returning, the shared job flags are copied onto the selected task's
                // entity, so the detail view sees the job's current tools and certification
                // settings.
                ComponentMappedList.SelectedItem.Entity.ToolsAndJigsRequired = Convert.ToBoolean(SharedObject.ToolsAndJigsRequired);
                ComponentMappedList.SelectedItem.Entity.CertificationAndTrainingRequired = Convert.ToBoolean(SharedObject.CertificationAndTrainingRequired);

                return ComponentMappedList.SelectedItem;
            }
            return null;
        }
        /// <summary>
        /// Raising values changed event
        /// </summary>
        private void RaiseValuesChanged()
        {
            // Wired to the component list's OnValueChanged, so edits inside the list surface
            // through this tab's ValueChanged action; with no subscriber nothing happens.
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }
        /// <summary>
        /// Used to chck the status of isDirty
        /// </summary>
        public bool CheckForDirtyScheduleTasks()
        {
            // Starts from the list's own dirty flag, then ORs in every task, including deleted
            // ones. Vibration analysis tasks also count as dirty when any of their child Items is
            // dirty.
            bool isDirty = ComponentMappedList != null && ComponentMappedList.IsDirty;
            if (ComponentMappedList != null && ComponentMappedList.Any())
            {
                foreach (ScheduleTaskViewModel scheduleTask in ComponentMappedList)
                {
                    isDirty |= scheduleTask.IsDirty;
                    if (scheduleTask.CbmTaskId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue<ConditionBasedMonitoringParameters>())
                    {
                        // && binds tighter than ||, so this reads as (Items non-null and any item
                        // dirty) or the running result. For example, a clean list with one clean
                        // vibration task that has one dirty item returns true.
                        isDirty = scheduleTask.Items != null && scheduleTask.Items.Any(item => item.IsDirty) || isDirty;
                    }
                }
            }
            return isDirty;
        }

        /// <summary>
        /// Opens selected Component view
        /// </summary>
        private void OnSelectedComponentChanged()
        {
            // Re-points the existing detail view model at the newly selected task instead of
            // creating a new one. The type checks skip the update when the view model's type does
            // not match the current CbtId.
            if (SelectedComponent != null)
            {
                if (string.IsNullOrWhiteSpace(SharedObject.CbtId))
                {
                    // For non-condition-based jobs the whole view is re-initialised for the new
                    // task.
                    if (SelectedComponent is NonConditionBasedJobViewModel)
                    {
                        ((NonConditionBasedJobViewModel)SelectedComponent).SelectedScheduleTask = GetSelectedComponent();
                        ((NonConditionBasedJobViewModel)SelectedComponent).Initialize();
                    }
                }
                else if (SharedObject.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil.GetKeyValue<ConditionBasedMonitoringParameters>())
                {
                    // Fuel and lube oil views only reload their extra information for the new
                    // task.
                    if (SelectedComponent is FuelOilJobViewModel)
                    {
                        ((FuelOilJobViewModel)SelectedComponent).SelectedScheduleTask = GetSelectedComponent();
                        ((FuelOilJobViewModel)SelectedComponent).SetExtraInfo();
                    }
                }
                else if (SharedObject.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil.GetKeyValue<ConditionBasedMonitoringParameters>())
                {
                    if (SelectedComponent is FuelOilJobViewModel)
                    {
                        ((FuelOilJobViewModel)SelectedComponent).SelectedScheduleTask = GetSelectedComponent();
                        ((FuelOilJobViewModel)SelectedComponent).SetExtraInfo();
                    }
                }
                else if (SharedObject.CbtId == ConditionBasedMonitoringParameters.ThermographicAnalysis.GetKeyValue<ConditionBasedMonitoringParameters>())
                {
                    // Thermographic and vibration views are refreshed and then have their interval
                    // details reset for the new task.
                    ThermographicJobViewModel thermographicJobViewModel = SelectedComponent as ThermographicJobViewModel;
                    if (thermographicJobViewModel != null)
                    {
                        thermographicJobViewModel.SelectedScheduleTask = GetSelectedComponent();
                        thermographicJobViewModel.Refresh();
                        thermographicJobViewModel.SetIntervalDetails();
                    }
                }
                else if (SharedObject.CbtId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue<ConditionBasedMonitoringParameters>())
                {
                    VibrationJobViewModel vibrationJobviewModel = SelectedComponent as VibrationJobViewModel;
                    if (vibrationJobviewModel != null)
                    {
                        vibrationJobviewModel.SelectedScheduleTask = GetSelectedComponent();
                        vibrationJobviewModel.Refresh();
                        vibrationJobviewModel.SetIntervalDetails();
                    }
                }
                else if (SharedObject.CbtId == ConditionBasedMonitoringParameters.ParameterAnalysis.GetKeyValue<ConditionBasedMonitoringParameters>())
                {
                    // Parameter analysis views, like the oil views, only reload their extra
                    // information.
                    if (SelectedComponent is ParameterAnalysisJobViewModel)
                    {
                        ParameterAnalysisJobViewModel parameterAnalysisJobVieModel = SelectedComponent as ParameterAnalysisJobViewModel;
                        parameterAnalysisJobVieModel.SelectedScheduleTask = GetSelectedComponent();
                        parameterAnalysisJobVieModel.SetExtraInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Is invoked , when IsInViewMode property changes.
        /// </summary>
        private void OnIsInViewModeChanged()
        {
            // The list may not exist yet because it is built after background loading. In that
            // case it picks up the current IsInViewMode when it is created.
            if (_componentMappedList != null)
            {
                _componentMappedList.IsInViewMode = IsInViewMode;
            }
        }

        /// <summary>
        /// To clear the Component Tab View
        /// </summary>
        /// <param name="shouldClear">Whether the view should be cleared</param>
        private void ClearComponentView(bool shouldClear)
        {
            // Only a true message clears the detail view; false leaves it as it is.
            if (shouldClear)
            {
                SelectedComponent = null;
            }
        }

        /// <summary>
        /// Merges the tab's edits into SharedObject.Entity.ScheduleTask for saving in three steps:
        /// mark certificate-bearing tasks dirty when needed, push dirty tasks, then trim the entity
        /// list to changed, deleted or new tasks.
        /// </summary>
        public void SetSave()
        {
            if (SharedObject != null && SharedObject.Entity != null)
            {
                // Ensures the entity list exists so new tasks can be appended below.
                if (SharedObject.Entity.ScheduleTask == null)
                {
                    SharedObject.Entity.ScheduleTask = new List<ScheduleTask>();
                }

                // For an existing job (PjbId set) whose certification is no longer required, every
                // task that still has mapped certificates is marked dirty. This means those tasks
                // are saved with the new setting.
                if (!string.IsNullOrWhiteSpace(SharedObject.PjbId) && ComponentMappedList != null && ComponentMappedList.Any(x => x.MappedCertificatesList != null && x.MappedCertificatesList.Any()) && !Convert.ToBoolean(SharedObject.CertificationAndTrainingRequired))
                {
                    var page = ComponentMappedList.Where(x => x.MappedCertificatesList != null && x.MappedCertificatesList.Any());
                    foreach (var item in page)
                    {
                        item.AddIsDirty();
                    }
                }

                // Each dirty task gets the current job flags. Only tasks without a PstId (not yet
                // stored) are appended to the entity list, since existing ones are expected to be
                // there already. Each task then runs its own SetSave.
                if (ComponentMappedList != null && ComponentMappedList.Any(x => x.IsDirty))
                {
                    var isDirtyScheduleTasks = ComponentMappedList.Where(x => x.IsDirty);
                    foreach (ScheduleTaskViewModel scheduleTask in isDirtyScheduleTasks)
                    {
                        scheduleTask.Entity.ToolsAndJigsRequired = Convert.ToBoolean(SharedObject.ToolsAndJigsRequired);
                        scheduleTask.Entity.CertificationAndTrainingRequired = Convert.ToBoolean(SharedObject.CertificationAndTrainingRequired);
                        if (string.IsNullOrWhiteSpace(scheduleTask.PstId))
                        {
                            SharedObject.Entity.ScheduleTask.Add(scheduleTask.Entity);
                        }
                        scheduleTask.SetSave();
                    }
                }
            }
            // Nothing below can run without the shared entity.
            if (SharedObject == null || SharedObject.Entity == null)
            {
                return;
            }
            // Collects the PstId of every task that is dirty, deleted or new, so new tasks add a
            // blank or null id. For example, a dirty task with PstId "a", a clean task "b" and a
            // new task give ["a", null].
            List<string> scheduleTaskIds = ComponentMappedList != null ? ComponentMappedList.Where(x => x.IsDirty || x.IsDeleted || string.IsNullOrWhiteSpace(x.PstId)).Select(x => x.PstId).ToList() : null;
            if (SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any() && scheduleTaskIds != null)
            {
                if (scheduleTaskIds.Any())
                {
                    // Keeps entity entries whose PstId is in that list, or that are deleted, or
                    // that have no PstId. With the example above, entries for "a" and the new task
                    // stay, and "b" is dropped unless it is marked deleted.
                    SharedObject.Entity.ScheduleTask = SharedObject.Entity.ScheduleTask.Where(x => scheduleTaskIds.Contains(x.PstId) || x.IsDeleted || string.IsNullOrWhiteSpace(x.PstId)).ToList();
                }
                else if (SharedObject.Entity.ScheduleTask.Any(x => x.IsDeleted))
                {
                    SharedObject.Entity.ScheduleTask = SharedObject.Entity.ScheduleTask.Where(x => x.IsDeleted).ToList();
                }
                else
                {
                    // Nothing to save, so the list is cleared to null rather than left empty.
                    SharedObject.Entity.ScheduleTask = null;
                }
            }
            else
            {
                // Also null when the entity list is empty, or when there is no component list to
                // compare against.
                SharedObject.Entity.ScheduleTask = null;
            }
        }

        /// <summary>
        /// Method called, when tab selection changes. 
        /// </summary>
        protected override void OnSelected()
        {
            // The tab-selected action fires only when the tab becomes selected, not when it is
            // deselected, and always before the base handling runs.
            if (IsSelected)
            {
                if (OnIsTabSelectedChanged != null)
                {
                    OnIsTabSelectedChanged();
                }
            }
            base.OnSelected();
        }

        /// <summary>
        /// To validate
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (ComponentMappedList != null && ComponentMappedList.Any())
            {
                // Works on a copy of the list. The non-short-circuit & calls Validate on every
                // task even after one has failed, so each task can show its own errors.
                ComponentMappedList.ToList().ForEach(scheduleTask =>
                {
                    isValid = scheduleTask.Validate() & isValid;
                });
            }

            // The result is also stored on the tab, so the tab's valid state follows the last
            // validation.
            IsTabValid = isValid;
            return isValid;
        }

        /// <summary>
        /// Clearing resources
        /// </summary>
        public override void Cleanup()
        {
            // Handlers are removed first so no message can reach the tab while its members are
            // being torn down.
            UnregisterMessengers();
            // Child view models are cleaned up before the references are dropped.
            if (_selectedComponent != null)
            {
                _selectedComponent.Cleanup();
                _selectedComponent = null;
            }
            if (_componentMappedList != null)
            {
                _componentMappedList.Cleanup();
                _componentMappedList = null;
            }
            if (_selectedInterval != null)
            {
                _selectedInterval = null;
            }
            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }
            // Clearing the actions releases any subscribers held by this tab.
            ValueChanged = null;
            OnIsTabSelectedChanged = null;
            base.Cleanup();
        }

        /// <summary>
        /// Unregistering messengers
        /// </summary>
        private void UnregisterMessengers()
        {
            // Each call repeats the recipient, token and handler used in RegisterMessengers, so
            // that exactly those registrations are removed.
            Messenger.Default.Unregister<MaintenanceAttributeLookup>(this, Constant.ComponentMappingTabToken, SetIntervalData);
            Messenger.Default.Unregister<bool>(this, "ClearComponentTabViewToken", ClearComponentView);
            Messenger.Default.Unregister<bool>(this, "RefreshComponentTabViewToken", RefreshComponentView);
        }
        #endregion PrivateMethods
    }
}

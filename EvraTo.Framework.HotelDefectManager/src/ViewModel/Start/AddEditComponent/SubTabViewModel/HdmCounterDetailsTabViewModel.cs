/*
 * Edits the counter settings of a hotel-defect component (running hours, revolutions and events)
 * on the DETAILS tab. It shares one HDMComponentDetailsViewModel with the other tabs. The
 * constructor builds a ComponentRunTimeDetailViewModel for each counter entry already on that
 * shared entity, then subscribes to the shared object's counter selection events so that ticking
 * or unticking a counter creates, revives or marks its detail as deleted. Running hours can be
 * inherited from a top-level component: the breadcrumb lookup finds that component, and setting
 * IsInherited copies its initial reading into RunningHoursDetails. SetSave must run before
 * persisting, because it rebuilds the shared entity's ComponentRunTimeDetail list from the three
 * detail view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    /// <summary>
    ///  AddEditComponent view model
    /// </summary>
    public class HdmCounterDetailsTabViewModel : TabItemViewModel<HDMComponentDetailsViewModel>
    {
      
        /// <summary>
        ///  vessel id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Id of the component whose running-hours reading can be inherited.
        /// GetInheritedFromDetails and SetSelectedSystemAreaDetails set it; the IsInherited setter
        /// and GetParentComponentDetails read it.
        /// </summary>
        private string _topLevelComponentId;
        private string _componentId;
        private string _categoryId;

        /// <summary>
        /// Compared with _componentId; inheritance lookups only run when this is set and differs
        /// from it.
        /// </summary>
        private string _parentComponentId;
        /// <summary>
        /// Passed to each detail view model built in SetUpDetails, and when true it forces the
        /// running-hours counter to show as inherited with the checkbox locked.
        /// </summary>
        private bool _isCopyMaintenance;


        /// <summary>
        /// Shows the inherit option; it becomes true once a top-level component other than this one
        /// is known.
        /// </summary>
        private bool _isInheritVisible;

        public bool IsInheritVisible
        {
            get
            {
                return _isInheritVisible;
            }
            set
            {
                Set(() => IsInheritVisible, ref _isInheritVisible, value);
            }
        }

        /// <summary>
        /// Starts enabled; SetUpDetails disables it when an existing running-hours reading is
        /// already inherited or when copying maintenance.
        /// </summary>
        private bool _isInheritEnable = true;

        public bool IsInheritEnable
        {
            get
            {
                return _isInheritEnable;
            }
            set
            {
                Set(() => IsInheritEnable, ref _isInheritEnable, value);
            }
        }


        /// <summary>
        /// Display name of the top-level component that running hours are inherited from.
        /// </summary>
        private string _topLevelComponentName;
        public string TopLevelComponentName
        {
            get
            {
                return _topLevelComponentName;
            }
            set
            {
                Set(() => TopLevelComponentName, ref _topLevelComponentName, value);
            }
        }

        /// <summary>
        /// IsInEdit
        /// </summary>
        private bool _isInEdit;
        /// <summary>
        /// Set in the constructor when the shared object already has a PtrId, which means an
        /// existing component is being edited.
        /// </summary>
        public bool IsInEdit
        {
            get
            {
                return _isInEdit;
            }
            set
            {
                Set(() => IsInEdit, ref _isInEdit, value);
            }
        }


        /// <summary>
        /// Star width by default so the initial reading column fills the row; the constructor swaps
        /// it to Auto in edit mode and gives the star width to the last reading column.
        /// </summary>
        private GridLength _initialReadingColumnWidth = new GridLength(1, GridUnitType.Star);

        public GridLength InitialReadingColumnWidth
        {
            get
            {
                return _initialReadingColumnWidth;

            }
            set
            {
                Set(() => InitialReadingColumnWidth, ref _initialReadingColumnWidth, value);
            }
        }
        private GridLength _lastReadingColumnWidth = GridLength.Auto;

        public GridLength LastReadingColumnWidth
        {
            get
            {
                return _lastReadingColumnWidth;
            }
            set
            {
                Set(() => LastReadingColumnWidth, ref _lastReadingColumnWidth, value);
            }
        }

        /// <summary>
        /// IsInherited
        /// </summary>
        private bool _isInherited;
        public bool IsInherited
        {
            get
            {
                return _isInherited;
            }
            set
            {
                // Side effects run only when Set reports a real change, so assigning the same
                // value twice does not reload or clear anything. SetUpDetails writes _isInherited
                // directly for the same reason, to skip this logic.
                if (Set(() => IsInherited, ref _isInherited, value))
                {
                    if (value && !string.IsNullOrWhiteSpace(_topLevelComponentId))
                    {
                        // Not awaited, so the setter returns before the parent's initial reading
                        // arrives in RunningHoursDetails.
                        GetParentComponentDetails();
                    }
                    else
                    {
                        // Clears inherited values only on an unsaved running-hours detail, one
                        // with no PprId. A saved detail keeps its values when inheritance is
                        // switched off.
                        if (RunningHoursDetails != null && string.IsNullOrWhiteSpace(RunningHoursDetails.PprId))
                        {
                            RunningHoursDetails.ParentPprId = null;
                            RunningHoursDetails.InitialReadingDate = null;
                            RunningHoursDetails.InitialValue = null;
                            RunningHoursDetails.InitialForcastAverageValue = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  RunningHours Details
        /// </summary>
        private ComponentRunTimeDetailViewModel _runningHoursDetails;
        /// <summary>
        /// Holds the running-hours counter; it is created from an existing entry in SetUpDetails or
        /// on demand in ResetRunningHoursDetails, and SetSave adds its Entity back to the shared
        /// list.
        /// </summary>
        public ComponentRunTimeDetailViewModel RunningHoursDetails
        {
            get { return _runningHoursDetails; }
            set { Set(() => RunningHoursDetails, ref _runningHoursDetails, value); }
        }

        /// <summary>
        ///  Revolution Details
        /// </summary>
        private ComponentRunTimeDetailViewModel _revolutionDetails;
        /// <summary>
        /// Revolution counter, with PjiId keyed to CounterIntervalTypes.Revolution when created
        /// here.
        /// </summary>
        public ComponentRunTimeDetailViewModel RevolutionDetails
        {
            get { return _revolutionDetails; }
            set { Set(() => RevolutionDetails, ref _revolutionDetails, value); }
        }

        /// <summary>
        ///  Events Details
        /// </summary>
        private ComponentRunTimeDetailViewModel _eventsDetails;
        /// <summary>
        /// Events counter, with PjiId keyed to CounterIntervalTypes.Events when created here.
        /// </summary>
        public ComponentRunTimeDetailViewModel EventsDetails
        {
            get { return _eventsDetails; }
            set { Set(() => EventsDetails, ref _eventsDetails, value); }
        }

        /// <summary>
        ///  Shared Object
        /// </summary>
        private HDMComponentDetailsViewModel _sharedObject;
        /// <summary>
        /// The component view model shared with the other tabs; its Entity.ComponentRunTimeDetail
        /// list is the one SetSave rewrites.
        /// </summary>
        public HDMComponentDetailsViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        /// <summary>
        /// DisableViewMode sets this to false.
        /// </summary>
        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        private bool _isRevolutionsCounterEnabled;
        public bool IsRevolutionsCounterEnabled
        {
            get
            {
                return _isRevolutionsCounterEnabled;
            }
            set
            {
                Set(() => IsRevolutionsCounterEnabled, ref _isRevolutionsCounterEnabled, value);
            }
        }
        #region Constructor

        /// <summary>
        ///  Initiates a new instance of HdmCounterDetailsTabViewModel class
        /// </summary>
        /// <param name="context">navigation context</param>
        /// <param name="vesselId">vesselId</param>
        /// <param name="componentId">componentId</param>
        /// <param name="categoryId">categoryId</param>
        /// <param name="parentComponentId">parentComponentId of component</param>
        /// <param name="sharedObject">shared Object</param>
        /// <param name="isCopyMaintenance">isCopyMaintenance</param>
        public HdmCounterDetailsTabViewModel(INavigationContext context, HDMComponentDetailsViewModel sharedObject,
            string vesselId, string componentId, string categoryId, string parentComponentId, bool isCopyMaintenance)
            : base(context, "DETAILS", true, false)
        {
            _vesselId = vesselId;
            _categoryId = categoryId;
            _isCopyMaintenance = isCopyMaintenance;
            _parentComponentId = parentComponentId;
            _componentId = componentId;
            SharedObject = sharedObject;
            // Makes sure the runtime list exists, so SetSave can later Add to it without a null
            // check.
            if (SharedObject.Entity.ComponentRunTimeDetail == null)
            {
                SharedObject.Entity.ComponentRunTimeDetail = new List<ComponentRunTimeDetail>();
            }

            if (sharedObject != null)
            {
                // The three handlers keep the detail view models in step with the counter
                // checkboxes on the shared object.
                sharedObject.OnRunningHoursSelectionChanged += ResetRunningHoursDetails;
                sharedObject.OnRevolutionSelectionChanged += ResetRevolutionDetails;
                sharedObject.OnEventsSelectionChanged += ResetEventsDetails;

                // A non-empty PtrId marks an existing component: the last reading column gets the
                // remaining width, and IsInEdit is set.
                if (!string.IsNullOrWhiteSpace(sharedObject.PtrId))
                {
                    InitialReadingColumnWidth = GridLength.Auto;
                    LastReadingColumnWidth = new GridLength(1, GridUnitType.Star);
                    IsInEdit = true;
                }

                // Builds the detail view models before the inheritance lookup, so that lookup only
                // updates the name, the top-level id and visibility, and leaves the details alone.
                SetUpDetails();
                // Runs the breadcrumb lookup only for a child component. It is not awaited, so the
                // inherited-from name arrives after construction finishes.
                if (!string.IsNullOrWhiteSpace(_parentComponentId) && !_parentComponentId.Equals(_componentId))
                {
                       GetInheritedFromDetails();
                }
            }
        }


        #endregion

        #region Contructor used for Designing in Visual studio

        /// <summary>
        /// Designer-only constructor; the sample values are applied only while IsInDesignMode is
        /// true, and at runtime the instance stays empty.
        /// </summary>
        public HdmCounterDetailsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", false)
        {
            if (IsInDesignMode)
            {
                IsInheritVisible = true;
                TopLevelComponentName = "Main Engine";
                SharedObject = new HDMComponentDetailsViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    IsRunningHoursCounter = true,
                    IsRevolutionCounter = true,
                    IsEventCounter = true,
                    IsRevolutionLastCounterReadingVisible = true,
                    IsRunningHoursLastCounterReadingVisible = true,
                    IsEventsCounterReadingVisible = true
                };

                IsInEdit = true;

            }
        }

        #endregion

        #region public methods
        public override void Refresh(HDMComponentDetailsViewModel parameter)
        {

        }


        /// <summary>
        /// Called when the tab becomes selected; it passes the shared object to Refresh, which does
        /// nothing in this class.
        /// </summary>
        protected override void OnSelected()
        {
            Refresh(SharedObject);
        }

        /// <summary>
        /// Validates only the counters that are both ticked on the shared object and have a detail
        /// view model; any other counter counts as passing. The result is true only if base
        /// validation and every checked counter pass.
        /// </summary>
        public override bool Validate()
        {
            bool riStatus = true;
            bool revolutionStatus = true;
            bool eventsStatus = true;
            // The counter checks run before base.Validate, so each detail view model runs its own
            // validation even when an earlier one fails.
            if (RunningHoursDetails != null && SharedObject.IsRunningHoursCounter)
            {
                riStatus = RunningHoursDetails.Validate();
            }

            if (RevolutionDetails != null && SharedObject.IsRevolutionCounter)
            {
                revolutionStatus = RevolutionDetails.Validate();
            }

            if (EventsDetails != null && SharedObject.IsEventCounter)
            {
                eventsStatus = EventsDetails.Validate();
            }
            return base.Validate() & riStatus & revolutionStatus & eventsStatus;
        }

        #endregion

        #region Private methods

        /// <summary>
        ///  get Parent Component details
        /// </summary>
        private async Task GetParentComponentDetails()
        {
            // Stays null if the request is cancelled, and then RunningHoursDetails is left
            // unchanged.
            ComponentRunTimeDetail topLevelComponentDetails = null;
            var token = GetCurrentCancellationToken();
            // The busy indicator is removed in finally, so it clears on success, on cancellation
            // and on other exceptions.
            AddIsBusy();
            try
            { 

                // Loads the runtime detail of the top-level component that running hours are
                // inherited from.
                topLevelComponentDetails = await VMService.DataService.VesselServiceCoreAPI.GetComponentRunTimeDetail(_topLevelComponentId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Copies the parent's initial date, running hours, forecast average and ParentPprId
            // into the running-hours detail. It also records the parent's initial running hours as
            // InheritedMaxInitialValue.
            if (topLevelComponentDetails != null)
            {
                RunningHoursDetails.InitialReadingDate = topLevelComponentDetails.InitialDate;
                RunningHoursDetails.InitialValue = topLevelComponentDetails.InitialRunningHours;
                RunningHoursDetails.InitialForcastAverageValue = topLevelComponentDetails.ForecastAverage;
                RunningHoursDetails.IsInherited = true;
                RunningHoursDetails.InheritedMaxInitialValue = topLevelComponentDetails.InitialRunningHours;
                RunningHoursDetails.ParentPprId = topLevelComponentDetails.ParentPprId;
            }
        }

        /// <summary>
        /// Sets the selected system area details.
        /// </summary>
        /// <param name="selectedSystemArea"></param>
        private void SetSelectedSystemAreaDetails(ComponentCategoryTreeResponseViewModel selectedSystemArea)
        {
           
            // A null selection changes nothing. Otherwise the selected area's top-level parent
            // becomes both the shared PtrParentId and the inheritance source.
            if (selectedSystemArea != null)
                {
                SharedObject.PtrParentId = selectedSystemArea.TopLevelParentId;
                _topLevelComponentId = selectedSystemArea.TopLevelParentId;
                TopLevelComponentName = selectedSystemArea.TopLevelParentName;

                    // Inheritance is offered and switched on only when a top-level component
                    // exists and is not this component itself. Setting IsInherited then triggers
                    // the parent detail load or the clearing of values through its setter.
                    if (!string.IsNullOrWhiteSpace(_topLevelComponentId) && !_topLevelComponentId.Equals(_componentId))
                    {
                        IsInheritVisible = true;
                        IsInherited = true;
                    }
                    else
                    {
                        IsInheritVisible = false;
                        IsInherited = false;
                    }

                    // Broadcasts the top-level id, which may be null or empty, to the recipients
                    // registered on the SetTopLevelComponetIdToken token.
                    Messenger.Default.Send(_topLevelComponentId, Constant.SetTopLevelComponetIdToken);
                }
           
        }

        /// <summary>
        ///  show In herited from details
        /// </summary>
        private async Task GetInheritedFromDetails()
        {
            // Stays null when no vessel id is set, when the lookup is cancelled, or when no
            // matching entry exists; in each case no inheritance state changes.
            ComponentHierarchyResponse parentComponent = null;
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                List<ComponentHierarchyResponse> componentHierarchy = null;
                try
                {
                    // For a new component (no component id) the breadcrumb is requested from the
                    // category and the parent component. An existing component is looked up by its
                    // own id without a category. Both requests are limited to the machinery
                    // functional area.
                    var treeRequest = new ComponentCategoryTreeRequest
                    {
                        CategoryId = string.IsNullOrWhiteSpace(_componentId) ? _categoryId : null,
                        ComponentId = string.IsNullOrWhiteSpace(_componentId) ? _parentComponentId : _componentId,
                        VesselId = _vesselId,
                        FunctionalArea = SystemAreaFunctionalType.Machinery
                    };

                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                }

                // The top-level component is the first breadcrumb entry that has a PtrId but no
                // ParentId.
                if (componentHierarchy != null)
                    parentComponent = componentHierarchy.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.PtrId) && string.IsNullOrWhiteSpace(x.ParentId));
            }
            // Only the name, the top-level id and the visibility change here; IsInherited is left
            // as it was.
            if (parentComponent != null)
            {
                TopLevelComponentName = parentComponent.Name;
                _topLevelComponentId = parentComponent.PtrId;
                IsInheritVisible = true;
            }
        }

        /// <summary>
        ///  Reset RunningHours Details depends on shared object
        /// </summary>
        private async void ResetRunningHoursDetails()
        {
            // Handler for the shared object's running-hours checkbox. It is async void because it
            // is attached as an event handler.
            if (SharedObject != null)
            {
                if (SharedObject.IsRunningHoursCounter)
                {
                    // For a child component, the inherited-from lookup is awaited first, so
                    // _topLevelComponentId is current before IsInherited is set below.
                    if (!string.IsNullOrWhiteSpace(_parentComponentId) && !_parentComponentId.Equals(_componentId))
                    {

                        await GetInheritedFromDetails();

                    }

                    // Creates an empty running-hours detail keyed to the RunningHours interval
                    // type when none was loaded from the entity.
                    if (RunningHoursDetails == null)
                    {
                        RunningHoursDetails = new ComponentRunTimeDetailViewModel(new ComponentRunTimeDetail
                        {
                            PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)
                        }, NavigationContext);
                    }

                    // IsRunningHours serves as the active flag on all three detail view models,
                    // not just the running-hours one.
                    RunningHoursDetails.IsRunningHours = true;
                    RunningHoursDetails.IsDeleted = false;
                }
                else
                {
                    // Unticking only flags the detail. A detail that is already saved (non-null
                    // PprId) is also marked deleted; an unsaved one is simply left inactive.
                    if (RunningHoursDetails != null)
                    {
                        RunningHoursDetails.IsRunningHours = false;
                        if (RunningHoursDetails.PprId != null)
                        {
                            RunningHoursDetails.IsDeleted = true;
                        }
                    }
                }
                // Ties inheritance to the checkbox: ticking tries to inherit from the top-level
                // component, and unticking clears inherited values on an unsaved detail through
                // the IsInherited setter.
                IsInherited = SharedObject.IsRunningHoursCounter;
            }
        }

        /// <summary>
        ///  Reset Revolution Details depends on shared object
        /// </summary>
        private void ResetRevolutionDetails()
        {
            // Same flow as the running-hours handler, but with no inheritance step.
            if (SharedObject != null)
            {
                if (SharedObject.IsRevolutionCounter)
                {
                    if (RevolutionDetails == null)
                    {
                        RevolutionDetails = new ComponentRunTimeDetailViewModel(new ComponentRunTimeDetail
                        {
                            PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution)
                        }, NavigationContext);
                    }

                    RevolutionDetails.IsRunningHours = true;
                    RevolutionDetails.IsDeleted = false;
                }
                else
                {
                    if (RevolutionDetails != null)
                    {
                        RevolutionDetails.IsRunningHours = false;
                        if (RevolutionDetails.PprId != null)
                        {
                            RevolutionDetails.IsDeleted = true;
                        }
                    }
                }

                // An unsaved revolution detail (no PprId) always loses its initial value and
                // forecast average, whether the counter was just ticked or unticked.
                if (RevolutionDetails != null && string.IsNullOrWhiteSpace(RevolutionDetails.PprId))
                {
                    RevolutionDetails.InitialValue = null;
                    RevolutionDetails.InitialForcastAverageValue = null;
                }
            }
        }

        /// <summary>
        ///  Reset Events Details depends on shared object
        /// </summary>
        private void ResetEventsDetails()
        {
            // Same flow as the revolution handler, for the events counter.
            if (SharedObject != null)
            {
                if (SharedObject.IsEventCounter)
                {
                    if (EventsDetails == null)
                    {
                        EventsDetails = new ComponentRunTimeDetailViewModel(new ComponentRunTimeDetail
                        {
                            PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)
                        }, NavigationContext);
                    }

                    EventsDetails.IsRunningHours = true;
                    EventsDetails.IsDeleted = false;
                }
                else
                {
                    if (EventsDetails != null)
                    {
                        EventsDetails.IsRunningHours = false;
                        if (EventsDetails.PprId != null)
                        {
                            EventsDetails.IsDeleted = true;
                        }
                    }
                }

                // An unsaved events detail has its initial value and forecast average cleared on
                // every toggle.
                if (EventsDetails != null && string.IsNullOrWhiteSpace(EventsDetails.PprId))
                {
                    EventsDetails.InitialValue = null;
                    EventsDetails.InitialForcastAverageValue = null;
                }
            }
        }

        /// <summary>
        ///  Set up HDM Counter Details
        /// </summary>
        private void SetUpDetails()
        {
            // Maps each stored runtime entry to the matching detail view model by PjiId. If two
            // entries share a type, the later one replaces the earlier one.
            if (SharedObject.Entity != null)
            {
                //  Making sure of ComponentRunTimeDetail is not null
                if (SharedObject.Entity.ComponentRunTimeDetail != null && (SharedObject.Entity.ComponentRunTimeDetail.Any()))
                {
                    foreach (var componentRunTimeDetail in SharedObject.Entity.ComponentRunTimeDetail)
                    {
                        // An entry with an empty PjiId is treated as running hours.
                        if (string.IsNullOrWhiteSpace(componentRunTimeDetail.PjiId) || componentRunTimeDetail.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours))
                        {
                            RunningHoursDetails = new ComponentRunTimeDetailViewModel(NavigationContext, componentRunTimeDetail, _isCopyMaintenance);
                            // The inherit option applies only to an existing component that has a
                            // parent PtrParentId different from its own PtrId.
                            if (!string.IsNullOrWhiteSpace(SharedObject.PtrId) && !string.IsNullOrWhiteSpace(SharedObject.PtrParentId) && SharedObject.PtrParentId != SharedObject.PtrId)
                            {
                                IsInheritVisible = true;

                                // A running-hours detail whose PprId differs from its ParentPprId
                                // counts as inherited, and the checkbox is locked. When the two
                                // ids are equal, the detail is not inherited and the checkbox
                                // stays enabled.
                                if (RunningHoursDetails.PprId != RunningHoursDetails.ParentPprId)
                                {
                                    // Writes the field and raises the change by hand, so the
                                    // IsInherited setter does not refetch the parent details or
                                    // clear loaded values.
                                    _isInherited = true;
                                    RaisePropertyChanged(() => IsInherited);
                                    IsInheritEnable = false;
                                }
                                else
                                {
                                    _isInherited = false;
                                    RaisePropertyChanged(() => IsInherited);
                                    IsInheritEnable = true;
                                }
                            }
                        }
                        else if (componentRunTimeDetail.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution))
                        {
                            RevolutionDetails = new ComponentRunTimeDetailViewModel(NavigationContext, componentRunTimeDetail, _isCopyMaintenance);
                        }
                        else if (componentRunTimeDetail.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events))
                        {
                            EventsDetails = new ComponentRunTimeDetailViewModel(NavigationContext, componentRunTimeDetail, _isCopyMaintenance);
                        }
                    }

                    // When copying maintenance, a loaded running-hours counter always shows as
                    // inherited and locked, overriding the result from the loop above.
                    if (_isCopyMaintenance)
                    {
                        if (RunningHoursDetails != null)
                        {
                            _isInherited = true;
                            RaisePropertyChanged(() => IsInherited);
                            IsInheritEnable = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Set objects before save
        /// </summary>
        public void SetSave()
        {
            // Rebuilds the runtime list in three passes: drop the stale active entries, add back
            // the current detail entities for ticked counters, then mark the entries of unticked
            // counters as deleted.
            if (SharedObject != null)
            {
                //  Setting empty runtime list
                //  Making sure of ComponentRunTimeDetail is not null
                if (SharedObject.Entity != null && SharedObject.Entity.ComponentRunTimeDetail != null && SharedObject.Entity.ComponentRunTimeDetail.Any())
                {
                    // For each CounterIntervalTypes value, at most one entry is removed: the first
                    // one whose IsDeleted converts to false and whose PjiId matches that type. For
                    // running hours an empty PjiId also matches. Entries already marked deleted
                    // stay in the list.
                    foreach (CounterIntervalTypes counterIntervalType in Enum.GetValues(typeof(CounterIntervalTypes)))
                    {
                        var counterId = EnumsHelper.GetKeyValue(counterIntervalType);
                        if (SharedObject.Entity != null && SharedObject.Entity.ComponentRunTimeDetail != null &&
                            SharedObject.Entity.ComponentRunTimeDetail.Any())
                        {
                            // Example: the list holds [RunningHours active, Revolution deleted].
                            // This pass removes only the running-hours entry, and the deleted
                            // revolution entry is kept so it can still be sent.
                            var deletedCounter =
                                SharedObject.Entity.ComponentRunTimeDetail.FirstOrDefault(
                                    x => Convert.ToBoolean(x.IsDeleted) == false && (x.PjiId == counterId || (counterIntervalType == CounterIntervalTypes.RunningHours && string.IsNullOrWhiteSpace(x.PjiId))));
                            if (deletedCounter != null)
                            {
                                SharedObject.Entity.ComponentRunTimeDetail.Remove(deletedCounter);
                            }
                        }
                    }
                }

                // Before its entity is re-added, each ticked counter's reading date and meter
                // value are set to its initial date and initial running hours.
                if (SharedObject.IsRunningHoursCounter)
                {
                    if (RunningHoursDetails != null)
                    {
                        RunningHoursDetails.VesId = _vesselId;
                        RunningHoursDetails.ReadingDate = RunningHoursDetails.InitialDate;
                        RunningHoursDetails.MeterRunningHours = RunningHoursDetails.InitialRunningHours;
                        // Relies on the list created in the constructor; the entity added here
                        // replaces the active entry removed above.
                        SharedObject.Entity.ComponentRunTimeDetail.Add(RunningHoursDetails.Entity);
                    }
                }

                if (SharedObject.IsRevolutionCounter)
                {
                    if (RevolutionDetails != null)
                    {
                        RevolutionDetails.VesId = _vesselId;
                        RevolutionDetails.ReadingDate = RevolutionDetails.InitialDate;
                        RevolutionDetails.MeterRunningHours = RevolutionDetails.InitialRunningHours;
                        SharedObject.Entity.ComponentRunTimeDetail.Add(RevolutionDetails.Entity);
                    }
                }

                if (SharedObject.IsEventCounter)
                {
                    if (EventsDetails != null)
                    {
                        EventsDetails.VesId = _vesselId;
                        EventsDetails.ReadingDate = EventsDetails.InitialDate;
                        EventsDetails.MeterRunningHours = EventsDetails.InitialRunningHours;
                        SharedObject.Entity.ComponentRunTimeDetail.Add(EventsDetails.Entity);
                    }
                }
            }
            // This final pass runs over the entries just added as well as the ones kept. Any entry
            // whose counter type is unticked on the shared object is flagged deleted.
            if (SharedObject.Entity != null && SharedObject.Entity.ComponentRunTimeDetail != null && SharedObject.Entity.ComponentRunTimeDetail.Any())
            {
                foreach (var componentRunTimeDetail in SharedObject.Entity.ComponentRunTimeDetail)
                {
                    // if no RunningHoursCounter in ui is unchecked may be of plistedid is there in detail entity in that case deleted or ched for null
                    if ((!SharedObject.IsRunningHoursCounter && componentRunTimeDetail.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)) ||
                        (!SharedObject.IsRevolutionCounter && componentRunTimeDetail.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution)) ||
                        (!SharedObject.IsEventCounter && componentRunTimeDetail.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)))
                    {
                        // Continuing the example: with Revolution unticked, its kept entry is
                        // flagged deleted here, and the re-added running-hours entry is left as it
                        // is.
                        componentRunTimeDetail.IsDeleted = true;
                    }
                }
            }

        }

        public void DisableViewMode()
        {
            IsInViewMode = false;
        }

        #endregion

        #region Cleanup

        /// <summary>
        ///  Cleanup viewmodel
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up the shared object and all three detail view models and releases them, then
            // runs the base cleanup.
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (_runningHoursDetails != null)
            {
                _runningHoursDetails.Cleanup();
                _runningHoursDetails = null;
            }

            if (_revolutionDetails != null)
            {
                _revolutionDetails.Cleanup();
                _revolutionDetails = null;
            }
            if (_eventsDetails != null)
            {
                _eventsDetails.Cleanup();
                _eventsDetails = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}

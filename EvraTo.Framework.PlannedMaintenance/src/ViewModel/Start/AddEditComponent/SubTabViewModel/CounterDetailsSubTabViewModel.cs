/*
 * Backs the counter details sub-tab of a component add/edit screen. It keeps one run-time detail
 * view model each for the running hours, revolution and events counters, plus last
 * calibration/reset and broken readings and fuel-type reading rows for running hours. The
 * constructor copies ids from the navigation parameter, subscribes to the shared component view
 * model's counter selection events, builds the details from the entity's ComponentRunTimeDetail
 * list and then starts the asynchronous loads of parent meter and last reset data. Running hours
 * can inherit a top-level component's meter, be re-pointed at another meter or be disconnected
 * from it. SetSave writes the edited state back into the shared entity list, Validate checks it,
 * and Cleanup unregisters the messenger handler and releases the child view models, the shared
 * object included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using CH = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class CounterDetailsSubTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        /// <summary>
        /// Invoked through RaiseExternalChange after a new parent meter is picked or the parent
        /// meter is disconnected, so the owner learns of edits made outside the normal property
        /// bindings.
        /// </summary>
        public Action ExternalChange;
        /// <summary>
        /// Invoked after fuel rows are added or removed by RefreshFuelTypeHistoryReadings, and by
        /// each fuel reading collection through CheckParentTabValidity, so the owning tab can
        /// re-run its validation.
        /// </summary>
        public Action ValidateParentTab;

        /// <summary>
        /// These ids are copied from the navigation parameter in the constructor and stay null when
        /// no parameter is given.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set by GetInheritedFromDetails, GetParentComponentMeterDetails and UpdateParentMeter. It
        /// is read by the IsInherited setter and GetParentComponentDetails to fetch the parent's
        /// run-time values, and by InheritAnotherComponentMeter as the ParentComponentId of the
        /// picker.
        /// </summary>
        private string _topLevelComponentId;
        private string _componentId;
        private string _categoryId;
        private string _parentComponentId;
        /// <summary>
        /// Passed into each run-time detail view model built in SetUpDetails. When true, a loaded
        /// running hours detail is forced into the inherited state with the toggle locked.
        /// </summary>
        private bool _isCopyMaintenance;
        private PMSNavigationParameter _pmsNavigationParameter;
        /// <summary>
        /// Set in SetUpDetails to the running hours ParentPprId when it differs from its own PprId.
        /// GetParentComponentMeterDetails makes no service call while this is blank.
        /// </summary>
        private string _parentMeterId;
        /// <summary>
        /// Set in UpdateParentMeter when the running hours detail already had a PprId. While true,
        /// GetParentComponentDetails broadcasts the "Refresh Child Component Fuel Types Token"
        /// message after copying the parent values.
        /// </summary>
        private bool _parentMeterChanged;
        /// <summary>
        /// Holds the PprId of every entity run-time detail, nulls included, gathered in
        /// SetUpDetails. It stays null when the entity has no details, and GetLastResetMeterDetails
        /// then skips its service call.
        /// </summary>
        private List<string> _pprIds;

        /// <summary>
        /// Computed in UpdateParentMeter. It is true only when both the vessel flag and the
        /// selected meter's IsDuelFuelApplicable are true, and it decides whether the fuel-type
        /// refresh message carries the ParentPprId or null.
        /// </summary>
        private bool _isDuelFuelApplicableForParentMeter;
        /// <summary>
        /// Comes from the constructor and gates building fuel reading rows in SetUpDetails and
        /// SetFuelReadingHistoryDetails.
        /// </summary>
        private bool _isDuelFuelApplicableForVessel;

        /// <summary>
        /// Set to true once a top-level component or parent meter is found, and to false when the
        /// parent meter is disconnected or SetUpDetails finds a running hours meter that is its own
        /// parent.
        /// </summary>
        public bool IsInheritVisible
        {
            get { return _isInheritVisible; }
            set { Set(() => IsInheritVisible, ref _isInheritVisible, value); }
        }

        /// <summary>
        /// Defaults to true. It becomes false when SetUpDetails loads an inherited meter or the
        /// screen is in copy mode.
        /// </summary>
        public bool IsInheritEnable
        {
            get { return _isInheritEnable; }
            set { Set(() => IsInheritEnable, ref _isInheritEnable, value); }
        }

        public string TopLevelComponentName
        {
            get { return _topLevelComponentName; }
            set { Set(() => TopLevelComponentName, ref _topLevelComponentName, value); }
        }

        /// <summary>
        /// Set to true in the constructor when the shared component already has a PtrId, i.e. an
        /// existing component is being edited.
        /// </summary>
        public bool IsInEdit
        {
            get { return _isInEdit; }
            set { Set(() => IsInEdit, ref _isInEdit, value); }
        }

        /// <summary>
        /// Defaults to a star width. The constructor swaps the two widths for an existing
        /// component, so the initial reading column shrinks to Auto and the last reading column
        /// takes the remaining space.
        /// </summary>
        public GridLength InitialReadingColumnWidth
        {
            get { return _initialReadingColumnWidth; }
            set { Set(() => InitialReadingColumnWidth, ref _initialReadingColumnWidth, value); }
        }

        public GridLength LastReadingColumnWidth
        {
            get { return _lastReadingColumnWidth; }
            set { Set(() => LastReadingColumnWidth, ref _lastReadingColumnWidth, value); }
        }

        /// <summary>
        /// The side effects run only when Set reports a real change, so assigning the current value
        /// does nothing. Turning it on starts GetParentComponentDetails without waiting for it, so
        /// the parent values land in RunningHoursDetails after the setter returns. SetUpDetails
        /// writes _isInherited directly and raises the change by hand to update the view without
        /// these side effects.
        /// </summary>
        public bool IsInherited
        {
            get { return _isInherited; }
            set
            {
                if (Set(() => IsInherited, ref _isInherited, value))
                {
                    // Setting true while _topLevelComponentId is blank falls to the else branch,
                    // so the inherited values are cleared just as when it is turned off.
                    if (value && !string.IsNullOrWhiteSpace(_topLevelComponentId))
                    {
                        GetParentComponentDetails();
                        if (SharedObject != null)
                        {
                            SharedObject.IsRunningHoursLastCounterReadingVisible = true;
                        }
                    }
                    else
                    {
                        // Only a detail without a PprId, one not yet saved, has its inherited
                        // values wiped; a saved detail keeps its loaded readings.
                        if (RunningHoursDetails != null && String.IsNullOrWhiteSpace(RunningHoursDetails.PprId))
                        {
                            RunningHoursDetails.ParentPprId = null;
                            RunningHoursDetails.InitialReadingDate = null;
                            RunningHoursDetails.InitialValue = null;
                            RunningHoursDetails.InitialForcastAverageValue = null;
                            RunningHoursDetails.IsInherited = false;
                            RunningHoursDetails.InheritedMaxInitialValue = 0;
                            RunningHoursDetails.ReadingDate = null;
                            RunningHoursDetails.MeterRunningHours = 0;
                            RunningHoursDetails.ActualAverage = null;
                            RunningHoursDetails.CumulativeRunningHours = 0;
                            RunningHoursDetails.TotalMeterReading = null;
                        }
                        if (SharedObject != null)
                        {
                            SharedObject.IsRunningHoursLastCounterReadingVisible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds the running hours counter, created in SetUpDetails from the entity or in
        /// ResetRunningHoursDetailsAsync when the counter is checked. It is the only detail that
        /// takes part in inheritance and fuel readings.
        /// </summary>
        public ComponentRunTimeDetailViewModel RunningHoursDetails
        {
            get { return _runningHoursDetails; }
            set { Set(() => RunningHoursDetails, ref _runningHoursDetails, value); }
        }

        public ComponentRunTimeDetailViewModel RevolutionDetails
        {
            get { return _revolutionDetails; }
            set { Set(() => RevolutionDetails, ref _revolutionDetails, value); }
        }

        public ComponentRunTimeDetailViewModel EventsDetails
        {
            get { return _eventsDetails; }
            set { Set(() => EventsDetails, ref _eventsDetails, value); }
        }

        /// <summary>
        /// The component view model shared with the other tabs. It raises the counter selection
        /// events, holds the counter flags and the entity list this tab writes into, and Cleanup
        /// disposes it.
        /// </summary>
        public ComponentMainViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        /// <summary>
        /// Set in DisableViewMode from the permission for its security key.
        /// </summary>
        public bool IsRevolutionsCounterEnabled
        {
            get { return _isRevolutionsCounterEnabled; }
            set { Set(() => IsRevolutionsCounterEnabled, ref _isRevolutionsCounterEnabled, value); }
        }

        /// <summary>
        /// A snapshot of the previously saved running hours record, created with IsDeleted true in
        /// UpdateParentMeter. SetSave appends its entity next to the new running hours entity.
        /// </summary>
        public ComponentRunTimeDetailViewModel OldRunningHoursDetail
        {
            get { return _oldRunningHoursDetail; }
            set { Set(() => OldRunningHoursDetail, ref _oldRunningHoursDetail, value); }
        }

        /// <summary>
        /// This slot and its revolution and events counterparts are filled by
        /// GetLastResetMeterDetails from Broken or NOT_REGISTERED records.
        /// </summary>
        public ComponentLastResetMeterReadingViewModel RunningHrsLastMeterBrokenDetail
        {
            get { return _runningHrsLastMeterBrokenDetail; }
            set { Set(() => RunningHrsLastMeterBrokenDetail, ref _runningHrsLastMeterBrokenDetail, value); }
        }

        public ComponentLastResetMeterReadingViewModel RevolutionLastMeterBrokenDetail
        {
            get { return _revolutionLastMeterBrokenDetail; }
            set { Set(() => RevolutionLastMeterBrokenDetail, ref _revolutionLastMeterBrokenDetail, value); }
        }

        public ComponentLastResetMeterReadingViewModel EventsLastMeterBrokenDetail
        {
            get { return _eventsLastMeterBrokenDetail; }
            set { Set(() => EventsLastMeterBrokenDetail, ref _eventsLastMeterBrokenDetail, value); }
        }

        /// <summary>
        /// This slot and its revolution and events counterparts are filled by
        /// GetLastResetMeterDetails from CALIBRATION or RESET records.
        /// </summary>
        public ComponentLastResetMeterReadingViewModel RunningHrsLastMeterCalibrationDetail
        {
            get { return _runningHrsLastMeterCalibrationDetail; }
            set { Set(() => RunningHrsLastMeterCalibrationDetail, ref _runningHrsLastMeterCalibrationDetail, value); }
        }

        public ComponentLastResetMeterReadingViewModel RevolutionLastMeterCalibrationDetail
        {
            get { return _revolutionLastMeterCalibrationDetail; }
            set { Set(() => RevolutionLastMeterCalibrationDetail, ref _revolutionLastMeterCalibrationDetail, value); }
        }

        public ComponentLastResetMeterReadingViewModel EventsLastMeterCalibrationDetail
        {
            get { return _eventsLastMeterCalibrationDetail; }
            set { Set(() => EventsLastMeterCalibrationDetail, ref _eventsLastMeterCalibrationDetail, value); }
        }

        /// <summary>
        /// Fuel rows for the initial reading, used while the component has no PtrId. Each row's
        /// ParentCumulativeReading tracks RunningHoursDetails.InitialValue.
        /// </summary>
        public ComponentFuelReadingDetailsEditableCollection InitialFuelReadingDetailsList
        {
            get { return _initialFuelReadingDetailsList; }
            set { Set(() => InitialFuelReadingDetailsList, ref _initialFuelReadingDetailsList, value); }
        }

        /// <summary>
        /// Fuel rows for the last reading, used for an existing component. Each row's
        /// ParentCumulativeReading is taken from RunningHoursDetails.TotalMeterReading.
        /// </summary>
        public ComponentFuelReadingDetailsEditableCollection LastFuelReadingDetailsList
        {
            get { return _lastFuelReadingDetailsList; }
            set { Set(() => LastFuelReadingDetailsList, ref _lastFuelReadingDetailsList, value); }
        }

        /// <summary>
        /// Wraps the top-level component's run-time detail each time GetParentComponentDetails gets
        /// one back from the service.
        /// </summary>
        public ComponentRunTimeDetailViewModel ParentMeterDetail
        {
            get { return _parentMeterDetail; }
            set { Set(() => ParentMeterDetail, ref _parentMeterDetail, value); }
        }

        /// <summary>
        /// Both commands are created lazily on first read. RaiseCommandChanges tests the backing
        /// fields so a notification alone never creates them.
        /// </summary>
        public RelayCommand InheritAnotherComponentMeterCommand { get { return _inheritAnotherComponentMeterCommand ?? (_inheritAnotherComponentMeterCommand = new RelayCommand(InheritAnotherComponentMeter, CanInheritAnotherComponentMeter)); } }
        public RelayCommand DisconnectParentMeterCommand { get { return _disconnectParentMeterCommand ?? (_disconnectParentMeterCommand = new RelayCommand(DisconnectParentMeter, CanDisconnectParentMeter)); } }

        private bool _isInheritVisible;
        private string _topLevelComponentName;
        private bool _isInEdit;
        /// <summary>
        /// Starts enabled so a new component can turn on inheritance until SetUpDetails or copy
        /// mode locks it.
        /// </summary>
        private bool _isInheritEnable = true;
        private GridLength _initialReadingColumnWidth = new GridLength(1, GridUnitType.Star);
        private GridLength _lastReadingColumnWidth = GridLength.Auto;
        private bool _isInherited;
        private ComponentRunTimeDetailViewModel _runningHoursDetails;
        private ComponentRunTimeDetailViewModel _revolutionDetails;
        private ComponentRunTimeDetailViewModel _eventsDetails;
        private ComponentMainViewModel _sharedObject;
        private bool _isInViewMode;
        private bool _isRevolutionsCounterEnabled;
        private ComponentRunTimeDetailViewModel _oldRunningHoursDetail;
        private ComponentLastResetMeterReadingViewModel _runningHrsLastMeterBrokenDetail;
        private ComponentLastResetMeterReadingViewModel _revolutionLastMeterBrokenDetail;
        private ComponentLastResetMeterReadingViewModel _eventsLastMeterBrokenDetail;
        private ComponentLastResetMeterReadingViewModel _runningHrsLastMeterCalibrationDetail;
        private ComponentLastResetMeterReadingViewModel _revolutionLastMeterCalibrationDetail;
        private ComponentLastResetMeterReadingViewModel _eventsLastMeterCalibrationDetail;
        private ComponentFuelReadingDetailsEditableCollection _initialFuelReadingDetailsList;
        private ComponentFuelReadingDetailsEditableCollection _lastFuelReadingDetailsList;
        private ComponentRunTimeDetailViewModel _parentMeterDetail;
        private RelayCommand _inheritAnotherComponentMeterCommand;
        private RelayCommand _disconnectParentMeterCommand;

        /// <summary>
        /// Expects a non-null sharedObject with a non-null Entity, since the entity list is touched
        /// before the null test below.
        /// </summary>
        public CounterDetailsSubTabViewModel(INavigationContext context, ComponentMainViewModel sharedObject, PMSNavigationParameter navigationParameter, bool isCopyMaintenance, bool isDuelFuelApplicableForVessel)
            : base(context, "DETAILS", true, false)
        {
            _pmsNavigationParameter = navigationParameter;
            if (_pmsNavigationParameter != null)
            {
                _vesselId = _pmsNavigationParameter.VesselId;
                _categoryId = _pmsNavigationParameter.SystemAreaId;
                _parentComponentId = _pmsNavigationParameter.ParentComponentId;
                _componentId = _pmsNavigationParameter.ComponentId;
            }

            _isCopyMaintenance = isCopyMaintenance;
            _isDuelFuelApplicableForVessel = isDuelFuelApplicableForVessel;
            SharedObject = sharedObject;
            // Guarantees a list for SetUpDetails, SetSave and their Add calls to work on.
            if (SharedObject.Entity.ComponentRunTimeDetail == null)
            {
                SharedObject.Entity.ComponentRunTimeDetail = new List<ComponentRunTimeDetail>();
            }

            if (sharedObject != null)
            {
                // These handlers react when a counter checkbox on the shared object changes,
                // creating, flagging or clearing the matching detail.
                sharedObject.OnRunningHoursSelectionChanged += ResetRunningHoursDetails;
                sharedObject.OnRevolutionSelectionChanged += ResetRevolutionDetails;
                sharedObject.OnEventsSelectionChanged += ResetEventsDetails;
                // A non-blank PtrId marks an existing component, so the last reading column gets
                // the space and edit mode is turned on.
                if (!String.IsNullOrWhiteSpace(sharedObject.PtrId))
                {
                    InitialReadingColumnWidth = GridLength.Auto;
                    LastReadingColumnWidth = new GridLength(1, GridUnitType.Star);
                    IsInEdit = true;
                }

                // Must run before GetTabData, which reads the _pprIds, _parentMeterId and
                // RunningHoursDetails.PprId that SetUpDetails fills.
                SetUpDetails();
                // Started without awaiting; the constructor returns while the parent meter and
                // last reset data are still loading.
                GetTabData();
            }

            // Fuel attribute changes from another tab arrive on this token. The same handler is
            // unregistered in Cleanup.
            Messenger.Default.Register<ComponentAttributeDetail>(this, "Refresh Counter Tab Fuel Type Readings Token", RefreshFuelTypeHistoryReadings);
        }

        /// <summary>
        /// Designer-only constructor; the sample values are set only when running inside the
        /// designer.
        /// </summary>
        public CounterDetailsSubTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", false)
        {
            if (IsInDesignMode)
            {
                IsInheritVisible = true;
                TopLevelComponentName = "Main Engine";
                SharedObject = new ComponentMainViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()) { IsRunningHoursCounter = true, IsRevolutionCounter = true, IsEventCounter = true, IsRevolutionLastCounterReadingVisible = true, IsRunningHoursLastCounterReadingVisible = true, IsEventsCounterReadingVisible = true };
                IsInEdit = true;
            }
        }

        /// <summary>
        /// Does nothing, so selecting the tab through OnSelected triggers no reload.
        /// </summary>
        public override void Refresh(ComponentMainViewModel parameter)
        {
        }

        protected override void OnSelected()
        {
            Refresh(SharedObject);
        }

        /// <summary>
        /// A counter's detail is validated only when it exists and its checkbox on the shared
        /// object is true. Each editable fuel row is validated with the Validate call placed before
        /// the &amp;&amp;, so every row runs its checks and shows its errors even after an earlier
        /// row fails. All checks run before the final expression combines them with base.Validate.
        /// </summary>
        public override bool Validate()
        {
            var isRunningHoursDetailsValid = true;
            var isRevolutionDetailsValid = true;
            var isEventDetailsValid = true;
            var isInitialFuelReadingDetailsListValid = true;
            var isLastFuelReadingDetailsListValid = true;

            if (RunningHoursDetails != null && SharedObject.IsRunningHoursCounter == true)
            {
                isRunningHoursDetailsValid = RunningHoursDetails.Validate();
            }

            if (RevolutionDetails != null && SharedObject.IsRevolutionCounter == true)
            {
                isRevolutionDetailsValid = RevolutionDetails.Validate();
            }

            if (EventsDetails != null && SharedObject.IsEventCounter == true)
            {
                isEventDetailsValid = EventsDetails.Validate();
            }

            if (InitialFuelReadingDetailsList != null && InitialFuelReadingDetailsList.Any(x => !x.IsReadOnly))
            {
                InitialFuelReadingDetailsList.Where(x => !x.IsReadOnly).ToList().ForEach(x =>
                {
                    isInitialFuelReadingDetailsListValid = x.Validate() && isInitialFuelReadingDetailsListValid;
                });
            }

            if (LastFuelReadingDetailsList != null && LastFuelReadingDetailsList.Any(x => !x.IsReadOnly))
            {
                LastFuelReadingDetailsList.Where(x => !x.IsReadOnly).ToList().ForEach(x =>
                {
                    isLastFuelReadingDetailsListValid = x.Validate() && isLastFuelReadingDetailsListValid;
                });
            }

            return base.Validate() && isRunningHoursDetailsValid && isRevolutionDetailsValid && isEventDetailsValid && isInitialFuelReadingDetailsListValid && isLastFuelReadingDetailsListValid;
        }

        /// <summary>
        /// Fetches the run-time detail of _topLevelComponentId with a default token that never
        /// cancels, wrapping the call in the busy counter. A cancellation leaves the result null,
        /// so nothing is copied. Values are copied into RunningHoursDetails only while it has no
        /// PprId. For example, UpdateParentMeter clears the PprId first, so the parent's initial
        /// hours, forecast, latest reading and totals are copied, whereas GetTabData calls this
        /// only for a saved detail, so then just ParentMeterDetail is set.
        /// </summary>
        private async Task GetParentComponentDetails()
        {
            ComponentRunTimeDetail topLevelComponentDetails = null;
            var token = default(CancellationToken);
            AddIsBusy();
            try
            {
                if (!String.IsNullOrWhiteSpace(_topLevelComponentId))
                {
                    topLevelComponentDetails = await VMService.DataService.VesselServiceCoreAPI.GetComponentRunTimeDetail(_topLevelComponentId, token);
                }
            }
            catch (OperationCanceledException ex)
            {
                // cancelled, no need to inform user
            }
            finally
            {
                RemoveIsBusy();
            }

            if (topLevelComponentDetails != null)
            {
                ParentMeterDetail = new ComponentRunTimeDetailViewModel(topLevelComponentDetails, NavigationContext);
                if (RunningHoursDetails != null && String.IsNullOrWhiteSpace(RunningHoursDetails.PprId))
                {
                    RunningHoursDetails.InitialReadingDate = topLevelComponentDetails.InitialDate;
                    RunningHoursDetails.InitialValue = topLevelComponentDetails.InitialRunningHours;
                    RunningHoursDetails.InitialForcastAverageValue = topLevelComponentDetails.ForecastAverage;
                    RunningHoursDetails.IsInherited = true;
                    // The parent's initial running hours become the upper limit kept for the
                    // inherited initial value.
                    RunningHoursDetails.InheritedMaxInitialValue = topLevelComponentDetails.InitialRunningHours;
                    RunningHoursDetails.ParentPprId = topLevelComponentDetails.ParentPprId;
                    RunningHoursDetails.ReadingDate = topLevelComponentDetails.ReadingDate;
                    RunningHoursDetails.MeterRunningHours = topLevelComponentDetails.MeterRunningHours;
                    RunningHoursDetails.ActualAverage = topLevelComponentDetails.ActualAverage;
                    RunningHoursDetails.CumulativeRunningHours = topLevelComponentDetails.CumulativeRunningHours;
                    RunningHoursDetails.TotalMeterReading = topLevelComponentDetails.TotalMeterReading;

                    if (_parentMeterChanged)
                    {
                        // Sends the new ParentPprId when the chosen parent meter has fuel types
                        // enabled, or null otherwise, on the token other tabs listen on for fuel
                        // type refreshes.
                        Messenger.Default.Send(_isDuelFuelApplicableForParentMeter ? RunningHoursDetails.ParentPprId : null, "Refresh Child Component Fuel Types Token");
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the component hierarchy to find the top-level component whose meter can be
        /// inherited. For a new component (blank _componentId) the request uses the parent
        /// component id and the system area id; for an existing one it uses the component's own id
        /// and no area. The root is the first entry with a PtrId and no ParentId. The command state
        /// is refreshed whether or not a root is found.
        /// </summary>
        private async Task GetInheritedFromDetails()
        {
            ComponentHierarchyResponse parentComponent = null;
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                List<ComponentHierarchyResponse> componentHierarchy = null;
                try
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = string.IsNullOrWhiteSpace(_componentId) ? _parentComponentId : _componentId, SystemAreaId = string.IsNullOrWhiteSpace(_componentId) ? _categoryId : null }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException ex)
                {
                    // cancelled, no need to inform user
                }
                finally
                {
                }
                // A cancelled or empty request leaves parentComponent null, so the inheritance
                // controls stay as they were.
                if (componentHierarchy != null)
                    parentComponent = componentHierarchy.FirstOrDefault(x => !String.IsNullOrWhiteSpace(x.PtrId) && String.IsNullOrWhiteSpace(x.ParentId));
            }

            if (parentComponent != null)
            {
                TopLevelComponentName = parentComponent.Name;
                _topLevelComponentId = parentComponent.PtrId;
                IsInheritVisible = true;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Event handler signature wrapper: it starts the asynchronous reset without awaiting it.
        /// </summary>
        private void ResetRunningHoursDetails()
        {
            ResetRunningHoursDetailsAsync();
        }

        /// <summary>
        /// When the running hours counter is checked, the top-level lookup is awaited first so
        /// _topLevelComponentId is known before the final IsInherited assignment fetches the parent
        /// values. A missing detail is created with the running hours PjiId and the fuel rows are
        /// rebuilt. When it is unchecked, only a saved detail is flagged deleted, and both fuel
        /// lists are cleaned up and dropped.
        /// </summary>
        private async Task ResetRunningHoursDetailsAsync()
        {
            if (SharedObject != null)
            {
                if (SharedObject.IsRunningHoursCounter == true)
                {
                    // The lookup is skipped for a component with no parent or one that is its own
                    // parent.
                    if (!String.IsNullOrWhiteSpace(_parentComponentId) && !_parentComponentId.Equals(_componentId))
                    {
                        await GetInheritedFromDetails();
                    }

                    if (RunningHoursDetails == null)
                    {
                        RunningHoursDetails = new ComponentRunTimeDetailViewModel(new ComponentRunTimeDetail { PjiId = EnumsHelper.GetKeyValue(CH.CounterIntervalTypes.RunningHours) }, NavigationContext);
                    }
                    RunningHoursDetails.IsRunningHours = true;
                    RunningHoursDetails.IsDeleted = false;
                    // Re-hooked on every check so initial value edits keep pushing into the
                    // initial fuel rows.
                    RunningHoursDetails.OnInitialValueChange = SetParentvalueForFuel;

                    SetFuelReadingHistoryDetails();
                }
                else
                {
                    if (RunningHoursDetails != null)
                    {
                        RunningHoursDetails.IsRunningHours = false;
                        // A null test, not a blank test: an unsaved detail is simply hidden, while
                        // one with a PprId is flagged for deletion on save.
                        if (RunningHoursDetails.PprId != null)
                        {
                            RunningHoursDetails.IsDeleted = true;
                        }
                    }

                    if (InitialFuelReadingDetailsList != null)
                    {
                        InitialFuelReadingDetailsList.Cleanup(); InitialFuelReadingDetailsList = null;
                    }

                    if (LastFuelReadingDetailsList != null)
                    {
                        LastFuelReadingDetailsList.Cleanup(); LastFuelReadingDetailsList = null;
                    }
                }

                // Mirrors the checkbox: checking turns inheritance on and fetches parent values,
                // unchecking clears the unsaved inherited values. Nothing happens when IsInherited
                // already holds that value.
                IsInherited = SharedObject.IsRunningHoursCounter == true;
            }
        }

        /// <summary>
        /// Creates the revolution detail on first check and flags a saved one deleted on uncheck.
        /// In either direction, an unsaved detail then has its initial value and forecast cleared,
        /// so toggling the box resets what was typed.
        /// </summary>
        private void ResetRevolutionDetails()
        {
            if (SharedObject != null)
            {
                if (SharedObject.IsRevolutionCounter == true)
                {
                    if (RevolutionDetails == null)
                    {
                        RevolutionDetails = new ComponentRunTimeDetailViewModel(new ComponentRunTimeDetail { PjiId = EnumsHelper.GetKeyValue(CH.CounterIntervalTypes.Revolution) }, NavigationContext);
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

                if (RevolutionDetails != null && String.IsNullOrWhiteSpace(RevolutionDetails.PprId))
                {
                    RevolutionDetails.InitialValue = null;
                    RevolutionDetails.InitialForcastAverageValue = null;
                }
            }
        }

        /// <summary>
        /// Same pattern as ResetRevolutionDetails, applied to the events counter detail.
        /// </summary>
        private void ResetEventsDetails()
        {
            if (SharedObject != null)
            {
                if (SharedObject.IsEventCounter == true)
                {
                    if (EventsDetails == null)
                    {
                        EventsDetails = new ComponentRunTimeDetailViewModel(new ComponentRunTimeDetail { PjiId = EnumsHelper.GetKeyValue(CH.CounterIntervalTypes.Events) }, NavigationContext);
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

                if (EventsDetails != null && String.IsNullOrWhiteSpace(EventsDetails.PprId))
                {
                    EventsDetails.InitialValue = null;
                    EventsDetails.InitialForcastAverageValue = null;
                }
            }
        }

        /// <summary>
        /// Builds the detail view models from the entity list. Entries with a blank PjiId are
        /// treated as running hours, and a later entry of the same type replaces an earlier one. An
        /// existing component whose PtrParentId differs from its PtrId counts as inherited when its
        /// running hours PprId differs from the ParentPprId; equal ids mean the meter is its own
        /// parent. Fuel rows are built only when the vessel flag is set and the entity carries fuel
        /// readings.
        /// </summary>
        private void SetUpDetails()
        {
            if (SharedObject.Entity != null && SharedObject.Entity.ComponentRunTimeDetail != null && SharedObject.Entity.ComponentRunTimeDetail.Any())
            {
                // Recreated on each call, and only when the entity has details, so
                // GetLastResetMeterDetails queries just the ids loaded here.
                _pprIds = new List<string>();
                foreach (var componentRunTimeDetail in SharedObject.Entity.ComponentRunTimeDetail)
                {
                    _pprIds.Add(componentRunTimeDetail.PprId);
                    if (string.IsNullOrWhiteSpace(componentRunTimeDetail.PjiId) || componentRunTimeDetail.PjiId == EnumsHelper.GetKeyValue(CH.CounterIntervalTypes.RunningHours))
                    {
                        RunningHoursDetails = new ComponentRunTimeDetailViewModel(NavigationContext, componentRunTimeDetail, _isCopyMaintenance);
                        RunningHoursDetails.OnInitialValueChange = SetParentvalueForFuel;

                        if (!String.IsNullOrWhiteSpace(SharedObject.PtrId) && !String.IsNullOrWhiteSpace(SharedObject.PtrParentId) && SharedObject.PtrParentId != SharedObject.PtrId)
                        {
                            if (RunningHoursDetails.PprId != RunningHoursDetails.ParentPprId)
                            {
                                _parentMeterId = RunningHoursDetails.ParentPprId;
                                // Written to the field directly so the setter does not fetch or
                                // clear parent values for a detail that was just loaded.
                                _isInherited = true;
                                RaisePropertyChanged(() => IsInherited);
                                IsInheritEnable = false;
                                IsInheritVisible = true;
                            }
                            else
                            {
                                _isInherited = false;
                                RaisePropertyChanged(() => IsInherited);
                                IsInheritEnable = true;
                                IsInheritVisible = false;
                            }
                        }

                        if (_isDuelFuelApplicableForVessel && RunningHoursDetails.Entity != null && RunningHoursDetails.Entity.ComponentFuelInitialReadings != null && RunningHoursDetails.Entity.ComponentFuelInitialReadings.Any())
                        {
                            InitialFuelReadingDetailsList = new ComponentFuelReadingDetailsEditableCollection(NavigationContext, CheckParentTabValidity);
                            // Each loaded initial fuel row measures against the running hours
                            // InitialValue, matching what SetParentvalueForFuel later keeps in
                            // sync.
                            InitialFuelReadingDetailsList.AddRange(RunningHoursDetails.Entity.ComponentFuelInitialReadings.Select(x => new ComponentFuelCounterReadingDetailViewModel(x, NavigationContext) { ParentCumulativeReading = RunningHoursDetails.InitialValue }));
                        }

                        if (_isDuelFuelApplicableForVessel && RunningHoursDetails.Entity != null && RunningHoursDetails.Entity.ComponentFuelLastReadings != null && RunningHoursDetails.Entity.ComponentFuelLastReadings.Any())
                        {
                            LastFuelReadingDetailsList = new ComponentFuelReadingDetailsEditableCollection(NavigationContext, CheckParentTabValidity);
                            LastFuelReadingDetailsList.AddRange(RunningHoursDetails.Entity.ComponentFuelLastReadings.Select(x => new ComponentFuelCounterReadingDetailViewModel(x, NavigationContext) { ParentCumulativeReading = RunningHoursDetails.TotalMeterReading }));
                        }
                    }
                    else if (componentRunTimeDetail.PjiId == EnumsHelper.GetKeyValue(CH.CounterIntervalTypes.Revolution))
                    {
                        RevolutionDetails = new ComponentRunTimeDetailViewModel(NavigationContext, componentRunTimeDetail, _isCopyMaintenance);
                    }
                    else if (componentRunTimeDetail.PjiId == EnumsHelper.GetKeyValue(CH.CounterIntervalTypes.Events))
                    {
                        EventsDetails = new ComponentRunTimeDetailViewModel(NavigationContext, componentRunTimeDetail, _isCopyMaintenance);
                    }
                }

                // In copy mode any loaded running hours meter is shown as inherited and the toggle
                // is locked.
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

        /// <summary>
        /// First removes, for each counter type, the first entry that is not deleted (a blank PjiId
        /// counts as running hours), leaving deleted entries in place. Then it appends the current
        /// entities of the checked counters. For example, [RH, REV deleted] with running hours
        /// checked becomes [REV deleted, RH]. Finally, any entry of an unchecked counter type is
        /// flagged deleted.
        /// </summary>
        public void SetSave()
        {
            if (SharedObject != null)
            {
                if (SharedObject.Entity != null && SharedObject.Entity.ComponentRunTimeDetail != null && SharedObject.Entity.ComponentRunTimeDetail.Any())
                {
                    // Walks every value of CounterIntervalTypes, removing at most one entry per
                    // type.
                    foreach (CH.CounterIntervalTypes counterValue in Enum.GetValues(typeof(CH.CounterIntervalTypes)))
                    {
                        var counterId = EnumsHelper.GetKeyValue(counterValue);
                        if (SharedObject.Entity != null && SharedObject.Entity.ComponentRunTimeDetail != null && SharedObject.Entity.ComponentRunTimeDetail.Any())
                        {
                            var runningHoursDetail = SharedObject.Entity.ComponentRunTimeDetail.FirstOrDefault(x => x.IsDeleted != true && (x.PjiId == counterId || (counterValue == CH.CounterIntervalTypes.RunningHours && string.IsNullOrWhiteSpace(x.PjiId))));
                            if (runningHoursDetail != null)
                            {
                                SharedObject.Entity.ComponentRunTimeDetail.Remove(runningHoursDetail);
                            }
                        }
                    }
                }

                if (SharedObject.IsRunningHoursCounter == true)
                {
                    if (RunningHoursDetails != null)
                    {
                        RunningHoursDetails.VesId = _vesselId;

                        if (RunningHoursDetails.Entity != null)
                        {
                            // Runs only when some row is editable. Every row gets the detail's
                            // PprId, PrhId and initial reading date and has MeterReading and
                            // Reading set to its cumulative reading, but only editable rows are
                            // written to the entity.
                            if (InitialFuelReadingDetailsList != null && InitialFuelReadingDetailsList.Any(x => !x.IsReadOnly))
                            {
                                InitialFuelReadingDetailsList.ToList().ForEach(x =>
                                {
                                    x.PprId = RunningHoursDetails.PprId;
                                    x.PrhId = RunningHoursDetails.PrhId;
                                    x.ReadingDate = RunningHoursDetails.InitialReadingDate;
                                    x.MeterReading = x.CumulativeReading;
                                    x.Reading = x.CumulativeReading;
                                });

                                RunningHoursDetails.Entity.ComponentFuelInitialReadings = InitialFuelReadingDetailsList.Where(x => !x.IsReadOnly).Select(x => x.Entity).ToList();
                            }
                            else
                            {
                                // With no editable rows the entity carries no initial fuel
                                // readings at all.
                                RunningHoursDetails.Entity.ComponentFuelInitialReadings = null;
                            }
                        }

                        if (RunningHoursDetails.Entity != null)
                        {
                            // Last-reading rows are stamped like the initial ones but with the
                            // detail's ReadingDate and a zero Reading, so only the cumulative
                            // meter reading is carried.
                            if (LastFuelReadingDetailsList != null && LastFuelReadingDetailsList.Any(x => !x.IsReadOnly))
                            {
                                LastFuelReadingDetailsList.ToList().ForEach(x =>
                                {
                                    x.PprId = RunningHoursDetails.PprId;
                                    x.PrhId = RunningHoursDetails.PrhId;
                                    x.ReadingDate = RunningHoursDetails.ReadingDate;
                                    x.MeterReading = x.CumulativeReading;
                                    x.Entity.Reading = 0;
                                });

                                RunningHoursDetails.Entity.ComponentFuelLastReadings = LastFuelReadingDetailsList.Where(x => !x.IsReadOnly).Select(x => x.Entity).ToList();
                            }
                            else
                            {
                                RunningHoursDetails.Entity.ComponentFuelLastReadings = null;
                            }
                        }

                        SharedObject.Entity.ComponentRunTimeDetail.Add(RunningHoursDetails.Entity);
                    }

                    // The snapshot of the previous saved meter is added alongside the new detail.
                    // An unsaved snapshot takes its initial date and hours as its reading.
                    if (OldRunningHoursDetail != null)
                    {
                        OldRunningHoursDetail.VesId = _vesselId;
                        if (String.IsNullOrWhiteSpace(OldRunningHoursDetail.PprId))
                        {
                            OldRunningHoursDetail.ReadingDate = OldRunningHoursDetail.InitialDate;
                            OldRunningHoursDetail.MeterRunningHours = OldRunningHoursDetail.InitialRunningHours;
                        }

                        SharedObject.Entity.ComponentRunTimeDetail.Add(OldRunningHoursDetail.Entity);
                    }
                }

                if (SharedObject.IsRevolutionCounter == true)
                {
                    if (RevolutionDetails != null)
                    {
                        RevolutionDetails.VesId = _vesselId;

                        // An unsaved revolution meter starts with its initial date and initial
                        // value as its latest reading; the events block below does the same.
                        if (String.IsNullOrWhiteSpace(RevolutionDetails.PprId))
                        {
                            RevolutionDetails.ReadingDate = RevolutionDetails.InitialDate;
                            RevolutionDetails.MeterRunningHours = RevolutionDetails.InitialRunningHours;
                        }

                        SharedObject.Entity.ComponentRunTimeDetail.Add(RevolutionDetails.Entity);
                    }
                }

                if (SharedObject.IsEventCounter == true)
                {
                    if (EventsDetails != null)
                    {
                        EventsDetails.VesId = _vesselId;

                        if (String.IsNullOrWhiteSpace(EventsDetails.PprId))
                        {
                            EventsDetails.ReadingDate = EventsDetails.InitialDate;
                            EventsDetails.MeterRunningHours = EventsDetails.InitialRunningHours;
                        }

                        SharedObject.Entity.ComponentRunTimeDetail.Add(EventsDetails.Entity);
                    }
                }
            }

            if (SharedObject.Entity != null && SharedObject.Entity.ComponentRunTimeDetail != null && SharedObject.Entity.ComponentRunTimeDetail.Any())
            {
                foreach (var detail in SharedObject.Entity.ComponentRunTimeDetail)
                {
                    // Entries with a blank PjiId do not match any of these conditions and are
                    // never flagged here.
                    if ((SharedObject.IsRunningHoursCounter != true && detail.PjiId == EnumsHelper.GetKeyValue(CH.CounterIntervalTypes.RunningHours))
                        || (SharedObject.IsRevolutionCounter != true && detail.PjiId == EnumsHelper.GetKeyValue(CH.CounterIntervalTypes.Revolution))
                        || (SharedObject.IsEventCounter != true && detail.PjiId == EnumsHelper.GetKeyValue(CH.CounterIntervalTypes.Events)))
                    {
                        detail.IsDeleted = true;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves view mode and enables the revolutions counter only if the security key grants
        /// permission; the view mode term is already false here. The command refresh lets both
        /// buttons re-check their own permissions.
        /// </summary>
        public void DisableViewMode()
        {
            IsInViewMode = false;
            IsRevolutionsCounterEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6E930F95-CF9F-4B06-96AC-353C31904E19").Permission && !_isInViewMode;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Tests the backing fields rather than the properties so a command that was never bound is
        /// not created just to notify.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_inheritAnotherComponentMeterCommand != null)
            {
                InheritAnotherComponentMeterCommand.RaiseCanExecuteChanged();
            }

            if (_disconnectParentMeterCommand != null)
            {
                DisconnectParentMeterCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Resolves which component owns the inherited meter from _parentMeterId, making no call
        /// while that id is blank. A result sets the displayed name and _topLevelComponentId and
        /// shows the inheritance area.
        /// </summary>
        private async Task GetParentComponentMeterDetails(CancellationToken cancelToken)
        {
            var request = new ParentCounterMeterDetailRequest { VesId = _vesselId, ParentPprId = _parentMeterId, PtrId = _componentId };
            ParentCounterMeterDetailResponse parentCounterMeter = null;
            AddIsBusy();
            try
            {
                if (!String.IsNullOrWhiteSpace(_parentMeterId))
                {
                    parentCounterMeter = await VMService.DataService.VesselPMSService.GetParentCounterMeterDetail(request, cancelToken);
                }
            }
            catch (OperationCanceledException ex)
            {
                // cancelled, no need to inform user
            }
            finally
            {
                RemoveIsBusy();
            }

            if (parentCounterMeter != null)
            {
                TopLevelComponentName = parentCounterMeter.ComponentName;
                _topLevelComponentId = parentCounterMeter.PtrId;
                IsInheritVisible = true;
            }
        }

        /// <summary>
        /// Enabled outside view mode when the security key grants permission.
        /// </summary>
        private bool CanInheritAnotherComponentMeter()
        {
            return !IsInViewMode && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "3417B951-F5AD-4454-B733-B77661816D4F").Permission;
        }

        /// <summary>
        /// Opens the parent counter picker filtered to running hours for this vessel; the chosen
        /// meter comes back through UpdateParentMeter.
        /// </summary>
        private void InheritAnotherComponentMeter()
        {
            var navigationParameter = new PMSNavigationParameter { VesselId = _vesselId, IntervalTypeId = EnumsHelper.GetKeyValue(CH.CounterIntervalTypes.RunningHours), ParentComponentId = _topLevelComponentId, OnSelectedAction = UpdateParentMeter };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToUpdateInheritParentCounter(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Handles the picked meter. It shows an advisory alert, extended when the meter has fuel
        /// types enabled, then points the tab at the new top-level component. A saved running hours
        /// record is snapshotted once into OldRunningHoursDetail, so repeated picks keep the first
        /// saved record. Clearing PprId and ParentPprId makes the detail unsaved, which lets
        /// GetParentComponentDetails copy the new parent's values into it.
        /// </summary>
        private void UpdateParentMeter(SearchCounterResponse newParentMeter)
        {
            string navigationMessage = "It is recommended to update last running hours and date of the mapped jobs in the maintenance tab.";
            if (newParentMeter != null && newParentMeter.IsDuelFuelApplicable.HasValue && newParentMeter.IsDuelFuelApplicable.Value && SharedObject != null)
            {
                navigationMessage = navigationMessage + "\n" + String.Format("Selected parent counter has multiple fuel type setup. Kindly select required fuel for {0} in general tab.", SharedObject.ComponentName);
            }

            VMService.DialogService.Alert(navigationMessage);

            // Remains false when the vessel flag is off, whatever the picked meter reports.
            _isDuelFuelApplicableForParentMeter = _isDuelFuelApplicableForVessel && newParentMeter != null && newParentMeter.IsDuelFuelApplicable.HasValue && newParentMeter.IsDuelFuelApplicable.Value;
            if (newParentMeter != null)
            {
                _topLevelComponentId = newParentMeter.ComponentId;
                TopLevelComponentName = newParentMeter.ComponentName;
            }

            if (RunningHoursDetails != null)
            {
                if (!String.IsNullOrWhiteSpace(RunningHoursDetails.PprId))
                {
                    _parentMeterChanged = true;
                    // A second pick does not overwrite the snapshot taken from the originally
                    // saved record.
                    if (OldRunningHoursDetail == null)
                    {
                        OldRunningHoursDetail = new ComponentRunTimeDetailViewModel(new ComponentRunTimeDetail
                        {
                            VesId = RunningHoursDetails.VesId,
                            PprId = RunningHoursDetails.PprId,
                            ParentPprId = RunningHoursDetails.ParentPprId,
                            PtrId = RunningHoursDetails.PtrId,
                            ActualAverage = RunningHoursDetails.ActualAverage,
                            InitialDate = RunningHoursDetails.InitialDate,
                            InitialRunningHours = RunningHoursDetails.InitialRunningHours,
                            ForecastAverage = RunningHoursDetails.ForecastAverage,
                            ReadingDate = RunningHoursDetails.ReadingDate,
                            MeterRunningHours = RunningHoursDetails.MeterRunningHours,
                            PjiId = EnumsHelper.GetKeyValue(CH.CounterIntervalTypes.RunningHours),
                            IsDeleted = true
                        }, NavigationContext);
                        if (SharedObject != null)
                        {
                            SharedObject.UpdateParentMeter = true;
                        }
                    }
                }

                RunningHoursDetails.PprId = null;
                RunningHoursDetails.ParentPprId = null;
                RunningHoursDetails.IsRunningHours = true;
                RunningHoursDetails.IsDeleted = false;
            }

            // When IsInherited is already true the setter does nothing, so the explicit fetch
            // below makes sure the new parent's values are loaded.
            IsInherited = true;
            GetParentComponentDetails();

            RaiseExternalChange();
        }

        /// <summary>
        /// Enabled outside view mode, only while the meter is inherited, and when the security key
        /// grants permission.
        /// </summary>
        private bool CanDisconnectParentMeter()
        {
            return !IsInViewMode && _isInherited && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "E4AE1B03-3289-4172-A7E7-3048E05CE2C6").Permission;
        }

        /// <summary>
        /// Asks for confirmation, wording the question by whether the component runs on a
        /// parent-based fuel meter mode. On confirmation the running hours ParentPprId is set to
        /// its own PprId, which SetUpDetails reads as not inherited, and the shared object is
        /// flagged with DisconnectParentMeter. In the fuel mode case the meter mode is cleared and
        /// child fuel types are told to refresh with no parent id.
        /// </summary>
        private void DisconnectParentMeter()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.MlaIdMeterMode))
            {
                VMService.DialogService.Confirm(String.Format("{0} was running on {1} based on parent component fuel setup. On disconnect , component will run irrespective of fuel type.\nAre you sure you want to disconnect?", SharedObject.ComponentName, SharedObject.MeterMode), (confirm) =>
                {
                    // Convert.ToBoolean treats a null dialog result as false, so a dismissed
                    // dialog changes nothing.
                    if (Convert.ToBoolean(confirm))
                    {
                        if (RunningHoursDetails != null)
                        {
                            RunningHoursDetails.ParentPprId = RunningHoursDetails.PprId;
                            IsInheritVisible = false;
                        }

                        SharedObject.DisconnectParentMeter = true;
                        SharedObject.MlaIdMeterMode = null;

                        Messenger.Default.Send<string>(null, "Refresh Child Component Fuel Types Token");
                        RaiseExternalChange();
                    }
                }
            );
            }
            else
            {
                VMService.DialogService.Confirm("Are you sure you want to disconnect from parent meter?", (confirm) =>
                {
                    if (Convert.ToBoolean(confirm))
                    {
                        if (RunningHoursDetails != null)
                        {
                            RunningHoursDetails.ParentPprId = RunningHoursDetails.PprId;
                            IsInheritVisible = false;
                        }

                        if (SharedObject != null)
                        {
                            SharedObject.DisconnectParentMeter = true;
                        }

                        RaiseExternalChange();
                    }
                }
            );
            }
        }

        /// <summary>
        /// Calls the owner's callback only when one is attached.
        /// </summary>
        private void RaiseExternalChange()
        {
            if (ExternalChange != null)
            {
                ExternalChange();
            }
        }

        /// <summary>
        /// Replaces the current cancellation token, then runs the parent meter lookup and the last
        /// reset readings lookup at the same time. After both finish, the parent's run-time detail
        /// is fetched for a saved running hours meter.
        /// </summary>
        private async Task GetTabData()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                await Task.WhenAll(GetParentComponentMeterDetails(cancelToken), GetLastResetMeterDetails(cancelToken));
                if (RunningHoursDetails != null && !string.IsNullOrWhiteSpace(RunningHoursDetails.PprId))
                {
                    await GetParentComponentDetails();
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the last meter condition records for the PprIds gathered in SetUpDetails; a null
        /// or empty id list skips the call. A cancelled call leaves the response null, so no slot
        /// changes.
        /// </summary>
        private async Task GetLastResetMeterDetails(CancellationToken cancelToken)
        {
            AddIsBusy();

            var request = new ComponentLastResetMeterReadingRequest { PtrId = _componentId, PprId = _pprIds };
            List<ComponentLastResetMeterReading> response = null;

            try
            {
                if (request != null && request.PprId != null && request.PprId.Any())
                {
                    response = await VMService.DataService.VesselPMSService.GetLastMeterResetReadings(request, cancelToken);
                }
            }
            catch (OperationCanceledException ex)
            {
                // cancelled, no need to inform user
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Each condition group fills its three slots with the record for each counter
                // that matches both the counter's PprId and one of the group's conditions.
                if (response.Any(x => x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.CALIBRATION) || x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.RESET)))
                {
                    // A detail without a PprId is skipped. When nothing matches, the slot keeps
                    // whatever it held before.
                    if (RunningHoursDetails != null && !String.IsNullOrWhiteSpace(RunningHoursDetails.PprId))
                    {
                        var runningHrsLastCalibrationDetail = response.FirstOrDefault(x => x.PprId == RunningHoursDetails.PprId && (x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.CALIBRATION) || x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.RESET)));
                        if (runningHrsLastCalibrationDetail != null)
                        {
                            RunningHrsLastMeterCalibrationDetail = new ComponentLastResetMeterReadingViewModel(runningHrsLastCalibrationDetail, NavigationContext);
                        }
                    }

                    if (RevolutionDetails != null && !String.IsNullOrWhiteSpace(RevolutionDetails.PprId))
                    {
                        var revolutionLastCalibrationDetail = response.FirstOrDefault(x => x.PprId == RevolutionDetails.PprId && (x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.CALIBRATION) || x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.RESET)));
                        if (revolutionLastCalibrationDetail != null)
                        {
                            RevolutionLastMeterCalibrationDetail = new ComponentLastResetMeterReadingViewModel(revolutionLastCalibrationDetail, NavigationContext);
                        }
                    }
                    if (EventsDetails != null && !string.IsNullOrWhiteSpace(EventsDetails.PprId))
                    {
                        var eventsLastCalibrationDetail = response.FirstOrDefault(x => x.PprId == EventsDetails.PprId && (x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.CALIBRATION) || x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.RESET)));
                        if (eventsLastCalibrationDetail != null)
                        {
                            EventsLastMeterCalibrationDetail = new ComponentLastResetMeterReadingViewModel(eventsLastCalibrationDetail, NavigationContext);
                        }
                    }
                }
                // Broken and NOT_REGISTERED records fill the broken slots, independently of the
                // calibration group above.
                if (response.Any(x => x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.Broken) || x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.NOT_REGISTERED)))
                {
                    if (RunningHoursDetails != null && !String.IsNullOrWhiteSpace(RunningHoursDetails.PprId))
                    {
                        var runningHrsLastMeterBrokenDetail = response.FirstOrDefault(x => x.PprId == RunningHoursDetails.PprId && (x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.Broken) || x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.NOT_REGISTERED)));
                        if (runningHrsLastMeterBrokenDetail != null)
                        {
                            RunningHrsLastMeterBrokenDetail = new ComponentLastResetMeterReadingViewModel(runningHrsLastMeterBrokenDetail, NavigationContext);
                        }
                    }

                    if (RevolutionDetails != null && !String.IsNullOrWhiteSpace(RevolutionDetails.PprId))
                    {
                        var revolutionLastMeterBrokenDetail = response.FirstOrDefault(x => x.PprId == RevolutionDetails.PprId && (x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.Broken) || x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.NOT_REGISTERED)));
                        if (revolutionLastMeterBrokenDetail != null)
                        {
                            RevolutionLastMeterBrokenDetail = new ComponentLastResetMeterReadingViewModel(revolutionLastMeterBrokenDetail, NavigationContext);
                        }
                    }
                    if (EventsDetails != null && !string.IsNullOrWhiteSpace(EventsDetails.PprId))
                    {
                        var eventsLastMeterBrokenDetail = response.FirstOrDefault(x => x.PprId == EventsDetails.PprId && (x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.Broken) || x.MlaIdMeterCondition == EnumsHelper.GetKeyValue(ComponentMeterCondition.NOT_REGISTERED)));
                        if (eventsLastMeterBrokenDetail != null)
                        {
                            EventsLastMeterBrokenDetail = new ComponentLastResetMeterReadingViewModel(eventsLastMeterBrokenDetail, NavigationContext);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a fuel attribute change sent by another tab. A new component edits the initial
        /// reading rows and an existing one edits the last reading rows. A non-blank AttributeValue
        /// adds a row for that MlaIdAttribute unless one exists; a blank value removes it. For
        /// example, setting fuel mode A adds one editable row for A, and clearing it removes that
        /// row. The owner's validation runs afterwards.
        /// </summary>
        private void RefreshFuelTypeHistoryReadings(ComponentAttributeDetail fuelDetail)
        {
            // Nothing happens until the shared object has at least one selected fuel mode.
            if (fuelDetail != null && SharedObject != null && SharedObject.SelectedFuelModes != null && SharedObject.SelectedFuelModes.Any())
            {
                if (string.IsNullOrWhiteSpace(SharedObject.PtrId))
                {
                    if (InitialFuelReadingDetailsList == null)
                    {
                        InitialFuelReadingDetailsList = new ComponentFuelReadingDetailsEditableCollection(NavigationContext, CheckParentTabValidity);
                    }
                    if (!string.IsNullOrWhiteSpace(fuelDetail.AttributeValue) && !InitialFuelReadingDetailsList.Any(x => x.MlaIdMeterMode == fuelDetail.MlaIdAttribute))
                    {
                        InitialFuelReadingDetailsList.Add(new ComponentFuelCounterReadingDetailViewModel(new ComponentFuelCounterReadingDetail
                        {
                            MlaIdMeterMode = fuelDetail.MlaIdAttribute,
                            MeterMode = fuelDetail.AttributeName
                        }, NavigationContext)
                        {
                            IsReadOnly = false,
                            ParentCumulativeReading = RunningHoursDetails?.InitialValue
                        });
                    }
                    if (string.IsNullOrWhiteSpace(fuelDetail.AttributeValue) && InitialFuelReadingDetailsList.Any(x => x.MlaIdMeterMode == fuelDetail.MlaIdAttribute))
                    {
                        var existing = InitialFuelReadingDetailsList.FirstOrDefault(x => x.MlaIdMeterMode == fuelDetail.MlaIdAttribute);
                        if (existing != null)
                        {
                            InitialFuelReadingDetailsList.Remove(existing);
                        }
                    }
                }
                else
                {
                    if (LastFuelReadingDetailsList == null)
                    {
                        LastFuelReadingDetailsList = new ComponentFuelReadingDetailsEditableCollection(NavigationContext, CheckParentTabValidity);
                    }
                    if (!string.IsNullOrWhiteSpace(fuelDetail.AttributeValue) && !LastFuelReadingDetailsList.Any(x => x.MlaIdMeterMode == fuelDetail.MlaIdAttribute))
                    {
                        LastFuelReadingDetailsList.Add(new ComponentFuelCounterReadingDetailViewModel(new ComponentFuelCounterReadingDetail
                        {
                            MlaIdMeterMode = fuelDetail.MlaIdAttribute,
                            MeterMode = fuelDetail.AttributeName
                        }, NavigationContext)
                        {
                            IsReadOnly = false,
                            ParentCumulativeReading = RunningHoursDetails?.TotalMeterReading
                        });
                    }
                    if (string.IsNullOrWhiteSpace(fuelDetail.AttributeValue) && LastFuelReadingDetailsList.Any(x => x.MlaIdMeterMode == fuelDetail.MlaIdAttribute))
                    {
                        var existing = LastFuelReadingDetailsList.FirstOrDefault(x => x.MlaIdMeterMode == fuelDetail.MlaIdAttribute);
                        if (existing != null)
                        {
                            LastFuelReadingDetailsList.Remove(existing);
                        }
                    }
                }

                if (ValidateParentTab != null)
                {
                    ValidateParentTab();
                }
            }
        }

        /// <summary>
        /// Rebuilds the fuel rows from scratch, one editable row per selected fuel mode, in the
        /// initial list for a new component or the last list for an existing one. It does nothing
        /// unless the vessel flag is set and at least one fuel mode is selected.
        /// </summary>
        private void SetFuelReadingHistoryDetails()
        {
            if (_isDuelFuelApplicableForVessel && SharedObject != null && SharedObject.SelectedFuelModes != null && SharedObject.SelectedFuelModes.Any())
            {
                if (string.IsNullOrWhiteSpace(SharedObject.PtrId))
                {
                    InitialFuelReadingDetailsList = new ComponentFuelReadingDetailsEditableCollection(NavigationContext, CheckParentTabValidity);
                    InitialFuelReadingDetailsList.AddRange(SharedObject.SelectedFuelModes.Select(x => new ComponentFuelCounterReadingDetailViewModel(new ComponentFuelCounterReadingDetail
                    {
                        MlaIdMeterMode = x.MlaIdAttribute,
                        MeterMode = x.AttributeName
                    }, NavigationContext)
                    {
                        IsReadOnly = false,
                        ParentCumulativeReading = RunningHoursDetails?.InitialValue
                    }));
                }
                else
                {
                    LastFuelReadingDetailsList = new ComponentFuelReadingDetailsEditableCollection(NavigationContext, CheckParentTabValidity);
                    LastFuelReadingDetailsList.AddRange(SharedObject.SelectedFuelModes.Select(x => new ComponentFuelCounterReadingDetailViewModel(new ComponentFuelCounterReadingDetail
                    {
                        MlaIdMeterMode = x.MlaIdAttribute,
                        MeterMode = x.AttributeName
                    }, NavigationContext)
                    {
                        IsReadOnly = false,
                        ParentCumulativeReading = RunningHoursDetails?.TotalMeterReading
                    }));
                }
            }
        }

        /// <summary>
        /// Given to each fuel reading collection so row changes reach the owner's validation.
        /// </summary>
        private void CheckParentTabValidity()
        {
            if (ValidateParentTab != null)
            {
                ValidateParentTab();
            }
        }

        /// <summary>
        /// Hooked as the running hours OnInitialValueChange. It pushes the new initial value into
        /// every editable initial fuel row and revalidates it, so a row's checks follow the current
        /// meter value; the last reading rows are not touched.
        /// </summary>
        private void SetParentvalueForFuel()
        {
            if (RunningHoursDetails != null && InitialFuelReadingDetailsList != null && InitialFuelReadingDetailsList.Any())
            {
                InitialFuelReadingDetailsList.Where(x => !x.IsReadOnly).ToList().ForEach(x =>
                {
                    x.ParentCumulativeReading = RunningHoursDetails.InitialValue;
                    x.Validate();
                });
            }
        }

        /// <summary>
        /// Unregisters the messenger handler first so no refresh arrives mid-teardown. The shared
        /// object is disposed here too, and the children are cleaned through their backing fields
        /// so no change notifications are raised. The commands and callbacks are dropped before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<ComponentAttributeDetail>(this, "Refresh Counter Tab Fuel Type Readings Token", RefreshFuelTypeHistoryReadings);

            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (_runningHoursDetails != null)
            {
                _runningHoursDetails.Cleanup(); _runningHoursDetails = null;
            }

            if (_revolutionDetails != null)
            {
                _revolutionDetails.Cleanup(); _revolutionDetails = null;
            }

            if (_eventsDetails != null)
            {
                _eventsDetails.Cleanup(); _eventsDetails = null;
            }

            if (_oldRunningHoursDetail != null)
            {
                _oldRunningHoursDetail.Cleanup(); _oldRunningHoursDetail = null;
            }

            if (_runningHrsLastMeterBrokenDetail != null)
            {
                _runningHrsLastMeterBrokenDetail.Cleanup(); _runningHrsLastMeterBrokenDetail = null;
            }

            if (_revolutionLastMeterBrokenDetail != null)
            {
                _revolutionLastMeterBrokenDetail.Cleanup(); _revolutionLastMeterBrokenDetail = null;
            }

            if (_eventsLastMeterBrokenDetail != null)
            {
                _eventsLastMeterBrokenDetail.Cleanup(); _eventsLastMeterBrokenDetail = null;
            }

            if (_runningHrsLastMeterCalibrationDetail != null)
            {
                _runningHrsLastMeterCalibrationDetail.Cleanup(); _runningHrsLastMeterCalibrationDetail = null;
            }

            if (_revolutionLastMeterCalibrationDetail != null)
            {
                _revolutionLastMeterCalibrationDetail.Cleanup(); _revolutionLastMeterCalibrationDetail = null;
            }

            if (_eventsLastMeterCalibrationDetail != null)
            {
                _eventsLastMeterCalibrationDetail.Cleanup(); _eventsLastMeterCalibrationDetail = null;
            }

            if (_initialFuelReadingDetailsList != null)
            {
                _initialFuelReadingDetailsList.Cleanup(); _initialFuelReadingDetailsList = null;
            }

            if (_lastFuelReadingDetailsList != null)
            {
                _lastFuelReadingDetailsList.Cleanup(); _lastFuelReadingDetailsList = null;
            }

            _inheritAnotherComponentMeterCommand = null;
            _disconnectParentMeterCommand = null;
            ExternalChange = null;
            ValidateParentTab = null;
            base.Cleanup();
        }
    }
}

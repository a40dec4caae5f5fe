/*
 * Records either a broken-and-replaced counter meter or a meter calibration for one vessel
 * component, choosing the mode from the navigation parameter's parent-meter flag. RefreshAsync
 * first reads the ids and registers the validation rules. It then loads the vessel header,
 * component hierarchy, component details and last counter reading in parallel, and after those it
 * loads per-fuel-type meter rows that depend on their results. Most editable setters mark the form
 * dirty and re-query ResetMeterCommand, which is enabled only while the navigation context is
 * dirty. ResetMeter validates, asks for confirmation where the calibration choice needs it and
 * saves through the PMS data service. It then sends a refresh message keyed by the parent id and
 * closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.UserServiceAPI;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter
{
    /// <summary>
    /// The two mode flags IsMeterBroken and IsMeterCalibrated decide which validation rules fire
    /// and which save runs. ExtractNavigationParameters sets only one of them, and ResetMeter
    /// checks the broken flag first.
    /// </summary>
    public class ComponentCounterResetMeterViewModel : BaseNavigationViewModel
    {
        #region Field

        /// <summary>
        /// Ids copied from the navigation parameter; a null or blank id makes the matching load
        /// step skip its service call.
        /// </summary>
        private string _componentId;
        private string _runtimeId;
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Comes from the loaded counter detail, not from navigation; it selects the interval
        /// label, gates the fuel-type load and is sent with both saves.
        /// </summary>
        private string _intervalTypeId;

        /// <summary>
        /// Set per interval type to one of the shared maximum constants; keeps its previous value
        /// when the interval type matches none of the three handled kinds.
        /// </summary>
        private int _maximumValue;
        /// <summary>
        /// Difference between the entered total meter reading and the last recorded total;
        /// recomputed only when both are known, so otherwise it keeps its last value, 0 at start.
        /// </summary>
        private int _currentReading;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetails;
        private ComponentCounterDetailViewModel _componentCounterDetail;
        /// <summary>
        /// Broken mode applies to parent meters and calibrated mode to the rest; the validation
        /// closures read these flags at evaluation time, not at registration.
        /// </summary>
        private bool _isMeterBroken;
        private bool _isMeterCalibrated;
        private string _intervalType;
        private DateTime? _meterBrokenDate;
        private int? _totalMeterReading;
        private string _updateRemarks;
        private DateTime? _meterCalibrationDate;
        private bool _isResetCounterToZero;
        private bool _retainLastCounterReading;
        /// <summary>
        /// Meter condition key for calibration; the reset and retain toggles overwrite it, and the
        /// broken-meter save ignores it and sends the faulty condition instead.
        /// </summary>
        private string _meterConditionId;
        private DateTime? _meterReplacementDate;
        private bool _isParentMeter;
        /// <summary>
        /// Reading on the replacement meter; RefreshAsync seeds it with 0, and it is copied to each
        /// new-meter fuel row as that row's parent total.
        /// </summary>
        private int? _newMeterReading;
        private bool _canResetMeterCalibration;

        /// <summary>
        /// Two parallel row sets built from the same fuel-type response but from separate entity
        /// copies, so values typed for the new meter never reach the broken-meter rows.
        /// </summary>
        private SpecialisedObservableCollection<SearchCounterResponseViewModel> _fuelTypesNewMeterDetails;
        private SpecialisedObservableCollection<SearchCounterResponseViewModel> _fuelTypesBrokenMeterDetails;

        /// <summary>
        /// Last recorded fuel-mode readings, restricted to the modes the service returns for this
        /// component.
        /// </summary>
        private List<ComponentFuelCounterReadingDetail> _lastFuelTypesReadingsDetails;

        private RelayCommand _navigateComponentDetailCommand;
        private RelayCommand _resetMeterCommand;

        #endregion Field

        #region Properties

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

        public ComponentCounterDetailViewModel ComponentCounterDetail
        {
            get { return _componentCounterDetail; }
            set { Set(() => ComponentCounterDetail, ref _componentCounterDetail, value); }
        }

        public bool IsMeterBroken
        {
            get { return _isMeterBroken; }
            set { Set(() => IsMeterBroken, ref _isMeterBroken, value); }
        }

        public bool IsMeterCalibrated
        {
            get { return _isMeterCalibrated; }
            set { Set(() => IsMeterCalibrated, ref _isMeterCalibrated, value); }
        }

        /// <summary>
        /// Read-only; the counter-detail load and the design-time data write the field and raise
        /// the change by hand.
        /// </summary>
        public string IntervalType
        {
            get { return _intervalType; }
        }

        public DateTime? MeterBrokenDate
        {
            get { return _meterBrokenDate; }
            set
            {
                if (Set(() => MeterBrokenDate, ref _meterBrokenDate, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Set returns true only on a real change, so entering the same number again does nothing.
        /// The current-reading delta is recomputed first and then pushed as the parent total to the
        /// broken-meter fuel rows before the form is marked dirty.
        /// </summary>
        public int? TotalMeterReading
        {
            get { return _totalMeterReading; }
            set
            {
                if (Set(() => TotalMeterReading, ref _totalMeterReading, value))
                {
                    CalculateCurrentReading();
                    SetParentReadingForFuelTypes(false);
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public string UpdateRemarks
        {
            get { return _updateRemarks; }
            set
            {
                if (Set(() => UpdateRemarks, ref _updateRemarks, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public DateTime? MeterCalibrationDate
        {
            get { return _meterCalibrationDate; }
            set
            {
                if (Set(() => MeterCalibrationDate, ref _meterCalibrationDate, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Any change of this flag, in either direction, sets the condition dropdown to the
        /// reset-to-zero key; ResetMeter later reads the flag to decide whether to ask for
        /// confirmation.
        /// </summary>
        public bool IsResetCounterToZero
        {
            get { return _isResetCounterToZero; }
            set
            {
                if (Set(() => IsResetCounterToZero, ref _isResetCounterToZero, value))
                {
                    // Set Meter Condition in dropdown
                    MeterConditionId = EnumsHelper.GetKeyValue(ComponentMeterCondition.ResetToZero);

                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Any change of this flag sets the condition dropdown to the retain-last-reading key, and
        /// ResetMeter uses the flag to choose its confirmation text.
        /// </summary>
        public bool RetainLastCounterReading
        {
            get { return _retainLastCounterReading; }
            set
            {
                if (Set(() => RetainLastCounterReading, ref _retainLastCounterReading, value))
                {
                    // Set Meter Condition in dropdown
                    MeterConditionId = EnumsHelper.GetKeyValue(ComponentMeterCondition.RetainLastReading);

                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Plain setter: choosing a condition does not mark the form dirty or re-query the command
        /// by itself.
        /// </summary>
        public string MeterConditionId
        {
            get { return _meterConditionId; }
            set { Set(() => MeterConditionId, ref _meterConditionId, value); }
        }

        public DateTime? MeterReplacementDate
        {
            get { return _meterReplacementDate; }
            set
            {
                if (Set(() => MeterReplacementDate, ref _meterReplacementDate, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Has no setter; the value comes only from the navigation parameter and is announced
        /// manually.
        /// </summary>
        public bool IsParentMeter
        {
            get
            {
                return _isParentMeter;
            }
        }

        /// <summary>
        /// A change pushes the new value to the new-meter fuel rows as their parent total and
        /// revalidates them.
        /// </summary>
        public int? NewMeterReading
        {
            get { return _newMeterReading; }
            set
            {
                if (Set(() => NewMeterReading, ref _newMeterReading, value))
                {
                    SetParentReadingForFuelTypes(true);

                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Filled from the module's security-key permission on each refresh.
        /// </summary>
        public bool CanResetMeterCalibration
        {
            get { return _canResetMeterCalibration; }
            set { Set(() => CanResetMeterCalibration, ref _canResetMeterCalibration, value); }
        }

        public SpecialisedObservableCollection<SearchCounterResponseViewModel> FuelTypesNewMeterDetails
        {
            get { return _fuelTypesNewMeterDetails; }
            set { Set(() => FuelTypesNewMeterDetails, ref _fuelTypesNewMeterDetails, value); }
        }

        public SpecialisedObservableCollection<SearchCounterResponseViewModel> FuelTypesBrokenMeterDetails
        {
            get { return _fuelTypesBrokenMeterDetails; }
            set { Set(() => FuelTypesBrokenMeterDetails, ref _fuelTypesBrokenMeterDetails, value); }
        }

        public List<ComponentFuelCounterReadingDetail> LastFuelTypesReadingsDetails
        {
            get { return _lastFuelTypesReadingsDetails; }
            set { Set(() => LastFuelTypesReadingsDetails, ref _lastFuelTypesReadingsDetails, value); }
        }

        /// <summary>
        /// Created lazily on first access; Cleanup nulls the field, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand
        {
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }

        /// <summary>
        /// CanResetMeter is the enable check, and RaiseCommandChanges re-queries it after each
        /// edit.
        /// </summary>
        public RelayCommand ResetMeterCommand
        {
            get { return _resetMeterCommand ?? (_resetMeterCommand = new RelayCommand(ResetMeter, CanResetMeter)); }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// At runtime the constructor only passes the titles to the base. The sample hierarchy,
        /// component and counter data below fill the designer and run only when IsInDesignMode is
        /// true.
        /// </summary>
        public ComponentCounterResetMeterViewModel()
            : base("Reset Meter", "Reset Meter", null)
        {
            if (IsInDesignMode)
            {
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Main Engine" }, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Cylinder Units" }, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Cylinder Cover" }, context)
                };

                ComponentDetails = new ComponentSearchResponseViewModel(context)
                {
                    ComponentCode = "ME01",
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };

                // IntervalType has no setter, so the field is written and the change raised by
                // hand.
                _intervalType = "Running Hours";
                RaisePropertyChanged(() => IntervalType);

                ComponentCounterDetail = new ComponentCounterDetailViewModel(new ComponentCounterDetail()
                {
                    ReadingDate = new DateTime(2021, 11, 30),
                    TotalRunningHours = 36454,
                    TotalMeterReading = 36454

                }, context);

                IsMeterBroken = true;
            }
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// Order matters here. The ids and mode flags must be set before the validation rules are
        /// registered and the loads run, because both read them. The reset-calibration permission
        /// is re-read from the module's security key on every refresh.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Check Security Key
            CanResetMeterCalibration = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D50E71B4-8ED3-4A75-AFFA-324C370DCAB5").Permission;

            ExtractNavigationParameters(parameter);

            // Set default value for New Meter Reading to create entity
            _newMeterReading = 0;
            // Writing the field instead of the property skips AddIsDirty and the fuel-row update,
            // so the form is not dirty at load and the reset command stays disabled. The 0 is also
            // in place before the fuel rows read it as their parent total.
            RaisePropertyChanged(() => NewMeterReading);

            CreateValidations();

            await GetViewDataAsync();
        }

        /// <summary>
        /// Called from the dirty-marking setters and from each fuel row's PropertyChanged. The
        /// getter builds the command if needed, and its enable state is re-evaluated before the
        /// base raises its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (ResetMeterCommand != null)
            {
                ResetMeterCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Fuel rows count only in broken mode. Putting x.Validate() before &amp;&amp; makes every
        /// row validate even after an earlier one failed, so every invalid row shows its errors.
        /// base.Validate() likewise runs whatever the rows return.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            if (IsMeterBroken)
            {
                // Broken Meter Detail - Fuel Types
                if (FuelTypesBrokenMeterDetails != null && FuelTypesBrokenMeterDetails.Any())
                {
                    FuelTypesBrokenMeterDetails.ToList().ForEach(x =>
                    {
                        isValid = x.Validate() && isValid;
                    });
                }

                // New Meter Detail - Fuel Types
                if (FuelTypesNewMeterDetails != null && FuelTypesNewMeterDetails.Any())
                {
                    FuelTypesNewMeterDetails.ToList().ForEach(x =>
                    {
                        isValid = x.Validate() && isValid;
                    });
                }
            }

            return base.Validate() && isValid;
        }

        #endregion Method

        #region Helper

        /// <summary>
        /// A parameter of any other type leaves the ids and mode flags untouched, so the loads then
        /// skip their service calls. A parent meter enters broken-meter mode, and any other meter
        /// enters calibration mode.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter navigationParameter)
            {
                _vesselId = navigationParameter.VesselId;
                _componentId = navigationParameter.ComponentId;
                _runtimeId = navigationParameter.ComponentRuntimeId;
                _parentId = navigationParameter.ParentId;
                _isParentMeter = navigationParameter.IsParentMeter;

                RaisePropertyChanged(() => IsParentMeter);

                if (_isParentMeter)
                {
                    IsMeterBroken = true;
                }
                else
                {
                    IsMeterCalibrated = true;
                }
            }
        }

        /// <summary>
        /// Each rule returns an error message or an empty string and applies only in its mode. Date
        /// and reading comparisons use lifted nullable operators, which yield false when either
        /// side is null, so a missing last reading passes the check.
        /// </summary>
        private void CreateValidations()
        {
            // The broken date may equal the last reading date; only an earlier date fails.
            AddPropertyValidation(() => MeterBrokenDate, () =>
            {
                if (IsMeterBroken)
                {
                    if (MeterBrokenDate == null)
                    {
                        return "Meter broken reading date cannot be blank.";
                    }
                    else if (ComponentCounterDetail != null && MeterBrokenDate < ComponentCounterDetail.ReadingDate)
                    {
                        return $"Meter broken reading date cannot be before last reading date {ComponentCounterDetail.ReadingDate.Value.ToString("dd MMM yyyy")}.";
                    }
                }

                return string.Empty;
            });

            // Example: with a last total of 36454, entering 36400 fails, while 36454 or more
            // passes.
            AddPropertyValidation(() => TotalMeterReading, () =>
            {
                if (IsMeterBroken)
                {
                    if (TotalMeterReading == null)
                    {
                        return "Meter reading cannot be blank.";
                    }
                    else if (ComponentCounterDetail != null && TotalMeterReading < ComponentCounterDetail.TotalMeterReading)
                    {
                        return $"Meter reading should be greater than last meter reading {ComponentCounterDetail.TotalMeterReading.Value}.";
                    }
                }

                return string.Empty;
            });

            // A replacement date equal to the broken date passes. If the broken date is still
            // empty, the comparison is false and this rule raises no error; the broken-date rule
            // reports it instead.
            AddPropertyValidation(() => MeterReplacementDate, () =>
            {
                if (IsMeterBroken)
                {
                    if (MeterReplacementDate == null)
                    {
                        return "New meter replacement date cannot be blank.";
                    }
                    else if (ComponentCounterDetail != null && MeterReplacementDate < ComponentCounterDetail.ReadingDate)
                    {
                        return $"New meter replacement date cannot be before last reading date {ComponentCounterDetail.ReadingDate.Value.ToString("dd MMM yyyy")}.";
                    }
                    else if (MeterReplacementDate < MeterBrokenDate)
                    {
                        return $"New meter replacement date should be after meter broken date.";
                    }
                }

                return string.Empty;
            });

            AddPropertyValidation(() => NewMeterReading, () =>
            {
                if (IsMeterBroken)
                {
                    if (NewMeterReading == null)
                    {
                        return "New Meter reading cannot be blank.";
                    }
                }

                return string.Empty;
            });

            // Uses <=, so unlike the broken-meter dates, a calibration on the same day as the last
            // reading fails; the date must be strictly later.
            AddPropertyValidation(() => MeterCalibrationDate, () =>
            {
                if (IsMeterCalibrated)
                {
                    if (MeterCalibrationDate == null)
                    {
                        return "Meter calibration date cannot be blank.";
                    }
                    else if (ComponentCounterDetail != null && MeterCalibrationDate <= ComponentCounterDetail.ReadingDate)
                    {
                        return $"Meter calibration date should be after last reading date {ComponentCounterDetail.ReadingDate.Value.ToString("dd MMM yyyy")}.";
                    }
                }

                return string.Empty;
            });

            // The dropdown must hold a condition; the reset and retain toggles fill it
            // automatically.
            AddPropertyValidation(() => MeterConditionId, () =>
            {
                if (IsMeterCalibrated)
                {
                    if (string.IsNullOrWhiteSpace(MeterConditionId))
                    {
                        return "Please select meter condition.";
                    }
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// The first four loads are independent and run in parallel. The fuel-type load waits for
        /// them because it needs the interval type from the counter detail, the dual-mode flag from
        /// the vessel header and the last fuel readings from the counter entity. The finally clause
        /// drops the busy mark even if a load throws.
        /// </summary>
        private async Task GetViewDataAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                await Task.WhenAll(
                    GetVesselHeaderDetail(),
                    GetComponentHierarchy(cancelToken),
                    GetComponentDetails(cancelToken),
                    GetComponentCounterDetail(cancelToken));

                // Load fuel types sequentially after task completion
                await GetComponentFuelTypesDetail(cancelToken);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reuses the header view model across refreshes and only swaps its vessel id; this call
        /// takes no cancellation token, and its own busy mark wraps the refresh.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// A cancelled request is swallowed and leaves the list empty, so the hierarchy is set to
        /// null. Results are reordered by descending Index; for example, indexes 0, 1, 2 come out
        /// as 2, 1, 0.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// When the id is missing, the call is cancelled or the result is null, the previous
        /// ComponentDetails stays in place.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            ComponentSearchResponse componentDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// The interval type id maps to a maximum and a display label. Running hours uses a fixed
        /// label, while events and revolutions take their enum descriptions. An id matching none of
        /// these keeps the earlier label and maximum, but IntervalType is raised regardless.
        /// </summary>
        private async Task GetComponentCounterDetail(CancellationToken cancelToken)
        {
            ComponentCounterDetail componentCounterDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_runtimeId))
                {
                    componentCounterDetail = await VMService.DataService.VesselPMSService.GetComponentCounterDetailById(_runtimeId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentCounterDetail != null)
            {
                _intervalTypeId = componentCounterDetail.IntervalTypeId;
                ComponentCounterDetail = new ComponentCounterDetailViewModel(componentCounterDetail, NavigationContext);

                if (_intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours))
                {
                    _maximumValue = CommonModuleConstants.MaximumRunningHours;
                    _intervalType = "Running Hours";
                }
                else if (_intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
                {
                    _maximumValue = CommonModuleConstants.MaximumEvents;
                    _intervalType = EnumsHelper.GetDescription(JobIntervalType.Events);
                }
                else if (_intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
                {
                    _maximumValue = CommonModuleConstants.MaximumRevolutions;
                    _intervalType = EnumsHelper.GetDescription(JobIntervalType.Revolutions);
                }

                RaisePropertyChanged(() => IntervalType);
            }
        }

        /// <summary>
        /// Fuel rows are requested only for running-hours counters on vessels flagged for dual-mode
        /// components, and only when both ids are present. Otherwise, or after a cancellation or an
        /// empty response, both row sets keep their previous values.
        /// </summary>
        private async Task GetComponentFuelTypesDetail(CancellationToken cancelToken)
        {
            List<SearchCounterResponse> response = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId) && _intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours) && VesselHeaderDetail?.VesselDetail != null && VesselHeaderDetail.VesselDetail.ComponentDualModeApplicable == true)
                {
                    response = await VMService.DataService.VesselPMSService.GetParentComponentFuelTypes(_vesselId, _componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (response != null && response.Any())
            {
                // Last Fuel Types Reading
                if (ComponentCounterDetail != null && ComponentCounterDetail.Entity != null && ComponentCounterDetail.Entity.ComponentFuelCounterReadings != null)
                {
                    // Keeps only the fuel modes present in the response, matched on
                    // MlaIdMeterMode; a stored mode the service no longer returns is dropped.
                    LastFuelTypesReadingsDetails = ComponentCounterDetail.Entity.ComponentFuelCounterReadings.Where(x => response.Any(r => r.MlaIdMeterMode == x.MlaIdMeterMode)).ToList();
                }

                // New Meter Detail - Fuel Types
                FuelTypesNewMeterDetails = new SpecialisedObservableCollection<SearchCounterResponseViewModel>(NavigationContext, response.Select(x => new SearchCounterResponseViewModel(new SearchCounterResponse()
                {
                    MlaIdMeterMode = x.MlaIdMeterMode,
                    MeterMode = x.MeterMode

                }, NavigationContext, false)));

                // Broken Meter Detail - Fuel Types
                FuelTypesBrokenMeterDetails = new SpecialisedObservableCollection<SearchCounterResponseViewModel>(NavigationContext, response.Select(x => new SearchCounterResponseViewModel(new SearchCounterResponse()
                {
                    MlaIdMeterMode = x.MlaIdMeterMode,
                    MeterMode = x.MeterMode

                }, NavigationContext, false)));

                // Fills the freshly built rows with ids, parent totals and last readings; it acts
                // only in broken-meter mode.
                SetFuelTypesMeterReadingDetails();
            }
        }

        /// <summary>
        /// Does nothing without a component id; the vessel menu item carries the vessel id and the
        /// header's vessel name to the component editor.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                UserMenuItem vessel = new UserMenuItem()
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselHeaderDetail?.VesselDetail.Name
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _componentId, null, vessel, null, true);
            }
        }

        /// <summary>
        /// Example: a last total of 36454 and an entered total of 36500 give a current reading of
        /// 46. If either value is null, the previous result is kept.
        /// </summary>
        private void CalculateCurrentReading()
        {
            if (ComponentCounterDetail?.TotalMeterReading != null && TotalMeterReading != null)
            {
                _currentReading = TotalMeterReading.Value - ComponentCounterDetail.TotalMeterReading.Value;
            }
        }

        /// <summary>
        /// True only while the navigation context is dirty, which the editable setters request
        /// through AddIsDirty; a null context disables the command.
        /// </summary>
        private bool CanResetMeter()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Nothing is saved when validation fails. Broken mode saves straight away. Calibration
        /// mode asks first when reset-to-zero or retain-last-reading is set, and saves only on an
        /// explicit Yes; No or a closed dialog leaves the form open. The save tasks are discarded
        /// because each one handles its own busy state, message and close.
        /// </summary>
        private void ResetMeter()
        {
            if (Validate())
            {
                if (IsMeterBroken)
                {
                    _ = SaveMeterBrokenReadingAsync();
                }
                else if (IsMeterCalibrated)
                {
                    string messageToConfirm = null;

                    if (IsResetCounterToZero)
                    {
                        messageToConfirm = "Are you sure you want to reset the counter to 0?\r\nThis will set last work done date of all work orders to Calibration date and update their due date.\r\nWhen you add the next counter, it will start again from 0.";
                    }
                    else if (RetainLastCounterReading)
                    {
                        messageToConfirm = "Are you sure you want to retain the total meter reading and calibrate/change the meter?\r\nThis will set last work done date of all work orders to Calibration date and update their due date.";
                    }

                    if (!string.IsNullOrWhiteSpace(messageToConfirm))
                    {
                        DialogParameters confirm = new DialogParameters()
                        {
                            Header = "Alert",
                            Content = messageToConfirm,
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Closed = new Action<bool?>(response =>
                            {
                                if (response != null && response.Value)
                                {
                                    _ = SaveMeterCalibrationAsync();
                                }
                            })
                        };

                        VMService.DialogService.Confirm(confirm);
                    }
                    else
                    {
                        _ = SaveMeterCalibrationAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Builds one reading for this component and posts it. A cancelled request leaves the
        /// response null, so no message is sent and the form stays open; the busy mark is removed
        /// in every case.
        /// </summary>
        private async Task SaveMeterBrokenReadingAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<CounterComponentReading> response = null;

            // MeterBrokenDate and MeterReplacementDate are non-null here because Validate requires
            // both in broken mode, so the Value accesses below succeed.
            CounterComponentReading counterDetail = new CounterComponentReading()
            {
                ReadingDate = Convert.ToDateTime(MeterBrokenDate),
                VesselId = _vesselId,
                IntervalTypeId = _intervalTypeId,
                ComponentDetails = new List<SearchCounterResponse>()
                {
                    new SearchCounterResponse()
                    {
                        // TotalRunningHours is (last total running hours + current reading) ?? 0,
                        // because ?? binds more loosely than +. With 36454 and 46 it is 36500, and
                        // with no counter detail it is 0. The replacement date is cut to 00:00:01
                        // on its day, so 10:30 becomes 00:00:01. The condition is always the
                        // faulty key, and empty fuel row sets are sent as null.
                        ComponentRunTimeId = _runtimeId,
                        ComponentId = _componentId,
                        ForecastedRunTime = ComponentCounterDetail != null ? Convert.ToInt32(ComponentCounterDetail.ForecastAverage) : 0,
                        RunningHours = _currentReading,
                        TotalRunningHours = ComponentCounterDetail?.TotalRunningHours + _currentReading ?? 0,
                        MeterTotalReading = TotalMeterReading ?? 0,
                        UpdateRemarks = UpdateRemarks,
                        MeterConditionId = EnumsHelper.GetKeyValue(ComponentMeterCondition.Faulty),
                        NewMeterReplacementDate = new DateTime(MeterReplacementDate.Value.Year, MeterReplacementDate.Value.Month, MeterReplacementDate.Value.Day, 0, 0, 1),
                        NewMeterReading = NewMeterReading,
                        BrokenMeterComponentFuelModes = FuelTypesBrokenMeterDetails != null && FuelTypesBrokenMeterDetails.Any() ? FuelTypesBrokenMeterDetails.Select(x => x.Entity).ToList() : null,
                        NewMeterComponentFuelModes = FuelTypesNewMeterDetails != null && FuelTypesNewMeterDetails.Any() ? FuelTypesNewMeterDetails.Select(x => x.Entity).ToList() : null
                    }
                }
            };

            try
            {
                if (counterDetail != null)
                {
                    response = await VMService.DataService.VesselPMSService.SaveMeterBrokenAndReplacementReading(counterDetail, false, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a non-null response counts as success. The messenger sends the runtime id with
            // the parent id as token, so only recipients registered with that token receive it;
            // the form then closes.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Conunter meter broken data saved successfully.");

                // Send message to refresh Component Counter
                Messenger.Default.Send<string>(_runtimeId, _parentId);

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Sends the calibration for the component and its runtime record, asking the service to
        /// update child components too. The condition comes from the dropdown or from the reset and
        /// retain toggles.
        /// </summary>
        private async Task SaveMeterCalibrationAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<CalibrateComponentCounterRequest> response = null;

            CalibrateComponentCounterRequest calibrateCounterRequest = new CalibrateComponentCounterRequest()
            {
                VesselId = _vesselId,
                PtrId = _componentId,
                PprId = _runtimeId,
                CalibrationDate = MeterCalibrationDate,
                UpdateChildComponents = true,
                IntervalTypeId = _intervalTypeId,
                MeterConditionId = MeterConditionId,
                Remarks = UpdateRemarks
            };

            try
            {
                if (calibrateCounterRequest != null)
                {
                    response = await VMService.DataService.VesselPMSService.CalibrateComponentCounter(calibrateCounterRequest, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Same success handling as the broken-meter save: an alert, a token-keyed refresh
            // message to the parent, then close.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Conunter meter calibration successful.");

                // Send message to refresh Component Counter
                Messenger.Default.Send<string>(_runtimeId, _parentId);

                CloseAfterSave();
            }
        }

        /// <summary>
        /// New-meter rows start at 0 with the new meter reading as their parent total. Broken-meter
        /// rows take the last reading and cumulative run time of the matching fuel mode, keep their
        /// defaults when none matches, and turn a null cumulative reading into 0. Every row in both
        /// sets is marked mandatory and gets a starting dirty mark.
        /// </summary>
        private void SetFuelTypesMeterReadingDetails()
        {
            if (IsMeterBroken && FuelTypesBrokenMeterDetails != null && FuelTypesNewMeterDetails != null)
            {
                FuelTypesNewMeterDetails.ToList().ForEach(x =>
                {
                    x.ComponentRunTimeId = _runtimeId;
                    x.ComponentId = _componentId;
                    x.ParentMeterTotalReading = NewMeterReading;
                    x.MeterTotalReading = 0;
                    x.IsMeterReadingMandatory = true;

                    // Any edit in a fuel row re-evaluates ResetMeterCommand.
                    x.PropertyChanged += (sender, e) =>
                    {
                        RaiseCommandChanges();
                    };

                    // Mark as dirty for run time component load
                    x.SetStartMarkDirty();
                });

                FuelTypesBrokenMeterDetails.ToList().ForEach(x =>
                {
                    x.ComponentRunTimeId = _runtimeId;
                    x.ComponentId = _componentId;
                    x.IsMeterReadingMandatory = true;

                    // Matches the stored reading for this row's fuel mode by MlaIdMeterMode; with
                    // no counter entity or readings, the row keeps its defaults.
                    var detail = ComponentCounterDetail != null && ComponentCounterDetail.Entity != null && ComponentCounterDetail.Entity.ComponentFuelCounterReadings != null ? ComponentCounterDetail.Entity.ComponentFuelCounterReadings.FirstOrDefault(y => x.MlaIdMeterMode == y.MlaIdMeterMode) : null;

                    if (detail != null)
                    {
                        x.LastMeterReading = detail.MeterReading;
                        x.LastRunTime = detail.CumulativeReading ?? 0;
                    }

                    x.PropertyChanged += (sender, e) =>
                    {
                        RaiseCommandChanges();
                    };

                    // Mark as dirty for run time component load
                    x.SetStartMarkDirty();
                });
            }
        }

        /// <summary>
        /// isNewReading picks which set receives its parent total: true sends NewMeterReading to
        /// the new-meter rows, false sends TotalMeterReading to the broken-meter rows. Each row is
        /// revalidated at once, and nothing happens unless both sets hold at least one row.
        /// </summary>
        private void SetParentReadingForFuelTypes(bool isNewReading)
        {
            if (FuelTypesNewMeterDetails != null && FuelTypesBrokenMeterDetails != null && FuelTypesNewMeterDetails.Any() && FuelTypesBrokenMeterDetails.Any())
            {
                if (isNewReading)
                {
                    FuelTypesNewMeterDetails.ToList().ForEach(x =>
                    {
                        x.ParentMeterTotalReading = NewMeterReading;
                        x.Validate();
                    });
                }
                else
                {
                    FuelTypesBrokenMeterDetails.ToList().ForEach(x =>
                    {
                        x.ParentMeterTotalReading = TotalMeterReading;
                        x.Validate();
                    });
                }
            }
        }

        #endregion Helper

        #region Cleanup

        /// <summary>
        /// Child view models are cleaned and dropped, lists cleared and command fields nulled
        /// before the base cleanup runs. The command getters would build new commands if accessed
        /// again.
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup Child ViewModels
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_fuelTypesNewMeterDetails != null)
            {
                _fuelTypesNewMeterDetails.Cleanup();
                _fuelTypesNewMeterDetails = null;
            }

            if (_fuelTypesBrokenMeterDetails != null)
            {
                _fuelTypesBrokenMeterDetails.Cleanup();
                _fuelTypesBrokenMeterDetails = null;
            }

            if (_lastFuelTypesReadingsDetails != null)
            {
                _lastFuelTypesReadingsDetails.Clear();
                _lastFuelTypesReadingsDetails = null;
            }

            // Clean up commands
            _navigateComponentDetailCommand = null;
            _resetMeterCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup
    }
}

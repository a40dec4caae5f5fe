/*
 * Holds the bindable inputs of one engine's details tab in a monthly vessel performance report and
 * runs checks on them. Most numeric setters first round the incoming value with DecimalRoundUp and
 * store it through MvvmLight's Set. Only when the stored value actually changes do they call
 * RaiseValuesChanged or send a message, so writing the same value again stays silent. The
 * constructor stores its arguments, builds validation and two lookup caches, subscribes to two
 * messenger tokens, and lastly parses the engine's bore, stroke, MCR and MCR rpm strings into
 * decimals. The remaining methods derive fuel consumption and check the grids and indicative
 * power.
 */
#region Using directives

using System;
using System.Linq;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;

#endregion Using directives

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel
{
    public partial class EngineDetailSubTabViewModel : TabItemViewModel<VesselPerformanceViewModel>
    {
        private bool _isFirstTimeEdit = false;
        /// <summary>
        /// Plain store with no rounding and no RaiseValuesChanged, unlike most numeric inputs here;
        /// only the property-changed notification from Set is raised.
        /// </summary>
        public decimal? EngineRevolution
        {
            get
            {
                return _engineRevolution;
            }
            set
            {
                Set(() => EngineRevolution, ref _engineRevolution, value);
            }
        }

        public decimal? EngineDistance
        {
            get
            {
                return _engineDistance;
            }
            set
            {
                // Rounding happens before Set compares values. An input that rounds to the value
                // already stored counts as no change, so no slip message is sent.
                if (Set(() => EngineDistance, ref _engineDistance, DecimalRoundUp(value)))
                {
                    // Broadcasts through the default messenger with "CalculateSlip" as both the
                    // payload and the token, so only recipients registered under that token
                    // receive it. It is sent only when the rounded distance differs from the
                    // previous one.
                    Messenger.Default.Send<string>("CalculateSlip", "CalculateSlip");
                }
            }
        }

        public VesselEngineDetailResponseViewModel EngineDetail
        {
            get
            {
                return _engineDetail;
            }
            set
            {
                // Replaces the wrapper reference only; changes made inside the wrapped entity
                // raise nothing through this property.
                Set(() => EngineDetail, ref _engineDetail, value);
            }
        }

        public decimal? LOTempInlet
        {
            get
            {
                return _lOTempInlet;
            }
            set
            {
                // Same pattern as the other measured inputs: round, store, and call
                // RaiseValuesChanged only when the stored value differs.
                if (Set(() => LOTempInlet, ref _lOTempInlet, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? FWTempInlet
        {
            get
            {
                return _fWTempInlet;
            }
            set
            {
                if (Set(() => FWTempInlet, ref _fWTempInlet, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        /// <summary>
        /// Three states: null while neither Yes nor No has been chosen, otherwise it mirrors the
        /// last choice made through the Yes or No properties.
        /// </summary>
        public bool? IsEEXISHaPoLiInstalled
        {
            get
            {
                return _isEEXISHaPoLiInstalled;
            }
            set
            {
                Set(() => IsEEXISHaPoLiInstalled, ref _isEEXISHaPoLiInstalled, value);
            }
        }

        public bool IsEEXISHaPoLiInstalledYes
        {
            get
            {
                return _isEEXISHaPoLiInstalledYes;
            }
            set
            {
                // Only a change to true drives the other values. Setting Yes to false updates just
                // this flag, leaving No and the nullable state as they were.
                if (Set(() => IsEEXISHaPoLiInstalledYes, ref _isEEXISHaPoLiInstalledYes, value))
                {
                    if (_isEEXISHaPoLiInstalledYes)
                    {
                        // Clears No through its property, so No's setter runs with false. Its
                        // inner branch is skipped because it only acts on true, which prevents a
                        // loop back into this setter.
                        IsEEXISHaPoLiInstalledNo = !_isEEXISHaPoLiInstalledYes;
                        IsEEXISHaPoLiInstalled = _isEEXISHaPoLiInstalledYes;
                        RaiseValuesChanged();
                    }
                }
            }
        }

        public bool IsEEXISHaPoLiInstalledNo
        {
            get
            {
                return _isEEXISHaPoLiInstalledNo;
            }
            set
            {
                if (Set(() => IsEEXISHaPoLiInstalledNo, ref _isEEXISHaPoLiInstalledNo, value))
                {
                    if (_isEEXISHaPoLiInstalledNo)
                    {
                        // Unlike the Yes setter, this clears the opposite flag through its backing
                        // field, so the Yes setter's logic does not run from here. Example:
                        // choosing No while Yes is true leaves Yes false and the nullable state
                        // false.
                        _isEEXISHaPoLiInstalledYes = !_isEEXISHaPoLiInstalledNo;
                        IsEEXISHaPoLiInstalled = !_isEEXISHaPoLiInstalledNo;
                        RaiseValuesChanged();
                    }
                }
            }
        }

        public decimal? RestrictedMCRPower
        {
            get
            {
                return _restrictedMCRPower;
            }
            set
            {
                // Rounded on input; a changed value calls RaiseValuesChanged, an unchanged one
                // does nothing.
                if (Set(() => RestrictedMCRPower, ref _restrictedMCRPower, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? RestrictedMCRSpeed
        {
            get
            {
                return _restrictedMCRSpeed;
            }
            set
            {
                if (Set(() => RestrictedMCRSpeed, ref _restrictedMCRSpeed, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? CylinderConstant
        {
            get
            {
                return _cylinderConstant;
            }
            set
            {
                if (Set(() => CylinderConstant, ref _cylinderConstant, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? CylinderOilDensity
        {
            get
            {
                return _cylinderOilDensity;
            }
            set
            {
                if (Set(() => CylinderOilDensity, ref _cylinderOilDensity, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? Viscosity
        {
            get
            {
                return _viscosity;
            }
            set
            {
                if (Set(() => Viscosity, ref _viscosity, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        /// <summary>
        /// Stored as given, without rounding and without RaiseValuesChanged.
        /// </summary>
        public decimal? AverageVITIndex
        {
            get
            {
                return _averageVITIndex;
            }
            set
            {
                Set(() => AverageVITIndex, ref _averageVITIndex, value);
            }
        }
        /// <summary>
        /// Set compares list references, so adding or removing items in the same list raises no
        /// notification; assign a new list to refresh bindings.
        /// </summary>
        public List<VesselApplicableFuelDetailsResponse> FuelTypes
        {
            get
            {
                return _fuelTypes;
            }
            set
            {
                Set(() => FuelTypes, ref _fuelTypes, value);
            }
        }

        public VesselApplicableFuelDetailsResponse SelectedFuelType
        {
            get
            {
                return _selectedFuelType;
            }
            set
            {
                // Reselecting the same item leaves Set returning false, so neither follow-up call
                // runs.
                if (Set(() => SelectedFuelType, ref _selectedFuelType, value))
                {
                    // OnFuelTypeChanged runs before RaiseValuesChanged, so anything it changes is
                    // already in place when the general change is raised.
                    OnFuelTypeChanged();
                    RaiseValuesChanged();
                }
            }
        }

        public List<Lookup> GradeTypes
        {
            get
            {
                return _gradeTypes;
            }
            set
            {
                Set(() => GradeTypes, ref _gradeTypes, value);
            }
        }

        public Lookup SelectedGradeType
        {
            get
            {
                return _selectedGradeType;
            }
            set
            {
                if (Set(() => SelectedGradeType, ref _selectedGradeType, value))
                    RaiseValuesChanged();
            }
        }

        public List<OilBrandResponse> CylinderOilBrandTypes
        {
            get
            {
                return _cylinderOilBrandTypes;
            }
            set
            {
                Set(() => CylinderOilBrandTypes, ref _cylinderOilBrandTypes, value);
            }
        }

        public OilBrandResponse SelectedCylinderOilBrandType
        {
            get
            {
                return _selectedCylinderOilBrandType;
            }
            set
            {
                if (Set(() => SelectedCylinderOilBrandType, ref _selectedCylinderOilBrandType, value))
                {
                    // The brand-specific handler runs before the general RaiseValuesChanged, as
                    // with the fuel type selection.
                    OnSelectedCylinderOilBrandTypeChanged();
                    RaiseValuesChanged();
                }
            }
        }

        public List<Lookup> CylinderOilGradeTypes
        {
            get
            {
                return _cylinderOilGradeTypes;
            }
            set
            {
                Set(() => CylinderOilGradeTypes, ref _cylinderOilGradeTypes, value);
            }
        }

        public Lookup SelectedCylinderOilGradeType
        {
            get
            {
                return _selectedCylinderOilGradeType;
            }
            set
            {
                if (Set(() => SelectedCylinderOilGradeType, ref _selectedCylinderOilGradeType, value))
                    RaiseValuesChanged();
            }
        }

        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }
            set
            {
                // Stored without further side effects in this setter; the constructor sets it
                // first, before anything else is initialised.
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        public decimal? FuelPumpIndex
        {
            get
            {
                return _fuelPumpIndex;
            }
            set
            {
                if (Set(() => FuelPumpIndex, ref _fuelPumpIndex, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? FuelOilPressure
        {
            get
            {
                return _fuelOilPressure;
            }
            set
            {
                if (Set(() => FuelOilPressure, ref _fuelOilPressure, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? HydraulicSystemPressure
        {
            get
            {
                return _hydraulicSystemPressure;
            }
            set
            {
                if (Set(() => HydraulicSystemPressure, ref _hydraulicSystemPressure, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        /// <summary>
        /// The five swash plate position inputs share one pattern: round, store, and call
        /// RaiseValuesChanged on change.
        /// </summary>
        public decimal? HPSSwashPlatePosition1
        {
            get
            {
                return _hPSSwashPlatePosition1;
            }
            set
            {
                if (Set(() => HPSSwashPlatePosition1, ref _hPSSwashPlatePosition1, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? HPSSwashPlatePosition2
        {
            get
            {
                return _hPSSwashPlatePosition2;
            }
            set
            {
                if (Set(() => HPSSwashPlatePosition2, ref _hPSSwashPlatePosition2, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? HPSSwashPlatePosition3
        {
            get
            {
                return _hPSSwashPlatePosition3;
            }
            set
            {
                if (Set(() => HPSSwashPlatePosition3, ref _hPSSwashPlatePosition3, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? HPSSwashPlatePosition4
        {
            get
            {
                return _hPSSwashPlatePosition4;
            }
            set
            {
                if (Set(() => HPSSwashPlatePosition4, ref _hPSSwashPlatePosition4, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? HPSSwashPlatePosition5
        {
            get
            {
                return _hPSSwashPlatePosition5;
            }
            set
            {
                if (Set(() => HPSSwashPlatePosition5, ref _hPSSwashPlatePosition5, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        /// <summary>
        /// The gas supply and return inputs below follow the same round-store-notify pattern.
        /// </summary>
        public decimal? GasSupplySetPoint
        {
            get
            {
                return _gasSupplySetPoint;
            }
            set
            {
                if (Set(() => GasSupplySetPoint, ref _gasSupplySetPoint, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? GasSupplySVTLFSS
        {
            get
            {
                return _gasSupplySVTLFSS;
            }
            set
            {
                if (Set(() => GasSupplySVTLFSS, ref _gasSupplySVTLFSS, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? GasReturnRVT
        {
            get
            {
                return _gasReturnRVT;
            }
            set
            {
                if (Set(() => GasReturnRVT, ref _gasReturnRVT, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? GasSupplySVTEngine
        {
            get
            {
                return _gasSupplySVTEngine;
            }
            set
            {
                if (Set(() => GasSupplySVTEngine, ref _gasSupplySVTEngine, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? GasSupplyDifferentialSCVT
        {
            get
            {
                return _gasSupplyDifferentialSCVT;
            }
            set
            {
                if (Set(() => GasSupplyDifferentialSCVT, ref _gasSupplyDifferentialSCVT, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? FuelIndexDiesel
        {
            get
            {
                return _fuelIndexDiesel;
            }
            set
            {
                if (Set(() => FuelIndexDiesel, ref _fuelIndexDiesel, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? FuelIndexGas
        {
            get
            {
                return _fuelIndexGas;
            }
            set
            {
                if (Set(() => FuelIndexGas, ref _fuelIndexGas, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        /// <summary>
        /// The two average offsets are stored as given, without rounding or RaiseValuesChanged.
        /// </summary>
        public decimal? AverageMFIOffset
        {
            get
            {
                return _averageMFIOffset;
            }
            set
            {
                Set(() => AverageMFIOffset, ref _averageMFIOffset, value);
            }
        }

        public decimal? AveragePFIOffset
        {
            get
            {
                return _averagePFIOffset;
            }
            set
            {
                Set(() => AveragePFIOffset, ref _averagePFIOffset, value);
            }
        }

        public List<MaintenanceAttributeLookup> TierStandards
        {
            get
            {
                return _tierStandards;
            }
            set
            {
                Set(() => TierStandards, ref _tierStandards, value);
            }
        }

        public MaintenanceAttributeLookup SelectedTierStandard
        {
            get
            {
                return _selectedTierStandard;
            }
            set
            {
                // Selection changes are compared by reference or the type's equality; a real
                // change calls RaiseValuesChanged.
                if (Set(() => SelectedTierStandard, ref _selectedTierStandard, value))
                    RaiseValuesChanged();
            }
        }


        /// <summary>
        /// Base arguments give the tab the header "DETAILS" with two flags set to true.
        /// engineDetailsEntity may be null, in which case the bore, stroke and MCR values are not
        /// set here.
        /// </summary>
        public EngineDetailSubTabViewModel(INavigationContext context, VesselEngineDetailResponse engineDetailsEntity, VesselPerformanceViewModel monthlyPerformanceEntity, decimal? propellerPitch, string vesselId, bool isViewMode, Action updateIsEngineEnabledAction)
            : base(context, "DETAILS", true, true)
        {
            IsViewMode = isViewMode;
            PropellerPitch = propellerPitch;
            this.UpdateIsEngineEnabledAction = updateIsEngineEnabledAction;
            // Validation is created before MonthlyPerformance and the engine data are assigned.
            CreateValidation();
            this.MonthlyPerformance = monthlyPerformanceEntity;
            _vesselId = vesselId;
            // Caches keyed by fuel type string and by oil brand integer start empty here and are
            // filled elsewhere.
            _fuelGradeSupplyByFuelType = new Dictionary<string, List<Lookup>>();
            _oilTypeApplicableByOilBrand = new Dictionary<int, List<Lookup>>();

            // Registers this instance for dictionary messages sent under these two tokens only.
            // Messages of the same type sent under other tokens do not reach these handlers.
            Messenger.Default.Register<Dictionary<string, object>>(this, "CalculateEngineDistance", SetEngineDistanceParameter);
            Messenger.Default.Register<Dictionary<string, object>>(this, "RefreshMeasuringPeriod", RefreshMeasuringPeriod);

            // Runs last, after the messenger registrations and caches exist.
            InitialiseEngineDetails(engineDetailsEntity);
        }

        private void InitialiseEngineDetails(VesselEngineDetailResponse engineDetailsEntity)
        {
            // With a null entity nothing below runs, so bore, stroke, MCR, MCR rpm and the two
            // maxima keep their earlier values.
            if (engineDetailsEntity != null)
            {
                EngineDetail = new VesselEngineDetailResponseViewModel(engineDetailsEntity, base.NavigationContext);
                // decimal.TryParse parses with the current culture and writes 0 when parsing
                // fails. For example, an unparseable bore leaves _boreValue at 0, the same result
                // as an empty string.
                if (!string.IsNullOrWhiteSpace(EngineDetail.Entity.Bore))
                {
                    decimal.TryParse(EngineDetail.Entity.Bore, out _boreValue);
                }
                else
                {
                    _boreValue = 0;
                }

                if (!string.IsNullOrWhiteSpace(EngineDetail.Entity.StrokeLength))
                {
                    decimal.TryParse(EngineDetail.Entity.StrokeLength, out _strokeLength);
                }
                else
                {
                    _strokeLength = 0;
                }

                if (!string.IsNullOrWhiteSpace(EngineDetail.Entity.MCR))
                {
                    decimal.TryParse(EngineDetail.Entity.MCR, out _mCR);
                }
                else
                {
                    _mCR = 0;
                }
                // The parsed MCR doubles as the torsion meter maximum. An empty or unparseable MCR
                // therefore gives a maximum of 0.
                MaxTorsionMeter = _mCR;

                if (!string.IsNullOrWhiteSpace(EngineDetail.Entity.MCRevolutionsPerMin))
                {
                    decimal.TryParse(EngineDetail.Entity.MCRevolutionsPerMin, out _mcrRPM);
                }
                else
                {
                    _mcrRPM = 0;
                }
                // Likewise the MCR revolutions per minute become the engine rpm maximum, 0 when
                // missing or unparseable.
                MaxEngineRPM = _mcrRPM;
            }
        }

        /// <summary>
        /// With a revolution counter, consumption is derived from the start and end readings, each
        /// treated as 0 when null. Without one, consumption is cleared to null.
        /// </summary>
        private void CalculateFuelConsumption()
        {
            if (IsRevolutionCounter)
            {
                FuelOilConsumption = StaticMethods.Calculate_FuelConsumption_CounterReading(StartRevolutionCounterReading.GetValueOrDefault(), EndRevolutionCounterReading.GetValueOrDefault());
            }
            else
            {
                FuelOilConsumption = null;
            }
        }

        /// <summary>
        /// Without a revolution counter this method leaves FuelOilConsumptionMT unchanged rather
        /// than clearing it.
        /// </summary>
        private void CalculateFuelConsumptionMT()
        {
            if (IsRevolutionCounter)
            {
                // Mass = volume × density × (1 − 0.00064 × (temperature − 15)), with nulls read as
                // 0. Example: 10 × 0.99 × (1 − 0.00064 × 30) at 45 degrees gives 10 × 0.99 ×
                // 0.9808 = 9.70992. A null temperature gives a factor of 1.0096.
                FuelOilConsumptionMT = (FuelOilConsumption.GetValueOrDefault()) * (FuelOilDensity.GetValueOrDefault() * (1 - 0.00064m * (FuelOilTemprature.GetValueOrDefault() - 15)));
            }
        }

        /// <summary>
        /// Each grid passes when it is null or empty, or when at least one row has every required
        /// field; rows with gaps elsewhere do not fail it.
        /// </summary>
        public bool ValidateGridValues(bool showAlert = false)
        {
            bool cylinderFlag = true;
            bool turboCharger = true;
            bool airCooler = true;

            if (CylinderList != null && CylinderList.Any())
            {
                // When indicative pressure is calculated, rows need diagram area and length.
                // Otherwise they need MeanEffectivePower greater than 0 instead.
                if (IsCalculateIndicativePressure != null && IsCalculateIndicativePressure.Value)
                    cylinderFlag = CylinderList.Any(x => x.MaxPressure != null && x.CompPressure != null && x.AreaOfDiagram != null && x.LengthOfDiagram != null && x.ExhaustGasTemperature != null && x.FuelRack != null);
                else
                    cylinderFlag = CylinderList.Any(x => x.MaxPressure != null && x.CompPressure != null && x.ExhaustGasTemperature != null && x.FuelRack != null && x.MeanEffectivePower > 0);
            }

            if (TurboChargerList != null && TurboChargerList.Any())
                turboCharger = TurboChargerList.Any(x => x.RevolutionPerMinute != null && x.InletValue != null && x.OutletValue != null && x.BlowerInletTemp != null);

            if (AirCoolerList != null && AirCoolerList.Any())
                airCooler = AirCoolerList.Any(x => x.PressureDrop != null && x.EACInletTemp != null);

            // With showAlert, one warning is shown per failing grid in this order: cylinders, air
            // coolers, turbo chargers. The result is the same whether or not alerts are shown.
            if (showAlert)
            {
                if (!cylinderFlag) VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Enter all mandatory fields for {0}", "Cylinders Grid"));
                if (!airCooler) VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Enter all mandatory fields for {0}", "Air Coolers Grid"));
                if (!turboCharger) VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Enter all mandatory fields for {0}", "Turbo Chargers Grid"));
            }

            return cylinderFlag && airCooler && turboCharger;
        }

        /// <summary>
        /// Valid unless TotalIndicativePower exceeds 1.2 times the parsed MCR. Example: MCR 10000
        /// gives a limit of 12000, so 12500 is invalid and 12000 is valid. When MCR is 0, any
        /// positive total is invalid.
        /// </summary>
        public bool ValidateIndicativePower()
        {
            var isValid = true;
            var mcrRpm = _mCR * 1.2M;

            if (TotalIndicativePower > mcrRpm)
                isValid = false;
            return isValid;
        }
    }
}

/*
 * Holds one engine's monthly performance-report inputs and derived figures as bindable properties
 * of a tab view model. Each setter stores through MvvmLight's Set, which raises PropertyChanged
 * and returns true only when the stored value differs, and most inputs pass through DecimalRoundUp
 * before that comparison. Only on a real change does a setter run its follow-ups:
 * RaiseValuesChanged, Calculate methods for dependent figures, or RefreshGraphDetails. Setters
 * also assign other properties, so one edit can cascade; for example, clearing a revolution
 * counter reading nulls both fuel consumption values and runs their setters too. Three flags pick
 * the fuel measurement source and clear the readings of the other sources.
 */
#region Using Directives

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Resource.Common;
using System.Windows.Documents;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;

#endregion

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel
{
    public partial class EngineDetailSubTabViewModel : TabItemViewModel<VesselPerformanceViewModel>
    {
        /// <summary>
        /// Public delegate field rather than an event, so any holder can replace or invoke it. No
        /// setter in this class body invokes it directly; they call RaiseValuesChanged instead.
        /// </summary>
        public Action ValuesChanged;
        private Action UpdateIsEngineEnabledAction;
        private decimal _correctedGravity;
        private decimal _strokeLength;
        private decimal _boreValue;
        private decimal _mCR;
        private decimal _mcrRPM;
        private Dictionary<string, List<Lookup>> _fuelGradeSupplyByFuelType;
        private Dictionary<int, List<Lookup>> _oilTypeApplicableByOilBrand;
        private string _vesselId;
        private decimal? _propellerPitch;
        private VesselPerformanceViewModel _monthlyPerformance;
        private decimal? _totalRunningHours;
        private decimal? _shaftAltLoad;
        private decimal? _exhManifold;
        private decimal? _economiserPressure;
        private decimal? _vitPressure;
        private decimal? _sWTemp;
        private decimal? _eRTemp;
        private decimal? _sulphurContentOfFuel;
        private decimal? _lowerCalorificValue;
        private decimal? _cylinderOilConsump;
        private decimal? _specficCylOilConsumption;
        private decimal? _startRevolutionCounterReading;
        private decimal? _endRevolutionCounterReading;
        private decimal? _startMassFlowMeterReading;
        private decimal? _endMassFlowMeterReading;
        private decimal? _lOPressure;
        private decimal? _fWPressure;
        private decimal? _scavAirPressure;
        private decimal? _lOTempOutlet;
        private decimal? _fWTempOutlet;
        private decimal? _scavAirTemp;
        /// <summary>
        /// Backing flags for the three fuel measurement sources; each of their setters clears the
        /// readings that belong to the other sources.
        /// </summary>
        private bool _isRevolutionCounter;
        private bool _isMassFlowMeter;
        private bool _isFuelConsumption;
        private decimal? _loadIndicator;
        private decimal? _averageFuleRack;
        private decimal? _springConstant;
        private decimal _averageExhaustGasTemp;
        private decimal _averageIndicativePressure;
        private decimal? _totalIndicativePower;
        /// <summary>
        /// Backs AverageEffectivePressure, not a separate total value.
        /// </summary>
        private decimal _totalEffectivePressue;
        private decimal? _torsionMeterPower;
        private decimal? _totalEffectivePower;
        private decimal? _averageMaxPressure;
        private decimal? _averageCompressedPressure;
        private decimal? _engineRPM;
        private decimal? _maxEngineRPM;
        private decimal? _maxTorsionMeter;
        private decimal? _specificFuelOilConsumption;
        private decimal? _revolutionOfEngine;
        private decimal? _measuringPeriod;
        private decimal? _fuelOilDensity;
        private decimal? _fuelOilTemprature;
        /// <summary>
        /// Cylinder view models; the IsCalculateIndicativePressure setter acts only when this
        /// collection is non-null.
        /// </summary>
        private SpecialisedObservableCollection<VesPerformanceCylinderViewModel> _cylinderList;
        private SpecialisedObservableCollection<VesPerformanceTurboChargerViewModel> _turboChargerList;
        private SpecialisedObservableCollection<VesPerformanceAirCoolerViewModel> _airCoolerList;
        private decimal? _fuelOilConsumption;
        private decimal? _fuelOilConsumptionMT;
        private decimal? _engineRevolution;
        private decimal? _engineDistance;
        private VesselEngineDetailResponseViewModel _engineDetail;
        private decimal? _lOTempInlet;
        private decimal? _fWTempInlet;
        private bool? _isEEXISHaPoLiInstalled;
        private bool _isEEXISHaPoLiInstalledYes;
        private bool _isEEXISHaPoLiInstalledNo;
        private decimal? _restrictedMCRPower;
        private decimal? _restrictedMCRSpeed;
        private decimal? _cylinderConstant;
        private decimal? _cylinderOilDensity;
        private decimal? _viscosity;
        private decimal? _averageVITIndex;
        private List<VesselApplicableFuelDetailsResponse> _fuelTypes;
        private VesselApplicableFuelDetailsResponse _selectedFuelType;
        private List<Lookup> _gradeTypes;
        private Lookup _selectedGradeType;
        private List<OilBrandResponse> _cylinderOilBrandTypes;
        private OilBrandResponse _selectedCylinderOilBrandType;
        private List<Lookup> _cylinderOilGradeTypes;
        private Lookup _selectedCylinderOilGradeType;
        private bool _isViewMode;
        private decimal? _fuelPumpIndex;
        private decimal? _fuelOilPressure;
        private decimal? _hydraulicSystemPressure;
        private decimal? _hPSSwashPlatePosition1;
        private decimal? _hPSSwashPlatePosition2;
        private decimal? _hPSSwashPlatePosition3;
        private decimal? _hPSSwashPlatePosition4;
        private decimal? _hPSSwashPlatePosition5;
        private decimal? _gasSupplySetPoint;
        private decimal? _gasSupplySVTLFSS;
        private decimal? _gasReturnRVT;
        private decimal? _gasSupplySVTEngine;
        private decimal? _gasSupplyDifferentialSCVT;
        private decimal? _fuelIndexDiesel;
        private decimal? _fuelIndexGas;
        private decimal? _averageMFIOffset;
        private decimal? _averagePFIOffset;
        private List<MaintenanceAttributeLookup> _tierStandards;
        private MaintenanceAttributeLookup _selectedTierStandard;
        /// <summary>
        /// Null means no choice has been made yet; the setter stores a null but runs none of its
        /// follow-up steps for it.
        /// </summary>
        private bool? _isCalculateIndicativePressure;

        /// <summary>
        /// Stored as given, with no rounding and no follow-up beyond the PropertyChanged that Set
        /// raises.
        /// </summary>
        public decimal? PropellerPitch
        {
            get
            {
                return _propellerPitch;
            }
            set
            {
                Set(() => PropellerPitch, ref _propellerPitch, value);
            }
        }

        /// <summary>
        /// Reference to the parent performance view model; assigning it only raises
        /// PropertyChanged.
        /// </summary>
        public VesselPerformanceViewModel MonthlyPerformance
        {
            get { return _monthlyPerformance; }
            set { Set(() => MonthlyPerformance, ref _monthlyPerformance, value); }
        }

        public decimal? TotalRunningHours
        {
            get { return _totalRunningHours; }
            set
            {
                // Rounding happens before Set compares, so an input that rounds to the current
                // value counts as no change, and RaiseValuesChanged is skipped. The same holds for
                // every rounded setter below.
                if (Set(() => TotalRunningHours, ref _totalRunningHours, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? ShaftAltLoad
        {
            get { return _shaftAltLoad; }
            set
            {
                // Plain input: rounded, stored and announced, with no recalculation attached.
                if (Set(() => ShaftAltLoad, ref _shaftAltLoad, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? ExhManifold
        {
            get { return _exhManifold; }
            set
            {
                if (Set(() => ExhManifold, ref _exhManifold, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? EconomiserPressure
        {
            get { return _economiserPressure; }
            set
            {
                if (Set(() => EconomiserPressure, ref _economiserPressure, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? VitPressure
        {
            get { return _vitPressure; }
            set
            {
                if (Set(() => VitPressure, ref _vitPressure, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? SWTemp
        {
            get { return _sWTemp; }
            set
            {
                // Plain input like the other temperatures and pressures; it feeds no Calculate
                // method in this setter.
                if (Set(() => SWTemp, ref _sWTemp, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? ERTemp
        {
            get { return _eRTemp; }
            set
            {
                if (Set(() => ERTemp, ref _eRTemp, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? SulphurContentOfFuel
        {
            get { return _sulphurContentOfFuel; }
            set
            {
                if (Set(() => SulphurContentOfFuel, ref _sulphurContentOfFuel, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }


        public decimal? LowerCalorificValue
        {
            get { return _lowerCalorificValue; }
            set
            {
                if (Set(() => LowerCalorificValue, ref _lowerCalorificValue, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? CylinderOilConsump
        {
            get { return _cylinderOilConsump; }
            set
            {
                // A change reruns CalculateSpecificCylinderOilConsumption before
                // RaiseValuesChanged, so the recalculation has finished by the time the change is
                // announced.
                if (Set(() => CylinderOilConsump, ref _cylinderOilConsump, DecimalRoundUp(value)))
                {
                    CalculateSpecificCylinderOilConsumption();
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? SpecficCylOilConsumption
        {
            get { return _specficCylOilConsumption; }
            set
            {
                // This setter itself recomputes nothing; CylinderOilConsump and MeasuringPeriod
                // are the setters that run CalculateSpecificCylinderOilConsumption.
                if (Set(() => SpecficCylOilConsumption, ref _specficCylOilConsumption, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? StartRevolutionCounterReading
        {
            get { return _startRevolutionCounterReading; }
            set
            {
                if (Set(() => StartRevolutionCounterReading, ref _startRevolutionCounterReading, DecimalRoundUp(value)))
                {
                    // A non-null start reading runs CalculateFuelConsumption even while the end
                    // reading is still null. Clearing the reading nulls both consumption values
                    // through their setters, which in turn run CalculateFuelConsumptionMT and
                    // CalculateSpecificOilConsumption whenever the old values were non-null.
                    if (StartRevolutionCounterReading != null)
                    {
                        CalculateFuelConsumption();
                    }
                    else
                    {
                        FuelOilConsumption = null;
                        FuelOilConsumptionMT = null;
                    }
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? EndRevolutionCounterReading
        {
            get { return _endRevolutionCounterReading; }
            set
            {
                if (Set(() => EndRevolutionCounterReading, ref _endRevolutionCounterReading, DecimalRoundUp(value)))
                {
                    // Mirrors the start reading: a non-null change to either reading reruns
                    // CalculateFuelConsumption, and clearing either one discards both consumption
                    // figures.
                    if (EndRevolutionCounterReading != null)
                    {
                        CalculateFuelConsumption();
                    }
                    else
                    {
                        FuelOilConsumption = null;
                        FuelOilConsumptionMT = null;
                    }
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? StartMassFlowMeterReading
        {
            get { return _startMassFlowMeterReading; }
            set
            {
                if (Set(() => StartMassFlowMeterReading, ref _startMassFlowMeterReading, DecimalRoundUp(value)))
                {
                    // Unlike the revolution counter readings, clearing a mass flow reading leaves
                    // the consumption values as they are; only a non-null reading reruns
                    // CalculateFuelConsumptionMT.
                    if (StartMassFlowMeterReading != null)
                    {
                        CalculateFuelConsumptionMT();
                    }
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? EndMassFlowMeterReading
        {
            get { return _endMassFlowMeterReading; }
            set
            {
                if (Set(() => EndMassFlowMeterReading, ref _endMassFlowMeterReading, DecimalRoundUp(value)))
                {
                    if (EndMassFlowMeterReading != null)
                    {
                        // Same rule as the start reading: only a non-null end reading triggers
                        // CalculateFuelConsumptionMT, and RaiseValuesChanged runs either way.
                        CalculateFuelConsumptionMT();
                    }
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? LOPressure
        {
            get { return _lOPressure; }
            set
            {
                if (Set(() => LOPressure, ref _lOPressure, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? FWPressure
        {
            get { return _fWPressure; }
            set
            {
                if (Set(() => FWPressure, ref _fWPressure, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? ScavAirPressure
        {
            get { return _scavAirPressure; }
            set
            {
                // A change is announced first, then the graph is refreshed; this is one of the few
                // setters that does both.
                if (Set(() => ScavAirPressure, ref _scavAirPressure, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                    RefreshGraphDetails();
                }
            }
        }

        public decimal? LOTempOutlet
        {
            get => _lOTempOutlet;
            set
            {
                if (Set(() => LOTempOutlet, ref _lOTempOutlet, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }
        public decimal? FWTempOutlet
        {
            get => _fWTempOutlet;
            set
            {
                if (Set(() => FWTempOutlet, ref _fWTempOutlet, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? ScavAirTemp
        {
            get => _scavAirTemp;
            set
            {
                if (Set(() => ScavAirTemp, ref _scavAirTemp, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }


        public bool IsRevolutionCounter
        {
            get => _isRevolutionCounter;
            set
            {
                // Any change, whether to true or false, clears the mass flow readings and both
                // consumption values. The validation is created and RaiseValuesChanged is called
                // only when switching on.
                if (Set(() => IsRevolutionCounter, ref _isRevolutionCounter, value))
                {
                    if (IsRevolutionCounter)
                    {
                        CreateRevolutionCounterValidation();
                        RaiseValuesChanged();
                    }

                    // Clearing goes through the setters, so each value that actually changes fires
                    // its own follow-ups; for example, FuelOilConsumption = null runs
                    // CalculateFuelConsumptionMT. When switching off, these cascades are the only
                    // source of RaiseValuesChanged, and they fire only if a value was held.
                    StartMassFlowMeterReading = null;
                    EndMassFlowMeterReading = null;
                    FuelOilConsumption = null;
                    FuelOilConsumptionMT = null;
                }
            }
        }

        public bool IsMassFlowMeter
        {
            get => _isMassFlowMeter;
            set
            {
                if (Set(() => IsMassFlowMeter, ref _isMassFlowMeter, value))
                {
                    // The validation is created only on switching on; any change clears the
                    // revolution counter readings and both consumption values.
                    if (IsMassFlowMeter)
                    {
                        CreateMassFlowValidation();
                    }
                    // If the start reading held a value, its setter's else branch already nulls
                    // both consumption figures, so the two assignments after the end reading then
                    // find nothing to change.
                    StartRevolutionCounterReading = null;
                    EndRevolutionCounterReading = null;
                    FuelOilConsumptionMT = null;
                    FuelOilConsumption = null;
                    RaiseValuesChanged();

                }
            }
        }
        public bool IsFuelConsumption
        {
            get => _isFuelConsumption;
            set
            {
                if (Set(() => IsFuelConsumption, ref _isFuelConsumption, value))
                {
                    if (IsFuelConsumption)
                    {
                        // The validation is added only when switching on; the clearing below runs
                        // for either direction.
                        CreateFuelConsumptionValidation();
                    }
                    // Clearing a non-null revolution counter reading runs that setter's else
                    // branch, which nulls both consumption values. Consumption figures therefore
                    // survive here only if no revolution reading was set. Clearing the mass flow
                    // readings does not touch them.
                    StartRevolutionCounterReading = null;
                    EndRevolutionCounterReading = null;
                    StartMassFlowMeterReading = null;
                    EndMassFlowMeterReading = null;
                    RaiseValuesChanged();
                }
            }
        }


        public bool? IsCalculateIndicativePressure
        {
            get => _isCalculateIndicativePressure;
            set
            {
                // Follow-ups run only for a change to true or false; a change to null is stored
                // silently. With CylinderList null, the new choice is also only stored, and later
                // assigning CylinderList does not replay these steps.
                if (Set(() => IsCalculateIndicativePressure, ref _isCalculateIndicativePressure, value) && _isCalculateIndicativePressure != null)
                {
                    if ( CylinderList != null)
                    {
                        // UpdateCylindersList runs first for either choice, before the
                        // branch-specific reset.
                        UpdateCylindersList();
                        if (_isCalculateIndicativePressure.Value)
                        {
                            // Switching to true runs ResetIndicativePressure and creates the
                            // SpringConstant validation.
                            ResetIndicativePressure();
                            CreateSpringConstantValidation();
                        }
                        else
                        {
                            // Switching to false clears the spring constant. Because the new value
                            // is null, the SpringConstant setter skips its own RaiseValuesChanged
                            // and CalculateIndicativePressure, and the call after this branch
                            // covers the notice.
                            ResetAreaAndLengthOfDiagram();
                            SpringConstant = null;
                            RemoveSpringConstantValidation();
                        }

                        RaiseValuesChanged();
                    }


                }
            }
        }

        public decimal? LoadIndicator
        {
            get => _loadIndicator;
            set
            {
                // Graph-only input: a change refreshes the graph but does not call
                // RaiseValuesChanged.
                if (Set(() => LoadIndicator, ref _loadIndicator, DecimalRoundUp(value)))
                {
                    RefreshGraphDetails();
                }
            }
        }
        public decimal? AverageFuelRack
        {
            get => _averageFuleRack;
            set
            {
                // Like LoadIndicator, it only refreshes the graph on change.
                if (Set(() => AverageFuelRack, ref _averageFuleRack, DecimalRoundUp(value)))
                {
                    RefreshGraphDetails();
                }
            }
        }

        public decimal? SpringConstant
        {
            get => _springConstant;
            set
            {
                if (Set(() => SpringConstant, ref _springConstant, DecimalRoundUp(value)))
                {
                    // Tests the incoming value for null, so a clear, such as the reset from
                    // IsCalculateIndicativePressure, stores null without announcing or
                    // recalculating.
                    if (value!=null)
                    {
                        RaiseValuesChanged();
                        // Runs after RaiseValuesChanged, so the notice goes out before
                        // CalculateIndicativePressure updates anything.
                        CalculateIndicativePressure();
                    }
                   
                }
            }
        }
        /// <summary>
        /// Non-nullable, so it starts at 0; it is stored unrounded and without follow-ups, like
        /// TotalIndicativePower, AverageEffectivePressure and TotalEffectivePower.
        /// </summary>
        public decimal AverageExhaustGasTemp
        {
            get => _averageExhaustGasTemp;
            set
            {
                Set(() => AverageExhaustGasTemp, ref _averageExhaustGasTemp, value);
            }
        }
        public decimal AverageIndicativePressure
        {
            get => _averageIndicativePressure;
            set
            {
                // Non-nullable and unrounded; a change refreshes the graph without calling
                // RaiseValuesChanged.
                if (Set(() => AverageIndicativePressure, ref _averageIndicativePressure, value))
                {
                    RefreshGraphDetails();
                }
            }
        }
        public decimal? TotalIndicativePower
        {
            get => _totalIndicativePower;
            set
            {
                Set(() => TotalIndicativePower, ref _totalIndicativePower, value);
            }
        }

        public decimal AverageEffectivePressure
        {
            get => _totalEffectivePressue;
            set
            {
                // Stored as given, with no rounding and no recalculation.
                Set(() => AverageEffectivePressure, ref _totalEffectivePressue, value);
            }
        }
        public decimal? TorsionMeterPower
        {
            get => _torsionMeterPower;
            set
            {
                // Rounded and announced, but this setter feeds no graph refresh and no
                // calculation.
                if (Set(() => TorsionMeterPower, ref _torsionMeterPower,DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                }
            }
        }
        public decimal? TotalEffectivePower
        {
            get => _totalEffectivePower;
            set
            {
                Set(() => TotalEffectivePower, ref _totalEffectivePower, value);
            }
        }

        public decimal? AverageMaxPressure
        {
            get => _averageMaxPressure;
            set
            {
                // Graph-only input, like AverageCompressedPressure below.
                if (Set(() => AverageMaxPressure, ref _averageMaxPressure, DecimalRoundUp(value)))
                {
                    RefreshGraphDetails();
                }
            }
        }
        public decimal? AverageCompressedPressure
        {
            get => _averageCompressedPressure;
            set
            {
                if (Set(() => AverageCompressedPressure, ref _averageCompressedPressure, DecimalRoundUp(value)))
                {
                    RefreshGraphDetails();
                }
            }
        }

        public decimal? EngineRPM
        {
            get => _engineRPM;
            set
            {
                // An RPM change drives the widest recalculation in this class. It reruns
                // revolution count, engine distance, indicative power and total indicative power
                // in that order, then calls RaiseValuesChanged and refreshes the graph.
                if (Set(() => EngineRPM, ref _engineRPM, DecimalRoundUp(value)))
                {
                    CalculateRevolutionOfEngine();
                    CalculateEngineDistance();
                    CalculateIndicativePower();
                    CalculateTotalIndicativePower();
                    RaiseValuesChanged();
                    RefreshGraphDetails();
                }

            }
        }
        public decimal? MaxEngineRPM
        {
            // Reads back 0 when nothing is stored, so bindings never see null, while Set still
            // compares against the raw field. Assigning null after a value therefore stores null
            // yet still reads as 0. The input is not rounded.
            get => _maxEngineRPM ?? 0;
            set
            {
                Set(() => MaxEngineRPM, ref _maxEngineRPM, value);
            }
        }
        public decimal? MaxTorsionMeter
        {
            // Same null-to-0 read as MaxEngineRPM; the input is stored unrounded.
            get => _maxTorsionMeter ?? 0;
            set
            {
                Set(() => MaxTorsionMeter, ref _maxTorsionMeter, value);
            }
        }
        public decimal? SpecificFuelOilConsumption
        {
            get => _specificFuelOilConsumption;
            set
            {
                // Rounded, then used only for the graph refresh.
                if (Set(() => SpecificFuelOilConsumption, ref _specificFuelOilConsumption, DecimalRoundUp(value)))
                {
                    RefreshGraphDetails();
                }
            }
        }


        public decimal? RevolutionOfEngine
        {
            get => _revolutionOfEngine;
            set
            {
                // A change reruns only CalculateEngineDistance; the EngineRPM setter also runs
                // that calculation, right after CalculateRevolutionOfEngine.
                if (Set(() => RevolutionOfEngine, ref _revolutionOfEngine, DecimalRoundUp(value)))
                {
                    CalculateEngineDistance();
                }
            }
        }
        public decimal? MeasuringPeriod
        {
            get => _measuringPeriod;
            set
            {
                // A period change reruns the revolution count and both specific consumption
                // figures. It does not call RaiseValuesChanged.
                if (Set(() => MeasuringPeriod, ref _measuringPeriod, DecimalRoundUp(value)))
                {
                    CalculateRevolutionOfEngine();
                    CalculateSpecificOilConsumption();
                    CalculateSpecificCylinderOilConsumption();
                    //Slip calculation
                    Messenger.Default.Send("CalculateSlip", "CalculateSlip");
                }
            }
        }
        public decimal? FuelOilDensity
        {
            get => _fuelOilDensity;
            set
            {
                // The density change is announced first, then CalculateFuelConsumptionMT runs.
                if (Set(() => FuelOilDensity, ref _fuelOilDensity, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                    CalculateFuelConsumptionMT();
                }
            }
        }
        public decimal? FuelOilTemprature
        {
            get => _fuelOilTemprature;
            set
            {
                // Same order as FuelOilDensity: announce first, then rerun
                // CalculateFuelConsumptionMT.
                if (Set(() => FuelOilTemprature, ref _fuelOilTemprature, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                    CalculateFuelConsumptionMT();
                }
            }
        }
             
        /// <summary>
        /// Replacing the collection only raises PropertyChanged; it does not rerun the
        /// IsCalculateIndicativePressure steps that need a non-null list.
        /// </summary>
        public SpecialisedObservableCollection<VesPerformanceCylinderViewModel> CylinderList
        {
            get { return _cylinderList; }
            set { Set(() => CylinderList, ref _cylinderList, value); }
        }

        public SpecialisedObservableCollection<VesPerformanceTurboChargerViewModel> TurboChargerList
        {
            get { return _turboChargerList; }
            set
            {
                // Replacing the list only notifies; nothing here recalculates from the
                // turbocharger entries.
                Set(() => TurboChargerList, ref _turboChargerList, value);
            }
        }


        public SpecialisedObservableCollection<VesPerformanceAirCoolerViewModel> AirCoolerList
        {
            get { return _airCoolerList; }
            set
            {
                Set(() => AirCoolerList, ref _airCoolerList, value);
            }
        }

        public decimal? FuelOilConsumption
        {
            get { return _fuelOilConsumption; }
            set
            {
                // Reruns CalculateFuelConsumptionMT before RaiseValuesChanged. The reset paths
                // above set this to null, which still triggers that call whenever the old value
                // was non-null.
                if (Set(() => FuelOilConsumption, ref _fuelOilConsumption, DecimalRoundUp(value)))
                {
                    CalculateFuelConsumptionMT();
                    RaiseValuesChanged();
                }
            }
        }

        public decimal? FuelOilConsumptionMT
        {
            get { return _fuelOilConsumptionMT; }
            set
            {
                // End of the fuel chain: a change reruns CalculateSpecificOilConsumption, which
                // MeasuringPeriod also triggers, then announces the change.
                if (Set(() => FuelOilConsumptionMT, ref _fuelOilConsumptionMT, DecimalRoundUp(value)))
                {
                    CalculateSpecificOilConsumption();
                    RaiseValuesChanged();
                }
            }
        }
    }
}

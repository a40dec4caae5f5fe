/*
 * Keeps the editable readings of one generator's monthly performance record as bindable nullable
 * decimal, date and selection properties for a details tab. Most measured-value setters first pass
 * the incoming value through DecimalRoundUp, and they call RaiseValuesChanged only when Set
 * reports a change. The start time, end time, current max operating load and fuel consumption
 * setters also call CalculateSFOC, and the two times are copied into SharedObject. Averaged
 * values, SFOC and the predefined RPM are stored exactly as given, with no rounding and no
 * ValuesChanged. Picking a generator runs CheckValidGenerator on the first non-null pick and asks
 * for confirmation through CanChange on every later one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MainGenerator.MonthlyPerformance
{
    public partial class MainGeneratorMonthlyPerformanceDetailsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// This is a public delegate field rather than an event, so any holder can invoke it or
        /// replace it. Assigning with = drops every handler already attached, so subscribers should
        /// use += to keep the others.
        /// </summary>
        public System.Action ValuesChanged;
        /// <summary>
        /// The constructor creates this dictionary empty. It holds Lookup lists keyed by string, so
        /// code reading it has to allow for a key that is not present yet.
        /// </summary>
        Dictionary<string, List<Lookup>> _fuelGradeSupplyByFuelType;
        private bool _isFirstTimeEdit = false;
        /// <summary>
        /// This flag starts true, so the first non-null SelectedGenerator skips the confirmation
        /// dialog. The setter clears it after that first CheckValidGenerator call, and setting the
        /// generator to null leaves it as it is.
        /// </summary>
        private bool _isFirstTimeSet = true;
        bool isMarkDirty = false;
        bool _isInEditMode = false;
        /// <summary>
        /// Only a property change is raised here. Switching edit mode does not raise ValuesChanged.
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }
        private string _vesselId;
        private string _generatorId;
        private VesselEngineDetailResponse _previousSelectedGeneratorDetails;
 
        decimal? _rPMEngine;
        decimal? _scavAirPressure;
        decimal? _loInletTemperature;
        decimal? _loOutletTemperature;
        decimal? _fWPressure;
        decimal? _fWInletTemperature;
        decimal? _governorOutput;
        decimal? _engineGeneratorRoomTemp;
        decimal? _seaWaterTemp;
        decimal? _loPressureBar;
        decimal? _reactiveLoad;
        decimal? _maxDesignLoadofGeneratorSet;
        decimal? _current;
        decimal? _frequency;
        decimal? _fuelTemp;
        decimal? _fuelViscosity;
        decimal? _sulphurContentofFuel;
        decimal? _lOCons;
        decimal? _lCVofFuel;
        /// <summary>
        /// This is the pattern for this reading and the ones that follow. The value is rounded by
        /// DecimalRoundUp before Set compares it with the stored one. Entering a different number
        /// that rounds to the value already held makes Set return false, so nothing is stored and
        /// ValuesChanged is not raised.
        /// </summary>
        public decimal? RPMEngine
        {
            get { return _rPMEngine; }
            set { if (Set(() => RPMEngine, ref _rPMEngine, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? ScavAirPressure
        {
            get { return _scavAirPressure; }
            set { if (Set(() => ScavAirPressure, ref _scavAirPressure, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? LoInletTemperature
        {
            get { return _loInletTemperature; }
            set { if (Set(() => LoInletTemperature, ref _loInletTemperature, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? LoOutletTemperature
        {
            get { return _loOutletTemperature; }
            set { if (Set(() => LoOutletTemperature, ref _loOutletTemperature, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? FWPressure
        {
            get { return _fWPressure; }
            set { if (Set(() => FWPressure, ref _fWPressure, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? FWInletTemperature
        {
            get { return _fWInletTemperature; }
            set { if (Set(() => FWInletTemperature, ref _fWInletTemperature, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? GovernorOutput
        {
            get { return _governorOutput; }
            set { if (Set(() => GovernorOutput, ref _governorOutput, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? EngineGeneratorRoomTemp
        {
            get { return _engineGeneratorRoomTemp; }
            set { if (Set(() => EngineGeneratorRoomTemp, ref _engineGeneratorRoomTemp, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? SeaWaterTemp
        {
            get { return _seaWaterTemp; }
            set { if (Set(() => SeaWaterTemp, ref _seaWaterTemp, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? LoPressureBar
        {
            get { return _loPressureBar; }
            set { if (Set(() => LoPressureBar, ref _loPressureBar, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? ReactiveLoad
        {
            get { return _reactiveLoad; }
            set { if (Set(() => ReactiveLoad, ref _reactiveLoad, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? MaxDesignLoadofGeneratorSet
        {
            get { return _maxDesignLoadofGeneratorSet; }
            set { if (Set(() => MaxDesignLoadofGeneratorSet, ref _maxDesignLoadofGeneratorSet, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? Current
        {
            get { return _current; }
            set { if (Set(() => Current, ref _current, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? Frequency
        {
            get { return _frequency; }
            set { if (Set(() => Frequency, ref _frequency, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? FuelTemp
        {
            get { return _fuelTemp; }
            set { if (Set(() => FuelTemp, ref _fuelTemp, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? FuelViscosity
        {
            get { return _fuelViscosity; }
            set { if (Set(() => FuelViscosity, ref _fuelViscosity, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? SulphurContentofFuel
        {
            get { return _sulphurContentofFuel; }
            set { if (Set(() => SulphurContentofFuel, ref _sulphurContentofFuel, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? LOCons
        {
            get { return _lOCons; }
            set { if (Set(() => LOCons, ref _lOCons, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }
        public decimal? LCVofFuel
        {
            get { return _lCVofFuel; }
            set { if (Set(() => LCVofFuel, ref _lCVofFuel, DecimalRoundUp(value))) RaiseValuesChanged(); }
        }

        /// <summary>
        /// The StartTime and EndTime setters write straight into this object.
        /// </summary>
        VesselPerformanceViewModel _sharedObject;
        MainGeneratorMonthlyPerformanceSideDetailsViewModel _generatorCounterDetail;
        DateTime? _startTime;
        DateTime? _endTime;
        decimal? _currentMaxOperatingLoad;
        decimal? _fuelConsumption;
        decimal? _sFOC;
        List<VesselApplicableFuelDetailsResponse> _fuelTypes;
        VesselApplicableFuelDetailsResponse _selectedFuelType;
        List<Lookup> _gradeTypes;
        Lookup _selectedGradeType;
        decimal? _averageMaxPressure;
        decimal? _averageCompressedPressure;
        decimal? _averageExhaustGas;
        decimal? _rPMPredefined;
        SpecialisedObservableCollection<VesselEngineDetailResponse> _generatorList;
        string _generatorName;
        VesselEngineDetailResponse _selectedGenerator;
        List<VesselEngineDetailResponse> _generatorDetailsList;
        VesselEngineDetailResponse _selectedGeneratorDetails;
        SpecialisedObservableCollection<VesPerformanceTurboChargerViewModel> _turboChargerList;
        SpecialisedObservableCollection<VesPerformanceAirCoolerViewModel> _airCoolerList;
        SpecialisedObservableCollection<VesPerformanceCylinderViewModel> _cylinderList;
        bool _isViewMode;
        decimal? _fuelOilPressure;
        decimal? _totalRunningHours;
        decimal? _gasPressureInlet;
        decimal? _gVUGasPressure;
        decimal? _globalMFIDemand;
        decimal? _mainGasPositionControl;
        decimal? _pilotMGOPressure;
        decimal? _pilotMGOTemperature;
        decimal? _pilotMGOPumpOutPressure;
        decimal? _pilotMGOPressureControl;
        decimal? _averageFuelRack;
        decimal? _averageMFIOffset;
        decimal? _averagePFIOffset;
        /// <summary>
        /// This must be assigned before StartTime or EndTime receive a new value. Their setters
        /// dereference it with no null check, so a change made while it is null throws a
        /// NullReferenceException.
        /// </summary>
        public VesselPerformanceViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }
        public MainGeneratorMonthlyPerformanceSideDetailsViewModel GeneratorCounterDetail
        {
            get { return _generatorCounterDetail; }
            set { Set(() => GeneratorCounterDetail, ref _generatorCounterDetail, value); }
        }
        /// <summary>
        /// The value is not rounded. On a real change the steps run in a fixed order: SharedObject
        /// gets the new time first, then ValuesChanged is raised, then CalculateSFOC runs. Setting
        /// the same time again does none of these.
        /// </summary>
        public DateTime? StartTime
        {
            get { return _startTime; }
            set
            {
                if (Set(() => StartTime, ref _startTime, value))
                {
                    SharedObject.StartTime = StartTime;
                    RaiseValuesChanged();
                    CalculateSFOC();
                }
            }
        }
        /// <summary>
        /// This mirrors StartTime. SharedObject.EndTime is updated before ValuesChanged and
        /// CalculateSFOC run, and an unchanged value skips all three.
        /// </summary>
        public DateTime? EndTime
        {
            get { return _endTime; }
            set
            {
                if (Set(() => EndTime, ref _endTime, value))
                {
                    SharedObject.EndTime = EndTime;
                    RaiseValuesChanged();
                    CalculateSFOC();
                }
            }
        }
        /// <summary>
        /// The value is rounded by DecimalRoundUp before it is compared. A change raises
        /// ValuesChanged and then runs CalculateSFOC, in the same order as FuelConsumption.
        /// </summary>
        public decimal? CurrentMaxOperatingLoad
        {
            get { return _currentMaxOperatingLoad; }
            set
            {
                if (Set(() => CurrentMaxOperatingLoad, ref _currentMaxOperatingLoad, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                    CalculateSFOC();
                }
            }
        }
        /// <summary>
        /// This is an input to the SFOC calculation. A change is rounded, stored and reported
        /// before CalculateSFOC runs.
        /// </summary>
        public decimal? FuelConsumption
        {
            get { return _fuelConsumption; }
            set
            {
                if (Set(() => FuelConsumption, ref _fuelConsumption, DecimalRoundUp(value)))
                {
                    RaiseValuesChanged();
                    CalculateSFOC();
                }
            }
        }
        /// <summary>
        /// The value is stored as given, with no rounding. This setter calls neither
        /// RaiseValuesChanged nor CalculateSFOC, so writing a computed result here does not start
        /// another recalculation through this property.
        /// </summary>
        public decimal? SFOC
        {
            get { return _sFOC; }
            set { Set(() => SFOC, ref _sFOC, value); }
        }
        public List<VesselApplicableFuelDetailsResponse> FuelTypes
        {
            get { return _fuelTypes; }
            set { Set(() => FuelTypes, ref _fuelTypes, value); }
        }
        /// <summary>
        /// On a change, OnFuelTypeChanged runs before RaiseValuesChanged, so ValuesChanged
        /// subscribers are notified after the fuel-type handling is done. Clearing the selection to
        /// null also triggers both, as long as it differs from the stored value.
        /// </summary>
        public VesselApplicableFuelDetailsResponse SelectedFuelType
        {
            get { return _selectedFuelType; }
            set
            {
                if (Set(() => SelectedFuelType, ref _selectedFuelType, value))
                {
                    OnFuelTypeChanged();
                    RaiseValuesChanged();
                }
            }
        }
        /// <summary>
        /// Replacing the list raises only a property change. SelectedGradeType is left as it is.
        /// </summary>
        public List<Lookup> GradeTypes
        {
            get { return _gradeTypes; }
            set { Set(() => GradeTypes, ref _gradeTypes, value); }
        }
        /// <summary>
        /// A new grade is not rounded or validated here. A change only raises ValuesChanged.
        /// </summary>
        public Lookup SelectedGradeType
        {
            get { return _selectedGradeType; }
            set { if (Set(() => SelectedGradeType, ref _selectedGradeType, value)) RaiseValuesChanged(); }
        }
        /// <summary>
        /// This value and the other Average* properties are stored exactly as assigned. They skip
        /// DecimalRoundUp and ValuesChanged, so setting them never counts as a user edit through
        /// this class.
        /// </summary>
        public decimal? AverageMaxPressure
        {
            get { return _averageMaxPressure; }
            set { Set(() => AverageMaxPressure, ref _averageMaxPressure, value); }
        }
        public decimal? AverageCompressedPressure
        {
            get { return _averageCompressedPressure; }
            set { Set(() => AverageCompressedPressure, ref _averageCompressedPressure, value); }
        }
        public decimal? AverageExhaustGas
        {
            get { return _averageExhaustGas; }
            set { Set(() => AverageExhaustGas, ref _averageExhaustGas, value); }
        }
        /// <summary>
        /// The value is stored as given, without rounding or ValuesChanged, unlike RPMEngine.
        /// </summary>
        public decimal? RPMPredefined
        {
            get { return _rPMPredefined; }
            set { Set(() => RPMPredefined, ref _rPMPredefined, value); }
        }
        /// <summary>
        /// Swapping the collection raises only a property change. SelectedGenerator is not cleared
        /// or checked against the new list.
        /// </summary>
        public SpecialisedObservableCollection<VesselEngineDetailResponse> GeneratorList
        {
            get { return _generatorList; }
            set
            {
                Set(() => GeneratorList, ref _generatorList, value);
            }
        }
        public string GeneratorName {
            get {
                return _generatorName;
            }
            set {
                Set(() => GeneratorName, ref _generatorName, value);
            }
        }
        /// <summary>
        /// Nothing beyond Set happens when the value is unchanged or null. For a new non-null
        /// generator, the path depends on _isFirstTimeSet.
        /// </summary>
        public VesselEngineDetailResponse SelectedGenerator
        {
            get { return _selectedGenerator; }
            set
            {
                // The field already holds the new generator and the property change has already
                // been raised by the time the dialog opens or CheckValidGenerator runs.
                if (Set(() => SelectedGenerator, ref _selectedGenerator, value)){
                    if (SelectedGenerator != null)
                    {
                        if (!_isFirstTimeSet)
                        {
                            // Every non-null change after the first goes through this
                            // confirmation, and the answer is passed to CanChange.
                            VMService.DialogService.Confirm("Some parameters will get affected .Do you want to change?", CanChange);
                        }
                        else
                        {
                            // The first non-null selection checks the generator through its
                            // VesselParticularId. Clearing the flag afterwards means every later
                            // selection gets the dialog instead.
                            var res=CheckValidGenerator(SelectedGenerator.VesselParticularId);
                            _isFirstTimeSet = false;
                        }
                    }
                   
                }
            }
        }

        /// <summary>
        /// The setter stores the list and raises a property change, nothing more.
        /// </summary>
        public List<VesselEngineDetailResponse> GeneratorDetailsList
        {
            get { return _generatorDetailsList; }
            set { Set(() => GeneratorDetailsList, ref _generatorDetailsList, value); }
        }

        /// <summary>
        /// This assignment has no side effects beyond the property change. It does not raise
        /// ValuesChanged or run CalculateSFOC.
        /// </summary>
        public VesselEngineDetailResponse SelectedGeneratorDetails
        {
            get { return _selectedGeneratorDetails; }
            set { 
                Set(() => SelectedGeneratorDetails, ref _selectedGeneratorDetails, value);
            }
        }

        /// <summary>
        /// This is replaced as a whole collection. Only the property change for the reference is
        /// raised, so changes inside the collection are not reported as ValuesChanged here.
        /// </summary>
        public SpecialisedObservableCollection<VesPerformanceTurboChargerViewModel> TurboChargerList
        {
            get { return _turboChargerList; }
            set { Set(() => TurboChargerList, ref _turboChargerList, value); }
        }

        /// <summary>
        /// This follows the same rule as TurboChargerList: only replacing the reference raises a
        /// notification.
        /// </summary>
        public SpecialisedObservableCollection<VesPerformanceAirCoolerViewModel> AirCoolerList
        {
            get { return _airCoolerList; }
            set { Set(() => AirCoolerList, ref _airCoolerList, value); }
        }

        /// <summary>
        /// This follows the same rule as the other component lists: swapping the collection raises
        /// only a property change.
        /// </summary>
        public SpecialisedObservableCollection<VesPerformanceCylinderViewModel> CylinderList
        {
            get { return _cylinderList; }
            set { Set(() => CylinderList, ref _cylinderList, value); }
        }

        /// <summary>
        /// The constructor fills this through the property, so bound views get a change
        /// notification on construction when the argument is true.
        /// </summary>
        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }

            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        /// <summary>
        /// This reading and the following gas and pilot readings follow the same pattern: the value
        /// is rounded by DecimalRoundUp, stored, and ValuesChanged is raised only when Set returns
        /// true.
        /// </summary>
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

        /// <summary>
        /// This is rounded like the other readings. A change raises ValuesChanged but does not run
        /// CalculateSFOC.
        /// </summary>
        public decimal? TotalRunningHours
        {
            get
            {
                return _totalRunningHours;
            }

            set
            {
                if (Set(() => TotalRunningHours, ref _totalRunningHours, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        /// <summary>
        /// The value is rounded before comparison, so a new entry that rounds to the stored value
        /// is ignored.
        /// </summary>
        public decimal? GasPressureInlet
        {
            get
            {
                return _gasPressureInlet;
            }

            set
            {
                if (Set(() => GasPressureInlet, ref _gasPressureInlet, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? GVUGasPressure
        {
            get
            {
                return _gVUGasPressure;
            }

            set
            {
                if (Set(() => GVUGasPressure, ref _gVUGasPressure, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? GlobalMFIDemand
        {
            get
            {
                return _globalMFIDemand;
            }

            set
            {
                if (Set(() => GlobalMFIDemand, ref _globalMFIDemand, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? MainGasPositionControl
        {
            get
            {
                return _mainGasPositionControl;
            }

            set
            {
                if (Set(() => MainGasPositionControl, ref _mainGasPositionControl, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        /// <summary>
        /// This follows the same rounding and change rule as the other pilot readings below.
        /// </summary>
        public decimal? PilotMGOPressure
        {
            get
            {
                return _pilotMGOPressure;
            }

            set
            {
                if (Set(() => PilotMGOPressure, ref _pilotMGOPressure, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? PilotMGOTemperature
        {
            get
            {
                return _pilotMGOTemperature;
            }

            set
            {
                if (Set(() => PilotMGOTemperature, ref _pilotMGOTemperature, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? PilotMGOPumpOutPressure
        {
            get
            {
                return _pilotMGOPumpOutPressure;
            }

            set
            {
                if (Set(() => PilotMGOPumpOutPressure, ref _pilotMGOPumpOutPressure, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        public decimal? PilotMGOPressureControl
        {
            get
            {
                return _pilotMGOPressureControl;
            }

            set
            {
                if (Set(() => PilotMGOPressureControl, ref _pilotMGOPressureControl, DecimalRoundUp(value)))
                    RaiseValuesChanged();
            }
        }

        /// <summary>
        /// This value, AverageMFIOffset and AveragePFIOffset are stored as given, like the other
        /// averages. They raise no ValuesChanged.
        /// </summary>
        public decimal? AverageFuelRack
        {
            get
            {
                return _averageFuelRack;
            }

            set
            {
                Set(() => AverageFuelRack, ref _averageFuelRack,value);
            }
        }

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
                Set(() => AveragePFIOffset, ref _averagePFIOffset,value);
            }
        }

        /// <summary>
        /// The arguments "DETAILS", true and true go to TabItemViewModel unchanged. The vessel id
        /// is kept only in _vesselId.
        /// </summary>
        public MainGeneratorMonthlyPerformanceDetailsTabViewModel(INavigationContext navigtionContext,string vesselId, bool isViewMode) : base(navigtionContext, "DETAILS", true, true)
        {
            // This is assigned through the property rather than the field, so the change
            // notification fires.
            IsViewMode = isViewMode;
            _vesselId = vesselId;
            // The dictionary starts empty for each instance, so no entries are shared between
            // tabs.
            _fuelGradeSupplyByFuelType = new Dictionary<string, List<Lookup>>();
            // This runs last, after the view mode, the vessel id and the dictionary are in place.
            CreateValidations();
        }
    }
}

/*
 * Holds the readings for one main-engine trial run and keeps them in step with the screen that
 * owns it. The constructor clamps the unit counts, builds the paired turbocharger and air cooler
 * entries, then builds every scalar reading and loads saved detail rows into them, matching on
 * parameter id and, for paired entries, on a 1-based index. Edits reach the owner through three
 * action fields, and these are still null while the constructor runs. Unchecking IsRunApplicable
 * clears every value, then the average action, a refresh message and the selection action follow
 * in that order. Validate, IsValid and ResetValidationWithNotify dereference the readings
 * directly, so they must not run after Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Messaging;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    /// <summary>
    /// One run of a main-engine performance trial. Each reading is a TrialParameterViewModel keyed
    /// by its EngineDetailsParameter id. Turbochargers and air coolers are kept as flat
    /// collections, one group of entries per unit. The owner supplies the three public actions to
    /// hear about value changes, average recalculation and run selection.
    /// </summary>
    public class MainEngineDetailsRunViewModel : BaseViewModel
    {
        #region Variables
        /// <summary>
        /// Invoked when an ME power value changes and when the run applicability flip is processed.
        /// It is null-checked before each call, so leaving it unset is allowed.
        /// </summary>
        public Action CalculateAverageAction;
        /// <summary>
        /// Invoked whenever any single reading reports a value change, so the owner can requery its
        /// commands. It is null-checked before each call.
        /// </summary>
        public Action RaiseCommandChanged;
        /// <summary>
        /// Receives this run after its applicability changes. It is called last in OnRunChanged,
        /// after the values are reset and the average action has run.
        /// </summary>
        public Action<MainEngineDetailsRunViewModel> IsRunSelectionChangedAction;

        /// <summary>
        /// Upper bound given to EngineRPM as MaxValue. It is captured in the constructor before
        /// SetupRunDetail builds EngineRPM.
        /// </summary>
        private decimal _mcrRPMValue;
        private string _runIdentifier;
        private int _runIndex;
        /// <summary>
        /// Starts false, so a new run counts as not applicable. The first assignment of true is a
        /// real change and runs OnRunChanged without a reset. Assigning false to a fresh run is no
        /// change at all, so nothing is cleared and no action fires.
        /// </summary>
        private bool _isRunApplicable;
        /// <summary>
        /// Built in SetupRunDetail as the only reading with a MaxValue, copied from _mcrRPMValue.
        /// For example, an MCR RPM of 105 passed to the constructor gives EngineRPM a MaxValue of
        /// 105. How that bound is applied is decided inside TrialParameterViewModel, not here.
        /// </summary>
        private TrialParameterViewModel<decimal> _engineRPM;
        private TrialParameterViewModel<decimal> _mip;
        private TrialParameterViewModel<decimal> _mep;
        private TrialParameterViewModel<decimal> _maximumPressure;
        private TrialParameterViewModel<decimal> _compressionPressure;
        private TrialParameterViewModel<decimal> _fuelRack;
        private TrialParameterViewModel<decimal> _vit;
        private TrialParameterViewModel<decimal> _scavAirPressure;
        private TrialParameterViewModel<decimal> _exhaustGasTempReceiver;
        private TrialParameterViewModel<decimal> _exhaustGasTempBeforeTurbines;
        private TrialParameterViewModel<decimal> _exhaustGasTempAfterTurbines;
        private TrialParameterViewModel<decimal> _totalAirExcessRatio;
        private TrialParameterViewModel<decimal> _specificFuelOilConsumptionbhp;
        private TrialParameterViewModel<decimal> _specificFuelOilConsumptionKWH;
        private TrialParameterViewModel<decimal> _specificCylinderOilConsumption;
        private TrialParameterViewModel<decimal> _specificCylinderOilConsumptionKWH;
        private TrialParameterViewModel<decimal> _jacketWaterIn;
        private TrialParameterViewModel<decimal> _jacketWaterOut;
        private TrialParameterViewModel<decimal> _scavengeAirTemp;
        /// <summary>
        /// Backs MEPowerKW, one of the two readings wired to both CalculateAverage and
        /// RaiseCommandChanges. A change reported by it reaches the owner's average action first
        /// and the command requery second.
        /// </summary>
        private TrialParameterViewModel<decimal> _mEPowerKW;
        /// <summary>
        /// Backs AverageMEPowerKW. This class never computes a number for it: it is only loaded
        /// from a saved row, validated, cleared by ResetRun and released by Cleanup.
        /// </summary>
        private TrialParameterViewModel<decimal> _averageMEPowerKW;
        private TrialParameterViewModel<decimal> _mEPowerbhp;
        private TrialParameterViewModel<decimal> _averageMEPowerbhp;
        private TrialParameterViewModel<decimal> _airCoolerPressureDrop;
        private TrialParameterViewModel<decimal> _exhaustGasTemp;
        private TrialParameterViewModel<decimal> _fuelPumpIndex;
        private TrialParameterViewModel<decimal> _lubeOilPressure;
        private TrialParameterViewModel<decimal> _lOInletTemp;
        private TrialParameterViewModel<decimal> _lOOutletTemp;
        private TrialParameterViewModel<decimal> _hPSSwashPlatePosition1;
        private TrialParameterViewModel<decimal> _hPSSwashPlatePosition2;
        private TrialParameterViewModel<decimal> _hPSSwashPlatePosition3;
        private TrialParameterViewModel<decimal> _hPSSwashPlatePosition4;
        private TrialParameterViewModel<decimal> _hPSSwashPlatePosition5;
        private TrialParameterViewModel<decimal> _hydraulicSystemPressure;
        private TrialParameterViewModel<decimal> _gasSupplySetPoint;
        /// <summary>
        /// Backs the GasSupplySVTLFSS property; both its getter and its setter go through this
        /// field, so the field and property names differ but refer to one reading.
        /// </summary>
        private TrialParameterViewModel<decimal> _gasSupplySVTLFSSmyVar;
        private TrialParameterViewModel<decimal> _gasReturnRVT;
        private TrialParameterViewModel<decimal> _gasSupplySVTEngine;
        private TrialParameterViewModel<decimal> _gasSupplyDifferentialSCVT;
        private TrialParameterViewModel<decimal> _fuelIndexDiesel;
        private TrialParameterViewModel<decimal> _fuelIndexGas;
        private TrialParameterViewModel<decimal> _mFIOffset;
        private TrialParameterViewModel<decimal> _pFIOffset;
        /// <summary>
        /// Flat list of turbocharger entries, two per unit, RPM first and blower inlet temperature
        /// second. Counting positions from 0, unit n sits at positions 2n-2 and 2n-1, so the first
        /// unit fills 0 and 1 and the third fills 4 and 5.
        /// </summary>
        private SpecialisedObservableCollection<TrialParameterViewModel<decimal>> _turboCharger;
        /// <summary>
        /// Air temperature entries for each cooler, inlet first and outlet second. Cooler n's inlet
        /// is at position 2n-2 and its outlet at 2n-1, the same layout as the turbocharger list.
        /// </summary>
        private SpecialisedObservableCollection<TrialParameterViewModel<decimal>> _airCooler;
        /// <summary>
        /// Despite its name, this holds the cooling water temperatures, inlet then outlet per
        /// cooler, laid out exactly like AirCooler so the same position formula applies to both
        /// lists.
        /// </summary>
        private SpecialisedObservableCollection<TrialParameterViewModel<decimal>> _airCoolerOut;
        /// <summary>
        /// Either the caller's own list, when a non-empty one is passed in, or the empty list made
        /// in the constructor. ResetRun edits the items in place, so when the list is the caller's,
        /// the caller sees those cleared cylinder fields as well.
        /// </summary>
        private List<VesPerformanceTrialCylinderViewModel> _cylinderList;
        /// <summary>
        /// Copied from the constructor argument before any reading is built; changing it later
        /// raises a property change but does not rebuild or reload anything.
        /// </summary>
        private bool _isViewMode; 
        #endregion

        #region Public Properties
        /// <summary>
        /// Like every property in this class, the setter goes through Set, which raises a change
        /// notification only when the new value differs from the stored one.
        /// </summary>
        public string RunIdentifier
        {
            get { return _runIdentifier; }
            set { Set(() => RunIdentifier, ref _runIdentifier, value); }
        }
        public int RunIndex
        {
            get { return _runIndex; }
            set { Set(() => RunIndex, ref _runIndex, value); }
        }

        /// <summary>
        /// Only a real change runs OnRunChanged, because MVVM Light's Set returns false when the
        /// new value equals the old one. Setting the same value twice clears nothing and notifies
        /// nobody.
        /// </summary>
        public bool IsRunApplicable
        {
            get
            {
                return _isRunApplicable;
            }
            set
            {
                // Set stores the new value and raises the notification before returning true, so
                // by the time OnRunChanged runs, IsRunApplicable already reads the new value.
                // OnRunChanged relies on that when it checks whether to reset.
                if (Set(() => IsRunApplicable, ref _isRunApplicable, value))
                {
                    OnRunChanged();
                }
            }
        }
        /// <summary>
        /// Assigning a different reading object through this setter only swaps the reference. The
        /// handlers, the MaxValue and the loaded value are set up only in SetupRunDetail, so a
        /// replacement reading would not report changes to the owner or carry the MCR bound.
        /// </summary>
        public TrialParameterViewModel<decimal> EngineRPM
        {
            get
            {
                return _engineRPM;
            }
            set
            {
                Set(() => EngineRPM, ref _engineRPM, value);
            }
        }
        public TrialParameterViewModel<decimal> MIP
        {
            get
            {
                return _mip;
            }
            set
            {
                Set(() => MIP, ref _mip, value);
            }
        }
        public TrialParameterViewModel<decimal> MEP
        {
            get
            {
                return _mep;
            }
            set
            {
                Set(() => MEP, ref _mep, value);
            }
        }
        /// <summary>
        /// This run-level reading is separate from each cylinder's MaxPressure field. ResetRun
        /// clears both, the reading here and the field on every item of CylinderList.
        /// </summary>
        public TrialParameterViewModel<decimal> MaximumPressure
        {
            get
            {
                return _maximumPressure;
            }
            set
            {
                Set(() => MaximumPressure, ref _maximumPressure, value);
            }
        }
        /// <summary>
        /// Separate from each cylinder's CompPressure field, which ResetRun also clears; the two
        /// are never copied into one another by this class.
        /// </summary>
        public TrialParameterViewModel<decimal> CompressionPressure
        {
            get
            {
                return _compressionPressure;
            }
            set
            {
                Set(() => CompressionPressure, ref _compressionPressure, value);
            }
        }
        /// <summary>
        /// Built with the FuelRackAvg id rather than an id named after the property, so a saved row
        /// only loads here when its TalIdEngineParameter equals that FuelRackAvg id.
        /// </summary>
        public TrialParameterViewModel<decimal> FuelRack
        {
            get
            {
                return _fuelRack;
            }
            set
            {
                Set(() => FuelRack, ref _fuelRack, value);
            }
        }
        /// <summary>
        /// Distinct from the VITIndex field on each cylinder; ResetRun clears this reading and
        /// every cylinder's VITIndex in the same pass.
        /// </summary>
        public TrialParameterViewModel<decimal> VIT
        {
            get
            {
                return _vit;
            }
            set
            {
                Set(() => VIT, ref _vit, value);
            }
        }
        public TrialParameterViewModel<decimal> ScavAirPressure
        {
            get
            {
                return _scavAirPressure;
            }
            set
            {
                Set(() => ScavAirPressure, ref _scavAirPressure, value);
            }
        }
        public TrialParameterViewModel<decimal> ExhaustGasTempReceiver
        {
            get
            {
                return _exhaustGasTempReceiver;
            }
            set
            {
                Set(() => ExhaustGasTempReceiver, ref _exhaustGasTempReceiver, value);
            }
        }
        public TrialParameterViewModel<decimal> ExhaustGasTempBeforeTurbines
        {
            get
            {
                return _exhaustGasTempBeforeTurbines;
            }
            set
            {
                Set(() => ExhaustGasTempBeforeTurbines, ref _exhaustGasTempBeforeTurbines, value);
            }
        }
        public TrialParameterViewModel<decimal> ExhaustGasTempAfterTurbines
        {
            get
            {
                return _exhaustGasTempAfterTurbines;
            }
            set
            {
                Set(() => ExhaustGasTempAfterTurbines, ref _exhaustGasTempAfterTurbines, value);
            }
        }
        public TrialParameterViewModel<decimal> TotalAirExcessRatio
        {
            get
            {
                return _totalAirExcessRatio;
            }
            set
            {
                Set(() => TotalAirExcessRatio, ref _totalAirExcessRatio, value);
            }
        }

        /// <summary>
        /// The bhp and KWH consumption readings are independent. Nothing in this class converts one
        /// into the other, so each must be entered or loaded on its own.
        /// </summary>
        public TrialParameterViewModel<decimal> SpecificFuelOilConsumptionbhp
        {
            get
            {
                return _specificFuelOilConsumptionbhp;
            }
            set
            {
                Set(() => SpecificFuelOilConsumptionbhp, ref _specificFuelOilConsumptionbhp, value);
            }
        }
        public TrialParameterViewModel<decimal> SpecificFuelOilConsumptionKWH
        {
            get
            {
                return _specificFuelOilConsumptionKWH;
            }
            set
            {
                Set(() => SpecificFuelOilConsumptionKWH, ref _specificFuelOilConsumptionKWH, value);
            }
        }
        public TrialParameterViewModel<decimal> SpecificCylinderOilConsumption
        {
            get
            {
                return _specificCylinderOilConsumption;
            }
            set
            {
                Set(() => SpecificCylinderOilConsumption, ref _specificCylinderOilConsumption, value);
            }
        }
        public TrialParameterViewModel<decimal> SpecificCylinderOilConsumptionKWH
        {
            get
            {
                return _specificCylinderOilConsumptionKWH;
            }
            set
            {
                Set(() => SpecificCylinderOilConsumptionKWH, ref _specificCylinderOilConsumptionKWH, value);
            }
        }
        public TrialParameterViewModel<decimal> JacketWaterIn
        {
            get
            {
                return _jacketWaterIn;
            }
            set
            {
                Set(() => JacketWaterIn, ref _jacketWaterIn, value);
            }
        }
        public TrialParameterViewModel<decimal> JacketWaterOut
        {
            get
            {
                return _jacketWaterOut;
            }
            set
            {
                Set(() => JacketWaterOut, ref _jacketWaterOut, value);
            }
        }
        public TrialParameterViewModel<decimal> ScavengeAirTemp
        {
            get
            {
                return _scavengeAirTemp;
            }
            set
            {
                Set(() => ScavengeAirTemp, ref _scavengeAirTemp, value);
            }
        }
        /// <summary>
        /// MEPowerKW and MEPowerbhp are independent readings and each carries its own
        /// CalculateAverage handler. A change reported by either one runs the owner's average
        /// action, so editing both runs it twice.
        /// </summary>
        public TrialParameterViewModel<decimal> MEPowerKW
        {
            get
            {
                return _mEPowerKW;
            }
            set
            {
                Set(() => MEPowerKW, ref _mEPowerKW, value);
            }
        }
        /// <summary>
        /// Wired only to RaiseCommandChanges, so a change here requeries the owner's commands but
        /// does not run the average action again.
        /// </summary>
        public TrialParameterViewModel<decimal> AverageMEPowerKW
        {
            get
            {
                return _averageMEPowerKW;
            }
            set
            {
                Set(() => AverageMEPowerKW, ref _averageMEPowerKW, value);
            }
        }
        /// <summary>
        /// Same wiring as MEPowerKW: average action first, then the command requery, in the order
        /// the handlers were added.
        /// </summary>
        public TrialParameterViewModel<decimal> MEPowerbhp
        {
            get
            {
                return _mEPowerbhp;
            }
            set
            {
                Set(() => MEPowerbhp, ref _mEPowerbhp, value);
            }
        }
        /// <summary>
        /// Like AverageMEPowerKW, loaded from saved data or cleared, never computed in this class,
        /// and wired only to the command requery.
        /// </summary>
        public TrialParameterViewModel<decimal> AverageMEPowerbhp
        {
            get
            {
                return _averageMEPowerbhp;
            }
            set
            {
                Set(() => AverageMEPowerbhp, ref _averageMEPowerbhp, value);
            }
        }
        /// <summary>
        /// A single run-level reading, separate from the per-cooler temperatures in AirCooler and
        /// AirCoolerOut, which are built in SetAirCoolers with their own ids.
        /// </summary>
        public TrialParameterViewModel<decimal> AirCoolerPressureDrop
        {
            get
            {
                return _airCoolerPressureDrop;
            }
            set
            {
                Set(() => AirCoolerPressureDrop, ref _airCoolerPressureDrop, value);
            }
        }
        /// <summary>
        /// Built with the ExhaustGasTemperature id, so saved rows must carry that id to load here;
        /// it is also distinct from each cylinder's ExhaustGasTemperature field.
        /// </summary>
        public TrialParameterViewModel<decimal> ExhaustGasTemp
        {
            get
            {
                return _exhaustGasTemp;
            }
            set
            {
                Set(() => ExhaustGasTemp, ref _exhaustGasTemp, value);
            }
        }
        public TrialParameterViewModel<decimal> FuelPumpIndex
        {
            get
            {
                return _fuelPumpIndex;
            }
            set
            {
                Set(() => FuelPumpIndex, ref _fuelPumpIndex, value);
            }
        }
        public TrialParameterViewModel<decimal> LubeOilPressure
        {
            get
            {
                return _lubeOilPressure;
            }
            set
            {
                Set(() => LubeOilPressure, ref _lubeOilPressure, value);
            }
        }
        public TrialParameterViewModel<decimal> LOInletTemp
        {
            get
            {
                return _lOInletTemp;
            }
            set
            {
                Set(() => LOInletTemp, ref _lOInletTemp, value);
            }
        }
        public TrialParameterViewModel<decimal> LOOutletTemp
        {
            get
            {
                return _lOOutletTemp;
            }
            set
            {
                Set(() => LOOutletTemp, ref _lOOutletTemp, value);
            }
        }
        /// <summary>
        /// The five swash plate positions are fixed readings, not a collection sized by a count, so
        /// all five exist, are validated and are cleared whatever engine the run belongs to.
        /// </summary>
        public TrialParameterViewModel<decimal> HPSSwashPlatePosition1
        {
            get
            {
                return _hPSSwashPlatePosition1;
            }
            set
            {
                Set(() => HPSSwashPlatePosition1, ref _hPSSwashPlatePosition1, value);
            }
        }
        public TrialParameterViewModel<decimal> HPSSwashPlatePosition2
        {
            get
            {
                return _hPSSwashPlatePosition2;
            }
            set
            {
                Set(() => HPSSwashPlatePosition2, ref _hPSSwashPlatePosition2, value);
            }
        }
        public TrialParameterViewModel<decimal> HPSSwashPlatePosition3
        {
            get
            {
                return _hPSSwashPlatePosition3;
            }
            set
            {
                Set(() => HPSSwashPlatePosition3, ref _hPSSwashPlatePosition3, value);
            }
        }
        public TrialParameterViewModel<decimal> HPSSwashPlatePosition4
        {
            get
            {
                return _hPSSwashPlatePosition4;
            }
            set
            {
                Set(() => HPSSwashPlatePosition4, ref _hPSSwashPlatePosition4, value);
            }
        }
        public TrialParameterViewModel<decimal> HPSSwashPlatePosition5
        {
            get
            {
                return _hPSSwashPlatePosition5;
            }
            set
            {
                Set(() => HPSSwashPlatePosition5, ref _hPSSwashPlatePosition5, value);
            }
        }
        public TrialParameterViewModel<decimal> HydraulicSystemPressure
        {
            get
            {
                return _hydraulicSystemPressure;
            }
            set
            {
                Set(() => HydraulicSystemPressure, ref _hydraulicSystemPressure, value);
            }
        }
        public TrialParameterViewModel<decimal> GasSupplySetPoint
        {
            get
            {
                return _gasSupplySetPoint;
            }
            set
            {
                Set(() => GasSupplySetPoint, ref _gasSupplySetPoint, value);
            }
        }
        /// <summary>
        /// Reads and writes through _gasSupplySVTLFSSmyVar, and Set is given GasSupplySVTLFSS as
        /// the property name, so the change notification uses the property name.
        /// </summary>
        public TrialParameterViewModel<decimal> GasSupplySVTLFSS
        {
            get
            {
                return _gasSupplySVTLFSSmyVar;
            }
            set
            {
                Set(() => GasSupplySVTLFSS, ref _gasSupplySVTLFSSmyVar, value);
            }
        }
        public TrialParameterViewModel<decimal> GasReturnRVT
        {
            get
            {
                return _gasReturnRVT;
            }
            set
            {
                Set(() => GasReturnRVT, ref _gasReturnRVT, value);
            }
        }
        public TrialParameterViewModel<decimal> GasSupplySVTEngine
        {
            get
            {
                return _gasSupplySVTEngine;
            }
            set
            {
                Set(() => GasSupplySVTEngine, ref _gasSupplySVTEngine, value);
            }
        }
        public TrialParameterViewModel<decimal> GasSupplyDifferentialSCVT
        {
            get
            {
                return _gasSupplyDifferentialSCVT;
            }
            set
            {
                Set(() => GasSupplyDifferentialSCVT, ref _gasSupplyDifferentialSCVT, value);
            }
        }
        /// <summary>
        /// The diesel and gas fuel indexes are separate readings, each built, loaded, validated and
        /// cleared exactly like the other scalar readings.
        /// </summary>
        public TrialParameterViewModel<decimal> FuelIndexDiesel
        {
            get
            {
                return _fuelIndexDiesel;
            }
            set
            {
                Set(() => FuelIndexDiesel, ref _fuelIndexDiesel, value);
            }
        }
        public TrialParameterViewModel<decimal> FuelIndexGas
        {
            get
            {
                return _fuelIndexGas;
            }
            set
            {
                Set(() => FuelIndexGas, ref _fuelIndexGas, value);
            }
        }
        /// <summary>
        /// The run-level MFIOffset and PFIOffset readings are distinct from the per-cylinder
        /// MFIOffset and PFIOffset fields, which ResetRun clears on each cylinder item.
        /// </summary>
        public TrialParameterViewModel<decimal> MFIOffset
        {
            get
            {
                return _mFIOffset;
            }
            set
            {
                Set(() => MFIOffset, ref _mFIOffset, value);
            }
        }
        public TrialParameterViewModel<decimal> PFIOffset
        {
            get
            {
                return _pFIOffset;
            }
            set
            {
                Set(() => PFIOffset, ref _pFIOffset, value);
            }
        }
        /// <summary>
        /// Assigned once, by SetTurboChargers, with a collection of 2 × NumberOfTurboChargers
        /// entries. The setter swaps the whole collection and raises one change, so a bound view
        /// rebinds to the new list instead of receiving item adds.
        /// </summary>
        public SpecialisedObservableCollection<TrialParameterViewModel<decimal>> TurboCharger
        {
            get
            {
                return _turboCharger;
            }
            set
            {
                Set(() => TurboCharger, ref _turboCharger, value);
            }
        }
        /// <summary>
        /// Assigned once, by SetAirCoolers, with two entries per cooler; with the clamped count it
        /// holds at least two entries.
        /// </summary>
        public SpecialisedObservableCollection<TrialParameterViewModel<decimal>> AirCooler
        {
            get
            {
                return _airCooler;
            }
            set
            {
                Set(() => AirCooler, ref _airCooler, value);
            }
        }
        /// <summary>
        /// Built in the same SetAirCoolers pass as AirCooler and always the same length, so
        /// position i in one list belongs to the same cooler as position i in the other.
        /// </summary>
        public SpecialisedObservableCollection<TrialParameterViewModel<decimal>> AirCoolerOut
        {
            get
            {
                return _airCoolerOut;
            }
            set
            {
                Set(() => AirCoolerOut, ref _airCoolerOut, value);
            }
        }
        /// <summary>
        /// The setter only swaps the reference. A List does not report item changes, so a view
        /// learns of new cylinder data only when a different list is assigned.
        /// </summary>
        public List<VesPerformanceTrialCylinderViewModel> CylinderList
        {
            get { return _cylinderList; }
            set { Set(() => CylinderList, ref _cylinderList, value); }
        }

        /// <summary>
        /// Stored first in the constructor, through this property, so its change notification fires
        /// before any listener can be attached.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor clamps this to at least 1, so one turbocharger group always exists. For
        /// example, a value of 0 or -3 still builds one RPM entry and one blower inlet entry.
        /// </summary>
        public int NumberOfTurboChargers;
        /// <summary>
        /// The constructor clamps this to at least 1 in the same way, so each air cooler collection
        /// always holds at least one pair.
        /// </summary>
        public int NumberOfAirCoolers;
        /// <summary>
        /// The order matters here. The view mode, the MCR RPM and the unit counts are stored before
        /// the Set* helpers run, because those helpers read them. The turbocharger and air cooler
        /// collections are built before SetupRunDetail, so Validate, IsValid and ResetRun never see
        /// them null. engineDetails may be null or empty, in which case every reading starts
        /// without a value.
        /// </summary>
        public MainEngineDetailsRunViewModel(INavigationContext context, List<VesselPerformanceTrialEngineParameterDetail> engineDetails, List<VesPerformanceTrialCylinderViewModel> cylinderList, int numberOfTurboChargers, int numberOfAirCoolers, decimal mcrRPM, bool isViewMode) : base(context)
        {
            IsViewMode = isViewMode;
            // Kept in a field rather than applied to a reading now, because EngineRPM does not
            // exist until SetupRunDetail builds it a few steps later.
            _mcrRPMValue = mcrRPM;
            // This starts as an empty list, so CylinderList is never null after construction. It
            // is replaced only by a non-empty list that the caller passes in, and that list is
            // shared, not copied.
            CylinderList = new List<VesPerformanceTrialCylinderViewModel>();
            // A value of zero or less falls back to 1, so the loop in SetTurboChargers always runs
            // at least once.
            NumberOfTurboChargers = numberOfTurboChargers > 0 ? numberOfTurboChargers : 1;
            // Same fallback as for turbochargers. A count of 0 gives one cooler, which means two
            // entries in AirCooler and two in AirCoolerOut, four in all.
            NumberOfAirCoolers = numberOfAirCoolers > 0 ? numberOfAirCoolers : 1;
            // A null or empty list leaves the fresh empty list in place, so ResetRun's cylinder
            // step finds nothing to clear and Cleanup only drops the reference.
            if (cylinderList != null && cylinderList.Any())
            {
                CylinderList = cylinderList;
            }
            // This must run before SetupRunDetail, because SetupRunDetail ends by marking values
            // dirty and the owner may validate right after construction.
            SetTurboChargers(engineDetails);
            // The order between turbochargers and air coolers does not matter, because each helper
            // reads only its own ids from the detail list and writes only its own collection.
            SetAirCoolers(engineDetails);
            // Until this returns, EngineRPM and every other scalar reading is null. Any owner code
            // that reads them must wait until the constructor has finished.
            SetupRunDetail(engineDetails);
        }
        #endregion

        #region Public Method        
        /// <summary>
        /// Method to validate controls
        /// </summary>
        public override bool Validate()
        {
            // Each result is combined as Validate() && details with the call on the left. && stops
            // only when its left side is false, so every parameter's Validate always runs and each
            // one can show its own error, even after an earlier one has failed. If the operands
            // were swapped, validation would stop at the first invalid reading.
            var details = true;
            details = EngineRPM.Validate() && details;
            details = FuelRack.Validate() && details;
            details = MIP.Validate() && details;
            details = MEP.Validate() && details;
            details = MaximumPressure.Validate() && details;
            details = CompressionPressure.Validate() && details;
            details = FuelRack.Validate() && details;
            details = VIT.Validate() && details;
            details = ScavAirPressure.Validate() && details;
            details = ExhaustGasTempReceiver.Validate() && details;
            details = ExhaustGasTempAfterTurbines.Validate() && details;
            details = ExhaustGasTempBeforeTurbines.Validate() && details;
            details = TotalAirExcessRatio.Validate() && details;
            details = SpecificFuelOilConsumptionbhp.Validate() && details;
            details = SpecificFuelOilConsumptionKWH.Validate() && details;
            details = SpecificCylinderOilConsumption.Validate() && details;
            details = SpecificCylinderOilConsumptionKWH.Validate() && details;
            details = JacketWaterIn.Validate() && details;
            details = JacketWaterOut.Validate() && details;
            details = ScavengeAirTemp.Validate() && details;
            details = MEPowerKW.Validate() && details;
            details = AverageMEPowerKW.Validate() && details;
            details = MEPowerbhp.Validate() && details;
            details = AverageMEPowerbhp.Validate() && details;
            details = AirCoolerPressureDrop.Validate() && details;
            details = ExhaustGasTemp.Validate() && details;
            details = FuelPumpIndex.Validate() && details;
            details = LubeOilPressure.Validate() && details;
            details = LOInletTemp.Validate() && details;
            details = LOOutletTemp.Validate() && details;
            details = HPSSwashPlatePosition1.Validate() && details;
            details = HPSSwashPlatePosition2.Validate() && details;
            details = HPSSwashPlatePosition3.Validate() && details;
            details = HPSSwashPlatePosition4.Validate() && details;
            details = HPSSwashPlatePosition5.Validate() && details;
            details = HydraulicSystemPressure.Validate() && details;
            details = GasSupplySetPoint.Validate() && details;
            details = GasSupplySVTLFSS.Validate() && details;
            details = GasReturnRVT.Validate() && details;
            details = GasSupplySVTEngine.Validate() && details;
            details = GasSupplyDifferentialSCVT.Validate() && details;
            details = FuelIndexDiesel.Validate() && details;
            details = FuelIndexGas.Validate() && details;
            details = MFIOffset.Validate() && details;
            details = PFIOffset.Validate() && details;
            // These collections are never null after construction, because the clamped counts
            // guarantee at least one group. A null here would only come after Cleanup.
            foreach (TrialParameterViewModel<decimal> parameter in this.TurboCharger)
            {
                // Each entry is checked by its own rules; this loop adds no cross-check between a
                // unit's RPM entry and its inlet temperature entry.
                details = parameter.Validate() && details;
            }
            foreach (TrialParameterViewModel<decimal> parameter in this.AirCooler)
            {
                details = parameter.Validate() && details;
            }
            foreach (TrialParameterViewModel<decimal> parameter in this.AirCoolerOut)
            {
                details = parameter.Validate() && details;
            }
            // False when any scalar reading or collection entry failed. For example, if only the
            // second cooler's outlet air temperature fails, the AirCooler loop turns details false
            // and it stays false through the AirCoolerOut loop, while every later entry is still
            // validated.
            return details;
        }

        /// <summary>
        /// /Method to check if validation Occur
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // This uses the same combining pattern as Validate. It reads cached state only,
                // and it is true only when every reading and every turbocharger and air cooler
                // entry is valid.
                var details = true;
                details = EngineRPM.IsValid && details;
                details = FuelRack.IsValid && details;
                details = MIP.IsValid && details;
                details = MEP.IsValid && details;
                details = MaximumPressure.IsValid && details;
                details = CompressionPressure.IsValid && details;
                details = FuelRack.IsValid && details;
                details = VIT.IsValid && details;
                details = ScavAirPressure.IsValid && details;
                details = ExhaustGasTempReceiver.IsValid && details;
                details = ExhaustGasTempAfterTurbines.IsValid && details;
                details = ExhaustGasTempBeforeTurbines.IsValid && details;
                details = TotalAirExcessRatio.IsValid && details;
                details = SpecificFuelOilConsumptionbhp.IsValid && details;
                details = SpecificFuelOilConsumptionKWH.IsValid && details;
                details = SpecificCylinderOilConsumption.IsValid && details;
                details = SpecificCylinderOilConsumptionKWH.IsValid && details;
                details = JacketWaterIn.IsValid && details;
                details = JacketWaterOut.IsValid && details;
                details = ScavengeAirTemp.IsValid && details;
                details = MEPowerKW.IsValid && details;
                details = AverageMEPowerKW.IsValid && details;
                details = MEPowerbhp.IsValid && details;
                details = AverageMEPowerbhp.IsValid && details;
                details = AirCoolerPressureDrop.IsValid && details;
                details = ExhaustGasTemp.IsValid && details;
                details = FuelPumpIndex.IsValid && details;
                details = LubeOilPressure.IsValid && details;
                details = LOInletTemp.IsValid && details;
                details = LOOutletTemp.IsValid && details;
                details = HPSSwashPlatePosition1.IsValid && details;
                details = HPSSwashPlatePosition2.IsValid && details;
                details = HPSSwashPlatePosition3.IsValid && details;
                details = HPSSwashPlatePosition4.IsValid && details;
                details = HPSSwashPlatePosition5.IsValid && details;
                details = HydraulicSystemPressure.IsValid && details;
                details = GasSupplySetPoint.IsValid && details;
                details = GasSupplySVTLFSS.IsValid && details;
                details = GasReturnRVT.IsValid && details;
                details = GasSupplySVTEngine.IsValid && details;
                details = GasSupplyDifferentialSCVT.IsValid && details;
                details = FuelIndexDiesel.IsValid && details;
                details = FuelIndexGas.IsValid && details;
                details = MFIOffset.IsValid && details;
                details = PFIOffset.IsValid && details;
                // As in Validate, an empty collection would leave details unchanged. With the
                // clamped counts each collection holds at least two entries, so every loop runs.
                foreach (TrialParameterViewModel<decimal> parameter in this.TurboCharger)
                {
                    details = parameter.IsValid && details;
                }
                foreach (TrialParameterViewModel<decimal> parameter in this.AirCooler)
                {
                    details = parameter.IsValid && details;
                }
                foreach (TrialParameterViewModel<decimal> parameter in this.AirCoolerOut)
                {
                    details = parameter.IsValid && details;
                }
                return details;
            }
        }
        /// <summary>
        /// This resets validation for the listed readings and for every turbocharger and air cooler
        /// entry. Readings not listed keep their current validation state.
        /// </summary>
        public void ResetValidationWithNotify()
        {
            // Every call here dereferences a reading or collection directly, so this method throws
            // a NullReferenceException if it runs after Cleanup has set them to null.
            EngineRPM.ResetValidationWithNotify();
            FuelRack.ResetValidationWithNotify();
            MaximumPressure.ResetValidationWithNotify();
            CompressionPressure.ResetValidationWithNotify();
            ScavAirPressure.ResetValidationWithNotify();
            ExhaustGasTempAfterTurbines.ResetValidationWithNotify();
            ExhaustGasTempBeforeTurbines.ResetValidationWithNotify();
            SpecificFuelOilConsumptionKWH.ResetValidationWithNotify();
            // All turbocharger and air cooler entries are reset, however many units were
            // configured, unlike the scalar readings, where only the eight listed above are reset.
            foreach (TrialParameterViewModel<decimal> parameter in this.TurboCharger)
            {
                parameter.ResetValidationWithNotify();
            }
            foreach (TrialParameterViewModel<decimal> parameter in this.AirCooler)
            {
                parameter.ResetValidationWithNotify();
            }
            foreach (TrialParameterViewModel<decimal> parameter in this.AirCoolerOut)
            {
                parameter.ResetValidationWithNotify();
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Method to initialize all properties
        /// </summary>
        /// <param name="engineDetails"></param>
        private void SetupRunDetail(List<VesselPerformanceTrialEngineParameterDetail> engineDetails)
        {
            // EngineRPM is the only reading given a MaxValue, which comes from the MCR RPM passed
            // to the constructor. Each reading reports value changes through RaiseCommandChanges,
            // so the owner requeries commands after any edit.
            EngineRPM = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.EngineRPM), MaxValue = _mcrRPMValue, OnParameterValueChangedAction = RaiseCommandChanges };
            // The remaining scalar readings follow one pattern: an id from EnumsHelper.GetKeyValue
            // for the matching EngineDetailsParameter member, no bounds, and RaiseCommandChanges
            // as the only change handler.
            MIP = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.MIP), OnParameterValueChangedAction = RaiseCommandChanges };
            MEP = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.MEP), OnParameterValueChangedAction = RaiseCommandChanges };
            MaximumPressure = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.MaximumPressure), OnParameterValueChangedAction = RaiseCommandChanges };
            CompressionPressure = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.CompressionPressure), OnParameterValueChangedAction = RaiseCommandChanges };
            // FuelRack takes the FuelRackAvg id; the matching loop below compares against this id,
            // so that is the id a saved row needs to land in FuelRack.
            FuelRack = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.FuelRackAvg), OnParameterValueChangedAction = RaiseCommandChanges };
            VIT = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.VIT), OnParameterValueChangedAction = RaiseCommandChanges };
            ScavAirPressure = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.ScavAirPressure), OnParameterValueChangedAction = RaiseCommandChanges };
            ExhaustGasTempReceiver = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempReceiver), OnParameterValueChangedAction = RaiseCommandChanges };
            ExhaustGasTempBeforeTurbines = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempBeforeTurbines), OnParameterValueChangedAction = RaiseCommandChanges };
            ExhaustGasTempAfterTurbines = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempAfterTurbines), OnParameterValueChangedAction = RaiseCommandChanges };
            TotalAirExcessRatio = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.TotalAirExcessRatio), OnParameterValueChangedAction = RaiseCommandChanges };
            SpecificFuelOilConsumptionbhp = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.SpecificFuelOilConsumptionbhp), OnParameterValueChangedAction = RaiseCommandChanges };
            SpecificFuelOilConsumptionKWH = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.SpecificFuelOilConsumptionKWH), OnParameterValueChangedAction = RaiseCommandChanges };
            SpecificCylinderOilConsumption = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.SpecificCylinderOilConsumption), OnParameterValueChangedAction = RaiseCommandChanges };
            SpecificCylinderOilConsumptionKWH = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.SpecificCylinderOilConsumptionKWH), OnParameterValueChangedAction = RaiseCommandChanges };
            JacketWaterIn = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.JacketWaterIn), OnParameterValueChangedAction = RaiseCommandChanges };
            JacketWaterOut = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.JacketWaterOut), OnParameterValueChangedAction = RaiseCommandChanges };
            ScavengeAirTemp = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.ScavengeAirTemp), OnParameterValueChangedAction = RaiseCommandChanges };
            // The two ME power readings take two handlers, so they are wired with += rather than
            // an initializer. Delegates added with += run in the order they were added, so the
            // average is recalculated before commands are requeried.
            MEPowerKW = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.MEPowerKW) };
            // The initializer leaves the handler unset, so after these two lines the delegate
            // holds exactly CalculateAverage and then RaiseCommandChanges. Both are private
            // methods that null-check the owner's actions, so the wiring is valid even though the
            // owner has not assigned them yet.
            MEPowerKW.OnParameterValueChangedAction += CalculateAverage;
            MEPowerKW.OnParameterValueChangedAction += RaiseCommandChanges;
            // The average readings only requery commands. Wiring CalculateAverage here would make
            // the average action fire again on each change to the average values.
            AverageMEPowerKW = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.AverageMEPowerKW), OnParameterValueChangedAction = RaiseCommandChanges };
            // Wired the same way as MEPowerKW, with the same two handlers in the same order, so a
            // bhp power change also runs the average action before the command requery.
            MEPowerbhp = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.MEPowerbhp) };
            MEPowerbhp.OnParameterValueChangedAction += CalculateAverage;
            MEPowerbhp.OnParameterValueChangedAction += RaiseCommandChanges;
            // Unlike the power readings, the averages get only the command requery through the
            // initializer, matching AverageMEPowerKW.
            AverageMEPowerbhp = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.AverageMEPowerbhp), OnParameterValueChangedAction = RaiseCommandChanges };
            AirCoolerPressureDrop = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.AirCoolerPressureDrop), OnParameterValueChangedAction = RaiseCommandChanges };
            // ExhaustGasTemp is built with the ExhaustGasTemperature id, so the matching loop
            // below routes rows with that id here.
            ExhaustGasTemp = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTemperature), OnParameterValueChangedAction = RaiseCommandChanges };
            FuelPumpIndex = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.FuelPumpIndex), OnParameterValueChangedAction = RaiseCommandChanges };
            LubeOilPressure = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.LubeOilPressure), OnParameterValueChangedAction = RaiseCommandChanges };
            LOInletTemp = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.LOInletTemp), OnParameterValueChangedAction = RaiseCommandChanges };
            LOOutletTemp = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.LOOutletTemp), OnParameterValueChangedAction = RaiseCommandChanges };
            HPSSwashPlatePosition1 = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.HPSSwashPlatePosition1), OnParameterValueChangedAction = RaiseCommandChanges };
            HPSSwashPlatePosition2 = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.HPSSwashPlatePosition2), OnParameterValueChangedAction = RaiseCommandChanges };
            HPSSwashPlatePosition3 = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.HPSSwashPlatePosition3), OnParameterValueChangedAction = RaiseCommandChanges };
            HPSSwashPlatePosition4 = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.HPSSwashPlatePosition4), OnParameterValueChangedAction = RaiseCommandChanges };
            HPSSwashPlatePosition5 = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.HPSSwashPlatePosition5), OnParameterValueChangedAction = RaiseCommandChanges };
            HydraulicSystemPressure = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.HydraulicSystemPressure), OnParameterValueChangedAction = RaiseCommandChanges };
            GasSupplySetPoint = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.GasSupplySetPoint), OnParameterValueChangedAction = RaiseCommandChanges };
            GasSupplySVTLFSS = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.GasSupplySVTLFSS), OnParameterValueChangedAction = RaiseCommandChanges };
            GasReturnRVT = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.GasReturnRVT), OnParameterValueChangedAction = RaiseCommandChanges };
            GasSupplySVTEngine = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.GasSupplySVTEngine), OnParameterValueChangedAction = RaiseCommandChanges };
            GasSupplyDifferentialSCVT = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.GasSupplyDifferentialSCVT), OnParameterValueChangedAction = RaiseCommandChanges };
            FuelIndexDiesel = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.FuelIndexDiesel), OnParameterValueChangedAction = RaiseCommandChanges };
            FuelIndexGas = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.FuelIndexGas), OnParameterValueChangedAction = RaiseCommandChanges };
            MFIOffset = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.MFIOffset), OnParameterValueChangedAction = RaiseCommandChanges };
            PFIOffset = new TrialParameterViewModel<decimal>(this.NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.PFIOffset), OnParameterValueChangedAction = RaiseCommandChanges };

            // Each saved detail goes to the first scalar reading whose ParameterId matches
            // TalIdEngineParameter. Details with any other id are ignored here, including
            // turbocharger and air cooler ids, which the Set* helpers handle. If two details share
            // an id, the later one overwrites the earlier value and detail id.
            if (engineDetails != null && engineDetails.Any())
            {
                foreach (var value in engineDetails)
                {
                    // Worked case: a row whose TalIdEngineParameter equals the MEP id fails the
                    // EngineRPM and MIP tests, matches MEP, and SetEngineParametersOnEdit gives
                    // MEP the row's value and EpdId. A row with a turbocharger id falls through
                    // every test and is left for SetTurboChargers.
                    if (value.TalIdEngineParameter == EngineRPM.ParameterId)
                        this.SetEngineParametersOnEdit(value, EngineRPM);
                    else if (value.TalIdEngineParameter == MIP.ParameterId)
                        this.SetEngineParametersOnEdit(value, MIP);
                    else if (value.TalIdEngineParameter == MEP.ParameterId)
                        this.SetEngineParametersOnEdit(value, MEP);
                    else if (value.TalIdEngineParameter == MaximumPressure.ParameterId)
                        this.SetEngineParametersOnEdit(value, MaximumPressure);
                    else if (value.TalIdEngineParameter == CompressionPressure.ParameterId)
                        this.SetEngineParametersOnEdit(value, CompressionPressure);
                    else if (value.TalIdEngineParameter == FuelRack.ParameterId)
                        this.SetEngineParametersOnEdit(value, FuelRack);
                    else if (value.TalIdEngineParameter == VIT.ParameterId)
                        this.SetEngineParametersOnEdit(value, VIT);
                    else if (value.TalIdEngineParameter == ScavAirPressure.ParameterId)
                        this.SetEngineParametersOnEdit(value, ScavAirPressure);
                    else if (value.TalIdEngineParameter == ExhaustGasTempReceiver.ParameterId)
                        this.SetEngineParametersOnEdit(value, ExhaustGasTempReceiver);
                    else if (value.TalIdEngineParameter == ExhaustGasTempBeforeTurbines.ParameterId)
                        this.SetEngineParametersOnEdit(value, ExhaustGasTempBeforeTurbines);
                    else if (value.TalIdEngineParameter == ExhaustGasTempAfterTurbines.ParameterId)
                        this.SetEngineParametersOnEdit(value, ExhaustGasTempAfterTurbines);
                    else if (value.TalIdEngineParameter == TotalAirExcessRatio.ParameterId)
                        this.SetEngineParametersOnEdit(value, TotalAirExcessRatio);
                    else if (value.TalIdEngineParameter == SpecificFuelOilConsumptionbhp.ParameterId)
                        this.SetEngineParametersOnEdit(value, SpecificFuelOilConsumptionbhp);
                    else if (value.TalIdEngineParameter == SpecificFuelOilConsumptionKWH.ParameterId)
                        this.SetEngineParametersOnEdit(value, SpecificFuelOilConsumptionKWH);
                    else if (value.TalIdEngineParameter == SpecificCylinderOilConsumption.ParameterId)
                        this.SetEngineParametersOnEdit(value, SpecificCylinderOilConsumption);
                    else if (value.TalIdEngineParameter == SpecificCylinderOilConsumptionKWH.ParameterId)
                        this.SetEngineParametersOnEdit(value, SpecificCylinderOilConsumptionKWH);
                    else if (value.TalIdEngineParameter == JacketWaterIn.ParameterId)
                        this.SetEngineParametersOnEdit(value, JacketWaterIn);
                    else if (value.TalIdEngineParameter == JacketWaterOut.ParameterId)
                        this.SetEngineParametersOnEdit(value, JacketWaterOut);
                    else if (value.TalIdEngineParameter == ScavengeAirTemp.ParameterId)
                        this.SetEngineParametersOnEdit(value, ScavengeAirTemp);
                    else if (value.TalIdEngineParameter == MEPowerKW.ParameterId)
                        this.SetEngineParametersOnEdit(value, MEPowerKW);
                    else if (value.TalIdEngineParameter == AverageMEPowerKW.ParameterId)
                        this.SetEngineParametersOnEdit(value, AverageMEPowerKW);
                    else if (value.TalIdEngineParameter == MEPowerbhp.ParameterId)
                        this.SetEngineParametersOnEdit(value, MEPowerbhp);
                    else if (value.TalIdEngineParameter == AverageMEPowerbhp.ParameterId)
                        this.SetEngineParametersOnEdit(value, AverageMEPowerbhp);
                    else if (value.TalIdEngineParameter == AirCoolerPressureDrop.ParameterId)
                        this.SetEngineParametersOnEdit(value, AirCoolerPressureDrop);
                    else if (value.TalIdEngineParameter == AverageMEPowerbhp.ParameterId)
                        this.SetEngineParametersOnEdit(value, AverageMEPowerbhp);
                    else if (value.TalIdEngineParameter == ExhaustGasTemp.ParameterId)
                        this.SetEngineParametersOnEdit(value, ExhaustGasTemp);
                    else if (value.TalIdEngineParameter == FuelPumpIndex.ParameterId)
                        this.SetEngineParametersOnEdit(value, FuelPumpIndex);
                    else if (value.TalIdEngineParameter == LubeOilPressure.ParameterId)
                        this.SetEngineParametersOnEdit(value, LubeOilPressure);
                    else if (value.TalIdEngineParameter == LOInletTemp.ParameterId)
                        this.SetEngineParametersOnEdit(value, LOInletTemp);
                    else if (value.TalIdEngineParameter == LOOutletTemp.ParameterId)
                        this.SetEngineParametersOnEdit(value, LOOutletTemp);
                    else if (value.TalIdEngineParameter == HPSSwashPlatePosition1.ParameterId)
                        this.SetEngineParametersOnEdit(value, HPSSwashPlatePosition1);
                    else if (value.TalIdEngineParameter == HPSSwashPlatePosition2.ParameterId)
                        this.SetEngineParametersOnEdit(value, HPSSwashPlatePosition2);
                    else if (value.TalIdEngineParameter == HPSSwashPlatePosition3.ParameterId)
                        this.SetEngineParametersOnEdit(value, HPSSwashPlatePosition3);
                    else if (value.TalIdEngineParameter == HPSSwashPlatePosition4.ParameterId)
                        this.SetEngineParametersOnEdit(value, HPSSwashPlatePosition4);
                    else if (value.TalIdEngineParameter == HPSSwashPlatePosition5.ParameterId)
                        this.SetEngineParametersOnEdit(value, HPSSwashPlatePosition5);
                    else if (value.TalIdEngineParameter == HydraulicSystemPressure.ParameterId)
                        this.SetEngineParametersOnEdit(value, HydraulicSystemPressure);
                    else if (value.TalIdEngineParameter == GasSupplySetPoint.ParameterId)
                        this.SetEngineParametersOnEdit(value, GasSupplySetPoint);
                    else if (value.TalIdEngineParameter == GasSupplySVTLFSS.ParameterId)
                        this.SetEngineParametersOnEdit(value, GasSupplySVTLFSS);
                    else if (value.TalIdEngineParameter == GasReturnRVT.ParameterId)
                        this.SetEngineParametersOnEdit(value, GasReturnRVT);
                    else if (value.TalIdEngineParameter == GasSupplySVTEngine.ParameterId)
                        this.SetEngineParametersOnEdit(value, GasSupplySVTEngine);
                    else if (value.TalIdEngineParameter == GasSupplyDifferentialSCVT.ParameterId)
                        this.SetEngineParametersOnEdit(value, GasSupplyDifferentialSCVT);
                    else if (value.TalIdEngineParameter == FuelIndexDiesel.ParameterId)
                        this.SetEngineParametersOnEdit(value, FuelIndexDiesel);
                    else if (value.TalIdEngineParameter == FuelIndexGas.ParameterId)
                        this.SetEngineParametersOnEdit(value, FuelIndexGas);
                    else if (value.TalIdEngineParameter == MFIOffset.ParameterId)
                        this.SetEngineParametersOnEdit(value, MFIOffset);
                    else if (value.TalIdEngineParameter == PFIOffset.ParameterId)
                        this.SetEngineParametersOnEdit(value, PFIOffset);
                }
            }
            // This runs after the saved values are loaded, so the dirty marks cover both the
            // loaded values and the blank readings.
            SetMarkDirty();
        }

        /// <summary>
        /// This copies the stored detail id along with the value, so later saves can tie the
        /// reading back to its existing row. The value is taken as stored and may be null.
        /// </summary>
        private void SetEngineParametersOnEdit(VesselPerformanceTrialEngineParameterDetail engineParam, TrialParameterViewModel<decimal> parameter)
        {
            // The stored row id travels with the reading, so ResetRun, which clears only
            // ParameterValue, leaves this link in place.
            parameter.TrialEngineParameterDetailId = engineParam.EpdId;
            // While the constructor runs, the owner's actions are still null, so if this
            // assignment reports a change, CalculateAverage and RaiseCommandChanges reach only
            // their null checks and do nothing.
            parameter.ParameterValue = engineParam.ParameterValue;
        }

        /// <summary>
        /// Marks each scalar reading through SetParameterMarkDirty. The turbocharger and air cooler
        /// entries are not passed to it here, so they keep whatever state they had when
        /// SetTurboChargers and SetAirCoolers built them.
        /// </summary>
        private void SetMarkDirty()
        {
            this.EngineRPM.SetParameterMarkDirty();
            this.EngineRPM.SetParameterMarkDirty();
            this.MIP.SetParameterMarkDirty();
            this.MIP.SetParameterMarkDirty();
            this.MEP.SetParameterMarkDirty();
            this.MEP.SetParameterMarkDirty();
            this.MaximumPressure.SetParameterMarkDirty();
            this.MaximumPressure.SetParameterMarkDirty();
            this.CompressionPressure.SetParameterMarkDirty();
            this.CompressionPressure.SetParameterMarkDirty();
            this.FuelRack.SetParameterMarkDirty();
            this.FuelRack.SetParameterMarkDirty();
            this.VIT.SetParameterMarkDirty();
            this.VIT.SetParameterMarkDirty();
            this.ScavAirPressure.SetParameterMarkDirty();
            this.ScavAirPressure.SetParameterMarkDirty();
            this.ExhaustGasTempReceiver.SetParameterMarkDirty();
            this.ExhaustGasTempReceiver.SetParameterMarkDirty();
            this.ExhaustGasTempBeforeTurbines.SetParameterMarkDirty();
            this.ExhaustGasTempBeforeTurbines.SetParameterMarkDirty();
            this.ExhaustGasTempAfterTurbines.SetParameterMarkDirty();
            this.ExhaustGasTempAfterTurbines.SetParameterMarkDirty();
            this.TotalAirExcessRatio.SetParameterMarkDirty();
            this.TotalAirExcessRatio.SetParameterMarkDirty();
            this.SpecificFuelOilConsumptionbhp.SetParameterMarkDirty();
            this.SpecificFuelOilConsumptionbhp.SetParameterMarkDirty();
            this.SpecificFuelOilConsumptionKWH.SetParameterMarkDirty();
            this.SpecificFuelOilConsumptionKWH.SetParameterMarkDirty();
            this.SpecificCylinderOilConsumption.SetParameterMarkDirty();
            this.SpecificCylinderOilConsumption.SetParameterMarkDirty();
            this.SpecificCylinderOilConsumptionKWH.SetParameterMarkDirty();
            this.SpecificCylinderOilConsumptionKWH.SetParameterMarkDirty();
            this.JacketWaterIn.SetParameterMarkDirty();
            this.JacketWaterIn.SetParameterMarkDirty();
            this.JacketWaterOut.SetParameterMarkDirty();
            this.JacketWaterOut.SetParameterMarkDirty();
            this.ScavengeAirTemp.SetParameterMarkDirty();
            this.ScavengeAirTemp.SetParameterMarkDirty();
            this.MEPowerKW.SetParameterMarkDirty();
            this.MEPowerKW.SetParameterMarkDirty();
            this.MEPowerKW.SetParameterMarkDirty();
            this.AverageMEPowerKW.SetParameterMarkDirty();
            this.MEPowerbhp.SetParameterMarkDirty();
            this.MEPowerbhp.SetParameterMarkDirty();
            this.MEPowerbhp.SetParameterMarkDirty();
            this.AverageMEPowerbhp.SetParameterMarkDirty();
            this.AirCoolerPressureDrop.SetParameterMarkDirty();
            this.ExhaustGasTemp.SetParameterMarkDirty();
            this.FuelPumpIndex.SetParameterMarkDirty();
            this.LubeOilPressure.SetParameterMarkDirty();
            this.LOInletTemp.SetParameterMarkDirty();
            this.LOOutletTemp.SetParameterMarkDirty();
            this.HPSSwashPlatePosition1.SetParameterMarkDirty();
            this.HPSSwashPlatePosition2.SetParameterMarkDirty();
            this.HPSSwashPlatePosition3.SetParameterMarkDirty();
            this.HPSSwashPlatePosition4.SetParameterMarkDirty();
            this.HPSSwashPlatePosition5.SetParameterMarkDirty();
            this.HydraulicSystemPressure.SetParameterMarkDirty();
            this.GasSupplySetPoint.SetParameterMarkDirty();
            this.GasSupplySVTLFSS.SetParameterMarkDirty();
            this.GasReturnRVT.SetParameterMarkDirty();
            this.GasSupplySVTEngine.SetParameterMarkDirty();
            this.GasSupplyDifferentialSCVT.SetParameterMarkDirty();
            this.FuelIndexDiesel.SetParameterMarkDirty();
            this.FuelIndexGas.SetParameterMarkDirty();
            this.MFIOffset.SetParameterMarkDirty();
            this.PFIOffset.SetParameterMarkDirty();
        }

        /// <summary>
        /// Method to convert master data viewModels in Trial Parameter view Model 
        /// </summary>
        private void SetAirCoolers(List<VesselPerformanceTrialEngineParameterDetail> engineDetails)
        {
            // Each air cooler adds two entries here, air temperature in and then out, and two
            // entries to AirCoolerOut, cooling water temperature in and then out. Two coolers give
            // four entries in each collection, in the order in1, out1, in2, out2.
            List<TrialParameterViewModel<decimal>> airCooler = new List<TrialParameterViewModel<decimal>>();
            List<TrialParameterViewModel<decimal>> airCoolerOut = new List<TrialParameterViewModel<decimal>>();
            // Index is 1-based and is matched against ParameterCount. A saved row with
            // ParameterCount 0, or one above NumberOfAirCoolers, is never loaded.
            for (int counter = 1; counter <= NumberOfAirCoolers; counter++)
            {
                // Each entry carries its 1-based cooler number in Index, which is what saved rows
                // are matched against. With two coolers, the second pass builds four entries with
                // Index 2, and a saved AirCoolerCWOutTemp row with ParameterCount 2 loads into the
                // last entry of AirCoolerOut.
                TrialParameterViewModel<decimal> airCoolerTempIn = new TrialParameterViewModel<decimal>(NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.AirCoolerTempIn), Index = counter };
                TrialParameterViewModel<decimal> airCoolerTempOut = new TrialParameterViewModel<decimal>(NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.AirCoolerTempOut), Index = counter };
                TrialParameterViewModel<decimal> airCoolerCWTempIn = new TrialParameterViewModel<decimal>(NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.AirCoolerCWInTemp), Index = counter };
                TrialParameterViewModel<decimal> airCoolerCWTempOut = new TrialParameterViewModel<decimal>(NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.AirCoolerCWOutTemp), Index = counter };
                if (engineDetails != null && engineDetails.Any())
                {
                    // FirstOrDefault takes the first saved row for this id and index, and any
                    // duplicates are ignored. With no match, the entry keeps no value and no
                    // detail id.
                    var tempIn = engineDetails.Where(x => x.TalIdEngineParameter == airCoolerTempIn.ParameterId && x.ParameterCount == airCoolerTempIn.Index).FirstOrDefault();
                    if (tempIn != null)
                    {
                        airCoolerTempIn.TrialEngineParameterDetailId = tempIn.EpdId;
                        airCoolerTempIn.ParameterValue = tempIn.ParameterValue;
                    }

                    // Each of the four lookups scans the whole detail list, so the work grows with
                    // the number of coolers times the number of rows.
                    var tempOut = engineDetails.Where(x => x.TalIdEngineParameter == airCoolerTempOut.ParameterId && x.ParameterCount == airCoolerTempOut.Index).FirstOrDefault();
                    if (tempOut != null)
                    {
                        airCoolerTempOut.TrialEngineParameterDetailId = tempOut.EpdId;
                        airCoolerTempOut.ParameterValue = tempOut.ParameterValue;
                    }

                    var CWtempIn = engineDetails.Where(x => x.TalIdEngineParameter == airCoolerCWTempIn.ParameterId && x.ParameterCount == airCoolerCWTempIn.Index).FirstOrDefault();
                    if (CWtempIn != null)
                    {
                        airCoolerCWTempIn.TrialEngineParameterDetailId = CWtempIn.EpdId;
                        airCoolerCWTempIn.ParameterValue = CWtempIn.ParameterValue;
                    }

                    var CWtempOut = engineDetails.Where(x => x.TalIdEngineParameter == airCoolerCWTempOut.ParameterId && x.ParameterCount == airCoolerCWTempOut.Index).FirstOrDefault();
                    if (CWtempOut != null)
                    {
                        airCoolerCWTempOut.TrialEngineParameterDetailId = CWtempOut.EpdId;
                        airCoolerCWTempOut.ParameterValue = CWtempOut.ParameterValue;
                    }
                }
                // Handlers are attached after the saved values are loaded, so loading does not
                // trigger command requeries.
                airCoolerTempIn.OnParameterValueChangedAction += RaiseCommandChanges;
                airCoolerTempOut.OnParameterValueChangedAction += RaiseCommandChanges;
                airCoolerCWTempIn.OnParameterValueChangedAction += RaiseCommandChanges;
                airCoolerCWTempOut.OnParameterValueChangedAction += RaiseCommandChanges;
                airCooler.Add(airCoolerTempIn);
                airCooler.Add(airCoolerTempOut);
                airCoolerOut.Add(airCoolerCWTempIn);
                airCoolerOut.Add(airCoolerCWTempOut);
            }
            if (airCooler != null)
            {
                // The lists are wrapped only after every entry exists, so AirCooler and
                // AirCoolerOut are each assigned once and raise one property notification apiece.
                AirCooler = new SpecialisedObservableCollection<TrialParameterViewModel<decimal>>(airCooler);
            }
            if (airCoolerOut != null)
            {
                AirCoolerOut = new SpecialisedObservableCollection<TrialParameterViewModel<decimal>>(airCoolerOut);
            }
        }

        /// <summary>
        /// Method to convert master data viewModels in Trial Parameter view Model 
        /// </summary>
        private void SetTurboChargers(List<VesselPerformanceTrialEngineParameterDetail> engineDetails)
        {
            // Each turbocharger adds two entries, RPM and then blower inlet temperature. Three
            // turbochargers give six entries, in the order RPM1, inlet1, RPM2, inlet2, RPM3,
            // inlet3. Code that reads by position depends on this pairing.
            List<TrialParameterViewModel<decimal>> turboChargers = new List<TrialParameterViewModel<decimal>>();
            // Index is 1-based and is matched against ParameterCount in the saved rows.
            for (int counter = 1; counter <= NumberOfTurboChargers; counter++)
            {
                // Both entries of a unit share the same Index. A saved TurboChargerRPM row and a
                // saved TCBlowerInletTemp row, both with ParameterCount 2, land in the second
                // pair, at positions 2 and 3 of TurboCharger.
                TrialParameterViewModel<decimal> turboCharger = new TrialParameterViewModel<decimal>(NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.TurboChargerRPM), Index = counter };
                TrialParameterViewModel<decimal> blowerinlettemp = new TrialParameterViewModel<decimal>(NavigationContext, false) { ParameterId = EnumsHelper.GetKeyValue(EngineDetailsParameter.TCBlowerInletTemp), Index = counter };
                if (engineDetails != null && engineDetails.Any())
                {
                    // The first saved row with this id and index wins. If none matches, the entry
                    // stays empty with no detail id.
                    var officialEntry = engineDetails.Where(x => x.TalIdEngineParameter == turboCharger.ParameterId && x.ParameterCount == turboCharger.Index).FirstOrDefault();
                    if (officialEntry != null)
                    {
                        turboCharger.TrialEngineParameterDetailId = officialEntry.EpdId;
                        turboCharger.ParameterValue = officialEntry.ParameterValue;
                    }

                    var officialEntry2 = engineDetails.Where(x => x.TalIdEngineParameter == blowerinlettemp.ParameterId && x.ParameterCount == blowerinlettemp.Index).FirstOrDefault();
                    if (officialEntry2 != null)
                    {
                        blowerinlettemp.TrialEngineParameterDetailId = officialEntry2.EpdId;
                        blowerinlettemp.ParameterValue = officialEntry2.ParameterValue;
                    }
                }
                // Handlers are attached only after the saved values are loaded, so loading does
                // not trigger command requeries.
                turboCharger.OnParameterValueChangedAction += RaiseCommandChanges;
                blowerinlettemp.OnParameterValueChangedAction += RaiseCommandChanges;
                // Adding the RPM entry before the inlet entry is what gives each unit its even and
                // odd positions in the flat list.
                turboChargers.Add(turboCharger);
                turboChargers.Add(blowerinlettemp);
            }
            if (turboChargers != null)
            {
                // At this point the list holds 2 × NumberOfTurboChargers entries, at least two,
                // and it is wrapped in a single assignment, raising one property notification.
                TurboCharger = new SpecialisedObservableCollection<TrialParameterViewModel<decimal>>(turboChargers);
            }
        }
        /// <summary>
        /// Method runs when user check/uncheck run applicable checkbox
        /// </summary>
        private void OnRunChanged()
        {
            // Reset comes first, so the average action and the listeners below see the cleared
            // values. Checking the run again does not restore the earlier values.
            if (!IsRunApplicable)
            {
                // Only unchecking resets. Checking the run again skips this step and goes straight
                // to the average and the notifications with whatever values are present, which
                // after an earlier uncheck are all null.
                ResetRun();
            }
            // The average action runs on both directions of the change. When run 2 is unchecked,
            // for example, the owner's action runs after run 2's power readings have already been
            // set to null.
            CalculateAverage();
            // This is sent through MVVM Light's default messenger, with the same string used as
            // both the message and the token. Only recipients registered with that token receive
            // it.
            Messenger.Default.Send<string>("RefreshAddTrialPreviousPerformanceToken", "RefreshAddTrialPreviousPerformanceToken");
            // The owner hears about the selection change last, after the reset, the average
            // recalculation and the refresh message.
            if (IsRunSelectionChangedAction != null)
            {
                IsRunSelectionChangedAction(this);
            }
        }

        /// <summary>
        /// Method to reset all trial values on uncheck run applicable checkbox
        /// </summary>
        private void ResetRun()
        {
            // Every scalar reading, every collection entry and the listed cylinder fields are set
            // to null. Detail ids are left as they are, so stored rows stay linked.
            EngineRPM.ParameterValue = null;
            // Every scalar reading is set to null in turn. If a reading reports the change, its
            // handler runs RaiseCommandChanges, and the owner's requery fires once per cleared
            // reading.
            MIP.ParameterValue = null;
            MEP.ParameterValue = null;
            MaximumPressure.ParameterValue = null;
            CompressionPressure.ParameterValue = null;
            FuelRack.ParameterValue = null;
            VIT.ParameterValue = null;
            ScavAirPressure.ParameterValue = null;
            ExhaustGasTempReceiver.ParameterValue = null;
            ExhaustGasTempBeforeTurbines.ParameterValue = null;
            ExhaustGasTempAfterTurbines.ParameterValue = null;
            TotalAirExcessRatio.ParameterValue = null;
            SpecificFuelOilConsumptionbhp.ParameterValue = null;
            SpecificFuelOilConsumptionKWH.ParameterValue = null;
            SpecificCylinderOilConsumption.ParameterValue = null;
            SpecificCylinderOilConsumptionKWH.ParameterValue = null;
            JacketWaterIn.ParameterValue = null;
            JacketWaterOut.ParameterValue = null;
            ScavengeAirTemp.ParameterValue = null;
            // Clearing the two power readings may run CalculateAverage through their handlers.
            // OnRunChanged calls CalculateAverage again after ResetRun either way, so the owner's
            // average action sees the fully cleared run at least once.
            MEPowerKW.ParameterValue = null;
            MEPowerbhp.ParameterValue = null;
            // The averages are cleared as well, so an unchecked run holds no average values of its
            // own.
            AverageMEPowerbhp.ParameterValue = null;
            AverageMEPowerKW.ParameterValue = null;
            AirCoolerPressureDrop.ParameterValue = null;
            ExhaustGasTemp.ParameterValue = null;
            FuelPumpIndex.ParameterValue = null;
            LubeOilPressure.ParameterValue = null;
            LOInletTemp.ParameterValue = null;
            LOOutletTemp.ParameterValue = null;
            HPSSwashPlatePosition1.ParameterValue = null;
            HPSSwashPlatePosition2.ParameterValue = null;
            HPSSwashPlatePosition3.ParameterValue = null;
            HPSSwashPlatePosition4.ParameterValue = null;
            HPSSwashPlatePosition5.ParameterValue = null;
            HydraulicSystemPressure.ParameterValue = null;
            GasSupplySetPoint.ParameterValue = null;
            GasSupplySVTLFSS.ParameterValue = null;
            GasReturnRVT.ParameterValue = null;
            GasSupplySVTEngine.ParameterValue = null;
            GasSupplyDifferentialSCVT.ParameterValue = null;
            FuelIndexDiesel.ParameterValue = null;
            FuelIndexGas.ParameterValue = null;
            MFIOffset.ParameterValue = null;
            PFIOffset.ParameterValue = null;
            // These null checks allow ResetRun to run even when the collections are missing. Empty
            // collections simply skip the loop.
            if (TurboCharger != null)
            {
                // The entries themselves stay in the collections with their Index and detail ids;
                // only their values are emptied, so re-checking the run keeps the same unit
                // layout.
                foreach (TrialParameterViewModel<decimal> parameter in TurboCharger)
                {
                    parameter.ParameterValue = null;
                }
            }
            if (AirCooler != null)
            {
                foreach (TrialParameterViewModel<decimal> parameter in this.AirCooler)
                {
                    parameter.ParameterValue = null;
                }
            }
            if (AirCoolerOut != null)
            {
                foreach (TrialParameterViewModel<decimal> parameter in this.AirCoolerOut)
                {
                    parameter.ParameterValue = null;
                }
            }
            // Only these seven cylinder fields are cleared. Any other cylinder data stays as it
            // is.
            if (CylinderList != null && CylinderList.Any())
                CylinderList.ForEach(c =>
                {
                    c.MaxPressure = null;
                    c.CompPressure = null;
                    c.ExhaustGasTemperature = null;
                    c.FuelRack = null;
                    c.VITIndex = null;
                    c.MFIOffset = null;
                    c.PFIOffset = null;
                });
        }

        /// <summary>
        /// Method to run action on refreshing the average
        /// </summary>
        private void CalculateAverage()
        {
            // A null action means no owner is listening, which is the case during construction;
            // the call then does nothing and returns.
            if (CalculateAverageAction != null)
            {
                CalculateAverageAction();
            }
        }

        /// <summary>
        /// Method to run on changing the value of run applicible , 
        /// changing the value of any control
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Every scalar reading and every collection entry routes its change handler here, so
            // an edit anywhere in the run reaches the owner through this one method. For the two
            // ME power readings it is reached after CalculateAverage.
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            // The owner's actions are dropped first, so this instance no longer holds references
            // to the owner's handlers.
            CalculateAverageAction = null;
            RaiseCommandChanged = null;
            IsRunSelectionChangedAction = null;
            // Each child is cleaned up and then released. The null checks let Cleanup run more
            // than once without failing.
            if (EngineRPM != null) { EngineRPM.Cleanup();EngineRPM = null; }
            // Each reading is handled the same way: Cleanup on the child first, then the property
            // is set to null through Set, which raises a change notification for it.
            if (MIP != null) { MIP.Cleanup(); MIP = null; }
            if (MEP != null) { MEP.Cleanup(); MEP = null; }
            if (MaximumPressure != null) { MaximumPressure.Cleanup(); MaximumPressure = null; }
            if (CompressionPressure != null) { CompressionPressure.Cleanup(); CompressionPressure = null; }
            if (FuelRack != null) { FuelRack.Cleanup(); FuelRack = null; }
            if (VIT != null) { VIT.Cleanup(); VIT = null; }
            if (ScavAirPressure != null) { ScavAirPressure.Cleanup(); ScavAirPressure = null; }
            if (ExhaustGasTempReceiver != null) { ExhaustGasTempReceiver.Cleanup(); ExhaustGasTempReceiver = null; }
            if (ExhaustGasTempBeforeTurbines != null) { ExhaustGasTempBeforeTurbines.Cleanup(); ExhaustGasTempBeforeTurbines = null; }
            if (ExhaustGasTempAfterTurbines != null) { ExhaustGasTempAfterTurbines.Cleanup(); ExhaustGasTempAfterTurbines = null; }
            if (TotalAirExcessRatio != null) { TotalAirExcessRatio.Cleanup(); TotalAirExcessRatio = null; }
            if (SpecificFuelOilConsumptionbhp != null) { SpecificFuelOilConsumptionbhp.Cleanup(); SpecificFuelOilConsumptionbhp = null; }
            if (SpecificFuelOilConsumptionKWH != null) { SpecificFuelOilConsumptionKWH.Cleanup(); SpecificFuelOilConsumptionKWH = null; }
            if (SpecificCylinderOilConsumption != null) { SpecificCylinderOilConsumption.Cleanup(); SpecificCylinderOilConsumption = null; }
            if (SpecificCylinderOilConsumptionKWH != null) { SpecificCylinderOilConsumptionKWH.Cleanup(); SpecificCylinderOilConsumptionKWH = null; }
            if (JacketWaterIn != null) { JacketWaterIn.Cleanup(); JacketWaterIn = null; }
            if (JacketWaterOut != null) { JacketWaterOut.Cleanup(); JacketWaterOut = null; }
            if (ScavengeAirTemp != null) { ScavengeAirTemp.Cleanup(); ScavengeAirTemp = null; }
            // The owner's actions were already set to null above, so any change reported while the
            // power readings are torn down reaches only the null checks in CalculateAverage and
            // RaiseCommandChanges.
            if (MEPowerKW != null) { MEPowerKW.Cleanup(); MEPowerKW = null; }
            if (AverageMEPowerKW != null) { AverageMEPowerKW.Cleanup(); AverageMEPowerKW = null; }
            if (MEPowerbhp != null) { MEPowerbhp.Cleanup(); MEPowerbhp = null; }
            if (AverageMEPowerbhp != null) { AverageMEPowerbhp.Cleanup(); AverageMEPowerbhp = null; }
            // The collections are cleaned as wholes. This class does not call Cleanup on each
            // entry, so the teardown of the individual entries depends on
            // SpecialisedObservableCollection.Cleanup.
            if (TurboCharger != null) { TurboCharger.Cleanup(); TurboCharger = null; }
            if (AirCooler != null) { AirCooler.Cleanup(); AirCooler = null; }
            if (AirCoolerOut != null) { AirCoolerOut.Cleanup(); AirCoolerOut = null; }
            // These two are cleared through their backing fields rather than their properties, so
            // unlike the readings around them, no property change is raised when they are
            // released.
            if (_airCoolerPressureDrop != null) { _airCoolerPressureDrop.Cleanup(); _airCoolerPressureDrop = null; }
            if (_exhaustGasTemp != null) { _exhaustGasTemp.Cleanup(); _exhaustGasTemp = null; }
            if (FuelPumpIndex != null) { FuelPumpIndex.Cleanup(); FuelPumpIndex = null; }
            if (LubeOilPressure != null) { LubeOilPressure.Cleanup(); LubeOilPressure = null; }
            if (LOInletTemp != null) { LOInletTemp.Cleanup(); LOInletTemp = null; }
            if (LOOutletTemp != null) { LOOutletTemp.Cleanup(); LOOutletTemp = null; }
            if (HPSSwashPlatePosition1 != null) { HPSSwashPlatePosition1.Cleanup(); HPSSwashPlatePosition1 = null; }
            if (HPSSwashPlatePosition2 != null) { HPSSwashPlatePosition2.Cleanup(); HPSSwashPlatePosition2 = null; }
            if (HPSSwashPlatePosition3 != null) { HPSSwashPlatePosition3.Cleanup(); HPSSwashPlatePosition3 = null; }
            if (HPSSwashPlatePosition4 != null) { HPSSwashPlatePosition4.Cleanup(); HPSSwashPlatePosition4 = null; }
            if (HPSSwashPlatePosition5 != null) { HPSSwashPlatePosition5.Cleanup(); HPSSwashPlatePosition5 = null; }
            if (HydraulicSystemPressure != null) { HydraulicSystemPressure.Cleanup(); HydraulicSystemPressure = null; }
            if (GasSupplySetPoint != null) { GasSupplySetPoint.Cleanup(); GasSupplySetPoint = null; }
            if (GasSupplySVTLFSS != null) { GasSupplySVTLFSS.Cleanup(); GasSupplySVTLFSS = null; }
            if (GasReturnRVT != null) { GasReturnRVT.Cleanup(); GasReturnRVT = null; }
            if (GasSupplySVTEngine != null) { GasSupplySVTEngine.Cleanup(); GasSupplySVTEngine = null; }
            if (GasSupplyDifferentialSCVT != null) { GasSupplyDifferentialSCVT.Cleanup(); GasSupplyDifferentialSCVT = null; }
            if (FuelIndexDiesel != null) { FuelIndexDiesel.Cleanup(); FuelIndexDiesel = null; }
            if (FuelIndexGas != null) { FuelIndexGas.Cleanup(); FuelIndexGas = null; }
            if (MFIOffset != null) { MFIOffset.Cleanup(); MFIOffset = null; }
            if (PFIOffset != null) { PFIOffset.Cleanup(); PFIOffset = null; }
            // The shared cylinder list is only dereferenced here. Its items are not cleaned up,
            // because the caller passed the list in.
            if (_cylinderList != null)
            {
                _cylinderList = null;
            }
            // base.Cleanup runs last, after every child reading and collection has been cleaned
            // and released.
            base.Cleanup();
        } 
        #endregion
    }
}

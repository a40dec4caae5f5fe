/*
 * Holds one main generator's monthly readings for a tab: engine, fuel and electrical values, turbo
 * chargers, air coolers and per-cylinder readings, plus cylinder averages and chart data derived
 * from them. Edits to the editable readings and to child items flow through RaiseValuesChanged,
 * which calls AddIsDirty and then the ValuesChanged delegate so an owner can react. Cylinder edits
 * go through OnCylinderValuesChanged first, which reruns CalculateAverageValues; that method sums
 * the cylinders, sets the averages, and then rebuilds the deviation lists and pressure axis
 * bounds, in that order. Both constructors fill the data through DummyData: the first only when
 * the passed entity has a PerformanceId, the parameterless one only in design mode. Cleanup
 * releases each of the seven collections before handing over to the base cleanup.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data.DummyData;
using EvraTo.DataServices.Shared.Contracts.Common;
using VesPerformanceAirCooler = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesPerformanceAirCooler;
using VesPerformanceCylinder = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesPerformanceCylinder;
using VesPerformanceTurboCharger = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesPerformanceTurboCharger;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs
{
    /// <summary>
    /// The header text and canChangeTabOnDirty flag go to the TabItemViewModel base; Set,
    /// AddIsDirty and IsInDesignMode are not declared in this class.
    /// </summary>
    public class MainGeneratorTabViewModel : TabItemViewModel
    {
        #region VARIABLES

        /// <summary>
        /// A public delegate field, not an event, so any holder can assign or replace it. It is
        /// null until something is attached, which is why both call sites check for null before
        /// invoking it.
        /// </summary>
        public Action ValuesChanged;

        /// <summary>
        /// Legend text only; its setter does not call RaiseValuesChanged.
        /// </summary>
        private string _generatorLegendName;

        /// <summary>
        /// Engine readings for the month, nullable so an unset reading is null rather than zero.
        /// DummyData leaves _governorOutput unset.
        /// </summary>
        private int? _engineRPM;
        private int? _engineRunningHrs;
        private string _engineOverhaulDate;
        private int? _postOverhaulRunningHrs;
        private int? _roomTemperature;
        private double? _scavAirPressure;
        private int? _lOInletTemp;
        private int? _lOOutletTemp;
        private double? _fWPressure;
        private int? _fWInletTemp;
        private int? _governorOutput;

        /// <summary>
        /// Fuel, lube oil and electrical readings with the same nullable, change-forwarding
        /// pattern. DummyData leaves _fuelType, _fuelTemp, _fuelViscosity and _fuelLCV unset.
        /// </summary>
        private double? _fuelConsumption;
        private Lookup _fuelType;
        private int? _fuelTemp;
        private int? _fuelViscosity;
        private double? _sulphurContent;
        private int? _lOConsumption;
        private double? _sFOC;
        private int? _fuelLCV;
        private int? _reactiveLoad;
        private int? _current;
        private int? _maxDesignLoad;
        private int? _currentMaxOperatingLoad;
        private int? _frequency;

        /// <summary>
        /// Child item lists. DummyData hooks each item's ValueChanged to RaiseValuesChanged, so
        /// editing an item marks this tab dirty.
        /// </summary>
        private SpecialisedObservableCollection<TurboChargerEntity> _turboChargerList;
        private SpecialisedObservableCollection<AirCoolerEntity> _airCoolerList;

        /// <summary>
        /// Cylinder readings and the values derived from them. The averages have plain setters that
        /// do not raise ValuesChanged; CalculateAverageValues assigns them.
        /// </summary>
        private SpecialisedObservableCollection<CylinderEntity> _cylinderList;
        private int _cylinderListCount;
        private decimal? _averageFiringPressure;
        private decimal? _averageCompressedPressure;
        private decimal? _averageExhaustGas;

        /// <summary>
        /// Chart series with one entry per cylinder, in CylinderList order. For each cylinder
        /// exactly one of the positive and negative lists holds the deviation and the other holds
        /// zero. Every recalculation replaces them with new instances.
        /// </summary>
        private SpecialisedObservableCollection<decimal> _firingPressurePositiveDifferenceList;
        private SpecialisedObservableCollection<decimal> _firingPressureNegativeDifferenceList;
        private SpecialisedObservableCollection<decimal> _exhaustTemperaturePositiveDifferenceList;
        private SpecialisedObservableCollection<decimal> _exhaustTemperatureNegativeDifferenceList;

        /// <summary>
        /// Pressure bounds are whole numbers chosen by OnAverageFiringPressureChanged.
        /// </summary>
        private decimal? _pressureAxisMaxValue;
        private decimal? _pressureAxisMinValue;
        private decimal? _temperatureAxisMaxValue;
        private decimal? _temperatureAxisMinValue;

        #region PRE-DEFINED VALUES

        /// <summary>
        /// Fixed descriptive values for the tab header, held as display strings rather than
        /// numbers. DummyData fills them through their setters, none of which calls
        /// RaiseValuesChanged.
        /// </summary>
        private string _ratedPowerAlternator;
        private string _cylinderCount;
        private string _bore;
        private string _stroke;
        private string _mCR;
        private string _voltage;
        private string _rPMPredefined;
        private string _frequencyPredefined;
        private bool _isGeneratorSelected;

        #endregion

        #endregion

        #region PROPERTIES

        public string GeneratorLegendName
        {
            get { return _generatorLegendName; }
            set { Set(() => GeneratorLegendName, ref _generatorLegendName, value); }
        }

        /// <summary>
        /// This pattern is shared by every editable reading property down to Frequency. Set stores
        /// the value, and only when it returns true is RaiseValuesChanged called, which adds the
        /// dirty mark and notifies the owner.
        /// </summary>
        public int? EngineRPM
        {
            get { return _engineRPM; }
            set
            {
                if (Set(() => EngineRPM, ref _engineRPM, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? EngineRunningHrs
        {
            get { return _engineRunningHrs; }
            set
            {
                if (Set(() => EngineRunningHrs, ref _engineRunningHrs, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public string EngineOverhaulDate
        {
            get { return _engineOverhaulDate; }
            set
            {
                if (Set(() => EngineOverhaulDate, ref _engineOverhaulDate, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? PostOverhaulRunningHrs
        {
            get { return _postOverhaulRunningHrs; }
            set
            {
                if (Set(() => PostOverhaulRunningHrs, ref _postOverhaulRunningHrs, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? RoomTemperature
        {
            get { return _roomTemperature; }
            set
            {
                if (Set(() => RoomTemperature, ref _roomTemperature, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public double? ScavAirPressure
        {
            get { return _scavAirPressure; }
            set
            {
                if (Set(() => ScavAirPressure, ref _scavAirPressure, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? LOInletTemp
        {
            get { return _lOInletTemp; }
            set
            {
                if (Set(() => LOInletTemp, ref _lOInletTemp, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? LOOutletTemp
        {
            get { return _lOOutletTemp; }
            set
            {
                if (Set(() => LOOutletTemp, ref _lOOutletTemp, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public double? FWPressure
        {
            get { return _fWPressure; }
            set
            {
                if (Set(() => FWPressure, ref _fWPressure, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? FWInletTemp
        {
            get { return _fWInletTemp; }
            set
            {
                if (Set(() => FWInletTemp, ref _fWInletTemp, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? GovernorOutput
        {
            get { return _governorOutput; }
            set
            {
                if (Set(() => GovernorOutput, ref _governorOutput, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public double? FuelConsumption
        {
            get { return _fuelConsumption; }
            set
            {
                if (Set(() => FuelConsumption, ref _fuelConsumption, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public Lookup FuelType
        {
            get { return _fuelType; }
            set
            {
                if (Set(() => FuelType, ref _fuelType, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? FuelTemp
        {
            get { return _fuelTemp; }
            set
            {
                if (Set(() => FuelTemp, ref _fuelTemp, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? FuelViscosity
        {
            get { return _fuelViscosity; }
            set
            {
                if (Set(() => FuelViscosity, ref _fuelViscosity, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public double? SulphurContent
        {
            get { return _sulphurContent; }
            set
            {
                if (Set(() => SulphurContent, ref _sulphurContent, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? LOConsumption
        {
            get { return _lOConsumption; }
            set
            {
                if (Set(() => LOConsumption, ref _lOConsumption, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public double? SFOC
        {
            get { return _sFOC; }
            set
            {
                if (Set(() => SFOC, ref _sFOC, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? FuelLCV
        {
            get { return _fuelLCV; }
            set
            {
                if (Set(() => FuelLCV, ref _fuelLCV, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? ReactiveLoad
        {
            get { return _reactiveLoad; }
            set
            {
                if (Set(() => ReactiveLoad, ref _reactiveLoad, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? Current
        {
            get { return _current; }
            set
            {
                if (Set(() => Current, ref _current, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? MaxDesignLoad
        {
            get { return _maxDesignLoad; }
            set
            {
                if (Set(() => MaxDesignLoad, ref _maxDesignLoad, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        public int? CurrentMaxOperatingLoad
        {
            get { return _currentMaxOperatingLoad; }
            set
            {
                if (Set(() => CurrentMaxOperatingLoad, ref _currentMaxOperatingLoad, value))
                {
                    RaiseValuesChanged();
                }
            }
        }


        public int? Frequency
        {
            get { return _frequency; }
            set
            {
                if (Set(() => Frequency, ref _frequency, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        /// <summary>
        /// Replacing a list through these setters does not hook item events. DummyData subscribes
        /// only after it has filled each new list.
        /// </summary>
        public SpecialisedObservableCollection<TurboChargerEntity> TurboChargerList
        {
            get { return _turboChargerList; }
            set { Set(() => TurboChargerList, ref _turboChargerList, value); }
        }
        
        public SpecialisedObservableCollection<AirCoolerEntity> AirCoolerList
        {
            get { return _airCoolerList; }
            set { Set(() => AirCoolerList, ref _airCoolerList, value); }
        }

        public SpecialisedObservableCollection<CylinderEntity> CylinderList
        {
            get { return _cylinderList; }
            set { Set(() => CylinderList, ref _cylinderList, value);}
        }

        /// <summary>
        /// Set only in DummyData, after the cylinders are added. CalculateAverageValues uses its
        /// own local count and does not update this property.
        /// </summary>
        public int CylinderListCount
        {
            get { return _cylinderListCount; }
            set { Set(() => CylinderListCount, ref _cylinderListCount, value);}
        }

        /// <summary>
        /// The cylinder sum divided by the count. It becomes null if any cylinder's FiringPressure
        /// is null, because adding null to a decimal? yields null.
        /// </summary>
        public decimal? AverageFiringPressure
        {
            get { return _averageFiringPressure; }
            set { Set(() => AverageFiringPressure, ref _averageFiringPressure, value);}
        }

        /// <summary>
        /// With generator 1 sample data this is (42+44+43+44+45)/5 = 218/5 = 43.6; with generator 2
        /// it is 217/5 = 43.4.
        /// </summary>
        public decimal? AverageCompressedPressure
        {
            get { return _averageCompressedPressure; }
            set { Set(() => AverageCompressedPressure, ref _averageCompressedPressure, value);}
        }

        /// <summary>
        /// With generator 2 sample data this is (420+440+460+440+440)/5 = 2200/5 = 440.
        /// </summary>
        public decimal? AverageExhaustGas
        {
            get { return _averageExhaustGas; }
            set { Set(() => AverageExhaustGas, ref _averageExhaustGas, value);}
        }

        public SpecialisedObservableCollection<decimal> FiringPressurePositiveDifferenceList
        {
            get { return _firingPressurePositiveDifferenceList; }
            set { Set(() => FiringPressurePositiveDifferenceList, ref _firingPressurePositiveDifferenceList, value); }
        }

        public SpecialisedObservableCollection<decimal> FiringPressureNegativeDifferenceList
        {
            get { return _firingPressureNegativeDifferenceList; }
            set { Set(() => FiringPressureNegativeDifferenceList, ref _firingPressureNegativeDifferenceList, value); }
        }

        public SpecialisedObservableCollection<decimal> ExhaustTemperaturePositiveDifferenceList
        {
            get { return _exhaustTemperaturePositiveDifferenceList; }
            set { Set(() => ExhaustTemperaturePositiveDifferenceList, ref _exhaustTemperaturePositiveDifferenceList, value); }
        }
        
        public SpecialisedObservableCollection<decimal> ExhaustTemperatureNegativeDifferenceList
        {
            get { return _exhaustTemperatureNegativeDifferenceList; }
            set { Set(() => ExhaustTemperatureNegativeDifferenceList, ref _exhaustTemperatureNegativeDifferenceList, value); }
        }

        /// <summary>
        /// With generator 1 sample data the bounds are -5 and 3; with generator 2 they are -4 and
        /// 3.
        /// </summary>
        public decimal? PressureAxisMaxValue
        {
            get { return _pressureAxisMaxValue; }
            set { Set(() => PressureAxisMaxValue, ref _pressureAxisMaxValue, value); }
        }

        public decimal? PressureAxisMinValue
        {
            get { return _pressureAxisMinValue; }
            set { Set(() => PressureAxisMinValue, ref _pressureAxisMinValue, value); }
        }

        public decimal? TemperatureAxisMaxValue
        {
            get { return _temperatureAxisMaxValue; }
            set { Set(() => TemperatureAxisMaxValue, ref _temperatureAxisMaxValue, value); }
        }

        public decimal? TemperatureAxisMinValue
        {
            get { return _temperatureAxisMinValue; }
            set { Set(() => TemperatureAxisMinValue, ref _temperatureAxisMinValue, value); }
        }

        // PRE-DEFINED VALUES

        public string RatedPowerAlternator
        {
            get { return _ratedPowerAlternator; }
            set { Set(() => RatedPowerAlternator, ref _ratedPowerAlternator, value); }
        }

        public string CylinderCount
        {
            get { return _cylinderCount; }
            set { Set(() => CylinderCount, ref _cylinderCount, value); }
        }

        public string Bore
        {
            get { return _bore; }
            set { Set(() => Bore, ref _bore, value); }
        }

        public string Stroke
        {
            get { return _stroke; }
            set { Set(() => Stroke, ref _stroke, value); }
        }

        public string MCR
        {
            get { return _mCR; }
            set { Set(() => MCR, ref _mCR, value); }
        }

        public string Voltage
        {
            get { return _voltage; }
            set { Set(() => Voltage, ref _voltage, value); }
        }

        public string RPMPredefined
        {
            get { return _rPMPredefined; }
            set { Set(() => RPMPredefined, ref _rPMPredefined, value); }
        }

        public string FrequencyPredefined
        {
            get { return _frequencyPredefined; }
            set { Set(() => FrequencyPredefined, ref _frequencyPredefined, value); }
        }

        public bool IsGeneratorSelected
        {
            get { return _isGeneratorSelected; }
            set
            {
                if (Set(() => IsGeneratorSelected, ref _isGeneratorSelected, value))
                {
                    // Unlike RaiseValuesChanged, there is no AddIsDirty here. Changing the
                    // selection notifies the owner without adding a dirty mark.
                    if (ValuesChanged != null)
                    {
                        ValuesChanged();
                    }
                }
            }
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// The header becomes "MAIN GENERATOR n", so index 2 gives "MAIN GENERATOR 2".
        /// generatorIndex also picks the cylinder set in DummyData, and only 1 and 2 have one.
        /// </summary>
        public MainGeneratorTabViewModel(INavigationContext context, int generatorIndex, VesselPerformanceViewModel monthlyPerformanceEntity, bool canChangeTabOnDirty) 
            : base(context, string.Format("MAIN GENERATOR {0}", generatorIndex), canChangeTabOnDirty)
        {
            // Data is loaded only for an entity that has a PerformanceId. Otherwise the lists and
            // readings stay null, and the null checks in Cleanup skip them.
            if (monthlyPerformanceEntity != null && monthlyPerformanceEntity.PerformanceId != null)
            {
                // Apart from this check the entity is never read; all values come from DummyData.
                DummyData(generatorIndex);
            }
        }

        /// <summary>
        /// This constructor uses the design navigation context and the base overload that takes no
        /// canChangeTabOnDirty value.
        /// </summary>
        public MainGeneratorTabViewModel()
            : base(NavigationContext.DesignContext(), "MAIN GENERATOR")
        {
            // DUMMY DATA
            if (IsInDesignMode)
            {
                // In design mode the view shows the generator 1 sample set.
                DummyData(1);
                
            }
        }

        #endregion

        #region METHODS
        
        /// <summary>
        /// Rebuilds the exhaust deviation lists from the sum and count that CalculateAverageValues
        /// passes in, rather than from AverageExhaustGas. The parameter names shadow the fields
        /// with the same names, so the field _cylinderListCount is not used here. A non-null
        /// CylinderList and a non-zero count are expected.
        /// </summary>
        private void OnAverageExhaustTemperatureChanged(decimal? _exhaustTemperatureSum, int _cylinderListCount)
        {
            // A decimal? divided by an int is a decimal division, so a fractional average such as
            // 2201 / 5 = 440.2 is kept. A null sum gives a null average, and then every deviation
            // becomes zero.
            decimal? _averageExhaustTemperature = _exhaustTemperatureSum / _cylinderListCount;
            
            ExhaustTemperaturePositiveDifferenceList = new SpecialisedObservableCollection<decimal>();
            ExhaustTemperatureNegativeDifferenceList = new SpecialisedObservableCollection<decimal>();

            // One pass per cylinder keeps both lists aligned with CylinderList by index.
            foreach (CylinderEntity cylinderEntity in CylinderList)
            {
                // Same sign rule as firing pressure. Generator 1 sample temperatures 430, 450,
                // 460, 440 and 440 average 2220 / 5 = 444, giving deviations 14, -6, -16, 4 and 4.
                // A null ExhaustGasTemp gives a deviation of zero.
                decimal _exhaustTempDifference = (_averageExhaustTemperature - cylinderEntity.ExhaustGasTemp).GetValueOrDefault();

                // A deviation of exactly zero takes the else branch, so both lists get zero for
                // that cylinder. With generator 2 samples (average 440), cylinders 2, 4 and 5 go
                // this way.
                if (_exhaustTempDifference > decimal.Zero)
                {
                    ExhaustTemperaturePositiveDifferenceList.Add(_exhaustTempDifference);
                    ExhaustTemperatureNegativeDifferenceList.Add(decimal.Zero);
                }
                else
                {
                    ExhaustTemperaturePositiveDifferenceList.Add(decimal.Zero);
                    ExhaustTemperatureNegativeDifferenceList.Add(_exhaustTempDifference);
                }
            }
        }

        /// <summary>
        /// Rebuilds the firing pressure deviation lists from AverageFiringPressure, so
        /// CalculateAverageValues has to set that property first. It then chooses whole-number axis
        /// bounds that enclose the largest deviation on each side. The method needs a non-empty
        /// CylinderList, because Min and Max on an empty decimal sequence throw
        /// InvalidOperationException.
        /// </summary>
        private void OnAverageFiringPressureChanged()
        {
            // This widening step applies only when rounding has landed inside the data range.
            int buffer = 1;

            // New instances on each run keep old deviations from mixing with new ones, and the
            // setters swap in the fresh collections.
            FiringPressurePositiveDifferenceList = new SpecialisedObservableCollection<decimal>();
            FiringPressureNegativeDifferenceList = new SpecialisedObservableCollection<decimal>();
            
            foreach (CylinderEntity cylinderEntity in CylinderList)
            {
                // Deviation is average minus reading, so a positive value means the cylinder is
                // below average. With generator 1 sample data the average is 494 / 5 = 98.8,
                // giving 0.8, -4.2, -1.2, 2.8 and 1.8. A null FiringPressure makes the difference
                // null, which is then taken as zero.
                decimal _firingPressureDifference = (AverageFiringPressure - cylinderEntity.FiringPressure).GetValueOrDefault();

                if (_firingPressureDifference > decimal.Zero)
                {
                    FiringPressurePositiveDifferenceList.Add(_firingPressureDifference);
                    FiringPressureNegativeDifferenceList.Add(decimal.Zero);
                }
                else
                {
                    FiringPressurePositiveDifferenceList.Add(decimal.Zero);
                    FiringPressureNegativeDifferenceList.Add(_firingPressureDifference);
                }
            }

            // Each cylinder adds a zero to one of the two lists, so minValue is never above zero
            // and maxValue is never below it. If no cylinder reads below average, maxValue is 0.
            decimal minValue = FiringPressureNegativeDifferenceList.Min();
            decimal maxValue = FiringPressurePositiveDifferenceList.Max();

            // Math.Round on decimal rounds half to even by default, so 2.5 becomes 2. With the
            // sample data, -4.2 rounds to -4 and is lowered below, while 2.8 rounds to 3 and is kept.
            PressureAxisMinValue = Math.Round(minValue);

            // The buffer of 1 is applied only when rounding moved the bound inside the value. For
            // example, a max of 2.3 rounds to 2, which is below 2.3, so the axis max becomes 3. A
            // min of -4.2 rounds to -4, which is above -4.2, so it becomes -5.
            if (PressureAxisMinValue > minValue)
            {
                // Math.Round leaves a whole value unchanged, so an exact minimum such as -4.0 gets
                // no buffer.
                PressureAxisMinValue -= buffer;
            }

            // With generator 2 sample data the max of 2.2 rounds to 2, which is below 2.2, so the
            // max becomes 3. Its min of -3.8 rounds to -4, which is already below -3.8, so it
            // stays -4.
            PressureAxisMaxValue = Math.Round(maxValue);
            
            if (PressureAxisMaxValue < maxValue)
            {
                PressureAxisMaxValue += buffer;
            }
        }

        /// <summary>
        /// Fills the tab with fixed sample values. generatorIndex changes only the cylinder
        /// readings; every other section is the same for each generator. The cylinders are added
        /// and hooked up before CalculateAverageValues runs at the end.
        /// </summary>
        private void DummyData(int generatorIndex)
        {
            #region TAB HEADER

            RatedPowerAlternator = "950 kW @ 720 RPM";
            RPMPredefined = "720";
            CylinderCount = "6";
            Bore = "210";
            Stroke = "320";
            MCR = "200 bar";
            // Voltage and FrequencyPredefined are set to empty strings rather than left null.
            Voltage = "";
            FrequencyPredefined = "";

            #endregion

            #region ENGINE PERFORMANCE

            // The backing fields are written directly, so neither Set nor RaiseValuesChanged runs.
            // Loading sample data does not call AddIsDirty or ValuesChanged, and these assignments
            // raise no notification.
            _engineRPM = 720;
            _engineRunningHrs = 56189;
            _engineOverhaulDate = "24 Mar 2017";
            _postOverhaulRunningHrs = 1680;
            _roomTemperature = 18;
            _scavAirPressure = 1.5;
            _lOInletTemp = 18;

            _lOOutletTemp = 60;
            _fWPressure = 3.43;
            _fWInletTemp = 72;
            
            _fuelConsumption = 1.6;

            _sulphurContent = 2.8;
            _lOConsumption = 12;
            // SFOC starts at zero, not null.
            _sFOC = 0;
            
            _reactiveLoad = 400;
            _current = 430;
            _maxDesignLoad = 400;
            _currentMaxOperatingLoad = 320;
            _frequency = 60;

            #endregion

            #region TURBO CHARGER

            // Each turbo charger item wraps a new, empty VesPerformanceTurboCharger; the
            // initializer sets only Index and RPM.
            TurboChargerList = new SpecialisedObservableCollection<TurboChargerEntity>();

            TurboChargerList.Add(new TurboChargerEntity(new VesPerformanceTurboCharger())
                {Index = 1, RPM = 600});
            TurboChargerList.Add(new TurboChargerEntity(new VesPerformanceTurboCharger())
                {Index = 2, RPM = 650});
            TurboChargerList.Add(new TurboChargerEntity(new VesPerformanceTurboCharger())
                { Index = 3, RPM = 700 });
            
            // ToList makes a copy only so List.ForEach can be used. Subscribing after the items
            // are built means setting Index and RPM in the initializers cannot reach
            // RaiseValuesChanged.
            TurboChargerList.ToList().ForEach(x => x.ValueChanged += RaiseValuesChanged);

            #endregion

            #region AIR COOLER

            AirCoolerList = new SpecialisedObservableCollection<AirCoolerEntity>();

            // Same pattern as the turbo chargers: an empty model, Index plus two readings in the
            // initializer, and events hooked afterwards.
            AirCoolerList.Add(new AirCoolerEntity(new VesPerformanceAirCooler())
                {Index = 1, PressureDrop = (decimal) (3.43), ScavAirTempOutlet = 18});
            AirCoolerList.Add(new AirCoolerEntity(new VesPerformanceAirCooler())
                {Index = 2, PressureDrop = (decimal) (8.03), ScavAirTempOutlet = 70});

            AirCoolerList.ToList().ForEach(x => x.ValueChanged += RaiseValuesChanged);

            #endregion

            #region CYLINDERS

            // Only indices 1 and 2 have cylinder data. For any other index CylinderList is never
            // assigned and stays null, and CalculateAverageValues then skips its work.
            if (generatorIndex == 1)
            {
                CylinderList = new SpecialisedObservableCollection<CylinderEntity>();
                
                // These generator 1 values feed the worked numbers in the deviation comments.
                CylinderList.Add(new CylinderEntity(new VesPerformanceCylinder())
                {
                    Index = 1,

                    FiringPressure = 98,
                    CompPressure = 42,
                    JCWOutlet = 74,
                    ExhaustGasTemp = 430,

                    FuelRack = 20
                });

                CylinderList.Add(new CylinderEntity(new VesPerformanceCylinder())
                {
                    Index = 2,

                    FiringPressure = 103,
                    CompPressure = 44,
                    JCWOutlet = 75,
                    ExhaustGasTemp = 450,

                    FuelRack = 21
                });

                CylinderList.Add(new CylinderEntity(new VesPerformanceCylinder())
                {
                    Index = 3,

                    FiringPressure = 100,
                    CompPressure = 43,
                    JCWOutlet = 76,
                    ExhaustGasTemp = 460,
                    
                    FuelRack = 20
                });

                CylinderList.Add(new CylinderEntity(new VesPerformanceCylinder())
                {
                    Index = 4,
                    
                    FiringPressure = 96,
                    CompPressure = 44,
                    JCWOutlet = 76,
                    ExhaustGasTemp = 440,

                    FuelRack = 21
                });

                CylinderList.Add(new CylinderEntity(new VesPerformanceCylinder())
                {
                    Index = 5,
                    
                    FiringPressure = 97,
                    CompPressure = 45,
                    JCWOutlet = 76,
                    ExhaustGasTemp = 440,

                    FuelRack = 21
                });

                // Count here is the LINQ extension on the collection, which gives five for both
                // sample sets.
                CylinderListCount = CylinderList.Count();

                // Cylinders are hooked to OnCylinderValuesChanged instead of RaiseValuesChanged,
                // so an edit recomputes the averages and chart data before the owner is told.
                CylinderList.ToList().ForEach(x => x.ValueChanged += OnCylinderValuesChanged);
            }
            else if (generatorIndex == 2)
            {
                CylinderList = new SpecialisedObservableCollection<CylinderEntity>();

                CylinderList.Add(new CylinderEntity(new VesPerformanceCylinder())
                {
                    Index = 1,

                    FiringPressure = 100,
                    CompPressure = 43,
                    JCWOutlet = 72,
                    ExhaustGasTemp = 420,

                    FuelRack = 22
                });

                CylinderList.Add(new CylinderEntity(new VesPerformanceCylinder())
                {
                    Index = 2,

                    FiringPressure = 98,
                    CompPressure = 44,
                    JCWOutlet = 74,
                    ExhaustGasTemp = 440,
                    
                    FuelRack = 20
                });

                CylinderList.Add(new CylinderEntity(new VesPerformanceCylinder())
                {
                    Index = 3,

                    FiringPressure = 94,
                    CompPressure = 44,
                    JCWOutlet = 73,
                    ExhaustGasTemp = 460,
                    
                    FuelRack = 20
                });

                CylinderList.Add(new CylinderEntity(new VesPerformanceCylinder())
                {
                    Index = 4,

                    FiringPressure = 95,
                    CompPressure = 43,
                    JCWOutlet = 73,
                    ExhaustGasTemp = 440,
                    
                    FuelRack = 20
                });

                CylinderList.Add(new CylinderEntity(new VesPerformanceCylinder())
                {
                    Index = 5,

                    FiringPressure = 94,
                    CompPressure = 43,
                    JCWOutlet = 73,
                    ExhaustGasTemp = 440,
                    
                    FuelRack = 20
                });

                CylinderListCount = CylinderList.Count();

                CylinderList.ToList().ForEach(x => x.ValueChanged += OnCylinderValuesChanged);
            }

            // Called for every index. Its own guard skips the work when there are no cylinders.
            CalculateAverageValues();

            #endregion
        }

        /// <summary>
        /// Sums firing pressure, compression pressure and exhaust temperature over the cylinders,
        /// divides each sum by the count, and refreshes the dependent chart data.
        /// AverageFiringPressure has to be assigned before OnAverageFiringPressureChanged reads it.
        /// </summary>
        private void CalculateAverageValues()
        {
            // This check prevents division by zero, and the Min/Max failure in
            // OnAverageFiringPressureChanged, when there are no cylinders. A null or empty list
            // leaves every average and list as it was.
            if (CylinderList != null && CylinderList.Any())
            {
                // The sums start at zero (new decimal() is 0) but are nullable. Once any reading
                // is null, that sum stays null for the rest of the loop, so one missing value
                // makes that average null.
                decimal? _firingPressureSum = new decimal();
                decimal? _compressedPressureSum = new decimal();
                decimal? _exhaustTemperatureSum = new decimal();

                // A local variable, separate from the field with the same name.
                int _cylinderListCount;

                _cylinderListCount = CylinderList.Count();

                foreach (CylinderEntity cylinderEntity in CylinderList)
                {
                    _firingPressureSum += cylinderEntity.FiringPressure;
                    _compressedPressureSum += cylinderEntity.CompPressure;
                    _exhaustTemperatureSum += cylinderEntity.ExhaustGasTemp;
                }

                // With generator 2 sample data this is (100+98+94+95+94)/5 = 481/5 = 96.2.
                AverageFiringPressure = _firingPressureSum / _cylinderListCount;
                OnAverageFiringPressureChanged();

                AverageCompressedPressure = _compressedPressureSum / _cylinderListCount;
                
                AverageExhaustGas = _exhaustTemperatureSum / _cylinderListCount;
                // The sum is passed rather than AverageExhaustGas, and the called method divides
                // again to reach the same average.
                OnAverageExhaustTemperatureChanged(_exhaustTemperatureSum, _cylinderListCount);
            }
        }

        /// <summary>
        /// Handles each cylinder's ValueChanged. It recomputes first, so the updated averages are
        /// in place when ValuesChanged fires.
        /// </summary>
        private void OnCylinderValuesChanged()
        {
            CalculateAverageValues();
            RaiseValuesChanged();
        }

        /// <summary>
        /// Shared exit for edits, called by the editable property setters, by turbo charger and air
        /// cooler item events, and after a cylinder recalculation.
        /// </summary>
        private void RaiseValuesChanged()
        {
            // AddIsDirty runs before the delegate, so whatever it records is already in place when
            // a ValuesChanged handler runs.
            AddIsDirty();

            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }
        
        #endregion
        
        #region UNBIND EVENTS

        /// <summary>
        /// Tears down each of the seven collections and clears FuelType, then calls the base
        /// Cleanup last. Every block checks for null first, because a tab built without a
        /// PerformanceId never creates these collections.
        /// </summary>
        public override void Cleanup()
        {
            if (TurboChargerList != null)
            {
                // The order for each collection is: CleanupItems while the items are still
                // present, then Clear, then Cleanup on the collection itself, then drop the
                // reference through the property setter.
                TurboChargerList.CleanupItems();
                TurboChargerList.Clear();
                TurboChargerList.Cleanup();
                TurboChargerList = null;
            }

            if (AirCoolerList != null)
            {
                AirCoolerList.CleanupItems();
                AirCoolerList.Clear();
                AirCoolerList.Cleanup();
                AirCoolerList = null;
            }

            if (CylinderList != null)
            {
                CylinderList.CleanupItems();
                CylinderList.Clear();
                CylinderList.Cleanup();
                CylinderList = null;
            }

            if (FiringPressurePositiveDifferenceList != null)
            {
                FiringPressurePositiveDifferenceList.CleanupItems();
                FiringPressurePositiveDifferenceList.Clear();
                FiringPressurePositiveDifferenceList.Cleanup();
                FiringPressurePositiveDifferenceList = null;
            }

            if (ExhaustTemperaturePositiveDifferenceList != null)
            {
                ExhaustTemperaturePositiveDifferenceList.CleanupItems();
                ExhaustTemperaturePositiveDifferenceList.Clear();
                ExhaustTemperaturePositiveDifferenceList.Cleanup();
                ExhaustTemperaturePositiveDifferenceList = null;
            }

            if (ExhaustTemperatureNegativeDifferenceList != null)
            {
                ExhaustTemperatureNegativeDifferenceList.CleanupItems();
                ExhaustTemperatureNegativeDifferenceList.Clear();
                ExhaustTemperatureNegativeDifferenceList.Cleanup();
                ExhaustTemperatureNegativeDifferenceList = null;
            }

            if (FiringPressureNegativeDifferenceList != null)
            {
                FiringPressureNegativeDifferenceList.CleanupItems();
                FiringPressureNegativeDifferenceList.Clear();
                FiringPressureNegativeDifferenceList.Cleanup();
                FiringPressureNegativeDifferenceList = null;
            }

            // Setting FuelType to null goes through its setter, which calls RaiseValuesChanged,
            // and so AddIsDirty and ValuesChanged, if Set returns true.
            if (FuelType != null)
            {
                FuelType = null;
            }

            // The base cleanup runs last, after this class has released its own collections.
            base.Cleanup();
        }

        #endregion
    }
}

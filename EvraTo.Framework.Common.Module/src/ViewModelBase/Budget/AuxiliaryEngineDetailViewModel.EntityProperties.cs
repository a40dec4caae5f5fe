/*
 * Wraps an AuxiliaryEngineDetail entity for editing and adds a chain of budget figures for
 * auxiliary engine lube oil. The four identifier and type properties read and write straight
 * through to Entity. The remaining properties keep their values in backing fields, and each setter
 * pushes recalculated values forward when Set reports a change. Ratings feed
 * KiloGramPerDayPerEngine, and genset counts with DaysAtSea feed GeneratorDaysInService; both meet
 * in KiloGramPerYear, which flows on to Litres and the yearly and daily costs. BudgetYear and
 * BudgetMonth fix the day count used along the way, so they must be set before the figures that
 * depend on it.
 */
using System;
using System.ComponentModel;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class AuxiliaryEngineDetailViewModel : BaseEntityWrapper<AuxiliaryEngineDetail>
    {

        #region Private Field
        #endregion

        #region WrapperProperty
        /// <summary>
        /// Pass-through to the entity: reads give null and writes are ignored while Entity is null.
        /// A differing value is stored and AddConditionalIsDirty is called. PropertyChanged is
        /// raised on every write that has an entity, even when the value is unchanged. The other
        /// three entity properties follow the same pattern.
        /// </summary>
        public string LubOilId
        {
            get { return Entity != null ? Entity.LubOilId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LubOilId, value))
                    {
                        Entity.LubOilId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LubOilId);
                }
            }
        }

        public string EngineOilTypeId
        {
            get { return Entity != null ? Entity.EngineOilTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EngineOilTypeId, value))
                    {
                        Entity.EngineOilTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EngineOilTypeId);
                }
            }
        }

        public string EngineOilType
        {
            get { return Entity != null ? Entity.EngineOilType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EngineOilType, value))
                    {
                        Entity.EngineOilType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EngineOilType);
                }
            }
        }

        public string AuxiliaryEngineDetailId
        {
            get { return Entity != null ? Entity.AuxiliaryEngineDetailId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxiliaryEngineDetailId, value))
                    {
                        Entity.AuxiliaryEngineDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxiliaryEngineDetailId);
                }
            }
        }
        #endregion

        /// <summary>
        /// Wraps an existing entity with dirty marking switched on from the start.
        /// </summary>
        public AuxiliaryEngineDetailViewModel(AuxiliaryEngineDetail entity, INavigationContext context) : this(entity, context, true)
        { }

        /// <summary>
        /// Existing entity: passes false as the third base argument, unlike the constructor that
        /// builds a new entity.
        /// </summary>
        public AuxiliaryEngineDetailViewModel(AuxiliaryEngineDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public AuxiliaryEngineDetailViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Creates a fresh AuxiliaryEngineDetail and passes true as the third base argument; the
        /// single-argument form above defaults isStartMarkingDirty to true.
        /// </summary>
        public AuxiliaryEngineDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AuxiliaryEngineDetail(), context, true, isStartMarkingDirty, true) { }

        public AuxiliaryEngineDetailViewModel() : base() { }

        #region Private Method
        #endregion

        #region Wrapper Property
        /// <summary>
        /// Sets _noOfDays, the day count behind GeneratorDaysInService and the daily cost. Nothing
        /// downstream is recalculated here, so a new count only takes effect when DaysAtSea, a
        /// genset count or the yearly cost next changes.
        /// </summary>
        public decimal BudgetMonth
        {
            get
            {
                return _budgetMonth;
            }
            set
            {
                if (Set(() => BudgetMonth, ref _budgetMonth, value))
                {
                    // Month 12 takes the full length of _budgetYear, so BudgetYear must already
                    // hold the right year. For example, 2024 gives 366 and 2023 gives 365.
                    if (BudgetMonth == 12)
                    {
                        if (DateTime.IsLeapYear(_budgetYear))
                        {
                            _noOfDays = 366;
                        }
                        else
                        {
                            _noOfDays = 365;
                        }
                    }
                    else
                    {
                        // Any other month counts 30 days per month, so month 6 gives 180.
                        _noOfDays = BudgetMonth * 30;
                    }
                }
            }
        }

        /// <summary>
        /// Changing the year does not redo the day count, so set it before BudgetMonth.
        /// </summary>
        public int BudgetYear
        {
            get
            {
                return _budgetYear;
            }
            set
            {
                Set(() => BudgetYear, ref _budgetYear, value);
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                Set(() => Description, ref _description, value);
            }
        }

        /// <summary>
        /// A change here or to NonContinousRating recomputes KiloGramPerDayPerEngine from both
        /// ratings and GPerKWHR. Lifted decimal arithmetic leaves the result null while either
        /// rating is null.
        /// </summary>
        public decimal? MaximumContinuousRatingGenset
        {
            get
            {
                return _maximumContinuousRatingGenset;
            }
            set
            {
                int kWattHrToKWatt = 100;
                int hrToDay = 24;
                int kgToTonnes = 1000;

                if (Set(() => MaximumContinuousRatingGenset, ref _maximumContinuousRatingGenset, value))
                {
                    // Example: 1000 × GPerKWHR 0.8 × (85 / 100) × 24 / 1000 gives 16.32, so a
                    // rating of 85 scales the result by 0.85.
                    KiloGramPerDayPerEngine = (MaximumContinuousRatingGenset * GPerKWHR * (NonContinousRating / kWattHrToKWatt) * hrToDay) / kgToTonnes;
                }
            }
        }

        public decimal? NonContinousRating
        {
            get
            {
                return _nonContinousRating;
            }
            set
            {
                int kWattHrToKWatt = 100;
                int hrToDay = 24;
                int kgToTonnes = 1000;


                // Same formula as the maximum-rating setter, so whichever of the two is set last
                // produces the value.
                if (Set(() => NonContinousRating, ref _nonContinousRating, value))
                {
                    KiloGramPerDayPerEngine = (MaximumContinuousRatingGenset * GPerKWHR * (NonContinousRating / kWattHrToKWatt) * hrToDay) / kgToTonnes;
                }
            }
        }

        public decimal? AverageKiloWattLoadForVesselAtSea
        {
            get
            {
                return _averageKiloWattLoadForVesselAtSea;
            }
            set
            {
                Set(() => AverageKiloWattLoadForVesselAtSea, ref _averageKiloWattLoadForVesselAtSea, value);
            }
        }
        public decimal? AverageKiloWattLoadInPort
        {
            get
            {
                return _averageKiloWattLoadInPort;
            }
            set
            {
                Set(() => AverageKiloWattLoadInPort, ref _averageKiloWattLoadInPort, value);
            }
        }

        public decimal? KiloGramPerDayPerEngine
        {
            get
            {
                return _kiloGramPerDayPerEngine;
            }
            set
            {
                if (Set(() => KiloGramPerDayPerEngine, ref _kiloGramPerDayPerEngine, value))
                {
                    // Multiplies by GeneratorDaysInService, and null on either side gives a null
                    // yearly figure. Example: 565 × 16.32 = 9220.8.
                    KiloGramPerYear = GeneratorDaysInService * KiloGramPerDayPerEngine;
                }
            }
        }

        /// <summary>
        /// The in-port count, together with GensetRunningAtSea and DaysAtSea, drives
        /// GeneratorDaysInService.
        /// </summary>
        public decimal? GensetRunningAtPort
        {
            get
            {
                return _gensetRunningAtPort;
            }
            set
            {
                if (Set(() => GensetRunningAtPort, ref _gensetRunningAtPort, value))
                {
                    // Null inputs count as 0, and port days are whatever remains of _noOfDays
                    // after DaysAtSea. Example: 2 at sea × 200 days + 1 in port × (365 − 200) =
                    // 565.
                    GeneratorDaysInService = ((GensetRunningAtSea.GetValueOrDefault() * DaysAtSea.GetValueOrDefault()) + GensetRunningAtPort.GetValueOrDefault() * (_noOfDays - DaysAtSea.GetValueOrDefault()));
                }
            }
        }

        public decimal? GensetRunningAtSea
        {
            get
            {
                return _gensetRunningAtSea;
            }
            set
            {
                if (Set(() => GensetRunningAtSea, ref _gensetRunningAtSea, value))
                {
                    // Same formula as in the port and DaysAtSea setters, so any change to it has
                    // to be made in all three.
                    GeneratorDaysInService = ((GensetRunningAtSea.GetValueOrDefault() * DaysAtSea.GetValueOrDefault()) + GensetRunningAtPort.GetValueOrDefault() * (_noOfDays - DaysAtSea.GetValueOrDefault()));
                }
            }
        }

        public decimal? DaysAtSea
        {
            get
            {
                return _daysAtSea;
            }
            set
            {
                if (Set(() => DaysAtSea, ref _daysAtSea, value))
                {
                    GeneratorDaysInService = ((GensetRunningAtSea.GetValueOrDefault() * DaysAtSea.GetValueOrDefault()) + GensetRunningAtPort.GetValueOrDefault() * (_noOfDays - DaysAtSea.GetValueOrDefault()));
                }
            }
        }

        /// <summary>
        /// When this changes, KiloGramPerYear is recomputed from it and KiloGramPerDayPerEngine.
        /// </summary>
        public decimal? GeneratorDaysInService
        {
            get
            {
                return _generatorDaysInService;
            }
            set
            {
                if (Set(() => GeneratorDaysInService, ref _generatorDaysInService, value))
                {
                    // This is the second route into KiloGramPerYear. The yearly kilograms follow
                    // whichever of the day count or the daily rate changed last.
                    KiloGramPerYear = GeneratorDaysInService * KiloGramPerDayPerEngine;
                }
            }
        }

        public decimal? KiloGramPerYear
        {
            get
            {
                return _kiloGramPerYear;
            }
            set
            {
                if (Set(() => KiloGramPerYear, ref _kiloGramPerYear, value))
                {
                    // A zero conversion factor gives 0 litres instead of dividing by zero.
                    // Example: 9220.8 / 0.9 ≈ 10245.33.
                    Litres = EotKgtoLiterConversionFactor == 0 ? 0 : KiloGramPerYear / EotKgtoLiterConversionFactor;
                }
            }
        }

        public decimal? Litres
        {
            get
            {
                return _litres;
            }
            set
            {
                // Yearly consumption for lube oil
                if (Set(() => Litres, ref _litres, value))
                {
                    // Prices the yearly litres at USDPerLiter, which carries the chain on into the
                    // daily cost. Example: 10000 litres × 2 = 20000.
                    PerYearUnitedStatesDollar = Litres * USDPerLiter;
                }
            }
        }

        public decimal? PerYearUnitedStatesDollar
        {
            get
            {
                return _perYearUnitedStatesDollar;
            }
            set
            {
                // Daily consumption for lube oil
                if (Set(() => PerYearUnitedStatesDollar, ref _perYearUnitedStatesDollar, value))
                {
                    // While no BudgetMonth is set the day count is 0 and the daily cost is 0, as
                    // for the main engine. Example: 3650 over 365 days gives 10 per day.
                    PerDayUnitedStatesDollar = _noOfDays == 0 ? 0 : PerYearUnitedStatesDollar / _noOfDays;
                }
            }
        }

        /// <summary>
        /// End of the chain: nothing is derived from this value, and a direct assignment is
        /// overwritten the next time the yearly cost changes.
        /// </summary>
        public decimal? PerDayUnitedStatesDollar
        {
            get
            {
                return _perDayUnitedStatesDollar;
            }
            set
            {
                Set(() => PerDayUnitedStatesDollar, ref _perDayUnitedStatesDollar, value);
            }
        }
        #endregion
    }
}

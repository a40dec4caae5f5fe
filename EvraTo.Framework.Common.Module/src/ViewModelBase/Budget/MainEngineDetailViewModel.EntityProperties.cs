/*
 * Keeps a main engine detail record's values for a budget view and derives a chain of figures from
 * them. Four text properties read from and write to the wrapped entity. The calculated properties
 * hold their own values, and each setter recalculates the next figure only when its value actually
 * changes. A change can cascade through that chain. MCR sets the rated kilowatts, which set
 * kilograms per day and per year. Kilograms per year set litres, litres set cost per year, and
 * cost per year sets cost per day. BudgetMonth and BudgetYear supply the day count that the
 * per-day cost is divided by.
 */
using System;

using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class MainEngineDetailViewModel : BaseEntityWrapper<MainEngineDetail>
    {

        #region Extended variables

        #endregion

        #region Original code
        /// <summary>
        /// Getters return null when no entity is wrapped, and setters do nothing then. A setter
        /// marks the record dirty only when the value differs from the entity's. It still raises
        /// change notification on every set, even when the value is unchanged.
        /// </summary>
        public string LubOilId { get { return Entity == null ? null : Entity.LubOilId; } set { if (Entity != null) { if (!Object.Equals(Entity.LubOilId, value)) { Entity.LubOilId = value; AddConditionalIsDirty();  } RaisePropertyChanged(() => LubOilId); } } } 
        public string EngineOilTypeId { get { return Entity == null ? null : Entity.EngineOilTypeId; } set { if (Entity != null) { if (!Object.Equals(Entity.EngineOilTypeId, value)) { Entity.EngineOilTypeId = value; AddConditionalIsDirty();  } RaisePropertyChanged(() => EngineOilTypeId); } } } 
        public string EngineOilType { get { return Entity == null ? null : Entity.EngineOilType; } set { if (Entity != null) { if (!Object.Equals(Entity.EngineOilType, value)) { Entity.EngineOilType = value; AddConditionalIsDirty();  } RaisePropertyChanged(() => EngineOilType); } } } 
        public string MainEngineDetailId { get { return Entity == null ? null : Entity.MainEngineDetailId; } set { if (Entity != null) { if (!Object.Equals(Entity.MainEngineDetailId, value)) { Entity.MainEngineDetailId = value; AddConditionalIsDirty();  } RaisePropertyChanged(() => MainEngineDetailId); } } } 
		/// <summary>
		/// This overload and the one that takes only a context pass true for isStartMarkingDirty.
		/// </summary>
		public MainEngineDetailViewModel(MainEngineDetail entity, INavigationContext context) : this(entity, context, true) 
		{
		}
		/// <summary>
		/// Wraps an existing entity and passes false as the third base argument, where the
		/// new-entity overload passes true.
		/// </summary>
		public MainEngineDetailViewModel(MainEngineDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
		}
		public MainEngineDetailViewModel(INavigationContext context) : this(context, true) 
		{
		}
		/// <summary>
		/// Creates a fresh MainEngineDetail for the base class to wrap.
		/// </summary>
		public MainEngineDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MainEngineDetail(), context, true, isStartMarkingDirty, true)
		{
		}
        /// <summary>
        /// Runs the base default constructor, so Entity is whatever the base leaves there.
        /// </summary>
        public MainEngineDetailViewModel()
        {
        }

        #endregion
        #region Custom methods
        #region MainEngineNCRRating OnPropertyChanged
        #endregion MainEngineNCRRating OnPropertyChanged
        #region GPerKWHR OnPropertyChanged
        #endregion GPerKWHR OnPropertyChanged
        #region USDPerLiter OnPropertyChanged
        #endregion USDPerLiter OnPropertyChanged

        #endregion Custom methods

        #region Calculated properties

        #region BudgetMonth
        /// <summary>
        /// The day count covers the year up to this month: month 12 gives a full year, and any
        /// other month gives month times 30. For example, 6 gives 180 days, and the per-day cost
        /// becomes PerYearUnitedStatesDollar / 180.
        /// </summary>
        public decimal BudgetMonth
        {
            get 
            {
                return _budgetMonth;
            }
            set
            {
                // Set returns true only on an actual change, so assigning the same month
                // recalculates nothing.
                if (Set(() => BudgetMonth, ref _budgetMonth, value))
                {
                    // On change of the month, the number of days is re-calculated.

                    if (this.BudgetMonth == 12)
                    {
                        // This reads the year stored at this moment. DateTime.IsLeapYear throws
                        // ArgumentOutOfRangeException for years outside 1 to 9999, so BudgetYear
                        // has to hold a valid year before the month is set to 12.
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
                        _noOfDays = this.BudgetMonth * 30;
                    }

                    // A month of 0 gives 0 days, and the per-day cost is then set to 0 instead of
                    // dividing.
                    if (_noOfDays == 0)
                        this.PerDayUnitedStatesDollar = 0;
                    else
                        this.PerDayUnitedStatesDollar = this.PerYearUnitedStatesDollar / _noOfDays;
                }
            }
        } 
        #endregion      

        #region BudgetYear
        /// <summary>
        /// Only stores the year: the day count and per-day cost change only when BudgetMonth next
        /// changes.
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
        #endregion

        #region MCR
        /// <summary>
        /// MCR acts as a percentage of the NCR rating. For example, a rating of 10000 and an MCR of
        /// 85 give (10000 / 100) * 85 = 8500.
        /// </summary>
        public decimal? MCR
        {
            get 
            {
                return _mCR;
            }
            set
            {
                int calValue = 100;
                if (Set(() => MCR, ref _mCR, value))
                {
                    // A null MCR makes the result null through lifted nullable arithmetic, and
                    // that null flows down the whole chain.
                    this.NonContinuousRatingKiloWatt = (this.MainEngineNCRRating / calValue) * this.MCR;
                }
            }
        } 
        #endregion      

        #region DaysAtSea
        /// <summary>
        /// Days at sea feed only the yearly kilograms, never the daily figure.
        /// </summary>
        public int? DaysAtSea
        {
            get
            {
                return _daysAtSea;
            }
            set
            {
                int hour = 24;
                int conversionFactor = 1000;

                if (Set(() => DaysAtSea, ref _daysAtSea, value))
                {
                    // For example, 8500 kW, a GPerKWHR of 1 and 300 days give 8500 * 1 * 300 * 24
                    // / 1000 = 61200.
                    this.KiloGramPerYear = ((this.NonContinuousRatingKiloWatt * this.GPerKWHR) * this.DaysAtSea * hour) / conversionFactor;
                }
            }
        } 
        #endregion      

        #region NonContinuousRatingKiloWatt
        /// <summary>
        /// The rated kilowatts drive both the daily and the yearly kilograms, so one change updates
        /// both.
        /// </summary>
        public decimal? NonContinuousRatingKiloWatt
        {
            get 
            {
                return _nonContinuousRatingKiloWatt;
            }
            set
            {
                int hour = 24;
                int conversionFactor = 1000;

                if (Set(() => NonContinuousRatingKiloWatt, ref _nonContinuousRatingKiloWatt, value))
                {
                    // With 8500 kW and a GPerKWHR of 1, this gives 8500 * 24 / 1000 = 204 per day.
                    this.KiloGramPerDay = ((this.NonContinuousRatingKiloWatt * this.GPerKWHR) * hour) / conversionFactor;
                    this.KiloGramPerYear = ((this.NonContinuousRatingKiloWatt * this.GPerKWHR) * this.DaysAtSea * hour) / conversionFactor;
                }
            }
        } 
        #endregion

        #region KiloGramPerDay
        public decimal? KiloGramPerDay
        {
            get 
            {
                return _kiloGramPerDay;
            }
            set
            {
                Set(() => KiloGramPerDay, ref _kiloGramPerDay, value);
            }
        } 
        #endregion

        #region KiloGramPerYear
        /// <summary>
        /// The yearly kilograms are turned into litres, which then drive the yearly cost.
        /// </summary>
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
                    // A conversion factor of 0 gives 0 litres instead of a DivideByZeroException.
                    if (this.EotKgtoLiterConversionFactor == 0)
                        this.Litres = 0;
                    else
                        this.Litres = (this.KiloGramPerYear / this.EotKgtoLiterConversionFactor);
                }
            }
        }
        #endregion

        #region Litres
        /// <summary>
        /// Litres times USDPerLiter gives the yearly cost, and that in turn sets the per-day cost.
        /// </summary>
        public decimal? Litres
        {
            get 
            {
                return _litres;
            }
            set
            {
                if (Set(() => Litres, ref _litres, value))
                {
                    this.PerYearUnitedStatesDollar = this.Litres * this.USDPerLiter;
                }
            }
        } 
        #endregion      

        #region PerYearUnitedStatesDollar
        public decimal? PerYearUnitedStatesDollar
        {
            get 
            {
                return _perYearUnitedStatesDollar;
            }
            set
            {
                if (Set(() => PerYearUnitedStatesDollar, ref _perYearUnitedStatesDollar, value))
                {
                    // This guards decimal division by zero when no month has been set. A later
                    // change to the day count recomputes the per-day cost in the BudgetMonth
                    // setter. For example, 90666.67 / 365 gives about 248.40 per day.
                    if (_noOfDays == 0)
                        this.PerDayUnitedStatesDollar = 0;
                    else
                        this.PerDayUnitedStatesDollar = this.PerYearUnitedStatesDollar / _noOfDays;
                }
            }
        } 
        #endregion      

        #region PerDayUnitedStatesDollar
        /// <summary>
        /// This is the last link in the chain: setting it triggers no further recalculation.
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
        
        #endregion Calculated properties
    }
}

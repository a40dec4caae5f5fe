/*
 * Wraps one operational budget detail row for binding, pairing members stored on the wrapped
 * entity with view-only benchmark and variance values held in local fields. Entity-backed setters
 * write through to the record, mark it dirty only when the value really changes, and raise a
 * change notice. View-only setters just store the value and notify. CalculateFields reads the
 * actual, budget and benchmark amounts and writes the variance members, with IsActualFlag choosing
 * actual or budget as the base figure. The constructor runs OnInitialised once to set
 * ActualForecastAmount from the dates, RCDays and ActualAmount; neither step runs again by itself
 * when its inputs change.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OperationalBudgetDetailViewModel : BaseEntityWrapper<OperationalBudgetDetail>
    {
        #region Private members

        /// <summary>
        /// Backing fields for view-only values; they are not stored on the wrapped entity, so
        /// changing them never marks the record dirty.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Chooses the base figure for CalculateFields: true compares ActualAmount, false compares
        /// BudgetAmount. It starts false, so variances are budget-based until a caller sets it.
        /// </summary>
        private bool _isActualFlag;
        /// <summary>
        /// Benchmark inputs come in actual and budget pairs for low, high, average and median;
        /// CalculateFields reads only the member of each pair that matches IsActualFlag.
        /// </summary>
        private decimal _actualLowAmount;
        private decimal _budgetLowAmount;
        private decimal _actualHighAmount;
        private decimal _budgetHighAmount;
        private decimal _actualAverageAmount;
        private decimal _budgetAverageAmount;
        private decimal _actualMedianAmount;
        private decimal _budgetMedianAmount;
        /// <summary>
        /// Results written by CalculateFields. They hold zero until it first runs, and keep their
        /// earlier values after inputs change until it runs again.
        /// </summary>
        private decimal _diffrenceAmount;
        private decimal _bCG;
        private decimal _aldaVan;
        private decimal _low;
        private decimal _high;
        private decimal _median;
        private decimal _average;
        private int _pageIndex;
        /// <summary>
        /// Nullable so that "no forecast" (a new record, a missing date or a null ActualAmount)
        /// stays distinct from a forecast of zero.
        /// </summary>
        private decimal? _actualForecastAmount;


        #endregion Private members

        #region Public methods

        /// <summary>
        /// Calculate fields.
        /// </summary>
        public void CalculateFields()
        {
            // IsActualFlag chooses which figure is compared: actual minus budget when set,
            // otherwise budget minus actual. Missing amounts count as zero, so actual 120 with no
            // budget gives 120.
            DiffrenceAmount = IsActualFlag ? (ActualAmount.GetValueOrDefault() - BudgetAmount.GetValueOrDefault()) : (BudgetAmount.GetValueOrDefault() - ActualAmount.GetValueOrDefault());
            // Each benchmark variance subtracts the benchmark from the chosen figure; for example
            // budget 100 and BCGAmount 90 give 10 when IsActualFlag is false.
            BCG = IsActualFlag ? (ActualAmount.GetValueOrDefault() - BCGAmount.GetValueOrDefault()) : (BudgetAmount.GetValueOrDefault() - BCGAmount.GetValueOrDefault());
            // Same shape as BCG, measured against AldaVanAmount; a null benchmark counts as zero,
            // so actual 50 with no AldaVanAmount gives 50 when IsActualFlag is true.
            AldaVan = IsActualFlag ? (ActualAmount.GetValueOrDefault() - AldaVanAmount.GetValueOrDefault()) : (BudgetAmount.GetValueOrDefault() - AldaVanAmount.GetValueOrDefault());

            // The low, average, median and high benchmarks come in separate actual and budget
            // versions, so the one paired with the chosen figure is used. These fields default to
            // zero until assigned, in which case the variance equals the chosen figure.
            Low = IsActualFlag ? ActualAmount.GetValueOrDefault() - ActualLowAmount : BudgetAmount.GetValueOrDefault() - BudgetLowAmount;
            // These benchmarks are plain decimals, so only the base figure needs
            // GetValueOrDefault; for example budget 200 and BudgetAverageAmount 180 give 20 when
            // IsActualFlag is false.
            Average = IsActualFlag ? (ActualAmount.GetValueOrDefault() - ActualAverageAmount) : (BudgetAmount.GetValueOrDefault() - BudgetAverageAmount);
            // A negative result means the base figure is below the benchmark: actual 75 and
            // ActualMedianAmount 100 with IsActualFlag true give -25.
            Median = IsActualFlag ? (ActualAmount.GetValueOrDefault() - ActualMedianAmount) : (BudgetAmount.GetValueOrDefault() - BudgetMedianAmount);
            // This method must be called again after amounts or IsActualFlag change; the variances
            // are not updated automatically.
            High = IsActualFlag ? (ActualAmount.GetValueOrDefault() - ActualHighAmount) : (BudgetAmount.GetValueOrDefault() - BudgetHighAmount);
        }

        #endregion Public methods

        /// <summary>
        /// Entity-backed members share one pattern: the getter reads through null-conditional
        /// access and returns null without an entity, and the setter does nothing at all without
        /// one, not even raise a notification.
        /// </summary>
        public string BudgetOrVesselId
        {
            get { return Entity?.BudgetOrVesselId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning an equal string leaves
                    // the dirty state as it was, while the notice below is still raised.
                    if (!object.Equals(Entity.BudgetOrVesselId, value))
                    {
                        Entity.BudgetOrVesselId = value;
                        // Dirty marking follows the write to the entity, so a no-op assignment
                        // never flags the record.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOrVesselId);
                }
            }
        }

        public string BGH_Id
        {
            get { return Entity?.BGH_Id; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BGH_Id, value))
                    {
                        Entity.BGH_Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BGH_Id);
                }
            }
        }

        public string COY_Id
        {
            get { return Entity?.COY_Id; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.COY_Id, value))
                    {
                        Entity.COY_Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => COY_Id);
                }
            }
        }

        public DateTime ReportHeaderDate
        {
            // Value-type members return their defaults when no entity is wrapped, so bindings
            // never see null.
            get { return Entity != null ? Entity.ReportHeaderDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // Boxed DateTime values compare by value, so setting the same date and time
                    // again does not mark the record dirty.
                    if (!object.Equals(Entity.ReportHeaderDate, value))
                    {
                        Entity.ReportHeaderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportHeaderDate);
                }
            }
        }

        public string BidRequestOrIMONumber
        {
            get { return Entity?.BidRequestOrIMONumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BidRequestOrIMONumber, value))
                    {
                        Entity.BidRequestOrIMONumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidRequestOrIMONumber);
                }
            }
        }

        public string BudgetOrVesselName
        {
            get { return Entity?.BudgetOrVesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetOrVesselName, value))
                    {
                        Entity.BudgetOrVesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOrVesselName);
                }
            }
        }

        public string BudgetOffice
        {
            get { return Entity?.BudgetOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetOffice, value))
                    {
                        Entity.BudgetOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOffice);
                }
            }
        }

        public string ClientName
        {
            get { return Entity?.ClientName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        public int Year
        {
            // Year reads 0 without an entity.
            get { return Entity != null ? Entity.Year : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Year, value))
                    {
                        Entity.Year = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Year);
                }
            }
        }

        /// <summary>
        /// Month is a nullable decimal, so null and 0 are different values; object.Equals treats
        /// two nulls as equal, so clearing an already empty month leaves the record clean.
        /// </summary>
        public decimal? Month
        {
            get { return Entity?.Month; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Month, value))
                    {
                        Entity.Month = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Month);
                }
            }
        }

        public string AccountCode
        {
            get { return Entity?.AccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public int RCDays
        {
            // RCDays is the divisor for the forecast projection; 0 switches that projection off.
            get { return Entity != null ? Entity.RCDays : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RCDays, value))
                    {
                        Entity.RCDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RCDays);
                }
            }
        }

        /// <summary>
        /// A null budget is stored as null here; CalculateFields reads it through
        /// GetValueOrDefault, so a cleared budget acts as zero in every budget-based variance.
        /// </summary>
        public decimal? BudgetAmount
        {
            get { return Entity?.BudgetAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetAmount, value))
                    {
                        Entity.BudgetAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetAmount);
                }
            }
        }

        /// <summary>
        /// Feeds both CalculateFields and the one-time forecast in OnInitialised. A null here
        /// yields a null forecast whichever forecast branch runs, but acts as zero in
        /// CalculateFields.
        /// </summary>
        public decimal? ActualAmount
        {
            get { return Entity?.ActualAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActualAmount, value))
                    {
                        Entity.ActualAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualAmount);
                }
            }
        }

        /// <summary>
        /// Benchmark used by BCG for both base figures; unlike the low, high, average and median
        /// benchmarks it has no separate actual and budget versions and is stored on the entity.
        /// </summary>
        public decimal? BCGAmount
        {
            get { return Entity?.BCGAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BCGAmount, value))
                    {
                        Entity.BCGAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BCGAmount);
                }
            }
        }

        /// <summary>
        /// Stored on the entity like BCGAmount and shared by both the actual and the budget
        /// comparison in CalculateFields.
        /// </summary>
        public decimal? AldaVanAmount
        {
            get { return Entity?.AldaVanAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AldaVanAmount, value))
                    {
                        Entity.AldaVanAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AldaVanAmount);
                }
            }
        }


        public string ChartHeaderId
        {
            get { return Entity?.ChartHeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }

        public string ChartHeaderDescription
        {
            get { return Entity?.ChartHeaderDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderDescription, value))
                    {
                        Entity.ChartHeaderDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderDescription);
                }
            }
        }

        /// <summary>
        /// A nullable int, so a missing value reads as null both without an entity and when the
        /// entity holds none.
        /// </summary>
        public int? Built
        {
            get { return Entity?.Built; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Built, value))
                    {
                        Entity.Built = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Built);
                }
            }
        }

        /// <summary>
        /// Reads 0.0 without an entity. Double.Equals treats NaN as equal to NaN, so assigning NaN
        /// over NaN does not mark the record dirty.
        /// </summary>
        public double DeadWeight
        {
            get { return Entity != null ? Entity.DeadWeight : default(double); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DeadWeight, value))
                    {
                        Entity.DeadWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeadWeight);
                }
            }
        }

        /// <summary>
        /// CalculateFields reads neither currency code; budget and actual amounts are subtracted as
        /// plain numbers.
        /// </summary>
        public string BudgetCurrency
        {
            get { return Entity?.BudgetCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetCurrency, value))
                    {
                        Entity.BudgetCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetCurrency);
                }
            }
        }

        public string ActualCurrency
        {
            get { return Entity?.ActualCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActualCurrency, value))
                    {
                        Entity.ActualCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualCurrency);
                }
            }
        }

        public string VesselType
        {
            get { return Entity?.VesselType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        public string VesselSubType
        {
            get { return Entity?.VesselSubType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselSubType, value))
                    {
                        Entity.VesselSubType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselSubType);
                }
            }
        }

        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Only whole days of EndDate minus StartDate count, so times of day can change the span: 1
        /// Jan 18:00 to 2 Jan 06:00 is 12 hours, which gives 0 days, plus 1.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// The base is always given a fresh, empty entity, so at this point all amounts and dates
        /// are unset.
        /// </summary>
        public OperationalBudgetDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OperationalBudgetDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs once at construction only; the forecast is not recomputed when dates, days or
            // amounts change later.
            OnInitialised();
        }

        /// <summary>
        /// Sets ActualForecastAmount from the period length and RCDays; any path that does not
        /// assign it leaves the field at its default of null.
        /// </summary>
        private void OnInitialised()
        {
            // New records get no forecast, so ActualForecastAmount stays null.
            if (!IsNew)
            {
                // Without both dates no forecast is set, and ActualForecastAmount stays null.
                if (StartDate.HasValue && EndDate.HasValue)
                {
                    // Only an exact zero takes the fallback branch, which keeps the decimal
                    // division below from throwing DivideByZeroException when ActualAmount has a
                    // value.
                    if (RCDays != 0)
                    {
                        // Inclusive day count; 1 Jan to 31 Mar gives 89 + 1 = 90 days, and an end
                        // date before the start gives zero or fewer days.
                        var days = (decimal)(EndDate.Value - StartDate.Value).Days + 1;
                        // Daily actual spend over RCDays; a null ActualAmount carries through as a
                        // null forecast. A negative RCDays still divides.
                        var average = ActualAmount / RCDays;
                        // Projects the daily rate over the whole period; for example actual 3000
                        // over 30 days across 90 days gives 9000.
                        ActualForecastAmount = average * days;
                    }
                    else
                    {
                        // With no day count to divide by, the actual amount itself is used as the
                        // forecast.
                        ActualForecastAmount = ActualAmount;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike entity members, this setter has no equality check and no dirty marking, so every
        /// assignment, even of the same value, raises a notification. The same holds for every
        /// view-only member below.
        /// </summary>
        public bool IsActualFlag
        {
            get { return _isActualFlag; }
            set
            {
                _isActualFlag = value;
                RaisePropertyChanged(() => IsActualFlag);
            }
        }

        /// <summary>
        /// Used by Low only when IsActualFlag is true; BudgetLowAmount serves the false case.
        /// </summary>
        public decimal ActualLowAmount
        {
            get { return _actualLowAmount; }
            set
            {
                _actualLowAmount = value;
                RaisePropertyChanged(() => ActualLowAmount);
            }
        }

        public decimal BudgetLowAmount
        {
            get { return _budgetLowAmount; }
            set
            {
                _budgetLowAmount = value;
                RaisePropertyChanged(() => BudgetLowAmount);
            }
        }

        /// <summary>
        /// Used by High only when IsActualFlag is true; BudgetHighAmount serves the false case.
        /// </summary>
        public decimal ActualHighAmount
        {
            get { return _actualHighAmount; }
            set
            {
                _actualHighAmount = value;
                RaisePropertyChanged(() => ActualHighAmount);
            }
        }

        public decimal BudgetHighAmount
        {
            get { return _budgetHighAmount; }
            set
            {
                _budgetHighAmount = value;
                RaisePropertyChanged(() => BudgetHighAmount);
            }
        }

        /// <summary>
        /// Actual and budget averages are set by callers; this class never derives them from the
        /// entity amounts.
        /// </summary>
        public decimal ActualAverageAmount
        {
            get { return _actualAverageAmount; }
            set
            {
                _actualAverageAmount = value;
                RaisePropertyChanged(() => ActualAverageAmount);
            }
        }

        public decimal BudgetAverageAmount
        {
            get { return _budgetAverageAmount; }
            set
            {
                _budgetAverageAmount = value;
                RaisePropertyChanged(() => BudgetAverageAmount);
            }
        }

        public decimal ActualMedianAmount
        {
            get { return _actualMedianAmount; }
            set
            {
                _actualMedianAmount = value;
                RaisePropertyChanged(() => ActualMedianAmount);
            }
        }

        public decimal BudgetMedianAmount
        {
            get { return _budgetMedianAmount; }
            set
            {
                _budgetMedianAmount = value;
                RaisePropertyChanged(() => BudgetMedianAmount);
            }
        }

        /// <summary>
        /// The public setter lets callers overwrite this value, but the next CalculateFields call
        /// replaces it with the chosen figure minus the other one.
        /// </summary>
        public decimal DiffrenceAmount
        {
            get { return _diffrenceAmount; }
            set
            {
                _diffrenceAmount = value;
                RaisePropertyChanged(() => DiffrenceAmount);
            }
        }

        /// <summary>
        /// Positive when the chosen figure exceeds BCGAmount: actual 110 against a benchmark of 100
        /// gives 10 with IsActualFlag true.
        /// </summary>
        public decimal BCG
        {
            get { return _bCG; }
            set
            {
                _bCG = value;
                RaisePropertyChanged(() => BCG);
            }
        }

        public decimal AldaVan
        {
            get { return _aldaVan; }
            set
            {
                _aldaVan = value;
                RaisePropertyChanged(() => AldaVan);
            }
        }

        /// <summary>
        /// Low, High, Median and Average hold the chosen figure minus the matching benchmark, not
        /// the benchmark values themselves, which live in the Actual and Budget members above.
        /// </summary>
        public decimal Low
        {
            get { return _low; }
            set
            {
                _low = value;
                RaisePropertyChanged(() => Low);
            }
        }

        public decimal High
        {
            get { return _high; }
            set
            {
                _high = value;
                RaisePropertyChanged(() => High);
            }
        }

        public decimal Median
        {
            get { return _median; }
            set
            {
                _median = value;
                RaisePropertyChanged(() => Median);
            }
        }

        public decimal Average
        {
            get { return _average; }
            set
            {
                _average = value;
                RaisePropertyChanged(() => Average);
            }
        }

        /// <summary>
        /// Assigned by OnInitialised during construction and otherwise only through this setter;
        /// CalculateFields neither reads nor writes it.
        /// </summary>
        public decimal? ActualForecastAmount
        {
            get { return _actualForecastAmount; }
            set
            {
                _actualForecastAmount = value;
                RaisePropertyChanged(() => ActualForecastAmount);
            }
        }
    }
}

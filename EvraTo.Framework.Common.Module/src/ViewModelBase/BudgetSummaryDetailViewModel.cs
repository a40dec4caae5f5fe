/*
 * Wraps a BudgetSummaryDetail entity so its fields can be bound and edited, and derives display
 * figures from it. Most properties pass straight through to the entity: they mark the wrapper
 * dirty when a value differs and raise a change notification. The constructor always creates a
 * fresh entity and then calls OnInitialised. That method zero-fills null cost, Amount and Month
 * values, then formats amounts as "M" strings and computes per-month and per-day figures. It
 * finishes by clearing the dirty flag. The derived figures live in private fields rather than in
 * the entity, and the entity setters do not recompute them.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetSummaryDetailViewModel: BaseEntityWrapper<BudgetSummaryDetail>
    {
        /// <summary>
        /// Holds the text AmountDollar exposes. OnInitialised writes it once from Amount divided by
        /// one million.
        /// </summary>
        private string _amountDollar;
        #region Properties
        /// <summary>
        /// Per-day figure written by CheckLeapYear. Like the other derived fields below it is held
        /// only in the wrapper, not in the entity.
        /// </summary>
        private decimal _perDay;
        /// <summary>
        /// Per-month figure, Amount divided by the month count, written in OnInitialised.
        /// </summary>
        private decimal _perMonth;
        private string _amontDollar;
        /// <summary>
        /// Formatted LowCost text. Its value is not divided by one million, unlike AmountDollar.
        /// </summary>
        private string _lowDollar;
        private string _averageDollar;
        private string _highDollar;
        /// <summary>
        /// Unrounded numeric counterpart of AmountDollar, kept as a decimal alongside the formatted
        /// text.
        /// </summary>
        private decimal _amountInMillion;

        /// <summary>
        /// Calculates the per day amount, using 366 days for a full leap year.
        /// </summary>
        private void CheckLeapYear()
        {
            // Month 12 is the full-year case. Only that case uses the real length of the year (365
            // or 366) instead of 30 days per month.
            const int FebruaryMonth = 12;
            // The three day counts are ints, so Amount divided by any of them is a lifted decimal?
            // division. If Amount were null the result is null, and Convert.ToDecimal(object)
            // turns that null into 0.
            const int LeapMonthDays = 366;
            const int NormalMonthDays = 365;
            const int NormalMonthDay = 30;
            if (Month == FebruaryMonth)
            {
                // A null Year becomes 0, and DateTime.IsLeapYear throws
                // ArgumentOutOfRangeException for years outside 1 to 9999. A full-year line
                // therefore needs a Year before this runs.
                if (DateTime.IsLeapYear(Year ?? 0))
                {
                    // Example: Amount 3,660,000 for Year 2024 gives 3,660,000 / 366 = 10,000 per
                    // day.
                    PerDay = Convert.ToDecimal(Amount / LeapMonthDays);
                }
                else
                {
                    // Example: Amount 730,000 for Year 2023 gives 730,000 / 365 = 2,000 per day.
                    PerDay = Convert.ToDecimal(Amount / NormalMonthDays);
                }
            }
            else
            {
                // Any other month count uses 30-day months, so 6 months of 540,000 gives 540,000 /
                // 180 = 3,000 per day. The Month > 0 guard avoids a divide-by-zero, and a null
                // Month compares false and yields 0.
                PerDay = Month > 0 ? Convert.ToDecimal(Amount / (Month * NormalMonthDay)) : 0;
            }
        }

        /// <summary>
        /// Every wrapped property follows the same rule. Without an Entity the getter returns the
        /// type default and the setter does nothing. A differing value is written and marks the
        /// wrapper dirty. PropertyChanged is raised even when the value is unchanged.
        /// </summary>
        public string ChartTemplateId    
        { 
            // With no Entity this returns null, since default(string) is null.
            get { return Entity != null ? Entity.ChartTemplateId : default(string); } 
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both sides, so two nulls count as equal and do not mark
                    // the wrapper dirty.
                    if (!object.Equals(Entity.ChartTemplateId, value))
                    {
                        Entity.ChartTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    // This sits outside the inequality check, so bound views are notified even
                    // when the value is unchanged, but only when an Entity exists.
                    RaisePropertyChanged(() => ChartTemplateId);
                }
            }        
        }
        
        public string ParentId    
        { 
            get { return Entity != null ? Entity.ParentId : default(string); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentId, value))
                    {
                        Entity.ParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentId);
                }
            }        
        }
        
        public string AccountCode    
        { 
            get { return Entity != null ? Entity.AccountCode : default(string); } 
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
        
        public string Description    
        { 
            get { return Entity != null ? Entity.Description : default(string); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }        
        }
        
        /// <summary>
        /// Amount is read by OnInitialised to build AmountInMillion, AmountDollar, PerMonth and
        /// PerDay. Setting it afterwards leaves those derived values as they were.
        /// </summary>
        public decimal? Amount    
        { 
            get { return Entity != null ? Entity.Amount : default(decimal?); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }        
        }
        
        /// <summary>
        /// Year is consulted only by CheckLeapYear, and only when Month equals 12. Other month
        /// counts ignore it.
        /// </summary>
        public int? Year    
        { 
            get { return Entity != null ? Entity.Year : default(int?); } 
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
        
        public string BudgetOptionId    
        { 
            get { return Entity != null ? Entity.BudgetOptionId : default(string); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetOptionId, value))
                    {
                        Entity.BudgetOptionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionId);
                }
            }        
        }
        
        public decimal? OverlapPercentage    
        { 
            get { return Entity != null ? Entity.OverlapPercentage : default(decimal?); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverlapPercentage, value))
                    {
                        Entity.OverlapPercentage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverlapPercentage);
                }
            }        
        }
        
        /// <summary>
        /// Month is a count of months covered by Amount, not a calendar month. PerMonth and PerDay
        /// both divide by it.
        /// </summary>
        public decimal? Month    
        { 
            // Month is a decimal?, so fractions are accepted. Example: Amount 9,000 with Month 1.5
            // gives PerMonth 6,000, and CheckLeapYear uses 1.5 × 30 = 45 days for PerDay 200.
            get { return Entity != null ? Entity.Month : default(decimal?); } 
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
        
        public decimal? LowCost    
        { 
            // A null LowCost is replaced with 0 at construction, so after OnInitialised this
            // getter returns a value whenever an Entity exists.
            get { return Entity != null ? Entity.LowCost : default(decimal?); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LowCost, value))
                    {
                        Entity.LowCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LowCost);
                }
            }        
        }
        
        public decimal? AvgCost    
        { 
            // Zero-filled at construction like LowCost, then formatted into AverageDollar.
            get { return Entity != null ? Entity.AvgCost : default(decimal?); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AvgCost, value))
                    {
                        Entity.AvgCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvgCost);
                }
            }        
        }
        
        public decimal? HighCost    
        { 
            // Zero-filled at construction, then formatted into HighDollar without any scaling.
            get { return Entity != null ? Entity.HighCost : default(decimal?); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HighCost, value))
                    {
                        Entity.HighCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HighCost);
                }
            }        
        }
        
        public int? Level    
        { 
            get { return Entity != null ? Entity.Level : default(int?); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Level, value))
                    {
                        Entity.Level = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Level);
                }
            }        
        }
        
        public string ChildId    
        { 
            get { return Entity != null ? Entity.ChildId : default(string); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChildId, value))
                    {
                        Entity.ChildId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChildId);
                }
            }        
        }
        
        public int? SequenceNumber    
        { 
            get { return Entity != null ? Entity.SequenceNumber : default(int?); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }        
        }
        
        /// <summary>
        /// MedianCost is zero-filled at construction like the other costs, but OnInitialised
        /// derives no text from it.
        /// </summary>
        public decimal? MedianCost    
        { 
            get { return Entity != null ? Entity.MedianCost : default(decimal?); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MedianCost, value))
                    {
                        Entity.MedianCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedianCost);
                }
            }        
        }
        
        public int NodeType    
        { 
            // NodeType is a plain int, so with no Entity it reads as 0. Both sides are boxed ints,
            // so object.Equals compares their values.
            get { return Entity != null ? Entity.NodeType : default(int); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NodeType, value))
                    {
                        Entity.NodeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NodeType);
                }
            }        
        }
        
        public int? InvoiceType    
        { 
            get { return Entity != null ? Entity.InvoiceType : default(int?); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceType, value))
                    {
                        Entity.InvoiceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceType);
                }
            }        
        }
        
        public int TotalRecords    
        { 
            // A plain int like NodeType, reading 0 when no Entity is present.
            get { return Entity != null ? Entity.TotalRecords : default(int); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }        
        }
        
        public decimal? ProjectionPercentage    
        { 
            get { return Entity != null ? Entity.ProjectionPercentage : default(decimal?); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectionPercentage, value))
                    {
                        Entity.ProjectionPercentage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectionPercentage);
                }
            }        
        }
        
        public decimal? AssumptionCost    
        { 
            get { return Entity != null ? Entity.AssumptionCost : default(decimal?); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssumptionCost, value))
                    {
                        Entity.AssumptionCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssumptionCost);
                }
            }        
        }
        
        public bool IsPosting    
        { 
            // With no Entity this reads false. A bool is compared by value, so re-setting the same
            // flag does not mark the wrapper dirty.
            get { return Entity != null ? Entity.IsPosting : default(bool); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPosting, value))
                    {
                        Entity.IsPosting = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPosting);
                }
            }        
        }
        
        public string CtdAccountCode    
        { 
            get { return Entity != null ? Entity.CtdAccountCode : default(string); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CtdAccountCode, value))
                    {
                        Entity.CtdAccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtdAccountCode);
                }
            }        
        }

        public string ChartHeaderId
        {
            get { return Entity != null ? Entity.ChartHeaderId : default(string); }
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

        #endregion

        #region Constructor

        /// <summary>
        /// The wrapper always starts from a new BudgetSummaryDetail, so the derived figures below
        /// are computed from that entity's initial values.
        /// </summary>
        public BudgetSummaryDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BudgetSummaryDetail(), context, true, isStartMarkingDirty, true)
        {
            // The base constructor has already received the new entity by this point, so the
            // property reads and writes inside OnInitialised go through that entity.
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Missing costs, Amount and Month are set to zero before any casts below, because casting
        /// a null decimal? to decimal throws InvalidOperationException.
        /// </summary>
        private void OnInitialised()
        {
            // Each assignment goes through the property setter, so it may mark the wrapper dirty.
            // The final ClearIsDirty undoes that.
            if (!LowCost.HasValue)
            {
                // default(decimal) is 0, which differs from null. The setter therefore writes it
                // and may mark the wrapper dirty, which the final ClearIsDirty later undoes.
                LowCost = default(decimal);
            }

            if (!AvgCost.HasValue)
            {
                AvgCost = default(decimal);
            }

            if (!MedianCost.HasValue)
            {
                MedianCost = default(decimal);
            }

            if (!HighCost.HasValue)
            {
                HighCost = default(decimal);
            }

            // Amount needs a value before the cast to decimal below. Otherwise that cast would
            // throw.
            if (!Amount.HasValue)
            {
                Amount = default(decimal);
            }

            // A Month of zero makes the Month > 0 guards pick 0 for both PerMonth and PerDay.
            if (!Month.HasValue)
            {
                Month = default(decimal);
            }

            // Example: Amount 2,500,000 gives AmountInMillion 2.5 and the text "2.50 M". N2 rounds
            // to two places with group separators from the current culture.
            decimal amountF = AmountInMillion = (decimal)Amount / 1000000;
            // The " M" suffix is appended after formatting, so the number part follows the current
            // culture's separators while the suffix is fixed.
            AmountDollar = amountF.ToString("N2") + " M";

            // High, Low and Average are formatted from the stored values without the division by
            // one million that Amount gets.
            amountF = (decimal)HighCost;
            // Example: HighCost 2.5 gives "2.50 M", while HighCost 2,500,000 gives "2,500,000.00
            // M".
            HighDollar = amountF.ToString("N2") + " M";

            // The cast cannot throw here, because LowCost was zero-filled above.
            amountF = (decimal)LowCost;
            LowDollar = amountF.ToString("N2") + " M";

            // AvgCost was zero-filled above as well, so this cast is also free of nulls.
            amountF = (decimal)AvgCost;
            AverageDollar = amountF.ToString("N2") + " M";

            // Example: Amount 1,200,000 over 12 months gives 100,000 per month. A Month of zero
            // gives 0 instead of a divide-by-zero.
            PerMonth = Month > 0 ? Convert.ToDecimal(Amount / Month) : 0;

            // This must run after Amount and Month have been filled, since PerDay divides one by a
            // value derived from the other.
            CheckLeapYear();

            // This must stay last so that filling defaults and computing derived values do not
            // leave a freshly created line marked as changed.
            ClearIsDirty();
        }

        /// <summary>
        /// The derived setters below assign and notify unconditionally. They have no equality check
        /// and never call AddConditionalIsDirty, so changing them does not mark the wrapper dirty.
        /// </summary>
        public decimal PerDay
        {
            get { return _perDay; }
            set
            {
                _perDay = value;
                RaisePropertyChanged(() => PerDay);
            }
        }

        /// <summary>
        /// Set only in OnInitialised in this class. It does not follow later changes to Amount or
        /// Month.
        /// </summary>
        public decimal PerMonth
        {
            get { return _perMonth; }
            set
            {
                _perMonth = value;
                RaisePropertyChanged(() => PerMonth);
            }
        }

        /// <summary>
        /// Display text for LowCost, built once in OnInitialised as N2 plus " M".
        /// </summary>
        public string LowDollar
        {
            get { return _lowDollar; }
            set
            {
                _lowDollar = value;
                RaisePropertyChanged(() => LowDollar);
            }
        }

        /// <summary>
        /// Display text for AvgCost, built the same way as LowDollar.
        /// </summary>
        public string AverageDollar
        {
            get { return _averageDollar; }
            set
            {
                _averageDollar = value;
                RaisePropertyChanged(() => AverageDollar);
            }
        }

        /// <summary>
        /// Display text for HighCost, also formatted without dividing by one million.
        /// </summary>
        public string HighDollar
        {
            get { return _highDollar; }
            set
            {
                _highDollar = value;
                RaisePropertyChanged(() => HighDollar);
            }
        }

        /// <summary>
        /// Keeps full precision. Example: Amount 2,345,678 gives 2.345678 here, while AmountDollar
        /// shows "2.35 M".
        /// </summary>
        public decimal AmountInMillion
        {
            get { return _amountInMillion; }
            set
            {
                _amountInMillion = value;
                RaisePropertyChanged(() => AmountInMillion);
            }
        }

        /// <summary>
        /// Text form of AmountInMillion rounded to two places. Both are assigned from the same
        /// value in OnInitialised.
        /// </summary>
        public string AmountDollar
        {
            get { return _amountDollar; }
            set
            {
                _amountDollar = value;
                RaisePropertyChanged(() => AmountDollar);
            }
        }
    }
}

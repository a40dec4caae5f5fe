/*
 * Exposes the fields of an overtime-wages budget record as nullable properties for binding, all
 * built on one pattern. Each getter returns null when no Entity is wrapped. Each setter does
 * nothing without an Entity. Otherwise it compares with Equals, assigns and calls
 * AddConditionalIsDirty only on a difference, then raises its own change notification whether or
 * not the value changed. Setting one property never changes or notifies another.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class OvertimeWagesDetailsViewModel : BaseEntityWrapper<OvertimeWagesDetails>
    {
        /// <summary>
        /// No range is enforced here, so any decimal, negative included, is stored as given.
        /// </summary>
        public decimal? OverlapPercentage
        {
            get { return Entity == null ? null : Entity.OverlapPercentage; }
            set
            {
                if (Entity != null)
                {
                    // Comparison goes by numeric value, so 12.50 replacing 12.5 is treated as
                    // equal and the stored scale stays 12.5.
                    if (!Equals(Entity.OverlapPercentage, value))
                    {
                        Entity.OverlapPercentage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverlapPercentage);
                }
            }
        }

        /// <summary>
        /// Hours and rate are stored independently, and nothing here multiplies them into Cost or
        /// any other amount.
        /// </summary>
        public decimal? OvertimeHours
        {
            get { return Entity == null ? null : Entity.OvertimeHours; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OvertimeHours, value))
                    {
                        Entity.OvertimeHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OvertimeHours);
                }
            }
        }

        public decimal? OvertimeRate
        {
            get { return Entity == null ? null : Entity.OvertimeRate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OvertimeRate, value))
                    {
                        Entity.OvertimeRate = value;
                        AddConditionalIsDirty();
                    }
                    // Setting the rate to the value already held leaves AddConditionalIsDirty
                    // uncalled, since it runs only inside the difference check.
                    RaisePropertyChanged(() => OvertimeRate);
                }
            }
        }

        /// <summary>
        /// This is an int? like the flags below. A null stored value and a missing Entity both make
        /// the getter return null, so the two cases look alike to a binding.
        /// </summary>
        public int? ContractLength
        {
            get { return Entity == null ? null : Entity.ContractLength; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }

        /// <summary>
        /// Held as int? rather than bool, so any integer is accepted and the setter does not
        /// restrict it to 0 or 1.
        /// </summary>
        public int? IsSplitup
        {
            get { return Entity == null ? null : Entity.IsSplitup; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSplitup, value))
                    {
                        Entity.IsSplitup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSplitup);
                }
            }
        }

        /// <summary>
        /// Like IsSplitup, this is compared as boxed ints. Since 0 and null are different values,
        /// switching between them counts as a change and calls AddConditionalIsDirty.
        /// </summary>
        public int? IsPosting
        {
            get { return Entity == null ? null : Entity.IsPosting; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPosting, value))
                    {
                        Entity.IsPosting = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPosting);
                }
            }
        }

        public int? IsRate
        {
            get { return Entity == null ? null : Entity.IsRate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRate, value))
                    {
                        Entity.IsRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRate);
                }
            }
        }

        /// <summary>
        /// This sequence number is decimal? while ChartTemplateDetailSeqNo is int?, so a fractional
        /// value such as 2.5 is stored unchanged.
        /// </summary>
        public decimal? ChartTempSplitupSequenceNo
        {
            get { return Entity == null ? null : Entity.ChartTempSplitupSequenceNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartTempSplitupSequenceNo, value))
                    {
                        Entity.ChartTempSplitupSequenceNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartTempSplitupSequenceNo);
                }
            }
        }

        public int? ColumnType
        {
            get { return Entity == null ? null : Entity.ColumnType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ColumnType, value))
                    {
                        // Any integer is accepted, and no set of allowed column types is checked
                        // here.
                        Entity.ColumnType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ColumnType);
                }
            }
        }

        /// <summary>
        /// Stored as a plain nullable int with no bounds, so the setter accepts zero or negative
        /// years.
        /// </summary>
        public int? BudgetYear
        {
            get { return Entity == null ? null : Entity.BudgetYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetYear);
                }
            }
        }

        /// <summary>
        /// Set directly like the other fields, and no getter here sums other properties into it.
        /// </summary>
        public decimal? SummaryTotalAmount
        {
            get { return Entity == null ? null : Entity.SummaryTotalAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SummaryTotalAmount, value))
                    {
                        Entity.SummaryTotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    // Notification fires even for an equal value, so listeners may see repeated
                    // change events without any edit.
                    RaisePropertyChanged(() => SummaryTotalAmount);
                }
            }
        }

        public int? ChartTemplateDetailSeqNo
        {
            get { return Entity == null ? null : Entity.ChartTemplateDetailSeqNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartTemplateDetailSeqNo, value))
                    {
                        Entity.ChartTemplateDetailSeqNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartTemplateDetailSeqNo);
                }
            }
        }

        /// <summary>
        /// Nullable here, so a cleared cost stays null rather than becoming zero.
        /// </summary>
        public decimal? Cost
        {
            get { return Entity == null ? null : Entity.Cost; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Cost, value))
                    {
                        Entity.Cost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Cost);
                }
            }
        }
    }
}

/*
 * Exposes the fields of a crew travel fixed-invoice cost detail entity as bindable properties that
 * read from and write to the wrapped Entity supplied by BaseEntityWrapper. Every property follows
 * one pattern. The getter returns the entity's field, or the type's default when no entity is
 * attached. The setter acts only when an entity is present, calls AddConditionalIsDirty only when
 * the incoming value differs from the stored one, and then raises a change notification for that
 * property. No state is kept here beyond the wrapped entity.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewTravelFixedInvoiceCostDetailViewModel : BaseEntityWrapper<CrewTravelFixedInvoiceCostDetail>
    {
        public string BudgetOptionId
        {
            get
            {
                // With no entity attached this yields null, the default for string, so reading
                // before an entity is set gives null rather than an exception.
                return Entity != null ? Entity.BudgetOptionId : default;
            }
            set
            {
                // When Entity is null the assignment is silently dropped and no notification is
                // raised, so a value set before an entity is attached is lost.
                if (Entity != null)
                {
                    // Comparing first means that assigning the same id again leaves the dirty
                    // state alone: setting "X" over "X" skips AddConditionalIsDirty.
                    if (!Equals(Entity.BudgetOptionId, value))
                    {
                        Entity.BudgetOptionId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was unchanged, so bound views
                    // refresh on every assignment while an entity exists.
                    RaisePropertyChanged(() => BudgetOptionId);
                }
            }
        }

        public string CurrencyId
        {
            get
            {
                return Entity != null ? Entity.CurrencyId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public bool IsFixedOrNonFixedInvoice
        {
            get
            {
                // False when no entity is attached, which a view cannot tell apart from an entity
                // whose flag is false.
                return Entity != null ? Entity.IsFixedOrNonFixedInvoice : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFixedOrNonFixedInvoice, value))
                    {
                        Entity.IsFixedOrNonFixedInvoice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFixedOrNonFixedInvoice);
                }
            }
        }

        public int BidBudgetYear
        {
            get
            {
                // Returns 0 when no entity is attached.
                return Entity != null ? Entity.BidBudgetYear : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidBudgetYear, value))
                    {
                        Entity.BidBudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidBudgetYear);
                }
            }
        }

        public decimal BidBudgetMonth
        {
            get
            {
                // Unlike the year, this is a decimal, so the no-entity default is 0m.
                return Entity != null ? Entity.BidBudgetMonth : default;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimals compare by value here, so setting 1.00m over a stored 1.0m counts
                    // as equal: the stored scale stays as it was and nothing is marked dirty.
                    if (!Equals(Entity.BidBudgetMonth, value))
                    {
                        Entity.BidBudgetMonth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidBudgetMonth);
                }
            }
        }

        public string ViewId
        {
            get
            {
                return Entity != null ? Entity.ViewId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ViewId, value))
                    {
                        Entity.ViewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ViewId);
                }
            }
        }
        /// <summary>
        /// Nullable, so three states pass through: null when no entity is attached or when the
        /// entity holds null, otherwise true or false.
        /// </summary>
        public bool? CanChangeBudgetOptionStatus
        {
            get
            {
                return Entity?.CanChangeBudgetOptionStatus;
            }
            set
            {
                if (Entity != null)
                {
                    // A change between null and false counts as a difference, so it reaches
                    // AddConditionalIsDirty just like a change between true and false.
                    if (!Equals(Entity.CanChangeBudgetOptionStatus, value))
                    {
                        Entity.CanChangeBudgetOptionStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanChangeBudgetOptionStatus);
                }
            }
        }

        public bool IsCopyFromAssumption
        {
            get
            {
                return Entity != null ? Entity.IsCopyFromAssumption : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCopyFromAssumption, value))
                    {
                        Entity.IsCopyFromAssumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCopyFromAssumption);
                }
            }
        }

        public bool HasCostDifference
        {
            get
            {
                return Entity != null ? Entity.HasCostDifference : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasCostDifference, value))
                    {
                        Entity.HasCostDifference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasCostDifference);
                }
            }
        }
    }
}

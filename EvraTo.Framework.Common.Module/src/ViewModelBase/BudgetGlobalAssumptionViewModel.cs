/*
 * Wraps a BudgetGlobalAssumption so that its fields can be bound. Setters write through to Entity
 * only when an entity exists and the value differs, and only then call AddConditionalIsDirty. They
 * raise a notification on every assignment while an entity exists. The string getters return null
 * without an entity, while EffectiveFrom and RowNumber fall back to DateTime.MinValue and 0, which
 * also look like valid stored values.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BudgetGlobalAssumptionViewModel : BaseEntityWrapper<BudgetGlobalAssumption>
    {
        public string ShortCode
        {
            get => Entity?.ShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortCode);
                }
            }
        }
        public string KeyValue
        {
            get => Entity?.KeyValue;
            set
            {
                if (Entity != null)
                {
                    // KeyValue is kept as a string; no parsing or numeric check happens here.
                    if (!Equals(Entity.KeyValue, value))
                    {
                        Entity.KeyValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => KeyValue);
                }
            }
        }
        public DateTime EffectiveFrom
        {
            // Reads DateTime.MinValue when no entity is set.
            get => Entity?.EffectiveFrom ?? default;
            set
            {
                if (Entity != null)
                {
                    // Dates compare by ticks alone, so the same instant with another DateTimeKind
                    // is not stored.
                    if (!Equals(Entity.EffectiveFrom, value))
                    {
                        Entity.EffectiveFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EffectiveFrom);
                }
            }
        }
        public int RowNumber
        {
            // Reads 0 with no entity, the same as a stored row number of 0.
            get => Entity?.RowNumber ?? default;
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value, so reassigning 3 over 3 leaves the dirty state
                    // alone but still notifies.
                    if (!Equals(Entity.RowNumber, value))
                    {
                        Entity.RowNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RowNumber);
                }
            }
        }
    }
}

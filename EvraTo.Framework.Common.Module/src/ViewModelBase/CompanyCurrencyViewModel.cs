/*
 * Wraps a CompanyCurrency record in a view model whose properties read straight from the wrapped
 * entity and write back into it. Each setter compares the old and new values, stores the value and
 * calls AddConditionalIsDirty only on a real change, then raises a notification for its own name,
 * so listeners hear about every write, even one that changes nothing. With no entity, getters
 * yield null and setters do nothing.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CompanyCurrencyViewModel : BaseEntityWrapper<CompanyCurrency>
    {
        /// <summary>
        /// Used for design data: the wrapper holds a new, empty record.
        /// </summary>
        public CompanyCurrencyViewModel()
            : this(new CompanyCurrency(), null)
        {
        }

        /// <summary>
        /// Hands the entity and navigation context to the base wrapper; the parameterless
        /// constructor reaches here with a fresh CompanyCurrency and a null context.
        /// </summary>
        public CompanyCurrencyViewModel(CompanyCurrency entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
        }

        public string CompanyCurrencyId
        {
            get { return Entity?.CompanyCurrencyId; }
            set
            {
                // Without an entity the write is dropped: nothing is stored, flagged or announced.
                if (Entity != null)
                {
                    // Equals(object, object) treats two nulls as equal and compares strings by
                    // exact, case-sensitive content, so writing "EUR" over "EUR" skips the dirty
                    // flag while "eur" over "EUR" sets it.
                    if (!Equals(Entity.CompanyCurrencyId, value))
                    {
                        Entity.CompanyCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyCurrencyId);
                }
            }
        }

        public CompanyCurrencyTypes.Currency Currency
        {
            get { return Entity?.Currency; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        public string CurrencyCode
        {
            get { return Entity?.CurrencyCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyCode, value))
                    {
                        Entity.CurrencyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyCode);
                }
            }
        }

        public bool? Default
        {
            get { return Entity?.Default; }
            set
            {
                if (Entity != null)
                {
                    // For bool? the three states are distinct: going from null to false counts as
                    // a change and is stored and flagged.
                    if (!Equals(Entity.Default, value))
                    {
                        Entity.Default = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Default);
                }
            }
        }

        public bool? Deleted
        {
            get { return Entity?.Deleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Deleted);
                }
            }
        }
    }
}

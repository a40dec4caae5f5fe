/*
 * Wraps an InvoiceComparatorSummary entity so its values can be bound, passing reads and writes
 * through to it. Each setter writes only when the value differs, then calls AddConditionalIsDirty.
 * It raises change notification even when the value is unchanged. With no entity, getters return
 * defaults and setters do nothing.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System.Linq.Expressions;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations;

    public class InvoiceComparatorSummaryViewModel : BaseEntityWrapper<InvoiceComparatorSummary>
    {
        /// <summary>
        /// Passes the given entity and context to the base with the fixed flags false, true, true,
        /// and wraps the entity as supplied.
        /// </summary>
        public InvoiceComparatorSummaryViewModel(InvoiceComparatorSummary entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        public UserMenuItemType ComparatorSummaryListType
        {
            get => Entity != null ? Entity.ComparatorSummaryListType : default(UserMenuItemType);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComparatorSummaryListType, value))
                    {
                        Entity.ComparatorSummaryListType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComparatorSummaryListType);
                }
            }
        }        

        public int ComparatorAgedLimit
        {
            get => Entity != null ? Entity.ComparatorAgedLimit : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComparatorAgedLimit, value))
                    {
                        Entity.ComparatorAgedLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComparatorAgedLimit);
                }
            }
        }

        public string ComparatorSummaryType
        {
            // Computed from ComparatorSummaryListType through GetDescription on each read, with no
            // setter of its own; it is null when there is no entity.
            get => Entity != null ? Entity.ComparatorSummaryListType.GetDescription() : null;
        }

    }
}

/*
 * Sets up the three tabs of the invoice view dialog: details, memos and audit. In design mode
 * InitialiseItems builds them from parameterless design-time tab view models. Otherwise it builds
 * them with the live navigation context, pre-selects the details tab and passes the memo
 * permission flag on to the memo tab.
 */
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    public class EntitySalesInvoiceMainDetailViewModel : DetailViewModel
    {
        /// <summary>
        /// Kept for InitialiseItems, which hands it to the memo tab. The design-time constructor
        /// leaves it false.
        /// </summary>
        private bool _allowCreateOrReplyToMemo;

        public EntitySalesInvoiceMainDetailViewModel(INavigationContext context, bool allowCreateOrReplyToMemo) : base(context)
        {
            _allowCreateOrReplyToMemo = allowCreateOrReplyToMemo;
            Initialise();
        }

        public EntitySalesInvoiceMainDetailViewModel()
            : base(NavigationContext.DesignContext())
        {
            Initialise();
        }

        protected override INavigationChildCollection InitialiseItems()
        {
            if (IsInDesignMode)
            {
                return new TabCollectionViewModel(
                    NavigationContext,
                    new TabItemViewModel[]
                    {
                        new EntitySalesInvoiceDetailTabViewModel(),
                        new EntitySalesInvoiceMemoTabViewModel(),
                        new EntitySalesInvoiceAuditTabViewModel()
                    });
            }
            else
            {
                return new TabCollectionViewModel(
                    NavigationContext,
                    new TabItemViewModel[]
                    {
                        new EntitySalesInvoiceDetailTabViewModel(NavigationContext) { IsSelected = true},
                        new EntitySalesInvoiceMemoTabViewModel(NavigationContext, _allowCreateOrReplyToMemo),
                        new EntitySalesInvoiceAuditTabViewModel(NavigationContext)
                    });
            }
        }
    }
}

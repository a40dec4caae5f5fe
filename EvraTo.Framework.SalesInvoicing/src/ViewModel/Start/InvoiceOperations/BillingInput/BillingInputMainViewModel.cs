/*
 * Sets up a list-and-detail screen for generating billing inputs. The side list shows accounting
 * companies, and the detail pane shows the billing-input tabs for the company picked there. Both
 * halves share this screen's navigation context.
 */
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.EntityAccountingUserBased;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    public class BillingInputMainViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        /// <summary>
        /// The same text is passed as both title arguments, and the icon key matches the one handed
        /// to the side list below.
        /// </summary>
        public BillingInputMainViewModel() : base("Generate Billing Inputs", "Generate Billing Inputs", new ResourceIcon("GenerateBillGeometry"))
        {
        }

        protected override INavigationChild CreateDetail()
        {
            return new BillingInputStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new EntityAccountingCompanyStartItemsViewModel(NavigationContext, "Generate Billing Inputs", "GenerateBillGeometry");
        }
    }
}

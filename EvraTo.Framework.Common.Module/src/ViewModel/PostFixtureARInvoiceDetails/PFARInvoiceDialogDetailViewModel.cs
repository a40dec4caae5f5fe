/*
 * Builds the invoice dialog's detail area as a tab collection: the details tab first, then the
 * audit log tab. Both receive the payment flag given to the constructor.
 */
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.PostFixtureARInvoiceDetails
{
    public class PFARInvoiceDialogDetailViewModel : DetailViewModel
    {
        public bool IsForPayment;
        public PFARInvoiceDialogDetailViewModel(INavigationContext context , bool isForPayment) : base(context)
        {
            this.IsForPayment = isForPayment;
            // IsForPayment is assigned before Initialise, so it already holds its value if
            // InitialiseItems runs during that call.
            Initialise();
        }
        protected override INavigationChildCollection InitialiseItems()
        {
            // In design mode the audit tab uses its parameterless constructor, which supplies
            // sample log rows.
            if (IsInDesignMode)
            {
                return new TabCollectionViewModel(NavigationContext,
                    new PFARInvoiceDetailTabViewModel(NavigationContext, IsForPayment), new PFARInvoiceAuditTabViewModel());
            }
            else return new TabCollectionViewModel(NavigationContext,
                 new PFARInvoiceDetailTabViewModel(NavigationContext, IsForPayment),
                 new PFARInvoiceAuditTabViewModel(NavigationContext, IsForPayment));
        }
    }
}

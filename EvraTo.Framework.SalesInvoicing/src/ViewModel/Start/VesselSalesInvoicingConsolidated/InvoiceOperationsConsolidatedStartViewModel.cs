/*
 * Consolidated invoice-operations start screen built on the list-detail pattern: the base class
 * calls back for a detail pane and a side list, and both are created on this screen's navigation
 * context.
 */
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.ViewModel.VesAccComConsolidatedList;
using EvraTo.Framework.Common.Model.Icons;
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated
{
    public class InvoiceOperationsConsolidatedStartViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        public InvoiceOperationsConsolidatedStartViewModel() : base("Invoice Operations Consolidated", "Invoice Operations Consolidated", new ResourceIcon("InvoiceManagementGeometry"))
        {
        }

        protected override INavigationChild CreateDetail()
        {
            // The detail pane shares this screen's navigation context, so it navigates within the
            // same host.
            return new InvOperationsConsolidatedStartItemViewModel(this.NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The side list gets its own label and icon key, separate from this screen's title and
            // icon.
            return new VesAccComConsolidatedStartItemsViewModel(this.NavigationContext, "Sales Invoicing Consolidated", "SalesInvoicingGeometry", true);
        }

        /// <summary>
        /// Adds no teardown of its own and defers entirely to the base.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}

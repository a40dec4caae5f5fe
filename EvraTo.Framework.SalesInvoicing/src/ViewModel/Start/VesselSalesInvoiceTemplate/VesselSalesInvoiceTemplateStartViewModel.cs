/*
 * Hosts the vessel sales invoice template screen as a list-detail view of
 * SalesInvoiceTemplateDataViewModel items, passing the same text for both title arguments along
 * with an icon resource.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoiceTemplate
{
    public class VesselSalesInvoiceTemplateStartViewModel : ListDetailViewModel<SalesInvoiceTemplateDataViewModel>
    {
        public VesselSalesInvoiceTemplateStartViewModel()
        : base(
            "Vessel Sales Invoice Template",
            "Vessel Sales Invoice Template",
             new ResourceIcon("InvoiceManagementGeometry"))
        {
        }

        /// <summary>
        /// The detail pane receives this view's NavigationContext, so the dirty state it checks
        /// before discarding edits is shared with the list.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new VesselSalesInvoiceTemplateStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new VesselSalesInvoiceTemplateStartItemsViewModel(NavigationContext);
        }
    }
}

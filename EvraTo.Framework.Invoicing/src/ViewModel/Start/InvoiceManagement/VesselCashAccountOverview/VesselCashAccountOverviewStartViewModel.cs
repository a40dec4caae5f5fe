using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselInvoiceManagement;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountOverview
{
    /// <summary>
    /// Screen pairing a vessel list with the vessel's cash account overview, keyed by
    /// VesselFilterItem.
    /// </summary>
    public class VesselCashAccountOverviewStartViewModel : ListDetailViewModel<VesselFilterItem>
    {
        public VesselCashAccountOverviewStartViewModel() : base("Vessel Cash Account Overview", "Vessel Cash Account Overview",
            new ResourceIcon("InvoiceManagementGeometry"))
        {
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The vessel cost approval's vessel list serves as the side list of vessels; the
            // detail shares its NavigationContext, so a selected vessel drives the overview.
            return new VesselInvoiceManagementSideViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            return new VesselCashAccountOverviewDetailsViewModel(NavigationContext);
        }
    }
}

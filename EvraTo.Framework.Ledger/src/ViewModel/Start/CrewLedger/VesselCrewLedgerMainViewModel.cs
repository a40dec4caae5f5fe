/*
 * Sets up a list-detail enquiry screen, filtered by vessel and titled for crew ledger enquiry,
 * whose side list and detail pane are the vessel purchase ledger view models.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Vessel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.CrewLedger
{
    public class VesselCrewLedgerMainViewModel : ListDetailViewModel<VesselFilterItem>
    {
        public VesselCrewLedgerMainViewModel() : base("Crew Ledger Enquiry", "Crew Ledger Enquiry",
                            new ResourceIcon("LedgerGeometry"))
        {
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The side list is given the base class's NavigationContext.
            return new VesselPurchaseLedgerItemsViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            // The detail pane gets the same NavigationContext, with its second constructor
            // argument set to true.
            return new VesselPurchaseLedgerItemViewModel(NavigationContext, true);
        }
    }

}

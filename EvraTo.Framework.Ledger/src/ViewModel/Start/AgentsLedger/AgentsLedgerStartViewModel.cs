using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Vessel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AgentsLedger
{
    /// <summary>
    /// Start screen for the agents ledger, pairing a vessel side list with an agents ledger detail
    /// pane.
    /// </summary>
    public class AgentsLedgerStartViewModel : ListDetailViewModel<VesselFilterItem>
    {

        /// <summary>
        /// Default construtor
        /// </summary>
        public AgentsLedgerStartViewModel() : base("Agents Ledger", "Agents Ledger", new ResourceIcon("VesselAgentsLedgerGeometry"))
        {
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The side list reuses the purchase ledger vessel list, so both ledgers list vessels
            // the same way.
            return new VesselPurchaseLedgerItemsViewModel(NavigationContext);
        }

        /// <summary>
        /// Builds the detail pane shown next to the vessel list.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new AgentsLedgerStartItemViewModel(NavigationContext);
        }
    }
}

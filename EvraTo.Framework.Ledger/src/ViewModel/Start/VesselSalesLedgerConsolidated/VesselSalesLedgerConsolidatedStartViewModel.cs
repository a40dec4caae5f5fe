/*
 * Sets up the vessel sales ledger consolidated start screen as a list-detail pair over
 * UserMenuItemViewModel entries. It uses the same consolidated tree side list as the purchase
 * screen and VesselSalesLedgerConsolidatedItemViewModel as the detail.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedgerConsolidated
{
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.ViewModel.VesAccComConsolidatedList;
    using EvraTo.Framework.Common.Module.ViewModelBase;

    /// <summary>Implements the VesselSalesLedgerConsolidatedStartViewModel.</summary>
    public class VesselSalesLedgerConsolidatedStartViewModel : ListDetailViewModel<UserMenuItemViewModel>
    {
        /// <summary>Initializes a new instance of the VesselSalesLedgerConsolidatedStartViewModel class.</summary>
        public VesselSalesLedgerConsolidatedStartViewModel()
            : base("Vessel Sales Ledger Consolidated", "Vessel Sales Ledger Consolidated", new ResourceIcon("LedgerGeometry"))
        {
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The side list receives the same title and icon key as the screen header, so both
            // show the same label.
            return new VesAccComConsolidatedTreeStartItemsViewModel(this.NavigationContext, "Vessel Sales Ledger Consolidated", "LedgerGeometry");
        }

        protected override INavigationChild CreateDetail()
        {
            // Each detail built here shares this screen's navigation context.
            return new VesselSalesLedgerConsolidatedItemViewModel(this.NavigationContext);
        }
    }
}

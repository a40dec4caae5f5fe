/*
 * Sets up the purchase ledger consolidated start screen as a list-detail pair over
 * UserMenuItemViewModel entries. The title and icon key given to the base are also handed to the
 * side list, and VesPurchaseLedgerConsStartItemViewModel is the detail that shows the company data
 * for a chosen entry.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselPurchaseLedgerConsolidated
{
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.ViewModel.VesAccComConsolidatedList;
    using EvraTo.Framework.Common.Module.ViewModelBase;

    /// <summary>Implements the VesPurchaseLedgerConsolidatedStartViewModel.</summary>
    public class VesPurchaseLedgerConsolidatedStartViewModel : ListDetailViewModel<UserMenuItemViewModel>
    {
        /// <summary>Initializes a new instance of the VesPurchaseLedgerConsolidatedStartViewModel class.</summary>
        public VesPurchaseLedgerConsolidatedStartViewModel()
            : base("Purchase Ledger Consolidated", "Purchase Ledger Consolidated", new ResourceIcon("LedgerGeometry"))
        {
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The side list gets the same title and icon key as the screen header, along with this
            // screen's navigation context.
            return new VesAccComConsolidatedTreeStartItemsViewModel(this.NavigationContext, "Purchase Ledger Consolidated", "LedgerGeometry");
        }

        protected override INavigationChild CreateDetail()
        {
            // Each detail built here shares this screen's navigation context.
            return new VesPurchaseLedgerConsStartItemViewModel(this.NavigationContext);
        }

    }
}

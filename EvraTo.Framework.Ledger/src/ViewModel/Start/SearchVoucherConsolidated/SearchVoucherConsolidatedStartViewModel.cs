/*
 * Builds the consolidated voucher search screen as a list-detail layout. The base class pairs a
 * side list with a SearchVoucherConsolidatedStartItemViewModel detail pane, both on this screen's
 * navigation context.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesAccComConsolidatedList;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SearchVoucherConsolidated
{
    public class SearchVoucherConsolidatedStartViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        public SearchVoucherConsolidatedStartViewModel()
            : base("Search Voucher Consolidated", "Search Voucher Consolidated", new ResourceIcon("LedgerGeometry"))
        {
        }

        /// <summary>
        /// The detail pane acts only when refreshed with an
        /// AccountingCompanyPreviewWrapperViewModel.
        /// </summary>
        protected override Common.Module.Patterns.INavigationChild CreateDetail()
        {
            return new SearchVoucherConsolidatedStartItemViewModel(NavigationContext);
        }

        protected override Common.Module.Patterns.INavigationChildCollection CreateSideList()
        {
            // Passes the same title and icon key as the screen; the final false is passed as it
            // stands.
            return new VesAccComConsolidatedStartItemsViewModel(NavigationContext, "Search Voucher Consolidated", "LedgerGeometry", false);
        }
    }
}

/*
 * Provides the start screen of the vessel sales ledger as a list-detail view over accounting
 * company preview items. The base class asks this class for a detail pane and a side list, and
 * both are built on the shared NavigationContext.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselAccountingCompanyList;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedger
{
    public class VesselSalesLedgerStartViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        public VesselSalesLedgerStartViewModel() : base("Vessel Sales Ledger", "Vessel Sales Ledger",
            new ResourceIcon("LedgerGeometry"))
        {
        }

        #region Overrides of NavigationParentBase

        protected override INavigationChild CreateDetail()
        {
            return new VesselSalesLedgerStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The side list reuses the title and icon key given in the constructor, so both panes
            // show matching headings. The final true is passed through unchanged.
            return new VesselAccountingCompanyStartItemsViewModel(NavigationContext, "Vessel Sales Ledger",
                "LedgerGeometry", true);
        }

        #endregion
    }
}

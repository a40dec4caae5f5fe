/*
 * Hosts the entity sales ledger screen as a list-detail pair: the side list comes from
 * EntityAccountingCompanyStartItemsViewModel and the detail is SalesLedgerItemViewModel, both
 * built on this screen's NavigationContext. The title, name and icon are fixed in the constructor.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.EntityAccountingUserBased;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger
{
    public class SalesLedgerMainViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {

        public SalesLedgerMainViewModel()
            : base("Entity Sales Ledger", "Entity Sales Ledger", new ResourceIcon("LedgerGeometry"))
        {

        }

        #region Overrides

        protected override INavigationChildCollection CreateSideList()
        {
            return new EntityAccountingCompanyStartItemsViewModel(NavigationContext, "Entity Sales Ledger", "LedgerGeometry");
        }

        /// <summary>
        /// A new detail is created on each call; it loads company data when refreshed with the
        /// selected wrapper.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new SalesLedgerItemViewModel(NavigationContext);
        }

        #endregion

        #region - Cleanup -

        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion
    }
}

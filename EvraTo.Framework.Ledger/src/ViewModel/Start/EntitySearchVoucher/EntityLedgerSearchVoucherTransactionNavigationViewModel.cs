/*
 * Sets up the entity voucher transaction search as a list-detail screen. The constructor hands the
 * base class the title, description and icon. The two overrides supply the detail view and the
 * side list that the ListDetailViewModel base asks for. Both parts are built on the same inherited
 * NavigationContext.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.EntityAccountingUserBased;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySearchVoucher
{
    /// <summary>
    /// Represents the top-level
    /// tabbed view <c>EntityLedgerSearchVoucherTransaction</c> view model that consist
    /// of 1st tab.
    /// </summary>
    public class EntityLedgerSearchVoucherTransactionNavigationViewModel :
        ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        #region Constructors

        /// <summary>
        /// Create instance of <see cref="EntityLedgerSearchVoucherTransactionNavigationViewModel" />.
        /// </summary>
        public EntityLedgerSearchVoucherTransactionNavigationViewModel() :
            base(
                "Search Entity Voucher",
                "Search for Entity Voucher Transaction",
                new ResourceIcon("LedgerGeometry"))
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Create Detail view to display.
        /// </summary>
        /// <returns>Instance of <c>LedgerSearchVoucherDetailViewModel</c>.</returns>
        protected override INavigationChild CreateDetail()
        {
            // AccountingCompanyType.Entity points the shared voucher search detail at entity
            // accounting companies, not another company type. NavigationContext is the same one
            // given to the side list, so both work in one navigation scope.
            return new LedgerSearchVoucherDetailViewModel(NavigationContext, AccountingCompanyType.Entity);
        }

        /// <summary>
        /// Create side list view to display.
        /// </summary>
        /// <returns>Instance of <c>EntityAccountingCompanyStartItemsViewModel</c>.</returns>
        protected override INavigationChildCollection CreateSideList()
        {
            // The side list gets its own heading, "Entity General Ledger". Its icon key
            // "LedgerGeometry" is passed as a plain string. It matches the ResourceIcon key given
            // to the base constructor, so the list and the screen show the same geometry.
            return new EntityAccountingCompanyStartItemsViewModel(
                NavigationContext,
                "Entity General Ledger",
                "LedgerGeometry");
        }

        #endregion Methods
    }
}

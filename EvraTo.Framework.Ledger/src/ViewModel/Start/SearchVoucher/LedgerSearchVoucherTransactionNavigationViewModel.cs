/*
 * Defines the "Search Voucher" start-page entry, which pairs a side list of vessel accounting
 * companies with a voucher search detail pane. The ListDetailViewModel base class gets each part
 * from one of the two factory overrides below.
 */
using GalaSoft.MvvmLight.Ioc;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselAccountingCompanyList;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SearchVoucher
{
    public class LedgerSearchVoucherTransactionNavigationViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        #region Constructors
        public LedgerSearchVoucherTransactionNavigationViewModel()
            : base("Search Voucher", "Search for Voucher Transaction", new ResourceIcon("LedgerGeometry"))
        {
        }
        #endregion

        #region Method
        protected override Common.Module.Patterns.INavigationChildCollection CreateSideList()
        {
            // The side list uses this entry's title and the same icon key as the constructor.
            return new VesselAccountingCompanyStartItemsViewModel(NavigationContext, "Search Voucher", "LedgerGeometry", true);
        }

        protected override Common.Module.Patterns.INavigationChild CreateDetail()
        {
            // The detail pane is always created for the vessel company type.
            return new LedgerSearchVoucherDetailViewModel(NavigationContext, AccountingCompanyType.Vessel);
        }
        #endregion
    }
}

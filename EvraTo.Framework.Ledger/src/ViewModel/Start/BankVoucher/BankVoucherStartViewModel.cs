/*
 * Provides the bank entry start page, a navigation view model whose detail is a bank voucher
 * creation view built on its current navigation context.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.NavigationDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Ledger.ViewModel.Start.BankVoucher
{
    public class BankVoucherStartViewModel : NavigationDetailViewModel
    {
        public BankVoucherStartViewModel() :
            base("Bank Entry",
                    "Bank Entry",
                    new ResourceIcon("CreateJournalGeometry"))
        {
            // Only in the designer does construction navigate at once, using a design-time context
            // rather than waiting for real navigation.
            if (IsInDesignMode)
            {
                NavigateTo(new NavigationInfo(NavigationContext.DesignContext(),
                        false), null);
            }
        }

        /// <summary>
        /// The detail receives whatever NavigationContext holds when this is called.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new CreateBankVoucherDetailViewModel(NavigationContext);
        }
    }
}

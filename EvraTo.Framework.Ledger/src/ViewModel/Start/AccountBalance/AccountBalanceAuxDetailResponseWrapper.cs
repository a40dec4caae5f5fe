using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance
{
    /// <summary>
    /// Wraps one auxiliary breakdown row so the paged scroll collection can hold it with the
    /// navigation context.
    /// </summary>
    public class AccountBalanceAuxDetailResponseWrapper : BaseScrollItem<AccountBalanceAuxDetailResponse>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AccountBalanceAuxDetailResponseWrapper()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="accountBalanceAuxDetailResponse">AccountBalanceAuxDetailResponse</param>
        /// <param name="context">INavigationContext</param>
        public AccountBalanceAuxDetailResponseWrapper(AccountBalanceAuxDetailResponse accountBalanceAuxDetailResponse, INavigationContext context) : base(accountBalanceAuxDetailResponse, context)
        {
        }

        #region Dispose

        /// <summary>
        /// Adds nothing to the base cleanup, and it still has to call it so the base is released.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion
    }
}

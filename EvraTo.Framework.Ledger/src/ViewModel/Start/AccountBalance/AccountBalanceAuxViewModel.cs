using System.ComponentModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance
{
    /// <summary>
    /// One auxiliary field of an account balance line, and the command that opens that balance
    /// broken down by the field.
    /// </summary>
    public class AccountBalanceAuxViewModel : BaseViewModel
    {
        public Auxiliary RequiredAuxField;
        private AccountBalanceViewModelWrapper _accountDetail;
        private RelayCommand<AccountBalanceAuxViewModel> _navigateToAuxCommand;

        /// <summary>
        /// Display text for the field, taken from the enum's description.
        /// </summary>
        public string RequiredAuxFieldDescription => RequiredAuxField.GetDescription();


        #region Commands

        public RelayCommand<AccountBalanceAuxViewModel> NavigateToAuxCommand
        {
            // The command is built on first use and cleared in Cleanup.
            get { return _navigateToAuxCommand ?? (_navigateToAuxCommand = new RelayCommand<AccountBalanceAuxViewModel>(NavigateToAux)); }
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="accountDetail"></param>
        public AccountBalanceAuxViewModel(INavigationContext context, AccountBalanceViewModelWrapper accountDetail) : base(context)
        {
            _accountDetail = accountDetail;
        }

        /// <summary>
        /// The command parameter is not used. Every value comes from the balance line held here
        /// plus RequiredAuxField.
        /// </summary>
        private void NavigateToAux(AccountBalanceAuxViewModel auxDetail)
        {
            // The vessel flag is true only when the line's company type is Vessel. The balance
            // figures and labels go along for the dialog header.
            VMService.ModuleNavigationService.Ledger.AuxAccountBalanceDialogView(NavigationContext, new AuxDetailRequest
            {
                AccountId = _accountDetail.AccountID,
                CoyId = _accountDetail.CoyId,
                DateFrom = _accountDetail.SelectedFromDate,
                DateTo = _accountDetail.SelectedToDate,
                AuxType = RequiredAuxField,
                IsVessel = _accountDetail.CoyType == VesselEntityType.Vessel,
                FinancialStartDate = _accountDetail.FinancialStartDate
            }, _accountDetail.CoyAndCoyNameDisplay, _accountDetail.OriginalBalance, _accountDetail.BaseBalance, _accountDetail.BaseCurrency, _accountDetail.Description, _accountDetail.AccountType);
        }

        #region Dispose

        /// <summary>
        /// Dropping the balance line and the command lets this item stop holding on to its parent
        /// row.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountDetail != null)
            {
                _accountDetail = null;
            }
            _navigateToAuxCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}

using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.AccountsPayable
{
    /// <summary>
    /// The navigation of the AccountsPayable area: each method opens the registered view its name stands for.
    /// </summary>
    public class AccountsPayableNavigation : BaseModuleNavigation, IAccountsPayableNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public AccountsPayableNavigation(IModuleService moduleService)
            : base("AccountsPayable", moduleService)
        {
        }

        /// <inheritdoc />
        public void CreateDeferredInvoicePayments(object value, object value2, bool flag, bool flag2)
        {
            NavigateToView("AccountsPayable", "CreateDeferredInvoicePaymentsView", value, value2, flag, flag2);
        }

        /// <inheritdoc />
        public void CreateEntityPayableAccounts(object value, object value2 = default, bool flag = default)
        {
            NavigateToView("AccountsPayable", "CreateEntityPayableAccountsView", value, value2, flag);
        }

        /// <inheritdoc />
        public void CreateInvoiceMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceHeader invoiceHeader)
        {
            NavigateToView("Common", "CreateInvoiceMemoDialogView", navigationContext, invoiceHeader);
        }

        /// <inheritdoc />
        public void CreatePayableAccounts(string text)
        {
            NavigateToView("AccountsPayable", "CreatePayableAccountsView", text);
        }

        /// <inheritdoc />
        public void CreatePrePaymentInvoices(object value, object value2, bool flag)
        {
            NavigateToView("AccountsPayable", "CreatePrePaymentInvoicesView", value, value2, flag);
        }

        /// <inheritdoc />
        public void NavigateCrewInvoiceDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, bool flag = default)
        {
            NavigateToView("AccountsPayable", "CrewInvoiceDetailDialogView", navigationContext, value, value2, value3, flag);
        }

        /// <inheritdoc />
        public void NavigateToEntityPaymentEnquiryMainView(object value)
        {
            NavigateToView("AccountsPayable", "EntityPaymentEnquiryMainView", value);
        }
    }
}

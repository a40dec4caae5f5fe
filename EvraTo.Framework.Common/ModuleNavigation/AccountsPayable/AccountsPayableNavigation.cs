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
            Navigate(nameof(CreateDeferredInvoicePayments), value, value2, flag, flag2);
        }

        /// <inheritdoc />
        public void CreateEntityPayableAccounts(object value, object value2 = default, bool flag = default)
        {
            Navigate(nameof(CreateEntityPayableAccounts), value, value2, flag);
        }

        /// <inheritdoc />
        public void CreateInvoiceMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceHeader invoiceHeader)
        {
            Navigate(nameof(CreateInvoiceMemoDialog), navigationContext, invoiceHeader);
        }

        /// <inheritdoc />
        public void CreatePayableAccounts(string text)
        {
            Navigate(nameof(CreatePayableAccounts), text);
        }

        /// <inheritdoc />
        public void CreatePrePaymentInvoices(object value, object value2, bool flag)
        {
            Navigate(nameof(CreatePrePaymentInvoices), value, value2, flag);
        }

        /// <inheritdoc />
        public void NavigateCrewInvoiceDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, bool flag = default)
        {
            Navigate(nameof(NavigateCrewInvoiceDetailDialogView), navigationContext, value, value2, value3, flag);
        }

        /// <inheritdoc />
        public void NavigateToEntityPaymentEnquiryMainView(object value)
        {
            Navigate(nameof(NavigateToEntityPaymentEnquiryMainView), value);
        }
    }
}

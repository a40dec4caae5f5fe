namespace EvraTo.Framework.Common.ModuleNavigation.AccountsPayable
{
    /// <summary>
    /// Opens the views of the AccountsPayable area.
    /// </summary>
    public interface IAccountsPayableNavigation
    {
        /// <summary>
        /// Opens the view CreateDeferredInvoicePayments stands for.
        /// </summary>
        void CreateDeferredInvoicePayments(object value, object value2, bool flag, bool flag2);

        /// <summary>
        /// Opens the view CreateEntityPayableAccounts stands for.
        /// </summary>
        void CreateEntityPayableAccounts(object value, object value2 = default, bool flag = default);

        /// <summary>
        /// Opens the view CreateInvoiceMemoDialog stands for.
        /// </summary>
        void CreateInvoiceMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceHeader invoiceHeader);

        /// <summary>
        /// Opens the view CreatePayableAccounts stands for.
        /// </summary>
        void CreatePayableAccounts(string text);

        /// <summary>
        /// Opens the view CreatePrePaymentInvoices stands for.
        /// </summary>
        void CreatePrePaymentInvoices(object value, object value2, bool flag);

        /// <summary>
        /// Opens the view NavigateCrewInvoiceDetailDialogView stands for.
        /// </summary>
        void NavigateCrewInvoiceDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, bool flag = default);

        /// <summary>
        /// Opens the view NavigateToEntityPaymentEnquiryMainView stands for.
        /// </summary>
        void NavigateToEntityPaymentEnquiryMainView(object value);
    }
}

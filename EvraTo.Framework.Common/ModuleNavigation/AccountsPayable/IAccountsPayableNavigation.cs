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
        void CreateDeferredInvoicePayments(object coyId, object value2, bool flag, bool flag2);

        /// <summary>
        /// Opens the view CreateEntityPayableAccounts stands for.
        /// </summary>
        void CreateEntityPayableAccounts(object shipData, object invoiceVoucherNumber = default, bool flag = default);

        /// <summary>
        /// Opens the view CreateInvoiceMemoDialog stands for.
        /// </summary>
        void CreateInvoiceMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceHeader invoiceHeader);

        /// <summary>
        /// Opens the view CreatePayableAccounts stands for.
        /// </summary>
        void CreatePayableAccounts(string accountingCompanyId);

        /// <summary>
        /// Opens the view CreatePrePaymentInvoices stands for.
        /// </summary>
        void CreatePrePaymentInvoices(object coyId, object invoiceVoucherNumber, bool flag);

        /// <summary>
        /// Opens the view NavigateCrewInvoiceDetailDialogView stands for.
        /// </summary>
        void NavigateCrewInvoiceDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyId, object voucherNumber, object invoiceHeaderId, bool isCreateMemoActionVisible = default);

        /// <summary>
        /// Opens the view NavigateToEntityPaymentEnquiryMainView stands for.
        /// </summary>
        void NavigateToEntityPaymentEnquiryMainView(object parameter);
    }
}

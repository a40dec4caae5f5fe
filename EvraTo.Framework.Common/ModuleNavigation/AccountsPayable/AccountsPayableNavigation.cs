/*
 * Turns each AccountsPayable call into a NavigateToView lookup by module and view name with the
 * call's arguments in order. The base class opens a dialog when a non-null navigation context is
 * among them, otherwise a shell view, and makes the rest its parameter; its false result for an
 * unregistered view is discarded.
 */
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
        public void CreateDeferredInvoicePayments(object coyId, object value2, bool flag, bool flag2)
        {
            // No context, four values: the shell view gets an object[4] in this order, bools
            // boxed.
            NavigateToView("AccountsPayable", "CreateDeferredInvoicePaymentsView", coyId, value2, flag, flag2);
        }

        /// <inheritdoc />
        public void CreateEntityPayableAccounts(object shipData, object invoiceVoucherNumber = default, bool flag = default)
        {
            // Defaults still count, so the parameter is always three elements, e.g. [shipData,
            // null, false].
            NavigateToView("AccountsPayable", "CreateEntityPayableAccountsView", shipData, invoiceVoucherNumber, flag);
        }

        /// <inheritdoc />
        public void CreateInvoiceMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceHeader invoiceHeader)
        {
            // Looked up in module Common; a null context stays among the values, so the shell gets
            // [null, invoiceHeader].
            NavigateToView("Common", "CreateInvoiceMemoDialogView", navigationContext, invoiceHeader);
        }

        /// <inheritdoc />
        public void CreatePayableAccounts(string accountingCompanyId)
        {
            // One value: the string itself is the parameter, not an array.
            NavigateToView("AccountsPayable", "CreatePayableAccountsView", accountingCompanyId);
        }

        /// <inheritdoc />
        public void CreatePrePaymentInvoices(object coyId, object invoiceVoucherNumber, bool flag)
        {
            NavigateToView("AccountsPayable", "CreatePrePaymentInvoicesView", coyId, invoiceVoucherNumber, flag);
        }

        /// <inheritdoc />
        public void NavigateCrewInvoiceDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyId, object voucherNumber, object invoiceHeaderId, bool isCreateMemoActionVisible = default)
        {
            // Dialog parameter is [accountingCompanyId, voucherNumber, invoiceHeaderId,
            // isCreateMemoActionVisible].
            NavigateToView("AccountsPayable", "CrewInvoiceDetailDialogView", navigationContext, accountingCompanyId, voucherNumber, invoiceHeaderId, isCreateMemoActionVisible);
        }

        /// <inheritdoc />
        public void NavigateToEntityPaymentEnquiryMainView(object parameter)
        {
            NavigateToView("AccountsPayable", "EntityPaymentEnquiryMainView", parameter);
        }
    }
}

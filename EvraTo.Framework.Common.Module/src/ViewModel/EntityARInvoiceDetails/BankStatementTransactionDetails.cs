/*
 * Bundles the bank statement transaction view's inputs: the bank flag, the selected company id,
 * the account summary and the transaction list.
 */
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityARInvoiceDetails
{
    public class BankStatementTransactionDetails
    {
        public bool IsFromBank { get; set; }

        public string SelectedCoyId { get; set; }

        public BkAccDetailsViewModel SummaryDetails { get; set; }

        public BankStatementTransactionDetailsResponseViewModel BankStatementTransactionList { get; set; }
    }
}

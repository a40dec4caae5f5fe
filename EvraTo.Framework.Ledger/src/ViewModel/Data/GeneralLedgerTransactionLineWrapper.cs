/*
 * Wraps one GeneralLedgerTransactionLine as a scroll item: the parameterless constructor has no
 * line, while the other passes the line and navigation context to the base.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class GeneralLedgerTransactionLineWrapper : BaseScrollItem<GeneralLedgerTransactionLine>
    {
        public GeneralLedgerTransactionLineWrapper() : base()
        {

        }

        public GeneralLedgerTransactionLineWrapper(INavigationContext context, GeneralLedgerTransactionLine transactionLine) : base(transactionLine, context)
        {
            
        }
    }
}

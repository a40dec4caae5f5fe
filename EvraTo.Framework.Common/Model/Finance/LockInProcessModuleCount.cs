/*
 * Per-module locked counts for the general ledger, payables, sales invoices, receivables, PO
 * orders with invoice accruals, and other invoice accruals.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class LockInProcessModuleCount
    {
        /// <summary>
        /// Each count is nullable, so null stays distinct from 0.
        /// </summary>
        [DataMember]
        public int? GeneralLedgerLockedCount { get; set; }
        [DataMember]
        public int? AccountsPayableLockedCount { get; set; }
        [DataMember]
        public int? SalesInvoiceLockedCount { get; set; }
        [DataMember]
        public int? AccountsReceivableLockedCount { get; set; }
        [DataMember]
        public int? PoOrdersAndInvoiceAccrualsLockedCount { get; set; }
        [DataMember]
        public int? OtherInvoiceAccrualsLockedCount { get; set; }
    }
}

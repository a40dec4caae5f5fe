/*
 * Holds allotment, invoice and bank file counters as plain ints in a data contract, so any unset
 * counter serializes as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class OverallPayrollAllotmentCount
    {
        /// <summary>
        /// No property derives the totals from the per-status counts; each count is set
        /// independently.
        /// </summary>
        [DataMember]
        public int TotalAllotmentCount { get; set; }
        [DataMember]
        public int InvoicePendingCount { get; set; }
        [DataMember]
        public int InvoiceCreatedCount { get; set; }
        [DataMember]
        public int InvoicePaidCount { get; set; }
        [DataMember]
        public int TotalBankFileCount { get; set; }
        [DataMember]
        public int BankFilePendingCount { get; set; }
        [DataMember]
        public int BankFileGeneratedCount { get; set; }
    }
}

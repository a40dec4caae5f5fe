/*
 * Serializable bank statement line. It holds an id and a date, the debit, credit and closing
 * balance, and a description both as text and as a structured object. It also holds flags for
 * invoice content and reconcilability, with any reconcile errors as text.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Operation;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class BankStatementTransactionDetailsResponse
    {
        [DataMember]
        public BankStatementDetailedDescription BankStatementDetailedDescription { get; set; }
        [DataMember]
        public string Btdid { get; set; }
        /// <summary>
        /// Amounts and the date are nullable, so a line can carry only a debit or only a credit and
        /// leave the other null.
        /// </summary>
        [DataMember]
        public decimal? ClosingBalance { get; set; }
        [DataMember]
        public decimal? Credit { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public decimal? Debit { get; set; }
        [DataMember]
        public string DetailedDescription { get; set; }
        /// <summary>
        /// Nullable flags give three states: true, false, or not reported.
        /// </summary>
        [DataMember]
        public bool? IsContainsInvoice { get; set; }
        [DataMember]
        public bool? IsReconcilable { get; set; }
        [DataMember]
        public string ReconcileErrors { get; set; }
    }
}

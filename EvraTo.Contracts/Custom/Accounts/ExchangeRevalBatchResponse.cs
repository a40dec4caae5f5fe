/*
 * Describes one exchange revaluation batch: who created it and when, its commit flag and status,
 * the linked print, sales, purchase and GRNI ids, its last revaluation date, and total and
 * successful counts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ExchangeRevalBatchResponse
    {
        [DataMember]
        public string BatchRequestId { get; set; }
        [DataMember]
        public DateTime BatchCreationDate { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// A byte, not a bool, so any value from 0 to 255 can arrive.
        /// </summary>
        [DataMember]
        public byte IsCommit { get; set; }
        [DataMember]
        public string BatchStatus { get; set; }
        [DataMember]
        public string ExchangeRevalPrintId { get; set; }
        [DataMember]
        public string IrpSalesId { get; set; }
        [DataMember]
        public string IrpPurchaseId { get; set; }
        [DataMember]
        public DateTime LastRevaluationDate { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
        /// <summary>
        /// Reported separately from TotalCount; the class does not keep it at or below that total.
        /// </summary>
        [DataMember]
        public int SuccessCount { get; set; }
        [DataMember]
        public string IrpGRNIId { get; set; }
    }
}

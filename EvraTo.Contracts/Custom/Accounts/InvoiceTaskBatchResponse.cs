/*
 * Reports the state of one invoice batch: its id, status, creation time, requester, payment
 * details, failure reason and invoice counts, as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceTaskBatchResponse
    {
        /// <summary>
        /// Non-nullable, so an unset time is DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime BatchCreationTime { get; set; }
        [DataMember]
        public string BatchId { get; set; }
        [DataMember]
        public string BatchStatus { get; set; }
        [DataMember]
        public int TotalInvoiceCount { get; set; }
        /// <summary>
        /// Stored rather than counted, and nothing here keeps it at or below TotalInvoiceCount.
        /// </summary>
        [DataMember]
        public int SuccessfulInvoiceCount { get; set; }
        [DataMember]
        public string BatchProcessRequestedBy { get; set; }
        [DataMember]
        public string BatchProcessFailedReason { get; set; }
        [DataMember]
        public string BatchProcessPaymentType { get; set; }
        [DataMember]
        public string BatchProcessPaymentBankName { get; set; }
        [DataMember]
        public string BatchProcessStatusId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
    }
}

/*
 * Carries one vessel cost analysis transaction as a serializable response. It holds voucher,
 * reference, order and company fields, amounts in three forms, and the linked document's id, name,
 * type and count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.AccountsAPI
{
    [DataContract]
    public class VesselCostAnalysisTransactionResponse
    {
        /// <summary>
        /// This date is not nullable, so a missing date deserializes as DateTime.MinValue, not
        /// null.
        /// </summary>
        [DataMember]
        public DateTime TransactionDate { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string Order { get; set; }
        [DataMember]
        public string Text { get; set; }
        /// <summary>
        /// Amount, AmountUsd and AmountBase are independent decimals. None is computed here from
        /// another, and each reads as 0 when absent.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public decimal AmountUsd { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string FileType { get; set; }
        /// <summary>
        /// CloudStatus is a nullable int, so a missing value stays null, while DocumentCount reads
        /// as 0.
        /// </summary>
        [DataMember]
        public int? CloudStatus { get; set; }
        [DataMember]
        public string PONumber { get; set; }
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public string CompanyID { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public decimal AmountBase { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public int DocumentCount { get; set; }
        [DataMember]
        public string OrderStatus { get; set; }
        [DataMember]
        public string PayNoteNum { get; set; }
        [DataMember]
        public string GroupStatus { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
    }
}

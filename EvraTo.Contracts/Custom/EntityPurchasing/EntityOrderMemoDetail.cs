/*
 * Holds one memo tied to an order as a data contract, with sender, recipient, title, message,
 * category, company and order fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderMemoDetail
    {
        [DataMember]
        public string MemoId { get; set; }
        [DataMember]
        public string MemoFrom { get; set; }
        [DataMember]
        public string MemoTo { get; set; }
        [DataMember]
        public string MemoTitle { get; set; }
        [DataMember]
        public string MemoMessage { get; set; }
        [DataMember]
        public DateTime? MemoDate { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CategoryDescripton { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        /// <summary>
        /// MemoTo, MemoToUserId and MemoToCompanyId are separate strings, and nothing here keeps
        /// them consistent.
        /// </summary>
        [DataMember]
        public string MemoToUserId { get; set; }
        [DataMember]
        public string MemoToCompanyId { get; set; }
        [DataMember]
        public string Justification { get; set; }
        /// <summary>
        /// IsBudgetExceed is bool?, so null is kept apart from false. IsReplied is a plain bool
        /// that defaults to false.
        /// </summary>
        [DataMember]
        public bool? IsBudgetExceed { get; set; }
        [DataMember]
        public bool IsReplied { get; set; }
    }
}

/*
 * Holds order values used around quote authorization as a data contract: ids, a title, an account
 * id and description, a nullable DateUpdated and the IsHeaderAccDiffFromLines flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderDetailsForQuoteAuthorization
    {
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string CompanyCurrencyId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public DateTime? DateUpdated { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        /// <summary>
        /// A plain bool stored exactly as sent. Nothing in this class compares a header account
        /// with any line account.
        /// </summary>
        [DataMember]
        public bool IsHeaderAccDiffFromLines { get; set; }
    }
}

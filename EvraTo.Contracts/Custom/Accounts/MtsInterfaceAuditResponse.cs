/*
 * One MTS interface audit record: an ID, the customer or supplier and posting account and entity,
 * invoice number and date, and the update date and type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MtsInterfaceAuditResponse
    {
        [DataMember]
        public string CusSuppAccount { get; set; }
        [DataMember]
        public string CusSuppEntity { get; set; }
        /// <summary>
        /// The property is named ID in capitals, and that exact name is the serialized element
        /// name.
        /// </summary>
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
        [DataMember]
        public string PostingAccount { get; set; }
        [DataMember]
        public string PostingEntity { get; set; }
        /// <summary>
        /// Nullable, like InvoiceDate, so either may be absent.
        /// </summary>
        [DataMember]
        public DateTime? UpdateDate { get; set; }
        [DataMember]
        public string UpdateType { get; set; }
    }
}

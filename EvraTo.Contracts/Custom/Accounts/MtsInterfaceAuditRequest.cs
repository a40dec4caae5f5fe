/*
 * Search filters for MTS interface audit records: customer or supplier account and entity, posting
 * account and entity, invoice number and an invoice date range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MtsInterfaceAuditRequest
    {
        [DataMember]
        public string CusSuppAccount { get; set; }
        [DataMember]
        public string CusSuppEntity { get; set; }
        /// <summary>
        /// Both dates are nullable and independent; nothing here orders them.
        /// </summary>
        [DataMember]
        public DateTime? InvFromDate { get; set; }
        [DataMember]
        public DateTime? InvToDate { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
        [DataMember]
        public string PostingAccount { get; set; }
        [DataMember]
        public string PostingEntity { get; set; }
    }
}

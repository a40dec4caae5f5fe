/*
 * A serializable request with an invoice id, an optional invoice date and two flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class ProcessInvoiceRequest
    {
        [DataMember]
        public string ComparatorInvoiceId { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// Both flags are plain bools, so each is false when omitted.
        /// </summary>
        [DataMember]
        public bool IsApplicableForAccCompanyRate { get; set; }
        [DataMember]
        public bool IsPaymentCompleted { get; set; }
    }
}

/*
 * Request to raise or resolve a dispute on an invoice header, naming the recipient and their
 * company, the reason, and extra addresses to copy.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntityDisputeInvoiceRequest
    {
        [DataMember]
        public bool IsDisputeResolved { get; set; }
        /// <summary>
        /// The list is not initialised here, so it is null when no copy recipients are sent.
        /// </summary>
        [DataMember]
        public List<string> CCRecipients { get; set; }
        [DataMember]
        public string RecipientEmail { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string RecipientCompanyId { get; set; }
        [DataMember]
        public string RecipientName { get; set; }
        [DataMember]
        public string RecipientUserId { get; set; }
    }
}

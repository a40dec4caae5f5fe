/*
 * Request to raise or resolve a dispute on an invoice header, naming the vessel, the recipient by
 * user id, company id, email and name, and the reason.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class DisputeInvoiceRequest
    {
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RecipientUserId { get; set; }
        [DataMember]
        public string RecipientCompanyId { get; set; }
        [DataMember]
        public string RecipientEmail { get; set; }
        [DataMember]
        public string RecipientName { get; set; }
        [DataMember]
        public string Reason { get; set; }
        /// <summary>
        /// False when the sender does not set it.
        /// </summary>
        [DataMember]
        public bool IsDisputeResolved { get; set; }
    }
}

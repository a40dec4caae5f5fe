/*
 * Serializable approval request for one invoice header, holding the target approval status, an
 * optional authorisation level, and comment and reason text.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceApprovalRequest
    {
        [DataMember]
        public InvoiceApprovalStatus ApprovalStatus { get; set; }
        /// <summary>
        /// Null leaves the level unstated.
        /// </summary>
        [DataMember]
        public int? AuthorisationLevel { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string Reason { get; set; }
    }
}

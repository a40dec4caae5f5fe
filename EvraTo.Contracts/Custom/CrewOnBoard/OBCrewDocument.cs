/*
 * A serializable record describing one crew document. It carries identifiers, name, status id,
 * issuing country, issue and expiry dates, approver, number and two flags. Both dates are
 * nullable, so a document without an expiry stays null rather than DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewDocument
    {
        [DataMember]
        public string CrdId { get; set; }
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string DocName { get; set; }
        [DataMember]
        public string DocStastusId { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public string DocumentNumber { get; set; }
        [DataMember]
        public bool IsPrimary { get; set; }
        /// <summary>
        /// Nullable, unlike IsPrimary above, so "unknown" is kept apart from false.
        /// </summary>
        [DataMember]
        public bool? IsMultipleAllowed { get; set; }
    }
}

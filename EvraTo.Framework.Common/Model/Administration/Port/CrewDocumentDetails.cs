/*
 * Describes one crew document as a serializable contract. Ids, name, number, country, issuer and
 * approval status are strings, the issue and expiry dates are nullable, and there are three flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Administration.Port
{
    [DataContract]
    public class CrewDocumentDetails
    {
        [DataMember]
        public string CrewDocumentID { get; set; }
        [DataMember]
        public string CrewDocumentName { get; set; }
        [DataMember]
        public string CrewDocumentNumber { get; set; }
        [DataMember]
        public string Country { get; set; }
        /// <summary>
        /// Both dates are nullable, so a missing date is sent as nil rather than as a default date.
        /// </summary>
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string IssuedBy { get; set; }
        [DataMember]
        public string ApprovalStatus { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// The three flags are plain bools and read as false when absent.
        /// </summary>
        [DataMember]
        public bool IsFutureIssueDateAllowed { get; set; }
        [DataMember]
        public bool IsPrimaryDocument { get; set; }
        [DataMember]
        public bool IsValidPrimary { get; set; }
    }
}

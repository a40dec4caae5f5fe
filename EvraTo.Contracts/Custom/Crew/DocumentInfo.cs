/*
 * Holds one crew document as a data contract: its name, number and reference, issue and expiry
 * dates, issuing country, master id, and cancelled and valid-primary flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class DocumentInfo
    {
        [DataMember]
        public string CrewDocumentId { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public string DocumentNumber { get; set; }
        /// <summary>
        /// Both dates are nullable, so a document without an issue or expiry date carries null.
        /// </summary>
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string CountryIssue { get; set; }
        [DataMember]
        public bool Cancelled { get; set; }
        [DataMember]
        public string DocumentReference { get; set; }
        [DataMember]
        public string DocMasterId { get; set; }
        [DataMember]
        public bool IsValidPrimary { get; set; }
    }
}

/*
 * Holds one row of a crew identity documents report. It has the same shape as the documents row,
 * except that a document type replaces the description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Reporting.Output
{
    [DataContract]
    public class CrewIdentityDocumentsResponse
    {
        [DataMember]
        public string DocumentType { get; set; }

        [DataMember]
        public DateTime? IssueDate { get; set; }

        [DataMember]
        public DateTime? ExpiryDate { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string DocumentNumber { get; set; }
    }
}

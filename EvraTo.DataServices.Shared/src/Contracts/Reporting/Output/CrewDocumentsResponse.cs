/*
 * Holds one row of a crew member's documents report: description, number, issuing country and
 * issue and expiry dates. Each date is nullable, so a missing one serializes as null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Reporting.Output
{
    [DataContract]
    public class CrewDocumentsResponse
    {
        [DataMember]
        public string DocumentDescription { get; set; }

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

/*
 * Holds one row of a crew member's shore-side period report: movement type, nullable start and end
 * dates, reason, rank and company, all passed through unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Reporting.Output
{
    [DataContract]
    public class CrewOnShoreDetailsResponse
    {
        [DataMember]
        public string MovementType { get; set; }

        [DataMember]
        public DateTime? StartDate { get; set; }

        [DataMember]
        public DateTime? EndDate { get; set; }

        [DataMember]
        public string Reason { get; set; }

        [DataMember]
        public string Rank { get; set; }

        [DataMember]
        public string Company { get; set; }
    }
}

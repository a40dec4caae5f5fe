/*
 * Carries one crew service entry across a data contract boundary, where only members marked
 * DataMember are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class CrewServiceDetailPreview
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string PlanningStatus { get; set; }
        /// <summary>
        /// StartDate and EndDate are non-nullable, so if either is left out it deserializes as
        /// DateTime.MinValue, not null.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
    }
}

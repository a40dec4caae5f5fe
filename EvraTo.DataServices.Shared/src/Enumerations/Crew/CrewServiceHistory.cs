/*
 * Carries one crew service record as a data contract: the berth rank and its description and short
 * code, the vessel with its flag, the service dates and the status ids. Every property is a
 * DataMember, so each one is serialized.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    [DataContract]
    public class CrewServiceHistory
    {
        [DataMember]
        public string BerthRankId { get; set; }
        [DataMember]
        public string CrewServiceId { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        /// <summary>
        /// Nullable, so a record may carry no active status id; the other ids here are strings.
        /// </summary>
        [DataMember]
        public int? ServiceActiveStatusId { get; set; }
        /// <summary>
        /// Both service dates are nullable and are set independently of each other.
        /// </summary>
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        [DataMember]
        public string VesselFlagDesc { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}

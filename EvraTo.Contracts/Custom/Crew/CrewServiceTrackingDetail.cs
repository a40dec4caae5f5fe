/*
 * Carries one row of crew service tracking as a data contract: the crew member and vessel, the old
 * and new start and end dates with their deltas, descriptive text, acknowledgement and
 * confirmation fields, and rank and cell labels. It has no logic of its own. Every property is
 * marked [DataMember], so DataContractSerializer sends it under its own property name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewServiceTrackingDetail
    {
        [DataMember]
        public string CrewServiceTrackingId { get; set; }
        [DataMember]
        public int SerialNumber { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? OldStartDate { get; set; }
        [DataMember]
        public DateTime? NewStartDate { get; set; }
        [DataMember]
        public int? DeltaStartDate { get; set; }
        [DataMember]
        public DateTime? OldEndDate { get; set; }
        [DataMember]
        public DateTime? NewEndDate { get; set; }
        [DataMember]
        public int? DeltaEndDate { get; set; }
        [DataMember]
        public string SourceDescription { get; set; }
        [DataMember]
        public string ImpactedCellDescription { get; set; }
        [DataMember]
        public string NotesDescription { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public DateTime? AcknowledgeOn { get; set; }
        [DataMember]
        public string AcknowledgeByName { get; set; }
        [DataMember]
        public DateTime? ConfirmationExpired { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string PlanningCellDescription { get; set; }
        [DataMember]
        public string CMPCellDescription { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string RankCategoryDescription { get; set; }
    }
}

/*
 * Data contract previewing the joining briefings for one service. It gives the service's vessel,
 * rank, dates and status, then two parallel groups for an onboard briefing and an onshore
 * briefing. Each group holds an id, a date, the briefer's id, names and rank, and notes, followed
 * by briefing type, planning status and attendance text.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewJoiningBriefingPreview
    {
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public int? ServiceActiveStatusId { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ServiceRankId { get; set; }
        [DataMember]
        public string ServiceRankDesc { get; set; }
        [DataMember]
        public string ServiceRankShortCode { get; set; }
        [DataMember]
        public string OnboardBriefingId { get; set; }
        [DataMember]
        public DateTime? OnboardBriefingDate { get; set; }
        [DataMember]
        public string OnboardBriefingBy { get; set; }
        [DataMember]
        public string OnboardBriefingByName { get; set; }
        [DataMember]
        public string OnboardBriefingByFirstName { get; set; }
        [DataMember]
        public string OnboardBriefingByLastName { get; set; }
        [DataMember]
        public string OnboardBriefingByRankDesc { get; set; }
        [DataMember]
        public string OnboardBriefingByRankShortCode { get; set; }
        [DataMember]
        public string OnboardBriefingNotes { get; set; }
        [DataMember]
        public string OnshoreBriefingId { get; set; }
        [DataMember]
        public DateTime? OnshoreBriefingDate { get; set; }
        [DataMember]
        public string OnshoreBriefingBy { get; set; }
        [DataMember]
        public string OnshoreBriefingByName { get; set; }
        [DataMember]
        public string OnshoreBriefingByFirstName { get; set; }
        [DataMember]
        public string OnshoreBriefingByLastName { get; set; }
        [DataMember]
        public string OnshoreBriefingByRankDesc { get; set; }
        [DataMember]
        public string OnshoreBriefingByRankShortCode { get; set; }
        [DataMember]
        public string OnshoreBriefingNotes { get; set; }
        [DataMember]
        public string BriefingTypeDesc { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string BriefingAttendanceTypeDesc { get; set; }
        [DataMember]
        public DateTime ServiceUpdatedOn { get; set; }
    }
}

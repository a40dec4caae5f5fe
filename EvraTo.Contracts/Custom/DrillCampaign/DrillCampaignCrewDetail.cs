/*
 * Data contract for one drill or campaign participant. It carries crew identity and name parts,
 * rank and department with descriptions and short codes, notes, attendance and completion, a
 * deletion flag, participant type, and a free-text attendee name, position and company.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignCrewDetail
    {
        /// <summary>
        /// Nullable, so null means no completion date has been recorded.
        /// </summary>
        [DataMember]
        public DateTime? AttendeeCompletionDate { get; set; }
        [DataMember]
        public string VclId { get; set; }
        [DataMember]
        public string VdcId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrewName { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepartmentDescription { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// IsDeleted and IsMeetingAttendend are plain bools that default to false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsMeetingAttendend { get; set; }
        /// <summary>
        /// DclIdParticipantType holds an id and ParticipantType holds text; both are sent together.
        /// </summary>
        [DataMember]
        public string DclIdParticipantType { get; set; }
        [DataMember]
        public string ParticipantType { get; set; }
        [DataMember]
        public string Identity { get; set; }
        [DataMember]
        public string OtherAttendeeName { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        /// <summary>
        /// The name parts travel alongside CrewName, and nothing in this type keeps them
        /// consistent.
        /// </summary>
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string VdhId { get; set; }
    }
}

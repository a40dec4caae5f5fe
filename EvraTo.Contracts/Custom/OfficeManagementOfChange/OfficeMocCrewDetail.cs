/*
 * Describes one crew member attached to a change record. It combines crew, rank and department
 * identifiers with their display names and short codes, three nullable acknowledgement answers,
 * notes, a status and a join date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMocCrewDetail
    {
        [DataMember]
        public string MclId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string DeptId { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        /// <summary>
        /// The three Has* answers are nullable, so null keeps "not yet answered" apart from an
        /// explicit false.
        /// </summary>
        [DataMember]
        public bool? HasMeetingAttended { get; set; }
        [DataMember]
        public bool? HasWorkInstructionUnderstood { get; set; }
        [DataMember]
        public bool? HasSatisfiedWithPrecaution { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// Plain bool, so the entry is carried as not deleted unless a sender sets it.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public DateTime? JoinDate { get; set; }
    }
}

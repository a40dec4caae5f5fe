/*
 * One illness record for a person aboard a vessel. It holds ids for report type, classification,
 * injury type, body area, rank and severity, plus the person's crew ids, names and personal
 * details. It also carries illness and report dates, texts and a management date range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class IllnessReport
    {
        /// <summary>
        /// Plain bool defaulting to false when omitted.
        /// </summary>
        [DataMember]
        public bool NotInCrewList { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public string InjuryTypeId { get; set; }
        [DataMember]
        public string BodyAreaAffectedId { get; set; }
        /// <summary>
        /// CrewId, CrewIdTp and CrewTempId are three separate crew identifiers, each set
        /// independently.
        /// </summary>
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public DateTime? IllnessDateTime { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string MaritalStatus { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string BookNumber { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string PassportNumber { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string ReportTitle { get; set; }
        [DataMember]
        public string CrewTempId { get; set; }
        /// <summary>
        /// ManagementEndDate is declared before ManagementStartDate. With no DataMember Order
        /// given, the declaration order does not fix the serialized order.
        /// </summary>
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
    }
}

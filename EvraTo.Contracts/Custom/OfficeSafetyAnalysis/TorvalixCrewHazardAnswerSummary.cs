/*
 * Flattens one crew member and one hazard answer into a single row. It repeats the crew fields of
 * TorvalixCrewDetail, leaving out the crew change remarks. It also repeats every field of
 * TorvalixHazardAnswerDetail, such as JchId, RhtId, likelihood, severity, risk description and
 * comment, and adds separate likelihood and severity risk counts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class TorvalixCrewHazardAnswerSummary
    {
        /// <summary>
        /// JclId and SetId also appear on TorvalixCrewDetail and TorvalixHazardAnswerDetail, so a
        /// row can be related to entries of either type by those values.
        /// </summary>
        [DataMember]
        public string JclId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string SetId { get; set; }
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
        /// Nullable, so an unanswered acknowledgement stays null rather than false.
        /// </summary>
        [DataMember]
        public bool? HasMeetingAttended { get; set; }
        [DataMember]
        public bool? HasWorkInstructionUnderstood { get; set; }
        [DataMember]
        public bool? HasSatisfiedWithPrecaution { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? Dob { get; set; }
        [DataMember]
        public string MobilisationOffice { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string Airport { get; set; }
        /// <summary>
        /// Pmos and service dates are nullable ranges; the contract does not check that the end
        /// follows the start.
        /// </summary>
        [DataMember]
        public DateTime? PmosDate { get; set; }
        [DataMember]
        public DateTime? PmosEndDate { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public string CrewServicePlannedStatusId { get; set; }
        [DataMember]
        public string CrewServicePlannedStatus { get; set; }
        [DataMember]
        public string JchId { get; set; }
        [DataMember]
        public string JahId { get; set; }
        [DataMember]
        public string RhtId { get; set; }
        [DataMember]
        public string RhtDescription { get; set; }
        [DataMember]
        public string JchComment { get; set; }
        [DataMember]
        public string JchLikelihood { get; set; }
        [DataMember]
        public string JchLikelihoodDescription { get; set; }
        [DataMember]
        public string JchSeverity { get; set; }
        [DataMember]
        public string JchSeverityDescription { get; set; }
        [DataMember]
        public string JchRiskDescription { get; set; }
        [DataMember]
        public int RankSequenceNumber { get; set; }
        /// <summary>
        /// IsDeleted sits with the crew fields and JchIsDeleted with the hazard answer fields; they
        /// are separate flags, so one can be set without the other.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Serialized under the property name, so the underscore name must stay as it is for
        /// existing senders and receivers.
        /// </summary>
        [DataMember]
        public bool Cca_IsOfficer { get; set; }
        /// <summary>
        /// JchRiskCount, LikelihoodRiskCount and SeverityRiskCount are plain ints, so any left
        /// unset is sent as 0, which a reader cannot tell apart from a real zero.
        /// </summary>
        [DataMember]
        public int JchRiskCount { get; set; }
        [DataMember]
        public bool JchIsDeleted { get; set; }
        [DataMember]
        public int LikelihoodRiskCount { get; set; }
        [DataMember]
        public int SeverityRiskCount { get; set; }
    }
}

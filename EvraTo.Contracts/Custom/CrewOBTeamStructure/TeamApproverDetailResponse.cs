/*
 * Describes one crew member shown as a team approver, with name, rank, department, nationality,
 * sign on and sign off dates and role flags, as a data contract serialized member by member.
 * Unlike the berth response, it has an IsTeamLead flag and has no appraiser flag and no team keys.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOBTeamStructure
{
    [DataContract]
    public class TeamApproverDetailResponse
    {
        [DataMember]
        public string AssignedTeamName { get; set; }
        [DataMember]
        public string CostCenter { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTemp { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public bool IsApprover { get; set; }
        [DataMember]
        public bool IsSignOff { get; set; }
        /// <summary>
        /// IsTeamLead is a plain bool, so it serializes as false when the producer never sets it.
        /// </summary>
        [DataMember]
        public bool IsTeamLead { get; set; }
        [DataMember]
        public bool IsWKRApprover { get; set; }
        [DataMember]
        public bool IsWKRDataAdmin { get; set; }
        [DataMember]
        public string JobCode { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string NationDescription { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        /// <summary>
        /// Both dates are nullable DateTime, so they can be sent as null instead of
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public string SvlId { get; set; }
    }
}

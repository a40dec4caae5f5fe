/*
 * Returns one escalation awaiting approval: vessel, record ids, reference number, objective, start
 * and end dates, a risk factor with its description, and the escalation and stakeholder users.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class EscalationAwaitingApprovalResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        /// <summary>
        /// ReferenceNumber and RiskFactor are nullable ints, so null differs from 0, and
        /// RiskFactorDescription is a separate string that this class does not derive.
        /// </summary>
        [DataMember]
        public int? ReferenceNumber { get; set; }
        [DataMember]
        public string Objective { get; set; }
        /// <summary>
        /// StartDate and EndDate are both optional, and no order between them is enforced.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public int? RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string MedId { get; set; }
        [DataMember]
        public string EscalateToUserId { get; set; }
        [DataMember]
        public string MoaStakeholderType { get; set; }
        [DataMember]
        public string ReviewDescription { get; set; }
        [DataMember]
        public string StakeholderUserId { get; set; }
    }
}

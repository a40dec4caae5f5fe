/*
 * Describes one vessel planning rule as a data contract. It holds the rule type and approval type
 * as nullable ints, an active date range, cancel and enable flags, vessel, berth, department and
 * rank ids, notes, cell ids and a list of approval details.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.DataServices.Shared.Helper.Collections
{
    [DataContract]
    public class VesselPlanningRule
    {
        [DataMember]
        public int? RuleType { get; set; }
        /// <summary>
        /// Both ends of the active range are nullable, so either may be null, and nothing here
        /// checks that ActiveFrom precedes ActiveTo.
        /// </summary>
        [DataMember]
        public DateTime? ActiveFrom { get; set; }
        [DataMember]
        public DateTime? ActiveTo { get; set; }
        [DataMember]
        public int? ApprovalType { get; set; }
        [DataMember]
        public int? ApprovedBy { get; set; }
        [DataMember]
        public bool? IsCancelled { get; set; }
        [DataMember]
        public bool? IsEnabled { get; set; }
        [DataMember]
        public string PlanningVesselRuleId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string ApprovalCellId { get; set; }
        [DataMember]
        public string RecruitmentCellId { get; set; }
        /// <summary>
        /// The list is null when omitted, so callers must check it before use.
        /// </summary>
        [DataMember]
        public List<VesselPanningApprovalDetails> ApprovalDetails { get; set; }
    }
}

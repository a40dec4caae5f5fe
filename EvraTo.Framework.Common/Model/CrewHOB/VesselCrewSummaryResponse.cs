/*
 * Per-crew row of a vessel crew summary. It holds berth type, rank and rank category ids with
 * descriptions and short codes, crew identity and nationality, sign-on and due-relief dates, a
 * report comment, validation rules and several status flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class VesselCrewSummaryResponse
    {
        [DataMember]
        public string BerthTypeId { get; set; }
        [DataMember]
        public DateTime? CrewDueRelief { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string CrewReportComment { get; set; }
        [DataMember]
        public DateTime? CrewSignOn { get; set; }
        /// <summary>
        /// ExcludeInReport and RemoveCrewFromReport are separate flags that the code doesn't link,
        /// and both are false when not sent.
        /// </summary>
        [DataMember]
        public bool ExcludeInReport { get; set; }
        [DataMember]
        public string HrdId { get; set; }
        [DataMember]
        public bool IsCrewConfirmed { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public bool RemoveCrewFromReport { get; set; }
        [DataMember]
        public string BerthTypeDescription { get; set; }
        [DataMember]
        public string BerthTypeShortCode { get; set; }
        [DataMember]
        public string BudgetRankNationality { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewNationality { get; set; }
        /// <summary>
        /// Each id here travels apart from its text, such as CrewReportCommentId beside
        /// CrewReportComment, and the class does not keep the two in step.
        /// </summary>
        [DataMember]
        public string CrewReportCommentId { get; set; }
        [DataMember]
        public bool IsCrewOnsigner { get; set; }
        [DataMember]
        public string RankCategoryDescription { get; set; }
        [DataMember]
        public string RankCategoryShortName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string SupplyTypeShortCode { get; set; }
        /// <summary>
        /// ValidRuleDescriptions and ValideRuleIds are single strings. ValideRuleIds keeps its
        /// spelling because no DataMember Name is set, so renaming it changes the wire name.
        /// </summary>
        [DataMember]
        public string ValidRuleDescriptions { get; set; }
        [DataMember]
        public string ValideRuleIds { get; set; }
    }
}

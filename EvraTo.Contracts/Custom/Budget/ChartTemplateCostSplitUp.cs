/*
 * Links a chart template to a cost split-up with account code, description, cost and remark, plus
 * state flags. IsNewlyAdded and IsDeleted are plain bools that read false when omitted, while the
 * other flags are nullable and stay null.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class ChartTemplateCostSplitUp
    {
        [DataMember]
        public string ChartTemplateId { get; set; }
        [DataMember]
        public string CostSplitUpId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsNewlyAdded { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        /// <summary>
        /// A separate id from CostSplitUpId and ChartTemplateId; this class does not tie them
        /// together.
        /// </summary>
        [DataMember]
        public string CtdCtsMappingId { get; set; }
        [DataMember]
        public bool? IsAfterOverlapPercentage { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public decimal? CTSSequenceNumber { get; set; }
        [DataMember]
        public bool? ExcludeInAdditionalBonusCalculation { get; set; }
        [DataMember]
        public CostSplitupCode? CtsCode { get; set; }
        [DataMember]
        public decimal? Cost { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string ScopeId { get; set; }
        /// <summary>
        /// CtsCode and CtsGroupShortCode are both nullable value types, so a row can carry neither.
        /// </summary>
        [DataMember]
        public CtsGroupingShortCode? CtsGroupShortCode { get; set; }
    }
}

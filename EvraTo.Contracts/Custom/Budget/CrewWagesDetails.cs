/*
 * Carries one crew wage cost line: account and crew cost ids, rank, nationality and seniority,
 * chart template and split-up descriptions with sequence numbers, cost, overtime rate and hours,
 * overlap percentage, and flags for officer, catering crew and applicability. Every flag is a
 * plain bool that reads false when omitted, while every number is nullable.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class CrewWagesDetails
    {
        /// <summary>
        /// Members are declared alphabetically, which matches the serializer's default order when
        /// no Order is set.
        /// </summary>
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public decimal? BudgetAssumptionCost { get; set; }
        [DataMember]
        public string BudgetCrewComplementId { get; set; }
        [DataMember]
        public bool CTSExcludeInAdditionalBonusCalculation { get; set; }
        [DataMember]
        public string CcoRemarks { get; set; }
        [DataMember]
        public decimal? ChartTempSplitupSequenceNo { get; set; }
        [DataMember]
        public string ChartTemplateDesc { get; set; }
        [DataMember]
        public int? ChartTemplateDetailSeqNo { get; set; }
        [DataMember]
        public string ChartTemplateSplitupDesc { get; set; }
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public decimal? Cost { get; set; }
        [DataMember]
        public string CostSplitupId { get; set; }
        [DataMember]
        public string CrewCostId { get; set; }
        [DataMember]
        public CostSplitupCode? CtsCode { get; set; }
        [DataMember]
        public bool CtsIsAfterOverlapPercentage { get; set; }
        [DataMember]
        public bool IsAlreadyExsistsInDatabase { get; set; }
        [DataMember]
        public bool IsCateringCrew { get; set; }
        [DataMember]
        public bool IsNationalityApplicable { get; set; }
        [DataMember]
        public bool IsOfficer { get; set; }
        [DataMember]
        public bool IsSplitupApplicableForCba { get; set; }
        [DataMember]
        public bool IsTemplateIncluded { get; set; }
        [DataMember]
        public string NatDescription { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public decimal? OverlapPercentage { get; set; }
        /// <summary>
        /// OvertimeHours and OvertimeRate are stored separately; nothing here multiplies them into
        /// Cost.
        /// </summary>
        [DataMember]
        public decimal? OvertimeHours { get; set; }
        [DataMember]
        public decimal? OvertimeRate { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankShortName { get; set; }
        [DataMember]
        public int? RankSortOrder { get; set; }
        /// <summary>
        /// A long, while RankSortOrder is an int.
        /// </summary>
        [DataMember]
        public long? RnkSequenceNumber { get; set; }
        [DataMember]
        public string SenorityId { get; set; }
        /// <summary>
        /// Held as text, not a number.
        /// </summary>
        [DataMember]
        public string SenorityYear { get; set; }
    }
}

/*
 * Serializable settings bundle for an optimiser run, combining selection lists, a planning date
 * window, inclusion switches, weighted rule settings, minimum-experience thresholds, override-type
 * codes with template ids, and an unplanned-berth tree. Most weighted rules appear as groups of a
 * bool switch, a double Value and a nullable double Factor. The nullable members let a receiver
 * tell an unset setting from 0 or 0.0, while non-nullable ones fall back to 0 or false. No member
 * validates or links another.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class OptimiserConfiguration
    {
        /// <summary>
        /// Every List&lt;string&gt; member deserializes as null when the sender omits it, since
        /// there is no constructor or initializer, so test for null before reading Count.
        /// </summary>
        [DataMember]
        public List<string> BerthAttributeTypeId { get; set; }
        [DataMember]
        public List<string> CategoryIdList { get; set; }
        [DataMember]
        public List<string> DepartmentIdList { get; set; }
        [DataMember]
        public List<string> PlanningStatusList { get; set; }
        [DataMember]
        public List<string> RankIdList { get; set; }
        /// <summary>
        /// The nullable enum VesselMainType and the int VesselMainTypeId are separate members, and
        /// nothing ties one to the other.
        /// </summary>
        [DataMember]
        public VesselPlanningType? VesselMainType { get; set; }
        [DataMember]
        public List<string> VesselTypeList { get; set; }
        /// <summary>
        /// This member and the other *OverrideType members are plain ints with no enum, so any
        /// integer passes through serialization unchecked.
        /// </summary>
        [DataMember]
        public int BerthAttributeOverrideType { get; set; }
        /// <summary>
        /// All three dates are nullable, and nothing here enforces that ReliefStartDate precedes
        /// ReliefEndDate.
        /// </summary>
        [DataMember]
        public DateTime? PlanningDate { get; set; }
        [DataMember]
        public DateTime? ReliefEndDate { get; set; }
        [DataMember]
        public DateTime? ReliefStartDate { get; set; }
        [DataMember]
        public int BerthCount { get; set; }
        [DataMember]
        public bool IncludeEmptyBerth { get; set; }
        [DataMember]
        public bool IncludeOptimiser { get; set; }
        [DataMember]
        public bool IsVesselTypeExpForLastXMonths { get; set; }
        [DataMember]
        public int PlanningCellCount { get; set; }
        [DataMember]
        public int SlotsCount { get; set; }
        /// <summary>
        /// Plain int, and the same name and type appear in OptimiserRequestHeaderDetail and
        /// OptimiserRunDetail.
        /// </summary>
        [DataMember]
        public int SolveType { get; set; }
        [DataMember]
        public int VesselCount { get; set; }
        /// <summary>
        /// Null differs from 0 for these day counts, which pair with the COE penalty members below.
        /// </summary>
        [DataMember]
        public int? DefaultDocLeadTime { get; set; }
        [DataMember]
        public int? COEOverInDays { get; set; }
        [DataMember]
        public int? COEUnderInDays { get; set; }
        [DataMember]
        public bool IsIncludePoolAdherance { get; set; }
        [DataMember]
        public bool IsPlanSingleReliever { get; set; }
        [DataMember]
        public bool IsIncludePP { get; set; }
        [DataMember]
        public bool IsIncludeRankEquivalence { get; set; }
        [DataMember]
        public bool IsIncludeIncompatibility { get; set; }
        [DataMember]
        public bool IsIncludeRequiredLanguage { get; set; }
        /// <summary>
        /// A group starts here as a switch, a Value and a nullable Factor. The promotion,
        /// crew-change, one-up, one-down and paired-seafarer settings follow the same shape. An
        /// omitted Value reads as 0.0, while an omitted Factor stays null.
        /// </summary>
        [DataMember]
        public bool IsMatchBudgetedNationality { get; set; }
        [DataMember]
        public double MatchBudgetedNationalityValue { get; set; }
        [DataMember]
        public double? MatchBudgetedNationalityFactor { get; set; }
        [DataMember]
        public bool IsIncludeWaitingPenalty { get; set; }
        /// <summary>
        /// Unlike the other Value members, this one is nullable.
        /// </summary>
        [DataMember]
        public double? WaitingPenaltyValue { get; set; }
        [DataMember]
        public double? WaitingPenaltyFactor { get; set; }
        [DataMember]
        public bool IsConsiderForPromotion { get; set; }
        [DataMember]
        public double ConsiderForPromotionValue { get; set; }
        [DataMember]
        public double? ConsiderForPromotionFactor { get; set; }
        [DataMember]
        public bool IsIncludeCrewChangePenalty { get; set; }
        [DataMember]
        public double CrewChangePenaltyValue { get; set; }
        [DataMember]
        public double? CrewChangePenaltyFactor { get; set; }
        [DataMember]
        public double PreferenceFactorBonusValue { get; set; }
        [DataMember]
        public double? PreferenceFactorBonusFactor { get; set; }
        /// <summary>
        /// Travel and wages costs have no Factor partner, while the recruitment and escalation
        /// costs do, and none of these has a switch.
        /// </summary>
        [DataMember]
        public double TravelCostValue { get; set; }
        [DataMember]
        public double WagesCostValue { get; set; }
        [DataMember]
        public double? RecruitmentCostFactor { get; set; }
        [DataMember]
        public double RecruitmentCostValue { get; set; }
        [DataMember]
        public double? EscalationCostFactor { get; set; }
        [DataMember]
        public double EscalationCostValue { get; set; }
        /// <summary>
        /// Six experience dimensions follow, each as a Value with a nullable Factor: vessel, VMS,
        /// client, VesGenType, rank and engine category. Each has a matching nullable *MinimumValue
        /// int further down, although the minimum names are abbreviated differently.
        /// </summary>
        [DataMember]
        public double VesselExperienceValue { get; set; }
        [DataMember]
        public double? VesselExperienceFactor { get; set; }
        [DataMember]
        public double VMSExperienceValue { get; set; }
        [DataMember]
        public double? VMSExperienceFactor { get; set; }
        [DataMember]
        public double ClientExperienceValue { get; set; }
        [DataMember]
        public double? ClientExperienceFactor { get; set; }
        [DataMember]
        public double VesGenTypeExperienceValue { get; set; }
        [DataMember]
        public double? VesGenTypeExperienceFactor { get; set; }
        [DataMember]
        public double RankExperienceValue { get; set; }
        [DataMember]
        public double? RankExperienceFactor { get; set; }
        [DataMember]
        public double EngineCategoryExperienceValue { get; set; }
        [DataMember]
        public double? EngineCategoryExperienceFactor { get; set; }
        [DataMember]
        public int? PlanningHorizonInDays { get; set; }
        /// <summary>
        /// A single nested object whose type must itself be data-contract serializable; it is null
        /// when the sender omits it.
        /// </summary>
        [DataMember]
        public UnplannedBerthHierarchyItem UnplannedBerthTree { get; set; }
        [DataMember]
        public double COEOverPenaltyValue { get; set; }
        [DataMember]
        public double? COEOverPenaltyFactor { get; set; }
        [DataMember]
        public double COEUnderPenaltyValue { get; set; }
        [DataMember]
        public double? COEUnderPenaltyFactor { get; set; }
        [DataMember]
        public int? EngineCategoryExpMinimumValue { get; set; }
        [DataMember]
        public int? RankExpMinimumValue { get; set; }
        [DataMember]
        public int? VesGenTypeExpMinimumValue { get; set; }
        [DataMember]
        public int? VesselExpMinimumValue { get; set; }
        [DataMember]
        public int? ClientExpMinimumValue { get; set; }
        [DataMember]
        public int? VMSExperienceMinimumValue { get; set; }
        [DataMember]
        public int MinExperienceOverrideType { get; set; }
        [DataMember]
        public bool IsConsiderForOneUpRank { get; set; }
        [DataMember]
        public double ConsiderForOneUpRankValue { get; set; }
        [DataMember]
        public double? ConsiderForOneUpRankFactor { get; set; }
        [DataMember]
        public bool IsConsiderForOneDownRank { get; set; }
        [DataMember]
        public double ConsiderForOneDownRankValue { get; set; }
        [DataMember]
        public double? ConsiderForOneDownRankFactor { get; set; }
        [DataMember]
        public bool IsPairedSeafarer { get; set; }
        [DataMember]
        public double PairedSeafarerValue { get; set; }
        [DataMember]
        public double? PairedSeafarerFactor { get; set; }
        [DataMember]
        public bool IsIncludeRecruitedBerth { get; set; }
        [DataMember]
        public int VesselMainTypeId { get; set; }
        [DataMember]
        public bool IsIncludeOpenAndOpenEsc { get; set; }
        [DataMember]
        public bool IsIncludeApplicant { get; set; }
        [DataMember]
        public bool IsIncludeSfC { get; set; }
        /// <summary>
        /// These nullable counts sit beside the three switches above, and nothing forces a count to
        /// null when its switch is false.
        /// </summary>
        [DataMember]
        public int? IncludeOpenAndOpenEscCount { get; set; }
        [DataMember]
        public int? IncludeApplicantCount { get; set; }
        [DataMember]
        public int? IncludeSfCCount { get; set; }
        [DataMember]
        public bool IncludeSuperRestrictedSf { get; set; }
        [DataMember]
        public int DocTimeOverrideType { get; set; }
        [DataMember]
        public int ReliefRuleOverrideType { get; set; }
        /// <summary>
        /// The template id strings accompany the override-type ints and read as null when absent.
        /// </summary>
        [DataMember]
        public string ReliefRuleSelectedTemplateId { get; set; }
        [DataMember]
        public int CombinedExperiencedOverrideType { get; set; }
        [DataMember]
        public string CombinedExperiencedSelectedTemplateId { get; set; }
        [DataMember]
        public string CombinedExperienceSelectedMatrixTypeId { get; set; }
        [DataMember]
        public bool IncludeAgeRestriction { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted limit reads as 0 even when IncludeAgeRestriction is true;
        /// check both.
        /// </summary>
        [DataMember]
        public int AgeRestrictionLimit { get; set; }
        [DataMember]
        public bool IncludeTPACrew { get; set; }
        [DataMember]
        public List<string> BerthTypeId { get; set; }
        [DataMember]
        public List<string> RankCategoryForMinExperienceValues { get; set; }
    }
}

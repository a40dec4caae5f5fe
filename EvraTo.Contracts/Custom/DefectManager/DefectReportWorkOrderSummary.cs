/*
 * Serializable summary of a reported defect work order that nests other contracts: lists of
 * DefectReportWorkOrderSymptom and DefectReportWorkOrderRank rows and other row types, plus one
 * JobSafetyAnalysisLookup and one ManagementOfChangeLookup object. The serializer writes the whole
 * object graph, so every nested type must itself be serializable. Most scalar values are nullable,
 * so an omitted value stays null rather than turning into false or zero. The exceptions are the
 * five non-nullable bools, which read false when missing.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectReportWorkOrderSummary
    {
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        [DataMember]
        public string ConditionBeforeWorkDone { get; set; }
        [DataMember]
        public string ConditionAfterWorkDone { get; set; }
        [DataMember]
        public bool? GuaranteeClaim { get; set; }
        [DataMember]
        public bool? IncludeInDamageForm { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string ProjectDescription { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        /// <summary>
        /// decimal? keeps amounts such as 0.1 exact, where float or double would round them.
        /// </summary>
        [DataMember]
        public decimal? Cost { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public bool? IsOffHire { get; set; }
        [DataMember]
        public string OffHireReason { get; set; }
        [DataMember]
        public int? ActualTime { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string Impact { get; set; }
        [DataMember]
        public string OffHirePeriod { get; set; }
        [DataMember]
        public bool IsRegulatoryAuthority { get; set; }
        [DataMember]
        public bool DispensationInPlace { get; set; }
        [DataMember]
        public bool IsJSARequired { get; set; }
        [DataMember]
        public bool IsMOCRequired { get; set; }
        [DataMember]
        public bool IsGasFree { get; set; }
        /// <summary>
        /// JSADetail and MOCDetail are single nested objects that are null when not sent. Their
        /// fields are the ones declared in JobSafetyAnalysisLookup and ManagementOfChangeLookup.
        /// </summary>
        [DataMember]
        public JobSafetyAnalysisLookup JSADetail { get; set; }
        [DataMember]
        public ManagementOfChangeLookup MOCDetail { get; set; }
        [DataMember]
        public string PlkIdOffHireType { get; set; }
        [DataMember]
        public string OffHireType { get; set; }
        /// <summary>
        /// OffHireHours and OffHireMin are separate nullable parts. Either can be null on its own,
        /// and nothing here ties them to OffHirePeriod or ActualTime.
        /// </summary>
        [DataMember]
        public int? OffHireHours { get; set; }
        [DataMember]
        public int? OffHireMin { get; set; }
        /// <summary>
        /// No list has an initializer, so each is null on a new instance and after reading a
        /// payload that omits it. Check for null before iterating.
        /// </summary>
        [DataMember]
        public List<DefectActionTaken> ActionTaken { get; set; }
        [DataMember]
        public List<DefectReportWorkOrderSymptom> Symptoms { get; set; }
        [DataMember]
        public List<DefectReportWorkOrderRank> StaffRank { get; set; }
        [DataMember]
        public List<DefectReportWorkOrderPartsUsed> PartsUsed { get; set; }
        [DataMember]
        public List<RelatedJobsDetailResponse> AdditionalJobs { get; set; }
        [DataMember]
        public List<DefectReportWorkOrderHSE> HSEAssessment { get; set; }
    }
}

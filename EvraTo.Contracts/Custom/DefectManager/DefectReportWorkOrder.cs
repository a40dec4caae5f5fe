/*
 * Carries a defect work-done report. It holds work order and vessel ids; report, work-done and
 * closed dates; actual time, impact and off-hire data; conditions before and after; cost and
 * guarantee claim fields; risk acknowledgement and investigation text; and lists of parts,
 * symptoms, staff ranks, and related and additional jobs. Many fields come as an id and display
 * text pair, such as ImpactId and Impact.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectReportWorkOrder
    {
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string DrwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string JjdId { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public DateTime? ReportWorkDoneDate { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        /// <summary>
        /// ActualTime is a nullable int while the staff hours below are nullable floats, so
        /// combining them needs a conversion.
        /// </summary>
        [DataMember]
        public int? ActualTime { get; set; }
        [DataMember]
        public string Remark { get; set; }
        /// <summary>
        /// The impact and its id are separate members. Both travel on the wire, and nothing in this
        /// contract keeps them in step.
        /// </summary>
        [DataMember]
        public string ImpactId { get; set; }
        [DataMember]
        public string Impact { get; set; }
        [DataMember]
        public bool IsOffHire { get; set; }
        [DataMember]
        public bool IsOffHireRequired { get; set; }
        [DataMember]
        public string OffHirePeriodId { get; set; }
        [DataMember]
        public string OffHirePeriod { get; set; }
        /// <summary>
        /// Off-hire hours and minutes are separate nullable ints, so either can be null while the
        /// other is set.
        /// </summary>
        [DataMember]
        public int? OffHireHours { get; set; }
        [DataMember]
        public int? OffHireMins { get; set; }
        [DataMember]
        public string OffHireReason { get; set; }
        [DataMember]
        public string PlkIdOffHireType { get; set; }
        [DataMember]
        public string OffHireType { get; set; }
        [DataMember]
        public bool IsRegulatoryAuthority { get; set; }
        [DataMember]
        public bool IsJSARequired { get; set; }
        [DataMember]
        public bool IsMOCRequired { get; set; }
        [DataMember]
        public bool IsShoreStaff { get; set; }
        [DataMember]
        public bool DispensationInPlace { get; set; }
        [DataMember]
        public string ConditionBeforeId { get; set; }
        [DataMember]
        public string ConditionBefore { get; set; }
        [DataMember]
        public string ConditionAfterId { get; set; }
        [DataMember]
        public string ConditionAfter { get; set; }
        [DataMember]
        public string OtherSymptoms { get; set; }
        [DataMember]
        public decimal? EstimatedCost { get; set; }
        [DataMember]
        public bool IsGuaranteeClaimRequired { get; set; }
        [DataMember]
        public DateTime? SparesReceivedDate { get; set; }
        [DataMember]
        public DateTime? ServiceReceivedDate { get; set; }
        /// <summary>
        /// ClaimApproved and IsClaimApproved are separate serialized members, and each defaults to
        /// false when absent.
        /// </summary>
        [DataMember]
        public bool ClaimApproved { get; set; }
        [DataMember]
        public bool IsClaimApproved { get; set; }
        [DataMember]
        public string YardGuaranteeNumber { get; set; }
        /// <summary>
        /// Accepted and rejected are independent bools, so the contract itself allows both to be
        /// true or both to be false.
        /// </summary>
        [DataMember]
        public bool IsRiskAndSafetyAccepted { get; set; }
        [DataMember]
        public bool IsRiskAndSafetyRejected { get; set; }
        [DataMember]
        public string RiskAndSafetyAcknowledgementReason { get; set; }
        [DataMember]
        public string OtherSafetyPrecaution { get; set; }
        [DataMember]
        public string InvestigationAnalysis { get; set; }
        [DataMember]
        public string InvestigationConclusion { get; set; }
        /// <summary>
        /// Staff hours are nullable floats, so null marks a total that was not supplied, which
        /// differs from zero.
        /// </summary>
        [DataMember]
        public float? TotalShipStaffHour { get; set; }
        [DataMember]
        public float? TotalShoreStaffHour { get; set; }
        /// <summary>
        /// Child lists are left null unless set, so consumers must handle null as well as empty.
        /// </summary>
        [DataMember]
        public List<DefectReportWorkOrderPartsUsed> PartsUsed { get; set; }
        [DataMember]
        public List<DefectReportWorkOrderSymptom> Symptoms { get; set; }
        [DataMember]
        public List<DefectReportWorkOrderRank> StaffRank { get; set; }
        /// <summary>
        /// RelatedJobs and AdditionalJobs use different element types, so a job read as one cannot
        /// be placed in the other list without mapping.
        /// </summary>
        [DataMember]
        public List<ReportRelatedJob> RelatedJobs { get; set; }
        [DataMember]
        public List<RelatedJobsDetailResponse> AdditionalJobs { get; set; }
    }
}

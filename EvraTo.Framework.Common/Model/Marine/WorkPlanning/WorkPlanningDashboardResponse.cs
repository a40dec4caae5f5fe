/*
 * Summarises one vessel for the work-planning dashboard: its name, description and build date. It
 * carries Voi, GHG, CII and RightShip rating values with their display colours. It also holds
 * counts of open jobs by risk level, total work orders, and items pending office, area-authority,
 * JSA, e-permit and closure approval, HSE, review and toolbox talk, plus stopped and rejected
 * work.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningDashboardResponse
    {
        /// <summary>
        /// Every count in this class is a plain int, so any count the sender leaves out arrives as
        /// 0.
        /// </summary>
        [DataMember]
        public int OpenJobsHighRiskCount { get; set; }
        [DataMember]
        public int OpenJobsLowRiskCount { get; set; }
        [DataMember]
        public int OpenJobsMediumRiskCount { get; set; }
        [DataMember]
        public int PendingOfficeApprovalCount { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        /// <summary>
        /// VoiRatingValue is int? and can say no value. RightShipValue, CIIRatingValue and
        /// CIIAttainedValue are non-nullable decimals and read 0 when absent.
        /// </summary>
        [DataMember]
        public int? VoiRatingValue { get; set; }
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public string VoiRatingImpact { get; set; }
        [DataMember]
        public string GHGRating { get; set; }
        /// <summary>
        /// Colours travel as plain strings; the class does not check their format.
        /// </summary>
        [DataMember]
        public string GHGRatingBackgroundColor { get; set; }
        [DataMember]
        public string GHGRatingFontColor { get; set; }
        [DataMember]
        public string CIIRatingGrade { get; set; }
        [DataMember]
        public string CIIRatingColor { get; set; }
        [DataMember]
        public string PLKIDRecordType { get; set; }
        [DataMember]
        public int TotalWorkOrdersCount { get; set; }
        /// <summary>
        /// Plain bool, false when omitted.
        /// </summary>
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public decimal RightShipValue { get; set; }
        [DataMember]
        public decimal CIIRatingValue { get; set; }
        [DataMember]
        public decimal CIIAttainedValue { get; set; }
        [DataMember]
        public int PendingApprovalCount { get; set; }
        [DataMember]
        public int PendingAreaAuthorityApprovalCount { get; set; }
        [DataMember]
        public int PendingClosureCount { get; set; }
        [DataMember]
        public int PendingJsaApprovalCount { get; set; }
        [DataMember]
        public int PendingEpermitApprovalCount { get; set; }
        [DataMember]
        public int HsePendingCount { get; set; }
        [DataMember]
        public int ReviewPendingCount { get; set; }
        [DataMember]
        public int WorkStoppedCount { get; set; }
        [DataMember]
        public int RejectedCount { get; set; }
        [DataMember]
        public int PendingToolboxTalkCount { get; set; }
    }
}

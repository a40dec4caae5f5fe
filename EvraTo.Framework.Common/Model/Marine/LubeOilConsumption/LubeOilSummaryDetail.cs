/*
 * Serializable header for one lube oil report: vessel and LosId, reading date and end date, status
 * with id and short code, who created, submitted and approved it with roles, times and remarks,
 * the last sample and analysis dates, and an opening stock flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LubeOilConsumption
{
    [DataContract]
    public class LubeOilSummaryDetail
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string LosId { get; set; }
        /// <summary>
        /// ReadingDate is a non-nullable DateTime, so a row without it holds default(DateTime)
        /// instead of null, unlike every other date here.
        /// </summary>
        [DataMember]
        public DateTime ReadingDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string ApprovedByUserName { get; set; }
        [DataMember]
        public string ApprovedByUserRole { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        /// <summary>
        /// HasOpeningStockEntry is a plain bool that reads false when omitted.
        /// </summary>
        [DataMember]
        public bool HasOpeningStockEntry { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public DateTime? LastSampleLandedDate { get; set; }
        [DataMember]
        public DateTime? LastAnalysisReportOnboardDate { get; set; }
        [DataMember]
        public string CreatedByUserName { get; set; }
        [DataMember]
        public string CreatedByUserRole { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        /// <summary>
        /// Three remark fields are kept apart: general remarks, approval remarks and the remarks
        /// given at submission.
        /// </summary>
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string ApprovalRemarks { get; set; }
        [DataMember]
        public string SubmitForApprovalRemarks { get; set; }
        [DataMember]
        public string SubmitedByUserName { get; set; }
        [DataMember]
        public string SubmitedByUserRole { get; set; }
        [DataMember]
        public DateTime? SubmitedOn { get; set; }
    }
}

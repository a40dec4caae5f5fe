/*
 * Header of one crew appraisal: report and review dates, the crew, vessel and form ids it belongs
 * to, its status in three forms and the appraiser's name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class CrewPerformanceAppraisalDetailResponse
    {
        [DataMember]
        public DateTime? ReportDate { get; set; }
        /// <summary>
        /// ReviewStartDate and ReviewEndDate are independent nullable values; nothing here checks
        /// that start comes before end.
        /// </summary>
        [DataMember]
        public DateTime? ReviewStartDate { get; set; }
        [DataMember]
        public DateTime? ReviewEndDate { get; set; }
        [DataMember]
        public string CahId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string AfmId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string Reason { get; set; }
        /// <summary>
        /// StatusId, StatusShortCode and StatusDescription are separate strings and are not
        /// resolved from one another here.
        /// </summary>
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public bool IsCompletedOnVessel { get; set; }
        [DataMember]
        public string AppraisedByFirstName { get; set; }
        [DataMember]
        public string AppraisedBySurname { get; set; }
        [DataMember]
        public string SvlId { get; set; }
    }
}

/*
 * One job related to a hotel defect work order: due date and interval, names and guideline text,
 * completion and report-form flags, the defect it belongs to, and its status as id, short code and
 * description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMRelatedJobDetail
    {
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Interval is a bare int whose unit comes from IntervalType, so the same value of 3 means
        /// different spans under different IntervalType values.
        /// </summary>
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string WorkOrderName { get; set; }
        [DataMember]
        public bool IsJobCompleted { get; set; }
        [DataMember]
        public string JobGuidelineText { get; set; }
        [DataMember]
        public bool ReportFormRequired { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string DefectId { get; set; }
        [DataMember]
        public string DefectDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
    }
}

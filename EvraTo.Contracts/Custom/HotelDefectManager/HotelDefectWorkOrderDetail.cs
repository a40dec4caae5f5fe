/*
 * Serializable detail view of a job: description and guideline text, interval and status fields,
 * plus child lists of required spares, maintenance history entries and mapped ranks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectWorkOrderDetail
    {
        /// <summary>
        /// This RequiredSpares holds HDMWorkOrderMappedSpares, a different element type from
        /// HotelDefectWorkOrder.RequiredSpares, so the two lists cannot be assigned to each other.
        /// </summary>
        [DataMember]
        public List<HDMWorkOrderMappedSpares> RequiredSpares { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public string VesselGuidelines { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string GuidelineTemplate { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        /// <summary>
        /// IntervalValue is a plain int here, unlike the int? on HotelDefectWOHeaderDetail, so a
        /// missing value reads as 0 and cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public int IntervalValue { get; set; }
        [DataMember]
        public string ResponsibilityShortCode { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string ResponsibilityDescription { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public List<HotelDefectWOMaintenanceHistoryDetail> MaintenanceHistoryDetail { get; set; }
        [DataMember]
        public List<HDMWorkOrderMappedRanks> MappedRanks { get; set; }
    }
}

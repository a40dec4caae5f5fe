/*
 * Carries one work order's header fields for data contract serialization: due date, interval value
 * and interval type, status and type as both description and short code, and a work order name
 * keyed by HdwId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectWOHeaderDetail
    {
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// IntervalValue is int?, so an omitted value arrives as null rather than 0.
        /// </summary>
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string TypeShortCode { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string WorkOrderName { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string IntervalTypeShortCode { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
    }
}

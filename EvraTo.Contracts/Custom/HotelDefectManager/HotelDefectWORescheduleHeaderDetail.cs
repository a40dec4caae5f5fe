/*
 * Serializable header for rescheduling a work order: component and job names, description and
 * guideline text, interval data and the current due date, keyed by HdwId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectWORescheduleHeaderDetail
    {
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// This member is IntervalTypeShortName, not IntervalTypeShortCode as on
        /// HotelDefectWOHeaderDetail, so the two types use different wire names for their interval
        /// type code.
        /// </summary>
        [DataMember]
        public string IntervalTypeShortName { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string GuidelineText { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        [DataMember]
        public string ScheduledJobIntervalType { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
    }
}

/*
 * Returns one job row: name, code, type, interval type, calendar type, system area, indication
 * type and the time it was updated, plus counter settings and a mapped component count. The id and
 * display text for system area and indication type are separate members.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectJobResponse
    {
        /// <summary>
        /// The calendar, event, revolution, running-hours and running-hours range counters are all
        /// strings, not numbers, so arithmetic or numeric checks on them need parsing first.
        /// </summary>
        [DataMember]
        public string CalendarBasedCounter { get; set; }
        [DataMember]
        public string EventCounter { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string JobCode { get; set; }
        [DataMember]
        public string JobIntervalType { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        /// <summary>
        /// MappedComponentCount is nullable, so null and 0 are different values.
        /// </summary>
        [DataMember]
        public int? MappedComponentCount { get; set; }
        [DataMember]
        public string RevolutionCounter { get; set; }
        [DataMember]
        public string RunningHoursCounter { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string CalendarType { get; set; }
        [DataMember]
        public string RunningHoursToRangeCounter { get; set; }
        [DataMember]
        public string MlaIndicationTypeId { get; set; }
        [DataMember]
        public string MlaIndicationType { get; set; }
    }
}

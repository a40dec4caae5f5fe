/*
 * Describes one job on a system area: its code, name, type, class and interval type, its
 * criticality and mapped component count, and the counters and ranges its schedule uses. It also
 * carries its indication type and its JSA flags. Only members marked [DataMember] are serialized,
 * each under its exact property name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PMSBuilder
{
    [DataContract]
    public class OfficeJobsOnSystemAreaResponse
    {
        /// <summary>
        /// This is nullable, so criticality can arrive unknown rather than false, unlike the plain
        /// bool members JsaRequired and JsaPermit.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        /// <summary>
        /// This is an int? that stays null when no count is sent, and null is not the same as 0.
        /// </summary>
        [DataMember]
        public int? MappedComponentCount { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobIntervalType { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string JobCode { get; set; }
        /// <summary>
        /// The counters and range values are strings, not numbers, so code that compares or adds
        /// them must parse them first.
        /// </summary>
        [DataMember]
        public string CalendarBasedCounter { get; set; }
        [DataMember]
        public string CalenderType { get; set; }
        [DataMember]
        public string RunningHoursCounter { get; set; }
        [DataMember]
        public string RevolutionCounter { get; set; }
        [DataMember]
        public string EventCounter { get; set; }
        [DataMember]
        public string IndicationTypeId { get; set; }
        [DataMember]
        public string IndicationType { get; set; }
        [DataMember]
        public bool JsaRequired { get; set; }
        [DataMember]
        public bool JsaPermit { get; set; }
        [DataMember]
        public string CalendarToRangeValue { get; set; }
        [DataMember]
        public string RunningHrsToRangeValue { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string JobClassId { get; set; }
        [DataMember]
        public string ScheduleBasedOnName { get; set; }
        [DataMember]
        public string ScheduleBasedOnId { get; set; }
    }
}

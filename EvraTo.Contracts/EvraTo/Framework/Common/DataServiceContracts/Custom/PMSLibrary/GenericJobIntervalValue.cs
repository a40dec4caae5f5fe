/*
 * Describes one job interval value with ids, a calendar-based flag, a deleted flag, an event
 * description and a pair of optional interval bounds.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary
{
    [DataContract]
    public class GenericJobIntervalValue
    {
        [DataMember]
        public bool IsCalendarBased { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public string PjvId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        /// <summary>
        /// IntervalValue and ToIntervalValue are independent nullable ints; the class does not
        /// relate or order them.
        /// </summary>
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public int? ToIntervalValue { get; set; }
        [DataMember]
        public string EventDescription { get; set; }
    }
}

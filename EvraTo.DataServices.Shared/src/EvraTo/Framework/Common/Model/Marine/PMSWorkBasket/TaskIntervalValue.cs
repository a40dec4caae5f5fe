/*
 * Describes one task interval as a data contract: a value with an optional IntervalToValue, an
 * interval type string, a calendar-based flag, a deletion flag and several ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSWorkBasket
{
    [DataContract]
    public class TaskIntervalValue
    {
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        /// <summary>
        /// Not nullable, so a sender that omits it yields false on deserialization.
        /// </summary>
        [DataMember]
        public bool IsCalenderBased { get; set; }
        [DataMember]
        public int? IntervalToValue { get; set; }
        [DataMember]
        public string EventDescription { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PtvId { get; set; }
    }
}

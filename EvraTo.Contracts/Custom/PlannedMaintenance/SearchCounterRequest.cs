/*
 * Input for a counter search: filters for interval type, vessel, running-hours date, component
 * name, position and runtime id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SearchCounterRequest
    {
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? RunningHoursDate { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public string ComponentRunTimeId { get; set; }
        /// <summary>
        /// IsShowAll is a plain bool, so a request that omits it deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsShowAll { get; set; }
    }
}

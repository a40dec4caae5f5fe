/*
 * Groups counter readings for one ReadingDate, vessel and interval type. ComponentDetails holds
 * one SearchCounterResponse per component and is null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CounterComponentReading
    {
        [DataMember]
        public DateTime ReadingDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public List<SearchCounterResponse> ComponentDetails { get; set; }
    }
}

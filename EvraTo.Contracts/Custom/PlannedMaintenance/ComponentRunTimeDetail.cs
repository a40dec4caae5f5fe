/*
 * Carries a component's run-time record: initial, meter, cumulative and total readings with dates
 * and averages, the PprId, ParentPprId and other ids, the vessel, and two lists of fuel counter
 * readings.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentRunTimeDetail
    {
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public int? InitialRunningHours { get; set; }
        [DataMember]
        public int? ForecastAverage { get; set; }
        /// <summary>
        /// Unlike the other dates and numbers here this is not nullable, so an unset value is
        /// DateTime.MinValue, not null, and a null check cannot detect it.
        /// </summary>
        [DataMember]
        public DateTime InitialDate { get; set; }
        [DataMember]
        public string ParentPprId { get; set; }
        [DataMember]
        public int? ActualAverage { get; set; }
        [DataMember]
        public int? MeterRunningHours { get; set; }
        [DataMember]
        public DateTime? ReadingDate { get; set; }
        [DataMember]
        public int? CumulativeRunningHours { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string PprId { get; set; }
        [DataMember]
        public string PrhId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public int? TotalMeterReading { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// Neither reading list has an initializer, so each is null until assigned. Readers must
        /// allow for null as well as for an empty list.
        /// </summary>
        [DataMember]
        public List<ComponentFuelCounterReadingDetail> ComponentFuelInitialReadings { get; set; }
        [DataMember]
        public List<ComponentFuelCounterReadingDetail> ComponentFuelLastReadings { get; set; }
    }
}

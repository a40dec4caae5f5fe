/*
 * Gathers a component's counter state: interval type, reading date and totals, running hours and
 * averages, the parent counter's figures, meter mode and condition, and remarks. It also nests a
 * previous reading object and a list of per-mode fuel readings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentCounterDetail
    {
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public DateTime? ReadingDate { get; set; }
        /// <summary>
        /// Counts and averages are nullable ints, so nil stays distinct from a real 0, and values
        /// above Int32.MaxValue cannot be carried.
        /// </summary>
        [DataMember]
        public int? TotalMeterReading { get; set; }
        [DataMember]
        public int? TotalRunningHours { get; set; }
        [DataMember]
        public string ComponentRunTimeId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// The Parent* members hold the parent counter's id, name, average, total and date beside
        /// the component's own values, in one object.
        /// </summary>
        [DataMember]
        public string ParentComponentRunTimeId { get; set; }
        [DataMember]
        public string ParentComponentName { get; set; }
        [DataMember]
        public int? ParentAverage { get; set; }
        [DataMember]
        public string ComponentHeirarchy { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public int? StartRunTime { get; set; }
        [DataMember]
        public int? ForecastAverage { get; set; }
        [DataMember]
        public int? RunningHours { get; set; }
        [DataMember]
        public int? ActualAverage { get; set; }
        [DataMember]
        public string ComponentHistoryId { get; set; }
        [DataMember]
        public int? ParentTotalReading { get; set; }
        [DataMember]
        public DateTime? ParentReadingDate { get; set; }
        [DataMember]
        public string UpdateRemarks { get; set; }
        [DataMember]
        public string MeterConditionId { get; set; }
        [DataMember]
        public string MlaIdMeterMode { get; set; }
        [DataMember]
        public string MeterMode { get; set; }
        [DataMember]
        public SearchCounterHistoryResponse PreviousReadingDetail { get; set; }
        /// <summary>
        /// A null list is written as nil and an empty list as an element with no children, so a
        /// receiver can see either form.
        /// </summary>
        [DataMember]
        public List<ComponentFuelCounterReadingDetail> ComponentFuelCounterReadings { get; set; }
    }
}

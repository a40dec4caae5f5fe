/*
 * Describes one component counter row as a data contract: running hours, last and forecast
 * runtime, meter mode, condition and readings, and meter replacement details. Three lists of this
 * same type hold child rows: ComponentFuelModes, BrokenMeterComponentFuelModes and
 * NewMeterComponentFuelModes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SearchCounterResponse
    {
        [DataMember]
        public int? RunningHours { get; set; }
        [DataMember]
        public int? TotalRunningHours { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentRunTimeId { get; set; }
        [DataMember]
        public string ParentComponentRunTimeId { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public DateTime? LastRunTimeDate { get; set; }
        [DataMember]
        public string MlaIdMeterMode { get; set; }
        [DataMember]
        public bool? IsDuelFuelApplicable { get; set; }
        /// <summary>
        /// LastRunTime and ForecastedRunTime are non-nullable, so they serialize as 0 when unset.
        /// The int? counters beside them serialize as nil instead.
        /// </summary>
        [DataMember]
        public int LastRunTime { get; set; }
        [DataMember]
        public string MeterMode { get; set; }
        [DataMember]
        public string RunTimeHistoryId { get; set; }
        [DataMember]
        public int? ActualAverage { get; set; }
        [DataMember]
        public int? MeterTotalReading { get; set; }
        /// <summary>
        /// Each of these self-typed lists needs an acyclic graph, because IsReference is not set. A
        /// list that is absent deserializes as null.
        /// </summary>
        [DataMember]
        public List<SearchCounterResponse> BrokenMeterComponentFuelModes { get; set; }
        [DataMember]
        public int ForecastedRunTime { get; set; }
        [DataMember]
        public string MeterConditionId { get; set; }
        [DataMember]
        public List<SearchCounterResponse> NewMeterComponentFuelModes { get; set; }
        [DataMember]
        public int? NewMeterReading { get; set; }
        [DataMember]
        public DateTime? NewMeterReplacementDate { get; set; }
        [DataMember]
        public string UpdateRemarks { get; set; }
        /// <summary>
        /// StartDate and UpdatedOn are non-nullable DateTime, so an unset value goes out as
        /// DateTime.MinValue rather than as nil.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public int? LastMeterReading { get; set; }
        [DataMember]
        public List<SearchCounterResponse> ComponentFuelModes { get; set; }
    }
}

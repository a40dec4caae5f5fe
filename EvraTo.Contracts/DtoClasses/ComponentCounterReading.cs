/*
 * Carries one counter reading for a component: running hours, totals, a forecast, the reading
 * date, remarks and a list of fuel counter reading details.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ComponentCounterReading
    {
        [DataMember]
        public System.Collections.Generic.List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentFuelCounterReadingDetail> ComponentFuelCounterReadings { get; set; }
        [DataMember]
        public int ForecastedRunTime { get; set; }
        [DataMember]
        public DateTime HistoryDate { get; set; }
        [DataMember]
        public string MeterConditionId { get; set; }
        [DataMember]
        public string PprId { get; set; }
        [DataMember]
        public string PrhId { get; set; }
        [DataMember]
        public int RunningHours { get; set; }
        /// <summary>
        /// Only the total meter reading is nullable. The hour counts default to 0 when absent, so a
        /// real zero cannot be told apart from a missing value.
        /// </summary>
        [DataMember]
        public int? TotalMeterReading { get; set; }
        [DataMember]
        public int TotalRunningHours { get; set; }
        [DataMember]
        public string UpdateRemarks { get; set; }
    }
}

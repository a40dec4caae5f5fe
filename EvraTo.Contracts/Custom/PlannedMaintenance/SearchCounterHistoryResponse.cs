/*
 * Describes one counter history entry as a data contract: its dates, running hour totals and
 * average, meter condition, reading and mode, and who made the update. Entries nest through
 * FuelTypeHistoryRecords, which holds child entries of this same type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SearchCounterHistoryResponse
    {
        [DataMember]
        public DateTime? HistoryDate { get; set; }
        [DataMember]
        public string RunTimeHistoryId { get; set; }
        [DataMember]
        public int? RunningHours { get; set; }
        [DataMember]
        public int? TotalRunningHours { get; set; }
        [DataMember]
        public int? ActualAverage { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string UpdateRemarks { get; set; }
        [DataMember]
        public string MeterConditionId { get; set; }
        [DataMember]
        public string MeterCondition { get; set; }
        [DataMember]
        public int? MeterTotalReading { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string MeterConditionColor { get; set; }
        [DataMember]
        public string FuelTypeReadingHistoryId { get; set; }
        [DataMember]
        public string MlaIdMeterMode { get; set; }
        [DataMember]
        public string MeterMode { get; set; }
        [DataMember]
        public int? HierarchyLevel { get; set; }
        /// <summary>
        /// The list holds instances of this same type, and the contract does not set IsReference.
        /// The graph must therefore be a tree, because an entry that reaches itself cannot be
        /// serialized. When the list is absent it deserializes as null, not as an empty list.
        /// </summary>
        [DataMember]
        public List<SearchCounterHistoryResponse> FuelTypeHistoryRecords { get; set; }
    }
}

/*
 * Describes one counter reading with its cumulative, current and meter values, reading date,
 * average, meter mode, remarks and adjustment, and is also the type of the CounterToUpdate payload
 * in UpdateHistoricalCounterReadingRequest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class UpdateHistoricalCounterReadingResponse
    {
        [DataMember]
        public int? CumulativeReading { get; set; }
        [DataMember]
        public int? CurrentReading { get; set; }
        [DataMember]
        public int? MeterReading { get; set; }
        [DataMember]
        public string PprId { get; set; }
        [DataMember]
        public string PrhId { get; set; }
        [DataMember]
        public DateTime? ReadingDate { get; set; }
        [DataMember]
        public int? Average { get; set; }
        /// <summary>
        /// Self-referencing list, so a reading can nest fuel type readings of the same shape; a
        /// cycle in this graph fails with DataContractSerializer unless object reference
        /// preservation is enabled.
        /// </summary>
        [DataMember]
        public List<UpdateHistoricalCounterReadingResponse> FuelTypeHistoryDetails { get; set; }
        [DataMember]
        public string FuelTypeReadingHistoryId { get; set; }
        [DataMember]
        public string MeterMode { get; set; }
        [DataMember]
        public string MlaIdMeterMode { get; set; }
        [DataMember]
        public string UpdateRemarks { get; set; }
        [DataMember]
        public int? AdjustmentValue { get; set; }
    }
}

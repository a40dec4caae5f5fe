/*
 * Running-hour figures as optional decimals, with an optional Todate. Date and FromDate are plain
 * DateTime, so they always serialize a value, default(DateTime) when unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortEngineRunningHours
    {
        [DataMember]
        public decimal? Daily { get; set; }
        [DataMember]
        public decimal? Total { get; set; }
        [DataMember]
        public decimal? PreviousHours { get; set; }
        [DataMember]
        public DateTime? Todate { get; set; }
        [DataMember]
        public decimal? PowerOutput { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
    }
}

/*
 * Holds one historical thermographic result: remarks, a TcmColor and TcmDescription pair, a
 * non-nullable closed date and a PwhId reference.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ThermographicHistoricalData
    {
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string TcmColor { get; set; }
        [DataMember]
        public string TcmDescription { get; set; }
        [DataMember]
        public DateTime ClosedDate { get; set; }
        [DataMember]
        public string PwhId { get; set; }
    }
}

/*
 * Request contract with start and end dates, start and end meter readings, and the energy used,
 * all nullable, plus position, vessel and record ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class ShorePowerDetailRequest
    {
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public decimal? EndMeterReading { get; set; }
        /// <summary>
        /// EnergyUsed is sent alongside the two readings and is not derived from them here, so
        /// nothing in this class keeps it equal to EndMeterReading minus StartMeterReading.
        /// </summary>
        [DataMember]
        public decimal? EnergyUsed { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public bool? PsfIsIncompleteEvent { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public decimal? StartMeterReading { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

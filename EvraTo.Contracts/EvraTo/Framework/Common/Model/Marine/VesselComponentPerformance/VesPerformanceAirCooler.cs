/*
 * One air cooler's readings within a performance record, as a data contract. Every reading is a
 * nullable decimal, so a missing reading stays null instead of 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class VesPerformanceAirCooler
    {
        /// <summary>
        /// This is a nullable bool, so null, false and true are three distinct states.
        /// </summary>
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public decimal? EACInletTemp { get; set; }
        [DataMember]
        public decimal? EACOutletTemp { get; set; }
        [DataMember]
        public decimal? PressureDrop { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public decimal? EACAirInletTemp { get; set; }
        [DataMember]
        public decimal? EACAirOutletTemp { get; set; }
        [DataMember]
        public decimal? ScavAirTempOutlet { get; set; }
        [DataMember]
        public decimal? WaterLevel { get; set; }
        [DataMember]
        public string AirCoolerId { get; set; }
        [DataMember]
        public string PerformanceId { get; set; }
    }
}

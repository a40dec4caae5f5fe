/*
 * One turbocharger's readings within a performance record, as a data contract. Each reading is a
 * nullable decimal, and the record is tied to its parent by string ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class VesPerformanceTurboCharger
    {
        /// <summary>
        /// This is a nullable bool, so an unset flag stays null rather than false.
        /// </summary>
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public decimal? InletValue { get; set; }
        [DataMember]
        public decimal? OutletValue { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public decimal? RevolutionPerMinute { get; set; }
        [DataMember]
        public decimal? BlowerInletTemp { get; set; }
        [DataMember]
        public decimal? ETCExhGasInlet { get; set; }
        [DataMember]
        public decimal? ETCExhGasOutlet { get; set; }
        [DataMember]
        public string PerformanceId { get; set; }
        [DataMember]
        public string TurboChargerId { get; set; }
    }
}

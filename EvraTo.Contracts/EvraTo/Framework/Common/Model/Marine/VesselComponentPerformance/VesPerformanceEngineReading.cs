/*
 * One engine parameter reading as a data contract. A reading can carry a decimal value, a lookup
 * value or a bit, and each is optional.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class VesPerformanceEngineReading
    {
        [DataMember]
        public string EngineParameterId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// This is a plain bool, unlike the nullable Deleted of the other performance contracts, so
        /// it cannot be left unset; it defaults to false.
        /// </summary>
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public string MPSSourceId { get; set; }
        [DataMember]
        public decimal? ReadingValue { get; set; }
        [DataMember]
        public string EngineParameterValueId { get; set; }
        [DataMember]
        public string LookupValue { get; set; }
        [DataMember]
        public bool? MPEValueBit { get; set; }
    }
}

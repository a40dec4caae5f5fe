/*
 * Holds one parameter's ISO corrected value next to its measured value. It also carries LPDId,
 * LookupCode, PipId, the source id and source type, TalIdParameter, the vessel, PtrId, an optional
 * cylinder number and a Deleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class VesPerformanceISOCorrectedParameterResponse
    {
        [DataMember]
        public string LPDId { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        /// <summary>
        /// IsoValue and MeasuredValue are non-nullable decimals, so an absent value reads as 0 and
        /// cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public decimal IsoValue { get; set; }
        [DataMember]
        public decimal MeasuredValue { get; set; }
        [DataMember]
        public string PipId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string TalIdParameter { get; set; }
        [DataMember]
        public int? CylinderNumber { get; set; }
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
    }
}

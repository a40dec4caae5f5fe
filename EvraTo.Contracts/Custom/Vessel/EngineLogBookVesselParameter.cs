/*
 * Describes one engine log book parameter for a vessel: its component group, name, code, unit,
 * active flag, and two pairs of value bounds.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class EngineLogBookVesselParameter
    {
        [DataMember]
        public string VesselParameterId { get; set; }
        [DataMember]
        public string ComponentGroupId { get; set; }
        [DataMember]
        public string ComponentGroupName { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        /// <summary>
        /// The bounds are decimal? and each of the four may be null on its own, so a range can be
        /// open on one side. Manufacturer and vessel limits are kept as separate pairs.
        /// </summary>
        [DataMember]
        public decimal? ManufactureMinimumValue { get; set; }
        [DataMember]
        public decimal? ManufactureMaximumValue { get; set; }
        [DataMember]
        public decimal? VesselParameterMinimumValue { get; set; }
        [DataMember]
        public decimal? VesselParameterMaximumValue { get; set; }
        [DataMember]
        public string VesselParameterCode { get; set; }
        [DataMember]
        public string MutId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}

/*
 * Describes, for a MutId, whether a vessel parameter is active and its optional decimal bounds.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class EngineLogBookVesselParameterLight
    {
        [DataMember]
        public string MutId { get; set; }
        [DataMember]
        public string VesselParameterId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// Either bound may be null on its own, and nothing here checks MinimumValue against
        /// MaximumValue.
        /// </summary>
        [DataMember]
        public decimal? MinimumValue { get; set; }
        [DataMember]
        public decimal? MaximumValue { get; set; }
    }
}

/*
 * Filters additional-detail event mappings by source, vessel, event and attribute, with two flags
 * choosing active-only and mapped-event results.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentAdditionalDetailEventMappingRequest
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string EntId { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string EalIdAnswerType { get; set; }
        /// <summary>
        /// Nullable, so a caller can leave it unset; RequiredMappedEvent below is a plain bool and
        /// defaults to false.
        /// </summary>
        [DataMember]
        public bool? RequiredActiveOnly { get; set; }
        [DataMember]
        public bool RequiredMappedEvent { get; set; }
    }
}

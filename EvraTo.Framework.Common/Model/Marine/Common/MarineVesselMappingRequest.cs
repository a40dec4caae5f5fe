/*
 * Carries only a source id and its source type for a vessel mapping request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class MarineVesselMappingRequest
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VlkIdSourceType { get; set; }
    }
}

/*
 * Describes one vessel mapping: MfmId, the source id and source type, the vessel's VesId and
 * VesName, and MfmDeleted, a plain bool that reads false when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Shared
{
    [DataContract]
    public class MarineVesselMappingResponse
    {
        [DataMember]
        public bool MfmDeleted { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string MfmId { get; set; }
        [DataMember]
        public string MfmSourceId { get; set; }
        [DataMember]
        public string VlkIdSourceType { get; set; }
        [DataMember]
        public string VesName { get; set; }
    }
}

/*
 * Serializable request for a vessel list narrowed by a filter string, a fleet id and a vessel id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.ModelBase
{
    [DataContract]
    public class VesselListRequest
    {
        [DataMember]
        public string Filter { get; set; }
        [DataMember]
        public string FleetID { get; set; }
        [DataMember]
        public string VesselID { get; set; }
    }
}

/*
 * Serializable request selecting component structure by component, vessel and system area ids, all
 * strings that stay null if unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HDM
{
    [DataContract]
    public class HDMComponentStructureRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
    }
}

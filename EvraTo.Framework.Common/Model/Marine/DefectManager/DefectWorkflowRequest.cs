/*
 * Request contract carrying two string keys, DwoId and VesselId, both null when the caller omits
 * them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class DefectWorkflowRequest
    {
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

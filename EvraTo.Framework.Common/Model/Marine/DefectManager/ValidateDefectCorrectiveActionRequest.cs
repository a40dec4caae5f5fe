/*
 * Request contract with the same two keys as DefectWorkflowRequest, DwoId and VesselId, declared
 * as a separate type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class ValidateDefectCorrectiveActionRequest
    {
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

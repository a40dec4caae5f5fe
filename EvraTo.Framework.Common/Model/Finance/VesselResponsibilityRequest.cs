/*
 * Request data contract holding the company, vessel and responsibility type ids as plain strings,
 * with no validation of its own.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselResponsibilityRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselRespTypeId { get; set; }
    }
}

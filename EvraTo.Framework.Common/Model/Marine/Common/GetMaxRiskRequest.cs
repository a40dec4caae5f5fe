/*
 * Carries the vessel, source and MlaIdSource string keys of a max-risk request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class GetMaxRiskRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
    }
}

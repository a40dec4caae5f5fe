/*
 * Serializable request for vessels not yet mapped to a client fleet, by client id and fleet id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class GetUnMappedVesselsForClientFltRequest
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string FleetId { get; set; }
    }
}

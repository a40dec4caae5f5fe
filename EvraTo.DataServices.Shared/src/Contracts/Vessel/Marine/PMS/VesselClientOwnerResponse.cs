/*
 * One client owner's id and name. The lower-case property names are also the serialized member
 * names.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel.Marine.PMS
{
    [DataContract]
    public class VesselClientOwnerResponse
    {
        [DataMember]
        public string clientOwnerId { get; set; }
        [DataMember]
        public string clientOwnerName { get; set; }
    }
}

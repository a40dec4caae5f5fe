/*
 * A request that holds only the vessel id for an expected order count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Catalogue
{
    [DataContract]
    public class GetExpectedOrderCountRequest
    {
        [DataMember]
        public string VesselId { get; set; }
    }
}

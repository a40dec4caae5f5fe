/*
 * A request that holds only the vessel id for a pending freight order count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Catalogue
{
    [DataContract]
    public class GetPendingFreightOrderCountRequest
    {
        [DataMember]
        public string VesselId { get; set; }
    }
}

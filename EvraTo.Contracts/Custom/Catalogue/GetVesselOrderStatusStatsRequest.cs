/*
 * A request that holds only the vessel id for order status statistics.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Catalogue
{
    [DataContract]
    public class GetVesselOrderStatusStatsRequest
    {
        [DataMember]
        public string VesselId { get; set; }
    }
}

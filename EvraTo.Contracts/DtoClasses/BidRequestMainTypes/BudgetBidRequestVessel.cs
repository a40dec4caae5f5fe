/*
 * Vessel entry for a bid request, holding its own id, the parent BidRequestId string, an ImoNumber
 * and a name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.BidRequestMainTypes
{
    [DataContract]
    public class BudgetBidRequestVessel
    {
        [DataMember]
        public string BidRequestId { get; set; }
        [DataMember]
        public string BidRequestVesselId { get; set; }
        [DataMember]
        public string ImoNumber { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}

/*
 * Crew option line for a bid request, linked to its parent only by the BidRequestId string and
 * numbered by a string OptionNumber.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.BidRequestMainTypes
{
    [DataContract]
    public class BidRequestsCrewOption
    {
        [DataMember]
        public string BidRequestId { get; set; }
        [DataMember]
        public string OptionNumber { get; set; }
        [DataMember]
        public string OfficersNationalityId { get; set; }
        [DataMember]
        public string RatingsNationalityId { get; set; }
    }
}

/*
 * Request carrying a travel-cost header id, source and destination country ids, and an archived
 * flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class TravelCostHeaderRequest
    {
        [DataMember]
        public string TrcId { get; set; }
        [DataMember]
        public string SourceCountryId { get; set; }
        [DataMember]
        public string DestinationCountryId { get; set; }
        [DataMember]
        public bool IsArchived { get; set; }
    }
}

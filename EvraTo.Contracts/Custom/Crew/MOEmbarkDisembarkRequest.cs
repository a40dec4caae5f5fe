/*
 * Serializable request that holds a crew pool id, a supply office id and an embarking type; absent
 * strings deserialize as null.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOEmbarkDisembarkRequest
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public string SupplyOfficeId { get; set; }
        [DataMember]
        public MOEmbarkingType EmbarkingType { get; set; }
    }
}

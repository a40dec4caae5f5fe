/*
 * Holds one airport entry, made of its id plus free-text route, immigration and remark strings, as
 * a data contract; it is the item type of the list in SavePortAirportMappedRequest.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Email
{
    [DataContract]
    public class MappedAirportDetailsRequest
    {
        [DataMember]
        public string AirportId { get; set; }
        [DataMember]
        public string BestRoute { get; set; }
        [DataMember]
        public string ImmigrationRequirement { get; set; }
        [DataMember]
        public string Remarks { get; set; }
    }
}

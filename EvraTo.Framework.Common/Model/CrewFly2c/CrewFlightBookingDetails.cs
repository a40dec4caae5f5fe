/*
 * Flight booking row keyed by the TriId string, with from and to descriptions. FlightDuration is
 * nullable, so an unknown duration stays null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewFly2c
{
    [DataContract]
    public class CrewFlightBookingDetails
    {
        [DataMember]
        public int? FlightDuration { get; set; }
        [DataMember]
        public string FromDesc { get; set; }
        [DataMember]
        public string ToDesc { get; set; }
        [DataMember]
        public string TriId { get; set; }
    }
}

/*
 * Request carrying a port id and an airport id as strings, either of which may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PortAirportRequest
    {
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string AirportId { get; set; }
    }
}

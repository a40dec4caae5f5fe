/*
 * Data contract for a port entry: its country code, port id and port name, all plain strings that
 * default to null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PortAirportDetails
    {
        [DataMember]
        public string PortCountrycode { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
    }
}

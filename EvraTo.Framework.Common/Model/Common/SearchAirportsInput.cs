/*
 * Filters an airport search by free text, country id and state name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Common
{
    [DataContract]
    public class SearchAirportsInput
    {
        [DataMember]
        public string AirportSearchText { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string StateName { get; set; }
    }
}

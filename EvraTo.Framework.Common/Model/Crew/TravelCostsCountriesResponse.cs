/*
 * Reply describing one country by id and name, both plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class TravelCostsCountriesResponse
    {
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
    }
}

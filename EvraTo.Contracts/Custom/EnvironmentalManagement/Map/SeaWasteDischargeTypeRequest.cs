/*
 * Carries a country identifier, a latitude and longitude pair, and a distance as one serialisable
 * request, with every member plain data and no behaviour.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.Map
{
    [DataContract]
    public class SeaWasteDischargeTypeRequest
    {
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public double Latitude { get; set; }
        [DataMember]
        public double Longitude { get; set; }
        [DataMember]
        public double Distance { get; set; }
    }
}

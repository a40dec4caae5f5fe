using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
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

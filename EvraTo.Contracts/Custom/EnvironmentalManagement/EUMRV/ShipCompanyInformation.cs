/*
 * Holds a company's name and postal address, split into address line, city, state, postal code,
 * and country both as a name and as a code, plus a WelnerenId string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class ShipCompanyInformation
    {
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string PostalCode { get; set; }
        [DataMember]
        public string State { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
    }
}

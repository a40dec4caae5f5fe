using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.DataServicesAPI
{
    [DataContract]
    public class SaveCompanyCurrencyRequest
    {
        [DataMember]
        public string CompanyCurrencies { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
    }
}

/*
 * Serializable request to save a list of company currency entries for the company given by
 * CompanyId.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.DataServicesAPI
{
    [DataContract]
    public class SaveCompanyCurrencyRequest
    {
        [DataMember]
        public System.Collections.Generic.List<EvraTo.Contracts.DtoClasses.CompanyCurrency> CompanyCurrencies { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
    }
}

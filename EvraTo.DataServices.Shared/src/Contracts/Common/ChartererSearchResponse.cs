/*
 * Carries one charterer search result as three strings: company name, address and country, with no
 * logic.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class ChartererSearchResponse
    {
        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Country { get; set; }
    }
}

/*
 * Serializable search request holding free search text, a country id and an IsFetchProvider switch
 * that is false by default.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class BankSearchRequest
    {
        [DataMember]
        public string BankSearchText { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public bool IsFetchProvider { get; set; }
    }
}

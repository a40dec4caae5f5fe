/*
 * Serializable country query by name, with a nullable EU-membership flag that may be left unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract()]
    public class CountryRequest
    {
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public bool? IsEUMember { get; set; }
    }
}

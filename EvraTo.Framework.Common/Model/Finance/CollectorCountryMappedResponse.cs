/*
 * Three string members, a country description and two ids, returned together as one mapping row.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CollectorCountryMappedResponse
    {
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CountryDesc { get; set; }
        [DataMember]
        public string CucmId { get; set; }
    }
}

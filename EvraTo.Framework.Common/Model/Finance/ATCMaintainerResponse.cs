/*
 * Serializable row that describes an ATC entry: ACCID, ATCID, code, type, country code and name,
 * description, guide criteria and an active flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ATCMaintainerResponse
    {
        /// <summary>
        /// Non-nullable, so the flag reads as false when the value is missing from the serialized
        /// data.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string ACCID { get; set; }
        [DataMember]
        public string ATCCode { get; set; }
        [DataMember]
        public string ATCID { get; set; }
        [DataMember]
        public string ATCType { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string GuideCriteria { get; set; }
    }
}

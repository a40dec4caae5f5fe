/*
 * Groups two default codes, each with its short code and description, as a serializable contract
 * of company auxiliary details.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class CompanyHFMAuxDetails
    {
        [DataMember]
        public string DefaultHfmc1 { get; set; }
        [DataMember]
        public string DefaultHfmc3 { get; set; }
        [DataMember]
        public string Hfmc1ShortCode { get; set; }
        [DataMember]
        public string Hfmc3ShortCode { get; set; }
        [DataMember]
        public string Hfmc1Desc { get; set; }
        [DataMember]
        public string Hfmc3Desc { get; set; }
    }
}

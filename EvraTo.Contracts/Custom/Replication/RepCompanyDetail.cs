/*
 * Four string fields describing a company; CompanyId is text, matching the string CompanyId used
 * by the site and support-remark requests.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class RepCompanyDetail
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Country { get; set; }
    }
}

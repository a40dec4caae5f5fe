/*
 * Searches sites by text within a string company id; both are strings, null when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class SiteDetailsWithCompanyRequest
    {
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
    }
}

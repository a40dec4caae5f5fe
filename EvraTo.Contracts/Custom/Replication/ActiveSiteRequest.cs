/*
 * Filters sites by an optional active flag and search text; the lowercase property names serialize
 * as written.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ActiveSiteRequest
    {
        [DataMember]
        public bool? isActive { get; set; }
        [DataMember]
        public string searchText { get; set; }
    }
}

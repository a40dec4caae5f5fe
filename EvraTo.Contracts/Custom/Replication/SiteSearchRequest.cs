/*
 * Site search by text; isHubRequired is false unless the caller sets it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class SiteSearchRequest
    {
        [DataMember]
        public bool isHubRequired { get; set; }
        [DataMember]
        public string searchText { get; set; }
    }
}

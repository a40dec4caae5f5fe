/*
 * Carries four integer keys for a package history lookup; each is non-nullable, so an omitted one
 * deserializes as 0 rather than null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class PackageHistoryRequest
    {
        [DataMember]
        public int PackageType { get; set; }
        [DataMember]
        public int PackageNo { get; set; }
        [DataMember]
        public int PackageSubType { get; set; }
        [DataMember]
        public int SiteId { get; set; }
    }
}

/*
 * Asks for package regeneration at one site; a null PackageSubType leaves the subtype unset, while
 * SiteId is 0 when absent.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Replication;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class PackageRegenateRequest
    {
        [DataMember]
        public PackageSubType? PackageSubType { get; set; }
        [DataMember]
        public int SiteId { get; set; }
    }
}

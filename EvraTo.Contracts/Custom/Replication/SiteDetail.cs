/*
 * Describes one site: identity, name forms, transport both as TransportTypeId and as text, the
 * vessel profile by id and by name, and a version string. The file-sync and profile-active flags
 * are nullable, so null means unknown rather than false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class SiteDetail
    {
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public string SiteName { get; set; }
        [DataMember]
        public string SiteNo { get; set; }
        [DataMember]
        public int TransportTypeId { get; set; }
        [DataMember]
        public bool? IsFileSync { get; set; }
        [DataMember]
        public bool? IsProfileActive { get; set; }
        [DataMember]
        public string SiteShortName { get; set; }
        [DataMember]
        public string TransportDesc { get; set; }
        [DataMember]
        public int VesselProfileId { get; set; }
        [DataMember]
        public string VesselProfileName { get; set; }
        [DataMember]
        public string ShipsureVersion { get; set; }
    }
}

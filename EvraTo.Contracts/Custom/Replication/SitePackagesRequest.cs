/*
 * Selects which packages of one site and package type to list through five independent boolean
 * switches, each false unless sent; DisplayPackageNumber is the only nullable member, so it alone
 * can stay unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class SitePackagesRequest
    {
        [DataMember]
        public int? DisplayPackageNumber { get; set; }
        [DataMember]
        public bool IsHub { get; set; }
        [DataMember]
        public bool IsLogPackage { get; set; }
        [DataMember]
        public bool IsMissingPackage { get; set; }
        [DataMember]
        public bool IsOutPackage { get; set; }
        [DataMember]
        public bool IsPackageNotProcessed { get; set; }
        [DataMember]
        public int PackageTypeId { get; set; }
        [DataMember]
        public int SiteId { get; set; }
    }
}

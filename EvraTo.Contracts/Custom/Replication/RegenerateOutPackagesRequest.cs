/*
 * Carries package identifiers packed into one string, PackageGuids, plus one integer package type
 * id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class RegenerateOutPackagesRequest
    {
        [DataMember]
        public string PackageGuids { get; set; }
        [DataMember]
        public int PackageTypeId { get; set; }
    }
}

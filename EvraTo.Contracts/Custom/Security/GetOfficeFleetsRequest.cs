/*
 * Requests an office's fleets by OfficeId, optionally narrowed by fleet name and a nullable active
 * flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class GetOfficeFleetsRequest
    {
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
    }
}

/*
 * Pairs a status id with a role name; both are plain strings with no validation here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccRoleStatusPriority
    {
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
    }
}

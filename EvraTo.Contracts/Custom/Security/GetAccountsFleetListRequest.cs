/*
 * Requests the accounts fleet list, filtered by fleet name and a nullable active flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class GetAccountsFleetListRequest
    {
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
    }
}

/*
 * Filters replicating vessels by company id and an IsVesselStartedReplicating flag that defaults
 * to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Replication
{
    [DataContract]
    public class ReplicatingVesselDetailsRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public bool IsVesselStartedReplicating { get; set; }
    }
}

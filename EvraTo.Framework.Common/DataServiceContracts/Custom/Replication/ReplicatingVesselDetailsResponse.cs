/*
 * Returns one vessel's id, name and version string. Each is a string that may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Replication
{
    [DataContract]
    public class ReplicatingVesselDetailsResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselShipsureVersion { get; set; }
    }
}

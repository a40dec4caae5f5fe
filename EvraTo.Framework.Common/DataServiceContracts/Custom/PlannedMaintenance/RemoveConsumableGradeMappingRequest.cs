/*
 * Request contract that sends several VivIds for one vessel as a string list, which is null unless
 * set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RemoveConsumableGradeMappingRequest
    {
        [DataMember]
        public List<string> VivIds { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}

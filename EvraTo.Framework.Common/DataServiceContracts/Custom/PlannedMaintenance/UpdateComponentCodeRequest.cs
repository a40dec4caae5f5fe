/*
 * Request contract that sends a list of SearchComponentsResponse items for one vessel, so the
 * search result type also serves as the update payload.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class UpdateComponentCodeRequest
    {
        [DataMember]
        public List<SearchComponentsResponse> ComponentsToUpdate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

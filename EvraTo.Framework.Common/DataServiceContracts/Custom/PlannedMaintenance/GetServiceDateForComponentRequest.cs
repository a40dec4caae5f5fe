/*
 * Request for the service dates of a list of components plus one VesselInventoryId; the list stays
 * null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetServiceDateForComponentRequest
    {
        [DataMember]
        public List<string> ComponentIds { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
    }
}

/*
 * Asks to map a list of vessel inventory locations to one location group on one vessel.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MapLocationRequest
    {
        [DataMember]
        public string LocationGroupId { get; set; }
        [DataMember]
        public List<VesselInventoryLocationDetail> Locations { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

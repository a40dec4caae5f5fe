/*
 * Moves the listed inventory items from one location to another on one vessel; each list entry
 * carries its own new, reconditioned and used counts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MoveSpareRequest
    {
        [DataMember]
        public string NewLocationId { get; set; }
        [DataMember]
        public string OldLocationId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<MoveSpareListRequest> MoveSpareList { get; set; }
    }
}

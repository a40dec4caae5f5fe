/*
 * Bundles a Fleet and a list of FleetVesselId strings into one save request contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FleetTypes
{
    [DataContract]
    public class SaveFleetRequest
    {
        [DataMember]
        public global::EvraTo.Contracts.DtoClasses.Fleet Fleet { get; set; }
        [DataMember]
        public List<string> FleetVesselId { get; set; }
    }
}

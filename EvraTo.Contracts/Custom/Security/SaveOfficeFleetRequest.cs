/*
 * Saves an office fleet: the FleetDetail to store plus the vessel management identifiers to map to
 * it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class SaveOfficeFleetRequest
    {
        [DataMember]
        public FleetDetail FleetRequest { get; set; }
        [DataMember]
        public List<string> VesselManagementIds { get; set; }
    }
}

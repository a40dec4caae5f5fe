/*
 * Serializable request assigning a list of user ids to one fleet.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class MapUsersToFleetRequest
    {
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public List<string> UserIds { get; set; }
    }
}

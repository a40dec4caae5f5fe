/*
 * Serializable request saving an accounts fleet: its FleetDetail from the security contracts plus
 * the vessel management ids to attach.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Security;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class SaveAccountsFleetRequest
    {
        [DataMember]
        public FleetDetail FleetDetail { get; set; }
        [DataMember]
        public List<string> VesselManagementIds { get; set; }
    }
}

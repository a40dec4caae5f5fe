/*
 * Request contract that wraps a list of MapCrewAuthorityRequest items for one vessel; the list is
 * null unless a caller sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SaveCrewAuthorityRequest
    {
        [DataMember]
        public List<MapCrewAuthorityRequest> SaveRequest { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

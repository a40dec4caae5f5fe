/*
 * Request naming a port call and a vessel, a module value from PortPlanningPosponeModules and a
 * list of selected ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortCallRequest
    {
        [DataMember]
        public PortPlanningPosponeModules Module { get; set; }
        [DataMember]
        public string PosId { get; set; }
        /// <summary>
        /// Null unless the sender fills it, so readers must allow both a null list and an empty
        /// one.
        /// </summary>
        [DataMember]
        public List<string> SelectedIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

/*
 * Serializable request saving a client fleet as a DtoClasses Fleet together with the vessel
 * management ids to attach.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class SaveClientFleetRequest
    {
        [DataMember]
        public Fleet FleetRequest { get; set; }
        [DataMember]
        public List<string> VesselManagementIds { get; set; }
    }
}

/*
 * Request naming a vessel and port call plus a nullable PosEospDate; Vesselid is serialized under
 * exactly that name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortDefectManagerRequest
    {
        [DataMember]
        public string Vesselid { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public DateTime? PosEospDate { get; set; }
    }
}

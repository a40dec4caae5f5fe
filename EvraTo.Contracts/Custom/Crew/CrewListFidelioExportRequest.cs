/*
 * Request for a crew-list export: a vessel id, an optional run date and an AllVessel switch held
 * as an int.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewListFidelioExportRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? RunDate { get; set; }
        [DataMember]
        public int AllVessel { get; set; }
    }
}

/*
 * Dashboard row for one vessel: its id, name, description and optional build date, plus a flag
 * telling whether a next position is available.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignDashboardResponse
    {
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}

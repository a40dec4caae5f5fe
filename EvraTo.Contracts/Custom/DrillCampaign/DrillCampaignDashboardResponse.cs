using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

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

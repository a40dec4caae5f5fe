using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Contracts.Custom.CrewOBTeamStructure
{
    [DataContract]
    public class OnboardCrewTeamDetail
    {
        [DataMember]
        public string CthId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string ParentCthId { get; set; }
        [DataMember]
        public string TeamLevel { get; set; }
        [DataMember]
        public string TeamName { get; set; }
        [DataMember]
        public int TeamSeqNo { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

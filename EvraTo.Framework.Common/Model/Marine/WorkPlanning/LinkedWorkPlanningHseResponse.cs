using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class LinkedWorkPlanningHseResponse
    {
        [DataMember]
        public string HsvId { get; set; }
        [DataMember]
        public string Impact { get; set; }
        [DataMember]
        public string ImpactId { get; set; }
        [DataMember]
        public string Likelihood { get; set; }
        [DataMember]
        public string LikelihoodId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public DateTime? RiskDate { get; set; }
        [DataMember]
        public string TaskName { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselTaskRiskControlsRequired { get; set; }
        [DataMember]
        public string VesselTaskRiskHazard { get; set; }
        [DataMember]
        public int? VesselTaskRiskNumber { get; set; }
    }
}

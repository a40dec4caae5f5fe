/*
 * Describes one HSE task risk linked to a work planning job: task name, hazard, required controls,
 * impact and likelihood with their ids, rank, risk date, vessel and a risk number.
 */
using System;
using System.Runtime.Serialization;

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
        /// <summary>
        /// VesselTaskRiskNumber and RiskDate are nullable, so either may arrive as null.
        /// </summary>
        [DataMember]
        public int? VesselTaskRiskNumber { get; set; }
    }
}

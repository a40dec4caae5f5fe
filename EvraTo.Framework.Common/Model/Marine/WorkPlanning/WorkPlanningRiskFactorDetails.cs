/*
 * Describes one risk factor: its MlaId, integer value, description and colour. It holds RatIds
 * both as one string and as a list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningRiskFactorDetails
    {
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        [DataMember]
        public string RiskColor { get; set; }
        /// <summary>
        /// RatIds and RatIdsList are separate members; nothing in the class keeps them in step.
        /// </summary>
        [DataMember]
        public string RatIds { get; set; }
        [DataMember]
        public List<string> RatIdsList { get; set; }
        [DataMember]
        public int RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
    }
}

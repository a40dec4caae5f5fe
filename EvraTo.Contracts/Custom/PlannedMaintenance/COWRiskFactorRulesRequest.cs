/*
 * Carries two parallel sets of risk inputs, a general one with MaxRiskFactorRatId, RequiresJSA and
 * RequiresPermit and a work order one with the matching WorkOrder fields, plus an ad hoc flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWRiskFactorRulesRequest
    {
        /// <summary>
        /// Every flag here is a non-nullable bool, so an omitted one reads as false.
        /// </summary>
        [DataMember]
        public bool IsForAdhocJob { get; set; }
        [DataMember]
        public string MaxRiskFactorRatId { get; set; }
        [DataMember]
        public bool RequiresJSA { get; set; }
        [DataMember]
        public bool RequiresPermit { get; set; }
        [DataMember]
        public string WorkOrderRatId { get; set; }
        [DataMember]
        public bool WorkOrderRequiresJSA { get; set; }
        [DataMember]
        public bool WorkOrderRequiresPermit { get; set; }
    }
}

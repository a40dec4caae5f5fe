/*
 * Returns one other-crew-cost row under a HeaderId, with its split-up, scope, assumption cost and
 * remarks.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class OtherCrewCostDetailResponse
    {
        [DataMember]
        public string OtherCrewCostDetailId { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public string CostSplitupId { get; set; }
        [DataMember]
        public string ScopeId { get; set; }
        [DataMember]
        public decimal? AssumptionCost { get; set; }
        [DataMember]
        public string OtherCrewCostRemarks { get; set; }
        [DataMember]
        public string CostSplitupDescription { get; set; }
        [DataMember]
        public string ScopeDescription { get; set; }
        /// <summary>
        /// EffectiveFrom is nullable, so a row may carry no start date.
        /// </summary>
        [DataMember]
        public DateTime? EffectiveFrom { get; set; }
        /// <summary>
        /// IsDeleted and IsNewSplitup are plain flags that are false unless set, so a sender has to
        /// set them to mark a row.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsNewSplitup { get; set; }
    }
}

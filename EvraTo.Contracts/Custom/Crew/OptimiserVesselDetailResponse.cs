/*
 * Describes one vessel's optimiser outcome within a planning cell. It carries counts of unplanned
 * berths, slots, relievers and recruitments, a set of decimal cost and bonus components, a
 * publish-discard count and a compliance ratio. Every property is a [DataMember], so all of them
 * travel in the serialized contract. None of them is computed here, so any total across the cost
 * components has to be summed by the caller.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class OptimiserVesselDetailResponse
    {
        [DataMember]
        public string PlanningCellId { get; set; }
        [DataMember]
        public string PlanningCellDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public int UnplannedBerthCount { get; set; }
        [DataMember]
        public int SlotCount { get; set; }
        [DataMember]
        public int RelieverCount { get; set; }
        [DataMember]
        public int RecruitmentCount { get; set; }
        /// <summary>
        /// The cost and bonus fields in this contract are decimal, which keeps monetary amounts
        /// exact, and each defaults to 0 when the sender omits it.
        /// </summary>
        [DataMember]
        public decimal WageCost { get; set; }
        [DataMember]
        public decimal TravelCost { get; set; }
        [DataMember]
        public decimal RecruitmentCost { get; set; }
        [DataMember]
        public decimal EscalationCost { get; set; }
        [DataMember]
        public decimal PromotionCost { get; set; }
        [DataMember]
        public decimal CoeExtensionCost { get; set; }
        [DataMember]
        public decimal PreferenceFactorBonus { get; set; }
        [DataMember]
        public decimal BudgetedNationalityCost { get; set; }
        [DataMember]
        public decimal CrewChangeLocationCost { get; set; }
        [DataMember]
        public decimal RankExperienceBonus { get; set; }
        [DataMember]
        public decimal PreviousExperienceBonuses { get; set; }
        [DataMember]
        public int PublishDiscardCount { get; set; }
        [DataMember]
        public decimal ObtainableDocumentCost { get; set; }
        [DataMember]
        public decimal AssignedRankCost { get; set; }
        [DataMember]
        public decimal SeafarerDesiredCoeCost { get; set; }
        /// <summary>
        /// This is the only double in the contract, so it is not held to decimal precision, and
        /// nothing here limits its range.
        /// </summary>
        [DataMember]
        public double ComplianceRatio { get; set; }
    }
}

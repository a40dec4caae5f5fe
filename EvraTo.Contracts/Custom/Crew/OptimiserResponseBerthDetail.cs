/*
 * Serializable row for one berth in a response, carrying a crew member and a separate onboard crew
 * member, each with names and a personal company number. It also holds vessel, rank, department,
 * planning cells, dates and a breakdown of cost and bonus components. Money-like components are
 * decimal, while ComplianceRatio is double.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class OptimiserResponseBerthDetail
    {
        [DataMember]
        public string ResponseBerthId { get; set; }
        [DataMember]
        public string ResponseId { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// RequestDate, the relief dates and the CreatedOn and UpdatedOn stamps are non-nullable
        /// and read as DateTime.MinValue when omitted, while the later availability, slot and
        /// reliever dates are nullable.
        /// </summary>
        [DataMember]
        public DateTime RequestDate { get; set; }
        [DataMember]
        public DateTime ReliefStartDate { get; set; }
        [DataMember]
        public DateTime ReliefEndDate { get; set; }
        /// <summary>
        /// Each cost is a separate decimal with no total member, so a consumer sums them, for
        /// example TravelCost 120.50 plus WageCost 3000.00 gives exactly 3120.50.
        /// </summary>
        [DataMember]
        public decimal TravelCost { get; set; }
        [DataMember]
        public decimal WageCost { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string PlanningCellId { get; set; }
        [DataMember]
        public string PlanningCellDescription { get; set; }
        /// <summary>
        /// The unprefixed names and this number sit beside CrewId, while the OnBoardCrew* members
        /// below form a second, independent set.
        /// </summary>
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string OnBoardCrewId { get; set; }
        [DataMember]
        public string OnBoardCrewFirstName { get; set; }
        [DataMember]
        public string OnBoardCrewMiddleName { get; set; }
        [DataMember]
        public string OnBoardCrewLastName { get; set; }
        [DataMember]
        public string OnBoardCrewPersonalCompanyNumber { get; set; }
        [DataMember]
        public string DeptId { get; set; }
        [DataMember]
        public string DeptShortName { get; set; }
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
        public string SlotsDescription { get; set; }
        [DataMember]
        public DateTime? AvailabilityDate { get; set; }
        [DataMember]
        public string RelieverNationalityId { get; set; }
        [DataMember]
        public string PoolStatus { get; set; }
        /// <summary>
        /// Member names are the wire names and clients match them exactly, so renaming any property
        /// breaks compatibility.
        /// </summary>
        [DataMember]
        public string RelieverPlanningCelId { get; set; }
        [DataMember]
        public string RelieverPlanningCellDescription { get; set; }
        /// <summary>
        /// The slot dates are nullable, and no order between start and end is enforced here.
        /// </summary>
        [DataMember]
        public DateTime? SlotStartDate { get; set; }
        [DataMember]
        public DateTime? SlotEndDate { get; set; }
        [DataMember]
        public decimal ObtainableDocumentCost { get; set; }
        [DataMember]
        public decimal AssignedRankCost { get; set; }
        [DataMember]
        public decimal SeafarerDesiredCoeCost { get; set; }
        /// <summary>
        /// A double rather than decimal, so it does not share the exact-sum behaviour of the cost
        /// members, and it reads as 0 when absent.
        /// </summary>
        [DataMember]
        public double ComplianceRatio { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public DateTime? RelieverStartDate { get; set; }
        [DataMember]
        public string LocationDescription { get; set; }
    }
}

/*
 * Carries what is needed to create or change a budget option: bid request, names, chart of
 * accounts, status, type, currency and wage ids, overtime and overlap figures, copy and clone
 * settings, vessel details, dates and distribution data. Most members are strings or nullable, but
 * the bools read false and budgetSerialNumber, BudgetYear and BudgetMonth read 0 when omitted.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class CreateBudgetOptionRequest
    {
        [DataMember]
        public string BidRequestId { get; set; }
        [DataMember]
        public string BudgetName { get; set; }
        [DataMember]
        public string ChartOfAccountId { get; set; }
        [DataMember]
        public string ChartOfAccount { get; set; }
        [DataMember]
        public string BudgetOptionStatusId { get; set; }
        [DataMember]
        public string BudgetTypeId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string WagesId { get; set; }
        [DataMember]
        public string BudgetOptionNotes { get; set; }
        [DataMember]
        public decimal? GuaranteedRatingHours { get; set; }
        [DataMember]
        public decimal? AdditionalCateringHours { get; set; }
        [DataMember]
        public decimal? AdditionalRatingHours { get; set; }
        [DataMember]
        public decimal? OverlapOfficer { get; set; }
        [DataMember]
        public decimal? OverlapRating { get; set; }
        /// <summary>
        /// BudgetOptionId and CloneBudgetOptionId are plain strings, and nothing here requires
        /// either to be set.
        /// </summary>
        [DataMember]
        public string BudgetOptionId { get; set; }
        [DataMember]
        public string WageGroupId { get; set; }
        /// <summary>
        /// Free text beside the nullable ActionType; the two are separate members and nothing here
        /// keeps them consistent.
        /// </summary>
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public bool? BidCba { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public bool? IsFIAssumptionDataCopied { get; set; }
        [DataMember]
        public bool? IsCrewComplementChanged { get; set; }
        [DataMember]
        public string CollectiveBargainingAggrementTypeId { get; set; }
        [DataMember]
        public string CollectiveBargainingAggrementTypeDescription { get; set; }
        [DataMember]
        public string CloneBudgetOptionId { get; set; }
        [DataMember]
        public string BudgetOptionNumber { get; set; }
        [DataMember]
        public int? BudgetSpecificationType { get; set; }
        [DataMember]
        public BudgetCopyOption? CopyDataOption { get; set; }
        [DataMember]
        public BudgetActionType? ActionType { get; set; }
        /// <summary>
        /// Serialized inline as a nested contract, or as a nil element when null; it has its own
        /// BudgetYear, BudgetMonth, StartDate and EndDate, separate from this request's.
        /// </summary>
        [DataMember]
        public CreateBudgetVesselDetails BudgetVesselDetails { get; set; }
        [DataMember]
        public string TradingAreaId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// A plain string, so any markup inside is escaped as text on the wire rather than nested
        /// as elements.
        /// </summary>
        [DataMember]
        public string CtsXML { get; set; }
        [DataMember]
        public string DistributionListXML { get; set; }
        [DataMember]
        public string ChartMasterHeaderId { get; set; }
        [DataMember]
        public string BudgetUnit { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// A full DateTime, unlike the int BudgetYear.
        /// </summary>
        [DataMember]
        public DateTime? CloneBudgetYear { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public bool InternationalTransportFederationOptionId { get; set; }
        [DataMember]
        public bool CollectiveBargainingAggrementId { get; set; }
        [DataMember]
        public int? ProjectionYear { get; set; }
        /// <summary>
        /// Non-nullable, unlike ManagementType in CreateBudgetVesselDetails, so it always carries a
        /// value.
        /// </summary>
        [DataMember]
        public ManagementType BudgetManagementType { get; set; }
        /// <summary>
        /// DataMember uses the property name as the element name, so renaming this lowercase member
        /// changes the wire contract.
        /// </summary>
        [DataMember]
        public int budgetSerialNumber { get; set; }
        [DataMember]
        public bool IsCopyAssumptionData { get; set; }
        [DataMember]
        public bool IsCopyTechnicalBudget { get; set; }
        [DataMember]
        public int BudgetYear { get; set; }
        [DataMember]
        public int BudgetMonth { get; set; }
        [DataMember]
        public BudgetBidRequestType BudgetBidRequestType { get; set; }
    }
}

/*
 * Carries one budget option with its bid request, client, vessel, chart header, currency,
 * management type and crew settings, plus crew and technical cost figures and summary notes.
 * Nationalities appear both as display strings and as id strings, and status appears with back and
 * fore colours for display. BidClientName sits beside BudgetClientName, and BidBudgetYear and
 * BidBudgetMonth beside the budget fields, so bid and budget values travel side by side.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetOptionDetail
    {
        [DataMember]
        public string ChartHeaderDescription { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
        [DataMember]
        public string BidRequestId { get; set; }
        [DataMember]
        public string BidRequestNumber { get; set; }
        [DataMember]
        public string BudgetOptionNumber { get; set; }
        [DataMember]
        public string OfficersNationality { get; set; }
        [DataMember]
        public string RatingsNationality { get; set; }
        [DataMember]
        public string BudgetOptionStatus { get; set; }
        [DataMember]
        public int? CrewComplement { get; set; }
        [DataMember]
        public string BudgetType { get; set; }
        /// <summary>
        /// CrewCost and TechnicalCost are nullable, so a missing cost is distinct from zero; no
        /// total is computed here.
        /// </summary>
        [DataMember]
        public decimal? CrewCost { get; set; }
        [DataMember]
        public decimal? TechnicalCost { get; set; }
        [DataMember]
        public string ContentVersionId { get; set; }
        [DataMember]
        public string ContentDocumentId { get; set; }
        /// <summary>
        /// OfficersNationalityIds and RatingsNationalityIds have plural names but are each one
        /// string.
        /// </summary>
        [DataMember]
        public string OfficersNationalityIds { get; set; }
        [DataMember]
        public string RatingsNationalityIds { get; set; }
        [DataMember]
        public string ManagementTypeId { get; set; }
        [DataMember]
        public string ManagementTypeDesc { get; set; }
        [DataMember]
        public string CrewSummaryNotes { get; set; }
        [DataMember]
        public string BudgetSummaryNotes { get; set; }
        [DataMember]
        public string BidClientName { get; set; }
        /// <summary>
        /// BidBudgetMonth is a nullable decimal, like Month in BudgetAnalysisDetail.
        /// </summary>
        [DataMember]
        public decimal? BidBudgetMonth { get; set; }
        [DataMember]
        public string BudgetOptionStatusBackColor { get; set; }
        [DataMember]
        public string BudgetOptionStatusForeColor { get; set; }
        [DataMember]
        public string BudgetClientId { get; set; }
        [DataMember]
        public string BudgetClientName { get; set; }
        [DataMember]
        public string BudgetName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ImoNumber { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselSubType { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string BudgetCurrency { get; set; }
        [DataMember]
        public string BidRequestStatusId { get; set; }
        [DataMember]
        public string BidRequestStatusDesc { get; set; }
        [DataMember]
        public string BudgetCbaDescription { get; set; }
        [DataMember]
        public string WageGroupId { get; set; }
        [DataMember]
        public string BudgetCbaId { get; set; }
        [DataMember]
        public string WagesId { get; set; }
        [DataMember]
        public string TradingAreaId { get; set; }
        [DataMember]
        public string BudgetCostUpdatedBy { get; set; }
        /// <summary>
        /// BudgetCostUpdatedOn is non-nullable, so an unset value reads as DateTime.MinValue rather
        /// than null, while BudgetCostUpdatedBy can be null.
        /// </summary>
        [DataMember]
        public DateTime BudgetCostUpdatedOn { get; set; }
        [DataMember]
        public int? BidBudgetYear { get; set; }
        /// <summary>
        /// VesselCount is a plain int, so it reads as 0 when not supplied.
        /// </summary>
        [DataMember]
        public int VesselCount { get; set; }
        /// <summary>
        /// BidRequestType is a non-nullable enum, so it takes the enum's zero value when not
        /// supplied, as in BudgetHeaderDetail.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Accounts.BudgetBidRequestType BidRequestType { get; set; }
    }
}

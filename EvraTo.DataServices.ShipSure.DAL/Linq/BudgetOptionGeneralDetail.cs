/*
 * Carries the general details of one budget option. It has ids and names for the option, budget
 * type, chart of accounts, wages, wages group, bargaining agreement type and trading area, plus
 * hour and overlap figures, engine makers, models and ratings, budget year, month and dates, and
 * the vessel, company and currency.
 */
using System;

namespace EvraTo.DataServices.ShipSure.DAL.Linq
{
    public class BudgetOptionGeneralDetail
    {
        public string BudgetOptionId { get; set; }
        public string BudgetOptionName { get; set; }
        public int? ProjectionYear { get; set; }
        public string BudgetTypeId { get; set; }
        public string BudgetType { get; set; }
        public string ChartOfAccountId { get; set; }
        public string ChartOfAccount { get; set; }
        /// <summary>
        /// Both flags are non-nullable bools, while IsFixedOrNonFixedInvoice below is a bool? and
        /// can be null.
        /// </summary>
        public bool IsCollectiveBargainingAggrement { get; set; }
        public bool IsInternationalTransportFederationOption { get; set; }
        public string WagesId { get; set; }
        public string BudgetOptionNotes { get; set; }
        public decimal? GuaranteedRatingHours { get; set; }
        public decimal? AdditionalCateringHours { get; set; }
        public decimal? AdditionalRatingHours { get; set; }
        public decimal? OverlapOfficer { get; set; }
        public decimal? OverlapRating { get; set; }
        public string WagesGroupId { get; set; }
        public string WagesGroup { get; set; }
        public bool? IsFixedOrNonFixedInvoice { get; set; }
        public string CollectiveBargainingAggrementTypeId { get; set; }
        public string CollectiveBargainingAggrementTypeDescription { get; set; }
        public string WagesDescription { get; set; }
        public bool IsCopyAssumptionData { get; set; }
        public string MainEngineMaker { get; set; }
        public string MainEngineModel { get; set; }
        /// <summary>
        /// The rating is held twice, as a nullable decimal and as the text
        /// StrMainEngineMaximumContinuousRating, and nothing here keeps them equal; the auxiliary
        /// engine pair below is the same.
        /// </summary>
        public decimal? MainEngineMaximumContinuousRating { get; set; }
        public string StrMainEngineMaximumContinuousRating { get; set; }
        public string AuxillaryEngineMaker { get; set; }
        public string AuxillaryEngineModel { get; set; }
        public decimal? AuxillaryEngineMaximumContinuousRating { get; set; }
        public string StrAuxillaryEngineMaximumContinuousRating { get; set; }
        public string BidRequestId { get; set; }
        /// <summary>
        /// Non-nullable ints, so when unset these two read 0 rather than null.
        /// </summary>
        public int BudgetYear { get; set; }
        public int BudgetSpecification { get; set; }
        public string TradingAreaId { get; set; }
        /// <summary>
        /// A nullable decimal, not an int, so fractional values can be stored.
        /// </summary>
        public decimal? BudgetMonth { get; set; }
        public string VesselId { get; set; }
        public string CoyId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal? BudgetTotalAmount { get; set; }
        public string VesselName { get; set; }
        public string CurId { get; set; }
    }
}

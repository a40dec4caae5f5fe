/*
 * Gathers the header data of one budget: identity, status with display colours, client, management
 * and budget type, currency, trading area, chart headers, year and projection year, and linked bid
 * request and vessel details. Bid request status appears both as a string id and as a nullable
 * enum, and the bid request type as a non-nullable enum. Vessel client, office, management type
 * and currency sit beside the budget's own client, management type and currency, so a header can
 * carry both sets at once.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetHeaderDetail
    {
        [DataMember]
        public string BidRequestNumber { get; set; }
        [DataMember]
        public string VesselSubType { get; set; }
        [DataMember]
        public string BudgetId { get; set; }
        [DataMember]
        public string BudgetStatusId { get; set; }
        [DataMember]
        public string BudgetStatus { get; set; }
        [DataMember]
        public string BudgetName { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string ManagementType { get; set; }
        [DataMember]
        public string BudgetType { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string TradingArea { get; set; }
        [DataMember]
        public string BidRequestStatusId { get; set; }
        /// <summary>
        /// BidRequestStatus is nullable, so it can be absent while BidRequestStatusId is set;
        /// nothing here keeps the two in step.
        /// </summary>
        [DataMember]
        public BidRequestStatus? BidRequestStatus { get; set; }
        [DataMember]
        public string ManagementTypeId { get; set; }
        /// <summary>
        /// ChartHeaderId and BudgetChartHeaderId are separate values and are not tied together
        /// here.
        /// </summary>
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string ChartHeaderDescription { get; set; }
        [DataMember]
        public string BudgetChartHeaderId { get; set; }
        [DataMember]
        public int BudgetYear { get; set; }
        /// <summary>
        /// BudgetProjectionYear is nullable while BudgetYear is not, so BudgetYear reads as 0 when
        /// unset but the projection year can be null.
        /// </summary>
        [DataMember]
        public int? BudgetProjectionYear { get; set; }
        [DataMember]
        public string BudgetStatusBackColor { get; set; }
        [DataMember]
        public string BudgetStatusForeColor { get; set; }
        [DataMember]
        public int? BudgetSpecification { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselImoNumber { get; set; }
        [DataMember]
        public string VesselClientName { get; set; }
        [DataMember]
        public string VesselOfficeName { get; set; }
        [DataMember]
        public string VesselManagementTypeId { get; set; }
        [DataMember]
        public string VesselManagementTypeDesc { get; set; }
        [DataMember]
        public string VesselCurrency { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WatId { get; set; }
        /// <summary>
        /// BidRequestType is a non-nullable enum, so it takes the enum's zero value when not
        /// supplied.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Accounts.BudgetBidRequestType BidRequestType { get; set; }
    }
}

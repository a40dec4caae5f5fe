/*
 * Holds the extra details of one bid request: fees, vessel particulars, engines, budget period and
 * client. Most typed values have a Str twin holding text and an IsValid flag beside them. The
 * class holds no logic, so it never parses a Str field, formats a typed one or sets a flag;
 * whoever fills an instance keeps the three in step.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BidRequestAdditionalDetail
    {
        [DataMember]
        public string BidRequestId { get; set; }
        [DataMember]
        public string BidRequestNumber { get; set; }
        [DataMember]
        public string RequestType { get; set; }
        /// <summary>
        /// One triple with StrManagementFees and IsValidManagementFees; setting ManagementFees to
        /// 12.5 changes neither of the others.
        /// </summary>
        [DataMember]
        public decimal? ManagementFees { get; set; }
        [DataMember]
        public string StrManagementFees { get; set; }
        [DataMember]
        public string NameOfVessels { get; set; }
        /// <summary>
        /// A StrVesselBuiltYear of "abc" does not clear VesselBuiltYear or IsValidVesselBuiltYear
        /// here.
        /// </summary>
        [DataMember]
        public int? VesselBuiltYear { get; set; }
        [DataMember]
        public string StrVesselBuiltYear { get; set; }
        [DataMember]
        public string VesselBuiltLocation { get; set; }
        [DataMember]
        public string MainEngineMaker { get; set; }
        [DataMember]
        public string MainEngineModel { get; set; }
        [DataMember]
        public decimal? MainEngineMaximumContinuousRating { get; set; }
        [DataMember]
        public string StrMainEngineMaximumContinuousRating { get; set; }
        [DataMember]
        public string AuxillaryEngineMaker { get; set; }
        [DataMember]
        public string AuxillaryEngineModel { get; set; }
        [DataMember]
        public decimal? AuxillaryEngineMaximumContinuousRating { get; set; }
        [DataMember]
        public string StrAuxillaryEngineMaximumContinuousRating { get; set; }
        [DataMember]
        public string VesselIMONumber { get; set; }
        [DataMember]
        public decimal? VesselDeadWeight { get; set; }
        [DataMember]
        public string StrVesselDeadWeight { get; set; }
        /// <summary>
        /// Flag, PreferredOfficeLocation, ManagementType, VesselType and VesselSubType are already
        /// strings, so they have IsValid flags but no Str twin.
        /// </summary>
        [DataMember]
        public string Flag { get; set; }
        [DataMember]
        public int? BudgetPeriod { get; set; }
        [DataMember]
        public string StrBudgetPeriod { get; set; }
        [DataMember]
        public string TradingArea { get; set; }
        [DataMember]
        public string PreferredOfficeLocation { get; set; }
        [DataMember]
        public string GroupServiceExcluded { get; set; }
        /// <summary>
        /// Nullable, so 0 and null stay distinct; StrHullValue keeps the text form.
        /// </summary>
        [DataMember]
        public decimal? HullValue { get; set; }
        [DataMember]
        public string StrHullValue { get; set; }
        [DataMember]
        public string AdditionalRemarks { get; set; }
        [DataMember]
        public int? CrewComplement { get; set; }
        [DataMember]
        public string StrCrewComplement { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from false; StrCBA keeps its text form.
        /// </summary>
        [DataMember]
        public bool? CBA { get; set; }
        [DataMember]
        public string StrCBA { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string ManagementType { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        /// <summary>
        /// An int? while NameOfVessels is one string, so nothing here ties the count to the names
        /// given.
        /// </summary>
        [DataMember]
        public int? NumberOfVessels { get; set; }
        [DataMember]
        public string StrNumberOfVessels { get; set; }
        [DataMember]
        public bool? IsExistingClient { get; set; }
        [DataMember]
        public string StrIsExistingClient { get; set; }
        /// <summary>
        /// BudgetFromDate and BudgetToDate are not checked against each other, so a from date after
        /// the to date passes through unchanged.
        /// </summary>
        [DataMember]
        public DateTime? BudgetFromDate { get; set; }
        [DataMember]
        public string StrBudgetFromDate { get; set; }
        [DataMember]
        public DateTime? BudgetToDate { get; set; }
        [DataMember]
        public string StrBudgetToDate { get; set; }
        [DataMember]
        public string OwnerName { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string StrCreatedDate { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public string StrRequestedDate { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselSubType { get; set; }
        /// <summary>
        /// A separate id string from BidRequestId and BidRequestNumber.
        /// </summary>
        [DataMember]
        public string SFBidRequestId { get; set; }
        /// <summary>
        /// Pairs with IsValidBudgetYear, and BidBudgetMonths with IsValidBudgetMonth; the flag
        /// names drop the Bid prefix.
        /// </summary>
        [DataMember]
        public int? BidBudgetYear { get; set; }
        [DataMember]
        public string StrBidBudgetYear { get; set; }
        /// <summary>
        /// A decimal, so a span such as 6.5 months is representable; it has no Str twin.
        /// </summary>
        [DataMember]
        public decimal? BidBudgetMonths { get; set; }
        [DataMember]
        public string VesselSubTypeId { get; set; }
        [DataMember]
        public string WatDescription { get; set; }
        /// <summary>
        /// Carries no text twin or validity flag.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string BidRequestType { get; set; }
        /// <summary>
        /// Each IsValid flag is a non-nullable bool, so a flag missing from a payload deserializes
        /// as false.
        /// </summary>
        [DataMember]
        public bool IsValidManagementFees { get; set; }
        [DataMember]
        public bool IsValidVesselBuiltYear { get; set; }
        [DataMember]
        public bool IsValidMainEngineMaximumContinuousRating { get; set; }
        [DataMember]
        public bool IsValidAuxillaryEngineMaximumContinuousRating { get; set; }
        [DataMember]
        public bool IsValidVesselDeadWeight { get; set; }
        [DataMember]
        public bool IsValidFlag { get; set; }
        [DataMember]
        public bool IsValidBudgetPeriod { get; set; }
        [DataMember]
        public bool IsValidPreferredOfficeLocation { get; set; }
        [DataMember]
        public bool IsValidHullValue { get; set; }
        [DataMember]
        public bool IsValidCrewComplement { get; set; }
        [DataMember]
        public bool IsValidCBA { get; set; }
        [DataMember]
        public bool IsValidManagementType { get; set; }
        [DataMember]
        public bool IsValidNumberOfVessels { get; set; }
        [DataMember]
        public bool IsValidIsExistingClient { get; set; }
        [DataMember]
        public bool IsValidBudgetFromDate { get; set; }
        [DataMember]
        public bool IsValidBudgetToDate { get; set; }
        [DataMember]
        public bool IsValidCreatedDate { get; set; }
        [DataMember]
        public bool IsValidRequestedDate { get; set; }
        [DataMember]
        public bool IsValidVesselType { get; set; }
        [DataMember]
        public bool IsValidVesselSubType { get; set; }
        /// <summary>
        /// IsDirectEmployment and IsWon sit among the IsValid flags but have no typed value or Str
        /// twin of their own; they also default to false.
        /// </summary>
        [DataMember]
        public bool IsDirectEmployment { get; set; }
        [DataMember]
        public bool IsValidBudgetYear { get; set; }
        [DataMember]
        public bool IsValidBudgetMonth { get; set; }
        [DataMember]
        public bool IsWon { get; set; }
    }
}

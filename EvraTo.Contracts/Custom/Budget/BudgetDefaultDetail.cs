/*
 * Bundles default settings for a budget: cost basis, crew and technical vessel types, wage scale,
 * flag, wage group, CBA, trading area, overlap percentages, victualling rate, currency,
 * nationalities and benchmark type. It also carries From/To bounds on vessel age, built year, dead
 * weight and budget year, alongside single BuiltYear and DeadWeight values; no matching between
 * bounds and values is done here. Descriptions travel beside their ids so both reach the reader.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetDefaultDetail
    {
        /// <summary>
        /// CostBasis is a non-nullable enum, so it takes the enum's zero value when not supplied.
        /// </summary>
        [DataMember]
        public CostBasis Costbasis { get; set; }
        [DataMember]
        public string CrewVesTypeDescription { get; set; }
        [DataMember]
        public string CrewVesTypeID { get; set; }
        [DataMember]
        public string CrewSubVesTypeDescription { get; set; }
        [DataMember]
        public string CrewVesSubTypeID { get; set; }
        [DataMember]
        public string WagesScaleTypeDescription { get; set; }
        [DataMember]
        public string WagesScaleTypeId { get; set; }
        [DataMember]
        public string FlagId { get; set; }
        [DataMember]
        public string FlagName { get; set; }
        [DataMember]
        public string WageGroupDescription { get; set; }
        [DataMember]
        public string WageGroupId { get; set; }
        [DataMember]
        public string CbaDescription { get; set; }
        [DataMember]
        public string CbaTypeId { get; set; }
        [DataMember]
        public string TradingAreaDescription { get; set; }
        [DataMember]
        public string TradingAreaId { get; set; }
        /// <summary>
        /// The overlap percentages and VictualingRate are non-nullable decimals, so an unset value
        /// reads as 0 rather than as missing.
        /// </summary>
        [DataMember]
        public decimal OverlapOfficerPercentage { get; set; }
        [DataMember]
        public decimal OverlapRatingPercentage { get; set; }
        [DataMember]
        public decimal VictualingRate { get; set; }
        [DataMember]
        public int BudgetYear { get; set; }
        [DataMember]
        public string TechnicalVesTypeDescription { get; set; }
        /// <summary>
        /// TechnicalVesTypeIds and TechnicalVesSubTypeIds have plural names but are each a single
        /// string.
        /// </summary>
        [DataMember]
        public string TechnicalVesTypeIds { get; set; }
        [DataMember]
        public string TechnicalVesSubTypeDescription { get; set; }
        [DataMember]
        public string TechnicalVesSubTypeIds { get; set; }
        /// <summary>
        /// Each From/To pair is two plain values; nothing here checks that From is not greater than
        /// To.
        /// </summary>
        [DataMember]
        public decimal FromVesselAge { get; set; }
        [DataMember]
        public decimal ToVesselAge { get; set; }
        [DataMember]
        public int FromBuiltYear { get; set; }
        [DataMember]
        public int ToBuiltYear { get; set; }
        [DataMember]
        public decimal FromDeadWeight { get; set; }
        [DataMember]
        public decimal ToDeadWeight { get; set; }
        [DataMember]
        public int FromBudgetYear { get; set; }
        [DataMember]
        public int ToBudgetYear { get; set; }
        [DataMember]
        public int BuiltYear { get; set; }
        /// <summary>
        /// DeadWeight is a float while FromDeadWeight and ToDeadWeight are decimal, so comparing
        /// them needs a conversion.
        /// </summary>
        [DataMember]
        public float DeadWeight { get; set; }
        /// <summary>
        /// BudgetMonth is the only nullable numeric member here, so only it can tell an unset value
        /// from 0.
        /// </summary>
        [DataMember]
        public decimal? BudgetMonth { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string OfficerNationalityId { get; set; }
        [DataMember]
        public string RatingNationalityId { get; set; }
        [DataMember]
        public string BenchMarkTypeId { get; set; }
        /// <summary>
        /// ViewIds has a plural name but is one string.
        /// </summary>
        [DataMember]
        public string ViewIds { get; set; }
    }
}

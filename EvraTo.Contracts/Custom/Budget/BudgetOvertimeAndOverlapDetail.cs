/*
 * Holds the overtime-hour and overlap-percentage inputs of a budget; each member is nullable, so
 * an omitted value stays null and callers can tell unset from zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetOvertimeAndOverlapDetail
    {
        [DataMember]
        public decimal? AdditionalCateringHours { get; set; }
        [DataMember]
        public decimal? AdditionalRatingHours { get; set; }
        [DataMember]
        public decimal? OverlapPercentageOfficers { get; set; }
        [DataMember]
        public decimal? OverlapPercentageRatings { get; set; }
    }
}

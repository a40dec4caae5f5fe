/*
 * Three approval scopes, from None through OnlyNewAndPromotion to All, whose implicit integers 0
 * to 2 equal their keys; None is the default value.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum VesselConfigurationRuleApprovalType
    {
        [EnumValueData(Name = "None", KeyValue = "0")]
        None,
        [EnumValueData(Name = "Only New And Promotion", KeyValue = "1")]
        OnlyNewAndPromotion,
        [EnumValueData(Name = "All", KeyValue = "2")]
        All
    }
}

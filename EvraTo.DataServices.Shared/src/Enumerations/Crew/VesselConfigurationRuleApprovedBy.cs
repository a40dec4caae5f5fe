/*
 * Two approvers whose implicit integers 0 and 1 match their keys; a default value is
 * Superintendent.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum VesselConfigurationRuleApprovedBy
    {
        [EnumValueData(Name = "Superintendent", KeyValue = "0")]
        Superintendent,
        [EnumValueData(Name = "Client", KeyValue = "1")]
        Client
    }
}

/*
 * Management office types in which TechMgmt and FullManagement take 0 and 1 by position and have
 * KeyValues unrelated to those numbers. The last two members have fixed numbers and no attribute.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum VesselManagementOfficeType
    {
        [EnumValueData(Name = "Tech Mgmt", KeyValue = "GLAS00000003")] TechMgmt,
        [EnumValueData(Name = "Full Management", KeyValue = "GLAS00000007")] FullManagement,
        DirectManagement = 2,
        Marcview = 3,
    }
}

/*
 * Holds four statuses numbered 0 to 3. Only Draft and Submitted carry a caption and key value
 * through EnumValueData.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum InspectionMaintainerStatus
    {
        [EnumValueData(Name = "Draft", KeyValue = "GLAS00000001")]
        Draft = 0,
        [EnumValueData(Name = "Submitted", KeyValue = "GLAS00000002")]
        Submitted = 1,
        Active = 2,
        Template = 3,
    }
}

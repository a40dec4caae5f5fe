using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Defines urgency buckets, each with a caption and a key value. The key values here are short
    /// labels, such as "OD" for Overdue, rather than coded identifiers.
    /// </summary>
    public enum InspectionUrgencyType
    {
        [EnumValueData(Name = "Outstanding", KeyValue = "Outs")]
        Outstanding = 0,
        [EnumValueData(Name = "Overdue", KeyValue = "OD")]
        Overdue = 1,
        [EnumValueData(Name = "Due In 15 Days", KeyValue = "In 15d")]
        DueIn15Days = 2,
        [EnumValueData(Name = "Due In 30 Days", KeyValue = "In 30d")]
        DueIn30Days = 3,
    }
}

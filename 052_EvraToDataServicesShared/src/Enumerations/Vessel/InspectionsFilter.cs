using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// AllInspections = 0 is the default value, so an unset filter selects all inspections.
    /// </summary>
    public enum InspectionsFilter
    {
        [EnumValueData(Name = "All", KeyValue = "AllInspections")]
        AllInspections = 0,
        [EnumValueData(Name = "Inspection With Finding Outstanding", KeyValue = "Outstanding")]
        Outstanding = 1,
        [EnumValueData(Name = "Inspection With Finding Overdue", KeyValue = "Overdue")]
        Overdue = 2,
        /// <summary>
        /// The display name reads Pending Closure while the member and key are Complete.
        /// </summary>
        [EnumValueData(Name = "Pending Closure", KeyValue = "Complete")]
        Complete = 3,
        [EnumValueData(Name = "Closed", KeyValue = "Closed")]
        Closed = 4,
        [EnumValueData(Name = "Deleted", KeyValue = "Deleted")]
        Deleted = 5,
    }
}

/*
 * Names two planning status configuration keys with display names and key strings.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Planning status configuration key.
    /// </summary>
    public enum PlanningStatusConfigurationKey
    {
        [EnumValueData(Name = "Planning Cencelled with TBA", KeyValue = "PlanningCancelledwithTBA")]
        PlanningCancelledwithTBA = 0,
        /// <summary>
        /// Takes value 1 after the 0 above; its key matches its member name.
        /// </summary>
        [EnumValueData(Name = "Planning Cencelled", KeyValue = "PlanningCancelled")]
        PlanningCancelled
    }
}

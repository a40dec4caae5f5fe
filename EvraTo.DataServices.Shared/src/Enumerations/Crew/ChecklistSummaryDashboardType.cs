/*
 * Dashboard kinds fixed at 1 to 4, where the two attributed members have KeyValues equal to their
 * integers and 0 matches no member.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum ChecklistSummaryDashboardType
    {
        [EnumValueData(Name = "Mobilisation Dashboard", KeyValue = "1")] MobilisationDashboard = 1,
        [EnumValueData(Name = "Planning Dashboard", KeyValue = "2")] PlanningDashboard = 2,
        Mobilisation = 3,
        Crew = 4,
    }
}

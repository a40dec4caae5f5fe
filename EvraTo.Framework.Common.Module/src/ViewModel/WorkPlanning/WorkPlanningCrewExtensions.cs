using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    /// <summary>
    /// Turns crew picked in the crew search into rows of a work plan's crew list.
    /// </summary>
    public static class WorkPlanningCrewExtensions
    {
        /// <summary>
        /// A new crew list row for the chosen crew member, with the identity, name, rank and
        /// department of the search result.
        /// </summary>
        public static WorkPlanningCrewListResponseViewModel TransformToWorkPlanningCrewViewModel(this OnboardCrewSearchResponse crew)
        {
            var entity = new WorkPlanningCrewListResponse()
            {
                CrewId = crew.CrewId,
                CrewTempId = crew.CrewTempId,
                FirstName = crew.FirstName ?? crew.Firstname,
                LastName = crew.LastName ?? crew.Lastname,
                RankId = crew.RankId,
                RankShortCode = crew.RankShortCode,
                Rank = crew.Rank,
                DeptId = crew.DepId,
                DepartmentShortCode = crew.DepartmentShortCode,
                Department = crew.DepartmentDescription
            };
            return new WorkPlanningCrewListResponseViewModel(entity, null);
        }
    }
}

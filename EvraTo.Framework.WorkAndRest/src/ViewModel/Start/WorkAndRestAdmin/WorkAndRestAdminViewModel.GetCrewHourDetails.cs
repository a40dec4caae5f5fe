/*
 * Builds the monthly crew work-hour query from the admin screen's current selections and starts a
 * reload of the timesheet. A new request is built for the selected vessel and month, with optional
 * department and team filters. A row of 31 day markers is then rebuilt to flag which column, if
 * any, is today. The busy state is set before the timesheet refresh is triggered.
 */
using System;

using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
	public partial class WorkAndRestAdminViewModel : BaseNavigationViewModel
    {        
        /// <summary>
        /// Reads SelectedVessel, SelectedDepartment, SelectedMonth, SelectedTeam, ShowSelected and
        /// _totalDayInMonth. It writes CrewTimeSheet.RequestParameter and CurrentDateMarker.
        /// </summary>
        void GetCrewHourDetails()
        {
            // With no vessel selected the method does nothing at all: the previous request and
            // marker stay in place and no refresh happens.
            if (SelectedVessel != null)
            {
                // A fresh request object is built on every call, so team values set by an earlier
                // call (CthId, IsParentNodeSelected and the rest) drop back to their defaults
                // unless the team block below sets them again. The range runs from day 1 to day
                // _totalDayInMonth of the selected month. That value must lie between 1 and the
                // month's real length, or the DateTime constructor throws; for example, 31 in
                // April throws. Choosing "All" or no department sends a null DepId instead of an
                // identifier.
                CrewTimeSheet.RequestParameter = new CrewWorkHistoryResquest
                {
                    DepId = SelectedDepartment != null && SelectedDepartment.Description != "All" ? SelectedDepartment.Identifier : null,
                    VesId = SelectedVessel.Identifier,
                    FromDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 1),
                    ToDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, this._totalDayInMonth),
                    IsCrewTeamStructureApplicable = this.IsCrewTeamsStructureAccessible
                };
                // Team filters are applied only when a team is chosen and the team structure is
                // accessible; otherwise the request keeps its default team values.
                if (this.SelectedTeam != null && this.IsCrewTeamsStructureAccessible)
                {
                    this.CrewTimeSheet.IsCrewTeamsStructureAccessible = this.IsCrewTeamsStructureAccessible;
                    this.CrewTimeSheet.RequestParameter.CthId = this.SelectedTeam.CthId;
                    this.CrewTimeSheet.RequestParameter.IsShowSelectedTeam = this.ShowSelected;
                    // The root node counts as the parent when it has no ParentCthId and its
                    // TeamName equals the vessel's DisplayText. For example, a team with no
                    // parent, named the same as the vessel, sets IsParentNodeSelected to true.
                    if (this.SelectedTeam.ParentCthId == null && this.SelectedTeam.TeamName == SelectedVessel.DisplayText)
                    {
                        this.CrewTimeSheet.RequestParameter.IsParentNodeSelected = true;
                    }
                    else
                    {
                        this.CrewTimeSheet.RequestParameter.IsParentNodeSelected = false;
                    }
                    // The literal CthId "Unassigned" marks the entry for crew that belong to no
                    // team.
                    this.CrewTimeSheet.RequestParameter.IsShowUnassignedCrew = this.SelectedTeam.CthId == "Unassigned";
                }
                // Each day's flag compares a midnight DateTime with DateTime.Now.Date, so it is
                // true only when the selected month is the current month and the day number
                // matches today. At most one of the 31 flags can be true. For days 1 to 28 the
                // date can always be built. For days 29 to 31, the && operator builds the date
                // only when IsDay29, IsDay30 or IsDay31 is true. A month without that day avoids
                // an ArgumentOutOfRangeException only if its flag is false; February 30 is one
                // such case.
                CurrentDateMarker = new CrewWorkHistoryResponseViewModel(NavigationContext)
                {
                    Day1 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 1) == DateTime.Now.Date },
                    Day2 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 2) == DateTime.Now.Date },
                    Day3 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 3) == DateTime.Now.Date },
                    Day4 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 4) == DateTime.Now.Date },
                    Day5 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 5) == DateTime.Now.Date },
                    Day6 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 6) == DateTime.Now.Date },
                    Day7 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 7) == DateTime.Now.Date },
                    Day8 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 8) == DateTime.Now.Date },
                    Day9 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 9) == DateTime.Now.Date },
                    Day10 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 10) == DateTime.Now.Date },
                    Day11 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 11) == DateTime.Now.Date },
                    Day12 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 12) == DateTime.Now.Date },
                    Day13 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 13) == DateTime.Now.Date },
                    Day14 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 14) == DateTime.Now.Date },
                    Day15 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 15) == DateTime.Now.Date },
                    Day16 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 16) == DateTime.Now.Date },
                    Day17 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 17) == DateTime.Now.Date },
                    Day18 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 18) == DateTime.Now.Date },
                    Day19 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 19) == DateTime.Now.Date },
                    Day20 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 20) == DateTime.Now.Date },
                    Day21 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 21) == DateTime.Now.Date },
                    Day22 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 22) == DateTime.Now.Date },
                    Day23 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 23) == DateTime.Now.Date },
                    Day24 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 24) == DateTime.Now.Date },
                    Day25 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 25) == DateTime.Now.Date },
                    Day26 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 26) == DateTime.Now.Date },
                    Day27 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 27) == DateTime.Now.Date },
                    Day28 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 28) == DateTime.Now.Date },
                    Day29 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = IsDay29 && new DateTime(SelectedMonth.Year,SelectedMonth.Month,29) == DateTime.Now.Date},
                    Day30 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = IsDay30 && new DateTime(SelectedMonth.Year,SelectedMonth.Month,30) == DateTime.Now.Date},
                    Day31 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = IsDay31 && new DateTime(SelectedMonth.Year,SelectedMonth.Month,31) == DateTime.Now.Date}
                };
                // The busy state is raised before the refresh starts, so it is already in place
                // when loading begins.
                AddIsBusy();
                // The reload uses the RequestParameter just assigned above, so that parameter must
                // be fully set up before this call.
                CrewTimeSheet.Refresh();
            }
        }
    }
}

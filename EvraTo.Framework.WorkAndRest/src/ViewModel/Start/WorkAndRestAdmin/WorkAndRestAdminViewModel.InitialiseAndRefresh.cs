/*
 * Builds and loads the admin screen for crew work and rest hours. Initialise wires up the
 * timesheet collection, a row of day markers for the month, and the side filter with its apply
 * action. RefreshAsync then resets the month to today, loads the current user and the approval
 * message, and picks a vessel. In vessel view the vessel comes from the module's own vessel
 * details; otherwise it comes from the "VesselId" entry of a dictionary parameter. The
 * _isInitialLoad field is held false while a vessel is loaded and set true when it finishes.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Framework.WorkAndRest.View;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class WorkAndRestAdminViewModel : BaseNavigationViewModel
    {
        #region Methods

        #region Overrides

        /// <summary>
        /// Sets up the child view models and handlers; it reads SelectedMonth, so the day markers
        /// reflect whatever month is set when it runs.
        /// </summary>
        protected override void Initialise()
        {
            // The timesheet collection is given the navigation context and a callback into this
            // view model, so its updates flow back here.
            CrewTimeSheet = new HODOverviewCollectionViewModel(NavigationContext, OnIsCrewWorkHistoryResponseUpdated);
            CrewTimeSheet.OnRefreshComplete = OnCrewTimeSheetRefreshComplete;
            // Lets the timesheet ask this view model to reload crew hour details through
            // GetCrewHourDetails.
            CrewTimeSheet.RefreshCrewHoursDetails = GetCrewHourDetails;
            // Holds one marker per day of the month, and each marker is flagged when its date
            // equals today. For days 29 to 31 the IsDay flag is checked before the date is built,
            // because the conditional operator short-circuits and new DateTime would throw
            // ArgumentOutOfRangeException for a day the month lacks, such as 29 February 2023.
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
                Day29 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = IsDay29 ? new DateTime(SelectedMonth.Year, SelectedMonth.Month, 29) == DateTime.Now.Date : false },
                Day30 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = IsDay30 ? new DateTime(SelectedMonth.Year, SelectedMonth.Month, 30) == DateTime.Now.Date : false },
                Day31 = new CrewMonthlyDetailViewModel(NavigationContext, false) { IsCurrentDate = IsDay31 ? new DateTime(SelectedMonth.Year, SelectedMonth.Month, 31) == DateTime.Now.Date : false },
            };

            // The filter starts with an empty parameters object and its vessel list open;
            // RefreshAsync closes that list once a vessel has been loaded from a parameter.
            SideListFilter = new SideFilterViewModel(new RestAndWorkStartParameters(), true, NavigationContext) { IsVesselsOpen = true };

            // Starts empty so the list is never null before departments are loaded.
            Departments = new List<Lookup>();

            // Applying the side filter calls GetVesselComponent; += adds a handler, so each call
            // to Initialise adds one more.
            SideListFilter.ApplyFilterAction += GetVesselComponent;
        }

        /// <summary>
        /// Resets the screen for a refresh, then loads data for one vessel. In vessel view the
        /// vessel is the module's current vessel; otherwise it is named by the parameter. If
        /// neither yields a vessel, only the user, message and command state are refreshed.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            IsCrewTeamsStructureAccessible = false;
            // Date only, so the month starts at midnight today; the FromDate fallbacks below use
            // DateTime.Now with its time of day.
            SelectedMonth = DateTime.Now.Date;

            // The current user is loaded before any vessel data.
            await GetCurrentUserAsync();

            // The backing field is set directly, so the change is raised by hand on the next line.
            _llyordRegisterApprovalMessage = VMService.ModuleService.GlobalSettings.WorkAndRestLRApprovalMessage;
            RaisePropertyChanged(() => LlyordRegisterApprovalMessage);

            if (IsVesselView)
            {
                // In this branch IsVesselView is true, so the id is VesselDetails.VesselId, or
                // null when VesselDetails is null.
                var vesselId = IsVesselView ? VMService.ModuleService.VesselDetails != null ? VMService.ModuleService.VesselDetails.VesselId : null :
                    !IsVesselOfficeUserView ? VMService.ModuleService.VesselUserDetail != null ? VMService.ModuleService.VesselUserDetail.SiteId : null : null;

                // A null, empty or blank id skips the load and leaves _isInitialLoad unchanged.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // Held false while this load runs; it becomes true only if every awaited call
                    // below completes without throwing.
                    _isInitialLoad = false;
                    SelectedVessel = new UserMenuItem() { Identifier = vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    var refreshParameter = parameter as Dictionary<string, object>;
                    if (refreshParameter != null)
                    {
                        // An optional FromDate sets the month; the cast throws
                        // InvalidCastException if the entry does not hold a DateTime.
                        SelectedMonth = refreshParameter.ContainsKey("FromDate") ? (DateTime)refreshParameter["FromDate"] : DateTime.Now;
                    }
                    // Loads the vessel's data with the vessel and month set above.
                    await VesselComponent();

                    _isInitialLoad = true;
                }
            }
            else
            {
                // Without a dictionary parameter nothing is loaded in this view.
                var refreshParameter = parameter as Dictionary<string, object>;
                if (refreshParameter != null)
                {
                    _isInitialLoad = false;
                    // The default team id is cleared before loading and again at the end of the
                    // method.
                    _selectedDefaultTeamId = null;
                    // The indexer throws KeyNotFoundException when "VesselId" is missing, and "as
                    // string" gives a null identifier when the value is not a string.
                    SelectedVessel = new UserMenuItem()
                    {
                        Identifier = refreshParameter["VesselId"] as string,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };
                    if (SelectedVessel != null)
                    {
                        // Drops the cached appraisee list so it is not reused for another vessel.
                        _crewAppraiseeList = null;
                        // Any running token is released before a new one is made, and the new
                        // token goes to the three parallel loads below.
                        ReleaseCurrentCancelationToken();
                        var cancelToken = CreateCurrentCancelationToken();

                        // The header detail finishes before position, departments and
                        // configuration start.
                        await GetVesselHeaderDetail(SelectedVessel);

                        // The three loads run at the same time, and the method waits for all of
                        // them; if one throws, the exception comes out here.
                        await Task.WhenAll(GetVesselPosition(cancelToken), GetDepartments(cancelToken), GetConfigurationDetails(cancelToken));

                        // The month is set only after the parallel loads complete and before the
                        // regime is fetched for the vessel.
                        SelectedMonth = refreshParameter.ContainsKey("FromDate") ? (DateTime)refreshParameter["FromDate"] : DateTime.Now;
                        await GetCurrentRegime(new RegimeDetail { VesselId = SelectedVessel.Identifier }, false);

                        // Closes the vessel list in the side filter once a vessel has been loaded
                        // from the parameter.
                        SideListFilter.IsVesselsOpen = false;
                        _isInitialLoad = true;
                    }
                }
            }
            // Cleared on every path, so no default team id is left set after a refresh.
            _selectedDefaultTeamId = null;
            // Runs last so command states reflect the vessel and month just loaded.
            RaiseCommandChanges();
        }

        #endregion

        #endregion

    }
}

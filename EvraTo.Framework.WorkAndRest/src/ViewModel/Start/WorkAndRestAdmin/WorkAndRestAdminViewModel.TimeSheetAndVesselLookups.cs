/*
 * Prepares a vessel's monthly crew work-and-rest time sheet for display and loads the vessel-level
 * lookups around it. After the crew time sheet is refreshed, OnCrewTimeSheetRefreshComplete works
 * out each row's display name, watch flag, monthly totals and rest hours, then places each daily
 * record into a Day1 to Day31 cell through TransformData. Choosing a vessel from the side filter
 * starts VesselComponent. It loads the vessel header first, then position, departments and
 * configuration in parallel, then the current regime, and finally requests the crew hours again.
 * Most service calls are wrapped in AddIsBusy and RemoveIsBusy, and the remaining methods back
 * commands that open regime, watch-hour, comment, responsibility and report screens.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class WorkAndRestAdminViewModel : BaseNavigationViewModel
    {
        #region Commands Block

        /// <summary>
        /// Post-processing for a refreshed CrewTimeSheet; the RemoveIsBusy in finally runs whether
        /// processing completes or throws, and the select-all flag and command states are updated
        /// afterwards in either case.
        /// </summary>
        private void OnCrewTimeSheetRefreshComplete()
        {
            try
            {

                // The filter is shown only when the team structure is accessible, a team is
                // selected, its name differs from the selected vessel's display text, and it has
                // child details; the else-if is reached only when all of these hold, so it always
                // sets ShowFilter to true.
                if (!(IsCrewTeamsStructureAccessible && SelectedTeam != null && SelectedTeam.TeamName != _selectedVessel.DisplayText && SelectedTeam.ChildDetail != null
                    && SelectedTeam.ChildDetail.Any()))
                {
                    ShowFilter = false;
                }
                else if (IsCrewTeamsStructureAccessible && SelectedTeam != null)
                {
                    ShowFilter = true;
                }
                if (CrewTimeSheet != null && CrewTimeSheet.Any())
                {
                    foreach (CrewWorkHistoryResponseViewModel item in CrewTimeSheet)
                    {
                        // Display name is the surname, a comma and a space, then the first name.
                        item.CrewName = item.Surname + ", " + item.FirstName;
                        // A row counts as a watch row when at least one of its daily records is
                        // flagged IsWatch.
                        item.IsWatch = item.CrewMonthlyDetail.Any(x => x.IsWatch == true);

                        // total normal and drill sum calculation


                        if (CrewTimeSheet.Where(x => x.WrkId == item.WrkId).FirstOrDefault() != null && CrewTimeSheet.Where(x => x.WrkId == item.WrkId).FirstOrDefault().CrewMonthlyDetail != null && CrewTimeSheet.Where(x => x.WrkId == item.WrkId).FirstOrDefault().CrewMonthlyDetail.Any())
                        {
                            // The details come from the first row with the same WrkId, which is
                            // this row unless an earlier row shares the id; they are copied into a
                            // new list before summing.
                            List<CrewMonthlyDetail> _CrewMonthlyDetailList = new List<CrewMonthlyDetail>();
                            _CrewMonthlyDetailList.AddRange(CrewTimeSheet.Where(x => x.WrkId == item.WrkId).FirstOrDefault().CrewMonthlyDetail);

                            item.TotalNormalHours = Convert.ToDouble(_CrewMonthlyDetailList.Sum(x => x.NormalHoursCount));
                            item.TotalOverTimeHours = Convert.ToDouble(_CrewMonthlyDetailList.Sum(x => x.OvertimeHoursCount));
                            item.TotalDrillHours = Convert.ToDouble(_CrewMonthlyDetailList.Sum(x => x.DrillHoursCount));
                            // Normal plus drill hours is kept as its own total; overtime is left
                            // out of it.
                            item.TotalNormalAndDrillHours = item.TotalNormalHours + item.TotalDrillHours;

                            // Total worked hours is normal plus overtime plus drill; for example
                            // 160 normal, 20 overtime and 10 drill give 190.
                            item.TotalHours = Convert.ToDouble(item.TotalNormalHours + item.TotalOverTimeHours + item.TotalDrillHours);
                            // Rest hours are the hours in the selected month minus the hours
                            // worked; a 30-day month has 720 hours, so 190 worked leaves 530 rest.
                            item.TotalRestHours = Convert.ToDouble(DateTime.DaysInMonth(SelectedMonth.Year, SelectedMonth.Month) * 24 - item.TotalHours);
                        }
                        else
                        {
                            // With no daily details, rest is computed from whatever TotalHours the
                            // row already carries.
                            item.TotalRestHours = Convert.ToDouble(DateTime.DaysInMonth(SelectedMonth.Year, SelectedMonth.Month) * 24 - item.TotalHours);
                        }


                        foreach (CrewMonthlyDetail record in item.CrewMonthlyDetail)
                        {
                            // The day of the month of each record's TransactionDate selects the
                            // cell; when two records share a day, the later one replaces the
                            // earlier, because TransformData does not use the cell's existing
                            // value.
                            int _day = Convert.ToDateTime(record.TransactionDate).Day;
                            switch (_day)
                            {

                                case 1: item.Day1 = TransformData(item.Day1, record); break;
                                case 2: item.Day2 = TransformData(item.Day2, record); break;
                                case 3: item.Day3 = TransformData(item.Day3, record); break;
                                case 4: item.Day4 = TransformData(item.Day4, record); break;
                                case 5: item.Day5 = TransformData(item.Day5, record); break;
                                case 6: item.Day6 = TransformData(item.Day6, record); break;
                                case 7: item.Day7 = TransformData(item.Day7, record); break;
                                case 8: item.Day8 = TransformData(item.Day8, record); break;
                                case 9: item.Day9 = TransformData(item.Day9, record); break;
                                case 10: item.Day10 = TransformData(item.Day10, record); break;
                                case 11: item.Day11 = TransformData(item.Day11, record); break;
                                case 12: item.Day12 = TransformData(item.Day12, record); break;
                                case 13: item.Day13 = TransformData(item.Day13, record); break;
                                case 14: item.Day14 = TransformData(item.Day14, record); break;
                                case 15: item.Day15 = TransformData(item.Day15, record); break;
                                case 16: item.Day16 = TransformData(item.Day16, record); break;
                                case 17: item.Day17 = TransformData(item.Day17, record); break;
                                case 18: item.Day18 = TransformData(item.Day18, record); break;
                                case 19: item.Day19 = TransformData(item.Day19, record); break;
                                case 20: item.Day20 = TransformData(item.Day20, record); break;
                                case 21: item.Day21 = TransformData(item.Day21, record); break;
                                case 22: item.Day22 = TransformData(item.Day22, record); break;
                                case 23: item.Day23 = TransformData(item.Day23, record); break;
                                case 24: item.Day24 = TransformData(item.Day24, record); break;
                                case 25: item.Day25 = TransformData(item.Day25, record); break;
                                case 26: item.Day26 = TransformData(item.Day26, record); break;
                                case 27: item.Day27 = TransformData(item.Day27, record); break;
                                case 28: item.Day28 = TransformData(item.Day28, record); break;
                                case 29: item.Day29 = TransformData(item.Day29, record); break;
                                case 30: item.Day30 = TransformData(item.Day30, record); break;
                                case 31: item.Day31 = TransformData(item.Day31, record); break;

                            }
                        }
                    }
                    // The regime name shown for the sheet is taken from the first row only.
                    RegimeName = CrewTimeSheet.ToList().FirstOrDefault().RegimeName;
                    IsRegimeVisible = true;
                }


                else
                {
                    // An empty result clears the existing list, so stale rows from a previous
                    // vessel or month are not left on screen.
                    if (CrewTimeSheet != null)
                    {
                        CrewTimeSheet.Clear();
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Select-all is enabled only when at least one row allows checking.
            IsSelectAllEnable = CrewTimeSheet != null && CrewTimeSheet.Any(x => x.IsCheckEnable);

            // Raise all commands
            RaiseCommandChanges();
        }

        /// <summary>
        /// Builds a new cell view model from the record and discards the value passed in; only the
        /// Green, D4 and MLC statuses get a short code and colour here, and any other status keeps
        /// what the constructor set.
        /// </summary>
        private CrewMonthlyDetailViewModel TransformData(CrewMonthlyDetailViewModel crewMonthlyDetailViewModel, CrewMonthlyDetail record)
        {
            crewMonthlyDetailViewModel = new CrewMonthlyDetailViewModel(record, NavigationContext, false);

            if (crewMonthlyDetailViewModel.Status == WorkAndRestStatus.Green)
            {
                crewMonthlyDetailViewModel.WorkAndRestStatusShortCode = WorkAndRestStatus.Green.GetKeyValue();
                crewMonthlyDetailViewModel.WorkAndRestStatusColour = EvraTo.Framework.Common.Model.KPI.Green;
            }
            else if (crewMonthlyDetailViewModel.Status == WorkAndRestStatus.D4)
            {
                crewMonthlyDetailViewModel.WorkAndRestStatusShortCode = WorkAndRestStatus.D4.GetKeyValue();
                crewMonthlyDetailViewModel.WorkAndRestStatusColour = EvraTo.Framework.Common.Model.KPI.D4;
            }
            else if (crewMonthlyDetailViewModel.Status == WorkAndRestStatus.MLC)
            {
                crewMonthlyDetailViewModel.WorkAndRestStatusShortCode = WorkAndRestStatus.MLC.GetKeyValue();
                crewMonthlyDetailViewModel.WorkAndRestStatusColour = EvraTo.Framework.Common.Model.KPI.MLC;
            }

            return crewMonthlyDetailViewModel;
        }

        /// <summary>
        /// Get the vessel component based on selected vessel
        /// </summary>
        private void GetVesselComponent()
        {
            // Runs only when the side list has a filter; it closes the vessel list, takes the
            // chosen menu item as the vessel and starts loading without waiting for it to finish.
            if (SideListFilter != null && SideListFilter.Filter != null)
            {
                SideListFilter.IsVesselsOpen = false;
                SelectedVessel = SideListFilter.Filter.MenuItem;
                _ = VesselComponent();
            }
        }

        /// <summary>
        /// Gets the vessel components
        /// </summary>
        /// <returns></returns>
        private async Task VesselComponent()
        {
            // _isInitialLoad stays false while the vessel data loads and is set back to true only
            // when the whole sequence finishes.
            _isInitialLoad = false;
            CancellationToken cancelToken = GetCurrentCancellationToken();
            // The header is awaited first because it can fill in the vessel's display text, which
            // later steps and the team filter compare against.
            await GetVesselHeaderDetail(SelectedVessel);
            // The cached appraisee list is dropped so it is rebuilt for the new vessel.
            _crewAppraiseeList = null;
            // These three lookups are independent and run in parallel, all sharing one
            // cancellation token.
            await Task.WhenAll(
                GetVesselPosition(cancelToken),
                GetDepartments(cancelToken),
                GetConfigurationDetails(cancelToken)
                );
            if (SelectedVessel != null)
            {
                await GetCurrentRegime(new RegimeDetail() { VesselId = SelectedVessel.Identifier }, false);
            }
            // Crew hours are requested last, once the departments and regime for the vessel are in
            // place.
            GetCrewHourDetails();
            _isInitialLoad = true;
        }

        /// <summary>
        /// Gets the department details
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetDepartments(CancellationToken cancelToken)
        {
            // Starting from an empty list means that after a cancellation nothing is added and
            // Departments keeps its previous value.
            List<Lookup> data = new List<Lookup>();
            AddIsBusy();
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(SelectedVessel.Identifier, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // safe to ignore
            }
            finally
            {
                RemoveIsBusy();
            }
            if (data != null && data.Any())
            {
                // An "All" entry with identifier "0" is added to the service's list.
                data.Add(new Lookup()
                {
                    Description = "All",
                    Identifier = "0",
                    LongDescription = "All"
                });
                // Identifiers are sorted as strings, so with digit identifiers "0" comes first and
                // "All" becomes the default selection; "10" sorts before "2".
                Departments = data.OrderBy(x => x.Identifier).ToList();
                SelectedDepartment = Departments.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the vessel position details
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
            if (SelectedVessel != null)
            {
                VesselPosition vesselNextPosition = null;
                List<VesselPosition> vesselPositionList = null;
                // The previous position view model is cleaned up and cleared before a new one is
                // loaded.
                if (VesselNextPosition != null)
                {
                    VesselNextPosition.Cleanup();
                    VesselNextPosition = null;
                }
                AddIsBusy();
                try
                {
                    // A blank vessel identifier skips the service call and falls through to the
                    // placeholder position below.
                    if (!string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                    {
                        vesselPositionList = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { SelectedVessel.Identifier }, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                    // safe to ignore
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Of the returned positions, the one with the earliest DateOfArrival is taken as
                // the next position.
                if (vesselPositionList != null && vesselPositionList.Any())
                    vesselNextPosition = vesselPositionList.OrderBy(x => x.DateOfArrival).FirstOrDefault();

                // With no position data, a view model is built from the vessel's identifier and
                // display text alone, so VesselNextPosition is never left null for a selected
                // vessel.
                VesselNextPosition = vesselNextPosition != null ? new VesselPostionViewModel(vesselNextPosition, NavigationContext) : new VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);
            }
        }

        /// <summary> 
        /// Decides if the command to Print the crew time sheet details
        /// </summary>
        /// <returns></returns>
        private bool CanPrintCrewTimeSheetDetails()
        {
            // Printing the time sheet is always allowed.
            return true;
        }

        /// <summary>
        /// Print the crew time sheet details
        /// </summary>
        private void PrintCrewTimeSheetDetails()
        { 
        }

        /// <summary>
        /// Decides if the command to change the vessel regime can be executed
        /// </summary>
        private bool CanChangeVesselRegime()
        {
            // Requires the Permission flag of this module's security key and a selected vessel.
            return VMService.ModuleService.GetSecurityKey("WorkAndRest", "2409EFCD-42B2-4BDE-A289-43A62E9FA3AB").Permission && SelectedVessel != null;
        }

        /// <summary>
        /// Opens the change-regime screen for the selected vessel.
        /// </summary>
        private void ChangeVesselRegime()
        {
            if (SelectedVessel != null)
            {
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestChangeRegime(NavigationContext, SelectedVessel.Identifier);
            }
        }

        /// <summary>
        /// Watch hours can be opened whenever a vessel is selected.
        /// </summary>
        private bool CanWatchHours()
        {
            return SelectedVessel != null;
        }

        private void WatchHours()
        {
            if (SelectedVessel != null)
            {
                VMService.ModuleNavigationService.WorkAndRest.NavigatToWatchHours(NavigationContext, SelectedVessel.Identifier);
            }
        }

        /// <summary>
        /// Viewing the regime also needs IsRegimeVisible, which is set once a non-empty time sheet
        /// has been processed.
        /// </summary>
        private bool CanViewVesselRegime()
        {
            return SelectedVessel != null && IsRegimeVisible;
        }
        private void ViewVesselRegime()
        {
            if (_selectedVessel != null)
            {
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestViewRegimes(NavigationContext, SelectedVessel.Identifier);
            }
        }

        /// <summary>
        /// Reloads the crew hours for the current selection.
        /// </summary>
        private void RefreshCrewTimeSheet()
        {
            GetCrewHourDetails();
        }
        /// <summary>
        /// Only a true status triggers a reload; false does nothing.
        /// </summary>
        private void UpdateCrewCombineStatus(bool crewCombineStatus)
        {
            if (crewCombineStatus)
            {
                RefreshCrewHoursDetails();
            }
        }
        private void RefreshCrewHoursDetails()
        {
            GetCrewHourDetails();
        }
        /// <summary>
        /// Gets the vessel header view model
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail(UserMenuItem SelectedVessel)
        {
            // The header view model is created once and reused; each call points it at the new
            // vessel and refreshes it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = SelectedVessel.Identifier;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();

            // If the menu item has no display text, the vessel name from the header details is
            // copied into it.
            if (SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                SelectedVessel.DisplayText = VesselHeaderDetail?.VesselDetail?.Name;
            }
        }

        /// <summary>
        /// Opens the add or delete comments screen for the clicked day cell.
        /// </summary>
        private void ShowDayComments(CrewMonthlyDetailViewModel selectedDay)
        {

            // Remembers the crew row that owns the day in _selectedCrew, then passes that row's
            // entity, the selected month, the vessel and the day's WktId to the comments screen.
            if (selectedDay != null && CrewTimeSheet != null && CrewTimeSheet.Any(x => x.WrkId == selectedDay.WrkId))
            {
                _selectedCrew = CrewTimeSheet.Where(x => x.WrkId == selectedDay.WrkId).FirstOrDefault();
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestAddDeleteComments(NavigationContext, CrewTimeSheet.Where(x => x.WrkId == selectedDay.WrkId).Select(y => y.Entity).FirstOrDefault(), SelectedMonth, SelectedVessel.Identifier, selectedDay.WktId);
            }
        }
        /// <summary>
        /// Initialize the crew list filter options
        /// </summary>
        private void GetFilters()
        {
            // Builds two toggle buttons that act as a mutually exclusive pair, with "Show All"
            // checked at the start.
            _menuItemGroup = new MenuItemGroup("");
            // Both variables are declared before either button is created so that each button's
            // handler can refer to the other button.
            MenuItemToggleButton showAll = null;
            MenuItemToggleButton showSelected = null;
            showAll = new MenuItemToggleButton("Show All team Member", null, (menuItem, isChecked) =>
            {
                SetActiveInactiveMenu(menuItem, showSelected);
                // Checking "Show All" turns ShowSelected off, and unchecking it turns ShowSelected
                // on.
                ShowSelected = !isChecked;
            })
            {
                IsChecked = true,
                Icon = "AllRiskAssesmentGeometry",
                DisplaySize = DisplaySize.Small
            };
            showSelected = new MenuItemToggleButton("Show Only Selected Team", null, (menuItem, isChecked) =>
            {
                SetActiveInactiveMenu(menuItem, showAll);
                ShowSelected = isChecked;
            })
            {
                Icon = "CheckGeometry",
                DisplaySize = DisplaySize.Small
            };
            _menuItemGroup.Items.Add(showAll);
            _menuItemGroup.Items.Add(showSelected);
            // The property change is raised by hand because the group is assigned to the backing
            // field, not to the MenuItemGroup property.
            RaisePropertyChanged(() => MenuItemGroup);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Keeps two menu items in opposite states: the clicked item is set to its own checked
        /// state and the other item to the reverse.
        /// </summary>
        private void SetActiveInactiveMenu(MenuItem menuItem, MenuItem menu)
        {
            if (menuItem.IsChecked)
            {
                menuItem.Check();
                menu.UnCheck();
            }
            else if (!menuItem.IsChecked)
            {
                menuItem.UnCheck();
                menu.Check();
            }
        }

        /// <summary>
        /// Opens the team responsibility dialog for the selected team with the work-and-rest role
        /// column shown; this needs both a vessel and a team to be selected.
        /// </summary>
        private void NavigateResponsibility()
        {
            VMService.ModuleNavigationService.OnboardCrewing.NavigateViewTeamResponsibilityDialog(NavigationContext, new OnboardCrewingStartParameter() { VesselId = SelectedVessel.Identifier, SelectedId = SelectedTeam.CthId, IsWorkAndRestRoleColumnVisible = true });
        }

        #endregion

        #region Reports

        /// <summary>
        /// The monthly summary report needs a selected vessel.
        /// </summary>
        private bool CanPrintCrewMonthlySummaryExcelReport()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Opens the crew monthly summary Excel report for the selected vessel.
        /// </summary>
        private void PrintCrewMonthlySummaryExcelReport()
        {
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewMonthlySummaryExcel(NavigationContext, SelectedVessel.Identifier);
        }

        /// <summary>
        /// The individual monthly hours report needs a selected vessel.
        /// </summary>
        private bool CanPrintIndividualMonthlyHoursExcelReport()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Opens the individual monthly hours Excel report for the selected vessel.
        /// </summary>
        private void PrintIndividualMonthlyHoursExcelReport()
        {
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestReportIndividualMonthlyHoursExcel(NavigationContext, SelectedVessel.Identifier);
        }
        #endregion
    }
}

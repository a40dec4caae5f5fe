/*
 * Builds the toggle menu that switches the grid between all team members and only the selected
 * team, decides whether drill-hour removal may run and opens the removal dialog for the one
 * checked crew row, and tears the view model down. GetFilters creates two buttons whose callbacks
 * keep them mutually exclusive through SetActiveInactiveMenu and write ShowSelected.
 * CanRemoveDrillHours guards RemoveDrillHours, which reads the same checked row it validated.
 * Cleanup unregisters messenger handlers, detaches event handlers, cleans and drops owned objects
 * and commands, and calls the base cleanup last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using EvraTo.Contracts.Custom.WorkAndRest;
using Newtonsoft.Json;


namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Represents View model of Crew Daily Hours module
    /// </summary>
    public partial class CrewDailyHoursViewModel : BaseNavigationViewModel
    {
        #region Methods
        /// <summary>
        /// Creates the show-all and show-selected toggle pair and publishes it as MenuItemGroup.
        /// </summary>
        private void GetFilters()
        {
            // Both variables exist before either button is built, so each callback can capture the
            // other button; by the time a click runs, both have been assigned.
            MenuItemToggleButton showAll = null;
            MenuItemToggleButton showSelected = null;

            showAll = new MenuItemToggleButton("Show All team Member", null,
                (menuItem, isChecked) =>
                {
                    // Keeps the pair exclusive: checking Show All unchecks Show Selected, and
                    // unchecking it checks Show Selected instead.
                    SetActiveInactiveMenu(menuItem, showSelected);
                    // Inverted, because Show All being on means the filter is off: isChecked true
                    // gives ShowSelected false.
                    ShowSelected = !isChecked;
                })
            {
                // Show All is the option that starts checked.
                IsChecked = true,
                Icon = "AllRiskAssesmentGeometry",
                DisplaySize = DisplaySize.Medium
            };

            showSelected = new MenuItemToggleButton("Show Only Selected Team", null,
               (menuItem, isChecked) =>
               {
                   SetActiveInactiveMenu(menuItem, showAll);
                   // Here the flag follows the button directly, so both callbacks agree: Show
                   // Selected on, or Show All off, both give ShowSelected true.
                   ShowSelected = isChecked;
               })
            {
                Icon = "CheckGeometry",
                DisplaySize = DisplaySize.Medium
            };

            // Assigned through the backing field, so the change notification for MenuItemGroup is
            // raised explicitly afterwards.
            _menuItemGroup = new MenuItemGroup("");
            _menuItemGroup.Items.Add(showAll);
            _menuItemGroup.Items.Add(showSelected);
            RaisePropertyChanged(() => MenuItemGroup);
        }

        /// <summary>
        /// menuItem is the button just toggled and menu is its partner; whichever state menuItem
        /// ends in, menu gets the opposite.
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
        /// Determines if Remove drill hours option can be executed or not
        /// </summary>
        /// <returns></returns>
        private bool CanRemoveDrillHours()
        {
            // All four must hold: the security key grants permission, the list exists, some
            // checked row has drill hours above zero, and exactly one row is checked. Example: two
            // checked rows, one with 3 drill hours, fails on the count and gives false.
            return VMService.ModuleService.GetSecurityKey("WorkAndRest", "8EEBACCB-22E5-4A94-BC19-9ABCB9EBA553").Permission
                && CrewDailyHoursList != null
                && CrewDailyHoursList.ToList().Any(x => x.CrewHoursStatHistory.IsChecked && x.CrewHoursStatHistory.TotalDrillHours > 0)
                && CrewDailyHoursList.Count(x => x.CrewHoursStatHistory.IsChecked) == 1;
        }
        /// <summary>
        /// Allows to remove any Drill hours from record
        /// </summary>
        private void RemoveDrillHours()
        {
            // Relies on the single checked row that CanRemoveDrillHours demands; with no checked
            // row FirstOrDefault yields null and the member access throws.
            var crewMonthHistoryResponseViewModel = CrewDailyHoursList.FirstOrDefault(x => x.CrewHoursStatHistory.IsChecked).CrewHoursStatHistory;

            // The same checked row again, this time to copy its crew member details.
            var model = CrewDailyHoursList.FirstOrDefault(x => x.CrewHoursStatHistory.IsChecked);

            // Work id and date come from the row's history record; VesselId is null when no vessel
            // is selected; the crew member is copied field by field from the row.
            var parameters = new RestAndWorkStartParameters
            {
                WrkId = crewMonthHistoryResponseViewModel.WrkId,
                SelectedDate = crewMonthHistoryResponseViewModel.TransactionDate,
                VesselId = _selectedVessel != null ? _selectedVessel.Identifier : null,
                CrewMemberDetail = new VesselCrewMember
                {
                    DepartmentName = model.Department,
                    DepId = model.DepId,
                    Designation = model.RankDescription,
                    EndDate = model.EndDate,
                    FirstName = model.FirstName,
                    IsSyncedCrewMember = model.IsSyncedCrewMember,
                    MiddleName = model.MiddleName,
                    RegimeName = model.RegimeName,
                    RgmId = model.RgmId,
                    RnkId = model.RnkId,
                    StartDate = model.StartDate,
                    Surname = model.Surname,
                    WrkId = model.WrkId,
                    CrewId = model.CrewId,
                    CrwIdTp = model.CrewIdTp,
                    SetId = model.SetId,
                    SvlId = model.SvlId
                }
            };

            // The removal itself happens in the dialog; this method only passes it the navigation
            // context and parameters.
            VMService.ModuleNavigationService.WorkAndRest.NavigateToRemoveDrillHoursDialogView(NavigationContext, parameters);
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Releases the resources held by this view model
        /// </summary>
        public override void Cleanup()
        {
            // Each call names the same payload type, token and handler as its registration, so
            // only that subscription is removed. The "CommentAdded" token carries two payload
            // types, and each is unregistered on its own.
            Messenger.Default.Unregister<List<TransactionComments>>(this, "CommentAdded", RefreshCommentsAgainstWarning);
            Messenger.Default.Unregister<bool>(this, "CommentAdded", RefreshAfterCommentsAdded);
            Messenger.Default.Unregister<bool>(this, "CrewCombineSuccessfully", UpdateCrewCombineStatus);
            Messenger.Default.Unregister<bool>(this, "CrewAddEdit", RefreshCrewTimeSheet);
            // RefreshCrewTimeSheet is unregistered twice, once for the bool "CrewAddEdit" message
            // and once for this VesselCrewMember message.
            Messenger.Default.Unregister<VesselCrewMember>(this, "CrewUpdated", RefreshCrewTimeSheet);
            Messenger.Default.Unregister<RegimeDetail>(this, "ChangeRegimeSuccessfully", UpdateRegime);
            Messenger.Default.Unregister<CrewMonthHistoryResponse>(this, "CommentAddedForBlankHours", RefreshCommentsAgainstWarning);
            Messenger.Default.Unregister<bool>(this, "DrillsRemoved", RefreshAfterDrillsRemoved);

            if (SideListFilter != null)
            {
                // Removes the filter's delegate to this instance so applying the filter no longer
                // calls GetVesselComponent here.
                SideListFilter.ApplyFilterAction -= GetVesselComponent;
            }
            if (_selectedCell != null)
            {
                _selectedCell.Cleanup();
                _selectedCell = null;
            }
            if (_selectedDepartment != null)
            {
                _selectedDepartment = null;
            }
            if (_workAndRestFilterView != null)
            {
                _workAndRestFilterView.Cleanup();
                _workAndRestFilterView = null;
            }
            if (_departments != null)
            {
                _departments.Clear();
                _departments = null;
            }
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }
            if (_selectedVesselPosition != null)
            {
                _selectedVesselPosition = null;
            }
            if (_vesselNextPosition != null)
            {
                _vesselNextPosition.Cleanup();
                _vesselNextPosition = null;
            }
            if (_crewDailyHoursList != null)
            {
                // Detached first, so no refresh completion reaches BindCrewDailyHoursRecord while
                // the list is torn down; the items are then cleaned, removed, and the list itself
                // cleaned.
                _crewDailyHoursList.OnRefreshComplete -= BindCrewDailyHoursRecord;
                _crewDailyHoursList.CleanupItems();
                _crewDailyHoursList.Clear();

                _crewDailyHoursList.Cleanup();
                _crewDailyHoursList = null;
            }
            if (_undoList != null)
            {
                // Each entry is itself a list of items; every inner item is cleaned before the
                // outer list is cleared and dropped.
                _undoList.ToList().ForEach(x => x.ForEach(y => y.Cleanup()));
                _undoList.Clear();
                _undoList = null;
            }
            if (_redoList != null)
            {
                _redoList.ToList().ForEach(x => x.ForEach(y => y.Cleanup()));
                _redoList.Clear();
                _redoList = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (CrewTeamList != null)
            {
                CrewTeamList.Cleanup();
                CrewTeamList = null;
            }
            if (SelectedTeam != null)
            {
                SelectedTeam.Cleanup();
                SelectedTeam = null;
            }
            // The property is tested but the backing field is cleared.
            if (MenuItemGroup != null)
            {
                MenuItemGroup.Cleanup();
                _menuItemGroup = null;
            }
            // Drops the command objects, whose delegates point back into this instance.
            _navigateResponsibilityCommand = null;
            _showCommentsCommand = null;
            _showWarningCommand = null;
            _mouseUpCommand = null;
            _dataTemplateMouseUpCommand = null;
            _saveCommand = null;
            _cancelCommand = null;
            _undoCommand = null;
            _redoCommand = null;
            _navigateCrewHoursCommand = null;
            _selectedItemChangedCommand = null;
            _viewRegimeCommand = null;
            _changeRegimeCommand = null;
            _editCommand = null;
            _approveCommand = null;
            _unApproveCommand = null;
            _combineCommand = null;
            _commitHoursCommand = null;
            _clearGridCommand = null;
            _crewMonthlySummaryReportCommand = null;
            _crewDailyHoursReportCommand = null;
            _individualMonthlyHoursReportCommand = null;
            _monthlyBlankTemplateReportCommand = null;
            _crewILORestReportCommand = null;
            _crewILOWorkReportCommand = null;
            _adminReportCommand = null;
            _varianceReportCommand = null;
            _deptFilterList = null;

            // Runs after this class has released its own state.
            base.Cleanup();
        }
        #endregion
    }
}

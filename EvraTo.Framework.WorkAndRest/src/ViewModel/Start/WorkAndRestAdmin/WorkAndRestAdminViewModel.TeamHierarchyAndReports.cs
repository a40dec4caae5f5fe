/*
 * Drives the admin screen's team tree, report menus and command refresh for the selected vessel.
 * GetConfigurationDetails reads the vessel's team-structure preference and, when it is on, loads
 * the user's responsibility list, then the team hierarchy, then calls GetFilters; when it is off,
 * it discards the menu group. The responsibility list sets `_selectedDefaultTeamId`, which the
 * hierarchy step later uses to pick and expand a team in a tree rooted at the vessel's name. Every
 * report command can run only once a vessel is selected, and each one navigates to its report view
 * with the vessel identifier. The menu builders add items according to module security
 * permissions. Each async loader wraps its service call in AddIsBusy/RemoveIsBusy and swallows
 * cancellation, so the code that follows runs on whatever data is already there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Unity;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Resources.Common;
using EvraTo.Framework.Resource.ResourceStrings.CommonUI;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class WorkAndRestAdminViewModel : BaseNavigationViewModel
    {
        #region Public Methods

        /// <summary>
        /// Re-queries CanExecute on every command that has been created, skipping any that are
        /// still null, so buttons and menu items reflect the current vessel and selection state.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (ShowDailyHoursCommand != null)
            {
                ShowDailyHoursCommand.RaiseCanExecuteChanged();
            }

            if (ViewRegimeCommand != null)
            {
                ViewRegimeCommand.RaiseCanExecuteChanged();
            }

            if (ChangeRegimeCommand != null)
            {
                ChangeRegimeCommand.RaiseCanExecuteChanged();
            }

            if (WatchHoursCommand != null)
            {
                WatchHoursCommand.RaiseCanExecuteChanged();
            }

            // Select-all is true only when no row is unchecked. For example, three rows all
            // checked give true, and one unchecked row gives false. The backing field is written
            // and the notification is raised by hand. An empty or null sheet leaves the previous
            // value untouched.
            if (CrewTimeSheet != null && CrewTimeSheet.Any())
            {
                _isSelectAllRecords = !CrewTimeSheet.Where(x => !x.IsChecked).Any();
                RaisePropertyChanged(() => IsSelectAllRecords);
            }

            if (_crewMonthlySummaryReportCommand != null)
            {
                _crewMonthlySummaryReportCommand.RaiseCanExecuteChanged();
            }

            if (_crewDailyHoursReportCommand != null)
            {
                _crewDailyHoursReportCommand.RaiseCanExecuteChanged();
            }

            if (_individualMonthlyHoursReportCommand != null)
            {
                _individualMonthlyHoursReportCommand.RaiseCanExecuteChanged();
            }

            if (_monthlyBlankTemplateReportCommand != null)
            {
                _monthlyBlankTemplateReportCommand.RaiseCanExecuteChanged();
            }

            if (_crewILORestReportCommand != null)
            {
                _crewILORestReportCommand.RaiseCanExecuteChanged();
            }

            if (_crewILOWorkReportCommand != null)
            {
                _crewILOWorkReportCommand.RaiseCanExecuteChanged();
            }

            if (_adminReportCommand != null)
            {
                _adminReportCommand.RaiseCanExecuteChanged();
            }

            if (_varianceReportCommand != null)
            {
                _varianceReportCommand.RaiseCanExecuteChanged();
            }

            if (_crewMonthlySummaryExcelReportCommand != null)
            {
                _crewMonthlySummaryExcelReportCommand.RaiseCanExecuteChanged();
            }

            if (_individualMonthlyHoursExcelReportCommand != null)
            {
                _individualMonthlyHoursExcelReportCommand.RaiseCanExecuteChanged();
            }

            // The base refresh runs after all of this view model's commands have been re-queried.
            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods
		
		/// <summary>
		/// Only an explicit true permission from the module's security key enables drill import.
		/// The same key also decides whether CreateOtherItems shows the Import Drill menu item.
		/// </summary>
		private bool CanImportDrill()
        {
            var moduleResult = VMService.ModuleService.GetSecurityKey("WorkAndRest", "0303F222-953D-46E4-BDCC-4A8B512D67F6");

            return moduleResult.Permission == true;
        }

        /// <summary>
        /// Does nothing when no vessel is selected. Otherwise it hands navigation the current
        /// context and the vessel identifier.
        /// </summary>
        private void ImportDrill()
        {
            if (_selectedVessel != null)
            {
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestImportDrill(NavigationContext, _selectedVessel.Identifier);
            }
        }
		
        /// <summary>
        /// Fetches the current user's team responsibility entries for the selected vessel. Both
        /// CurrentUser and SelectedVessel must be set, so GetCurrentUserAsync has to finish first;
        /// otherwise no request is sent. The field is not reset beforehand, so a cancelled or
        /// skipped call leaves the previous list in place.
        /// </summary>
        private async Task GetCrewAppraiseList(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                if (CurrentUser != null && SelectedVessel != null)
                {
                    VesselCrewTeamHierarchyRequest request = new VesselCrewTeamHierarchyRequest
                    {
                        VesselId = SelectedVessel.Identifier,
                        SvlId = CurrentUser.SvlId,
                        CrewId = CurrentUser.CrewId,
                        SetId = CurrentUser.SetId,
                        CrewIdTp = CurrentUser.CrwIdTp,
                        IsUnsyncCrewRequired = true
                    };
                    // The request carries the user's identifiers and asks for unsynced crew as
                    // well.
                    _crewAppraiseeList = await VMService.DataService.VesselOnboardCrewService.GetResponsibilityDetailsBasedOnSvlId(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The timesheet's team-based listing is replaced only when the list has entries. An
            // empty result keeps whatever the timesheet held before.
            if (_crewAppraiseeList != null && _crewAppraiseeList.Any())
            {
                CrewTimeSheet.TeamResponsibilityDetailsResponse = _crewAppraiseeList; /*crew timesheet team based listing */
            }

            //Assing Default team only for Approver & Data Administrator
            if (_crewAppraiseeList != null && _crewAppraiseeList.Any(x => x.IsWKRApprover))
            {
                // Approver takes precedence over data administrator, and the first matching entry
                // wins. For example, [DataAdmin of team A, Approver of team B] gives B. If neither
                // flag is present, `_selectedDefaultTeamId` keeps its earlier value.
                _selectedDefaultTeamId = _crewAppraiseeList.FirstOrDefault(x => x.IsWKRApprover)?.CthId;
            }
            else if (_crewAppraiseeList != null && _crewAppraiseeList.Any(x => x.IsWKRDataAdmin))
            {
                _selectedDefaultTeamId = _crewAppraiseeList.FirstOrDefault(x => x.IsWKRDataAdmin)?.CthId;
            }

        }

        /// <summary>
        /// Clearing CurrentUser before the call means a cancelled fetch leaves it null rather than
        /// holding the previous user.
        /// </summary>
        private async Task GetCurrentUserAsync()
        {
            CurrentUser = null;
            AddIsBusy();

            try
            {
                // Uses the view model's current cancellation token, not a caller-supplied one.
                CurrentUser = await VMService.DataService.SSSharedAPI.GetUserDetail(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Asks the vessel service for just one attribute type, the team structure preference, and
        /// uses it to decide whether team features load.
        /// </summary>
        private async Task GetConfigurationDetails(CancellationToken token)
        {
            List<VesselSpecificAttribute> result = null;
            List<VesselSpecificAttributeType> request = new List<VesselSpecificAttributeType>()
            {
                VesselSpecificAttributeType.TeamStructurePreference
            };

            AddIsBusy();

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                {
                    VesselId = SelectedVessel.Identifier,
                    AttributeType = request
                }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // If the attribute is missing from the result, IsCrewTeamsStructureAccessible keeps
            // its prior value.
            if (result != null && result.Any())
            {
                if (result.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.TeamStructurePreference.GetKeyValue()))
                {
                    VesselSpecificAttribute manageCrew = result.Where(x => x.VlkIdLookupCode == VesselSpecificAttributeType.TeamStructurePreference.GetKeyValue()).FirstOrDefault();
                    // A null ValueBit counts as false, so only an explicit stored true enables the
                    // team structure.
                    IsCrewTeamsStructureAccessible = manageCrew != null && manageCrew.ValueBit.HasValue ? manageCrew.ValueBit.Value : false;
                }
            }

            // The order matters: GetCrewAppraiseList sets `_selectedDefaultTeamId`, which
            // GetCrewTeamHierarchy reads through SetSelectedCrewTeam when choosing the initial
            // team.
            if (IsCrewTeamsStructureAccessible)
            {
                await GetCrewAppraiseList(token);
                await GetCrewTeamHierarchy(token);
                GetFilters();
            }
            else
            {
                // With team structure off, the existing menu group is cleaned up and dropped.
                if (_menuItemGroup != null)
                {
                    _menuItemGroup.Cleanup();
                    _menuItemGroup = null;
                }
            }
        }

        /// <summary>
        /// Builds the team list for the selected vessel. It is fetched only when the vessel has a
        /// display text; otherwise `teams` stays null and an empty tree is produced.
        /// </summary>
        private async Task GetCrewTeamHierarchy(CancellationToken token)
        {
            AddIsBusy();
            List<VesselCrewTeamHierarchyResponse> teams = null;
            VesselCrewTeamHierarchyRequest request = new VesselCrewTeamHierarchyRequest()
            {
                VesselId = SelectedVessel.Identifier
            };
            try
            {
                if (SelectedVessel.DisplayText != null)
                {
                    teams = await VMService.DataService.VesselOnboardCrewService.GetVesselCrewTeamHierarchy(request, token);

                    // A synthetic "Unassigned" team is appended last, so it appears as the final
                    // child under the vessel node.
                    VesselCrewTeamHierarchyResponse item = new VesselCrewTeamHierarchyResponse()
                    {
                        TeamName = "Unassigned Crew",
                        CthId = "Unassigned"
                    };
                    teams.Add(item);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // Runs even after cancellation, when `teams` may be null, so the tree is always
            // rebuilt.
            SetTeamHierarchy(teams);
        }

        /// <summary>
        /// Produces a one-root tree whose root node carries only the vessel's display text and
        /// whose children are every fetched team. For example, [Deck, Engine, Unassigned] becomes
        /// VesselName → {Deck, Engine, Unassigned}.
        /// </summary>
        private void SetTeamHierarchy(List<VesselCrewTeamHierarchyResponse> teams)
        {
            if (teams != null && teams.Any())
            {
                CrewTeamList = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>();
                SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel> childList = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>(NavigationContext, teams.Select(x => new VesselCrewTeamHierarchyResponseViewModel(x, NavigationContext, false) { TeamName = x.TeamName  }));

                CrewTeamList.Add(new VesselCrewTeamHierarchyResponseViewModel(new VesselCrewTeamHierarchyResponse() { TeamName = SelectedVessel.DisplayText  }, NavigationContext, false)
                {
                    ChildDetail = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>(NavigationContext, childList)
                });
            }
            else
            {
                // No teams gives an empty collection rather than null, so the tree binds to
                // nothing and the selection search below finds no node.
                CrewTeamList = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>(NavigationContext);
            }

            // CrewTeamList is always assigned by this point, so selection always runs.
            if (CrewTeamList != null)
            {
                SetSelectedCrewTeam();
            }
        }

        /// <summary>
        /// Runs one of two depth-first searches across the top-level nodes. The isSet flag stops
        /// any further top-level node from being searched once a match is found.
        /// </summary>
        private void SetSelectedCrewTeam()
        {
            if (!string.IsNullOrWhiteSpace(_selectedDefaultTeamId))
            {
                bool isSet = false;
                foreach (VesselCrewTeamHierarchyResponseViewModel item in CrewTeamList)
                {
                    if (!isSet)
                    {
                        isSet = SetSelectedCrewTeamItem(item);
                    }
                }
            }
            else
            {
                bool isSet = false;
                foreach (VesselCrewTeamHierarchyResponseViewModel item in CrewTeamList)
                {
                    if (!isSet)
                    {
                        isSet = SetSelectedDefaultTeamItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// Pre-order search that selects the first node whose IsSelectionEnable is true. The match
        /// and every ancestor on its path are expanded as the recursion unwinds. For example, if
        /// the root is not selectable and Deck is, Deck becomes SelectedTeam and both Deck and the
        /// root expand.
        /// </summary>
        private bool SetSelectedDefaultTeamItem(VesselCrewTeamHierarchyResponseViewModel item)
        {
            bool isSet = false;
            if (item.IsSelectionEnable)
            {
                SelectedTeam = item;
                isSet = true;
            }
            else
            {
                // Children are visited in order, but only until one returns true; later siblings
                // are left unvisited.
                if (item.ChildDetail != null && item.ChildDetail.Any())
                {
                    foreach (VesselCrewTeamHierarchyResponseViewModel child in item.ChildDetail)
                    {
                        if (!isSet)
                        {
                            isSet = SetSelectedDefaultTeamItem(child);
                        }
                    }
                }
            }
            if (isSet)
            {
                item.IsExpanded = true;
            }
            return isSet;
        }

        /// <summary>
        /// Same traversal, but it matches on CthId against `_selectedDefaultTeamId`. The vessel
        /// root node has no CthId set, so the match can only be a team. If nothing matches,
        /// SelectedTeam is left unchanged and nothing is expanded.
        /// </summary>
        private bool SetSelectedCrewTeamItem(VesselCrewTeamHierarchyResponseViewModel item)
        {
            bool isSet = false;
            if (item.CthId == _selectedDefaultTeamId)
            {
                SelectedTeam = item;
                isSet = true;
            }
            else
            {
                if (item.ChildDetail != null && item.ChildDetail.Any())
                {
                    foreach (VesselCrewTeamHierarchyResponseViewModel child in item.ChildDetail)
                    {
                        if (!isSet)
                        {
                            isSet = SetSelectedCrewTeamItem(child);
                        }
                    }
                }
            }
            if (isSet)
            {
                item.IsExpanded = true;
            }
            return isSet;
        }

        /// <summary>
        /// Recursively sets IsExpanded on every node of each given subtree to the same value. Each
        /// level of children is copied to a list before recursing.
        /// </summary>
        void AutoExpandCollapseSections(List<VesselCrewTeamHierarchyResponseViewModel> teams, bool expandNode)
        {
            if (teams != null && teams.Any())
            {
                teams.ForEach(team =>
                {
                    team.IsExpanded = expandNode;

                    if (team.ChildDetail != null && team.ChildDetail.Any())
                    {
                        AutoExpandCollapseSections(team.ChildDetail.ToList(), expandNode);
                    }
                });
            }
        }
        /// <summary>
        /// Builds the reporting menu. The "Work &amp; Rest" dropdown always holds the eight report
        /// commands, each of which is enabled only while a vessel is selected.
        /// </summary>
        MenuItem CreateAdminFunctionItems()
        {
            MenuItem TaskHistoryMenuItem = new MenuItem();
            MenuItemDropDownButton DropDownFunctionButton = new MenuItemDropDownButton("Work & Rest", "PrintGeometry",
               new MenuItem
               {
                   Command = CrewMonthlySummaryReportCommand,
                   Label = "Crew Monthly Summary"
               },
               new MenuItem
               {
                   Command = CrewDailyHoursReportCommand,
                   Label = "Crew Daily Hours"
               },
               new MenuItem
               {
                   Command = IndividualMonthlyHoursReportCommand,
                   Label = "Individual Monthly Hours"
               },
               new MenuItem
               {
                   Command = MonthlyBlankTemplateReportCommand,
                   Label = "Monthly Blank Template"
               },
               new MenuItem
               {
                   Command = CrewILORestReportCommand,
                   Label = "Crew ILO Rest"
               },
               new MenuItem
               {
                   Command = CrewILOWorkReportCommand,
                   Label = "Crew ILO Work"
               },
               new MenuItem
               {
                   Command = AdminReportCommand,
                   Label = "Admin"
               },
               new MenuItem
               {
                   Command = VarianceReportCommand,
                   Label = "Variance"
               }

               )
            {
                DisplaySize = DisplaySize.Small,
                EllipseSize = 18
            };




            TaskHistoryMenuItem.Items.Add(DropDownFunctionButton);
            MenuItemDropDownButton ExportToExcel = new MenuItemDropDownButton("Export to Excel", "ExcelExportGeometry",
               new MenuItem
               {
                   Command = CrewMonthlySummaryExcelReportCommand,
                   Label = "Crew Monthly Summary"
               },
               new MenuItem
               {
                   Command = IndividualMonthlyHoursExcelReportCommand,
                   Label = "Individual Monthly Hours"
               }
               

               )
            {
                 DisplaySize = DisplaySize.Small
              };

                // The Excel dropdown is built first but attached only when its security key
                // returns an explicit true, so users without it see only the print dropdown.
                var IsExcelSecurityKey = VMService.ModuleService.GetSecurityKey("WorkAndRest", "9F6B3010-668D-4597-8EA4-A0D83487645F");
                if (IsExcelSecurityKey.Permission == true)
                {
                    TaskHistoryMenuItem.Items.Add(ExportToExcel);
                }
            return TaskHistoryMenuItem;
        }

        /// <summary>
        /// Uses the same security key as CanImportDrill. Without that permission an empty MenuItem
        /// is returned and `_importDrillMenuItem` stays unassigned.
        /// </summary>
        MenuItem CreateOtherItems()
        {
            MenuItem OtherFunctionMenuItem = new MenuItem();
            var IsSecurityKey = VMService.ModuleService.GetSecurityKey("WorkAndRest", "0303F222-953D-46E4-BDCC-4A8B512D67F6");
            if (IsSecurityKey.Permission == true)
            {
                _importDrillMenuItem = new MenuItem("Import Drill", "Import Drill", "DrillAndCampaignMaintainerGeometry", ImportDrillCommand, null)
                {
                    DisplaySize = DisplaySize.Small
                };
                OtherFunctionMenuItem.Items.Add(_importDrillMenuItem);
            }
            return OtherFunctionMenuItem;
        }

        MenuItem CreateDeptFilterItems()
        {
            MenuItem mailFunctionMenuItem = new MenuItem();
            MenuItemDropDownButton SendMailItems = new MenuItemDropDownButton("Filters", "PrintGeometry");

            return mailFunctionMenuItem;
        }

        /// <summary>
        /// Each report's CanExecute only requires a selected vessel. RaiseCommandChanges re-queries
        /// all of them whenever state changes.
        /// </summary>
        private bool CanPrintVarianceReport()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Opens the variance report view for the selected vessel. Invoking the command is gated by
        /// CanPrintVarianceReport, so SelectedVessel is non-null here.
        /// </summary>
        private void PrintVarianceReport()
        {
            VMService.ModuleNavigationService
                    .WorkAndRest
                        .WorkAndRestVarianceReport(NavigationContext, SelectedVessel.Identifier);
        }

        private bool CanAdminReport()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Opens the admin report view for the selected vessel identifier.
        /// </summary>
        private void PrintAdminReport()
        {
            VMService.ModuleNavigationService
                   .WorkAndRest
                       .WorkAndRestAdminReport(NavigationContext, SelectedVessel.Identifier);
        }

        private bool CanPrintCrewILORestReport()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Opens the shared crew ILO report view; passing true requests the rest variant.
        /// </summary>
        private void PrintCrewILORestReport()
        {
            VMService.ModuleNavigationService
                    .WorkAndRest
                        .NavigateAdminCrewILOReportView(NavigationContext, SelectedVessel.Identifier, true);
        }

        private bool CanPrintCrewILOWorkReport()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Opens the same ILO view as the rest report, but passing false requests the work variant.
        /// </summary>
        private void PrintCrewILOWorkReport()
        {
            VMService.ModuleNavigationService
                    .WorkAndRest
                        .NavigateAdminCrewILOReportView(NavigationContext, SelectedVessel.Identifier, false);
        }

        private bool CanPrintMonthlyBlankTemplateReport()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Opens the blank monthly template report for the selected vessel.
        /// </summary>
        private void PrintMonthlyBlankTemplateReport()
        {
            VMService.ModuleNavigationService
                    .WorkAndRest
                        .WorkAndRestReportMonthlyBlankTemplate(NavigationContext, SelectedVessel.Identifier);
        }

        private bool CanPrintIndividualMonthlyHoursReport()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Opens the individual monthly hours report for the selected vessel.
        /// </summary>
        private void PrintIndividualMonthlyHoursReport()
        {
            VMService.ModuleNavigationService
                    .WorkAndRest
                        .WorkAndRestReportIndividualMonthlyHours(NavigationContext, SelectedVessel.Identifier);
        }

        private bool CanCrewDailyHoursReport()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Opens the crew daily hours report for the selected vessel.
        /// </summary>
        private void PrintCrewDailyHoursReport()
        {
            VMService.ModuleNavigationService
                    .WorkAndRest
                        .WorkAndRestReportCrewDailyHours(NavigationContext, SelectedVessel.Identifier);
        }

        private bool CanPrintCrewMonthlySummaryReport()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Opens the crew monthly summary report for the selected vessel identifier.
        /// </summary>
        private void PrintCrewMonthlySummaryReport()
        {
            VMService.ModuleNavigationService
                    .WorkAndRest
                        .WorkAndRestCrewMonthlySummary(NavigationContext, SelectedVessel.Identifier);
        }
        #endregion
    }
}

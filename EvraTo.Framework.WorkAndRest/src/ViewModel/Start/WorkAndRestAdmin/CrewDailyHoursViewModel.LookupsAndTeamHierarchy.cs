/*
 * Loads the department list, current user, vessel configuration and crew team hierarchy for the
 * crew daily hours screen, and decides whether the checked crew rows may be acted on through team
 * responsibility. Each async loader wraps its service call in AddIsBusy/RemoveIsBusy, ignores
 * cancellation and applies results only when something came back. GetConfigurationDetails reads
 * the vessel attribute that turns team structure access on; when it is on, it loads the user's
 * responsibility list, then the team hierarchy, then the filters, one after another, and otherwise
 * it tears down the menu item group. The hierarchy is one vessel root node whose children are the
 * returned teams plus an "Unassigned Crew" entry, and changing the selected team reloads the daily
 * hours records. The two Can… checks test the checked rows against the responsibility list loaded
 * earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.Messages;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using Lookup = EvraTo.DataServices.Shared.Contracts.Common.Lookup;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Resource.Localization;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.DataServices.Shared.Contracts.Fleet;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewDailyHoursViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Gets the departments.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private async Task GetDepartments(CancellationToken cancelToken)
        {
            // Stays null when the call is cancelled, so the list is then left empty and
            // SelectedDepartment is not reassigned.
            List<Lookup> data = null;

            AddIsBusy();

            // Old entries are removed before the request, so a cancelled or empty load leaves no
            // departments rather than the earlier ones.
            if (Departments != null && Departments.Any())
            {
                Departments.Clear();
            }

            try
            {
                // Only cancellation is caught; any other exception reaches the caller after the
                // finally block has removed the busy marker.
                data = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(SelectedVesselPosition.VesselId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (data != null && data.Any())
            {
                // The "All" entry is added only when at least one department came back, so an
                // empty result never shows a lone "All".
                data.Add(new Lookup { Description = "All", Identifier = "0", LongDescription = "All" });
                // Sorting compares Identifier as strings, so "10" comes before "2"; for digit
                // identifiers such as "1" and "12", "0" sorts first and "All" becomes the selected
                // department.
                Departments = data.OrderBy(x => x.Identifier).ToList();
                SelectedDepartment = Departments.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the current user asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetCurrentUserAsync(CancellationToken token)
        {
            // Cleared first so a cancelled call leaves it null, which makes GetCrewAppraiseList
            // skip its request.
            CurrentUser = null;

            AddIsBusy();

            try
            {
                CurrentUser = await VMService.DataService.SSSharedAPI.GetUserDetail(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        ///  Fetch Configuration Details
        /// </summary>
        private async Task GetConfigurationDetails(CancellationToken token)
        {
            List<VesselSpecificAttribute> result = null;

            // Only the crew structure access attribute is requested for the selected vessel.
            List<VesselSpecificAttributeType> request = new List<VesselSpecificAttributeType>();
            request.Add(VesselSpecificAttributeType.ManageCrewStructureAccess);

            AddIsBusy();

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                {
                    VesselId = SelectedVessel.Identifier,
                    AttributeType = request,
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // When nothing came back or the attribute is missing, IsCrewTeamsStructureAccessible
            // keeps whatever value it already had.
            if (result != null && result.Any())
            {
                if (result.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.ManageCrewStructureAccess.GetKeyValue()))
                {
                    var manageCrew = result.Where(x => x.VlkIdLookupCode == VesselSpecificAttributeType.ManageCrewStructureAccess.GetKeyValue()).FirstOrDefault();

                    // A match whose ValueBit is null counts as no access.
                    IsCrewTeamsStructureAccessible = manageCrew != null && manageCrew.ValueBit.HasValue ? manageCrew.ValueBit.Value : false;
                }
            }

            // The awaits run in sequence, so the responsibility list and the hierarchy are both
            // loaded before GetFilters runs.
            if (IsCrewTeamsStructureAccessible)
            {
                await GetCrewAppraiseList(token);
                await GetCrewTeamHierarchy(token);
                GetFilters();
            }
            else
            {
                // With access off, the menu item group is cleaned up and set to null so a later
                // load starts without it.
                if (_menuItemGroup != null)
                {
                    _menuItemGroup.Cleanup();
                    _menuItemGroup = null;
                }
            }
        }

        /// <summary>
        /// Gets the crew appraise list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetCrewAppraiseList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // With no current user or vessel, no request is sent and _crewAppraiseeList keeps
                // its previous contents.
                if (CurrentUser != null && SelectedVessel != null)
                {
                    // The request names the user's berth, crew, set and temporary crew ids so the
                    // service can return the teams this user is responsible for.
                    VesselCrewTeamHierarchyRequest request = new VesselCrewTeamHierarchyRequest
                    {
                        VesselId = SelectedVessel.Identifier,
                        SvlId = CurrentUser.SvlId,
                        CrewId = CurrentUser.CrewId,
                        SetId = CurrentUser.SetId,
                        CrewIdTp = CurrentUser.CrwIdTp,
                        IsUnsyncCrewRequired = true,
                    };

                    _crewAppraiseeList = await VMService.DataService.VesselOnboardCrewService.GetResponsibilityDetailsBasedOnSvlId(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cans team responsibility detail.
        /// </summary>
        /// <returns></returns>
        private bool CanTeamResponsibilityDetail()
        {
            // Returns false unless access is on, at least one entry has a team id (CthId) and at
            // least one entry has team crew members. The berth match also needs TeamCrewDetail to
            // be non-null, even though it only reads TeamBerthDetail.
            if (IsCrewTeamsStructureAccessible && _crewAppraiseeList != null && _crewAppraiseeList.Any() && _crewAppraiseeList.Any(x => !string.IsNullOrWhiteSpace(x.CthId))
                                               && _crewAppraiseeList.Any(x => x.TeamCrewDetail != null && x.TeamCrewDetail.Any()))
            {
                // A checked row passes if any one of three matches finds a data-admin team
                // covering it: by temporary crew id, by set id plus crew id, or by berth (SvlId).
                // The first match only applies when CrewIdTp is set, so a blank temporary id never
                // matches a team member. With no checked rows, All returns true and the
                // action is allowed.
                return CrewDailyHoursList.Where(c => (c.CrewHoursStatHistory != null && c.CrewHoursStatHistory.IsChecked)).All(a => (!string.IsNullOrWhiteSpace(a.CrewIdTp) && _crewAppraiseeList.Any(x => x.IsWKRDataAdmin && x.TeamCrewDetail != null && x.TeamCrewDetail.Any(y => y.CrewIdTemp == a.CrewIdTp))) || _crewAppraiseeList.Any(x => x.IsWKRDataAdmin && x.TeamCrewDetail != null && x.TeamCrewDetail.Any(y => y.SetId == a.SetId && y.CrewId == a.CrewId))
                                                                                        || _crewAppraiseeList.Any(x => x.IsWKRDataAdmin && x.TeamCrewDetail != null && x.TeamBerthDetail != null && x.TeamBerthDetail.Any(y => y.SvlId == a.SvlId)));
            }

            return false;
        }

        /// <summary>
        /// Cans team approve responsibility detail.
        /// </summary>
        /// <returns></returns>
        private bool CanTeamApproveResponsibilityDetail()
        {
            // Same matching as CanTeamResponsibilityDetail, but only entries flagged IsWKRApprover
            // count. For example, a checked row with a blank CrewIdTp, SetId 5 and CrewId 7 passes
            // when some approver entry lists a crew member with SetId 5 and CrewId 7, or a berth
            // with the row's SvlId.
            if (IsCrewTeamsStructureAccessible && _crewAppraiseeList != null && _crewAppraiseeList.Any() && _crewAppraiseeList.Any(x => !string.IsNullOrWhiteSpace(x.CthId)) && _crewAppraiseeList.Any(x => x.TeamCrewDetail != null && x.TeamCrewDetail.Any()))
            {
                return CrewDailyHoursList.Where(c => (c.CrewHoursStatHistory != null && c.CrewHoursStatHistory.IsChecked)).All(a => (!string.IsNullOrWhiteSpace(a.CrewIdTp) && _crewAppraiseeList.Any(x => x.IsWKRApprover && x.TeamCrewDetail != null && x.TeamCrewDetail.Any(y => y.CrewIdTemp == a.CrewIdTp))) || _crewAppraiseeList.Any(x => x.IsWKRApprover && x.TeamCrewDetail != null && x.TeamCrewDetail.Any(y => y.SetId == a.SetId && y.CrewId == a.CrewId))
                                                                                        || _crewAppraiseeList.Any(x => x.IsWKRApprover && x.TeamCrewDetail != null && x.TeamBerthDetail != null && x.TeamBerthDetail.Any(y => y.SvlId == a.SvlId)));
            }

            return false;
        }

        /// <summary>
        /// Gets the crew team hierarchy.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetCrewTeamHierarchy(CancellationToken token)
        {
            AddIsBusy();

            List<VesselCrewTeamHierarchyResponse> teams = null;

            // SelectedVessel is read before the try, so it must be set when this runs; only
            // VesselId is sent.
            var request = new VesselCrewTeamHierarchyRequest { VesselId = SelectedVessel.Identifier };
            try
            {
                // With no vessel identifier, teams stays null and SetTeamHierarchy builds an empty
                // tree.
                if (SelectedVessel.Identifier != null)
                {
                    teams = await VMService.DataService.VesselOnboardCrewService.GetVesselCrewTeamHierarchy(request, token);
                 
                    // A placeholder team with CthId "Unassigned" is added after the loaded teams.
                    VesselCrewTeamHierarchyResponse item = new VesselCrewTeamHierarchyResponse
                    {
                        TeamName = "Unassigned Crew",
                        CthId = "Unassigned",

                    }; 
                    teams.Add(item);
                }
            }
            catch (OperationCanceledException){}
            finally{RemoveIsBusy();}

            // Runs after the finally block, including after cancellation, when a null list gives
            // an empty tree.
            SetTeamHierarchy(teams);
        }

        /// <summary>
        /// Sets the team hierarchy.
        /// </summary>
        /// <param name="teams">The teams.</param>
        private void SetTeamHierarchy(List<VesselCrewTeamHierarchyResponse> teams)
        {
            if (teams != null && teams.Any())
            {
                // The tree has a single root: for example, three returned teams plus the
                // unassigned entry become four children under one node named after the vessel's
                // display text.
                CrewTeamList = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>();
                var childViewModel = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>(NavigationContext, teams.Select(x => new VesselCrewTeamHierarchyResponseViewModel(x, NavigationContext, false) { TeamName = x.TeamName }));
                var parentViewModel = new VesselCrewTeamHierarchyResponseViewModel(new VesselCrewTeamHierarchyResponse { TeamName = SelectedVessel.DisplayText }, NavigationContext, false) { ChildDetail = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>(NavigationContext, childViewModel) };
                CrewTeamList.Add(parentViewModel);
            }
            else
            {
                // An empty collection rather than null, so bindings always have a list.
                CrewTeamList = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>(NavigationContext);
            }

            if (CrewTeamList != null)
            {
                // Selects the vessel root node, or null when the tree is empty.
                SelectedTeam = CrewTeamList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Automatics the expand collapse sections.
        /// </summary>
        /// <param name="teams">The teams.</param>
        /// <param name="expandNode">if set to <c>true</c> [expand node].</param>
        private void AutoExpandCollapseSections(List<VesselCrewTeamHierarchyResponseViewModel> teams, bool expandNode)
        {
            // Walks the tree depth first and gives every node at every level the same IsExpanded
            // value.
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
        /// Called when [selected team change].
        /// </summary>
        private void OnSelectedTeamChange()
        {
            // Every team change reloads the daily hours records.
            GetCrewDailyHoursRecords();
        }

        private void NavigateResponsibility()
        {
            // SelectedVessel and SelectedTeam are dereferenced here, so both must be set; the
            // selected team's CthId picks the team to show.
            VMService.ModuleNavigationService.OnboardCrewing.NavigateViewTeamResponsibilityDialog(NavigationContext, new OnboardCrewingStartParameter
            {
                VesselId = SelectedVessel.Identifier,
                SelectedId = SelectedTeam.CthId,
                IsWorkAndRestRoleColumnVisible=true
            });
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            // Filter actions reload through GetVesselComponent, and record updates in the grid
            // call back OnIsWorkAndRestRecordUpdated.
            SideListFilter = new SideFilterViewModel(new RestAndWorkStartParameters(), false, NavigationContext);
            CrewDailyHoursList = new CrewMonthHistoryResponseCollectionViewModel(NavigationContext) { OnWorkAndRestRecordUpdated = OnIsWorkAndRestRecordUpdated };
            SideListFilter.ApplyFilterAction += GetVesselComponent;
            // Starts as an empty list, so the grid has a non-null source before GetDepartments
            // runs.
            Departments = new List<Lookup>();
            WorkAndRestFilterView = new SideFilterViewModel(NavigationContext);
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            // With unsaved changes, the reload runs only if the user confirms; any other answer
            // leaves the screen as it is.
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("Are you sure you want to navigate away from the tab? You will lose any unsaved data", confirmed =>
                {
                    if (confirmed.HasValue && confirmed.Value)
                    {
                        // The returned task is discarded, so Refresh returns before the reload
                        // finishes.
                        _ = RefreshDetails(parameter);
                    }
                });
            }
            else
            {
                _ = RefreshDetails(parameter);
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Asks each command to re-check CanExecute; commands not yet created are skipped by
            // the null-conditional calls, and the base class refreshes its own commands last.
            SaveCommand?.RaiseCanExecuteChanged();
            CancelCommand?.RaiseCanExecuteChanged();
            RedoCommand?.RaiseCanExecuteChanged();
            UndoCommand?.RaiseCanExecuteChanged();
            EditCommand?.RaiseCanExecuteChanged();

            ApproveCommand?.RaiseCanExecuteChanged();
            UnApproveCommand?.RaiseCanExecuteChanged();
            ClearGridCommand?.RaiseCanExecuteChanged();
            CommitHoursCommand?.RaiseCanExecuteChanged();
            CombineCommand?.RaiseCanExecuteChanged();
            ViewRegimeCommand?.RaiseCanExecuteChanged();

            _crewMonthlySummaryReportCommand?.RaiseCanExecuteChanged();
            _crewDailyHoursReportCommand?.RaiseCanExecuteChanged();
            _individualMonthlyHoursReportCommand?.RaiseCanExecuteChanged();
            _monthlyBlankTemplateReportCommand?.RaiseCanExecuteChanged();

            _crewILORestReportCommand?.RaiseCanExecuteChanged();
            _crewILOWorkReportCommand?.RaiseCanExecuteChanged();
            _adminReportCommand?.RaiseCanExecuteChanged();

            _varianceReportCommand?.RaiseCanExecuteChanged();

            ChangeRegimeCommand?.RaiseCanExecuteChanged();

            _dataTemplateMouseUpCommand?.RaiseCanExecuteChanged();

            _removeDrillHoursCommand?.RaiseCanExecuteChanged();
 
            base.RaiseCommandChanges();
        }

    }
}

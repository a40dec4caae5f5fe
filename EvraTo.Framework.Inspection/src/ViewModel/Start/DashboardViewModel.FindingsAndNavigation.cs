/*
 * Loads the per-vessel detail grids of the inspection dashboard from the vessel service and opens
 * the inspection screen for a selected row. Each Call... method sends a request for the single
 * SelectedVessel, passes the result to a Populate... method that replaces the bound collection,
 * then calls RemoveIsBusy. The Select... handlers make one count cell on a vessel summary the
 * selection. They clear the flags on the previous vessel, set one flag, collapse the four grids
 * and show one through SelectSubGrid, then start the matching load. FilterVessels rebuilds
 * _parameter.Filter from either the module's current vessel or the side panel and reloads the
 * filters and dashboard detail under a new cancellation token. The navigation methods build
 * InspectionsStartParameters from the period, _inspectionsFilter and the menu item kept in
 * _selectedVesselMenuItem.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using System.Collections.Generic;
using System.Windows;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public partial class DashboardViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Loads the inspections with outstanding findings for SelectedVessel into
        /// InspectionsDetail. It is async void, so any exception other than
        /// OperationCanceledException is not caught here. The cancellation path returns without
        /// calling RemoveIsBusy.
        /// </summary>
        private async void CallGetInspectionsWithOutstandingFindingsByVesselIds()
        {
            // A default token can never be signalled, so the catch below only runs if the service
            // itself throws OperationCanceledException.
            CancellationToken token = default;
            try
            {
                // The request lists exactly one vessel id and asks the service to compute totals.
                // SelectedVessel must already be set, which SelectSubGrid does before a handler
                // starts a load.
                List<InspectionSummary> summaries = await VMService.DataService.VesselServiceCoreAPI.GetInspectionsWithOutstandingFindingsByVesselIds(
                    new Common.Model.VesselDetails.GetInspectionsWithOutstandingFindingsByVesselIdsRequest()
                    {
                        VesselIds = new List<String> { SelectedVessel.VesselId },
                        CalculateTotals = true
                    }, token);

                PopulateInspectionsDetail(summaries);

                // Lowers the busy indicator only after the grid has been replaced.
                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            {
            }
        }
        /// <summary>
        /// Same shape as the outstanding-findings load, but asks for inspections whose findings are
        /// overdue, again with totals calculated.
        /// </summary>
        private async void CallGetInspectionsWithOverdueFindingsByVesselIds()
        {
            CancellationToken token = default;
            try
            {
                List<InspectionSummary> summaries = await VMService.DataService.VesselServiceCoreAPI.GetInspectionsWithOverdueFindingsByVesselIds(
                    new Common.Model.VesselDetails.GetInspectionsWithOverdueFindingsByVesselIdsRequest()
                    {
                        VesselIds = new List<String> { SelectedVessel.VesselId },
                        CalculateTotals = true
                    }, token);

                PopulateInspectionsDetail(summaries);

                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            {
            }
        }
        /// <summary>
        /// Loads the findings raised on SelectedVessel within the current period into
        /// FindingsDetail. Unlike the outstanding and overdue finding loads, this request is
        /// bounded by _fromDate and _toDate.
        /// </summary>
        private async void CallGetInspectionFindingsByVesselIds()
        {
            CancellationToken token = default;
            try
            {
                List<InspectionFindingSummary> summaries = await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingsByVesselIds(
                    new Common.Model.VesselDetails.GetInspectionFindingsByVesselIdsRequest()
                    {
                        VesselIds = new List<String> { SelectedVessel.VesselId },
                        FromDate = _fromDate.Value,
                        ToDate = _toDate.Value
                    }, token);

                PopulateFindingsDetail(summaries);

                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            {
            }
        }
        /// <summary>
        /// Loads every outstanding finding for SelectedVessel with no date range, so the period
        /// filter has no effect on this grid.
        /// </summary>
        private async void CallGetOutstandingFindingsByVesselIds()
        {
            CancellationToken token = default;
            try
            {
                List<InspectionFindingSummary> summaries = await VMService.DataService.VesselServiceCoreAPI.GetOutstandingFindingsByVesselIds(
                    new Common.Model.VesselDetails.GetOutstandingFindingsByVesselIdsRequest()
                    {
                        VesselIds = new List<String> { SelectedVessel.VesselId }
                    }, token);

                PopulateFindingsDetail(summaries);

                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            {
            }
        }
        /// <summary>
        /// Loads the overdue findings for SelectedVessel with no date range and shows them in the
        /// same FindingsDetail grid as the other finding loads.
        /// </summary>
        private async void CallGetOverdueFindingsByVesselIds()
        {
            CancellationToken token = default;
            try
            {
                List<InspectionFindingSummary> summaries = await VMService.DataService.VesselServiceCoreAPI.GetOverdueFindingsByVesselIds(
                    new Common.Model.VesselDetails.GetOverdueFindingsByVesselIdsRequest()
                    {
                        VesselIds = new List<String> { SelectedVessel.VesselId }
                    }, token);

                PopulateFindingsDetail(summaries);

                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            {
            }
        }
        /// <summary>
        /// Loads the finding actions for SelectedVessel within the current period into
        /// ActionsDetail.
        /// </summary>
        private async void CallGetFindingActionsByVesselIds()
        {
            CancellationToken token = default;
            try
            {
                List<FindingActionSummary> summaries = await VMService.DataService.VesselServiceCoreAPI.GetFindingActionsByVesselIds(
                    new Common.Model.VesselDetails.GetFindingActionsByVesselIdsRequest()
                    {
                        VesselIds = new List<String> { SelectedVessel.VesselId },
                        FromDate = _fromDate.Value,
                        ToDate = _toDate.Value
                    }, token);

                PopulateActionsDetail(summaries);

                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            {
            }
        }
        /// <summary>
        /// Clears the grid first, then fills it newest InspectionDate first. A null list leaves
        /// InspectionsDetail null, while an empty list gives an empty collection.
        /// </summary>
        private void PopulateInspectionsDetail(List<InspectionSummary> summaries)
        {
            InspectionsDetail = null;
            if (summaries != null)
                InspectionsDetail = new SpecialisedObservableCollection<InspectionSummary>(summaries.OrderByDescending(x => x.InspectionDate));
        }
        /// <summary>
        /// Sorts by LastOccured descending. Entries with no LastOccured sort after every dated one,
        /// because the default comparer treats a null DateTime? as smaller than any value.
        /// </summary>
        private void PopulateInspectionsDueDetail(List<InspectionsDueSummary> summaries)
        {

            if (summaries != null)
                InspectionsDueDetail = new SpecialisedObservableCollection<InspectionsDueSummary>(summaries.OrderByDescending(x => x.LastOccured));
            else
                InspectionsDueDetail = null;
        }
        /// <summary>
        /// Keeps the order the service returned, with no sorting. Null gives a null grid and an
        /// empty list gives an empty one.
        /// </summary>
        private void PopulateFindingsDetail(List<InspectionFindingSummary> summaries)
        {
            if (summaries != null)
                FindingsDetail = new SpecialisedObservableCollection<InspectionFindingSummary>(summaries);
            else
                FindingsDetail = null;
        }
        /// <summary>
        /// Same rule as the findings grid: server order is kept, and null maps to a null
        /// ActionsDetail.
        /// </summary>
        private void PopulateActionsDetail(List<FindingActionSummary> summaries)
        {
            if (summaries != null)
                ActionsDetail = new SpecialisedObservableCollection<FindingActionSummary>(summaries);
            else
                ActionsDetail = null;
        }
        /// <summary>
        /// Shows the next-position panel for SelectedVessel. Only the first returned position is
        /// used; a null or empty result hides the panel and clears VesselNextPosition.
        /// </summary>
        private async void CallGetVesselCurrentPositions()
        {
            CancellationToken token = default;
            try
            {
                var summaries = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { SelectedVessel.VesselId },
                    token);
                // Any() with First() picks one entry even when the service returns several
                // positions for the single requested vessel.
                if (summaries != null && summaries.Any())
                {
                    VesselNextPosition = new VesselPostionViewModel(summaries.First(), NavigationContext);
                    IsVesselNextPositionVisible = true;
                }
                else
                {
                    VesselNextPosition = null;
                    IsVesselNextPositionVisible = false;
                }

                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            {
            }
        }
        /// <summary>
        /// Builds the menu behind AddInspection: a holder item with one child, "Add Inspections /
        /// Audits", bound to AddInspectionCommand and shown at both display sizes.
        /// </summary>
        private void BuildMenuOptions()
        {
            var addinspMenu = new MenuItem();

            var addinsCommand = new MenuItem("Add Inspections / Audits", "Add Inspections / Audits", "PlusGeometry", AddInspectionCommand);
            addinsCommand.DisplaySize = DisplaySize.Both;

            addinspMenu.Items.Add(addinsCommand);

            AddInspection = addinspMenu;
        }
        /// <summary>
        /// Does nothing when the filter, the side view or its vessel list is missing. Otherwise it
        /// applies the menu filter to the vessel list and starts FilterVessels.
        /// </summary>
        private void UpdateVesselFilter(UserMenuItem filter)
        {
            if (filter == null || DashboardSideView == null || DashboardSideView.Vessels == null)
                return;

            DashboardSideView.Vessels.FilterByMenuItem(filter);
            // The task is kept in a local and not awaited, so this method returns before the
            // reload finishes and does not observe its exceptions.
            Task filterTask = FilterVessels();
        }
        /// <summary>
        /// Returns null when the user lacks the permission checked below, so no detention menu is
        /// shown in that case. With the permission, it returns a holder item with one toggle.
        /// </summary>
        private MenuItem GetDetentionFiltersMenus()
        {
            MenuItem moreMenu = null;

            // Permission lookup against the "Inspection" module key; only its Permission flag
            // decides whether the toggle exists.
            bool isDetainedVessel = VMService.ModuleService.GetSecurityKey(
                "Inspection",
                "FCD32D5B-6728-436D-AB52-273B1B898B13").Permission;

            if (isDetainedVessel)
            {
                // When the toggle changes, its checked state is stored in _showDetainedVessels and
                // a dashboard refresh is started without being awaited.
                Action<MenuItem, bool> act = (menuItem, isChecked) =>
                {
                    _showDetainedVessels = isChecked;
                    Task refreshTask = RefreshInspectionManagerDashboardDetail();
                };

                var showDetainedVessels = new MenuItemToggleButton("Show Detained Vessels", "DueGeometry", act);
                showDetainedVessels.DisplaySize = DisplaySize.Both;

                List<MenuItem> subItems = new List<MenuItem>
            {
                showDetainedVessels
            };
                moreMenu = new MenuItem();
                moreMenu.Items.AddRange(subItems);
            }

            return moreMenu;
        }

        /// <summary>
        /// Reloads the dashboard for the current vessel context. In vessel view it uses the
        /// module's current vessel; otherwise it uses the side panel's lookup and filter. If
        /// neither branch's preconditions hold, nothing is reloaded.
        /// </summary>
        public async Task FilterVessels()
        {
            if (IsVesselView)
            {
                // The vessel-view path needs VesselDetails with a non-blank VesselId; otherwise it
                // returns without raising the busy indicator.
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;

                    // _parameter is created lazily here and in the side-panel branch, so later
                    // steps can always assign its Filter.
                    if (_parameter == null)
                    {
                        _parameter = new InspectionsStartParameters();
                    }

                    // Points the side panel's selected filter at this vessel as a VesselList entry
                    // and mirrors that into _parameter.Filter. Without a side panel,
                    // _parameter.Filter keeps its previous value.
                    if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null)
                    {
                        DashboardSideView.SelectedVesselFilter.Identifier = _vesselId;
                        DashboardSideView.SelectedVesselFilter.UserMenuItemType = UserMenuItemType.VesselList;

                        _parameter.Filter = new UserMenuItem()
                        {
                            UserMenuItemType = UserMenuItemType.VesselList,
                            Identifier = _vesselId
                        };
                    }

                    // The previous token is released before a new one is created, and that new
                    // token is passed to each of the loads that follow.
                    ReleaseCurrentCancelationToken();

                    CancellationToken cancellationToken = CreateCurrentCancelationToken();
                    AddIsBusy();

                    // The five loads run one after another, each awaited before the next begins,
                    // and RemoveIsBusy follows the last one.
                    await CreateDueInFilter(cancellationToken);
                    await GetInspectionTypeFilter(cancellationToken);
                    await GetInspectionManagerDashboardDetail(cancellationToken);
                    await CallGetVesselHeaderDetail(_vesselId, cancellationToken);

                    await GetVesselMappingEnabledFlag(cancellationToken);

                    RemoveIsBusy();
                }
            }
            else if (DashboardSideView != null)
            {
                // This branch needs both the vessel lookup and a selected filter. Unlike the
                // vessel-view branch, it does not raise the busy indicator.
                if (DashboardSideView.VesselLookup != null && DashboardSideView.SelectedVesselFilter != null)
                {
                    if (_parameter == null)
                    {
                        _parameter = new InspectionsStartParameters();
                    }

                    ReleaseCurrentCancelationToken();

                    CancellationToken cancellationToken = CreateCurrentCancelationToken();
                    await CreateDueInFilter(cancellationToken);
                    await GetInspectionTypeFilter(cancellationToken);
                    await GetVesselMappingEnabledFlag(cancellationToken);

                    // A vessel picked in the lookup takes precedence over the side panel filter:
                    // the filter becomes a VesselList entry for that vessel.
                    if (DashboardSideView.VesselLookup.SelectedItem != null)
                    {
                        var vessel = DashboardSideView.VesselLookup.SelectedItem;
                        _parameter.Filter = new UserMenuItem()
                        {
                            UserMenuItemType = UserMenuItemType.VesselList,
                            Identifier = vessel.Entity.VesselId
                        };

                        await GetInspectionManagerDashboardDetail(cancellationToken);
                    }
                    else
                    {
                        // For any filter type other than MineAll, both the type and the identifier
                        // are copied. MineAll is sent with no identifier.
                        if (DashboardSideView.SelectedVesselFilter.UserMenuItemType != UserMenuItemType.MineAll)
                        {

                            _parameter.Filter = new UserMenuItem()
                            {
                                UserMenuItemType = DashboardSideView.SelectedVesselFilter.UserMenuItemType,
                                Identifier = DashboardSideView.SelectedVesselFilter.Identifier
                            };

                            // When _isCallVesselHeaderDetail is set, the header is loaded for
                            // _parameter.VesselId with a default token rather than the shared one.
                            // For a VesselList filter, a non-blank Header then replaces the
                            // filter's display text.
                            if(_isCallVesselHeaderDetail)
                            {
                                _vesselId = _parameter.VesselId;
                                await CallGetVesselHeaderDetail(_vesselId, default);

                                if (DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.VesselList 
                                    && !string.IsNullOrWhiteSpace(Header))
                                {
                                    DashboardSideView.SelectedVesselFilter.DisplayText = Header;
                                }
                            }
                        }
                        else
                        {
                            _parameter.Filter = new UserMenuItem()
                            {
                                UserMenuItemType = UserMenuItemType.MineAll
                            };
                        }

                        await GetInspectionManagerDashboardDetail(cancellationToken);
                    }

                }

                // Runs whenever a side panel exists, even if the reload above was skipped. It sets
                // Header to the filter's display text, or to "Responsibilities" when no filter is
                // selected.
                Header = DashboardSideView.SelectedVesselFilter != null ? DashboardSideView.SelectedVesselFilter.DisplayText : "Responsibilities";
            }
        }
        /// <summary>
        /// PeriodFilter calls OnPeriodFilter with the chosen period.
        /// </summary>
        private void SetupPeriodFilter()
        {
            PeriodFilter = new PeriodFilter(new Action<Period>(OnPeriodFilter));
        }
        /// <summary>
        /// Assigns both period bounds while _suppressPropertyChanged is true, so the setters see
        /// that flag for both assignments, then starts one FilterVessels run without awaiting it.
        /// </summary>
        private void OnPeriodFilter(Period period)
        {
            _suppressPropertyChanged = true;
            FromDate = period.FromDate;
            ToDate = period.ToDate;
            _suppressPropertyChanged = false;

            FilterVessels();
        }
        /// <summary>
        /// Reads VesselId and InspectionId from the closed dialog's result through dynamic binding.
        /// Any binding failure is swallowed and leaves the ids as they were. Both ids start as
        /// empty strings, so navigation happens unless the result supplied a null id.
        /// </summary>
        private void AddInspectionClosed(object param)
        {
            dynamic p1 = param;

            string vesselId = "";
            string inspectionId = "";
            try
            {
                if (p1 != null)
                {
                    vesselId = p1.VesselId;
                    inspectionId = p1.InspectionId;
                }
            }
            catch
            {

            }
            if (vesselId != null && inspectionId != null)
                VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(_fromDate, _toDate, vesselId, inspectionId, _inspectionsFilter, DashboardSideView.SelectedVesselFilter, "", ""));
        }
        /// <summary>
        /// Replaces _selectedVesselMenuItem with a new instance rather than mutating the old one.
        /// The identifier defaults to null.
        /// </summary>
        private void setSelectedVesselMenuItem(UserMenuItemType menuItemType, string displaytext, string identifier = null)
        {
            _selectedVesselMenuItem = new UserMenuItem();
            _selectedVesselMenuItem.UserMenuItemType = menuItemType;

            _selectedVesselMenuItem.DisplayText = displaytext;
            _selectedVesselMenuItem.Identifier = identifier;
        }

        /// <summary>
        /// Opens the inspection list for a dashboard vessel with the Due filter. Example: a
        /// _selectedDueCount of 30 gives IsDue true and InDays 30, while 0 gives IsDue false and
        /// InDays 0.
        /// </summary>
        private void NavigateInspections(InspectionManagerDashboardResponseViewModel selectedVessel)
        {
            if (selectedVessel != null)
            {
                // _inspectionsFilter is cleared before the parameters are built, so the
                // constructor receives null and only InspectionFilter is set to Due.
                _inspectionsFilter = null;

                setSelectedVesselMenuItem(UserMenuItemType.VesselList, selectedVessel.VesselName, selectedVessel.VesselId);

                var param = new InspectionsStartParameters(_fromDate, _toDate, selectedVessel.VesselId, null, _inspectionsFilter, _selectedVesselMenuItem, "", "");
                param.InspectionFilter = InspectionsFilter.Due;
                param.IsDue = _selectedDueCount > 0;
                param.InDays =_selectedDueCount;
                param.IsOverDue = false;
                param.IsFromVesselDashBoard = true;
                param.IsVesselClicked = false;
                VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(param);
            }
        }
        /// <summary>
        /// Opens the selected inspection row within the current period. The menu item takes its
        /// name from SelectedVessel, which must be non-null.
        /// </summary>
        private void NavigateInspection()
        {
            if (SelectedInspectionsDetail == null)
                return;
            string vesselid = SelectedInspectionsDetail.VesselId;
            string inspectionId = SelectedInspectionsDetail.InspectionId;

            setSelectedVesselMenuItem(UserMenuItemType.VesselList, SelectedVessel.VesselName, vesselid);

            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(_fromDate, _toDate, vesselid, inspectionId, _inspectionsFilter, _selectedVesselMenuItem, "", ""));
        }
        /// <summary>
        /// The LastOccured check protects NavigateInspectionDue, which reads LastOccured.Value.
        /// </summary>
        private bool CanNavigateInspectionDue()
        {
            return SelectedInspectionsDueDetail != null && SelectedInspectionsDueDetail.LastOccured.HasValue;
        }
        /// <summary>
        /// Opens the inspection recorded as the last occurrence of a due item, using a window
        /// around that date instead of the dashboard period.
        /// </summary>
        private void NavigateInspectionDue()
        {
            if (SelectedInspectionsDueDetail == null)
                return;

            string vesselid = SelectedInspectionsDueDetail.VesselId;
            string inspectionId = SelectedInspectionsDueDetail.LastOccurranceInspectionId;

            setSelectedVesselMenuItem(UserMenuItemType.VesselList, SelectedVessel.VesselName, vesselid);

            // The window runs one day either side of LastOccured. For example, a LastOccured of
            // day D at 09:00 gives a range from D-1 at 09:00 to D+1 at 09:00.
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(
                new DateTime?(SelectedInspectionsDueDetail.LastOccured.Value.AddDays(-1.0)), 
                new DateTime?(SelectedInspectionsDueDetail.LastOccured.Value.AddDays(1.0)), 
                vesselid, inspectionId, _inspectionsFilter, _selectedVesselMenuItem, "", ""));
        }
        /// <summary>
        /// Uses the finding's VstId as the inspection id. As its last two arguments it passes the
        /// FindingsTabViewModel type name and the FindingId, where the plain inspection navigations
        /// pass empty strings.
        /// </summary>
        private void NavigateInspectionFindings()
        {
            if (SelectedFindingsDetail == null)
                return;
            string vesselid = SelectedFindingsDetail.VesselId;
            string inspectionId = SelectedFindingsDetail.VstId;

            setSelectedVesselMenuItem(UserMenuItemType.VesselList, SelectedVessel.VesselName, vesselid);

            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(_fromDate, _toDate, vesselid, inspectionId, _inspectionsFilter, _selectedVesselMenuItem, typeof(FindingsTabViewModel).Name, SelectedFindingsDetail.FindingId));
        }
        /// <summary>
        /// Same navigation as for a finding, but the row comes from the actions grid and supplies
        /// the FindingId of the action's finding.
        /// </summary>
        private void NavigateInspectionActions()
        {
            if (SelectedActionsDetail == null)
                return;
            string vesselid = SelectedActionsDetail.VesselId;
            string inspectionId = SelectedActionsDetail.InspectionId;

            setSelectedVesselMenuItem(UserMenuItemType.VesselList, SelectedVessel.VesselName, vesselid);

            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(_fromDate, _toDate, vesselid, inspectionId, _inspectionsFilter, _selectedVesselMenuItem, typeof(FindingsTabViewModel).Name, SelectedActionsDetail.FindingId));
        }
        /// <summary>
        /// Stores the filter, collapses all four grids, lets act make one visible, and sets
        /// SelectedVessel last. The Select handlers rely on SelectedVessel being set when their
        /// following Call... load reads it.
        /// </summary>
        private void SelectSubGrid(VesselInspectionSummariesViewModel vessel, InspectionsFilter? filter, Action act)
        {
            _inspectionsFilter = filter;

            IsInspectionVisible = Visibility.Collapsed;
            IsInspectionsDueVisible = Visibility.Collapsed;
            IsFindingsVisible = Visibility.Collapsed;
            IsActionsVisible = Visibility.Collapsed;

            if (act != null)
                act();

            SelectedVessel = vessel;
        }

        /// <summary>
        /// Clears all ten selection flags on the vessel, then act sets the one wanted. A null act
        /// instead clears SelectedVessel, which is how a deselection ends.
        /// </summary>
        private void SetSelected(VesselInspectionSummariesViewModel vessel, Action act)
        {
            if (vessel == null)
                return;

            vessel.IsTotalSelected = false;
            vessel.IsDueSelected = false;
            vessel.IsOverDueSelected = false;
            vessel.IsOutStandingSelected = false;
            vessel.IsOverDueWithFindingSelected = false;
            vessel.IsTotalFindingSelected = false;
            vessel.IsOutstandingFindingSelected = false;
            vessel.IsOverDueFindingSelected = false;
            vessel.IsTotalActionSelected = false;
            vessel.IsNewActionSelected = false;

            if (act != null)
                act();
            else
                SelectedVessel = null;
        }
        /// <summary>
        /// Only acts when the clicked vessel has the same id as SelectedVessel. It clears flags on
        /// both objects because they may be distinct instances, and ends with SelectedVessel null.
        /// </summary>
        private void ClearSelected(VesselInspectionSummariesViewModel vessel)
        {
            if (SelectedVessel != null && vessel.VesselId == SelectedVessel.VesselId)
            {
                SetSelected(SelectedVessel, null);
                SetSelected(vessel, null);
            }
        }
        /// <summary>
        /// Toggles the total-inspections cell. Clicking a cell that is already selected clears the
        /// selection; otherwise the previous vessel's flags are cleared, this cell is marked, the
        /// inspections grid is shown and its load starts.
        /// </summary>
        private void SelectTotalInspections(VesselInspectionSummariesViewModel vessel)
        {
            if (vessel.IsTotalSelected)
            {
                ClearSelected(vessel);
            }
            else
            {
                // Clearing the previous vessel first means only one cell across all vessels stays
                // highlighted. SetSelected with null also resets SelectedVessel until
                // SelectSubGrid sets it again.
                if (SelectedVessel != null)
                    SetSelected(SelectedVessel, null);

                SetSelected(vessel, () => { vessel.IsTotalSelected = true; });

                SelectSubGrid(vessel, null, () =>
                {
                    IsInspectionVisible = Visibility.Visible;

                });
                // Runs after SelectSubGrid, so SelectedVessel already refers to the clicked vessel
                // when the load builds its request.
                CallGetInspectionsByVesselIds();
            }
        }
        /// <summary>
        /// Same toggle pattern for the due-inspections cell: it shows the due grid and loads due
        /// inspections for the clicked vessel, with no inspections filter set.
        /// </summary>
        private void SelectDueInspections(VesselInspectionSummariesViewModel vessel)
        {
            if (vessel.IsDueSelected)
            {
                ClearSelected(vessel);
            }
            else
            {
                if (SelectedVessel != null)
                    SetSelected(SelectedVessel, null);

                SetSelected(vessel, () => { vessel.IsDueSelected = true; });

                SelectSubGrid(vessel, null, () =>
                {
                    IsInspectionsDueVisible = Visibility.Visible;

                });
                CallGetDueInspectionsByVesselIds();
            }
        }
    }
}

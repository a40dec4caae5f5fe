/*
 * Handles the dashboard's filtering and reloading. It turns the side view's vessel or fleet
 * selection and the navigation parameter into vessel id, fleet id and menu type values. It builds
 * a three-level inspection-type filter tree from the vessel service's data and loads the due-in
 * day choices with a starting value. Applying the type tree or picking a due-in choice reloads the
 * dashboard through RefreshInspectionManagerDashboardDetail. Refresh reads the parameter, sets the
 * date range and vessel filter, and only then calls the base refresh. Fields such as _parameter,
 * _selectedDueCount and _prevVesselId carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Inspections;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Inspection;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    /// <summary>
    /// A ViewModel to manage the inspection dashboard.
    /// </summary>
    public partial class DashboardViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Restores the row selection after the report list is loaded. Every row is cleared first,
        /// then the row whose VesselId equals _prevVesselId is marked and given the dashboard's
        /// current section flags. A null or empty list changes nothing. If _prevVesselId is set but
        /// no row matches, all rows end up cleared while _selectedReportItem keeps its earlier
        /// value.
        /// </summary>
        private void SetSelectedInspections()
        {
            if (InspectionManagerReportList != null && InspectionManagerReportList.Any())
            {
                InspectionManagerReportList.ToList().ForEach(x => x.IsSelected = false);

                if (!string.IsNullOrWhiteSpace(_prevVesselId))
                {
                    var selected = InspectionManagerReportList.Where(x => x.VesselId == _prevVesselId).FirstOrDefault();
                    if (selected != null)
                    {
                        selected.IsSelected = true;
                        selected.IsDueSelected = IsDueSelection;
                        selected.IsPSCSelected = IsPSCSelected;
                        selected.IsOMVSelected = ISOMVSelected;
                        selected.IsVIRSelected = IsVIRSelected;
                        selected.IsDueSelected = IsDueSelection;
                        selected.IsOverdueSelected = IsOverdueSelected;
                        //finding table
                        selected.IsOpenPSCSelected = IsOpenPSCSelected;
                        selected.IsOpenOMVSelected = ISOpenOMVSelected;
                        selected.IsOpenVIRSelected = IsOpenVIRSelected;
                        selected.IsOpenInspectionSelected = IsOpenInspectionSelected;
                        //daughter craft
                        selected.IsDaughterCraftInspectionSelected = IsDaughterSectionSelected;
                        //COC
                        selected.IsCOCSelected = IsCOCSelected;

                        // Writes the backing field and raises the notification by name instead of
                        // going through the SelectedReportItem setter.
                        _selectedReportItem = selected;
                        RaisePropertyChanged("SelectedReportItem");
                    }
                }
                else
                {
                    // With no previous vessel the selection is cleared and the view notified, so a
                    // row from an earlier list is not shown as selected.
                    _selectedReportItem = null;
                    RaisePropertyChanged("SelectedReportItem");
                }
            }
        }

        /// <summary>
        /// Turns the level found by FindSelectedItemType into the menu type string that both
        /// navigation methods pass on.
        /// </summary>
        private string GetVesselMenuType()
        {
            var type = FindSelectedItemType();

            string menuType = SharedFunctions.GetSelectedUserMenuType(type);

            return menuType;
        }

        /// <summary>
        /// Works out which menu level the selection belongs to, checked in this order. A vessel
        /// chosen in the side view's filter wins. If the tree has no vessels, the navigation
        /// parameter's filter type is used. Otherwise the type of the first selected top node is
        /// used, then the first top node with a selected child, then the first with a selected
        /// grandchild. If nothing at any depth of a non-empty tree is selected, the result is
        /// Fleet.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            UserMenuItemType enumType;

            if (DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
            {
                enumType = DashboardSideView.SelectedVesselFilter.UserMenuItemType;
            }
            else if (DashboardSideView.Vessels
                   .Any(x => x.IsSelected) || DashboardSideView.Vessels.Count == 0)
            {
                if (DashboardSideView.Vessels.Count == 0)
                {
                    enumType = _parameter.Filter.UserMenuItemType;
                }
                else
                {
                    enumType = DashboardSideView.Vessels
                    .Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                }
            }
            else
            {
                foreach (FilterItemTree<UserMenuItem> item in DashboardSideView.Vessels)
                {
                    if (item.Items.Any(x => x.IsSelected))
                    {
                        // The top node's own type is returned, not the child's, so a child
                        // selection counts at its top node's level.
                        enumType = item.Entity.UserMenuItemType;
                        return enumType;
                    }
                }

                // The second scan goes one level deeper. Children whose Items is null are skipped,
                // and again the top node's type is returned.
                foreach (FilterItemTree<UserMenuItem> item in DashboardSideView.Vessels)
                {
                    foreach (FilterItemTree<UserMenuItem> childitem in item.Items)
                    {
                        if (childitem.Items != null)
                            if (childitem.Items.Any(x => x.IsSelected))
                            {
                                enumType = item.Entity.UserMenuItemType;
                                return enumType;
                            }
                    }
                }

                enumType = UserMenuItemType.Fleet;
            }

            return enumType;
        }

        private string GetFleetId()
        {
            // A non-vessel selection in the side view yields its identifier as the fleet id. A
            // vessel selection, or a missing side view or filter, gives an empty string rather
            // than null.
            if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null
                    && DashboardSideView.SelectedVesselFilter.UserMenuItemType != UserMenuItemType.Vessel)
            {
                return DashboardSideView.SelectedVesselFilter.Identifier;
            }

            return string.Empty;
        }

        /// <summary>
        /// Looks for the vessel id in priority order. First the module's current vessel in vessel
        /// view, then a vessel selected in the side view, then a vessel in the navigation
        /// parameter's filter. Otherwise it returns null.
        /// </summary>
        private string GetVesselId()
        {
            if (IsVesselView)
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            else if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null
                        && DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
            {
                return DashboardSideView.SelectedVesselFilter.Identifier;
            }
            else if (_parameter != null && _parameter.Filter != null
                        && _parameter.Filter.UserMenuItemType == UserMenuItemType.Vessel)
            {
                return _parameter.Filter.Identifier;
            }

            return null;
        }

        /// <summary>
        /// Follows the same order and returns the same results as GetVesselId. It supplies Ves_Id
        /// for the inspection-type request.
        /// </summary>
        private string GetVesId()
        {
            if (IsVesselView)
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            else if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null
                        && DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
            {
                return DashboardSideView.SelectedVesselFilter.Identifier;
            }
            else if (_parameter != null && _parameter.Filter != null
                        && _parameter.Filter.UserMenuItemType == UserMenuItemType.Vessel)
            {
                return _parameter.Filter.Identifier;
            }

            return null;
        }

        /// <summary>
        /// Loads the inspection types for the current vessel, with a null id when no vessel
        /// applies. It rebuilds the type tree when any come back, then places the tree into
        /// OtherFilter. A cancellation is swallowed, and finally always pairs RemoveIsBusy with
        /// AddIsBusy. After a cancellation, _inspectionTypeFilterList keeps its earlier value, so
        /// the tree is rebuilt from that.
        /// </summary>
        private async Task GetInspectionTypeFilter(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _inspectionTypeFilterList = await VMService.DataService.VesselServiceCoreAPI
                    .GetInspectionTypeFilterWithVesselType(new InspectionTypeDetailRequest
                    {
                        Ves_Id = GetVesId()
                    }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_inspectionTypeFilterList != null && _inspectionTypeFilterList.Any())
            {
                InitInspectionTypeFilter();
            }

            if (HeaderTypeInspectionTypeTree != null)
            {
                CreateFilters(HeaderTypeInspectionTypeTree);
            }
        }

        private void InitInspectionTypeFilter()
        {
            GroupInspectionTypeByInspectionHeader(_inspectionTypeFilterList);
        }

        /// <summary>
        /// Builds a three-level tree: distinct header types sorted by name, then the distinct Type
        /// values under each header sorted by name, then one leaf per row built from InspectionType
        /// and InspectionTypeId. Header and middle nodes use their own name as their id. For
        /// example, rows (A, PSC, x1), (A, PSC, x2) and (A, VIR, y1) give header A with children
        /// PSC (leaves x1 and x2) and VIR (leaf y1).
        /// </summary>
        private void GroupInspectionTypeByInspectionHeader(List<InspectionTypeDetail> inspectionTypeFilterList)
        {
            List<string> inspectionTypeHeaderNames = null;
            List<TreeViewFilterItem> treeViewFilterItems = new List<TreeViewFilterItem>();

            if (inspectionTypeFilterList != null && inspectionTypeFilterList.Any())
            {
                inspectionTypeHeaderNames = inspectionTypeFilterList.OrderBy(y => y.InspectionHeaderType).Select(x => x.InspectionHeaderType)
                    .Distinct()
                    .ToList();
            }

            if (inspectionTypeHeaderNames != null && inspectionTypeHeaderNames.Any())
            {
                foreach (string inspectionTypeHeaderName in inspectionTypeHeaderNames)
                {
                    var headerId = inspectionTypeHeaderName;

                    List<string> typeHeaderNames = null;
                    List<TreeViewFilterItem> innerlist = new List<TreeViewFilterItem>();

                    if (inspectionTypeFilterList != null && inspectionTypeFilterList.Any())
                    {
                        // Only rows under the current header are taken, so a Type name used under
                        // two headers appears once under each.
                        typeHeaderNames = inspectionTypeFilterList.Where(x => x.InspectionHeaderType == headerId).Select(y => y.Type)
                        .Distinct().ToList();
                    }
                    foreach (string typeHeaderName in typeHeaderNames.OrderBy(y => y))
                    {
                        List<TreeViewFilterItem> childItems = new List<TreeViewFilterItem>();
                        var by = typeHeaderName;
                        if (inspectionTypeFilterList.Where(x => x.InspectionHeaderType == inspectionTypeHeaderName && x.Type == typeHeaderName).Any())
                        {
                            childItems.AddRange(inspectionTypeFilterList
                            .Where(x => x.InspectionHeaderType == inspectionTypeHeaderName && x.Type == typeHeaderName)
                            .Select(y => new TreeViewFilterItem(NavigationContext, null, y.InspectionType, y.InspectionTypeId)));
                        }

                        innerlist.Add(new TreeViewFilterItem(NavigationContext, childItems, typeHeaderName, by));
                    }

                    treeViewFilterItems.Add(new TreeViewFilterItem(NavigationContext, innerlist, inspectionTypeHeaderName, headerId));
                }
            }

            // The tree view model is created on the first load and reused afterwards. Cleanup is
            // called on it before the new items are added.
            if (HeaderTypeInspectionTypeTree == null)
            {
                HeaderTypeInspectionTypeTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Type", "FilterGeometry");
            }

            HeaderTypeInspectionTypeTree.Cleanup();
            HeaderTypeInspectionTypeTree.CreateFilter(treeViewFilterItems);
            // Applying the filter in the view calls SetInspectionTypeIdList, which reloads the
            // dashboard.
            HeaderTypeInspectionTypeTree.ApplyFilterAction += SetInspectionTypeIdList;
            // Selecting everything at start makes the first id list cover every loaded type.
            HeaderTypeInspectionTypeTree.IsAllSelected = true;

            InspectionTypeIdList = HeaderTypeInspectionTypeTree.GetSelectedFilterIds();
        }

        /// <summary>
        /// Takes the ids currently selected in the type tree and starts a reload. The reload task
        /// is kept in a local and not awaited, so this method returns before loading finishes.
        /// </summary>
        public void SetInspectionTypeIdList()
        {
            if (HeaderTypeInspectionTypeTree != null)
            {
                InspectionTypeIdList = HeaderTypeInspectionTypeTree.GetSelectedFilterIds();
                var headers = HeaderTypeInspectionTypeTree.GetSelectedFilterItems();
                var headers2 = HeaderTypeInspectionTypeTree.GetSelectedFilterItems(true);
            }

            var temp = RefreshInspectionManagerDashboardDetail();
        }

        /// <summary>
        /// Each call releases the current token before creating a new one and passes only the new
        /// token to the load.
        /// </summary>
        private async Task RefreshInspectionManagerDashboardDetail()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();
            await GetInspectionManagerDashboardDetail(cancellationToken);
        }

        /// <summary>
        /// Replaces OtherFilter with a new collection holding the given menus and then notifies the
        /// view. A null or empty argument leaves the earlier filters in place.
        /// </summary>
        private void CreateFilters(params object[] menus)
        {
            if (menus != null && menus.Any())
            {
                _otherFilter = new SpecialisedObservableCollection<object>();
                _otherFilter.AddRange(menus);
                RaisePropertyChanged(() => OtherFilter);
            }
        }

        /// <summary>
        /// Loads the due-in choices for open inspections and picks a starting one. It prefers the
        /// entry flagged IsDefault, then one whose Value is 30, then the first entry. For example,
        /// values 7, 30 and 60 with no default give 30. After a cancellation, DueInTypeList keeps
        /// its earlier value and the choice is made from that.
        /// </summary>
        private async Task CreateDueInFilter(CancellationToken cancellationToken)
        {
            AddIsBusy();

            try
            {
                DueInTypeList = await VMService.DataService.VesselServiceCoreAPI
                    .GetInspectionOverviewDueFilter(InspectionManagerOverviewFilter.Open, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (DueInTypeList != null && DueInTypeList.Any())
            {
                InspectionOverviewFilterResponse detail = DueInTypeList.Any(x => x.IsDefault)
                    ? DueInTypeList.Where(x => x.IsDefault).FirstOrDefault()
                        : DueInTypeList.Any(x => x.Value == 30)
                            ? DueInTypeList.Where(x => x.Value == 30).FirstOrDefault()
                                : DueInTypeList.FirstOrDefault();

                // The Value feeds the InDays sent to planning, and the Description is the label
                // shown for the choice.
                _selectedDueCount = detail.Value;
                DueInDaysLabel = detail.Description;
            }
        }

        /// <summary>
        /// Applies a due-in choice from the view in the same way CreateDueInFilter sets its
        /// starting value. A null choice is ignored and triggers no reload.
        /// </summary>
        private void FilterListWithDueDays(InspectionOverviewFilterResponse counter)
        {
            if (counter != null)
            {
                _selectedDueCount = counter.Value;
                DueInDaysLabel = counter.Description;
                // The earlier load is released before a new token is made, as with the type
                // filter, so only the latest load is kept.
                var temp = RefreshInspectionManagerDashboardDetail();
            }
        }

        /// <summary>
        /// Planning can open only when the report list has rows. RaiseCommandChanges re-checks
        /// this.
        /// </summary>
        private bool CanViewPlanning()
        {
            return InspectionManagerReportList != null && InspectionManagerReportList.Any();
        }

        private void ViewPlanning()
        {
            // Sends the current vessel, fleet, menu type, date range and due-in days to the
            // never-done view.
            VMService.ModuleNavigationService.Common.NavigateVesselInspectionNeverDoneView(NavigationContext, new InspectionsStartParameters()
            {
                VesselId = GetVesselId(),
                FleetId = GetFleetId(),
                MenuType = GetVesselMenuType(),
                FromDate = FromDate,
                ToDate = ToDate,
                InDays = _selectedDueCount
            });
        }

        private void ViewOutstandingFinding()
        {
            // Passes every vessel id in the report list, or null when the list is empty, together
            // with the derived ids and the header as title.
            InspectionNavigationParameter parameters = new InspectionNavigationParameter()
            {
                VesselIds = InspectionManagerReportList != null && InspectionManagerReportList.Any() ? InspectionManagerReportList
                    .Select(x => x.VesselId).ToList() : null,
                VesselId = GetVesselId(),
                FleetId = GetFleetId(),
                MenuType = GetVesselMenuType(),
                Title = Header
            };
            VMService.ModuleNavigationService.Inspection.NavigateToOutstandingFindingsView(NavigationContext, parameters);
        }

        protected override void Initialise()
        {
            // The Activated handler is attached before base initialisation, and only when a
            // navigation context exists.
            if (NavigationContext != null) NavigationContext.Activated += NavigationContext_Activated;
            base.Initialise();
        }

        /// <summary>
        /// A string parameter is transformed asynchronously into start parameters. Its filter
        /// becomes the side view's selection, and a vessel filter sets _isCallVesselHeaderDetail.
        /// Any other parameter is cast with as, so a different type gives null and falls into the
        /// default branch below.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            if (parameter is string)
            {
                _parameter = await InspectionViewModelLocator.ParameterTransform.Transform(parameter);

                if (DashboardSideView != null && _parameter != null && _parameter.Filter != null)
                {
                    DashboardSideView.SelectedVesselFilter = _parameter.Filter;
                    if (_parameter.Filter.UserMenuItemType == UserMenuItemType.Vessel)
                    {
                        _isCallVesselHeaderDetail = true;
                    }
                }
            }
            else
            {
                _parameter = (parameter as InspectionsStartParameters);
            }

            if (_parameter != null)
            {
                // Dates are taken only when both are present. _suppressPropertyChanged is true
                // while both are assigned and false again afterwards.
                if (_parameter.FromDate.HasValue && _parameter.ToDate.HasValue)
                {
                    _suppressPropertyChanged = true;
                    FromDate = _parameter.FromDate;
                    ToDate = _parameter.ToDate;
                    _suppressPropertyChanged = false;
                }

                UpdateVesselFilter(_parameter.Filter);
            }
            else
            {
                // With no parameter, a blank one is created so later reads of _parameter have an
                // object. In vessel view, the side view's filter is pointed at _vesselId as a
                // vessel, and _parameter.Filter is set to match.
                _parameter = new InspectionsStartParameters();

                if (IsVesselView)
                {
                    if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null)
                    {
                        DashboardSideView.SelectedVesselFilter.Identifier = _vesselId;
                        DashboardSideView.SelectedVesselFilter.UserMenuItemType = UserMenuItemType.Vessel;
                        _parameter.Filter = new UserMenuItem() { UserMenuItemType = UserMenuItemType.Vessel, Identifier = _vesselId };
                    }
                }
            }

            // Because this follows the await, the base refresh runs only after the transform has
            // finished and the filters have been set.
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            // Re-evaluates CanExecute for the two navigation commands, but only for those already
            // created.
            if (_viewPlanningCommand != null) _viewPlanningCommand.RaiseCanExecuteChanged();
            if (_viewOutstandingFindingCommand != null) _viewOutstandingFindingCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
    }
}

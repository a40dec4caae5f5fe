/*
 * Supplies the start view model's filter menus, its status and period filters, its side-list data,
 * its refresh paths and its teardown. Status checkbox groups and the status filter write into
 * _startParameters and then call Refresh, while ResetFilter rebuilds those parameters around a
 * six-month window that ends today. Cleanup unregisters the messenger handlers that route refresh
 * messages into RefreshInspectionSideListDetail and RefreshSelectedInspectionDetail. Those
 * handlers reload either the whole list or one selected item's details. Every service call pairs
 * AddIsBusy with RemoveIsBusy in a finally block, so the busy count stays balanced on failure too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Mvvm.Native;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Inspection.ViewModel.Data;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Resources;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public sealed partial class StartItemsViewModel : SideListViewModel<VesselInspectionItemViewModel>
    {
        #region MenuItemCheckBox

        /// <summary>
        /// Builds a group checkbox whose Entity holds a set of statuses. Checking it unchecks the
        /// other multi-select items and checks exactly the single-status checkboxes whose Entity is
        /// in the set. For example, a set {A, B} over single items A, B and C leaves A and B
        /// checked and C unchecked. Unchecking the group clears every single-status checkbox. In
        /// both cases the deleted checkbox is unchecked afterwards.
        /// </summary>
        MenuItemCheckbox CreateTypeMultiCheckBoxItemStatusFilter(String name, params InspectionsFilter[] status)
        {
            return new MenuItemCheckbox<List<InspectionsFilter>>(name, null, (menuItem, isChecked) =>
            {
                if (_statusFilterList == null) return; // checked while the status menu is still being built
                var checkboxItems = _statusFilterList.Items.OfType<MenuItemCheckbox<InspectionsFilter>>().ToList();//total filter only
                var uncheckOtherMultiSelection = _statusFilterList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();//another multiseleciton except that filter
                // The cast holds because the callback receives the item built here, which is a
                // MenuItemCheckbox<List<InspectionsFilter>>.
                var checkboxItemsEntity = ((MenuItemCheckbox<List<InspectionsFilter>>)menuItem).Entity;//filter enum

                if (isChecked)
                {
                    // Unchecking the other groups first leaves this group as the only multi-select
                    // item checked among them.
                    foreach (var item in uncheckOtherMultiSelection)
                        item.UnCheck();

                    foreach (var item in checkboxItems)
                    {
                        // Membership in the group's set decides each item, so items outside the
                        // set are actively unchecked rather than left as they were.
                        if (checkboxItemsEntity.Contains(item.Entity))
                            item.Check();
                        else
                            item.UnCheck();
                    }
                }
                else
                    foreach (var item in checkboxItems)
                        item.UnCheck();
                //deleted checkbox
                if(_deletedCbItem != null)
                _deletedCbItem.UnCheck();
            })
            { Entity = status.ToList() };
        }

        #endregion

        #region Status Filter
        /// <summary>
        /// A specific status is stored on _startParameters and locks date selection. All clears the
        /// status filter to null and unlocks date selection again.
        /// </summary>
        private void FilterListWithStatus(InspectionsFilter inspectionStatus)
        {
            if (!inspectionStatus.Equals(InspectionsFilter.All))
            {
                _startParameters.InspectionFilter = inspectionStatus;
                IsDateSelectEnabled = false;
            }
            else
            {
                _startParameters.InspectionFilter = null;
                IsDateSelectEnabled = true;
            }
            // Refresh runs only after the parameters are updated, so the reload sees the new
            // status.
            Refresh();
        }
        #endregion

        #region Filter

        /// <summary>
        /// Replaces the Inspections menu group with a FILTERS group that holds a single detailed
        /// Advanced Search item bound to AdvancedSearchCommand.
        /// </summary>
        void CreateAdditionalFilters()
        {
            if (Inspections != null)
            {
                // The old group is cleaned up before the field is overwritten, because after the
                // assignment this code keeps no reference to it.
                Inspections.Cleanup();
            }

            MenuItemGroup menuItemGroup = new MenuItemGroup("FILTERS");

            MenuItem searchMenuItem = new MenuItem("Adv. Search", "Advanced Search", "SearchGeometry", AdvancedSearchCommand) { DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Detailed };
            menuItemGroup.Items.Add(searchMenuItem);

            Inspections = menuItemGroup;
        }
        #endregion

        #region DataRetrieval

        /// <summary>
        /// generates the Inspection side list
        /// </summary>
        /// <returns></returns>
        private List<VesselInspectionItemViewModel> GetInspectionList()
        {
            #region Default Data

            // Builds a fixed, in-memory list of three sample inspections without calling any
            // service. A new list is created on every call.
            var inspectionList = new List<VesselInspectionItemViewModel>();

            inspectionList.Add(new VesselInspectionItemViewModel(
                new VesselInspectionMenuItem()
                {
                    CompanyName = "Indian Ocean MOU",
                    VesselAge = "5y",
                    VesselType = "Bulk Hauler",
                    VesselName = "NORTHERN STAR",
                    InspectionId = "PHOA00002056",
                    InspectionTypeName = "Port State Control",
                    InspectionDate = new DateTime(2016, 1, 21),
                    Location = "Mossel Bay"
                }, NavigationContext)
            {
                // InspectionType is an enum set on the item view model, separate from the display
                // text InspectionTypeName in the menu item; nothing here ties the two together.
                InspectionType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.InspectionTypes.PSC//PSC
            });

            inspectionList.Add(new VesselInspectionItemViewModel(
                new VesselInspectionMenuItem()
                {
                    CompanyName = "Harbor Ship Management",
                    InspectionId = "PHOA00002062",
                    InspectionTypeName = "Vessel Inspection Report",
                    InspectionDate = new DateTime(2014, 11, 7),
                    Location = "Inchon, South Korea"
                }, NavigationContext)
            {
                InspectionType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.InspectionTypes.VIR
            });

            inspectionList.Add(new VesselInspectionItemViewModel(
                new VesselInspectionMenuItem()
                {
                    CompanyName = "STATOIL",
                    InspectionId = "PHOA00002063",
                    InspectionTypeName = "Safety Self Assessment",
                    InspectionDate = new DateTime(2015, 10, 16),
                    Location = "Koper"
                }, NavigationContext)
            {
                InspectionType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.InspectionTypes.SSA
            });

            #endregion

            return inspectionList;
        }

        #endregion

        #region Period Filter

        /// <summary>
        /// sets the period filter instance for the view
        /// </summary>
        private void SetupPeriodFilter()
        {
            // Each call creates a new PeriodFilter wired to OnPeriodFilter, so period choices flow
            // back through that callback.
            PeriodFilter = new PeriodFilter(OnPeriodFilter);
        }
        private void OnPeriodFilter(Period period)
        {
            // Assigns through the FromDate and ToDate properties, unlike ResetFilter and
            // SetFromAndToDate, which write the backing fields and raise notifications themselves.
            FromDate = period.FromDate;
            ToDate = period.ToDate;
        }
        #endregion

        #region Specific methods

        private void ResetFilter()
        {
            // Flags the next refresh as an initial load before the parameters are rebuilt.
            _isInitialLoad = true;
            // Clears only the listed criteria. Other search fields, such as OfficeId, FleetId and
            // the date range on _searchParameters, keep their values.
            if (_searchParameters != null)
            {
                _searchParameters.CompanyId = null;
                _searchParameters.DepartmentMemberId = null;
                _searchParameters.InspectorName = null;
                _searchParameters.VesselType = null;
                _searchParameters.VesselFlag = null;
                _searchParameters.PortId = null;
                _searchParameters.Where = null;
            }
            _isAdvanceSearchAppliedOrAddInspection = false;
            // Builds today's date with the time part dropped, so the window ends at midnight at
            // the start of today.
            _toDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            RaisePropertyChanged(() => ToDate);
            // The start date is six calendar months before _toDate. AddMonths clamps to the
            // month's last day, so the 31st counted back into a 30-day month gives the 30th.
            _fromDate = _toDate.Value.AddMonths(-6);
            RaisePropertyChanged(() => FromDate);
            // The nested conditional picks the vessel filter. In vessel view it builds a Vessel
            // menu item for the current vessel id. If there is no side view and the code is not in
            // vessel view, the filter is null. Otherwise it takes
            // DashboardSideView.SelectedVesselFilter.
            _startParameters = new InspectionsStartParameters(_fromDate, _toDate, GetVesselId(), null, null,
                DashboardSideView == null || IsVesselView ? IsVesselView ? new UserMenuItem() { UserMenuItemType = UserMenuItemType.Vessel, Identifier = GetVesselId() } : null : DashboardSideView.SelectedVesselFilter)
            {
                // IsDue follows _selectedDueCount: a count of 30 gives IsDue true and InDays 30,
                // while 0 gives IsDue false and InDays 0.
                InspectionFilter = InspectionsFilter.All,
                IsDue = _selectedDueCount > 0,
                InDays = _selectedDueCount,
                IsOverDue = false,
                IsFromVesselDashBoard=true,
                IsVesselClicked=false
            };
            Refresh(_startParameters);
        }

        /// <summary>
        /// Delegates to the side view's own filter action and does nothing when no side view is
        /// attached.
        /// </summary>
        private void RefreshVesselInspectionList()
        {
            if (DashboardSideView != null)
            {
                DashboardSideView.ApplyFilterAction();
            }
        }

        /// <summary>
        /// To refresh Main and detail view after saving Inspection 
        /// </summary>
        /// <param name="isValid"></param>
        private void RefreshInspectionSideListDetail(bool isValid)
        {
            // A false message, or one that arrives before any start parameters exist, is ignored.
            // Otherwise the list reloads with the last parameters used.
            if (isValid && _startParameters != null)
            {
                _isInitialLoad = true;
                Refresh(_startParameters);
            }
        }
        /// <summary>
        /// Blank or whitespace ids are ignored. The lookup is started without being awaited, so
        /// this handler returns before the details arrive.
        /// </summary>
        private void RefreshSelectedInspectionDetail(string inspectionId)
        {
            if (!string.IsNullOrWhiteSpace(inspectionId))
            {
                GetSelectedInspectionDetail(inspectionId);
            }
        }
        /// <summary>
        /// Looks up a single inspection by id, using the current search criteria, and applies the
        /// returned details to the already selected item instead of replacing it. It then refreshes
        /// the header statistics.
        /// </summary>
        private async Task GetSelectedInspectionDetail(string inspectionId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // This stays null when no search has been set, and the request then carries no
            // criteria.
            InspectionsOverviewForVesselsRequest searchParameters = null;

            if (_searchParameters != null)
            {
                // Copies the current search criteria into a new request narrowed to one inspection
                // id. The _showDetainedVessels flag feeds both IsDetention and IsShowDetained.
                searchParameters = new InspectionsOverviewForVesselsRequest
                {
                    OfficeId = _searchParameters.OfficeId,
                    MenuType = _searchParameters.MenuType,
                    FleetId = _searchParameters.FleetId,
                    VesselId = _searchParameters.VesselId,
                    VesselIds = _searchParameters.VesselIds,
                    InspectionTypeIds = _searchParameters.InspectionTypeIds,
                    InspectionFindingTypes = _searchParameters.InspectionFindingTypes,
                    InspectionsFilter = _searchParameters.InspectionsFilter,
                    IsFindingOutstanding = true,//Currently not using
                    IsFindingOverdue = true,//Currently not using
                    IsPendingClosure = true,//Currently not using
                    IsClosed = _searchParameters.IsClosed,
                    IsAllSelected = _searchParameters.IsAllSelected,
                    StartDate = _searchParameters.StartDate,
                    EndDate = _searchParameters.EndDate,
                    FilterString = _searchParameters.FilterString,
                    IsDetention = _showDetainedVessels,
                    IsShowDetained = _showDetainedVessels,
                    IsAtPort = _showAtPort,
                    IsAtSea = _showAtSea,
                    InDays = 0, //Currently not using
                    IsDue = false, //Currently not using
                    IsOverdue = false, //Currently not using
                    InspectionId = inspectionId,
                    DetentionStatusIds = _searchParameters.DetentionStatusIds,
                    PageRequest = new PagedRequest
                    {
                        PageSize = 1,
                        PageNumber = 1
                    }
                };
            }

            // A second one-item page request wraps the whole call, so paging is set both inside
            // the criteria and on the outer CorePagedRequest.
            var pageRequest = new PagedRequest
            {
                PageSize = 1,
                PageNumber = 1
            };
            PagedResponse<List<VesselInspectionMenuItem>> inspectionsDetails = null;
            // Any exception, including cancellation, is swallowed and leaves inspectionsDetails
            // null, so nothing below updates the selection.
            try
            {
                inspectionsDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselInspectionDetailList(new CorePagedRequest<InspectionsOverviewForVesselsRequest>(pageRequest, searchParameters), token);
            }
            catch (Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Requires a response, a result list and at least one entry; otherwise the selected
            // item is left unchanged.
            if (inspectionsDetails != null && inspectionsDetails.Result != null && inspectionsDetails.Result.Any())
            {
                var selectedItemDetailAfterSave = inspectionsDetails.Result.Select(x => new VesselInspectionItemViewModel(x, searchParameters.InspectionsFilter, NavigationContext)).FirstOrDefault();
                // The side menu label switches to the vessel name only when the start parameters
                // are scoped to a vessel.
                if (!string.IsNullOrWhiteSpace(_startParameters.VesselId))
                {
                    DashboardSideView.MenuLabel = selectedItemDetailAfterSave.Entity.VesselName;
                }
                if (selectedItemDetailAfterSave != null)
                {
                    SelectedItem.SetEntityDetails(selectedItemDetailAfterSave.Entity);
                    RefreshHeaderStats();
                }
            }
        }
        /// <summary>
        /// Loads the vessel header and records whether the vessel is currently under management.
        /// Only cancellation is caught here; other exceptions propagate, but RemoveIsBusy still
        /// runs. A blank id skips the call and leaves _isVesselInManagement unchanged.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId, CancellationToken token)
        {
            AddIsBusy();
            VesselPreview vesselDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (vesselDetail != null)
            {
                // The vessel counts as not in management when both dates are missing, the end date
                // has passed or the start date is still in the future. For example, a start date
                // in the past with no end date counts as in management.
                if ((!vesselDetail.MangagementEnd.HasValue && !vesselDetail.MangagementStart.HasValue) ||
                    (vesselDetail.MangagementEnd.HasValue && vesselDetail.MangagementEnd.Value < DateTime.Now) ||
                    (vesselDetail.MangagementStart.HasValue && vesselDetail.MangagementStart.Value > DateTime.Now))
                {
                    _isVesselInManagement = false;
                    VMService.DialogService.Alert("To add Inspection report, vessel management should be full management or technical management, and in active state.");
                }
                else
                {
                    _isVesselInManagement = true;
                }
            }
            // Runs even when no detail was loaded, so command availability is re-evaluated on
            // every call.
            RaiseCommandChange();
        }
        private async Task GetCurrentMappedFleetByVesId(CancellationToken token)
        {
            // Clearing the field first means a skipped or cancelled call leaves null rather than a
            // previous vessel's fleet.
            _currentFleetDetails = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _currentFleetDetails = await VMService.DataService.VesselServiceCoreAPI.GetCurrentMappedFleetByVesId(_vesselId, token);
                }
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
        /// Set appropriate Toggle filter selected or not based on filter applied
        /// </summary>
        private void SetVirToggleFilter()
        {
            // The toggle is checked only when the id list holds exactly one entry and that entry
            // is the VIR key. So [VIR] checks it, while [VIR, PSC] or an empty list unchecks it.
            if (InspectionTypeIdList != null && _showVirTogg != null)
            {
                _showVirTogg.IsChecked = InspectionTypeIdList.Count() == 1 && InspectionTypeIdList.Any(x => string.Equals(x, InspectionType.VIR.GetKeyValue()));
            }
        }
        /// <summary>
        /// Used to set from and to date after advance search
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        public void SetFromAndToDate(DateTime? fromDate, DateTime? toDate)
        {
            // Writes the backing fields and raises both notifications by hand, so any logic in the
            // FromDate and ToDate setters is not run.
            _fromDate = fromDate;
            _toDate = toDate;
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);
        }
        /// <summary>
        /// To handle restricted menu in dashboard
        /// </summary>
        /// <param name="vesselMappingEnabled"></param>
        public void SetVesselMappingFlag(bool vesselMappingEnabled)
        {
            _vesselMappingEnabled = vesselMappingEnabled;
        }
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribing before dropping the reference stops Progress from holding a
                // delegate back to this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion

        /// <summary>
        /// Tears the view model down by unregistering its messenger handlers, cleaning up and
        /// dropping child filters and the side view, and clearing commands and parameter objects.
        /// The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // Each Unregister names the same token and handler used at registration. Two handlers
            // share the RefreshSideList token and are told apart by message type,
            // InspectionsStartParameters versus string.
            Messenger.Default.Unregister<InspectionsStartParameters>(this, Constant.RefreshSideList, FilterSideList);
            Messenger.Default.Unregister<string>(this, Constant.RefreshSideList, RefreshById);

            Messenger.Default.Unregister<bool>(this, Constant.RefreshInspectionSideList, RefreshInspectionSideListDetail);

            Messenger.Default.Unregister<string>(this, Constant.RefreshSelectedInspection,
                RefreshSelectedInspectionDetail);

            if (DashboardSideView != null)
            {
                // The side view is cleaned up before its reference is dropped, as are the toggle,
                // detention and certificate filters below.
                DashboardSideView.Cleanup();
                DashboardSideView = null;
            }

            if (OnRefreshComplete != null)
                OnRefreshComplete = null;

            if (_addInspectionCommand != null)
                _addInspectionCommand = null;

            if (_advancedSearchCommand != null)
                _advancedSearchCommand = null;

            if (_printSIREReportCommand != null)
                _printSIREReportCommand = null;

            if (_printSIRECausesReportCommand != null)
                _printSIRECausesReportCommand = null;

            if (_printOutstandingDeficienciesReportCommand != null)
                _printOutstandingDeficienciesReportCommand = null;

            if (_showVirTogg != null)
            {
                _showVirTogg.Cleanup();
                _showVirTogg = null;
            }
            if (_detentionStatusFilterList != null)
            {
                _detentionStatusFilterList.Clear();
                _detentionStatusFilterList = null;
            }
            if (_detentionStatusFilter != null)
            {
                _detentionStatusFilter.Cleanup();
                _detentionStatusFilter = null;
            }
            if (_detentionStatusList != null)
            {
                _detentionStatusList.Clear();
                _detentionStatusList = null;
            }
            if (_cocFilter != null)
            {
                _cocFilter.Cleanup();
                _cocFilter = null;
            }
            if (_cocFilterList != null)
            {
                _cocFilterList = null;
            }
            _searchParameters = null;
            _startParameters = null;
            _periodFilter = null;
            _clearFilterCommand = null;
            _refreshVesselInspectionListCommand = null;
            _currentFleetDetails = null;

            // Base cleanup runs after this type's own state is released.
            base.Cleanup();
        }
    }
}

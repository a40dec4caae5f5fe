/*
 * Loads the vessel inspection side list and handles the selection, add-inspection, advanced search
 * and filter actions that reload it. GetItems builds the search request from the start parameters
 * and reads every page of inspection details. It wraps each result as an item view model, narrows
 * and flags the items, adds them to the list and restores the requested selection.
 * _searchParameters, _startParameters and Parameter are shared by all of these paths. The add and
 * advanced search dialogs get RefreshSideList callbacks that write the chosen values back into
 * that state and then call Refresh.
 */
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Task;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.Framework.Inspection.ViewModel.Start.AdvancedSearch;
using EvraTo.Framework.Resource.UserControlItems;
using EvraTo.Framework.Resource.ViewActivation;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Inspection.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public sealed partial class StartItemsViewModel : SideListViewModel<VesselInspectionItemViewModel>
    {
        /// <summary>
        /// Items are added directly with AddRange, and the method then returns an empty
        /// ScrollResult, so the caller gets no items from the return value. The one exception is
        /// design mode, which returns a sample list reported as a single page.
        /// </summary>
        protected override async Task<ScrollResult<List<VesselInspectionItemViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, object parameter, CancellationToken token)
        {
            if (IsInDesignMode)
            {
                // Design-time sample data; the first sample becomes the selection if nothing is
                // selected yet.
                var items = GetInspectionList();

                if (SelectedItem == null)
                {
                    SelectedItem = items.FirstOrDefault();
                }

                // Only TotalPages and PageSize are set here; TotalRecords and PageNumber keep
                // their defaults.
                var data = new PagedResponse<List<VesselInspectionMenuItem>>();
                data.TotalPages = 1;
                data.PageSize = 65;

                return new ScrollResult<List<VesselInspectionItemViewModel>>(items, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            // The cast yields null when the parameter is of another type, and GetInspectionRequest
            // is called with that null as well.
            InspectionsStartParameters objParameter = parameter as InspectionsStartParameters;
            GetInspectionRequest(objParameter);

            // Stays null when there are no search parameters, so nothing is added, but the header
            // stats are still refreshed below.
            var inspectionsDetails = default(List<VesselInspectionMenuItem>);

            if (_searchParameters != null)
            {
                _searchParameters.PageRequest = request;

                // All pages are gathered into one list; each callback call sends one paged core
                // request with the same search parameters and cancellation token.
                inspectionsDetails = await SharedFunctions.GetTotalItemsByPagedServiceAsync<VesselInspectionMenuItem>(500, (pageRequest) =>
                {
                    return VMService.DataService.VesselServiceCoreAPI.GetVesselInspectionDetailList(new CorePagedRequest<InspectionsOverviewForVesselsRequest>(pageRequest, _searchParameters), token);
                });
            }

            if (inspectionsDetails != null && inspectionsDetails.Any())
            {
                // Each item gets the current inspections filter, the craft-changed callback and
                // the vessel mapping flag.
                var items = inspectionsDetails.Select(x => new VesselInspectionItemViewModel(x, _searchParameters.InspectionsFilter, NavigationContext)
                {
                    OnSelectedCraftChanged = OnSelectedCraftChanged,
                    VesselMappingEnabled = _vesselMappingEnabled
                }).ToList();

                // The list is known to be non-empty here, so First() has an element; the side menu
                // label shows that item's vessel name when a vessel was requested.
                if (!string.IsNullOrWhiteSpace(_startParameters.VesselId))
                    DashboardSideView.MenuLabel = items.First().Entity.VesselName;

                // Only one narrowing applies, and OMAId takes precedence over ActionCode. In both
                // cases the items are compared against fixed values, not against the parameter's
                // own value.
                if (objParameter != null && objParameter.OMAId != null)
                    items = items.Where(x => x.Entity != null && x.Entity.OMAId != null && x.Entity.OMAId.Equals(EnumsHelper.GetKeyValue(InspectionOMVActionType.PrimaryProgramVesselEntry))).ToList();
                else if (objParameter != null && objParameter.ActionCode != null)
                    items = items.Where(x => x.Entity != null && x.Entity.ActionCode != null && x.Entity.ActionCode.Equals("INCMAN000357")).ToList();

                // Narrowing can empty the list, and in that case nothing is added and the
                // selection is left unchanged.
                if (items != null && items.Any())
                {
                    // Items whose inspection type is "9A" are marked to show OMS details.
                    items.Where(x => !string.IsNullOrWhiteSpace(x.InspectionTypeId) && x.InspectionTypeId.Equals("9A"))
                        .ToList().ForEach(y => { y.ShowOMSDetails = true; });

                    // Any non-blank screening status shows the screening company. Only Accepted,
                    // AcceptedBasedOnSire and Rejected also show a status label. For example, a
                    // Rejected item gets both flags and "Screening Rejected", while some other
                    // non-blank status only shows the company.
                    if (items.Any(y => !string.IsNullOrWhiteSpace(y.ScreeningStatusId)))
                    {
                        var oilMajorScreeningItems = items.Where(y => !string.IsNullOrWhiteSpace(y.ScreeningStatusId));

                        foreach (var item in oilMajorScreeningItems)
                        {
                            if (!string.IsNullOrWhiteSpace(item.ScreeningStatusId) &&
                                (item.ScreeningStatusId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.Accepted) || item.ScreeningStatusId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.AcceptedBasedOnSire)
                                || item.ScreeningStatusId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.Rejected)))
                            {
                                item.IsVisibleScreeningStatus = true;
                                item.ScreeningStatusDescription = item.ScreeningStatusId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.Rejected) ? "Screening Rejected" : "Screening Accepted";
                            }

                            if (!string.IsNullOrWhiteSpace(item.ScreeningStatusId))
                            {
                                item.ShowScreeningCompany = true;
                            }
                        }

                    }
                    // Appends to the list; the selection is restored below against the full Items
                    // collection, not just this batch.
                    AddRange(items);

                    // Reselects the inspection named in the start parameters, for example after
                    // adding or editing one, if it is now in the list.
                    if (_startParameters != null && !string.IsNullOrWhiteSpace(_startParameters.InspectionId) && Items.Any(x => x.Entity.InspectionId == _startParameters.InspectionId))
                    {
                        var selectedItem = Items.FirstOrDefault(x => x.Entity.InspectionId == _startParameters.InspectionId);
                        if (selectedItem != null)
                        {
                            SelectedItem = selectedItem;
                            // The finding tab request is applied once. FindingId,
                            // IsManageActionsSelected and IsFindingTabSelected are cleared after
                            // use, so later refreshes do not reopen the finding or the
                            // manage-actions view.
                            if (_startParameters != null && _startParameters.IsFindingTabSelected.HasValue && _startParameters.IsFindingTabSelected.Value)
                            {
                                SelectedItem.IsFindingTabSelected = _startParameters.IsFindingTabSelected.Value;

                                if (!String.IsNullOrWhiteSpace(_startParameters.FindingId))
                                {
                                    SelectedItem.SelectedFindingId = _startParameters.FindingId;
                                    _startParameters.FindingId = null;
                                    SelectedItem.IsManageActionsSelected = _startParameters.IsManageActionsSelected;
                                    _startParameters.IsManageActionsSelected = false;
                                }
                                _startParameters.IsFindingTabSelected = null;
                            }
                            else
                            {
                                // With no finding tab request, any finding state left on the
                                // reselected item is cleared.
                                if (SelectedItem != null)
                                {
                                    SelectedItem.IsFindingTabSelected = null;
                                    SelectedItem.SelectedFindingId = null;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Falls back to the first item when no inspection was requested or the
                        // requested one is not in the list.
                        SelectedItem = Items.FirstOrDefault();
                    }
                }
            }
            // Runs on every path outside design mode, including when no data was loaded.
            RefreshHeaderStats();
            return ScrollResult<List<VesselInspectionItemViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Publishes a page URL that records the selected inspection, its vessel, the date range
        /// and the fleet, so the Inspection StartView can be reopened at this item. Command states
        /// are refreshed even when the selection becomes null.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null)
            {
                InspectionsStartParameters refreshParam = new InspectionsStartParameters()
                {
                    InspectionFilter = InspectionsFilter.None,
                    InspectionId = SelectedItem.InspectionId,
                    VesselId = SelectedItem.VesselId,
                    FromDate = FromDate,
                    ToDate = ToDate,
                    TechOfficeId = SelectedItem.CompanyId,
                    FleetId = _currentFleetDetails?.FleetId,
                    InspectionDate = SelectedItem.InspectionDate,
                    showTags = false,
                    showUtc = false,
                };
                PageSourceParameters parameters = new PageSourceParameters()
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(refreshParam),
                    Title = string.Format("Vessel Inspection Report - {0}",SelectedItem.VesselName),
                    NavigationDetails =new PageSourceNavigationDetails
                    {
                        ModuleName = "Inspection",
                        ViewName = "StartView",
                        Param = refreshParam
                    }
                };
                SetURL(parameters);
            }
            RaiseCommandChange();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Forwards a craft change from an item to the dashboard side view and ignores null vessels
        /// or a missing side view.
        /// </summary>
        private void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel vessel)
        {
            if (DashboardSideView != null && vessel != null)
            {
                DashboardSideView.OnSelectedCraftChanged(vessel);
            }
        }

        /// <summary>
        /// Stores the id as the requested inspection so the reload selects it. If there are no
        /// start parameters, the list is refreshed without a preselection.
        /// </summary>
        private void RefreshById(string selectedID)
        {
            if (_startParameters != null)
            {
                _startParameters.InspectionId = selectedID;
            }
            Refresh();
        }

        /// <summary>
        /// Adding requires both the security permission under the given key and a vessel that is in
        /// management.
        /// </summary>
        private bool CanAddInspection()
        {
            return VMService.ModuleService.GetSecurityKey("Inspection", "2927CE06-60DA-4BF0-919C-75316C5B6ED4").Permission && _isVesselInManagement;
        }

        /// <summary>
        /// The vessel comes from the selected item first, then from the side filter if that filter
        /// is a vessel; otherwise the new inspection has no vessel. Type, company, user and port
        /// are prefilled from the current search.
        /// </summary>
        private void ExecuteAddInspectionCommand()
        {
            Contracts.DtoClasses.Inspection dtoObject = new Contracts.DtoClasses.Inspection();

            _isAdvanceSearchAppliedOrAddInspection = true;

            if (SelectedItem != null)
                dtoObject.VesselId = SelectedItem.Entity.VesselId;
            else if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
            {
                dtoObject.VesselId = DashboardSideView.SelectedVesselFilter.Identifier;
            }

            _vesselId = dtoObject.VesselId;

            if (_searchParameters != null)
            {
                dtoObject.InspectionTypeId = _searchParameters.InspectiontypeId;
                dtoObject.CompanyId = _searchParameters.CompanyId;
                dtoObject.UserId = _searchParameters.DepartmentMemberId;
                dtoObject.PortId = _searchParameters.PortId;
            }

            AddInspectionParameters addInspectionParameters = new AddInspectionParameters(dtoObject, RefreshSideList, _vesselMappingEnabled);

            VMService.ModuleNavigationService.Inspection.NavigateAddEditInspectionDialog(
                NavigationContext, addInspectionParameters);

        }

        /// <summary>
        /// Takes the request returned by the advanced search dialog, copies its date range and
        /// inspection type into the start parameters, and reloads with them. A null request clears
        /// the search and reloads with the existing Parameter.
        /// </summary>
        private void RefreshSideList(InspectionsOverviewForVesselsRequest parameter)
        {
            _searchParameters = parameter;
            if (_searchParameters != null)
            {
                InspectionsStartParameters startParameters = Parameter as InspectionsStartParameters;
                if (startParameters != null)
                {
                    startParameters.FromDate = _searchParameters.StartDate;
                    startParameters.ToDate = _searchParameters.EndDate;
                    startParameters.InspectionTypeId = _searchParameters.InspectiontypeId;

                    Parameter = startParameters;
                }
            }
            Refresh(Parameter);
        }

        /// <summary>
        /// An empty InspectionId sets the advanced-search-or-add flag, and a real id clears it.
        /// That id becomes the requested inspection for the next load.
        /// </summary>
        private void RefreshSideList(Contracts.DtoClasses.Inspection param)
        {
            InspectionsStartParameters refreshParam = Parameter as InspectionsStartParameters;
            if (refreshParam != null)
            {
                if (string.IsNullOrEmpty(param.InspectionId))
                {
                    _isAdvanceSearchAppliedOrAddInspection = true;
                }
                else
                {
                    _isAdvanceSearchAppliedOrAddInspection = false;
                }
                refreshParam.InspectionId = param.InspectionId;
                refreshParam.VesselId = param.VesselId;
                Parameter = refreshParam;

                // The date range is only ever widened. With 1–31 as the current range, an
                // inspection from 5–20 changes nothing, while one starting earlier moves FromDate
                // back. The flag is set around these assignments and reset before the single
                // Refresh.
                _blockPropertyChanged = true;

                if (_fromDate > param.FromDate)
                    FromDate = param.FromDate;

                if (_toDate < param.EndDate)
                    ToDate = param.EndDate;

                _blockPropertyChanged = false;

                Refresh(Parameter);
            }
        }


        /// <summary>
        /// The first use creates a request holding the current date range and an empty finding type
        /// list. After that the same request is reused, so the dialog reopens with the previous
        /// criteria.
        /// </summary>
        private void AdvancedSearch()
        {
            if (_searchParameters == null)
            {
                _searchParameters = new InspectionsOverviewForVesselsRequest();
                _searchParameters.InspectionFindingTypes = new List<string>();
                _searchParameters.StartDate = _fromDate;
                _searchParameters.EndDate = _toDate;
            }

            _isAdvanceSearchAppliedOrAddInspection = true;

            AdvancedSearchParameters parameters = new AdvancedSearchParameters(RefreshSideList, _searchParameters);
            ParameterOverrides overrides = new ParameterOverrides { { "parameters", parameters } };
            VMService.DialogService.ShowInContext("Inspection", "AdvancedSearchView", overrides, NavigationContext);
        }

        private bool CanAdvancedSearch()
        {
            return true;
        }

        /// <summary>
        /// In vessel view, or without a side view, the filter is a vessel item for GetVesselId when
        /// IsVesselView is true and null otherwise. In all other cases the side view's selected
        /// filter is used, and InDays comes from the selected due count.
        /// </summary>
        private void FilterSideList(InspectionsStartParameters refreshParam)
        {
            _sideFilterDetails = DashboardSideView;
            refreshParam.Filter = (DashboardSideView == null || base.IsVesselView) ? (IsVesselView ? new UserMenuItem { UserMenuItemType = UserMenuItemType.Vessel, Identifier = GetVesselId() } : null)
            : DashboardSideView.SelectedVesselFilter;
            refreshParam.InDays = _selectedDueCount;
            Refresh(refreshParam);
        }
    }
}

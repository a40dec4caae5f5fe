/*
 * Fills a side list of vessel inspection items and picks the due-in filter for it.
 * InternalScrollAsync returns sample items in design mode. Otherwise it fetches the inspection
 * menu through the paged vessel service, narrows the results by the start parameters, sets
 * screening display flags and adds the items to the list itself. It then selects an item and hands
 * any one-shot navigation flags from _startParameters to that item. GetDueInTypeList loads the
 * due-date filter options and stores the chosen one in _selectedDueCount and DueInDaysLabel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.Framework.Inspection.ViewModel.Data;
using InspectionOMVActionType = EvraTo.DataServices.Shared.Enumerations.Common.InspectionOMVActionType;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public sealed partial class StartItemsViewModel : SideListViewModel<VesselInspectionItemViewModel>
    {
        protected async override Task<ScrollResult<List<VesselInspectionItemViewModel>>> InternalScrollAsync(PagedRequest request, object parameter,
            System.Threading.CancellationToken token)
        {
            // In design mode no service is called. The sample list is returned through the scroll
            // result as a single page, and the first sample item is selected if nothing is
            // selected yet.
            if (IsInDesignMode)
            {
                var inspectionList = GetInspectionList();

                if (SelectedItem is null)
                {
                    SelectedItem = inspectionList.FirstOrDefault();
                }

                // Only the page count and page size are set, so TotalRecords and PageNumber reach
                // the ScrollResult with their default values.
                var pagedResponse = new PagedResponse<List<VesselInspectionMenuItem>>();                
                pagedResponse.TotalPages = 1;
                pagedResponse.PageSize = 65;
                return new ScrollResult<List<VesselInspectionItemViewModel>>(inspectionList, pagedResponse.TotalPages, pagedResponse.TotalRecords,
                                                                            pagedResponse.PageSize, pagedResponse.PageNumber);
            }
            else
            {
                // The as-cast gives null when parameter is of another type. Both filters below
                // check for that null before reading the parameters.
                InspectionsStartParameters inspectionsStartParameters = parameter as InspectionsStartParameters;

                GetInspectionRequest(inspectionsStartParameters);

                List<VesselInspectionMenuItem> inspectionMenuDataSource = null;

                // When _searchParameters is still null, no request is sent, no items are added and
                // the method goes straight on to RefreshHeaderStats.
                if (_searchParameters != null)
                {
                    _searchParameters.PageRequest = request;

                    int totalCount = 500;

                    inspectionMenuDataSource = await SharedFunctions.GetTotalItemsByPagedServiceAsync(totalCount, async (tempRequest) =>
                    {          
                        return await VMService.DataService.VesselServiceCoreAPI.GetInspectionMenuList(_searchParameters, token);
                    });
                }

                if (inspectionMenuDataSource != null && inspectionMenuDataSource.Any())
                {
                    var items = inspectionMenuDataSource.Select(x => new VesselInspectionItemViewModel(x)).ToList();

                    #region -- Find the current Vessel Name in Breadcrumbs

                    // The list holds at least one item here because of the Any check above, so the
                    // first item's vessel name becomes the menu label.
                    if (!String.IsNullOrWhiteSpace(_startParameters.VesselId))
                        DashboardSideView.MenuLabel = items.First().Entity.VesselName;

                    #endregion -- Find the current Vessel Name in Breadcrumbs

                    #region -- Filter out OMA Inspection --

                    // Remove if OMVActionId != OMA Menu
                    if (inspectionsStartParameters != null && inspectionsStartParameters.OMAId != null)
                    {
                        // An OMAId on the parameters takes precedence over ActionCode. Only items
                        // whose OMAId matches the key of InspectionOMVActionType.OMAMenu are kept.
                        items = items.Where(x => x.Entity != null && x.Entity.OMAId != null && x.Entity.OMAId.Equals(EnumsHelper.GetKeyValue(InspectionOMVActionType.OMAMenu))).ToList();
                    }
                    else if (inspectionsStartParameters != null && inspectionsStartParameters.ActionCode != null)
                    {
                        // Reached only when there is no OMAId. Only items with this exact action
                        // code are kept.
                        items = items.Where(x => x.Entity != null && x.Entity.ActionCode != null && x.Entity.ActionCode.Equals("INCMAN000357")).ToList();
                    }

                    #endregion -- Filter out OMA Inspection --

                    // Either filter can remove every item. In that case nothing is added and the
                    // current selection is left as it was.
                    if (items != null && items.Any())
                    {
                        // Display OMS Details for Open Critical Questions
                        items.Where(x => !string.IsNullOrWhiteSpace(x.InspectionTypeId) && x.InspectionTypeId.Equals("9A"))
                            .ToList().ForEach(y => y.ShowOMSDetails = true);

                        #region -- Screening Status --
                        
                        // Accepted, AcceptedBasedOnSire and Rejected make the status visible, and
                        // Rejected is the only one that gets the "Screening Rejected" text. Any
                        // other non-blank status leaves the status hidden but still shows the
                        // screening company.
                        if (items.Any(y => !string.IsNullOrWhiteSpace(y.ScreeningStatusId)))
                        {
                            var screeningStatusItems = items.Where(y => !string.IsNullOrWhiteSpace(y.ScreeningStatusId));

                            foreach (var inspectionItem in screeningStatusItems)
                            {
                                if (!string.IsNullOrWhiteSpace(inspectionItem.ScreeningStatusId) && (inspectionItem.ScreeningStatusId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.Accepted) ||
                                    inspectionItem.ScreeningStatusId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.AcceptedBasedOnSire) ||
                                    inspectionItem.ScreeningStatusId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.Rejected)))
                                {
                                    inspectionItem.IsVisibleScreeningStatus = true;
                                    inspectionItem.ScreeningStatusDescription = inspectionItem.ScreeningStatusId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.Rejected) ?
                                        "Screening Rejected" : "Screening Accepted";
                                }

                                if (!string.IsNullOrWhiteSpace(inspectionItem.ScreeningStatusId))
                                {
                                    inspectionItem.ShowScreeningCompany = true;
                                }
                            }
                        }

                        #endregion -- Screening Status --

                        // The items are added to the list directly rather than returned. That is
                        // why this branch always ends with an empty ScrollResult.
                        this.AddRange(items);

                        // The search runs over this.Items after the new items have been added. An
                        // InspectionId that matches nothing falls through to selecting the first
                        // item.
                        if (_startParameters != null && !string.IsNullOrWhiteSpace(_startParameters.InspectionId) && this.Items.Any(x => x.Entity.InspectionId.Equals(_startParameters.InspectionId)))
                        {
                            var selectedInspectionItem = this.Items.FirstOrDefault(y => y.Entity.InspectionId.Equals(_startParameters.InspectionId));

                            if (selectedInspectionItem != null)
                            {
                                this.SelectedItem = selectedInspectionItem;

                                // Navigation flags are copied onto the selected item and then
                                // cleared on _startParameters. The next call that finds
                                // IsFindingTabSelected null takes the else branch and resets the
                                // item's tab and finding state. This means a finding is opened
                                // only once per navigation.
                                if (_startParameters != null && _startParameters.IsFindingTabSelected.HasValue && _startParameters.IsFindingTabSelected.Value)
                                {
                                    this.SelectedItem.IsFindingTabSelected = _startParameters.IsFindingTabSelected.Value;

                                    if (!string.IsNullOrWhiteSpace(_startParameters.FindingId))
                                    {
                                        this.SelectedItem.SelectedFindingId = _startParameters.FindingId;

                                        // If Finding tab is selected and there is Finding id, then make Finding Id to null.
                                        _startParameters.FindingId = null;

                                        // Pass Manage Actions from _startParameters to the selected item, then reset it to false on the _startParameters.
                                        this.SelectedItem.IsManageActionsSelected = _startParameters.IsManageActionsSelected;
                                        // IsManageActionsSelected is passed on only when a
                                        // FindingId was supplied.
                                        _startParameters.IsManageActionsSelected = false;

                                    }                                    
                                    _startParameters.IsFindingTabSelected = null;
                                }
                                else
                                {
                                    if (this.SelectedItem != null)
                                    {
                                        this.SelectedItem.IsFindingTabSelected = null;
                                        this.SelectedItem.SelectedFindingId = null;
                                    } 
                                }
                            }
                        }
                        else
                        {
                            this.SelectedItem = this.Items.FirstOrDefault();
                        }
                    }
                }
                // Runs whether or not any items were loaded or selected.
                RefreshHeaderStats();
                return ScrollResult<List<VesselInspectionItemViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// The busy indicator is raised before the request and always lowered in finally. A
        /// cancelled request is swallowed, so DueInTypeList keeps its earlier value and the
        /// selection below still runs on that value.
        /// </summary>
        public async Task GetDueInTypeList(System.Threading.CancellationToken cancellationToken)
        {
            AddIsBusy();
            try
            {
                DueInTypeList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionOverviewDueFilter(InspectionManagerOverviewFilter.DateDue, cancellationToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (DueInTypeList != null && DueInTypeList.Any())
            {
                InspectionOverviewFilterResponse inspectionOverviewFilter = null;

                // With IsDue false, the first option is used whatever InDays holds.
                if (_startParameters != null && _startParameters.IsDue == false)
                {
                    inspectionOverviewFilter = DueInTypeList.FirstOrDefault();
                }
                else if (_startParameters != null && _startParameters.IsDue == true && _startParameters.InDays != null)
                {
                    // With IsDue true, the option whose Value equals InDays is chosen, or the
                    // first option if none matches. If IsDue is true but InDays is null, no branch
                    // matches and the count and label stay unchanged.
                    inspectionOverviewFilter = DueInTypeList.Any(x => x.Value == _startParameters.InDays.Value) ? DueInTypeList.Where(x => x.Value == _startParameters.InDays.Value).FirstOrDefault() : DueInTypeList.FirstOrDefault();
                }
                else if (_startParameters == null || (_startParameters.IsDue == null))
                {
                    // With no parameters, or IsDue null, the order of choice is the IsDefault
                    // option, then the option with Value 30, then the first option. For example,
                    // options 7, 30 and 60 with none marked default give 30.
                    inspectionOverviewFilter = DueInTypeList.Any(x => x.IsDefault) ? DueInTypeList.Where(x => x.IsDefault).FirstOrDefault() : DueInTypeList.Any(x => x.Value == 30) ? DueInTypeList.Where(x => x.Value == 30).FirstOrDefault() : DueInTypeList.FirstOrDefault();
                }

                if (inspectionOverviewFilter != null)
                {
                    // Both fields change only when an option was found, so an empty or null list
                    // leaves the previous count and label in place.
                    _selectedDueCount = inspectionOverviewFilter.Value;
                    DueInDaysLabel = inspectionOverviewFilter.Description;
                }
            }
        }
    }
}

/*
 * Backs the enlarged management-of-change dashboard tile, which has three status tabs, their
 * counts, and a per-vessel detail list loaded from the MOC data service. Refresh takes the
 * dashboard parameters and picks a tab from TabIndex. It then builds a detail request whose status
 * filter follows that tab, copies the summary counts onto the tabs and loads the details.
 * SelectContent repeats the request build and the load when the user switches tabs. The stored
 * parameters, the request and the tab list are shared state, so _parameter must be set before a
 * request is built. Row commands open the management-of-change browse page with a parameter
 * dictionary built from the clicked row.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.MOC;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.MOC.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.MOC;

internal class HSEQManagementOfChangeMaxViewModel : TileViewModel
{
    /// <summary>
    /// Keeps the IsSelected flags of TabItems in step with SelectedTabItem; the SelectedTabItem
    /// setter calls it.
    /// </summary>
    private readonly ActivitiesHelper _activitiesHelper;
    /// <summary>
    /// Last parameters accepted by Refresh, null until then; the request builder and the three
    /// navigation commands read from it.
    /// </summary>
    private DashboardContentParameters _parameter;
    private int? _tabIndex;
    private int? _filterIndex;
    private INavigationContext _navigationContext;
    /// <summary>
    /// Filter id from the last accepted Refresh; a different incoming id lets Refresh run again.
    /// </summary>
    private string _selectedFilter;
    /// <summary>
    /// Request sent for the detail list, replaced by SetStatusIdsForMocDetails on each tab change;
    /// its statusIds also feed NavigateMOCBrowsePageId.
    /// </summary>
    private DashboardMocDetailsStatisticRequest _vesselDetailForSelectedMenuTypeReq;
    #region Properties

    private IList<ContentTabItemViewModel> _tabItems;
    public IList<ContentTabItemViewModel> TabItems
    {
        get => _tabItems;
        set => Set(ref _tabItems, value);
    }

    private ContentTabItemViewModel _selectedTabItem;
    public ContentTabItemViewModel SelectedTabItem
    {
        get => _selectedTabItem;
        set
        {
            Set(ref _selectedTabItem, value);
            // Runs after every assignment, the constructor's included, so the tab flags always
            // follow the selection.
            _activitiesHelper.UpdateCollectionSelectionStates(TabItems, _selectedTabItem);
        }
    }

    private IEnumerable<DashboardMocDetailStatisticResponse> _selectedMOCDetails;
    public IEnumerable<DashboardMocDetailStatisticResponse> SelectedMOCDetails
    {
        get => _selectedMOCDetails;
        set => Set(ref _selectedMOCDetails, value);
    }

    private DashboardMocDetailStatisticResponse _selectedManagementOfChange;
    public DashboardMocDetailStatisticResponse SelectedManagementOfChange
    {
        get => _selectedManagementOfChange;
        set => Set(ref _selectedManagementOfChange, value);
    }

    private RelayCommand<ContentTabItemViewModel> _selectContentCommand;
    public RelayCommand<ContentTabItemViewModel> SelectContentCommand
    {
        get
        {
            // Created on first read and cached; Cleanup nulls the field, so a later read would
            // create a new command.
            return _selectContentCommand ?? (_selectContentCommand = new RelayCommand<ContentTabItemViewModel>
                (SelectContent));
        }
    }

    private RelayCommand<DashboardMocDetailStatisticResponse> _navigateOpenOrdersCommand;
    public RelayCommand<DashboardMocDetailStatisticResponse> NavigateOpenOrdersCommand
    {
        get
        {
            return _navigateOpenOrdersCommand ?? (_navigateOpenOrdersCommand =
                new RelayCommand<DashboardMocDetailStatisticResponse>(NavigateOpenOrdersDetail));
        }
    }

    private RelayCommand<DashboardMocDetailStatisticResponse> _navigateMOCBrowsePageIdCommand;
    public RelayCommand<DashboardMocDetailStatisticResponse> NavigateMOCBrowsePageIdCommand
    {
        get
        {
            return _navigateMOCBrowsePageIdCommand ?? (_navigateMOCBrowsePageIdCommand =
                new RelayCommand<DashboardMocDetailStatisticResponse>(NavigateMOCBrowsePageId));
        }
    }

    private RelayCommand<DashboardMocDetailStatisticResponse> _navigateExpiredPermitsCommand;
    public RelayCommand<DashboardMocDetailStatisticResponse> NavigateExpiredPermitsCommand
    {
        get
        {
            return _navigateExpiredPermitsCommand ?? (_navigateExpiredPermitsCommand =
            new RelayCommand<DashboardMocDetailStatisticResponse>(NavigateExpiredPermitDetail));
        }
    }
    #endregion Properties

    #region Constructor

    public HSEQManagementOfChangeMaxViewModel(IEventAggregator eventAggregator) :
        base(eventAggregator, "HSEQManagementOfChangeMaxView", false)
    {
        _activitiesHelper = new ActivitiesHelper();
        TabItems = CreateTabItems();
        // Starts on the initial approval tab, matching the IsSelected flag set in CreateTabItems;
        // assigning through the property also syncs the flags.
        SelectedTabItem = TabItems
            .FirstOrDefault(tabitem => tabitem.ContentType == DashboardMOCStatus.ApprovalPenidng);
    }
    #endregion Constructor

    #region Command Methods
    /// <summary>
    /// Acts only on parameters addressed to this view whose filter id, tab index or filter index
    /// differ from the stored values. The order matters: _parameter must be stored before
    /// SetStatusIdsForMocDetails reads it, and counts must be copied before the load, because
    /// GetDashboardMOCSummaryDetails skips the service call when the selected tab's count is zero.
    /// </summary>
    public override async void Refresh(DashboardContentParameters parameter)
    {
        if (parameter != null && parameter.ViewKey == "HSEQManagementOfChangeMaxView"
                    && (_selectedFilter != parameter.SelectedFilterId || _tabIndex != parameter.TabIndex || _filterIndex != parameter.FilterIndex))
        {
            _selectedFilter = parameter.SelectedFilterId;
            _parameter = parameter;
            SetSelectedTabItem(parameter);
            SetStatusIdsForMocDetails(SelectedTabItem);
            UpdateFilterCounts(parameter.DashboardMOCSummaryCount);
            await GetDashboardMOCSummaryDetails(parameter, SelectedTabItem);
        }
    }

    /// <summary>
    /// Reacts only to a tab other than the current one, so clicking the already selected tab does
    /// nothing. Looks the tab up in TabItems by content type, rebuilds the request for it and
    /// reloads with the parameters from the last Refresh.
    /// </summary>
    private async void SelectContent(ContentTabItemViewModel model)
    {
        if (model != null && SelectedTabItem != null && SelectedTabItem.ContentType != model.ContentType)
        {
            SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == model.ContentType);
            SetStatusIdsForMocDetails(model);
            await GetDashboardMOCSummaryDetails(_parameter, SelectedTabItem);
        }
    }
    #endregion Command Methods

    #region Private Methods

    /// <summary>
    /// Builds the three tabs in a fixed order: change planned at index 0, initial approval at 1 and
    /// work completed at 2. The else branch of UpdateFilterCounts relies on these positions.
    /// </summary>
    private List<ContentTabItemViewModel> CreateTabItems()
    {
        return new List<ContentTabItemViewModel>
        {
            new ContentTabItemViewModel
            {
                ContentType = DashboardMOCStatus.RequestForChange,
                Text = "Change Planned",
                Tooltip = "Change Planned"
            },
            new ContentTabItemViewModel
            {
                ContentType = DashboardMOCStatus.ApprovalPenidng,
                Text = "Initial Approval Pending",
                Tooltip = "Initial Approval Pending",
                IsSelected = true,
            },
            new ContentTabItemViewModel
            {
                ContentType = DashboardMOCStatus.FinalApprovalPending,
                Text = MOCStatus.WorkCompletedApprovalPending.GetDescription(),
                Tooltip = MOCStatus.WorkCompletedApprovalPending.GetDescription()
            }
        };
    }

    /// <summary>
    /// Maps the dashboard tab index to a tab, and the mapping does not follow list order: 0 selects
    /// initial approval, 1 change planned and 2 work completed. Any other index leaves the current
    /// selection unchanged.
    /// </summary>
    private void SetSelectedTabItem(DashboardContentParameters selectedParameter)
    {
        if (selectedParameter.TabIndex == 0)
        {
            SelectedTabItem = TabItems.FirstOrDefault(x => x.ContentType == DashboardMOCStatus.ApprovalPenidng);
        }
        else if (selectedParameter.TabIndex == 1)
        {
            SelectedTabItem = TabItems.FirstOrDefault(x => x.ContentType == DashboardMOCStatus.RequestForChange);
        }
        else if (selectedParameter.TabIndex == 2)
        {
            SelectedTabItem = TabItems.FirstOrDefault(x => x.ContentType == DashboardMOCStatus.FinalApprovalPending);
        }
    }

    /// <summary>
    /// Copies each summary count onto its tab, and a missing count becomes 0; for example,
    /// approvalPendingCount null and requestForChangeCount 4 give the tabs 0 and 4. Each tab is
    /// looked up by content type, so list order does not matter here.
    /// </summary>
    private void UpdateFilterCounts(DashboardMocCountStatisticResponse dashboardMOCSummaryCount)
    {
        if (dashboardMOCSummaryCount != null)
        {
            var initialApprovalTabItem = TabItems.FirstOrDefault(x => x.ContentType == DashboardMOCStatus.ApprovalPenidng);
            if (initialApprovalTabItem != null)
            {
                initialApprovalTabItem.Count = dashboardMOCSummaryCount.approvalPendingCount.GetValueOrDefault();
            }

            var changePlannedTabItem = TabItems.FirstOrDefault(x => x.ContentType == DashboardMOCStatus.RequestForChange);
            if (changePlannedTabItem != null)
            {
                changePlannedTabItem.Count = dashboardMOCSummaryCount.requestForChangeCount.GetValueOrDefault();
            }

            var workCompletedTabItem = TabItems.FirstOrDefault(x => x.ContentType == DashboardMOCStatus.FinalApprovalPending);
            if (workCompletedTabItem != null)
            {
                workCompletedTabItem.Count = dashboardMOCSummaryCount.finalApprovalPending.GetValueOrDefault();
            }
        }
        else
        {
            // Positions 0, 1 and 2 are change planned, initial approval and work completed. Zero
            // counts make the following detail load set an empty list.
            TabItems[0].Count = 0;
            TabItems[1].Count = 0;
            TabItems[2].Count = 0;
        }
    }

    /// <summary>
    /// Replaces the request even when parameter is null, so a null tab yields a request with no
    /// vessel fields or status ids. Menu type, identifier, vessel and rating fields come from the
    /// stored _parameter, and the status filter is a single key chosen by the tab's content type.
    /// </summary>
    private void SetStatusIdsForMocDetails(ContentTabItemViewModel parameter)
    {
        _vesselDetailForSelectedMenuTypeReq = new DashboardMocDetailsStatisticRequest();
        if (parameter != null)
        {
            _vesselDetailForSelectedMenuTypeReq.menuType = _parameter.VesselDetailForSelected.menuType;
            _vesselDetailForSelectedMenuTypeReq.identifier = _parameter.VesselDetailForSelected.identifier;
            _vesselDetailForSelectedMenuTypeReq.vesselId = _parameter.VesselDetailForSelected.vesselId;
            _vesselDetailForSelectedMenuTypeReq.showRatingIds = _parameter.VesselDetailForSelected.showRatingIds;
            if (parameter.ContentType == DashboardMOCStatus.ApprovalPenidng)
            {
                // Each tab maps to exactly one status key, produced by GetKeyValue on the matching
                // MOCStatus.
                _vesselDetailForSelectedMenuTypeReq.statusIds = new List<string> { MOCStatus.PendingInitialApproval.GetKeyValue() };
            }
            else if (parameter.ContentType == DashboardMOCStatus.RequestForChange)
            {
                _vesselDetailForSelectedMenuTypeReq.statusIds = new List<string> { MOCStatus.ChangePlanned.GetKeyValue() };
            }
            else if (parameter.ContentType == DashboardMOCStatus.FinalApprovalPending)
            {
                _vesselDetailForSelectedMenuTypeReq.statusIds = new List<string> { MOCStatus.WorkCompletedApprovalPending.GetKeyValue() };
            }
        }
    }

    /// <summary>
    /// Calls the service only when parameters exist and the tab's count is above zero; otherwise it
    /// sets an empty list. The request sent is the field built by SetStatusIdsForMocDetails, not
    /// something derived from the arguments.
    /// </summary>
    private async Task GetDashboardMOCSummaryDetails(DashboardContentParameters parameters, ContentTabItemViewModel selectedTabItem)
    {

        if (parameters != null && selectedTabItem.Count > 0)
        {
            // Releases the current token before taking the one that is passed to the service call.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            List<DashboardMocDetailStatisticResponse> response = null;
            // Busy is added before the call and removed in finally, so it is removed whether the
            // call returns or throws.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.MocAPI.GetVesselMocDetails(_vesselDetailForSelectedMenuTypeReq, token);
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The list is replaced only by a non-empty result; a null result, including one left
            // by a thrown call, or an empty one keeps the earlier rows.
            if (response != null && response.Any())
            {
                SelectedMOCDetails = response;
            }
        }
        else
        {
            SelectedMOCDetails = new List<DashboardMocDetailStatisticResponse>();
        }
    }

    /// <summary>
    /// Opens the browse page filtered to the clicked row's own status, with the task tab selected
    /// and the requisition-required filter on. Does nothing for a null row or before Refresh has
    /// stored parameters.
    /// </summary>
    private void NavigateOpenOrdersDetail(DashboardMocDetailStatisticResponse selectedItem)
    {
        if (selectedItem != null)
        {
            if (_parameter != null)
            {
                var mocStatusIdsInfo = new List<string>() { selectedItem.statusId };
                var mocBrowsePageParams = new Dictionary<string, object>
                {
                    { "IsVesselClickedKey", false },
                    { "VesselId", selectedItem.vesId },
                    { "VesselName", selectedItem.vesselName },
                    { "ModId", selectedItem.modId },
                    { "MocStatusIds", mocStatusIdsInfo },
                    { "IsSelectedTaskTab", true },
                    { "IsApplyRequisitionRequiredFilter", true },
                };
                VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationMOC(mocBrowsePageParams);
            }
        }
    }

    /// <summary>
    /// Same navigation without the task tab or an extra filter, passing the current tab's status
    /// ids from the request instead of the row's status.
    /// </summary>
    private void NavigateMOCBrowsePageId(DashboardMocDetailStatisticResponse selectedItem)
    {
        if (selectedItem != null)
        {
            if (_parameter != null)
            {
                var mocBrowsePageParams = new Dictionary<string, object>
                {
                    { "IsVesselClickedKey", false },
                    { "VesselId", selectedItem.vesId },
                    { "VesselName", selectedItem.vesselName },
                    { "ModId", selectedItem.modId },
                    { "MocStatusIds", _vesselDetailForSelectedMenuTypeReq.statusIds}
                };
                VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationMOC(mocBrowsePageParams);
            }
        }
    }

    /// <summary>
    /// Like NavigateOpenOrdersDetail, but turns on the expired-permit filter instead of the
    /// requisition-required one.
    /// </summary>
    private void NavigateExpiredPermitDetail(DashboardMocDetailStatisticResponse selectedItem)
    {
        if (selectedItem != null)
        {
            if (_parameter != null)
            {
                var mocStatusIdsInfo = new List<string>() { selectedItem.statusId };
                var mocBrowsePageParams = new Dictionary<string, object>
                {
                    { "IsVesselClickedKey", false },
                    { "VesselId", selectedItem.vesId },
                    { "VesselName", selectedItem.vesselName },
                    { "ModId", selectedItem.modId },
                    { "MocStatusIds", mocStatusIdsInfo },
                    { "IsSelectedTaskTab", true },
                    { "IsApplyExpiredPermitFilter", true },
                };
                VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationMOC(mocBrowsePageParams);
            }
        }
    }
    #endregion Private Methods

    /// <summary>
    /// Clears the tab list and nulls backing fields directly rather than through Set, so no change
    /// notifications are raised. The cached commands are dropped before the base cleanup runs.
    /// </summary>
    public override void Cleanup()
    {
        if (_tabItems != null)
        {
            _tabItems.Clear();
            _tabItems = null;
        }

        if (_selectedTabItem != null)
        {
            _selectedTabItem = null;
        }

        if (_selectedMOCDetails != null)
        {
            _selectedMOCDetails = null;
        }

        if (_selectedManagementOfChange != null)
        {
            _selectedManagementOfChange = null;
        }

        _selectContentCommand = null;
        _navigateMOCBrowsePageIdCommand = null;
        _navigateOpenOrdersCommand = null;
        _navigateExpiredPermitsCommand = null;

        base.Cleanup();
    }
}

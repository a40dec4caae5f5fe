/*
 * Backs the enlarged dashboard tile that lists overdue office-inspection findings under three tabs
 * (MOCO, MOTO and Office), each tab showing a count and a findings grid. Refresh stores the
 * incoming parameters, loads the counts, picks the tab from TabIndex and then loads that tab's
 * findings using a fixed identifier string per tab. SelectContentCommand repeats the last two
 * steps when the user clicks another tab, and NavigateToInspectionCommand opens the selected
 * finding in the office-inspection module. Every service call is wrapped in
 * AddIsBusy/RemoveIsBusy, and TabItems is always indexed by position, so the tab order built in
 * CreateTabItems must not change.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.OfficeInspectionsOD.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.OfficeInspection;
using System.Linq;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.OfficeInspectionsOD
{
    /// <summary>
    /// Tile view model registered under the view key "OfficeInspectionsODMaxView"; the base
    /// constructor gets false as its third argument.
    /// </summary>
    class OfficeInspectionsODMaxViewModel : TileViewModel
    {
        /// <summary>
        /// Keeps the IsSelected flags of TabItems in step with SelectedTabItem; created once in the
        /// constructor.
        /// </summary>
        readonly ActivitiesHelper _activitiesHelper;
        private string _fleetId;
        private string _selectedid;
        DashboardContentParameters _parameter;
        /// <summary>
        /// The date window passed on navigation is set once in the constructor to the last three
        /// months up to today and is not moved by Refresh.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// Assigned InProgress in each NavigateToInspection branch before being passed to the
        /// navigation parameters.
        /// </summary>
        private InspectionsFilter? _inspectionFilter;
        /// <summary>
        /// Rebuilt by setSelectedVesselMenuItem just before each navigation call.
        /// </summary>
        private UserMenuItem _selectedVesselMenuItem;

        /// <summary>
        /// Positional list: index 0 is MOCO, 1 is MOTO and 2 is Office, as created by
        /// CreateTabItems and relied on by GetOfficeInspectionsOverdueCount.
        /// </summary>
        private IList<ContentTabItemViewModel> _tabItems;
        public IList<ContentTabItemViewModel> TabItems
        {
            get { return _tabItems; }
            set { Set(ref _tabItems, value); }
        }

        private ContentTabItemViewModel _selectedTabItem;
        public ContentTabItemViewModel SelectedTabItem
        {
            get { return _selectedTabItem; }
            set
            {
                // The field is stored first so the helper below receives the new tab when it
                // updates the selection flags across TabItems.
                Set(ref _selectedTabItem, value);
                _activitiesHelper.UpdateCollectionSelectionStates(TabItems, _selectedTabItem);
            }
        }

        private dynamic _selectedActivity;
        /// <summary>
        /// Typed dynamic so it can hold any activity type; NavigateToInspection casts it to the
        /// activity class that matches the current tab.
        /// </summary>
        public dynamic SelectedActivity
        {
            get
            {
                return _selectedActivity;
            }
            set
            {
                Set(ref _selectedActivity, value);
            }
        }

        private IEnumerable<OfficeInspectionOverdueDetailsResponse> _selectedOfficeOverdueFindings;
        /// <summary>
        /// Always set to a new ObservableCollection, so a binding sees a changed instance on every
        /// load.
        /// </summary>
        public IEnumerable<OfficeInspectionOverdueDetailsResponse> SelectedOfficeOverdueFindings
        {
            get { return _selectedOfficeOverdueFindings; }
            set 
            { 
                Set(ref _selectedOfficeOverdueFindings, value); 
            }
        }

        /// <summary>
        /// Recomputed on every read, so it follows the current group currency. If GlobalSettings is
        /// null or GroupCurrency is blank, it falls back to the INR key and returns true; otherwise
        /// the upper-cased currency is compared with that same key.
        /// </summary>
        public bool IsMotoMocoVisible
        {
            get
            {
                var globalCurrency = VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency) ? VMService.ModuleService.GlobalSettings.GroupCurrency.ToUpper() : EnumsHelper.GetKeyValue<CurrencyConstants>(CurrencyConstants.INR);
                return globalCurrency == EnumsHelper.GetKeyValue(CurrencyConstants.INR);
            }
        }
        /// <summary>
        /// The selection stays on the MOCO tab until Refresh or a tab click changes it.
        /// </summary>
        public OfficeInspectionsODMaxViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "OfficeInspectionsODMaxView", false)
        {
            _activitiesHelper = new ActivitiesHelper();
            _fromDate = DateTime.Today.AddMonths(-3);
            _toDate = DateTime.Today;

            // TabItems must exist before the next line, because the SelectedTabItem setter passes
            // TabItems to the helper.
            TabItems = CreateTabItems();
            // Starts on the MOCO tab even when IsMotoMocoVisible is false and that tab is hidden.
            SelectedTabItem = TabItems.FirstOrDefault(tabitem => tabitem.ContentType == OfficeCategoryType.Moco);
        }


        RelayCommand<ContentTabItemViewModel> _selectContentCommand;
        /// <summary>
        /// Created lazily on first read and then reused; Cleanup drops it, so a later read builds a
        /// new one.
        /// </summary>
        public RelayCommand<ContentTabItemViewModel> SelectContentCommand
        {
            get
            {
                return _selectContentCommand ?? (_selectContentCommand = new RelayCommand<ContentTabItemViewModel>(SelectContent));
            }
        }

        RelayCommand _navigateToInspectionCommand;
        public RelayCommand NavigateToInspectionCommand
        {
            get
            {
                return _navigateToInspectionCommand ?? (_navigateToInspectionCommand = new RelayCommand(NavigateToInspection));
            }
        }

        /// <summary>
        /// Runs in this order: store the parameter, load the counts, select the tab, load its
        /// findings. When parameter is null, nothing is loaded and the stored parameter becomes
        /// null.
        /// </summary>
        public override async void Refresh(DashboardContentParameters parameter)
        {
            _parameter = parameter;
            if (parameter != null)
            {
                // Counts load before the tab changes, so the count load checks SelectedTabItem as
                // it stood before the change.
                await GetOfficeInspectionsOverdueCount(_parameter);
                // TabIndex 1 selects MOTO, 2 selects Office, and any other value, including 0,
                // falls back to MOCO; each branch uses the same identifier string that
                // SelectContent uses for that tab.
                if (parameter.TabIndex == 1)
                {
                    SelectedTabItem = TabItems.FirstOrDefault(x => x.ContentType == OfficeCategoryType.Moto);
                    await GetOfficeInspectionsOverdueFindingDetails("RSAAAA003223");
                }
                else if (parameter.TabIndex == 2)
                {
                    {
                        SelectedTabItem = TabItems.FirstOrDefault(x => x.ContentType == OfficeCategoryType.NSOffice);
                        await GetOfficeInspectionsOverdueFindingDetails("RSAA00000007");
                    }
                }
                else
                {
                    SelectedTabItem = TabItems.FirstOrDefault(x => x.ContentType == OfficeCategoryType.Moco);
                    await GetOfficeInspectionsOverdueFindingDetails("RSAAAA003224");
                }
            }
        }

        /// <summary>
        /// With IsMotoMocoVisible true, MOCO and MOTO are visible, MOTO is flagged selected and
        /// Office is hidden; with false, only Office is visible and flagged selected.
        /// </summary>
        private List<ContentTabItemViewModel> CreateTabItems()
        {
            return new List<ContentTabItemViewModel>
            {
                new ContentTabItemViewModel { ContentType = OfficeCategoryType.Moco, Text = "MOCO", Tooltip = "MOCO", IsVisible=IsMotoMocoVisible },
                new ContentTabItemViewModel { ContentType = OfficeCategoryType.Moto, Text = "MOTO", Tooltip = "MOTO", IsSelected = IsMotoMocoVisible, IsVisible= IsMotoMocoVisible},
                new ContentTabItemViewModel { ContentType = OfficeCategoryType.NSOffice, Text = "Office", Tooltip = "Office", IsSelected = !IsMotoMocoVisible, IsVisible=!IsMotoMocoVisible }
       };

        }

        /// <summary>
        /// Returns without doing anything if either the parameters or SelectedTabItem is null. A
        /// cancellation is swallowed, leaving the counts unchanged, and the busy marker is always
        /// removed in the finally block.
        /// </summary>
        private async Task GetOfficeInspectionsOverdueCount(DashboardContentParameters dashboardContent)
        {
            if (dashboardContent != null && SelectedTabItem!=null)
            {
                OfficeInspectionOverdueCountResponse result = null;
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.SuperintendentDashboardService.GetOfficeInspectionsOverdueCount();
                    if (result != null)
                    {
                        // Example: a result with MocoOverdueFindingsCount 5 and
                        // MotoOverdueFindingsCount 2, plus a parameter count of 7, shows 5, 2 and
                        // 7 on the MOCO, MOTO and Office tabs.
                        TabItems[0].Count = result.MocoOverdueFindingsCount;
                        TabItems[1].Count = result.MotoOverdueFindingsCount;
                        // The Office count comes from the dashboard parameters, not from the
                        // service response.
                        TabItems[2].Count = dashboardContent.CyvoFenInspectionsOverdueFindingsCount;
                    }
                    else
                    {
                        // A null response resets all three tab counts to 0 instead of leaving the
                        // old values.
                        TabItems[0].Count = 0;
                        TabItems[1].Count = 0;
                        TabItems[2].Count = 0;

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
        }

        /// <summary>
        /// Loads findings for one identifier and wraps each row in the activity class for the
        /// current tab. Does nothing when fleetid is null; a cancellation leaves the previous
        /// findings in place.
        /// </summary>
        private async Task GetOfficeInspectionsOverdueFindingDetails(string fleetid)
        {
            if (fleetid!= null)
            {
                List<OfficeInspectionOverdueDetailsResponse> result = null;
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.SuperintendentDashboardService.GetOfficeInspectionOverdueDetailsResponse(fleetid);
                    if (result != null)
                    {
                        List<OfficeInspectionOverdueDetailsResponse> temp = new List<OfficeInspectionOverdueDetailsResponse>();
                        // The tab is read after the await, so the wrapper type follows whichever
                        // tab is selected when the response arrives; a content type outside these
                        // three cases leaves the list empty.
                        switch (SelectedTabItem.ContentType)
                        {
                            case OfficeCategoryType.Moco:
                                foreach (var inspection in result)
                                {
                                    // Each wrapper copies the response fields one by one, and
                                    // InspectionDate is filled from DueDate.
                                    temp.Add(new MocoOfficeInspectionActivity
                                    {
                                        OfficeName = inspection.OfficeName,
                                        AssignedTo = inspection.AssignedTo,
                                        CompanyName = inspection.CompanyName,
                                        VesselId = inspection.VesselId,
                                        InspectionId = inspection.InspectionId,
                                        FindingId = inspection.FindingId,
                                        DueDate = inspection.DueDate,
                                        InspectionFindingType = inspection.InspectionFindingType,
                                        InspectionDate = inspection.DueDate,
                                        InspectionType = inspection.InspectionType
                                    });
                                }
                                break;

                            case OfficeCategoryType.Moto:
                                foreach (var inspection in result)
                                {
                                    temp.Add(new MotoOfficeInspectionActivity
                                    {
                                        OfficeName = inspection.OfficeName,
                                        AssignedTo = inspection.AssignedTo,
                                        CompanyName = inspection.CompanyName,
                                        VesselId = inspection.VesselId,
                                        InspectionId = inspection.InspectionId,
                                        FindingId = inspection.FindingId,
                                        DueDate = inspection.DueDate,
                                        InspectionFindingType = inspection.InspectionFindingType,
                                        InspectionDate = inspection.DueDate,
                                        InspectionType = inspection.InspectionType
                                    });
                                }
                                break;

                            case OfficeCategoryType.NSOffice:
                                foreach (var inspection in result)
                                {
                                    temp.Add(new MotoOfficeInspectionActivity
                                    {
                                        OfficeName = inspection.OfficeName,
                                     AssignedTo = inspection.AssignedTo,
                                        CompanyName = inspection.CompanyName,
                                        VesselId = inspection.VesselId,
                                        InspectionId = inspection.InspectionId,
                                        FindingId = inspection.FindingId,
                                        DueDate = inspection.DueDate,
                                        InspectionFindingType = inspection.InspectionFindingType,
                                        InspectionDate = inspection.DueDate,
                                        InspectionType = inspection.InspectionType
                                    });
                                }
                                break;
                        }

                        // An empty response replaces the previous findings with an empty list.
                        SelectedOfficeOverdueFindings = new ObservableCollection<OfficeInspectionOverdueDetailsResponse>(temp);
                    }
                    else
                    {
                        // A null response also clears the grid rather than keeping the last tab's
                        // rows.
                        SelectedOfficeOverdueFindings = new ObservableCollection<OfficeInspectionOverdueDetailsResponse>();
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
        }

        /// <summary>
        /// Handles a tab click: does nothing for a null tab or the already selected tab; otherwise
        /// it selects the matching tab, sets _fleetId for it and reloads the findings. Counts are
        /// not reloaded here.
        /// </summary>
        private async void SelectContent(ContentTabItemViewModel viewModel)
        {
            if (viewModel != null && SelectedTabItem!=null && SelectedTabItem.ContentType != viewModel.ContentType)
            {
                // Looks the tab up by content type, so the instance in TabItems is selected even
                // if the view passed a different object.
                SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == viewModel.ContentType);
                if (viewModel != null && SelectedTabItem != null && SelectedTabItem.ContentType == OfficeCategoryType.Moco)
                {
                    // If the selected tab matches none of the three types, _fleetId keeps its
                    // previous value, which is null until a first match.
                    _fleetId = "RSAAAA003224";
                }
                if (viewModel != null && SelectedTabItem != null && SelectedTabItem.ContentType == OfficeCategoryType.Moto)
                {
                    _fleetId = "RSAAAA003223";
                }
                if (viewModel != null && SelectedTabItem != null && SelectedTabItem.ContentType == OfficeCategoryType.NSOffice)
                {
                    _fleetId = "RSAA00000007";
                }
                await GetOfficeInspectionsOverdueFindingDetails(_fleetId);
            }
        }

        /// <summary>
        /// Replaces _selectedVesselMenuItem with a new item each time; identifier defaults to null.
        /// </summary>
        void setSelectedVesselMenuItem(UserMenuItemType menuItemType, string displaytext, string identifier = null)
        {

            _selectedVesselMenuItem = new UserMenuItem();

            _selectedVesselMenuItem.UserMenuItemType = menuItemType;

            _selectedVesselMenuItem.DisplayText = displaytext;

            _selectedVesselMenuItem.Identifier = identifier;

        }

        /// <summary>
        /// Uses whichever branch matches the current tab; all three build the same navigation
        /// parameters, opening the inspection on "FindingsTabViewModel" focused on the activity's
        /// FindingId, within the stored date window.
        /// </summary>
        private void NavigateToInspection()
        {
            if (SelectedTabItem.ContentType == OfficeCategoryType.Moto)
            {
                var vitem = SelectedActivity as MotoOfficeInspectionActivity;
                // The filter is set even when no activity is selected and nothing is navigated.
                _inspectionFilter = InspectionsFilter.InProgress;
                if (SelectedActivity != null)
                {
                    // The activity's VesselId serves both as the menu item identifier and as the
                    // vessel argument of the start parameters.
                    setSelectedVesselMenuItem(UserMenuItemType.OfficeInspection, vitem.OfficeName, vitem.VesselId);
                    VMService.ModuleNavigationService.OfficeInspection.InspectionNavigateStartExisting(new OfficeInspectionsStartParameters(_fromDate, _toDate, vitem.VesselId, vitem.InspectionId, _inspectionFilter, _selectedVesselMenuItem, "FindingsTabViewModel", vitem.FindingId));
                }
            }
            if (SelectedTabItem.ContentType == OfficeCategoryType.Moco)
            {
                var vitem = SelectedActivity as MocoOfficeInspectionActivity;
                _inspectionFilter = InspectionsFilter.InProgress;
                if (SelectedActivity != null)
                {
                    setSelectedVesselMenuItem(UserMenuItemType.OfficeInspection, vitem.OfficeName, vitem.VesselId);
                    VMService.ModuleNavigationService.OfficeInspection.InspectionNavigateStartExisting(new OfficeInspectionsStartParameters(_fromDate, _toDate, vitem.VesselId, vitem.InspectionId, _inspectionFilter, _selectedVesselMenuItem, "FindingsTabViewModel", vitem.FindingId));
                }
            }
            if (SelectedTabItem.ContentType == OfficeCategoryType.NSOffice)
            {
                var vitem = SelectedActivity as MotoOfficeInspectionActivity;
                _inspectionFilter = InspectionsFilter.InProgress;
                if (SelectedActivity != null)
                {
                    setSelectedVesselMenuItem(UserMenuItemType.OfficeInspection, vitem.OfficeName, vitem.VesselId);
                    VMService.ModuleNavigationService.OfficeInspection.InspectionNavigateStartExisting(new OfficeInspectionsStartParameters(_fromDate, _toDate, vitem.VesselId, vitem.InspectionId, _inspectionFilter, _selectedVesselMenuItem, "FindingsTabViewModel", vitem.FindingId));
                }
            }
        }

        /// <summary>
        /// Releases the tab list, findings, selection and commands by writing the fields directly,
        /// so no property-change notifications are raised, and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_tabItems != null)
            {
                // The list is emptied before the reference is dropped, so any other holder of the
                // same list also sees it empty.
                _tabItems.Clear();
                _tabItems = null;
            }
            if (_selectedOfficeOverdueFindings != null)
            {
                _selectedOfficeOverdueFindings = null;
            }

            if (_selectedTabItem != null)
            {
                _selectedTabItem = null;
            }
            if (_selectedActivity != null)
            {
                _selectedActivity = null;
            }
            // The getters recreate these commands if they are read again after cleanup.
            _selectContentCommand = null;
            _navigateToInspectionCommand = null;
            base.Cleanup();
        }
    }
}

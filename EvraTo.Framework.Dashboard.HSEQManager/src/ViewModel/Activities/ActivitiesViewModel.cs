/*
 * Drives the HSEQ manager activities tile. It keeps a row of content tabs with per-tab counts, a
 * legend of inspection activity types and a calendar period choice, and turns the current tab and
 * legend selection into a region navigation to the activities list view. Refresh is the main entry
 * point. When its parameter targets this view or is an auto refresh, it stores the parameter,
 * fills the tab counts from the inspection totals, applies any tab and filter index and then
 * navigates. Commands and two event-aggregator subscriptions change the selection between
 * refreshes, and Cleanup unsubscribes and empties the collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts.Enums.Common;
using Sdcontracts.Enums.Inspections;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Enumerations;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Events;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities
{
   internal class ActivitiesViewModel : TileViewModel
   {
      /// <summary>
      /// Last parameter given to Refresh, kept even when Refresh does not act on it; NavigateToList
      /// reads its type id, management flags and data from here, and uses 0, false and null while
      /// it is null.
      /// </summary>
      private DashboardContentParameters _navParameter;
      private readonly IRegionManager _regionManager;
      private readonly IEventAggregator _eventAggregator;
      private readonly ActivitiesHelper _activitiesHelper;

      /// <summary>
      /// Legend selections remembered across the switch between calendar and list tabs in
      /// SelectContentExecute; both start empty, so the first move into the calendar leaves no
      /// legend type selected.
      /// </summary>
      private List<FilterItemViewModel> _lastSelectedListActivities;
      private List<FilterItemViewModel> _lastSelectedCalendarActivities;

      private List<ContentTabItemViewModel> _tabItems;
      private List<CalendarFilterItemViewModel> _calendarFilterItems;
      private List<FilterItemViewModel> _legendFilterItems;

      private ContentTabItemViewModel _selectedTabItem;
      private List<FilterItemViewModel> _selectedLegendFilterItems;
      private CalendarFilterItemViewModel _selectedCalendarFilterItem;

      private bool _calendarFilterEnabled;
      private bool _isFirstCalendarNavigation;

      /// <summary>
      /// Day of the month as text, taken once at construction; on the 7th it is "7".
      /// </summary>
      private string _currentDay;

      private string _selectedVesselId;
      /// <summary>
      /// Tab and filter indexes last applied by Refresh, compared so that an unchanged index is not
      /// applied again; NavigateToList resets _currentFilter to null, so only the tab index stays
      /// remembered between refreshes.
      /// </summary>
      private int? _currentTab, _currentFilter;

      private QueryParameterType _paramType;
      public ActivitiesViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
          : base(eventAggregator, "HSEQManagerActivitiesView", false)
      {
         // In the designer nothing below runs, so all fields and collections stay null.
         if (!IsInDesignMode)
         {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;

            _lastSelectedListActivities = new List<FilterItemViewModel>();
            _lastSelectedCalendarActivities = new List<FilterItemViewModel>();

            _activitiesHelper = new ActivitiesHelper();

            _isFirstCalendarNavigation = true;
            _currentDay = DateTime.Now.Day.ToString();

            // Each event's subscriptions under the "ActivitiesViewModel" key are cleared before
            // this instance subscribes, and the returned token is recorded under the same names.
            _eventAggregator.GetEvent<ListFilterSelectionChangedEvent>().ClearAllSubscription("ActivitiesViewModel");
            var listFilterSelectedToken = _eventAggregator.GetEvent<ListFilterSelectionChangedEvent>()
                .Subscribe(ListFilterSelectedHandler);
                AddEventAggregatorDetails("ListFilterSelectionChangedEvent", "ActivitiesViewModel", listFilterSelectedToken);
            _eventAggregator.GetEvent<EnabledFiltersChangedEvent>().ClearAllSubscription("ActivitiesViewModel");
            var enabledFilterChangedToken = _eventAggregator.GetEvent<EnabledFiltersChangedEvent>()
                .Subscribe(EnabledFiltersChangedHandler);
                AddEventAggregatorDetails("EnabledFiltersChangedEvent", "ActivitiesViewModel", enabledFilterChangedToken);

            // The three collections are built before any selection is set, because every selection
            // setter passes its collection to the helper.
            TabItems = CreateTabItems();
            LegendFilterItems = CreateFilterItems();
            CalendarFilterItems = CreateCalendarFilterItems();

            InitializeCommands();

            // RecentInspections is not among the content types CreateTabItems builds, so the
            // first tab is selected when this lookup gives null.
            SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == ActivityCategoryType.RecentInspections) ?? TabItems.FirstOrDefault();

            // The legend selection starts as the Internal Audit item alone.
            SelectedLegendFilterItems = new List<FilterItemViewModel>()
            {
               LegendFilterItems.FirstOrDefault(filterItem => filterItem.FilterItemType == InspectionActivityType.InternalAudit)
            };

            // Daily is already flagged IsSelected in CreateCalendarFilterItems; choosing it here
            // also stores it as the selected item.
            SelectedCalendarFilterItem = CalendarFilterItems.FirstOrDefault(filterItem =>
               filterItem.CalendarFilterItemType == CalendarFilterItemType.Daily);

            var activityTypes = GetSelectedActivityTypes();

         }
      }
      public ICommand SelectContentCommand { get; private set; }
      public ICommand SelectCurrentDayCommand { get; private set; }
      public ICommand SelectCalendarFilterCommand { get; private set; }
      public ICommand SelectLegendFilterCommand { get; private set; }

      public List<ContentTabItemViewModel> TabItems
      {
         get { return _tabItems; }
         set { Set(ref _tabItems, value); }
      }

      public List<CalendarFilterItemViewModel> CalendarFilterItems
      {
         get { return _calendarFilterItems; }
         set { Set(ref _calendarFilterItems, value); }
      }

      public List<FilterItemViewModel> LegendFilterItems
      {
         get { return _legendFilterItems; }
         set { Set(ref _legendFilterItems, value); }
      }

      public ContentTabItemViewModel SelectedTabItem
      {
         get { return _selectedTabItem; }
         set
         {
            Set(ref _selectedTabItem, value);
            // The helper gets the whole tab list and the new selection after every assignment,
            // even when Set saw no change.
            _activitiesHelper.UpdateCollectionSelectionStates(TabItems, _selectedTabItem);
         }
      }

      public List<FilterItemViewModel> SelectedLegendFilterItems
      {
         get { return _selectedLegendFilterItems; }
         set
         {
            Set(ref _selectedLegendFilterItems, value);
            // The same pattern holds for the legend, but the value is a list, so changing the
            // selection means assigning a new list; editing this list in place bypasses the setter
            // and the helper.
            _activitiesHelper.UpdateCollectionSelectionStates(LegendFilterItems, _selectedLegendFilterItems);
         }
      }

      public CalendarFilterItemViewModel SelectedCalendarFilterItem
      {
         get { return _selectedCalendarFilterItem; }
         set {
            Set(ref _selectedCalendarFilterItem, value);
            _activitiesHelper.UpdateCollectionSelectionStates(CalendarFilterItems, _selectedCalendarFilterItem);
         }
      }

      public string CurrentDay
      {
         get { return _currentDay; }
         set { Set(ref _currentDay, value); }
      }

      /// <summary>
      /// Switches tabs; a null item or the tab already shown does nothing. The legend selection is
      /// kept per mode: entering the calendar stores the list selection and restores the calendar
      /// one, leaving it does the reverse, and moving between two non-calendar tabs keeps the
      /// selection. The lists are swapped by reference, not copied.
      /// </summary>
      private void SelectContentExecute(ContentTabItemViewModel viewModel)
      {
         if (viewModel != null &&
             SelectedTabItem.ContentType != viewModel.ContentType)
         {
            var selectedLegendFilter = SelectedLegendFilterItems;
            if (viewModel.ContentType == ActivityCategoryType.Calendar)
            {
               _lastSelectedListActivities = selectedLegendFilter;
               SelectedLegendFilterItems = _lastSelectedCalendarActivities;
            }
            else if (SelectedTabItem.ContentType == ActivityCategoryType.Calendar)
            {
               _lastSelectedCalendarActivities = selectedLegendFilter;
               SelectedLegendFilterItems = _lastSelectedListActivities;
            }

            // The tab is looked up in TabItems by content type so that the selected instance is
            // the one in the collection; the navigation below still uses the item passed in.
            SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == viewModel.ContentType);

            // Example: the first switch into the calendar restores the empty list from
            // construction, so an empty type list is sent.
            var selectedAcitivityTypes = GetSelectedActivityTypes();

            NavigateToList(viewModel, selectedAcitivityTypes);
         }
      }

      private void SelectCurrentDayExecute()
      {
         // No payload is sent; what selecting the current day does is left to the subscribers of
         // SelectCurrentDayEvent.
         _eventAggregator
             .GetEvent<SelectCurrentDayEvent>()
             .Publish(null);
      }

      /// <summary>
      /// Makes the clicked legend entry the only selection, matched by type so the stored instance
      /// is used. It then navigates at once with the current tab and just that one type.
      /// </summary>
      private void SelectLegendFilterExecute(FilterItemViewModel viewModel)
      {
         if (viewModel != null)
         {
            var selectedFilterItem = LegendFilterItems.FirstOrDefault(filterItem =>
                filterItem.FilterItemType == viewModel.FilterItemType);

            SelectedLegendFilterItems = new List<FilterItemViewModel>() { selectedFilterItem };

            NavigateToList(SelectedTabItem, new List<InspectionActivityType> { selectedFilterItem.FilterItemType });
         }
      }

      /// <summary>
      /// Each legend item is enabled only when its type is in the incoming set: {Flag, CDI} enables
      /// those two and disables the other eleven, and an empty set disables all of them. The
      /// selection itself is not changed.
      /// </summary>
      private void EnabledFiltersChangedHandler(IEnumerable<InspectionActivityType> enabledFilters)
      {
         foreach (var filterItem in LegendFilterItems)
         {
            filterItem.IsEnabled = enabledFilters.Any(filter => filter == filterItem.FilterItemType);
         }
      }

      /// <summary>
      /// Mirrors a filter choice made elsewhere as the sole legend selection, and ignores a type
      /// that has no legend item. Unlike SelectLegendFilterExecute, it does not navigate.
      /// </summary>
      private void ListFilterSelectedHandler(InspectionActivityType filterType)
      {
         var selectedFilterItem = LegendFilterItems.FirstOrDefault(filterItem => filterItem.FilterItemType == filterType);

         if (selectedFilterItem != null)
         {
            SelectedLegendFilterItems = new List<FilterItemViewModel> { selectedFilterItem };
         }
      }

      private void InitializeCommands()
      {
         SelectContentCommand = new RelayCommand<ContentTabItemViewModel>(SelectContentExecute);

         SelectCurrentDayCommand = new RelayCommand(SelectCurrentDayExecute);

         SelectLegendFilterCommand = new RelayCommand<FilterItemViewModel>(SelectLegendFilterExecute);

      }


      /// <summary>
      /// Sets the six tab counts from the inspection totals by position, so the order must match
      /// CreateTabItems: index 0 (Open Inspections) gets TotalRecent, 1 TotalOverdue, 2
      /// TotalOpenFindings, 3 TotalOverdueFindings, 4 TotalNeverDone and 5 TotalDue.
      /// </summary>
      private void UpdateCounts(DashboardContentParameters parameter)
      {
         var isEnteringMgmt = false;
         var isLeftMgmt = false;
         var isLeavingMgmt = false;
         var typeId = 0;
         if (parameter != null)
         {
            isEnteringMgmt = parameter.IsEnteringMgmt;
            isLeftMgmt = parameter.IsLeftMgmt;
            isLeavingMgmt = parameter.IsLeavingMgmt;
            typeId = parameter.TypeId;
         }

         // Counts are zeroed first, so they stay zero when Data is not InspectionDashboardDetails.
         TabItems[0].Count = 0;
         TabItems[1].Count = 0;
         TabItems[2].Count = 0;
         TabItems[3].Count = 0;
         TabItems[4].Count = 0;
         TabItems[5].Count = 0;
         // A null parameter makes parameter.Data throw here, and the empty catch then leaves every
         // count at zero; a missing total also gives zero through GetValueOrDefault.
         try
         {
            if (parameter.Data is InspectionDashboardDetails)
            {
               var viewModel = parameter.Data as InspectionDashboardDetails;
               TabItems[0].Count = viewModel.TotalRecent.GetValueOrDefault();
               TabItems[1].Count = viewModel.TotalOverdue.GetValueOrDefault();
               TabItems[2].Count = viewModel.TotalOpenFindings.GetValueOrDefault();
               TabItems[3].Count = viewModel.TotalOverdueFindings.GetValueOrDefault();
               TabItems[4].Count = viewModel.TotalNeverDone.GetValueOrDefault();
               TabItems[5].Count = viewModel.TotalDue.GetValueOrDefault();
            }
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// Packs the tab's content type, the activity types, the vessel id, the parameter type and
      /// the management flags from _navParameter into navigation parameters. It then asks the
      /// region manager to show the list view in the activities content region.
      /// </summary>
      private void NavigateToList(ContentTabItemViewModel viewModel, IList<InspectionActivityType> selectedFilters)
      {
         var navParam = new NavigationParameters();
         navParam.Add("ContentTabItemViewModel", viewModel.ContentType);
         navParam.Add("FilterItemViewModel", selectedFilters);
         navParam.Add("SelectedVessel", _selectedVesselId);
         navParam.Add("ParameterType", _paramType);
         navParam.Add("TypeId", _navParameter != null ? _navParameter.TypeId : 0);
         navParam.Add("IsEnteringMgmt", _navParameter != null ? _navParameter.IsEnteringMgmt : false);
         navParam.Add("IsLeftMgmt", _navParameter != null ? _navParameter.IsLeftMgmt : false);
         navParam.Add("IsLeavingMgmt", _navParameter != null ? _navParameter.IsLeavingMgmt : false);
         navParam.Add("ViewKeys", "HSEQManagerActivitiesListView");
         navParam.Add("InspectionCount", _navParameter != null ? _navParameter.Data : null);
         // Clearing _currentFilter makes the next Refresh apply its FilterIndex again: if Refresh
         // with FilterIndex 2 selects Flag and the user then picks CDI, another Refresh with
         // FilterIndex 2 selects Flag again.
         _currentFilter = null;
         // The region manager is null when the view model is built in design mode, so no
         // navigation happens then.
         if (_regionManager != null) _regionManager.RequestNavigate("Dashboard.HSEQManager.HSEQManagerActivitiesContentRegion", "HSEQManagerActivitiesListView", navParam);
      }

      /// <summary>
      /// Order matters here: Refresh's TabIndex and UpdateCounts address these six tabs by
      /// position.
      /// </summary>
      private List<ContentTabItemViewModel> CreateTabItems()
      {
         return new List<ContentTabItemViewModel>()
         {
            new ContentTabItemViewModel { ContentType = ActivityCategoryType.OpenInspections, Text = "Open Inspections"},
            new ContentTabItemViewModel { ContentType = ActivityCategoryType.OverdueInspections, Text = "Overdue Inspections"},
            new ContentTabItemViewModel { ContentType = ActivityCategoryType.OpenFindings, Text = "Open Findings"},
            new ContentTabItemViewModel { ContentType = ActivityCategoryType.OverdueFindings, Text = "Overdue Findings"},
            new ContentTabItemViewModel { ContentType = ActivityCategoryType.NeverDone, Text = "Never Done"},
            new ContentTabItemViewModel { ContentType = ActivityCategoryType.DueInspections, Text = "Due Inspections"},

         };
      }

      /// <summary>
      /// Refresh's FilterIndex indexes this list, so order matters: there are thirteen items in
      /// all, with 0 Internal Audit, 5 PSC, 11 All and 12 Other.
      /// </summary>
      private List<FilterItemViewModel> CreateFilterItems()
      {
         return new List<FilterItemViewModel>()
         {
            new FilterItemViewModel { FilterItemType = InspectionActivityType.InternalAudit, Text = "Internal Audit"},
            new FilterItemViewModel { FilterItemType = InspectionActivityType.ExternalAudit, Text = "External Audit"},
            new FilterItemViewModel { FilterItemType = InspectionActivityType.Flag, Text = "Flag"},
            new FilterItemViewModel { FilterItemType = InspectionActivityType.EnvironmentalCompliance, Text = "Env. Compliance"},
            new FilterItemViewModel { FilterItemType =InspectionActivityType.Navigation, Text = "Navigation"},
            new FilterItemViewModel { FilterItemType =InspectionActivityType.PortStateControl, Text = "PSC"},
            new FilterItemViewModel { FilterItemType = InspectionActivityType.OilMajorVetting, Text = "OMV"},
            new FilterItemViewModel { FilterItemType =  InspectionActivityType.CDI, Text = "CDI"},
            new FilterItemViewModel { FilterItemType = InspectionActivityType.COC, Text = "CoC"},
            new FilterItemViewModel { FilterItemType = InspectionActivityType.CargoAudit, Text = "CargoAudit"},
            new FilterItemViewModel { FilterItemType = InspectionActivityType.CyberSecurityAudit, Text = "CyberSecurity"},
            new FilterItemViewModel { FilterItemType = InspectionActivityType.Total, Text = "All"},
            new FilterItemViewModel { FilterItemType = InspectionActivityType.Other, Text = "Other"},
         };
      }

      private List<CalendarFilterItemViewModel> CreateCalendarFilterItems()
      {
         return new List<CalendarFilterItemViewModel>()
         {
            new CalendarFilterItemViewModel { CalendarFilterItemType = CalendarFilterItemType.Daily, IsSelected=true },
            new CalendarFilterItemViewModel { CalendarFilterItemType = CalendarFilterItemType.Weekly },
            new CalendarFilterItemViewModel { CalendarFilterItemType = CalendarFilterItemType.BiWeekly },
            new CalendarFilterItemViewModel { CalendarFilterItemType = CalendarFilterItemType.Monthly },
         };
      }

      /// <summary>
      /// Projects the selected legend items to their activity types; an empty selection gives an
      /// empty list.
      /// </summary>
      private IList<InspectionActivityType> GetSelectedActivityTypes()
      {
         return SelectedLegendFilterItems
             .Select(filter => filter.FilterItemType)
             .ToList();
      }

      /// <summary>
      /// Enables every legend item, whatever an earlier EnabledFiltersChangedEvent disabled.
      /// </summary>
      private void EnableAllLegendFilters()
      {
         foreach (var filterItem in LegendFilterItems)
         {
            filterItem.IsEnabled = true;
         }
      }

      /// <summary>
      /// Acts only when the parameter names this view or is an auto refresh; otherwise it just
      /// stores the parameter and calls base.Refresh. When it acts, it updates the counts, applies
      /// any changed tab or filter index and always navigates, even when neither index changed.
      /// </summary>
      public override async void Refresh(DashboardContentParameters parameter)
      {
         _navParameter = parameter;
         if (parameter != null &&
             ((!string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("HSEQManagerActivitiesView")) || parameter.IsAutoRefresh))
         {
             _paramType = base.ParameterType;
             // Inside this branch the parameter is non-null, so the vessel id comes from
             // SelectedIdenetifier.
             _selectedVesselId = parameter != null ? parameter.SelectedIdenetifier : base.Idenetifier;
             UpdateCounts(_navParameter);
            if (parameter != null && parameter.TabIndex != null && _currentTab != parameter.TabIndex)
            {
               _currentTab = parameter.TabIndex;
               // TabIndex is used directly as a position in TabItems, valid from 0 to 5; for
               // example, TabIndex 1 selects Overdue Inspections. Because _currentTab is never
               // reset, a repeated TabIndex does not override a tab the user has picked since.
               SelectedTabItem = TabItems[parameter.TabIndex.Value];
            }

            if (parameter != null && parameter.FilterIndex != null && _currentFilter != parameter.FilterIndex)
            {
               _currentFilter = parameter.FilterIndex;
                var fil = new List<FilterItemViewModel>();
                // FilterIndex is a position in LegendFilterItems, valid from 0 to 12, and that
                // item becomes the only legend selection.
                fil.Add(LegendFilterItems[parameter.FilterIndex.Value]);
                SelectedLegendFilterItems = fil;
            }

                NavigateToList(SelectedTabItem, GetSelectedActivityTypes());
         }
            // The base refresh runs for every parameter, whether or not this view acted on it.
            base.Refresh(parameter);
        }
      /// <summary>
      /// Unsubscribes both handlers, drops the commands, empties and releases the collections, and
      /// calls base.Cleanup last.
      /// </summary>
      public override void Cleanup()
      {
         _eventAggregator.GetEvent<ListFilterSelectionChangedEvent>().Unsubscribe(ListFilterSelectedHandler);
         _eventAggregator.GetEvent<EnabledFiltersChangedEvent>().Unsubscribe(EnabledFiltersChangedHandler);

         _navParameter = null;

         SelectContentCommand = null;
         SelectCurrentDayCommand = null;
         SelectCalendarFilterCommand = null;
         SelectLegendFilterCommand = null;

         // After SelectContentExecute has swapped them, these lists can be the same list objects
         // as the legend selection, so clearing one can empty another.
         if (_lastSelectedListActivities != null)
         {
            _lastSelectedListActivities.Clear();
            _lastSelectedListActivities = null;
         }

         if (_lastSelectedCalendarActivities != null)
         {
            _lastSelectedCalendarActivities.Clear();
            _lastSelectedCalendarActivities = null;
         }

         // Fields are cleared directly rather than through the properties, so no change
         // notifications are raised and the selection helper is not called.
         if (_tabItems != null)
         {
            _tabItems.Clear();
            _tabItems = null;
         }

         if (_calendarFilterItems != null)
         {
            _calendarFilterItems.Clear();
            _calendarFilterItems = null;
         }

         if (_legendFilterItems != null)
         {
            _legendFilterItems.Clear();
            _legendFilterItems = null;
         }

         if (_selectedTabItem != null)
         {
            // Only the selected tab has its own Cleanup called; the other tab items are just
            // removed from the list.
            _selectedTabItem.Cleanup();
            _selectedTabItem = null;
         }

         if (_selectedLegendFilterItems != null)
         {
            _selectedLegendFilterItems.Clear();
            _selectedLegendFilterItems = null;
         }

         if (_selectedCalendarFilterItem != null)
         {
            _selectedCalendarFilterItem = null;
         }

         base.Cleanup();
      }
   }
}

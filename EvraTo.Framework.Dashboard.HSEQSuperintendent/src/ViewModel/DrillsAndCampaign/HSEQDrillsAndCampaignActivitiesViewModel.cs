/*
 * Drives the drills and campaign activities tile, which keeps four status tabs and five legend
 * filters and passes the current choice to a list view through Prism region navigation. Refresh
 * acts only on parameters whose ViewKey names this view. When it does, it applies any tab or
 * filter index, stores the query scope, recomputes tab counts from the "All" group of the supplied
 * data, and then navigates. The two commands change the tab or the filter and navigate again with
 * the same parameter set. Navigation reads _parameter, so Refresh must have supplied one before
 * any navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts.Enums.Common;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign
{
  internal class HSEQDrillsAndCampaignActivitiesViewModel : TileViewModel
  {
    /// <summary>
    /// Last data list taken from the Refresh parameters; it is kept so it can be passed on to the
    /// list view and cleared in Cleanup.
    /// </summary>
    private List<DrillsAndCampaignOverviewResponseDetails> _drillAndCampaignCount;

    private readonly IRegionManager _regionManager;

    private readonly IEventAggregator _eventAggregator;

    private  readonly ActivitiesHelper _activitiesHelper;

    /// <summary>
    /// Last tab index applied by Refresh. It is null until the first one arrives, so the first
    /// supplied index is always applied, while a repeated index leaves a tab the user chose in
    /// place.
    /// </summary>
    private int? _currentTab;

    private int? _currentFilter;

    private QueryParameterType _parameterType;

    private string _selectedTreeNodeIdentifier;

    private DashboardContentParameters _parameter;

    private List<ContentTabItemViewModel> _tabItems;

    private ContentTabItemViewModel _selectedTabItem;

    private List<FilterItemViewModel> _legendFilterItems;

    private List<FilterItemViewModel> _selectedLegendFilterItems;

    #region Public Properties

    public List<ContentTabItemViewModel> TabItems
    {
      get { return _tabItems; }
      set { Set(nameof(TabItems), ref _tabItems, value); }
    }

    /// <summary>
    /// Setting this also asks the helper to sync the IsSelected flags across TabItems, so TabItems
    /// and _activitiesHelper must exist before the first assignment.
    /// </summary>
    public ContentTabItemViewModel SelectedTabItem
    {
      get { return _selectedTabItem; }
      set
      {
        Set(nameof(SelectedTabItem), ref _selectedTabItem, value);
        _activitiesHelper.UpdateCollectionSelectionStates(TabItems, _selectedTabItem);
      }
    }

    public List<FilterItemViewModel> LegendFilterItems
    {
      get { return _legendFilterItems; }
      set { Set(nameof(LegendFilterItems), ref _legendFilterItems, value); }
    }

    /// <summary>
    /// Every assignment shown sets a one-item list; the helper syncs the selection flags of
    /// LegendFilterItems against it.
    /// </summary>
    public List<FilterItemViewModel> SelectedLegendFilterItems
    {
      get { return _selectedLegendFilterItems; }
      set
      {
        Set(nameof(SelectedLegendFilterItems), ref _selectedLegendFilterItems, value);
        _activitiesHelper.UpdateCollectionSelectionStates(LegendFilterItems, _selectedLegendFilterItems);
      }
    }

    public ICommand SelectContentCommand { get; private set; }

    public ICommand SelectLegendFilterCommand { get; private set; }

    #endregion
    #region Constructor

    /// <summary>
    /// Order matters: the helper and both collections are created before the selection properties
    /// are set, because those setters pass them to the helper. The defaults are the Not Planned tab
    /// and the All filter.
    /// </summary>
    public HSEQDrillsAndCampaignActivitiesViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
      : base(eventAggregator, "HSEQDrillsAndCampaignActivitiesView", true)
    {
      _regionManager = regionManager;
      _eventAggregator = eventAggregator;
      _activitiesHelper = new ActivitiesHelper();
      TabItems = CreateTabItems();
      LegendFilterItems = CreateFilterItems();
      InitializeCommands();
      SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == DrillCampaignActivityCategoryType.NotPlanned);
      SelectedLegendFilterItems = new List<FilterItemViewModel>()
      { 
        LegendFilterItems.FirstOrDefault(filterItem =>filterItem.FilterItemType == DrillAndCampaignActivitySubType.All)
      };
    }

    #endregion
    #region Refresh

    public override async void Refresh(DashboardContentParameters parameter)
    {
      // Parameters for other views skip straight to the base refresh, which runs in every case.
      if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("HSEQDrillsAndCampaignActivitiesView"))
      {
        _parameter = parameter;
        // TabIndex is used as a position in TabItems, so it must be 0 to 3; for example, 2 selects
        // Overdue.
        if (parameter.TabIndex.HasValue && _currentTab != parameter.TabIndex)
        {
          _currentTab = parameter.TabIndex;
          SelectedTabItem = TabItems[parameter.TabIndex.Value];
        }
        // Selects a single legend filter by position (0 All through 4 Training) and remembers the
        // index so the same one is not applied again.
        if(parameter.FilterIndex.HasValue && _currentFilter != FilterIndex)
        {
          _currentFilter = FilterIndex;
          SelectedLegendFilterItems = new List<FilterItemViewModel>() { LegendFilterItems[FilterIndex.Value] };                
        }
        // The scope is stored before UpdateCounts and NavigateToList, since the navigation
        // parameters read these fields.
        _parameterType = parameter.ParameterType;
        _selectedTreeNodeIdentifier = parameter.SelectedFilterId;
        UpdateCounts();
        NavigateToList(SelectedTabItem, GetSelectedActivityTypes());
      }
      base.Refresh(parameter);
    }
    #endregion
    #region Handlers

    /// <summary>
    /// Selects the one legend item whose subtype matches; an unknown subtype leaves the selection
    /// unchanged and triggers no navigation.
    /// </summary>
    private void ListFilterSelectedHandler(DrillAndCampaignActivitySubType filterType)
    {
      var filter = LegendFilterItems.FirstOrDefault(filterItem => filterItem.FilterItemType == filterType);
      if (filter != null)
      {
        SelectedLegendFilterItems = new List<FilterItemViewModel> { filter };
      }
    }

    #endregion

    /// <summary>
    /// Resets the four tab counts to zero. If the data is a list of overview details, it then takes
    /// the totals of the first entry whose GroupName is "All". For example, an entry with
    /// TotalIsNotPlanned 5 and TotalIsDue null gives Not Planned 5 and Due 0. Without an "All"
    /// entry all four counts stay 0. If the data is not such a list, the counts stay 0 and the
    /// previously stored list is kept.
    /// </summary>
    private void UpdateCounts()
    {
      if (TabItems != null && TabItems.Any())
      {
        TabItems[0].Count = 0;
        TabItems[1].Count = 0;
        TabItems[2].Count = 0;
        TabItems[3].Count = 0;
        if (_parameter.Data is List<DrillsAndCampaignOverviewResponseDetails>)
        {
          _drillAndCampaignCount = _parameter.Data as List<DrillsAndCampaignOverviewResponseDetails>;
          TabItems[0].Count = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All") != null ? _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All").TotalIsNotPlanned ?? 0 : 0;
          TabItems[1].Count = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All") != null ? _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All").TotalIsDue ?? 0 : 0;
          TabItems[2].Count = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All") != null ? _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All").TotalIsOverdue ?? 0 : 0;
          TabItems[3].Count = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All") != null ? _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All").TotalIsReschedule ?? 0 : 0;
        }
      }
    }

    /// <summary>
    /// Builds a count request from the stored scope, sending no identifier for fleet-wide queries,
    /// and awaits the dashboard service while the busy indicator is raised. RemoveIsBusy sits in
    /// finally so the busy count stays balanced. A cancelled call returns null instead of throwing.
    /// </summary>
    private async Task<List<DrillsAndCampaignOverviewResponseDetails>> GetDrillsAndCampaignHeaderCount()
    {
      var request = new DrillAndCampaignDetailsRequestParameter()
      {
        ParameterType = _parameterType,
        Identifier = _parameterType == QueryParameterType.Fleet ? null : _selectedTreeNodeIdentifier,
        TypeId = _parameter.TypeId,
        IsEnteringMgmt = _parameter.IsEnteringMgmt,
        IsLeavingMgmt = _parameter.IsLeavingMgmt,
        IsLeftMgmt = _parameter.IsLeftMgmt
      };

      List<DrillsAndCampaignOverviewResponseDetails> result = null;
      AddIsBusy();
      try
      {
        result = await VMService.DataService.SuperintendentDashboardService.GetDrillAndCampaignOverViewCount(request);
      }
      catch (OperationCanceledException) { }
      finally
      {
        RemoveIsBusy();
      }

      return result;
    }
    #region Create Filter Collections

    /// <summary>
    /// Position in this list is relied on: UpdateCounts and Refresh index 0 Not Planned, 1 Due, 2
    /// Overdue, 3 Reschedule Requested.
    /// </summary>
    private List<ContentTabItemViewModel> CreateTabItems()
    {
      return new List<ContentTabItemViewModel>()
      {
        new ContentTabItemViewModel()
        {
          ContentType = DrillCampaignActivityCategoryType.NotPlanned,
          Text = "Not Planned",
          IsSelected = true
        },
        new ContentTabItemViewModel()
        {
          ContentType = DrillCampaignActivityCategoryType.Due,
          Text = "Due"
        },
        new ContentTabItemViewModel()
        {
          ContentType = DrillCampaignActivityCategoryType.Overdue,
          Text = "Overdue",
        },
        new ContentTabItemViewModel()
        {
          ContentType = DrillCampaignActivityCategoryType.RescheduleRequested,
          Text = "Reschedule Requested",
        }
      };
    }

    /// <summary>
    /// Refresh selects from this list by FilterIndex position, so the order All, Drill, Test,
    /// Campaign, Training fixes what each index means.
    /// </summary>
    private List<FilterItemViewModel> CreateFilterItems()
    {
      return new List<FilterItemViewModel>()
      {
        new FilterItemViewModel()
        {
          FilterItemType = DrillAndCampaignActivitySubType.All,
          Text = "All",
          IsSelected = true
        },
        new FilterItemViewModel()
        {
          FilterItemType = DrillAndCampaignActivitySubType.Drill,
          Text = "Drill"
        },
        new FilterItemViewModel()
        {
          FilterItemType = DrillAndCampaignActivitySubType.Test,
          Text = "Test"
        },
        new FilterItemViewModel()
        {
          FilterItemType = DrillAndCampaignActivitySubType.Campaign,
          Text = "Campaign"
        },
        new FilterItemViewModel()
        {
          FilterItemType =DrillAndCampaignActivitySubType.Training,
          Text = "Training"
        }
      };
    }
    #endregion Create Filter Collections

    #region Commands

    private void InitializeCommands()
    {
      SelectContentCommand = new RelayCommand<ContentTabItemViewModel>(SelectContentExecute);
      SelectLegendFilterCommand = new RelayCommand<FilterItemViewModel>(SelectLegendFilterExecute);
    }

    /// <summary>
    /// Ignores null or the tab that is already selected. Otherwise it looks the tab up again by
    /// ContentType, so the selection is an instance from TabItems, and navigates while keeping the
    /// current legend filters.
    /// </summary>
    private void SelectContentExecute(ContentTabItemViewModel selectedItem)
    {
      if (selectedItem != null && selectedItem != SelectedTabItem)
      {
        SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == selectedItem.ContentType);
        var filterTypes = GetSelectedActivityTypes();
        NavigateToList(selectedItem, filterTypes);      
      }
    }

    /// <summary>
    /// Replaces the selection with the single legend item of the same subtype and navigates with
    /// just that subtype; SelectedTabItem must already be set, as the constructor ensures.
    /// </summary>
    private void SelectLegendFilterExecute(FilterItemViewModel viewModel)
    {
      
        if (viewModel != null)
        {
          if (SelectedTabItem.ContentType == DrillCampaignActivityCategoryType.NotPlanned)
          {
            var filter = LegendFilterItems.FirstOrDefault(filterItem => filterItem.FilterItemType == viewModel.FilterItemType);
            SelectedLegendFilterItems = new List<FilterItemViewModel>() { filter }; 
            NavigateToList(SelectedTabItem, new List<DrillAndCampaignActivitySubType>() { filter.FilterItemType });
          }
          else 
          {
          var filter = LegendFilterItems.FirstOrDefault(filterItem => filterItem.FilterItemType == viewModel.FilterItemType);
          SelectedLegendFilterItems = new List<FilterItemViewModel>() { filter };
          NavigateToList(SelectedTabItem, new List<DrillAndCampaignActivitySubType>() { filter.FilterItemType });
        }
      }
    }
    #endregion Commands
    /// <summary>
    /// Packs the tab type, the subtype list, the scope, the management flags and the stored data
    /// list into Prism navigation parameters for the list view in the content region. If there is
    /// no region manager, nothing navigates.
    /// </summary>
    private void NavigateToList(ContentTabItemViewModel viewModel, IList<DrillAndCampaignActivitySubType> selectedFilters)
    {
      var parameters = new NavigationParameters
      {
        { "ContentTabItemViewModel", viewModel.ContentType},
        {"FilterItemViewModel", selectedFilters },
        {"SelectedVessel", _selectedTreeNodeIdentifier},
        {"ParameterType", _parameterType },
        {"SelectedTabItem", SelectedTabItem },
        {"TypeId", _parameter.TypeId},
        {"IsEnteringMgmt", _parameter.IsEnteringMgmt},
        {"IsLeavingMgmt", _parameter.IsLeavingMgmt},
        {"IsLeftMgmt", _parameter.IsLeftMgmt},
        {"DrillAndCampaignList", _drillAndCampaignCount }
      };

      _regionManager?.RequestNavigate("Dashboard.HSEQSuperintendent.HSEQDrillsAndCampaignActivitiesContentRegion", "HSEQDrillsAndCampaignActivitiesListView", parameters);
    }

    /// <summary>
    /// Projects the current legend selection to its subtypes; for example, a selection of Drill
    /// gives [Drill], and the default selection gives [All].
    /// </summary>
    private IList<DrillAndCampaignActivitySubType> GetSelectedActivityTypes()
    {
      return SelectedLegendFilterItems.Select(filter => filter.FilterItemType).ToList();
    }

    #region Cleanup

    /// <summary>
    /// Releases the data list and both collections, calling Cleanup on each item, then drops the
    /// commands and the stored parameter before the base cleanup. SelectedLegendFilterItems is
    /// emptied but kept as a list.
    /// </summary>
    public override void Cleanup()
    {
      if (_drillAndCampaignCount != null)
      {
        _drillAndCampaignCount.Clear();
        _drillAndCampaignCount = null;
      }
      if (TabItems != null)
      {
        TabItems.ForEach(x => { x.Cleanup(); x = null; });
        TabItems.Clear();
        TabItems = null;
      }

      SelectedTabItem?.Cleanup();
      if (LegendFilterItems != null)
      {
        LegendFilterItems.ForEach(x => { x.Cleanup(); x = null; });
        LegendFilterItems.Clear();
        LegendFilterItems = null;
      }
      if (SelectedLegendFilterItems != null)
      {
        SelectedLegendFilterItems.ForEach(x => { x.Cleanup(); x = null; });
        SelectedLegendFilterItems.Clear();
      }           
      SelectContentCommand = null;
      SelectLegendFilterCommand = null;
      _parameter = null;	
      base.Cleanup();
    }
    #endregion
  }
}

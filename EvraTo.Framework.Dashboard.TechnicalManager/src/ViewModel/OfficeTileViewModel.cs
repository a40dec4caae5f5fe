/*
 * View model for an office tile that offers two content tabs and a list of office summary fleets
 * loaded from the technical manager dashboard service. The constructor builds the tabs, wires the
 * tab-selection command and starts loading data without awaiting it. OfficeSummaryList is
 * therefore filled later, and bindings learn of it through the change notification raised by Set.
 * Refresh reloads the same data and only then calls the base Refresh, and loading always runs
 * inside AddIsBusy/RemoveIsBusy with the shared cancellation token.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Dashboard.TechnicalManager.Enumerations;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModel.Activities;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public class OfficeTileViewModel : BaseTileViewModel
    {
        #region Local properties
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly ActivitiesHelper _activitiesHelper;
        private List<ContentTabItemViewModel> _tabItems;
        private ContentTabItemViewModel _selectedTabItem;
        private bool _calendarFilterEnabled;
        private readonly bool _isFirstCalendarNavigation;
        private string _currentDay;
        private readonly string _selectedVesselId;
        private int? _currentTab;
        private int? _currentFilter;
        private string _selectedFilterType;

        /// <summary>
        /// Fleets as returned by the service, each renumbered with a 1-based Id by GetData.
        /// </summary>
        List<OfficeMatrixFleet> _officeSummaryList;
        OfficeMatrixFleet _selectedItem;
        #endregion

        #region ICommand
        public ICommand SelectContentCommand { get; private set; }
        public ICommand SelectCurrentDayCommand { get; private set; }
        public ICommand SelectCalendarFilterCommand { get; private set; }
        public ICommand SelectLegendFilterCommand { get; private set; }
        #endregion

        #region Public Properties

        /// <summary>
        /// Setters go through MvvmLight's Set, which stores the value and raises PropertyChanged
        /// only when it differs from the current one.
        /// </summary>
        public List<ContentTabItemViewModel> TabItems
        {
            get { return _tabItems; }
            set { Set(ref _tabItems, value, nameof(TabItems)); }
        }

        public ContentTabItemViewModel SelectedTabItem
        {
            get { return _selectedTabItem; }
            set { Set(ref _selectedTabItem, value, nameof(SelectedTabItem)); }
        }
        public bool CalendarFilterEnabled
        {
            get { return _calendarFilterEnabled; }
            set { Set(ref _calendarFilterEnabled, value, nameof(CalendarFilterEnabled)); }
        }
        public string CurrentDay
        {
            get { return _currentDay; }
            set { Set(ref _currentDay, value, nameof(CurrentDay)); }
        }
        public string SelectedFilterType
        {
            get { return _selectedFilterType; }
            set { Set(ref _selectedFilterType, value, nameof(SelectedFilterType)); }
        }

        public List<OfficeMatrixFleet> OfficeSummaryList
        {
            get { return _officeSummaryList; }
            set { Set(() => OfficeSummaryList, ref _officeSummaryList, value); }
        }
        public OfficeMatrixFleet SelectedItem
        {
            get { return _selectedItem; }
            set { Set(() => SelectedItem, ref _selectedItem, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The Task returned by GetData is not awaited here, so construction finishes before the
        /// data arrives. The tabs are created before the commands so that a selection always has a
        /// list to search.
        /// </summary>
        public OfficeTileViewModel()
        {
            TabItems = CreateTabItems();
            InitializeCommands();
            GetData();
        }
        #endregion

        #region Command
        void InitializeCommands()
        {
            SelectContentCommand = new RelayCommand<ContentTabItemViewModel>(SelectContentExecute);
        }
        /// <summary>
        /// Expects a viewModel whose TabItemType matches a tab in TabItems. The matching tab, not
        /// the passed instance, becomes SelectedTabItem. All tabs are deselected before the match
        /// is flagged, so only that one tab ends up selected.
        /// </summary>
        private void SelectContentExecute(ContentTabItemViewModel viewModel)
        {
            SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.TabItemType == viewModel.TabItemType);

            TabItems.ForEach(x => x.IsSelected = false);
            SelectedTabItem.IsSelected = true;
        }
        #endregion

        #region Methods

        List<ContentTabItemViewModel> CreateTabItems()
        {
            // The first tab starts selected and the second has its separator visible.
            return new List<ContentTabItemViewModel> {

                (new ContentTabItemViewModel() { TabItemType = Enumeration.TabItemType.SeriousIncidents,Text= "SERIOUS INCIDENTS" ,IsSelected = true

                }),

                 (new ContentTabItemViewModel() { TabItemType = Enumeration.TabItemType.PscDetention,Text= "SERIOUS ACCIDENTS" ,IsSeparatorVisible = true }),

            };
        }

        List<FilterItemViewModel> CreateFilterItems()
        {
            // Maps seven activity types to their display labels, one filter item each.
            return new List<FilterItemViewModel>  {
                (new FilterItemViewModel() { FilterItemType = Sdcontracts.Enums.Activities.ActivityType.Maintenance,Text = "Maintenance" }),
                (new FilterItemViewModel() { FilterItemType = Sdcontracts.Enums.Activities.ActivityType.CriticalMaint,Text = "Critical Maint." }),
                (new FilterItemViewModel() { FilterItemType = Sdcontracts.Enums.Activities.ActivityType.Inspection,Text = "Inspection" }),
                (new FilterItemViewModel() { FilterItemType = Sdcontracts.Enums.Activities.ActivityType.InspFinding,Text = "Insp. Finding" }),
                (new FilterItemViewModel() { FilterItemType = Sdcontracts.Enums.Activities.ActivityType.Defect,Text = "Defect" }),
                (new FilterItemViewModel() { FilterItemType = Sdcontracts.Enums.Activities.ActivityType.Certification,Text = "Certification" }),
                (new FilterItemViewModel() { FilterItemType = Sdcontracts.Enums.Activities.ActivityType.JobSafetyAnalysis,Text = "Job Safety Analysis" }),
            };
        }
        private async Task GetData()
        {
            AddIsBusy();
            try
            {
                // If the awaited call throws, the assignment is skipped and OfficeSummaryList
                // keeps its previous value; any exception is caught below and dropped.
                OfficeSummaryList = await VMService.DataService.TechnicalManagerDashboardService.GetOfficeSummaryData(GetCurrentCancellationToken());
                if (OfficeSummaryList != null)
                {
                    // Ids follow list position starting at 1: a list of three fleets gets Ids 1, 2
                    // and 3, replacing whatever Ids the service returned.
                    for (int i = 0; i < OfficeSummaryList.Count; i++)
                    {
                        OfficeSummaryList[i].Id = i + 1;
                    }
                }

            }
            catch (Exception)
            {

            }
            finally { RemoveIsBusy(); }

        }
        /// <summary>
        /// Awaiting GetData first means base.Refresh runs only after the new list has been assigned
        /// or the load has failed. Because this override is async void, callers cannot await the
        /// whole refresh.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            await GetData();
            base.Refresh(parameter);
        }
        #endregion
    }
}

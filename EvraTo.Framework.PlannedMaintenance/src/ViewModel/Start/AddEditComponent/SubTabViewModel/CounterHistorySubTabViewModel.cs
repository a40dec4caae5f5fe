/*
 * Loads the counters of one component on one vessel and, for the chosen counter, fills a scrolling
 * history list and a chart of readings between MinDate and MaxDate. Refresh fetches the counters
 * and selects the first, whose setter runs OnSelectedMeterChange: it builds the history list,
 * takes MaxDate from the counter's last run date, derives MinDate from the period and loads the
 * chart. Changing the period reloads only the chart, changing the view-history key reloads only
 * the list, and the chart's trackball command sets SelectedDataPoint. Loads share the base busy
 * counter and the current cancellation token.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter;
using Telerik.Windows.Controls.ChartView;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class CounterHistorySubTabViewModel : TabItemViewModel
    {
        #region Fields

        /// <summary>
        /// Both ids must be non-blank or GetComponentMeters skips the service call and leaves
        /// ComponentMeters null.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private SpecialisedObservableCollection<SearchCounterResponseViewModel> _componentMeters;
        private SearchCounterResponseViewModel _selectedComponentMeter;
        private SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel> _graphComponentHistoryList;
        /// <summary>
        /// Lower bound of the chart window; GetMinDate derives it from MaxDate and the selected
        /// period.
        /// </summary>
        private DateTime _minDate;
        /// <summary>
        /// Upper bound of the chart window, copied from the selected counter's last run date; while
        /// it is null no chart load is started.
        /// </summary>
        private DateTime? _maxDate;
        private SearchCounterHistoryResponseViewModel _selectedDataPoint;
        private List<ComponentCounterHistoryPeriod> _periods;
        private ComponentCounterHistoryPeriod? _selectedPeriod;
        /// <summary>
        /// Paged history list for the selected counter, rebuilt on every counter change with its
        /// own component run time id.
        /// </summary>
        private ComponentCounterHistoryScrollCollectionViewModel _componentHistoryList;
        /// <summary>
        /// Choices for how much history the list shows, keyed 1 and 2; SelectedItem holds one of
        /// these keys.
        /// </summary>
        private Dictionary<int, string> _viewHistory;
        private int _selectedItem;

        private RelayCommand<TrackBallInfoEventArgs> _trackBallInfoUpdateCommand;

        #endregion

        #region Properties

        public SpecialisedObservableCollection<SearchCounterResponseViewModel> ComponentMeters
        {
            get
            {
                return _componentMeters;
            }
            set
            {
                Set(() => this.ComponentMeters, ref _componentMeters, value);
            }
        }

        public SearchCounterResponseViewModel SelectedComponentMeter
        {
            get
            {
                return _selectedComponentMeter;
            }
            set
            {
                // The load runs only when Set reports a real change and the new value is non-null,
                // so Cleanup can null this without starting a load. The task is not awaited, so
                // the setter returns at once.
                if (Set(() => this.SelectedComponentMeter, ref _selectedComponentMeter, value))
                {
                    if (_selectedComponentMeter != null)
                    {
                        var task = OnSelectedMeterChange();
                    }
                }
            }
        }

        public SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel> GraphComponentHistoryList
        {
            get
            {
                return _graphComponentHistoryList;
            }
            set
            {
                Set(() => this.GraphComponentHistoryList, ref _graphComponentHistoryList, value);
            }
        }

        public DateTime MinDate
        {
            get
            {
                return _minDate;
            }
            set
            {
                Set(() => this.MinDate, ref _minDate, value);
            }
        }

        public DateTime? MaxDate
        {
            get
            {
                return _maxDate;
            }
            set
            {
                Set(() => this.MaxDate, ref _maxDate, value);
            }
        }

        public SearchCounterHistoryResponseViewModel SelectedDataPoint
        {
            get
            {
                return _selectedDataPoint;
            }
            set
            {
                Set(() => this.SelectedDataPoint, ref _selectedDataPoint, value);
            }
        }

        public List<ComponentCounterHistoryPeriod> Periods
        {
            get
            {
                return _periods;
            }
            set
            {
                Set(() => this.Periods, ref _periods, value);
            }
        }

        public ComponentCounterHistoryPeriod? SelectedPeriod
        {
            get
            {
                return _selectedPeriod;
            }
            set
            {
                // A change here reloads the chart; setting the same value again does nothing,
                // because Set then returns false.
                if(Set(() => this.SelectedPeriod, ref _selectedPeriod, value))
                {
                    OnSelectedPeriodChange();
                }
            }
        }

        public ComponentCounterHistoryScrollCollectionViewModel ComponentHistoryList
        {
            get
            {
                return _componentHistoryList;
            }
            set
            {
                Set(() => this.ComponentHistoryList, ref _componentHistoryList, value);
            }
        }

        public Dictionary<int, string> ViewHistory
        {
            get
            {
                return _viewHistory;
            }
            set
            {
                Set(() => this.ViewHistory, ref _viewHistory, value);
            }
        }

        public int SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Key 1 switches the list to its limited mode; any other key switches it to the
                // full mode.
                if(Set(() => this.SelectedItem, ref _selectedItem, value))
                {
                    OnSelectedItemChange();
                }
            }
        }

        public RelayCommand<TrackBallInfoEventArgs> TrackBallInfoUpdateCommand
        {
            get
            {
                // Created on first use and reused afterwards, so the chart binds to one command
                // instance.
                return _trackBallInfoUpdateCommand ?? (_trackBallInfoUpdateCommand = new RelayCommand<TrackBallInfoEventArgs>(DisplayDataPointInfo));
            }
        }

        #endregion

        // Constructors

        public CounterHistorySubTabViewModel(Common.Services.INavigationContext context, string vesselId, string componentId)
            : base(context, "HISTORY", true, true)
        {
            this._vesselId = vesselId;
            this._componentId = componentId;
            // The key set here must match the checks on SelectedItem == 1 elsewhere.
            this.ViewHistory = new Dictionary<int, string>();
            this.ViewHistory.Add(1, "Top 50");
            this.ViewHistory.Add(2, "View All");
            // _selectedItem starts at 0, so this counts as a change and runs OnSelectedItemChange;
            // ComponentHistoryList is still null, so nothing loads yet.
            this.SelectedItem = 1;
            // Starts the first counter load as soon as the ids are stored.
            this.Refresh(null);
        }

        public CounterHistorySubTabViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "HISTORY", true)
        {
            // Sample data is built only for the designer; at run time this constructor leaves
            // every collection null.
            if (IsInDesignMode)
            {
                this.ComponentMeters = new SpecialisedObservableCollection<SearchCounterResponseViewModel>(Common.Services.Default.NavigationContext.DesignContext());
                ComponentMeters.Add(new SearchCounterResponseViewModel(new SearchCounterResponse()
                {
                    ComponentName = "Main Engine",
                    LastRunTimeDate = new DateTime(2017, 01, 31),
                    RunningHours = 579,
                    TotalRunningHours = 25575,
                    IntervalType = "Running Hours",
                    ActualAverage = 589
                }, Common.Services.Default.NavigationContext.DesignContext()));

                this.SelectedComponentMeter = this.ComponentMeters.FirstOrDefault();

                this.ViewHistory = new Dictionary<int, string>();
                this.ViewHistory.Add(1, "Top 50");
                this.ViewHistory.Add(2, "View All");
                this.SelectedItem = 1;
                this.Periods = new List<ComponentCounterHistoryPeriod>() { ComponentCounterHistoryPeriod.SixMonths, ComponentCounterHistoryPeriod.TwelveMonths, ComponentCounterHistoryPeriod.TwoYears, ComponentCounterHistoryPeriod.ThreeYears };
                this.SelectedPeriod = this.Periods.FirstOrDefault();

                this.ComponentHistoryList = new ComponentCounterHistoryScrollCollectionViewModel();

                this.GraphComponentHistoryList = new SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel>()
                {
                    new SearchCounterHistoryResponseViewModel(Common.Services.Default.NavigationContext.DesignContext()){ActualAverage=  619,HistoryDate= new DateTime(2017,01,31),RunningHours= 579,RunTimeHistoryId= "Id1",TotalRunningHours= 25575},
                    new SearchCounterHistoryResponseViewModel(Common.Services.Default.NavigationContext.DesignContext()){ActualAverage=  604,HistoryDate= new DateTime(2016,12,31),RunningHours= 630,RunTimeHistoryId= "Id2",TotalRunningHours= 24996},
                    new SearchCounterHistoryResponseViewModel(Common.Services.Default.NavigationContext.DesignContext()){ActualAverage=  605,HistoryDate= new DateTime(2016,11,30),RunningHours= 675,RunTimeHistoryId= "Id3",TotalRunningHours= 24366},
                    new SearchCounterHistoryResponseViewModel(Common.Services.Default.NavigationContext.DesignContext()){ActualAverage=  582,HistoryDate= new DateTime(2016,10,31),RunningHours= 584,RunTimeHistoryId= "Id4",TotalRunningHours= 23691},
                    new SearchCounterHistoryResponseViewModel(Common.Services.Default.NavigationContext.DesignContext()){ActualAverage=  321,HistoryDate= new DateTime(2016,09,30),RunningHours= 342,RunTimeHistoryId= "Id5",TotalRunningHours= 34543},
                    new SearchCounterHistoryResponseViewModel(Common.Services.Default.NavigationContext.DesignContext()){ActualAverage=  453,HistoryDate= new DateTime(2016,08,31),RunningHours= 564,RunTimeHistoryId= "Id6",TotalRunningHours= 45665},
                    new SearchCounterHistoryResponseViewModel(Common.Services.Default.NavigationContext.DesignContext()){ActualAverage=  432,HistoryDate= new DateTime(2016,07,31),RunningHours= 435,RunTimeHistoryId= "Id7",TotalRunningHours= 46755},
                    new SearchCounterHistoryResponseViewModel(Common.Services.Default.NavigationContext.DesignContext()){ActualAverage=  345,HistoryDate= new DateTime(2016,06,30),RunningHours= 345,RunTimeHistoryId= "Id8",TotalRunningHours= 46455},
                };

                if (this.GraphComponentHistoryList != null && this.GraphComponentHistoryList.Any())
                {
                    this.SelectedDataPoint = this.GraphComponentHistoryList.FirstOrDefault();
                    this.MaxDate = this.GraphComponentHistoryList.Select(x => x.HistoryDate).Max();
                    // One year before the latest sample date: with the latest at 2017-01-31,
                    // MinDate becomes 2016-01-31.
                    this.MinDate = this.GraphComponentHistoryList.Select(x => x.HistoryDate.Value).Max().AddYears(-1);
                }
            }
        }

        #region Overrided Methods

        public override void Refresh(object parameter)
        {
            // Rebuilds the period list from every value of the enum, in order of their underlying
            // values, so the first entry is the default period.
            this.Periods = System.Linq.Enumerable.ToList<ComponentCounterHistoryPeriod>(System.Linq.Enumerable.OfType<ComponentCounterHistoryPeriod>((System.Enum.GetValues(typeof(ComponentCounterHistoryPeriod)))));
            if (this.Periods != null)
            {
                // On the first refresh _selectedPeriod moves from null to a value and
                // OnSelectedPeriodChange runs, but MaxDate is still null, so no chart load starts;
                // later refreshes that keep the same period trigger nothing.
                this.SelectedPeriod = this.Periods.FirstOrDefault();
            }
            // An empty data point clears the details shown for the previous trackball position.
            this.SelectedDataPoint = new SearchCounterHistoryResponseViewModel(this.NavigationContext);
            // Not awaited; the result arrives through ComponentMeters and SelectedComponentMeter.
            var task = this.GetComponentMeters();
        }

        /// <summary>
        /// Every time the tab is selected, all data is fetched again.
        /// </summary>
        protected override void OnSelected()
        {
            this.Refresh(null);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fetches the counters for the vessel and component, then selects the first one, which
        /// sets off the history and chart loads through the SelectedComponentMeter setter.
        /// </summary>
        private async Task GetComponentMeters()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            List<SearchCounterResponse> response = null;
            ComponentHistoryRequest request = new ComponentHistoryRequest()
            {
                VesselId = _vesselId,
                ComponentId = _componentId
            };
            // The old counters are torn down before the await, so the view shows an empty list
            // while the request runs.
            if (this.ComponentMeters != null)
            {
                this.ComponentMeters.CleanupItems();
                this.ComponentMeters.Clear();
                this.ComponentMeters.Cleanup();
                this.ComponentMeters = null;
            }
            try
            {
                // With a blank id the request is skipped, response stays null and ComponentMeters
                // stays null.
                if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetCounterHistoryByPtrId(request, cancelToken);
                }
            }
            catch(OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled or empty result leaves ComponentMeters null and keeps the previous
            // SelectedComponentMeter.
            if(response != null && response.Any())
            {
                this.ComponentMeters = new SpecialisedObservableCollection<SearchCounterResponseViewModel>(this.NavigationContext, response.Select(x => new SearchCounterResponseViewModel(x, this.NavigationContext)));
                // Selecting a newly created item runs OnSelectedMeterChange through the setter.
                this.SelectedComponentMeter = this.ComponentMeters.FirstOrDefault();
            }
        }

        /// <summary>
        /// Loads chart points for one component run time id between MinDate and MaxDate. It does
        /// not create its own token, so the caller decides which token governs the request.
        /// </summary>
        private async Task GetComponentHistoryForGraph(string componentRunTimeId, CancellationToken cancellationToken)
        {
            this.AddIsBusy();

            List<SearchCounterHistoryResponse> componentHistory = null;

            // The old points are removed before the request, so a cancelled or empty load leaves
            // the chart empty rather than stale.
            if (this.GraphComponentHistoryList != null)
            {
                this.GraphComponentHistoryList.CleanupItems();
                this.GraphComponentHistoryList.Clear();
                this.GraphComponentHistoryList.Cleanup();
                this.GraphComponentHistoryList = null;
            }

            try
            {
                if (!string.IsNullOrWhiteSpace(componentRunTimeId))
                {
                    // Convert.ToDateTime on a null DateTime? would give DateTime.MinValue, but
                    // both callers check MaxDate.HasValue before calling.
                    componentHistory = await this.VMService.DataService.VesselPMSService.GetComponentCounterForGraph(componentRunTimeId, this.MinDate, Convert.ToDateTime(this.MaxDate), cancellationToken);
                }
            }
            catch(OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Only a non-empty result creates a new collection; otherwise
            // GraphComponentHistoryList stays null.
            if (componentHistory != null && componentHistory.Any())
            {
                this.GraphComponentHistoryList = new SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel>(this.NavigationContext, componentHistory.Select(history => new SearchCounterHistoryResponseViewModel(history, this.NavigationContext)));
            }
        }


        /// <summary>
        /// Sets MinDate by counting back from MaxDate by the selected period. AddMonths keeps the
        /// day where it can and clamps it at month end: 2017-01-31 minus six months gives
        /// 2016-07-31, while 2017-08-31 gives 2017-02-28. Any other period value leaves MinDate
        /// unchanged.
        /// </summary>
        private void GetMinDate()
        {
            // SelectedPeriod.Value throws when no period is selected, so callers must make sure
            // one is set.
            if (this.SelectedPeriod.Value == ComponentCounterHistoryPeriod.SixMonths)
            {
                this.MinDate = Convert.ToDateTime(this.MaxDate).AddMonths(-6);
            }
            else if (this.SelectedPeriod.Value == ComponentCounterHistoryPeriod.TwelveMonths)
            {
                this.MinDate = Convert.ToDateTime(this.MaxDate).AddYears(-1);
            }
            else if (this.SelectedPeriod.Value == ComponentCounterHistoryPeriod.TwoYears)
            {
                this.MinDate = Convert.ToDateTime(this.MaxDate).AddYears(-2);
            }
            else if (this.SelectedPeriod.Value == ComponentCounterHistoryPeriod.ThreeYears)
            {
                this.MinDate = Convert.ToDateTime(this.MaxDate).AddYears(-3);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs as the chart trackball moves and shows the reading nearest to it.
        /// </summary>
        private void DisplayDataPointInfo(TrackBallInfoEventArgs input)
        {
            if (input != null && input.Context != null && input.Context.ClosestDataPoint != null && input.Context.ClosestDataPoint.DataPoint != null)
            {
                // The as cast yields null when the data item is of another type, and
                // SelectedDataPoint is then cleared.
                this.SelectedDataPoint = input.Context.ClosestDataPoint.DataPoint.DataItem as SearchCounterHistoryResponseViewModel;
            }
        }

        /// <summary>
        /// Recomputes the window for the new period and reloads the chart for the current counter;
        /// the list is not touched.
        /// </summary>
        void OnSelectedPeriodChange()
        {
            // Both values are needed: GetMinDate reads the period and counts back from MaxDate.
            if(this.SelectedPeriod.HasValue && this.MaxDate.HasValue)
            {
                this.GetMinDate();
                this.SelectedDataPoint = new SearchCounterHistoryResponseViewModel(this.NavigationContext);
                // Uses a new current token without releasing the previous one, unlike
                // GetComponentMeters and OnSelectedMeterChange.
                var task = this.GetComponentHistoryForGraph(this.SelectedComponentMeter.ComponentRunTimeId, this.CreateCurrentCancelationToken());
            }
        }

        /// <summary>
        /// Before any counter is chosen there is no list, so a key change only takes effect through
        /// the next OnSelectedMeterChange.
        /// </summary>
        private void OnSelectedItemChange()
        {
            if (this.ComponentHistoryList != null)
            {
                this.ComponentHistoryList.RefreshHistory(this.SelectedItem == 1 ? false : true);
            }
        }

        /// <summary>
        /// Rebuilds the history list and reloads the chart for the newly selected counter,
        /// resetting the list mode and period to their defaults first.
        /// </summary>
        private async Task OnSelectedMeterChange()
        {
            // The list reports completion through OnAllDataLoaded, which hands the signal back to
            // the list itself.
            this.ComponentHistoryList = new ComponentCounterHistoryScrollCollectionViewModel(this.NavigationContext, this.SelectedComponentMeter.ComponentRunTimeId)
            {
                OnRefreshComplete = this.OnAllDataLoaded
            };
            // Uses the key still selected from before the reset below; if that key was 2, setting
            // SelectedItem to 1 on the next line runs OnSelectedItemChange and refreshes the list
            // again in limited mode.
            this.ComponentHistoryList.RefreshHistory(this.SelectedItem == 1 ? false : true);
            this.SelectedItem = 1;
            // If the period changes here, its setter runs OnSelectedPeriodChange with the MaxDate
            // from before the next line.
            this.SelectedPeriod = this.Periods.FirstOrDefault();
            // The chart window always ends at the counter's last recorded run date.
            this.MaxDate = this.SelectedComponentMeter.LastRunTimeDate;
            this.GetMinDate();
            this.SelectedDataPoint = new SearchCounterHistoryResponseViewModel(this.NavigationContext);
            this.AddIsBusy();
            // Token handling matches GetComponentMeters: the current token is released and
            // replaced before the chart request.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            try
            {
                if (this.SelectedPeriod.HasValue && this.MaxDate.HasValue)
                {
                    await this.GetComponentHistoryForGraph(this.SelectedComponentMeter.ComponentRunTimeId, cancelToken);
                }
            }
            catch(OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Callback given to ComponentHistoryList; the null check covers a list torn down by
        /// Cleanup before the load ends.
        /// </summary>
        private void OnAllDataLoaded()
        {
            if (this.ComponentHistoryList != null)
            {
                this.ComponentHistoryList.OnAllDataLoaded();
            }
        }

        #endregion

        /// <summary>
        /// Tears down the collections and selections, then the base view model. Nulling
        /// SelectedComponentMeter starts no load because of the setter's null check, and nulling
        /// SelectedPeriod runs OnSelectedPeriodChange, which does nothing without a value.
        /// </summary>
        public override void Cleanup()
        {
            if (this.GraphComponentHistoryList != null)
            {
                this.GraphComponentHistoryList.CleanupItems();
                this.GraphComponentHistoryList.Clear();
                this.GraphComponentHistoryList.Cleanup();
                this.GraphComponentHistoryList = null;
            }
            if (this.ComponentHistoryList != null)
            {
                this.ComponentHistoryList.CleanupItems();
                this.ComponentHistoryList.Clear();
                this.ComponentHistoryList.Cleanup();
                this.ComponentHistoryList = null;
            }
            if (this.ComponentMeters != null)
            {
                this.ComponentMeters.CleanupItems();
                this.ComponentMeters.Clear();
                this.ComponentMeters.Cleanup();
                this.ComponentMeters = null;
            }
            if (this.SelectedDataPoint != null)
            {
                this.SelectedDataPoint.Cleanup();
                this.SelectedDataPoint = null;
            }
            if (this.SelectedComponentMeter != null)
            {
                this.SelectedComponentMeter.Cleanup();
                this.SelectedComponentMeter = null;
            }
            if (this.Periods != null)
            {
                this.Periods.Clear();
                this.Periods = null;
            }
            // Compares a nullable enum with null, which is the same as checking HasValue.
            if (this.SelectedPeriod != null)
            {
                this.SelectedPeriod = null;
            }
            base.Cleanup();
        }
    }
}

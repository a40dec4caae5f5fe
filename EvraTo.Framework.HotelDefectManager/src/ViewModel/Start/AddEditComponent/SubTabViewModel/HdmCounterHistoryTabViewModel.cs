/*
 * Runs a tab that shows a component's counters, a history grid for the chosen counter and a graph
 * of that counter's history between two dates. Refresh loads the period list and starts
 * GetComponentMeters. When meters arrive, the first one is selected, and its setter runs
 * OnSelectedMeterChange. That handler builds the grid collection, resets the view mode and period,
 * sets MaxDate from the meter's last run date, derives MinDate and awaits the graph fetch. Later
 * changes to SelectedPeriod or SelectedItem rerun only the graph fetch or the grid refresh.
 * Service calls share a current cancellation token and the busy marker, and each collection is
 * cleaned up and nulled before it is replaced.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls.ChartView;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    /// <summary>
    /// All follow-up work hangs off property setters: SelectedComponentMeter, SelectedPeriod and
    /// SelectedItem run their handlers only when Set reports a changed value, so assigning the
    /// value already held does nothing.
    /// </summary>
    public class HdmCounterHistoryTabViewModel : Framework.Common.Module.Patterns.Tabs.TabItemViewModel
    {
        #region Constructor

        /// <summary>
        /// Both ids are stored for GetComponentMeters, which skips the service call unless both are
        /// non-blank. SelectedItem is set before Refresh; ComponentHistoryList is still null then,
        /// so the item handler has no grid to refresh.
        /// </summary>
        public HdmCounterHistoryTabViewModel(INavigationContext context, string vesselId, string componentId) : base(context, "HISTORY", true, true)
        {
            _vesselId = vesselId;
            _componentId = componentId;

            // The keys are the values SelectedItem takes. OnSelectedItemChange treats key 1 as the
            // top-50 view and any other key, such as 2, as the full view.
            ViewHistory = new Dictionary<int, string>();
            ViewHistory.Add(1, "Top 50");
            ViewHistory.Add(2, "View All");

            //Set default selection for historyview
            this.SelectedItem = 1;

            // The default refresh will retrieve the component meters to start off the tab.
            this.Refresh(null);
        }

        /// <summary>
        /// Constructor for design mode
        /// </summary>
        public HdmCounterHistoryTabViewModel() : base(NavigationContext.DesignContext(), "HISTORY", true)
        {
            // Anything below here will not execute in runtime, Only design and build time of the project.
            if (IsInDesignMode)
            {
                // A single sample meter gives the designer something to bind to; no service is
                // called on this path.
                ComponentMeters = new SpecialisedObservableCollection<SearchCounterResponseViewModel>(NavigationContext.DesignContext())
                {
                    new SearchCounterResponseViewModel(new SearchCounterResponse()
                    {
                        ComponentName = "Main Engine",
                        LastRunTimeDate = new DateTime(2017,01,31),
                        RunningHours = 579,
                        TotalRunningHours = 25575,
                        IntervalType = "Running Hours",
                        ActualAverage = 589
                    },NavigationContext.DesignContext())
                };

                // Selecting the sample goes through the same setter as at run time, so its change
                // handler runs here as well.
                SelectedComponentMeter = ComponentMeters.FirstOrDefault();

                ViewHistory = new Dictionary<int, string>();
                ViewHistory.Add(1, "Top 50");
                ViewHistory.Add(2, "View All");

                //Set default selection for historyview
                SelectedItem = 1;

                // The four periods are listed here by hand, while Refresh reads them from the enum
                // at run time.
                Periods = new List<ComponentCounterHistoryPeriod>() { ComponentCounterHistoryPeriod.SixMonths, ComponentCounterHistoryPeriod.TwelveMonths, ComponentCounterHistoryPeriod.TwoYears, ComponentCounterHistoryPeriod.ThreeYears };

                // MaxDate is still null at this point, so the period handler's guard stops it from
                // computing dates or fetching.
                SelectedPeriod = Periods.FirstOrDefault();

                // A grid collection is built here with no component run-time id.
                ComponentHistoryList = new CounterHistoryScrollCollectionViewModel(NavigationContext.DesignContext());

                // These eight monthly samples feed the chart in the designer; they run back seven
                // months from the latest one.
                GraphComponentHistoryList = new SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel>()
                {
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage = 619,
                        HistoryDate = new DateTime(2017,01,31),
                        RunningHours = 579,
                        RunTimeHistoryId = "Id1",
                        TotalRunningHours = 25575
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage = 604,
                        HistoryDate = new DateTime(2016,12,31),
                        RunningHours = 630,
                        RunTimeHistoryId = "Id2",
                        TotalRunningHours = 24996
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage = 605,
                        HistoryDate = new DateTime(2016,11,30),
                        RunningHours = 675,
                        RunTimeHistoryId = "Id3",
                        TotalRunningHours = 24366,
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage = 582,
                        HistoryDate = new DateTime(2016,10,31),
                        RunningHours = 584,
                        RunTimeHistoryId = "Id4",
                        TotalRunningHours = 23691
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage = 321,
                        HistoryDate = new DateTime(2016,09,30),
                        RunningHours = 342,
                        RunTimeHistoryId = "Id5",
                        TotalRunningHours = 34543
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage = 453,
                        HistoryDate = new DateTime(2016,08,31),
                        RunningHours = 564,
                        RunTimeHistoryId = "Id6",
                        TotalRunningHours = 45665
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage = 432,
                        HistoryDate = new DateTime(2016,07,31),
                        RunningHours = 435,
                        RunTimeHistoryId = "Id7",
                        TotalRunningHours = 46755
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage = 345,
                        HistoryDate = new DateTime(2016,06,30),
                        RunningHours = 345,
                        RunTimeHistoryId = "Id8",
                        TotalRunningHours = 46455
                    },
                };

                // The list was just filled, so the guard only protects the date steps from an
                // empty sample list.
                if(GraphComponentHistoryList!=null && GraphComponentHistoryList.Any())
                {
                    SelectedDataPoint = GraphComponentHistoryList.FirstOrDefault();

                    // MaxDate becomes the latest sample date.
                    MaxDate = GraphComponentHistoryList.Select(x => x.HistoryDate).Max();
                    // MinDate is one year before that same latest date, which is a twelve-month
                    // window. Since the samples span only seven months before the latest, every
                    // point falls inside the axis range. HistoryDate is nullable, so .Value would
                    // throw on a sample without a date.
                    MinDate = GraphComponentHistoryList.Select(x => x.HistoryDate.Value).Max().AddYears(-1);
                }
            }
        }

        #endregion

        #region Override Methods Region

        /// <summary>
        /// Refreshes the component meter details
        /// </summary>
        /// <param name="parameter">generic input parameter</param>
        public override void Refresh(object parameter)
        {
            // Enum.GetValues lists members in ascending numeric order, so the first period offered
            // is the lowest-valued member.
            Periods = Enum.GetValues(typeof(ComponentCounterHistoryPeriod)).OfType<ComponentCounterHistoryPeriod>().ToList();

            if(Periods != null)
            {
                // The setter only reacts if the period really changes. It then fetches the graph
                // only when MaxDate already holds a value from an earlier meter selection.
                SelectedPeriod = Periods.FirstOrDefault();
            }

            // An empty data point replaces the previous one, so trackball details from the old
            // graph stop showing.
            SelectedDataPoint = new SearchCounterHistoryResponseViewModel(NavigationContext);

            //  Get the component meters
            GetComponentMeters();
        }

        /// <summary>
        /// Logic to perform when the tab is navigated upon
        /// </summary>
        protected override void OnSelected()
        {
            // Standard for all tabs, refreah the list on the tab
            Refresh(null);
        }

        #endregion

        #region Service Call Related Methods

        /// <summary>
        /// Get component meters for the vessel
        /// </summary>
        private async Task GetComponentMeters()
        {
            // This busy marker is paired with RemoveIsBusy in the finally block, so it is cleared
            // even when the call throws or is cancelled.
            AddIsBusy();

            // The previous token is released before a fresh one is created, so this fetch runs
            // under its own current token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            // The response stays null if the ids are blank or the call is cancelled; both cases
            // end in the empty-result branch below.
            List<SearchCounterResponse> response = null;
            ComponentHistoryRequest request = new ComponentHistoryRequest()
            {
                VesselId = _vesselId,
                ComponentId = _componentId
            };

            // The old meters are cleaned up and the property is nulled before the fetch, so the
            // list is empty while loading. It stays null if nothing comes back.
            if (ComponentMeters != null)
            {
                ComponentMeters.CleanupItems();
                ComponentMeters.Clear();
                ComponentMeters.Cleanup();
                ComponentMeters = null;
            }

            try
            {
                // Without both ids there is nothing to query, so no request is sent.
                if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetCounterHistoryByPtrId(request, cancelToken);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy marker is removed before the results are applied, so the selection work
                // below runs outside this busy scope.
                RemoveIsBusy();
            }

            // SelectedComponentMeter is not changed when the response is null or empty, so it
            // keeps pointing at the earlier selection.
            if (response != null && response.Any())
            {
                // Each response item is wrapped in its own view model built on this tab's
                // navigation context.
                ComponentMeters = new SpecialisedObservableCollection<SearchCounterResponseViewModel>(NavigationContext, response.Select(x => new SearchCounterResponseViewModel(x, NavigationContext)));
                // Selecting the first meter fires OnSelectedMeterChange through the setter, which
                // starts the grid and graph loading for it.
                SelectedComponentMeter = ComponentMeters.FirstOrDefault();
            }
        }

		/// <summary>
		/// Get component history for the graph showing
		/// </summary>
		private async Task GetComponentHistoryForGraph(string componentRunTimeId,CancellationToken cancellationToken)
        {
            // The token comes from the caller, so a newer token created elsewhere can mark this
            // fetch as stale.
            AddIsBusy();
            List<SearchCounterHistoryResponse> componentHistory = null;

            // The old graph data is disposed up front, so the chart is empty until new points
            // arrive. It stays empty if the fetch yields nothing.
            if (GraphComponentHistoryList != null)
            {
                GraphComponentHistoryList.CleanupItems();
                GraphComponentHistoryList.Clear();
                GraphComponentHistoryList.Cleanup();
                GraphComponentHistoryList = null;
            }

            try
            {
                if (!string.IsNullOrWhiteSpace(componentRunTimeId))
                {
                    // The window is MinDate up to MaxDate. Callers only reach this after checking
                    // that MaxDate has a value, so the conversion gets a real date.
                    componentHistory = await VMService.DataService.VesselPMSService.GetComponentCounterForGraph(componentRunTimeId, MinDate, Convert.ToDateTime(MaxDate), cancellationToken);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The cancellation check stops a superseded fetch from overwriting the graph. For
            // example, a fetch started for the old meter's period that returns after a new meter
            // was chosen is dropped here.
            if (componentHistory != null && componentHistory.Any() && !cancellationToken.IsCancellationRequested)
            {
                GraphComponentHistoryList = new SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel>(NavigationContext, componentHistory.Select(history => new SearchCounterHistoryResponseViewModel(history, NavigationContext)));
            }
        }

		#endregion

		#region Private Helpers

		/// <summary>
		/// Get the Minimum Date according to the period selected
		/// </summary>
		private void GetMinDate()
        {
            // The window is counted back from MaxDate. For example, TwoYears gives MinDate two
            // years before MaxDate. AddMonths clamps the day, so a month-end date moved into a
            // shorter month lands on that month's last day. A period matching none of these
            // branches leaves MinDate as it was.
            if (SelectedPeriod.Value == ComponentCounterHistoryPeriod.SixMonths)
            {
                MinDate = Convert.ToDateTime(MaxDate).AddMonths(-6);
            }

            else if (SelectedPeriod.Value == ComponentCounterHistoryPeriod.TwelveMonths)
            {
                MinDate = Convert.ToDateTime(MaxDate).AddYears(-1);
            }

            else if (SelectedPeriod.Value == ComponentCounterHistoryPeriod.TwoYears)
            {
                MinDate = Convert.ToDateTime(MaxDate).AddYears(-2);
            }

            else if (SelectedPeriod.Value == ComponentCounterHistoryPeriod.ThreeYears)
            {
                MinDate = Convert.ToDateTime(MaxDate).AddYears(-3);
            }
        }

        /// <summary>
        /// Update On Track Ball Hover.
        /// </summary>
        /// <param name="input">Input parameter</param>
        private void DisplayDataPointInfo(TrackBallInfoEventArgs input)
        {
            // Each level of the trackball context can be missing while the pointer is away from a
            // point, so every level is checked before it is read.
            if (input != null && input.Context != null && input.Context.ClosestDataPoint != null && input.Context.ClosestDataPoint.DataPoint != null)
            {
                // The as-cast yields null when the hovered item is not a history view model, which
                // clears the displayed details.
                SelectedDataPoint = input.Context.ClosestDataPoint.DataPoint.DataItem as SearchCounterHistoryResponseViewModel;
            }
        }

        /// <summary>
        /// Perform the action when the period is changed
        /// </summary>
        private void OnSelectedPeriodChange()
        {
            // MaxDate is only set once a meter has been selected. Period changes before that, or
            // setting the period to null during Cleanup, do nothing.
            if (SelectedPeriod.HasValue && MaxDate.HasValue)
            {
                GetMinDate();
                // After the data point is cleared, the graph fetch is started without being
                // awaited, under a newly created current token.
                SelectedDataPoint = new SearchCounterHistoryResponseViewModel(NavigationContext);

                //Get the component history list for graph
                GetComponentHistoryForGraph(SelectedComponentMeter.ComponentRunTimeId, CreateCurrentCancelationToken());
            }
        }

        /// <summary>
        /// View all history/top 50 history
        /// </summary>
        private void OnSelectedItemChange()
        {
            if (ComponentHistoryList != null)
            {
                // Key 1 passes false for the top-50 view; any other key passes true for the full
                // history.
                ComponentHistoryList.RefreshHistory(SelectedItem == 1 ? false : true);
            }
        }

		/// <summary>
		/// Perform necessary actions when a new component is selected
		/// </summary>
		private async Task OnSelectedMeterChange()
        {
            // A new grid collection is built for the newly selected meter's run-time id, replacing
            // the old one.
            ComponentHistoryList = new CounterHistoryScrollCollectionViewModel(NavigationContext, SelectedComponentMeter.ComponentRunTimeId);
            // This first refresh uses the view mode still in effect. If that mode was 2, the reset
            // to 1 below changes the value and the item handler refreshes this new grid again with
            // false.
            ComponentHistoryList.RefreshHistory(SelectedItem == 1 ? false : true);

            SelectedItem = 1;
            // Resetting to the first period can start a graph fetch for the old MaxDate. The token
            // created below supersedes that fetch.
            SelectedPeriod = Periods.FirstOrDefault();
            // The graph window ends at the meter's last run date, and MinDate is then computed
            // back from it for the period just reset.
            MaxDate = SelectedComponentMeter.LastRunTimeDate;
            GetMinDate();
            SelectedDataPoint = new SearchCounterHistoryResponseViewModel(NavigationContext);

            // This outer busy marker spans the whole graph load, including the inner call's own
            // add and remove pair.
            AddIsBusy();
            // Creating the new token cancels a graph fetch still running (the period reset above
            // can start one for the old end date); the graph fetch below runs under this new token.
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            // Cancellation is caught both here and inside the graph call, so a superseded load
            // ends quietly.
            try
            {
                //Check if all the combo boxes has a value and then fetch the component historyn for graph
                if (SelectedPeriod.HasValue && MaxDate.HasValue)
                {
                    // Awaiting here keeps this busy marker set until the graph data has been
                    // applied or dropped.
                    await GetComponentHistoryForGraph(SelectedComponentMeter.ComponentRunTimeId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The vessel id is set only by the runtime constructor; the design constructor leaves it
        /// null.
        /// </summary>
        private string _vesselId;
        private string _componentId;

        /// <summary>
        /// Property holding the list of Component Meters
        /// </summary>
        private SpecialisedObservableCollection<SearchCounterResponseViewModel> _componentMeters;
        /// <summary>
        /// The list is replaced as a whole on each meter fetch rather than edited in place, so
        /// views rebind through the property change.
        /// </summary>
        public SpecialisedObservableCollection<SearchCounterResponseViewModel> ComponentMeters
        {
            get
            {
                return _componentMeters;
            }
            set
            {
                // Set raises a property change only when the reference differs.
                Set(() => ComponentMeters, ref _componentMeters, value);
            }
        }

        /// <summary>
        /// Property denoting the particular component selected
        /// </summary>
        private SearchCounterResponseViewModel _selectedComponentMeter;
        /// <summary>
        /// Drives the grid and graph. A change triggers the full reload in OnSelectedMeterChange.
        /// </summary>
        public SearchCounterResponseViewModel SelectedComponentMeter
        {
            get
            {
                return _selectedComponentMeter;
            }
            set
            {
                if (Set(() => SelectedComponentMeter, ref _selectedComponentMeter, value))
                {
                    // The handler's task is discarded, so the setter returns right away and any
                    // exception stays in that task.
                    _ = OnSelectedMeterChange();
                }
            }
        }

        /// <summary>
        /// List holding data for the graph to be shown
        /// </summary>
        private SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel> _graphComponentHistoryList;
        /// <summary>
        /// The chart binds to this list; it is null whenever a fetch is running or returned
        /// nothing.
        /// </summary>
        public SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel> GraphComponentHistoryList
        {
            get
            {
                return _graphComponentHistoryList;
            }
            set
            {
                Set(() => GraphComponentHistoryList, ref _graphComponentHistoryList, value);
            }
        }

        /// <summary>
        /// Date holding Minimum X-Axis Date
        /// </summary>
        private DateTime _minDate;
        /// <summary>
        /// MinDate is derived from MaxDate and SelectedPeriod by GetMinDate and is not set on its
        /// own elsewhere at run time.
        /// </summary>
        public DateTime MinDate
        {
            get
            {
                return _minDate;
            }
            set
            {
                Set(() => MinDate, ref _minDate, value);
            }
        }

        /// <summary>
        /// Date holding Maximum X-Axis Date
        /// </summary>
        private DateTime? _maxDate;
        /// <summary>
        /// MaxDate is nullable so that "no meter chosen yet" can be told apart; both the period and
        /// graph paths check HasValue before using it.
        /// </summary>
        public DateTime? MaxDate
        {
            get
            {
                return _maxDate;
            }
            set
            {
                Set(() => MaxDate, ref _maxDate, value);
            }
        }

        /// <summary>
        /// View model holding the data point details
        /// </summary>
        private SearchCounterHistoryResponseViewModel _selectedDataPoint;
        /// <summary>
        /// SelectedDataPoint is replaced with an empty view model on refresh, period change and
        /// meter change, and set from the chart by the trackball command.
        /// </summary>
        public SearchCounterHistoryResponseViewModel SelectedDataPoint
        {
            get
            {
                return _selectedDataPoint;
            }
            set
            {
                Set(() => SelectedDataPoint, ref _selectedDataPoint, value);
            }
        }


        /// <summary>
        /// Counter History period list
        /// </summary>
        private List<ComponentCounterHistoryPeriod> _periods;
        /// <summary>
        /// At run time this is filled from the enum on every Refresh, replacing the previous list.
        /// </summary>
        public List<ComponentCounterHistoryPeriod> Periods
        {
            get
            {
                return _periods; 
            }
            set
            {
                Set(() => Periods, ref _periods, value);
            }
        }

        /// <summary>
        /// Selected period value
        /// </summary>
        private ComponentCounterHistoryPeriod? _selectedPeriod;
        /// <summary>
        /// Nullable so Cleanup can clear it. A null period makes OnSelectedPeriodChange return
        /// without work.
        /// </summary>
        public ComponentCounterHistoryPeriod? SelectedPeriod
        {
            get
            {
                return _selectedPeriod;    
            }
            set
            {
                // Only a real change reruns the date window and the graph fetch.
                if(Set(() => SelectedPeriod, ref _selectedPeriod, value))
                {
                    OnSelectedPeriodChange();
                }
            }
        }

        /// <summary>
        /// Collection for the component history list to be displayed in the grid
        /// </summary>
        private CounterHistoryScrollCollectionViewModel _componentHistoryList;
        /// <summary>
        /// The grid's collection is rebuilt for each meter selection, and the view-mode handler
        /// refreshes it in place.
        /// </summary>
        public CounterHistoryScrollCollectionViewModel ComponentHistoryList
        {
            get
            {
                return _componentHistoryList;
            }
            set
            {
                Set(() => ComponentHistoryList,ref _componentHistoryList,value);
            }
        }

        /// <summary>
        /// Collection holding view history combo values
        /// </summary>
        private Dictionary<int, string> _viewHistory;
        /// <summary>
        /// Holds the two view-mode choices that SelectedItem indexes by key.
        /// </summary>
        public Dictionary<int, string> ViewHistory
        {
            get
            {
                return _viewHistory;  
            }
            set
            {
                Set(() => ViewHistory, ref _viewHistory, value);
            }
        }

        /// <summary>
        /// Property Holding the current selected view mode
        /// </summary>
        private int _selectedItem;
        /// <summary>
        /// Holds a key of ViewHistory, not a list position.
        /// </summary>
        public int SelectedItem
        {
            get
            {
                return _selectedItem;   
            }
            set
            {
                // Only a change refreshes the grid, so choosing the current mode again does not
                // reload.
                if(Set(()=> SelectedItem, ref _selectedItem, value))
                {
                    OnSelectedItemChange();
                }
            }
        }



        /// <summary>
        /// Command updating the selected data point on track ball hover
        /// </summary>
        private RelayCommand<TrackBallInfoEventArgs> _trackBallInfoUpdateCommand;
        public RelayCommand<TrackBallInfoEventArgs> TrackBallInfoUpdateCommand
        {
            get
            {
                // The command is created on first access and then reused, so every binding gets
                // the same instance.
                return _trackBallInfoUpdateCommand ?? (_trackBallInfoUpdateCommand = new RelayCommand<TrackBallInfoEventArgs>(DisplayDataPointInfo));
            }
        }

        #endregion

        #region Clean

        /// <summary>
        /// Cleans up the resources held by this tab in an orderly manner.
        /// </summary>
        public override void Cleanup()
        {
            // The graph data is cleaned up item by item, then cleared, and the collection itself
            // is cleaned before the property is nulled.
            if (GraphComponentHistoryList != null)
            {
                GraphComponentHistoryList.CleanupItems();
                GraphComponentHistoryList.Clear();
                GraphComponentHistoryList.Cleanup();
                GraphComponentHistoryList = null;
            }

            // The grid collection is released in the same order.
            if (ComponentHistoryList != null)
            {
                ComponentHistoryList.CleanupItems();
                ComponentHistoryList.Clear();
                ComponentHistoryList.Cleanup();
                ComponentHistoryList = null;
            }

            if (ComponentMeters != null)
            {
                ComponentMeters.CleanupItems();
                ComponentMeters.Clear();
                ComponentMeters.Cleanup();
                ComponentMeters = null;
            }

            // The data point is cleaned before the property is nulled.
            if (SelectedDataPoint != null)
            {
                SelectedDataPoint.Cleanup();
                SelectedDataPoint = null;
            }

            // Nulling the meter goes through its setter, which counts as a change and starts its
            // change handler.
            if (SelectedComponentMeter != null)
            {
                SelectedComponentMeter.Cleanup();
                SelectedComponentMeter = null;
            }

            // The list is cleared and dropped before the period is nulled.
            if (Periods != null)
            {
                Periods.Clear();
                Periods = null;
            }

            // Setting the period to null still runs its handler, which returns at once because the
            // period no longer has a value.
            if (SelectedPeriod.HasValue)
            {
                SelectedPeriod = null;
            }

            // The base cleanup runs last, after all of this tab's own state has been released.
            base.Cleanup();
        }

        #endregion
    }
}

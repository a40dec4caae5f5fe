/*
 * A detail screen for one component's counter: it loads the component's counter detail and a dated
 * history of readings, and feeds them to a chart whose visible range comes from a user-chosen
 * period. Refresh stores the component id, resets the period, fetches the detail, takes MaxDate
 * from its reading date, derives MinDate from the period and then loads history between the two
 * dates. Changing SelectedPeriod later re-derives MinDate and reloads history for the same stored
 * id. Chart trackball moves set SelectedDataPoint, and Reset and Cleanup tear down the shared
 * collections and detail.
 */
using Telerik.Windows.Controls.ChartView;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
    using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

    /// <summary>
    /// Generic argument is the search row handed to Refresh; only its ComponentRunTimeId is read.
    /// </summary>
    public class ComponentCounterDetailsViewModel : BaseDetailsViewModel<SearchCounterResponse>
    {
        /// <summary>
        /// Kept across refreshes so a period change can reload history without the entity; a null
        /// entity in Refresh leaves the previous id in place.
        /// </summary>
        private string _componentRunTimeId;

        private ComponentCounterDetailViewModel _componentDetail;

        private SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel> _componentHistoryList;

        private DateTime _minDate;
        /// <summary>
        /// Nullable because it stays empty until a detail is loaded; every history load and MinDate
        /// calculation is skipped while it has no value.
        /// </summary>
        private DateTime? _maxDate;
        private SearchCounterHistoryResponseViewModel _selectedDataPoint;
        private List<ComponentCounterHistoryPeriod> _periods;
        private ComponentCounterHistoryPeriod? _selectedPeriod;
        private RelayCommand<TrackBallInfoEventArgs> _trackBallInfoUpdateCommand;

        public ComponentCounterDetailViewModel ComponentDetail { get => _componentDetail; set => Set(() => ComponentDetail, ref _componentDetail, value); }

        public SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel> ComponentHistoryList { get => _componentHistoryList; set => Set(() => ComponentHistoryList, ref _componentHistoryList, value); }

        public DateTime MinDate { get => _minDate; set => Set(() => MinDate, ref _minDate, value); }

        public DateTime? MaxDate { get => _maxDate; set => Set(() => MaxDate, ref _maxDate, value); }

        public SearchCounterHistoryResponseViewModel SelectedDataPoint { get => _selectedDataPoint; set => Set(() => SelectedDataPoint, ref _selectedDataPoint, value); }

        public List<ComponentCounterHistoryPeriod> Periods { get => _periods; set => Set(() => Periods, ref _periods, value); }

        public ComponentCounterHistoryPeriod? SelectedPeriod
        {
            get { return _selectedPeriod; }

            set
            {
                // Set reports a change only when the value differs, so choosing the period already
                // selected does not reload history.
                if (Set(() => SelectedPeriod, ref _selectedPeriod, value))
                {
                    OnSelectedPeriodChange();
                }
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards, so bindings always get the same command
        /// instance.
        /// </summary>
        public RelayCommand<TrackBallInfoEventArgs> TrackBallInfoUpdateCommand => _trackBallInfoUpdateCommand ?? (_trackBallInfoUpdateCommand = new RelayCommand<TrackBallInfoEventArgs>(DisplayDataPointInfo));

        public ComponentCounterDetailsViewModel(INavigationContext context, bool isVisible)
            : base(context)
        {
            IsVisible = isVisible;
            // Enum.GetValues yields the members ordered by their underlying values, so
            // FirstOrDefault in Refresh picks the lowest-valued period.
            Periods = Enum.GetValues(typeof(ComponentCounterHistoryPeriod)).OfType<ComponentCounterHistoryPeriod>().ToList();
        }

        /// <summary>
        /// Parameterless constructor used for designer previews; outside design mode it only runs
        /// the base constructor with a design context.
        /// </summary>
        public ComponentCounterDetailsViewModel()
            : base(DefaultNavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                ComponentDetail = new ComponentCounterDetailViewModel(DefaultNavigationContext.DesignContext())
                {
                    ComponentName = "ME Chain Wheel Frame",
                    ParentComponentName = "Main Engine",
                    ParentComponentRunTimeId = "ParentComponentRunTimeId1",
                    ComponentHeirarchy = "MAIN PROPULSION & MANOVEUVRING SYSTEMS - Main Propulsion Engine(Show Speed) - Main Engine - Structual",
                    StartDate = new DateTime(2017, 02, 26),
                    StartRunTime = 200,
                    ForecastAverage = 386,
                    ParentAverage = 413,
                    ReadingDate = DateTime.Now,
                    RunningHours = 345,
                    TotalRunningHours = 708,
                    ActualAverage = 423,
                    IntervalType = "Revolution"
                };

                Periods = new List<ComponentCounterHistoryPeriod>()
                {
                    ComponentCounterHistoryPeriod.SixMonths,
                    ComponentCounterHistoryPeriod.TwelveMonths,
                    ComponentCounterHistoryPeriod.TwoYears,
                    ComponentCounterHistoryPeriod.ThreeYears
                };

                // MaxDate is still empty here, so the setter's reload is skipped and no service
                // call is made at design time.
                SelectedPeriod = Periods.FirstOrDefault();

                ComponentHistoryList = new SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel>()
                {
                    new SearchCounterHistoryResponseViewModel(DefaultNavigationContext.DesignContext()){ ActualAverage = 619, HistoryDate = new DateTime(2017, 01, 31), RunningHours = 579, RunTimeHistoryId = "Id1", TotalRunningHours = 25575},
                    new SearchCounterHistoryResponseViewModel(DefaultNavigationContext.DesignContext()){ ActualAverage = 604, HistoryDate = new DateTime(2016, 12, 31), RunningHours = 630, RunTimeHistoryId = "Id2", TotalRunningHours = 24996},
                    new SearchCounterHistoryResponseViewModel(DefaultNavigationContext.DesignContext()){ ActualAverage = 605, HistoryDate = new DateTime(2016, 11, 30), RunningHours = 675, RunTimeHistoryId = "Id3", TotalRunningHours = 24366},
                    new SearchCounterHistoryResponseViewModel(DefaultNavigationContext.DesignContext()){ ActualAverage = 582, HistoryDate = new DateTime(2016, 10, 31), RunningHours = 584, RunTimeHistoryId = "Id4", TotalRunningHours = 23691},
                    new SearchCounterHistoryResponseViewModel(DefaultNavigationContext.DesignContext()){ ActualAverage = 321, HistoryDate = new DateTime(2016, 09, 30), RunningHours = 342, RunTimeHistoryId = "Id5", TotalRunningHours = 34543},
                    new SearchCounterHistoryResponseViewModel(DefaultNavigationContext.DesignContext()){ ActualAverage = 453, HistoryDate = new DateTime(2016, 08, 31), RunningHours = 564, RunTimeHistoryId = "Id6", TotalRunningHours = 45665},
                    new SearchCounterHistoryResponseViewModel(DefaultNavigationContext.DesignContext()){ ActualAverage = 432, HistoryDate = new DateTime(2016, 07, 31), RunningHours = 435, RunTimeHistoryId = "Id7", TotalRunningHours = 46755},
                    new SearchCounterHistoryResponseViewModel(DefaultNavigationContext.DesignContext()){ ActualAverage = 345, HistoryDate = new DateTime(2016, 06, 30), RunningHours = 345, RunTimeHistoryId = "Id8", TotalRunningHours = 46455}
                };

                if (ComponentHistoryList != null && ComponentHistoryList.Any())
                {
                    SelectedDataPoint = ComponentHistoryList.FirstOrDefault();
                    MaxDate = ComponentHistoryList.Select(x => x.HistoryDate).Max();
                    // With the sample data the latest date is 2017-01-31, so the chart starts at
                    // 2016-01-31.
                    MinDate = ComponentHistoryList.Select(x => x.HistoryDate.Value).Max().AddYears(-1);
                }
            }
        }

        /// <summary>
        /// Releases only the loaded detail and history; Periods and SelectedPeriod survive, so the
        /// next Refresh can reuse them.
        /// </summary>
        protected override void Reset()
        {
            if (ComponentDetail != null)
            {
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }

            if (ComponentHistoryList != null)
            {
                // Items are cleaned up before being cleared, while the collection still holds
                // them.
                ComponentHistoryList.CleanupItems();
                ComponentHistoryList.Clear();
                ComponentHistoryList.Cleanup();
                ComponentHistoryList = null;
            }
        }

        /// <summary>
        /// Order matters: the detail must load before MaxDate is read, and MinDate must be derived
        /// before the history request, which uses both dates.
        /// </summary>
        protected override async Task Refresh(SearchCounterResponse entity, CancellationToken token)
        {
            if (entity != null)
            {
                _componentRunTimeId = entity.ComponentRunTimeId;
            }

            if (Periods != null)
            {
                // Returns to the first period on every refresh. MaxDate is cleared first, so the
                // setter loads nothing with the previous counter's date; history for a refresh is
                // loaded below, once MaxDate comes from the new detail.
                MaxDate = null;
                SelectedPeriod = Periods.FirstOrDefault();
            }

            await GetComponentDetail(_componentRunTimeId, token);
            // GetComponentDetail assigns a view model on every path, so ComponentDetail is not
            // null here even after a failed or cancelled fetch.
            MaxDate = ComponentDetail.ReadingDate;

            // Without a period or a reading date no range can be formed, so any history left from
            // the previous component is removed instead of being shown.
            if (SelectedPeriod.HasValue && MaxDate.HasValue)
            {
                GetMinDate();
                await GetComponentHistory(_componentRunTimeId, token);
            }
            else if (ComponentHistoryList != null)
            {
                ComponentHistoryList.CleanupItems();
                ComponentHistoryList.Clear();
                ComponentHistoryList.Cleanup();
                ComponentHistoryList = null;
            }

            // Starts the trackball readout blank for the newly loaded component.
            SelectedDataPoint = new SearchCounterHistoryResponseViewModel(NavigationContext);
        }

        /// <summary>
        /// A blank or whitespace id skips the service call, and cancellation is swallowed; both end
        /// with an empty detail view model, so callers always find ComponentDetail set.
        /// </summary>
        private async Task GetComponentDetail(string componentRunTimeId, CancellationToken cancellationToken)
        {
            ComponentCounterDetail componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(componentRunTimeId))
                {
                    componentDetail = await VMService.DataService.VesselPMSService.GetComponentCounterDetailById(componentRunTimeId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // do nothing, this is to prevent the rest of the method from running since cancellation is requested
            }

            if (componentDetail != null)
            {
                ComponentDetail = new ComponentCounterDetailViewModel(componentDetail, NavigationContext);
            }
            else
            {
                ComponentDetail = new ComponentCounterDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Brackets the request with AddIsBusy and RemoveIsBusy, the latter in finally so the busy
        /// count is restored even when the call throws or is cancelled.
        /// </summary>
        private async Task GetComponentHistory(string componentRunTimeId, CancellationToken cancellationToken)
        {
            AddIsBusy();

            List<SearchCounterHistoryResponse> componentHistory = null;
            // The previous history is torn down before the request, so the chart shows nothing
            // while loading, and stays empty if the call returns no rows.
            if (ComponentHistoryList != null)
            {
                ComponentHistoryList.CleanupItems();
                ComponentHistoryList.Clear();
                ComponentHistoryList.Cleanup();
                ComponentHistoryList = null;
            }

            try
            {
                if (!string.IsNullOrWhiteSpace(componentRunTimeId))
                {
                    // Convert.ToDateTime on the nullable MaxDate is only reached after callers
                    // have checked MaxDate.HasValue.
                    componentHistory = await VMService.DataService.VesselPMSService.GetComponentCounterForGraph(componentRunTimeId, MinDate, Convert.ToDateTime(MaxDate), cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // do nothing, this is to prevent the rest of the method from running since cancellation is requested
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result leaves ComponentHistoryList null rather than an empty
            // collection.
            if (componentHistory != null && componentHistory.Any())
            {
                ComponentHistoryList = new SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel>(NavigationContext,
                    componentHistory.Select(history => new SearchCounterHistoryResponseViewModel(history, NavigationContext)));
            }
        }

        /// <summary>
        /// Runs from the SelectedPeriod setter; it does nothing until a detail has supplied
        /// MaxDate, which is why the reset in Refresh loads nothing.
        /// </summary>
        private void OnSelectedPeriodChange()
        {
            if (SelectedPeriod.HasValue && MaxDate.HasValue)
            {
                // Clears the trackball readout, since the old point may fall outside the new
                // range.
                SelectedDataPoint = new SearchCounterHistoryResponseViewModel(NavigationContext);
                GetMinDate();
                // A fresh token from the base class is used, because the setter has no token of
                // its own to pass.
                GetComponentHistory(_componentRunTimeId, CreateCurrentCancelationToken());
            }
        }

        /// <summary>
        /// Requires SelectedPeriod to have a value; both callers check this first. Example: MaxDate
        /// 2017-03-15 with TwoYears gives MinDate 2015-03-15; SixMonths from 2017-08-31 gives
        /// 2017-02-28, as AddMonths clamps the day to the month's length.
        /// </summary>
        private void GetMinDate()
        {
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
                // A period outside these four leaves MinDate at its previous value.
                MinDate = Convert.ToDateTime(MaxDate).AddYears(-3);
            }
        }

        /// <summary>
        /// Bound to the chart's trackball; each link in the chain is checked because the trackball
        /// can report no nearby point.
        /// </summary>
        private void DisplayDataPointInfo(TrackBallInfoEventArgs input)
        {
            if (input != null && input.Context != null && input.Context.ClosestDataPoint != null && input.Context.ClosestDataPoint.DataPoint != null)
            {
                // The as cast yields null when the point's item is not a history view model, which
                // clears the readout.
                SelectedDataPoint = input.Context.ClosestDataPoint.DataPoint.DataItem as SearchCounterHistoryResponseViewModel;
            }
        }

        /// <summary>
        /// Releases everything Reset does plus the data point, periods and selection, and calls the
        /// base Cleanup last so it runs after this class's state is gone.
        /// </summary>
        public override void Cleanup()
        {
            if (ComponentDetail != null)
            {
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }

            if (ComponentHistoryList != null)
            {
                ComponentHistoryList.CleanupItems();
                ComponentHistoryList.Clear();
                ComponentHistoryList.Cleanup();
                ComponentHistoryList = null;
            }

            if (SelectedDataPoint != null)
            {
                SelectedDataPoint.Cleanup();
                SelectedDataPoint = null;
            }

            if (Periods != null)
            {
                Periods.Clear();
                Periods = null;
            }

            if (SelectedPeriod != null)
            {
                // Goes through the setter, which calls OnSelectedPeriodChange, but that returns at
                // once because SelectedPeriod no longer has a value.
                SelectedPeriod = null;
            }

            base.Cleanup();
        }
    }
}

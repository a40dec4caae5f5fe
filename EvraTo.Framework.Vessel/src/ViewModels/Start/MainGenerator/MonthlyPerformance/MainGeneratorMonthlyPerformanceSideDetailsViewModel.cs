/*
 * Backs a side panel that shows a main generator component's counter detail, a counter-history
 * graph and overhaul job details for the vessel engine passed to Refresh. Refresh drives the flow:
 * it stores the entity and runtime id, resets the period, loads the counter detail, and takes
 * MaxDate from its reading date. It then derives MinDate from the selected period, loads the
 * history between the two dates and finally loads the overhaul details. A later period change
 * reloads only the history, and a messenger message carrying a performance date reloads only the
 * overhaul details. Busy state is counted through paired AddIsBusy and RemoveIsBusy calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Performance;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using Telerik.Windows.Controls.ChartView;
namespace EvraTo.Framework.Vessel.ViewModels.Start.MainGenerator.MonthlyPerformance
{
    public class MainGeneratorMonthlyPerformanceSideDetailsViewModel : BaseDetailsViewModel<VesselEngineDetail>
    {

        /// <summary>
        /// Assigned only when Refresh gets a non-null entity, so a null entity keeps the previous
        /// id.
        /// </summary>
        private string _componentRunTimeId;
        private VesselEngineDetail _entity;
        /// <summary>
        /// Set only by the messenger handler and sent as the overhaul request's PerformanceDate, so
        /// it stays null until a message arrives.
        /// </summary>
        private DateTime? _performanceDate;
        /// <summary>
        /// Lower bound of the history query, derived from MaxDate by GetMinDate.
        /// </summary>
        private DateTime _minDate;

        public DateTime MinDate
        {
            get { return _minDate; }
            set { Set(() => MinDate, ref _minDate, value); }
        }

        /// <summary>
        /// Upper bound of the history query, taken from the component detail's reading date; while
        /// it is null no history is loaded.
        /// </summary>
        private DateTime? _maxDate;

        public DateTime? MaxDate
        {
            get { return _maxDate; }
            set { Set(() => MaxDate, ref _maxDate, value); }
        }

        private DateTime? _readingDate;

        public DateTime? ReadingDate
        {
            get { return _readingDate; }
            set { Set(() => ReadingDate, ref _readingDate, value); }
        }

        private decimal? _totalRunningHours;

        public decimal? TotalRunningHours
        {
            get { return _totalRunningHours; }
            set { Set(() => TotalRunningHours, ref _totalRunningHours, value); }
        }

        /// <summary>
        /// Filled from the chart's trackball and replaced with an empty view model whenever the
        /// history is reloaded.
        /// </summary>
        private SearchCounterHistoryResponseViewModel _selectedDataPoint;

        public SearchCounterHistoryResponseViewModel SelectedDataPoint
        {
            get { return _selectedDataPoint; }
            set { Set(() => SelectedDataPoint, ref _selectedDataPoint, value); }
        }

        private OverhaulJobDetail _overHulJobDetails;

        public OverhaulJobDetail OverHulJobDetails
        {
            get { return _overHulJobDetails; }
            set { Set(() => OverHulJobDetails, ref _overHulJobDetails, value); }
        }

        private ComponentCounterDetailViewModel _componentDetail;
        public ComponentCounterDetailViewModel ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        private ComponentCounterHistoryPeriod? _selectedPeriod;
        public ComponentCounterHistoryPeriod? SelectedPeriod
        {
            get { return _selectedPeriod; }
            set
            {
                // Set returns true only when the value differs, so choosing the already selected
                // period does not reload.
                if (Set(() => SelectedPeriod, ref _selectedPeriod, value))
                {
                    OnSelectedPeriodChange();
                }
            }
        }

        private List<ComponentCounterHistoryPeriod> _periods;
        public List<ComponentCounterHistoryPeriod> Periods
        {
            get { return _periods; }
            set { Set(() => Periods, ref _periods, value); }
        }


        private SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel> _componentHistoryList;
        public SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel> ComponentHistoryList
        {
            get { return _componentHistoryList; }
            set { Set(() => ComponentHistoryList, ref _componentHistoryList, value); }
        }

        private RelayCommand<TrackBallInfoEventArgs> _trackBallInfoUpdateCommand;

        public RelayCommand<TrackBallInfoEventArgs> TrackBallInfoUpdateCommand
        {
            // Created on first access and reused afterwards.
            get { return _trackBallInfoUpdateCommand ?? (_trackBallInfoUpdateCommand = new RelayCommand<TrackBallInfoEventArgs>(DisplayDataPointInfo)); }

        }

        public MainGeneratorMonthlyPerformanceSideDetailsViewModel(INavigationContext context, bool isVisible)
            : base(context)
        {
            IsVisible = isVisible;
            // Holds every value of the period enum in declaration order; Refresh selects the first
            // one.
            Periods = new List<ComponentCounterHistoryPeriod>(Enum.GetValues(typeof(ComponentCounterHistoryPeriod)).OfType<ComponentCounterHistoryPeriod>().ToList());
            // Each DateTime? message sent with this token reloads the overhaul details; Cleanup
            // removes the registration.
            Messenger.Default.Register<DateTime?>(this, "MainGeneratorMonthlyPerformanceOverHulDetailToken", RefreshOverHulDetails);
        }

        private void DisplayDataPointInfo(TrackBallInfoEventArgs input)
        {
            // Each link of the trackball chain is checked; the as cast yields null when the data
            // item is another type, which clears the selection.
            if (input != null && input.Context != null && input.Context.ClosestDataPoint != null && input.Context.ClosestDataPoint.DataPoint != null)
            {
                SelectedDataPoint = input.Context.ClosestDataPoint.DataPoint.DataItem as SearchCounterHistoryResponseViewModel;
            }
        }

        private void RefreshOverHulDetails(DateTime? performanceDate)
        {
            _performanceDate = performanceDate;
            var token = GetCurrentCancellationToken();
            // Not awaited, and it uses the entity from the last Refresh, so nothing is requested
            // before Refresh has stored an entity.
            var task = GetOverHulJobdetails(_entity, token);
        }

        private void OnSelectedPeriodChange()
        {
            // Both values are needed because GetMinDate reads SelectedPeriod.Value and MaxDate;
            // during Refresh MaxDate is null, so a period change made there does not load here.
            if (SelectedPeriod.HasValue && MaxDate.HasValue)
            {
                SelectedDataPoint = new SearchCounterHistoryResponseViewModel(NavigationContext);
                GetMinDate();
                // Runs unawaited with a freshly created token rather than the one Refresh
                // received.
                var task = GetComponentHistory(_componentRunTimeId, CreateCurrentCancelationToken());
            }
        }

        /// <summary>
        /// AddMonths keeps the day when it can and otherwise uses the month's last day, so a
        /// MaxDate on 31 March with SixMonths gives a MinDate of 30 September. A period value not
        /// listed here leaves MinDate unchanged.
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
                MinDate = Convert.ToDateTime(MaxDate).AddYears(-3);
            }
        }

        /// <summary>
        /// The old list is emptied and released before the query, so after a cancel, a blank id or
        /// an empty result the list stays null and the graph shows nothing.
        /// </summary>
        private async Task GetComponentHistory(string componentRunTimeId, CancellationToken cancellationToken)
        {
            AddIsBusy();
            List<SearchCounterHistoryResponse> componentHistory = null;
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
                    // Queries counters from MinDate up to MaxDate; callers confirm MaxDate has a
                    // value first.
                    componentHistory = await VMService.DataService.VesselPMSService.GetComponentCounterForGraph(componentRunTimeId, MinDate, Convert.ToDateTime(MaxDate), cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (componentHistory != null && componentHistory.Any())
            {
                // Each response is wrapped in its own view model sharing this navigation context.
                ComponentHistoryList = new SpecialisedObservableCollection<SearchCounterHistoryResponseViewModel>(NavigationContext, componentHistory.Select(history => new SearchCounterHistoryResponseViewModel(history, NavigationContext)));
            }
        }

        /// <summary>
        /// Always leaves ComponentDetail non-null. It uses an empty view model when the id is
        /// blank, the call is cancelled or nothing comes back, and Refresh relies on this when it
        /// reads ReadingDate.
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
            catch (OperationCanceledException) { }

            if (componentDetail != null)
            {
                ComponentDetail = new ComponentCounterDetailViewModel(componentDetail, NavigationContext);
            }
            else
            {
                ComponentDetail = new ComponentCounterDetailViewModel(NavigationContext);
            }
        }

        protected override void Reset()
        {
        }

        /// <summary>
        /// The steps run in sequence because each one depends on the last: the id feeds the detail,
        /// the detail supplies MaxDate, and MaxDate together with the period gives the history
        /// range.
        /// </summary>
        protected override async Task Refresh(VesselEngineDetail entity, CancellationToken token)
        {
            AddIsBusy();
            _entity = entity;
            if (entity != null)
            {
                _componentRunTimeId = entity.ComponentRunTimeId;
            }
            if (Periods != null)
            {
                // MaxDate is cleared before the period is reset so that the setter's change
                // handler skips loading; the history is loaded once below with this call's token.
                MaxDate = null;
                SelectedPeriod = Periods.FirstOrDefault();
            }
            await GetComponentDetail(_componentRunTimeId, token);
            // Safe to read without a null check because GetComponentDetail always assigns
            // ComponentDetail.
            MaxDate = ComponentDetail.ReadingDate;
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
            // Uses the performance date from the most recent message, or null if none has arrived.
            await GetOverHulJobdetails(entity, token);
            // Clears any trackball selection left from the previous entity.
            SelectedDataPoint = new SearchCounterHistoryResponseViewModel(NavigationContext);
            RemoveIsBusy();
        }

        /// <summary>
        /// With a null entity no request is sent and OverHulJobDetails keeps its previous value.
        /// </summary>
        private async Task GetOverHulJobdetails(VesselEngineDetail entity, CancellationToken token)
        {
            if (entity != null)
            {
                AddIsBusy();
                try
                {
                    IVesselServiceCoreAPI vesselServiceAPI = VMService.DataService.VesselServiceCoreAPI;
                    GetOverhaulJobDetailRequest request = new GetOverhaulJobDetailRequest();
                    // The request's ComponentId is filled from the entity's VesselParticularId,
                    // not from the runtime id used for the counters.
                    request.ComponentId = entity.VesselParticularId;
                    request.PerformanceDate = _performanceDate;
                    OverHulJobDetails = await vesselServiceAPI.GetOverhaulJobDetail(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Unregistering first stops messenger reloads from starting while the members below are
        /// released.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<DateTime?>(this, "MainGeneratorMonthlyPerformanceOverHulDetailToken", RefreshOverHulDetails);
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
            // Setting the period to null still runs the change handler, but HasValue is false, so
            // no history load starts.
            if (SelectedPeriod != null)
            {
                SelectedPeriod = null;
            }
            // The base cleanup runs last, after this class has released its own members.
            base.Cleanup();
        }
    }
}

/*
 * Loads and shows a trend dialog for one measured parameter of a scheduled maintenance task.
 * RefreshAsync reads the vessel, task and work-order ids from the navigation parameter and then
 * fetches three things at once: the task's parameters, the work-order history and the task's
 * condition bands. Once all three finish, it fetches the reading history for the selected
 * parameter. Each reading is then coloured by the band it falls in and turned into a chart point,
 * and the axis bounds are worked out from the readings and their limits. Changing the selected
 * parameter or the number of readings fetches the history again under a fresh shared cancellation
 * token.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using Telerik.Charting;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewParameterPerformance
{
    /// <summary>
    /// A navigation view model whose bound collections are rebuilt as whole new instances on each
    /// load, not changed in place, so bindings see one property change per reload.
    /// </summary>
    public class ParameterPerformanceDialogViewModel : Common.ViewModel.BaseNavigationViewModel
    {

        #region Properties

        /// <summary>
        /// These ids are copied from the navigation parameter by ExtractParameters and read by
        /// every fetch. Until RefreshAsync has run they are null, and the fetches that need them
        /// are skipped.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        private string _scheduleTaskId;
        private string _workOrderId;
        private string _vesselName;
        private BaseStackMeasurementCollection _standardThresholdList;
        private SpecialisedObservableCollection<WorkOrderHistoryLogViewModel> _workOrderHistoryList;
        private SpecialisedObservableCollection<CmtParameterReadingHistoryViewModel> _trendList;
        private SpecialisedObservableCollection<TrendCategoricalDataPoint> _plotList;
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;
        private int _minValue;
        private int _maxValue;
        private int _minVerticalAxisValue;
        private int _maxVerticalAxisValue;
        private DateTime _minDate;
        private DateTime? _maxDate;
        private List<CBMTaskParameterValue> _parametersList;
        private CBMTaskParameterValue _selectedParameter;
        /// <summary>
        /// Filled once by InitialiseNoOfReadingsList. It stays null until the first refresh, and
        /// Cleanup sets it back to null.
        /// </summary>
        private List<Lookup> _noOfReadingsList = null;
        private Lookup _selectedNoOfReading;

        /// <summary>
        /// Gets/sets the standard threshold list
        /// </summary>
        public BaseStackMeasurementCollection StandardThresholdList
        {
            get
            {
                return _standardThresholdList;
            }
            set
            {
                Set(() => StandardThresholdList, ref _standardThresholdList, value);
            }
        }

        public SpecialisedObservableCollection<WorkOrderHistoryLogViewModel> WorkOrderHistoryList
        {
            get
            {
                return _workOrderHistoryList;
            }
            set
            {
                Set(() => WorkOrderHistoryList, ref _workOrderHistoryList, value);
            }
        }

        public SpecialisedObservableCollection<CmtParameterReadingHistoryViewModel> TrendList
        {
            get
            {
                return _trendList;
            }
            set
            {
                Set(() => TrendList, ref _trendList, value);
            }
        }

        public SpecialisedObservableCollection<TrendCategoricalDataPoint> PlotList
        {
            get
            {
                return _plotList;
            }
            set
            {
                Set(() => PlotList, ref _plotList, value);
            }
        }

        public SpecialisedObservableCollection<CBMTaskConditionViewModel> StandardValues
        {
            get
            {
                return _standardValues;
            }
            set
            {
                Set(() => StandardValues, ref _standardValues, value);
            }
        }
        /// <summary>
        /// Lowest lower limit across the loaded readings, or 0 when there is none. SetMinMaxValue
        /// compares it with the readings to place the vertical axis.
        /// </summary>
        public int MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                Set(() => MinValue, ref _minValue, value);
            }
        }
        public int MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                Set(() => MaxValue, ref _maxValue, value);
            }
        }

        /// <summary>
        /// Chart axis bounds. They sit one unit outside the wider of the readings' limits and the
        /// readings themselves, so no point lies on the axis edge.
        /// </summary>
        public int MinVerticalAxisValue
        {
            get
            {
                return _minVerticalAxisValue;
            }
            set
            {
                Set(() => MinVerticalAxisValue, ref _minVerticalAxisValue, value);
            }
        }
        public int MaxVerticalAxisValue
        {
            get
            {
                return _maxVerticalAxisValue;
            }
            set
            {
                Set(() => MaxVerticalAxisValue, ref _maxVerticalAxisValue, value);
            }
        }

        /// <summary>
        /// Earliest reading date less ten days. It keeps its previous value when a fetch returns no
        /// readings.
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

        public List<CBMTaskParameterValue> ParametersList
        {
            get
            {
                return _parametersList;
            }
            set
            {
                Set(() => ParametersList, ref _parametersList, value);
            }
        }

        public CBMTaskParameterValue SelectedParameter
        {
            get
            {
                return _selectedParameter;
            }
            set
            {
                // Set reports whether the value really changed, so choosing the same parameter
                // again does not start another history fetch.
                if (Set(() => SelectedParameter, ref _selectedParameter, value))
                {
                    OnSelectedParameterChanged();
                }
            }
        }

        public List<Lookup> NoOfReadingsList
        {
            get
            {
                return _noOfReadingsList;
            }
            set
            {
                Set(() => NoOfReadingsList, ref _noOfReadingsList, value);
            }
        }

        public Lookup SelectedNoOfReading
        {
            get
            {
                return _selectedNoOfReading;
            }
            set
            {
                // Changing the reading count reloads both the trend and the work-order history,
                // because both requests are limited by the chosen count.
                if (Set(() => SelectedNoOfReading, ref _selectedNoOfReading, value))
                {
                    OnSelectedNoOfReadingChanged();
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Outside the designer nothing is loaded here, and all data arrives through RefreshAsync.
        /// In design mode, four sample readings give the chart something to draw.
        /// </summary>
        public ParameterPerformanceDialogViewModel()
            : base("View Trend", "View Trend")
        {
            if (IsInDesignMode)
            {
                INavigationContext context = Common.Services.Default.NavigationContext.DesignContext();

                TrendList = new SpecialisedObservableCollection<CmtParameterReadingHistoryViewModel>(context);
                TrendList.Add(new CmtParameterReadingHistoryViewModel(new CmtParameterReadingHistory() { CompletedDate = DateTime.Now.AddDays(-10), ParameterValue = 5 }, context));
                TrendList.Add(new CmtParameterReadingHistoryViewModel(new CmtParameterReadingHistory() { CompletedDate = DateTime.Now.AddDays(-5), ParameterValue = 4 }, context));
                TrendList.Add(new CmtParameterReadingHistoryViewModel(new CmtParameterReadingHistory() { CompletedDate = DateTime.Now, ParameterValue = 6 }, context));
                TrendList.Add(new CmtParameterReadingHistoryViewModel(new CmtParameterReadingHistory() { CompletedDate = DateTime.Now.AddDays(5), ParameterValue = 9 }, context));
                // MinValue and the axis bounds are left at their defaults in design mode, so only
                // the upper limit is set.
                MaxValue = 10;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Runs the steps in a set order. The ids must be extracted first. The parameter list and
        /// the condition bands must both be loaded before GetCmtParameterReadingHistory runs, since
        /// it needs the selected parameter for its request and the bands to colour the points.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseNoOfReadingsList();
            // Any earlier load still running is cancelled through the old token before the three
            // parallel fetches share a new one.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await Task.WhenAll(GetFluidAnalysisDetails(token), GetWorkOrderHistoryList(token), GetStandardThresholdValues(token));
            // Runs alone after the parallel fetches. It replaces the shared token itself before it
            // starts.
            await GetCmtParameterReadingHistory();
        }

        private void OnSelectedNoOfReadingChanged()
        {
            // Starts the reload without waiting for it, so the property setter returns at once.
            Task task = OnSelectedNoOfReadingChangedAsync();
        }
        private async Task OnSelectedNoOfReadingChangedAsync()
        {
            // Arguments are evaluated left to right. GetCmtParameterReadingHistory runs
            // synchronously up to its first await, so it has already replaced the current token
            // before GetCurrentCancellationToken is read for the work-order fetch.
            await Task.WhenAll(GetCmtParameterReadingHistory(),GetWorkOrderHistoryList(GetCurrentCancellationToken()));
        }



        /// <summary>
        /// Fire-and-forget reload of the trend for the newly chosen parameter. The work-order
        /// history does not depend on the parameter, so it is not fetched again.
        /// </summary>
        private void OnSelectedParameterChanged()
        {
            Task task = GetCmtParameterReadingHistory();
        }

        /// <summary>
        /// Loads the task's measurable parameters and preselects the first one. With no schedule
        /// task id, or after cancellation, the list and selection are left as they were.
        /// </summary>
        private async Task GetFluidAnalysisDetails(CancellationToken token)
        {
            AddIsBusy();
            FluidAnalysisDetails parameters = null;
            try
            {
                // No call is made without a schedule task id, so parameters stays null.
                if (!String.IsNullOrWhiteSpace(_scheduleTaskId))
                {
                    parameters = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisDetails(_scheduleTaskId, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // The busy count is lowered in finally, so a cancelled or failed call cannot leave
                // the dialog marked busy.
                RemoveIsBusy();
            }
            if (parameters != null)
            {
                if (parameters.Parameters != null && parameters.Parameters.Any())
                {
                    ParametersList = parameters.Parameters;
                    // The backing field is set directly and the change is raised by hand. Going
                    // through the setter would start a separate history fetch, and RefreshAsync
                    // already runs one after this method.
                    _selectedParameter = ParametersList.FirstOrDefault();
                    RaisePropertyChanged(() => SelectedParameter);
                }
            }
        }

        /// <summary>
        /// Loads the work order's history log, limited to the chosen number of records. Each entry
        /// is wrapped in a view model tagged with the current vessel name and id.
        /// </summary>
        private async Task GetWorkOrderHistoryList(CancellationToken token)
        {
            AddIsBusy();

            List<WorkOrderHistoryLog> data = null;
            int? numberOfHistoricalReading = null;
            if( _selectedNoOfReading != null)
            {
                // The Lookup identifier holds the count as text, for example "6" becomes 6. With
                // no selection the count stays null.
                numberOfHistoricalReading = Convert.ToInt32(_selectedNoOfReading.Identifier);
            }
            try
            {
                if (!String.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHistoryLog(new GetWorkOrderHistoryLogRequest
                    { WorkOrderId = _workOrderId , NumberOfHistoryRecords = numberOfHistoricalReading }, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or missing result still produces a new empty collection rather than null,
            // so the bound list clears instead of showing stale rows.
            if (data != null && data.Any())
            {
                WorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryLogViewModel>(NavigationContext, data.Select(x => new WorkOrderHistoryLogViewModel(x, NavigationContext)
                {
                    VesselName = _vesselName,
                    VesselId = _vesselId
                }));
            }
            else
            {
                WorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryLogViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Fetches readings for the selected parameter, then rebuilds the trend list, the date
        /// window, the coloured plot points and the axis bounds from them.
        /// </summary>
        private async Task GetCmtParameterReadingHistory()
        {
            AddIsBusy();
            // Each call cancels the previous history fetch. When the selection changes quickly, an
            // older request is cancelled rather than allowed to overwrite newer results.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // The request is null when no work order or parameter is selected. The fetch is then
            // skipped, and the chart falls back to default bounds with no points.
            CmtParameterReadingHistoryRequest request = GetRequest();
            // The old list is disposed and cleared through the property, so the UI drops the old
            // reference straight away.
            if(_trendList != null)
            {
                _trendList.Cleanup();
                TrendList = null;
            }
            List<CmtParameterReadingHistory> readingHistory = null;
            try
            {
                if (request != null)
                {
                    readingHistory = await VMService.DataService.VesselPMSService.GetCmtParameterReadingHistory(request, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (readingHistory != null && readingHistory.Any())
            {
                // Only readings that carry a value are kept, ordered by completion date, so the
                // chart runs left to right in time.
                TrendList = new SpecialisedObservableCollection<CmtParameterReadingHistoryViewModel>(NavigationContext, readingHistory.Where(x => x.ParameterValue.HasValue)
                                                                                                                            .OrderBy(t => t.CompletedDate)
                                                                                                                            .Select(t => new CmtParameterReadingHistoryViewModel(t, NavigationContext)));
                // The date window is taken from all returned readings and padded by ten days on
                // each side. For example, readings on day 1 and day 20 give a window from day -9
                // to day 30.
                var sortedList = readingHistory.OrderBy(t => t.CompletedDate).ToList();
                MinDate = sortedList.FirstOrDefault().CompletedDate.Value.AddDays(-10);
                MaxDate = sortedList.LastOrDefault().CompletedDate.Value.AddDays(10);                

            }
            // Colouring needs the new TrendList and the StandardValues loaded earlier. It runs
            // even when no readings came back, so PlotList is reset to empty.
            SetParameterConditionColor();
            SetMinMaxValue();
        }

        /// <summary>
        /// Resets the range to 0..10, then widens it from the readings. For example, limits 2..8
        /// with readings 4, 5, 6 and 9 give MinValue 2 and MaxValue 8, a lower axis bound of 1
        /// (since 2 &lt; 4) and an upper axis bound of 10 (since 9 ≥ 8).
        /// </summary>
        private void SetMinMaxValue()
        {
            MinValue = MinVerticalAxisValue = 0;
            MaxValue = MaxVerticalAxisValue = 10;
            if (TrendList != null && TrendList.Any())
            {
                // Min and Max over nullable values skip nulls and return null only when every
                // limit is null, in which case the defaults stay. The cast to int drops any
                // fractional part.
                MinValue = (int)(TrendList.Min(x => x.MinimumValue) ?? MinValue);
                MaxValue = (int)(TrendList.Max(x => x.MaximumValue) ?? MaxValue);
                // TrendList holds only readings with a value, so Max and Min here are not null
                // once the list is non-empty.
                int MaxParameterValue = (int)TrendList.Max(x => x.ParameterValue).Value;
                int MinParameterValue = (int)TrendList.Min(x => x.ParameterValue).Value;
                if(MinValue < MinParameterValue)
                {
                    MinVerticalAxisValue = MinValue-1;
                }
                else
                {
                    MinVerticalAxisValue = MinParameterValue-1;
                }
                if(MaxValue > MaxParameterValue)
                {
                    MaxVerticalAxisValue = MaxValue+1;
                }
                else
                {
                    MaxVerticalAxisValue = MaxParameterValue+1;
                }
            }
        }

        /// <summary>
        /// Gives each reading a colour and sort order from the condition bands and adds one chart
        /// point per reading. PlotList is always recreated, and it stays empty unless both readings
        /// and bands exist.
        /// </summary>
        private void SetParameterConditionColor()
        {
            int hundred = 100;
            PlotList = new SpecialisedObservableCollection<TrendCategoricalDataPoint>(NavigationContext);
            if (TrendList != null && TrendList.Any() && StandardValues != null && StandardValues.Any())
            {
                foreach (CmtParameterReadingHistoryViewModel item in TrendList)
                {
                    // With both limits present, a reading inside the range is placed by its
                    // distance from the edges. The band percentages are measured from both edges
                    // toward the middle.
                    if (item.MaximumValue != null && item.MinimumValue != null)
                    {
                        decimal thresholdDiff = Convert.ToDecimal(item.MaximumValue - item.MinimumValue);
                        var acceptableCondition = StandardValues.FirstOrDefault(x => x.TcmDescription == "Unacceptable");
                        // A reading outside its own min–max range takes the band described exactly
                        // as "Unacceptable". If no condition has that description, the reading
                        // keeps its current colour and sort order.
                        if (item.ParameterValue > item.MaximumValue || item.ParameterValue < item.MinimumValue)
                        {
                            if (acceptableCondition != null)
                            {
                                item.ConditionColor = acceptableCondition.ConditionColor;
                                item.SortOrder = acceptableCondition.SortOrder;
                            }
                        }
                        else
                        {
                            // Bands are tried in ascending FromValue order, and the first one that
                            // matches wins. Worked case with limits 0..100 and a band of 20..40:
                            // percentageFromTop is 60, secondHighestThershold is 80,
                            // percentageFromBottom is 20 and secondLowestThershold is 40. Values
                            // in [60,80) or in (20,40] take that band.
                            foreach (var condition in StandardValues)
                            {
                                decimal percentageFromTop = Convert.ToDecimal(item.MinimumValue) + (thresholdDiff * (hundred - Convert.ToDecimal(condition.ToValue)) / hundred);
                                decimal secondHighestThershold = Convert.ToDecimal(item.MinimumValue) + (thresholdDiff * (hundred - Convert.ToDecimal(condition.FromValue)) / hundred);
                                decimal percentageFromBottom = Convert.ToDecimal(item.MaximumValue) - (thresholdDiff * (hundred - Convert.ToDecimal(condition.FromValue)) / hundred);
                                decimal secondLowestThershold = Convert.ToDecimal(item.MaximumValue) - (thresholdDiff * (hundred - Convert.ToDecimal(condition.ToValue)) / hundred);
                                if ((item.ParameterValue >= percentageFromTop && item.ParameterValue < secondHighestThershold) ||
                                    (item.ParameterValue > percentageFromBottom && item.ParameterValue <= secondLowestThershold))
                                {
                                    item.ConditionColor = condition.ConditionColor;
                                    item.SortOrder = condition.SortOrder;
                                    break;
                                }

                            }
                        }
                    }
                    else
                    {
                        // With only a lower limit, both the limit and the reading at zero count as
                        // the band described as "Unsatisfactory".
                        if (item.MinimumValue != null && item.MinimumValue == 0 && item.ParameterValue == 0)
                        {
                            var unsatisfactoryCondition = StandardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                            item.ConditionColor = unsatisfactoryCondition.ConditionColor;
                            item.SortOrder = unsatisfactoryCondition.SortOrder;
                        }
                        else if (item.MinimumValue != null)
                        {
                            // The percentage is how far the reading lies above its lower limit.
                            // For example, limit 50 and reading 60 give 20. A zero limit uses the
                            // raw reading instead, which avoids dividing by zero.
                            decimal? paramPercentage = item.MinimumValue != 0 ? (((item.ParameterValue - item.MinimumValue) / item.MinimumValue) * hundred) : item.ParameterValue;
                            var goodCondition = StandardValues.FirstOrDefault(x => x.TcmDescription == "Good");
                            // At or above the start of the "Good" band the reading is Good.
                            // Otherwise the first band with From ≤ p < To is used.
                            if (paramPercentage != null && goodCondition != null && paramPercentage >= goodCondition.FromValue)
                            {
                                item.ConditionColor = goodCondition.ConditionColor;
                                item.SortOrder = goodCondition.SortOrder;
                            }
                            else
                            {
                                foreach (var condition in StandardValues)
                                {
                                    if (paramPercentage >= condition.FromValue && paramPercentage < condition.ToValue)
                                    {
                                        item.ConditionColor = condition.ConditionColor;
                                        item.SortOrder = condition.SortOrder;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (item.MaximumValue != null)
                        {
                            if (item.MaximumValue != null && item.MaximumValue == 0 && item.ParameterValue == 0)
                            {
                                var unsatisfactoryCondition = StandardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                                item.ConditionColor = unsatisfactoryCondition.ConditionColor;
                                item.SortOrder = unsatisfactoryCondition.SortOrder;
                            }
                            else
                            {
                                // The percentage is the reading as a share of the upper limit. For
                                // example, limit 80 and reading 60 give 75. A zero limit gives 100
                                // plus the reading, which puts any positive value above 100.
                                decimal? paramPercentage = item.MaximumValue != 0 ? ((item.ParameterValue / item.MaximumValue) * hundred) : hundred + item.ParameterValue;
                                var goodCondition = StandardValues.FirstOrDefault(x => x.TcmDescription == "Good");
                                // At or below the top of the "Good" band the reading is Good.
                                // Otherwise the first band with From < p ≤ To is used, so the
                                // edges are inclusive the other way round from the lower-limit
                                // case.
                                if (paramPercentage != null && goodCondition != null && paramPercentage <= goodCondition.ToValue)
                                {
                                    item.ConditionColor = goodCondition.ConditionColor;
                                    item.SortOrder = goodCondition.SortOrder;
                                }
                                else
                                {
                                    foreach (var condition in StandardValues)
                                    {
                                        if (paramPercentage > condition.FromValue && paramPercentage <= condition.ToValue)
                                        {
                                            item.ConditionColor = condition.ConditionColor;
                                            item.SortOrder = condition.SortOrder;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The category is the completion date as short text, so two readings on the
                    // same day share one category on the chart.
                    TrendCategoricalDataPoint trendCategoricalDataPoint = new TrendCategoricalDataPoint
                    {
                        Category = item.CompletedDate.Value.ToShortDateString(),
                        ConditionColor = item.ConditionColor,
                        SortOrder = item.SortOrder
                    };
                    if (item.ParameterValue.HasValue)
                    {
                        trendCategoricalDataPoint.Value = Convert.ToDouble(item.ParameterValue.Value);
                    }
                    PlotList.Add(trendCategoricalDataPoint);
                }
            }
        }

        /// <summary>
        /// Builds the history request from the selected parameter's two ids, the vessel and the
        /// work order. It returns null if the work order or the parameter is missing.
        /// </summary>
        private CmtParameterReadingHistoryRequest GetRequest()
        {
            if (!String.IsNullOrWhiteSpace(_workOrderId) && _selectedParameter != null)
            {
                CmtParameterReadingHistoryRequest request = new CmtParameterReadingHistoryRequest
                {
                    CjpId = _selectedParameter.CjpId,
                    CtvId = _selectedParameter.CtvId,
                    VesselId = _vesselId,
                    WorkOrderId = _workOrderId
                };

                // The count is left unset for an "All" identifier, so every reading is requested.
                // Any other identifier is parsed as the number of readings.
                if (_selectedNoOfReading != null && _selectedNoOfReading.Identifier != "All")
                {
                    request.NumberOfHistoricalReading = Convert.ToInt32(_selectedNoOfReading.Identifier);
                }
                return request;
            }
            return null;
        }

        /// <summary>
        /// Builds the reading-count choices only on the first refresh, so a user's choice survives
        /// later refreshes. The default is the first entry, "3".
        /// </summary>
        private void InitialiseNoOfReadingsList()
        {
            if (_noOfReadingsList == null)
            {
                NoOfReadingsList = new List<Lookup>
                {
                    new Lookup {  Identifier = "3", Description = "Last 3 Readings" },
                    new Lookup {  Identifier = "6", Description = "Last 6 Readings" },
                    new Lookup {  Identifier = "12", Description = "Last 12 Readings" },
                };
                // The field is assigned directly, so the setter's reload is not triggered.
                // RefreshAsync loads the data itself afterwards.
                _selectedNoOfReading = NoOfReadingsList.FirstOrDefault();
                RaisePropertyChanged(() => SelectedNoOfReading);
            }
        }

        /// <summary>
        /// Only a PMSNavigationParameter is read. Any other argument leaves the ids from the
        /// previous refresh in place.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter selectedParameter = parameter as PMSNavigationParameter;
                if (selectedParameter != null)
                {
                    _vesselId = selectedParameter.VesselId;
                    _parentId = selectedParameter.ParentId;
                    _scheduleTaskId = selectedParameter.ScheduleTaskId;
                    _workOrderId = selectedParameter.WorkOrderId;
                    _vesselName = selectedParameter.VesselName;
                }
            }
        }

        /// <summary>
        /// Loads the task's condition bands, sorted by FromValue, and builds the stacked legend
        /// that shows them. Both collections are cleaned up and cleared first, so an empty or
        /// cancelled fetch leaves them null.
        /// </summary>
        private async Task GetStandardThresholdValues(CancellationToken token)
        {
            List<CBMTaskCondition> standardValues = null;
            if (_standardThresholdList != null)
            {
                StandardThresholdList.Cleanup();
                StandardThresholdList = null;
            }
            if (_standardValues != null)
            {
                StandardValues.Cleanup();
                StandardValues = null;
            }
            try
            {
                if (!String.IsNullOrWhiteSpace(_scheduleTaskId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(_scheduleTaskId, token);
                }
            }
            catch (OperationCanceledException)
            { }
            if (standardValues != null && standardValues.Any())
            {
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext,
                                                                                                        standardValues
                                                                                                        .Select(x => new CBMTaskConditionViewModel(x, NavigationContext))
                                                                                                        .OrderBy(y => y.FromValue));
                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
                List<MeasurementStats> stats = new List<MeasurementStats>();
                if (StandardValues != null && StandardValues.Any())
                {
                    int standardCount = StandardValues.Count;
                    // The first and last segments get a fixed width of 10. Each middle segment is
                    // as wide as the gap to the next band's FromValue and is labelled with its own
                    // FromValue as a percentage. For example, FromValues 0, 30, 70 and 90 give
                    // widths 10, 40, 20 and 10 and labels "", "30%", "70%" and "90%".
                    for (int i = 0; i < standardCount; i++)
                    {
                        if (i == 0)
                        {
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10, "", StandardValues[i].ConditionColor, false, true));
                        }
                        else if ((i > 0) && (i < (standardCount - 1)))
                        {
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription,
                                                           (Convert.ToInt32(StandardValues[i + 1].FromValue) - Convert.ToInt32(StandardValues[i].FromValue)),
                                                            (Convert.ToInt32(StandardValues[i].FromValue)).ToString() + "%",
                                                            StandardValues[i].ConditionColor,
                                                            false,
                                                            true));

                        }
                        else if (i == (standardCount - 1))
                        {
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10, Convert.ToInt32(StandardValues[i].FromValue).ToString() + "%", StandardValues[i].ConditionColor, false, true));
                        }
                    }
                }
                StandardThresholdList.Cleanup();
                // The segment named after the Good condition's description is passed along with
                // the data. If no band has that name, null is passed.
                StandardThresholdList.SetData(stats, stats.FirstOrDefault(x => x.StatName == EnumsHelper.GetDescription(CbmStandardCondition.Good)));
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases every collection and nulls the selections through their fields, so no setter
        /// starts a reload while the dialog is being torn down. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_noOfReadingsList != null)
            {
                _noOfReadingsList.Clear();
                _noOfReadingsList = null;
            }

            if (_parametersList != null)
            {
                _parametersList.Clear();
                _parametersList = null;
            }
            if (_workOrderHistoryList != null)
            {
                _workOrderHistoryList.Cleanup();
                _workOrderHistoryList = null;
            }
            if (_trendList != null)
            {
                _trendList.Cleanup();
                _trendList = null;
            }
            if (_standardValues != null)
            {
                _standardValues.Cleanup();
                _standardValues = null;
            }
            if (_standardThresholdList != null)
            {
                _standardThresholdList.Cleanup();
                _standardThresholdList = null;
            }
            if (_plotList != null)
            {
                _plotList.Cleanup();
                _plotList = null;
            }
            _selectedNoOfReading = null;
            _selectedParameter = null;

            base.Cleanup();
        }

        #endregion
    }
}

/*
 * Loads and shapes the data behind a condition-based fuel oil reading tab: the jobs a work order
 * triggers, the condition threshold bands, and the measured parameters with their current and two
 * previous readings and condition colours. The runtime constructor starts RefreshDetails, which
 * runs four loaders in a fixed order under one cancellation token. The thresholds loader fills
 * _standardValues, which the parameters loader hands to the parameter list and which the colour
 * method reads. The history loader needs ParametersList from the parameters step. The work order
 * detail supplies the ids for every request, and the history loader writes the previous reading
 * dates back onto it.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Input;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory.CBMJobs
{
    /// <summary>
    /// View model for the fuel oil reading tab; all runtime data arrives asynchronously after
    /// construction, so bound properties start null or empty and are replaced as each loader
    /// finishes.
    /// </summary>
    public class FuelOilReadingTabViewModel : BaseViewModel
    {
        #region properties

        #region private

        /// <summary>
        /// Supplies PwhId, PwoId, PstId and the entity's stored CBM values for every request, and
        /// receives the previous reading dates; Cleanup disposes it.
        /// </summary>
        private ReportWorkOrderViewModel _workOrderDetails;
        /// <summary>
        /// Condition bands sorted by ascending FromValue; shared by the threshold chart, the
        /// parameter list and every colour lookup. If the thresholds load returns nothing, the
        /// field keeps whatever it held before.
        /// </summary>
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;
        /// <summary>
        /// Copied onto each triggered job view model; Cleanup only drops the reference.
        /// </summary>
        private UserMenuItem _selectedVessel;
        #endregion private

        private SpecialisedObservableCollection<JobsToTriggerViewModel> _triggeredJobs;
        /// <summary>
        /// Replaced as a whole by the loader rather than edited in place, so the binding sees one
        /// change per refresh.
        /// </summary>
        public SpecialisedObservableCollection<JobsToTriggerViewModel> TriggeredJobs
        {
            get
            {
                return _triggeredJobs;
            }
            set
            {
                Set(() => TriggeredJobs, ref _triggeredJobs, value);
            }
        }

        private BaseStackMeasurementCollection _standardThresholdList;
        /// <summary>
        /// Stacked bar data built from the condition bands, one stat per band in FromValue order.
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

        private FuelOilSourceCollectionViewModel _parametersList;
        /// <summary>
        /// Parameters with current, last and second-last readings and their colours; the history
        /// and current reading steps update its items in place.
        /// </summary>
        public FuelOilSourceCollectionViewModel ParametersList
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

        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;
        /// <summary>
        /// Built from the parameter details response and left unchanged when that response is null.
        /// </summary>
        public FluidAnalysisDetailsViewModel FluidAnalysisDetail
        {
            get
            {
                return _fluidAnalysisDetail;

            }
            set
            {
                Set(() => FluidAnalysisDetail, ref _fluidAnalysisDetail, value);
            }
        }

        private string _lastHistoricalReadingDateString = string.Empty;
        /// <summary>
        /// Stays empty until at least one historical group exists; when set it carries a fixed
        /// prefix in front of a dd-MM-yyyy date.
        /// </summary>
        public string LastHistoricalReadingDateString
        {
            get
            {
                return _lastHistoricalReadingDateString;
            }
            set
            {
                Set(() => LastHistoricalReadingDateString, ref _lastHistoricalReadingDateString, value);
            }
        }

        private string _secondLastHistoricalReadingDateString = string.Empty;
        public string SecondLastHistoricalReadingDateString
        {
            get
            {
                return _secondLastHistoricalReadingDateString;
            }
            set
            {
                Set(() => SecondLastHistoricalReadingDateString, ref _secondLastHistoricalReadingDateString, value);
            }
        }
        #endregion properties

        #region constructor and refresh methods

        /// <summary>
        /// Parameterless constructor used by the designer; outside design mode it leaves every
        /// property null and loads nothing.
        /// </summary>
        public FuelOilReadingTabViewModel()
        {
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                var contract = new FluidAnalysisDetails()
                {
                    FuelOilGrade = "Good",
                    FuelOilSourceId = "ABC",
                    FuelOilSource = "Fuel Oil",
                    AnalysedByCompany = "ABC Pvt. Ltd."
                };
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(contract, navigationContext);

                var j1 = new JobsToTrigger()
                {
                    ConditionColor = "#8A2BE2",
                    ConditionDescription = "Satisfactory",
                    IntervalName = "M",
                    IntervalValue = 1,
                    JobClassShortCode = "CBM",
                    JobName = "Cleaning",
                    JobClass = "Class",
                };
                var jobsViewModel1 = new JobsToTriggerViewModel(j1, navigationContext);
                var j2 = new JobsToTrigger()
                {
                    ConditionColor = "#00B200",
                    ConditionDescription = "Good",
                    IntervalName = "M",
                    IntervalValue = 2,
                    JobClassShortCode = "CBM",
                    JobName = "Rubbing",
                    JobClass = "Class",
                };
                var jobsViewModel2 = new JobsToTriggerViewModel(j2, navigationContext);
                var j3 = new JobsToTrigger()
                {
                    ConditionColor = "#FFA500",
                    ConditionDescription = "Unsatisfactory",
                    IntervalName = "M",
                    IntervalValue = 2,
                    JobClassShortCode = "OVH",
                    JobName = "Washing",
                    JobClass = "Class",
                };
                var jobsViewModel3 = new JobsToTriggerViewModel(j3, navigationContext);

                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(navigationContext);
                TriggeredJobs.Add(jobsViewModel1);
                TriggeredJobs.Add(jobsViewModel2);
                TriggeredJobs.Add(jobsViewModel3);

                ParametersList = new FuelOilSourceCollectionViewModel();

                StandardThresholdList = new BaseStackMeasurementCollection(navigationContext);
            }
        }

        /// <summary>
        /// Runtime constructor: stores the work order and vessel, then starts loading.
        /// </summary>
        public FuelOilReadingTabViewModel(INavigationContext context, ReportWorkOrderViewModel workOrderDetail, UserMenuItem selectedVessel)
            : base(context)
        {
            _workOrderDetails = workOrderDetail;
            _selectedVessel = selectedVessel;
            // The task is not awaited, so the constructor returns before any data is loaded and
            // nothing here observes a failure; properties fill in as each step completes.
            var refresh = RefreshDetails();
        }

        /// <summary>
        /// Runs the loaders one after another with a shared token; a cancellation from any step
        /// ends the remaining steps quietly, and the busy counter is always released.
        /// </summary>
        private async Task RefreshDetails()
        {
            AddIsBusy();
            // Releasing the previous token before creating a new one lets a new refresh cancel
            // requests still running from an earlier one.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Order matters: thresholds must load before parameters so _standardValues is
                // ready, and parameters before history so there are items to attach readings to.
                await GetTriggeredWorkOrderDetail(cancelToken);

                await GetStandardThresholdValues(cancelToken);

                await GetFluidAnalysisParameters(cancelToken);

                await GetFluidAnalysisHistoricalReadings(cancelToken);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the jobs this work order triggered; cancellation inside the call is swallowed
        /// here, so the method still replaces TriggeredJobs with an empty collection.
        /// </summary>
        private async Task GetTriggeredWorkOrderDetail(CancellationToken cancelToken)
        {
            List<JobsToTrigger> jobsData = null;
            try
            {

                // Both the history id and the work order id are needed; if either is blank no
                // request is made and the result is an empty list.
                if (_workOrderDetails != null && !string.IsNullOrWhiteSpace(_workOrderDetails.PwhId)
                    && !string.IsNullOrWhiteSpace(_workOrderDetails.PwoId))
                {
                    jobsData = await VMService.DataService.VesselPMSService.GetTriggeredWorkOrders(_workOrderDetails.PwhId, _workOrderDetails.PwoId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (jobsData != null && jobsData.Any())
            {
                // Each job view model receives the selected vessel at creation.
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(
                     NavigationContext,
                     jobsData.Select(x =>
                         new JobsToTriggerViewModel(x, NavigationContext)
                         {
                             SelectedVessel = _selectedVessel
                         }));
            }
            else
            {
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(
                     NavigationContext);
            }
        }

        /// <summary>
        /// Loads the condition bands for the scheduled task and converts them into stacked bar
        /// segments for the threshold chart.
        /// </summary>
        private async Task GetStandardThresholdValues(CancellationToken cancelToken)
        {
            List<CBMTaskCondition> standardValues = null;
            try
            {
                // Without a scheduled task id no request is made, and the chart is reset to an
                // empty collection.
                if (_workOrderDetails != null && !string.IsNullOrWhiteSpace(_workOrderDetails.PstId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(_workOrderDetails.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            if (standardValues != null && standardValues.Any())
            {
                // Sorting by FromValue makes each band's width derivable from the next band's
                // start.
                _standardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext, standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext))
                    .OrderBy(y => y.FromValue));

                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
                var stats = new List<MeasurementStats>();
                if (_standardValues != null && _standardValues.Any())
                {
                    // Example with FromValues 0, 40, 70 and 90: widths become 10, 30, 20 and 10,
                    // and labels become "", "40%", "70%" and "90%".
                    var standardCount = _standardValues.Count;
                    for (int i = 0; i < standardCount; i++)
                    {
                        // The first segment has a fixed width of 10 and no percentage label; with
                        // a single band only this branch runs.
                        if (i == 0)
                        {
                            stats.Add(new MeasurementStats(_standardValues[i].TcmDescription, 10, string.Empty, _standardValues[i].ConditionColor, false, true));
                        }
                        else if (i < standardCount - 1)
                        {
                            // A middle segment spans from its own FromValue to the next one's;
                            // Convert.ToInt32 rounds each value to a whole number before
                            // subtracting.
                            stats.Add(new MeasurementStats(_standardValues[i].TcmDescription,
                                Convert.ToInt32(_standardValues[i + 1].FromValue) - Convert.ToInt32(_standardValues[i].FromValue),
                                Convert.ToInt32(_standardValues[i].FromValue) + "%",
                                _standardValues[i].ConditionColor, false, true));
                        }
                        else if (i == standardCount - 1)
                        {
                            // The last segment also gets a fixed width of 10 but keeps its
                            // FromValue label; with two bands the second lands here.
                            stats.Add(new MeasurementStats(_standardValues[i].TcmDescription, 10,
                                Convert.ToInt32(_standardValues[i].FromValue) + "%",
                                _standardValues[i].ConditionColor, false, true));
                        }
                    }
                }

                StandardThresholdList.Cleanup();
                // The stat whose name equals the description of CbmStandardCondition.Right is
                // passed as the highlighted one; if none matches, null is passed.
                StandardThresholdList.SetData(stats, stats.FirstOrDefault(x => x.StatName == EnumsHelper.GetDescription<CbmStandardCondition>(CbmStandardCondition.Right)));
            }
            else
            {
                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
            }
        }

        /// <summary>
        /// Loads the analysis header and its parameter rows, then seeds each row's current reading
        /// from the values already stored on the work order.
        /// </summary>
        private async Task GetFluidAnalysisParameters(CancellationToken cancelToken)
        {
            FluidAnalysisDetails parameterDetails = null;
            try
            {
                // Both the scheduled task id and the history id are required for the request.
                if (_workOrderDetails != null && !string.IsNullOrWhiteSpace(_workOrderDetails.PstId)
                    && !string.IsNullOrWhiteSpace(_workOrderDetails.PwhId))
                {
                    var request = new GetCbmHistoryParameterDetailsRequest
                    {
                        WorkOrderhistoryId = _workOrderDetails.PwhId,
                        ScheduleTaskId = _workOrderDetails.PstId,
                    };

                    parameterDetails = await VMService.DataService.VesselServiceCoreAPI.GetCbmHistoryParameterDetails(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // A non-null response with no parameters updates FluidAnalysisDetail but leaves
            // ParametersList as it was.
            if (parameterDetails != null)
            {
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(parameterDetails, NavigationContext);
                if (parameterDetails.Parameters != null && parameterDetails.Parameters.Any())
                {
                    // The band list is passed as a copy, or an empty list when thresholds never
                    // loaded, so later changes to _standardValues do not reach it.
                    ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, true, _standardValues != null ? _standardValues.ToList() : new List<CBMTaskConditionViewModel>());
                    ParametersList.AddRange(parameterDetails.Parameters.Select(x => new CBMTaskParameterValueViewModel(x, NavigationContext)));

                    // Stored values are matched to parameters by CtvId; values without a number
                    // are skipped, so the row keeps no current reading.
                    if (_workOrderDetails != null && _workOrderDetails.Entity != null && _workOrderDetails.Entity.WorkOrderHistoryCBMValues != null
                              && _workOrderDetails.Entity.WorkOrderHistoryCBMValues.Any())
                    {
                        foreach (var item in _workOrderDetails.Entity.WorkOrderHistoryCBMValues)
                        {
                            var parameter = ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                            if (parameter != null && item.PhcValue.HasValue)
                            {
                                parameter.CurrentReading = item.PhcValue;
                            }
                        }
                    }
                }
            }
            else
            {
                // A null response, including a cancelled request, resets the list to an empty
                // default instance.
                ParametersList = new FuelOilSourceCollectionViewModel();
            }
        }

        /// <summary>
        /// Fills the last and second-last readings per parameter from completed history, then
        /// reapplies current readings and colours.
        /// </summary>
        private async Task GetFluidAnalysisHistoricalReadings(CancellationToken cancelToken)
        {
            // Nests inside the busy count RefreshDetails already holds and is released in the
            // finally block before the results are processed.
            AddIsBusy();
            List<WorkOrderHistoryForCompareReponse> historicalValues = null;
            try
            {
                if (_workOrderDetails != null && !string.IsNullOrWhiteSpace(_workOrderDetails.PwoId))
                {
                    // Only the work order id is checked; the history id is sent as it stands.
                    var request = new GetFluidAnalysisHistoricalDataRequest
                    {
                        WorkOrderId = _workOrderDetails.PwoId,
                        WorkOrderHistoryId = _workOrderDetails.PwhId
                    };
                    historicalValues = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisHistoricalData(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // History is applied only when both the readings and the parameter list have items;
            // SetCurrentReadings below still runs either way.
            if (historicalValues != null && historicalValues.Any() && ParametersList != null && ParametersList.Any())
            {
                // Sorting descending before grouping puts the newest completion date first,
                // because GroupBy keeps groups in order of first appearance; e.g. dates 3, 1, 3
                // and 2 give groups 3, 2 and 1.
                var groupedData = historicalValues.OrderByDescending(y => y.CompletedDate).GroupBy(x => x.CompletedDate);
                // The grouping is re-enumerated on each ElementAt and Count call; group 0 is the
                // most recent completion date.
                _workOrderDetails.LastHistoricalReadingDate = groupedData.ElementAt(0).Key;
                _workOrderDetails.HasLastHistoricalReading = true;
                LastHistoricalReadingDateString = _workOrderDetails.LastHistoricalReadingDate.HasValue ? _workOrderDetails.LastHistoricalReadingDate.Value.ToString("dd-MM-yyyy") : string.Empty;
                if (!string.IsNullOrWhiteSpace(LastHistoricalReadingDateString))
                    LastHistoricalReadingDateString = "PREVIOUS READINGS FOR " + LastHistoricalReadingDateString;
                // Readings whose CtvId matches no parameter are ignored; each match gets its value
                // and a colour computed from the same bands as current readings.
                foreach (var item in groupedData.ElementAt(0))
                {
                    var parameter = ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                    if (parameter == null)
                        continue;
                    parameter.LastHistoricalReading = item.Value;
                    parameter.LastReadingConditionColor = SetColorForHistoricalReading(parameter, item.Value);
                }
                // A second date group fills the second-last columns; with only one group those
                // columns and their date text stay unchanged.
                if (groupedData.Count() > 1)
                {
                    _workOrderDetails.SecondLastHistoricalReadingDate = groupedData.ElementAt(1).Key;
                    _workOrderDetails.HasSecondLastHistoricalReading = true;
                    foreach (var item in groupedData.ElementAt(1))
                    {
                        var parameter = ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                        if (parameter == null)
                            continue;
                        parameter.SecondLastHistoricalReading = item.Value;
                        parameter.SecondLastReadingConditionColor = SetColorForHistoricalReading(parameter, item.Value);
                    }
                    SecondLastHistoricalReadingDateString = _workOrderDetails.SecondLastHistoricalReadingDate.HasValue ? _workOrderDetails.SecondLastHistoricalReadingDate.Value.ToString("dd-MM-yyyy") : string.Empty;
                    if (!string.IsNullOrWhiteSpace(SecondLastHistoricalReadingDateString))
                        SecondLastHistoricalReadingDateString = "PREVIOUS READINGS FOR " + SecondLastHistoricalReadingDateString;
                }
            }
            // Runs last so current reading colours use the bands and the fully built parameter
            // list.
            SetCurrentReadings();
        }

        /// <summary>
        /// Maps a reading to the colour of the condition band it falls in, choosing the rule by
        /// which range bounds the parameter has; returns null when bands are missing, the value is
        /// null, or no band matches.
        /// </summary>
        private String SetColorForHistoricalReading(CBMTaskParameterValueViewModel item, decimal? value)
        {
            // Readings are scaled to a 0 to 100 percentage scale, the same scale as the bands'
            // FromValue and ToValue.
            var chartPointMax = 100;
            if (_standardValues != null && _standardValues.Any() && value != null)
            {
                // With both bounds, each band's percentages are mapped to two value intervals, one
                // measured inward from the minimum and one from the maximum.
                if (item.MaximumRange != null && item.MinimumRange != null)
                {
                    // The range width the band percentages are applied to, e.g. 40 for minimum 10
                    // and maximum 50.
                    decimal range = Convert.ToDecimal(item.MaximumRange - item.MinimumRange);
                    // Values outside the bounds take the colour of the band described as
                    // "Unacceptable", or null if there is none.
                    var unacceptable = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unacceptable");
                    if (value < item.MinimumRange || value > item.MaximumRange)
                    {
                        return unacceptable?.ConditionColor;
                    }
                    else
                    {
                        // The first band in FromValue order whose interval contains the value
                        // wins; if none matches, the method falls through to return null.
                        foreach (var cbmTaskConditionViewModel in _standardValues)
                        {
                            // Example with minimum 10, maximum 50 and a band from 80 to 100: the
                            // left interval is 10 to 18 and the right interval is 42 to 50.
                            var toValueLeft = Convert.ToDecimal(item.MinimumRange + range * (100 - Convert.ToDecimal(cbmTaskConditionViewModel.ToValue)) / 100);
                            var fromValueLeft = Convert.ToDecimal(item.MinimumRange + range * (100 - Convert.ToDecimal(cbmTaskConditionViewModel.FromValue)) / 100);
                            var fromValueRight = Convert.ToDecimal(item.MaximumRange - range * (100 - Convert.ToDecimal(cbmTaskConditionViewModel.FromValue)) / 100);
                            var toValueRight = Convert.ToDecimal(item.MaximumRange - range * (100 - Convert.ToDecimal(cbmTaskConditionViewModel.ToValue)) / 100);
                            // The left interval includes its lower end and the right interval its
                            // upper end, so the bounds themselves can match; in the example 15 and
                            // 45 match but 30 does not.
                            if ((value >= toValueLeft && value < fromValueLeft) ||
                                (value > fromValueRight && value <= toValueRight))
                                return cbmTaskConditionViewModel.ConditionColor;
                        }
                    }
                }

                else if (item.MinimumRange != null)
                {
                    // When the only bound and the value are both zero, the parameter's own
                    // SortOrder is set to the "Unsatisfactory" condition, and that condition's
                    // colour is returned.
                    if (item.MinimumRange == 0 && value == 0)
                    {
                        var unsat = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                        item.SortOrder = unsat.SortOrder;
                        return unsat.ConditionColor;
                    }
                    else
                    {
                        // Percentage of the value above the minimum, relative to the minimum; e.g.
                        // minimum 20 and value 25 give 25. A zero minimum uses the raw value.
                        decimal? rightTemp;
                        if (item.MinimumRange != 0)
                            rightTemp = (value - item.MinimumRange) / (item.MinimumRange) * chartPointMax;
                        else
                            rightTemp = value;
                        var goodPart = _standardValues.FirstOrDefault(x => x.TcmDescription == "Good");
                        if (rightTemp != null)
                        {
                            // At or above the start of the band described as "Good", that band's
                            // colour is returned before any other band is checked.
                            if (goodPart != null && (rightTemp >= goodPart.FromValue))
                            {
                                return goodPart.ConditionColor;
                            }
                            else
                            {
                                // Otherwise the first band with FromValue up to but excluding
                                // ToValue containing the percentage wins.
                                foreach (var conditions in _standardValues)
                                {
                                    if (rightTemp >= conditions.FromValue && rightTemp < conditions.ToValue)
                                    {
                                        return conditions.ConditionColor;
                                    }
                                }
                            }
                        }
                    }
                }

                else if (item.MaximumRange != null)
                {
                    // Maximum-only counterpart of the zero case above: a zero bound with a zero
                    // value also sets SortOrder and returns the "Unsatisfactory" colour.
                    if (item.MaximumRange == 0 && value == 0)
                    {
                        var unsat = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                        item.SortOrder = unsat.SortOrder;
                        return unsat.ConditionColor;
                    }
                    else
                    {
                        // Value as a percentage of the maximum; e.g. maximum 50 and value 40 give
                        // 80. A zero maximum gives 100 plus the value.
                        decimal? leftTemp;
                        if (item.MaximumRange != 0)
                            leftTemp = value / (item.MaximumRange) * chartPointMax;
                        else
                            leftTemp = chartPointMax + value;
                        var good = _standardValues.FirstOrDefault(x => x.TcmDescription == "Good");
                        if (leftTemp != null)
                        {
                            // Up to the end of the "Good" band, that band's colour is returned
                            // first.
                            if (good != null && leftTemp <= good.ToValue)
                            {
                                return good.ConditionColor;
                            }
                            else
                            {
                                foreach (var conditions in _standardValues)
                                {
                                    // Here the band's upper end is included and its lower end
                                    // excluded, the reverse of the minimum-only rule.
                                    if (leftTemp > conditions.FromValue && leftTemp <= conditions.ToValue)
                                    {
                                        return conditions.ConditionColor;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached when no rule applies, including a value of a bounded parameter that lies in
            // no band interval.
            return null;
        }

        /// <summary>
        /// Copies each stored current value onto its parameter and colours it with the same band
        /// rules as the historical readings.
        /// </summary>
        private void SetCurrentReadings()
        {
            // Without stored values there is nothing to copy, and existing current readings are
            // left untouched.
            if (_workOrderDetails == null || _workOrderDetails.Entity == null || _workOrderDetails.Entity.WorkOrderHistoryCBMValues == null)
                return;
            foreach (var item in ParametersList)
            {
                var temp = _workOrderDetails.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.CtvId);
                // This lookup returns the first parameter with the item's CtvId, so with duplicate
                // CtvIds the first parameter is the one updated.
                var parameter = ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);

                if (temp != null && temp.PhcValue.HasValue)
                {
                    parameter.CurrentReading = temp.PhcValue;
                    parameter.ConditionColor = SetColorForHistoricalReading(parameter, temp.PhcValue);
                }
            }
        }
        #endregion constructor and refresh methods

        #region Dispose
        /// <summary>
        /// Releases owned objects before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupObjects();
            base.Cleanup();
        }
        /// <summary>
        /// Each child is cleaned up and its backing field cleared directly, so no property change
        /// notifications are raised.
        /// </summary>
        private void CleanupObjects()
        {
            if (_workOrderDetails != null)
            {
                // The work order detail is cleaned up here even though it came in through the
                // constructor.
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }
            if (_triggeredJobs != null)
            {
                _triggeredJobs.Cleanup();
                _triggeredJobs = null;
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
            if (_fluidAnalysisDetail != null)
            {
                _fluidAnalysisDetail.Cleanup();
                _fluidAnalysisDetail = null;
            }
            if (_parametersList != null)
            {
                _parametersList.Cleanup();
                _parametersList = null;
            }
            // The vessel is only dereferenced, not cleaned up.
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }
        }
        #endregion
    }
}

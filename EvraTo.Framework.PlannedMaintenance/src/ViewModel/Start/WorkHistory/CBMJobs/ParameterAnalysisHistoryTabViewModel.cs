/*
 * Loads and shows the condition-based parameter analysis for one work order: the jobs it
 * triggered, the threshold bands, the fluid analysis parameters, and the latest and second-latest
 * earlier readings, each given a band colour. The runtime constructor starts RefreshDetails. That
 * loads triggered jobs and thresholds in parallel, then parameters, then history, then current
 * readings. Later steps depend on state left by earlier ones: _standardValues from the threshold
 * step and ParametersList from the parameter step. SetColorForHistoricalReading turns a reading
 * into a band colour, and Cleanup tears down every child view model held in fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory.CBMJobs
{
    public class ParameterAnalysisHistoryTabViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Vessel given to each triggered job view model. Cleanup only drops the reference and does
        /// not clean it up.
        /// </summary>
        UserMenuItem _selectedVessel;

        #endregion

        #region Properties

        /// <summary>
        /// Supplies the PwhId, PwoId and PstId keys that every query uses. It also receives the
        /// historical reading dates. Cleanup cleans it up even though it is passed in.
        /// </summary>
        private ReportWorkOrderViewModel _workOrderDetails;

        /// <summary>
        /// Threshold bands sorted ascending by FromValue. The threshold step writes them, and
        /// parameter creation and colouring read them. There is no property, so assigning this
        /// field raises no change notification.
        /// </summary>
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;
        private SpecialisedObservableCollection<JobsToTriggerViewModel> _triggeredJobs;
        /// <summary>
        /// Chart data built from _standardValues: one stat per band.
        /// </summary>
        private BaseStackMeasurementCollection _standardThresholdList;
        private FuelOilSourceCollectionViewModel _parametersList;
        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;
        /// <summary>
        /// Display text such as "PREVIOUS READINGS FOR 05-03-2021", or empty when there is no dated
        /// reading.
        /// </summary>
        private string _lastHistoricalReadingDateString;
        private string _secondLastHistoricalReadingDateString;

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
        #endregion

        #region Constructors

        /// <summary>
        /// Design-time constructor. It only fills sample jobs, a sample analysis and empty lists
        /// when IsInDesignMode is true, so at runtime every property stays null.
        /// </summary>
        public ParameterAnalysisHistoryTabViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var context = NavigationContext.DesignContext();

                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(new FluidAnalysisDetails() { FuelOilGrade = "Good", FuelOilSourceId = "ABC", FuelOilSource = "Fuel Oil", AnalysedByCompany = "ABC Pvt. Ltd." }, context);

                JobsToTriggerViewModel job1 = new JobsToTriggerViewModel(new JobsToTrigger() { ConditionColor = "#8A2BE2", ConditionDescription = "Satisfactory", IntervalName = "M", IntervalValue = 1, JobClassShortCode = "CBM", JobName = "Cleaning", JobClass = "Class" }, context);
                JobsToTriggerViewModel job2 = new JobsToTriggerViewModel(new JobsToTrigger() { ConditionColor = "#00B200", ConditionDescription = "Good", IntervalName = "M", IntervalValue = 2, JobClassShortCode = "CBM", JobName = "Rubbing", JobClass = "Class" }, context);
                JobsToTriggerViewModel job3 = new JobsToTriggerViewModel(new JobsToTrigger() { ConditionColor = "#FFA500", ConditionDescription = "Unsatisfactory", IntervalName = "M", IntervalValue = 2, JobClassShortCode = "OVH", JobName = "Washing", JobClass = "Class" }, context);

                // Created before the adds, so the collection holds exactly the three sample jobs.
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(context);

                TriggeredJobs.Add(job1);
                TriggeredJobs.Add(job2);
                TriggeredJobs.Add(job3);

                ParametersList = new FuelOilSourceCollectionViewModel();

                StandardThresholdList = new BaseStackMeasurementCollection(context);
            }
        }

        /// <summary>
        /// Runtime constructor. It returns before any data arrives, and the properties are replaced
        /// and raise notifications as each step of RefreshDetails completes.
        /// </summary>
        public ParameterAnalysisHistoryTabViewModel(EvraTo.Framework.Common.Services.INavigationContext context, ReportWorkOrderViewModel workOrderDetail, UserMenuItem selectedVessel) : base(context)
        {
            _workOrderDetails = workOrderDetail;
            _selectedVessel = selectedVessel;

            // The task is only stored in a local and not awaited, so loading runs in the
            // background from here.
            var taskRefresh = RefreshDetails();
        }

        #endregion

        /// <summary>
        /// Runs the loading steps in their required order inside one busy bracket. The previous
        /// cancellation token is released before a new one is made, and all steps share the new
        /// token.
        /// </summary>
        private async Task RefreshDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Jobs and thresholds need nothing from each other, so they run together. Both
                // must finish before the parameter step, because that step reads _standardValues.
                await Task.WhenAll(GetTriggeredWorkOrderDetail(cancelToken), GetStandardThresholdValues(cancelToken));
                // Must run after parameters: the history step only applies readings when
                // ParametersList has items.
                await GetFluidAnalysisParameters(cancelToken);
                await GetFluidAnalysisHistoricalReadings(cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // In finally, so the busy count taken above is given back after cancellation or an
                // exception.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Needs both PwhId and PwoId. Without either, or on cancellation, jobsData stays null and
        /// an empty collection is set.
        /// </summary>
        private async Task GetTriggeredWorkOrderDetail(System.Threading.CancellationToken cancelToken)
        {
            List<JobsToTrigger> jobsData = null;
            try
            {
                if (_workOrderDetails != null && !string.IsNullOrWhiteSpace(_workOrderDetails.PwhId) && !string.IsNullOrWhiteSpace(_workOrderDetails.PwoId))
                {
                    jobsData = await VMService.DataService.VesselPMSService.GetTriggeredWorkOrders(_workOrderDetails.PwhId, _workOrderDetails.PwoId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            // Either branch assigns a new collection, so after this step TriggeredJobs is never
            // null.
            if (jobsData != null && jobsData.Any())
            {
                // Each job view model gets the same selected vessel.
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(
                    NavigationContext,
                    jobsData.Select(x => new JobsToTriggerViewModel(x, NavigationContext)
                    {
                        SelectedVessel = _selectedVessel,
                    }));
            }
            else
            {
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Needs PstId. If no bands come back, _standardValues keeps its previous value while the
        /// chart is reset to empty.
        /// </summary>
        private async Task GetStandardThresholdValues(System.Threading.CancellationToken cancelToken)
        {
            List<CBMTaskCondition> standardValues = null;
            try
            {
                if (_workOrderDetails != null && !string.IsNullOrWhiteSpace(_workOrderDetails.PstId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(_workOrderDetails.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            if (standardValues != null && standardValues.Any())
            {
                // The ascending FromValue order matters twice. Band widths below subtract
                // neighbouring FromValues, and the colour loops take the first matching band.
                _standardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext, standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)).OrderBy(y=> y.FromValue));

                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);

                List<MeasurementStats> stats = new List<MeasurementStats>();
                if (_standardValues != null && _standardValues.Any())
                {
                    int standardCount = _standardValues.Count;
                    // Example with FromValues 0, 25, 50, 75: band 0 gets width 10 and an empty
                    // label. Band 1 gets 50-25=25 and "25%". Band 2 gets 75-50=25 and "50%". Band
                    // 3 gets width 10 and "75%". The i == 0 test comes first, so a single band is
                    // always the width-10, unlabelled case.
                    for (int i = 0; i < standardCount; i++)
                    {
                        if (i == 0)
                        {
                            MeasurementStats stat;
                            stat = new MeasurementStats(_standardValues[i].TcmDescription, 10, "", _standardValues[i].ConditionColor, false, true);

                            stats.Add(stat);
                        }
                        else if (i < standardCount - 1)
                        {
                            MeasurementStats stat;
                            // FromValues are converted to integers before subtracting, so
                            // fractional bounds lose their fraction in both the width and the
                            // label.
                            stat = new MeasurementStats(_standardValues[i].TcmDescription, Convert.ToInt32(_standardValues[i + 1].FromValue) - Convert.ToInt32(_standardValues[i].FromValue), Convert.ToInt32(_standardValues[i].FromValue).ToString() + "%", _standardValues[i].ConditionColor, false, true);

                            stats.Add(stat);
                        }
                        else if (i == standardCount - 1)
                        {
                            MeasurementStats stat;
                            // The last band has no next FromValue to measure against, so like the
                            // first band it gets a fixed width of 10.
                            stat = new MeasurementStats(_standardValues[i].TcmDescription, 10, Convert.ToInt32(_standardValues[i].FromValue).ToString() + "%", _standardValues[i].ConditionColor, false, true);

                            stats.Add(stat);
                        }
                    }
                }
                
                StandardThresholdList.Cleanup();

                // The stat whose name matches the Satisfactory description is passed as the second
                // argument. It is null when no band has that name.
                StandardThresholdList.SetData(stats, stats.FirstOrDefault(x => x.StatName == EnumsHelper.GetDescription(CbmStandardCondition.Satisfactory)));
            }
            else
            {
                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
            }
        }

        /// <summary>
        /// Needs PstId and PwhId. A null result sets an empty collection. A result with no
        /// parameters leaves ParametersList as it was, which is null at runtime.
        /// </summary>
        private async Task GetFluidAnalysisParameters(System.Threading.CancellationToken cancelToken)
        {
            FluidAnalysisDetails result = null;

            try
            {
                if (this._workOrderDetails != null && !string.IsNullOrWhiteSpace(this._workOrderDetails.PstId) && !string.IsNullOrWhiteSpace(this._workOrderDetails.PwhId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetCbmHistoryParameterDetails(new GetCbmHistoryParameterDetailsRequest()
                    {
                        WorkOrderhistoryId = _workOrderDetails.PwhId,
                        ScheduleTaskId = _workOrderDetails.PstId
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            if (result != null)
            {
                // FluidAnalysisDetail is only replaced on success and keeps its earlier value when
                // nothing comes back.
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(result, NavigationContext);
                if (result.Parameters != null && result.Parameters.Any())
                {
                    // The parameter collection gets the bands as a list, or null when none were
                    // loaded. This is why the threshold step must finish first.
                    var standardThresholdValues = this._standardValues != null && this._standardValues.Any() ? this._standardValues.ToList() : null;
                    ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, true, standardThresholdValues);

                    ParametersList.AddRange(result.Parameters.Select(x => new CBMTaskParameterValueViewModel(x, NavigationContext)));
                }
            }
            else
            {
                ParametersList = new FuelOilSourceCollectionViewModel();
            }
        }

        /// <summary>
        /// Holds its own busy bracket, released in finally before the results are applied. Only
        /// PwoId is required; PwhId is sent even when blank.
        /// </summary>
        private async Task GetFluidAnalysisHistoricalReadings(System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();
            List<WorkOrderHistoryForCompareReponse> result = null;
            try
            {
                if (this._workOrderDetails != null && !string.IsNullOrWhiteSpace(this._workOrderDetails.PwoId))
                {
                    var request = new GetFluidAnalysisHistoricalDataRequest()
                    {
                        WorkOrderId = this._workOrderDetails.PwoId,
                        WorkOrderHistoryId = this._workOrderDetails.PwhId
                    };
                    result = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisHistoricalData(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // History is only applied when there are readings and parameters to attach them to.
            // SetCurrentReadings still runs when nothing is applied here.
            if (result != null && result.Any() && this.ParametersList != null && this.ParametersList.Any())
            {
                // Sorted newest first before grouping. Groups keep the order in which they first
                // appear, so group 0 is the latest date and group 1 the next. For example, dates
                // 10th, 10th, 3rd and 1st give groups [10th ×2], [3rd] and [1st], and the 1st is
                // never used.
                var groupedData = result.OrderByDescending(y => y.CompletedDate).GroupBy(x => x.CompletedDate);

                // Written onto the shared work order object, not just onto this view model.
                this._workOrderDetails.LastHistoricalReadingDate = groupedData.ElementAt(0).Key;
                this._workOrderDetails.HasLastHistoricalReading = true;
                // A null date gives an empty string, so the prefix below is not added.
                this.LastHistoricalReadingDateString = this._workOrderDetails.LastHistoricalReadingDate.HasValue ? this._workOrderDetails.LastHistoricalReadingDate.Value.ToString("dd-MM-yyyy") : string.Empty;
                if (!string.IsNullOrWhiteSpace(this.LastHistoricalReadingDateString))
                {
                    this.LastHistoricalReadingDateString = "PREVIOUS READINGS FOR " + this.LastHistoricalReadingDateString;
                }
                // Readings are matched to parameters by CtvId. Readings with no matching parameter
                // are skipped.
                foreach (var item in groupedData.ElementAt(0))
                {
                    var parameter = this.ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                    if (parameter == null)
                    {
                        continue;
                    }
                    parameter.LastHistoricalReading = item.Value;
                    // Colours the historical value with the same band rules used for current
                    // readings.
                    parameter.LastReadingConditionColor = this.SetColorForHistoricalReading(parameter, item.Value);
                }
                // The second-latest set is only filled when the readings cover at least two
                // distinct dates. Otherwise its properties keep earlier values.
                if (groupedData.Count() > 1)
                {
                    this._workOrderDetails.SecondLastHistoricalReadingDate = groupedData.ElementAt(1).Key;
                    this._workOrderDetails.HasSecondLastHistoricalReading = true;
                    foreach (var item in groupedData.ElementAt(1))
                    {
                        var parameter = this.ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                        if (parameter == null)
                        {
                            continue;
                        }
                        parameter.SecondLastHistoricalReading = item.Value;
                        parameter.SecondLastReadingConditionColor = this.SetColorForHistoricalReading(parameter, item.Value);
                    }
                    this.SecondLastHistoricalReadingDateString = this._workOrderDetails.SecondLastHistoricalReadingDate.HasValue ? this._workOrderDetails.SecondLastHistoricalReadingDate.Value.ToString("dd-MM-yyyy") : string.Empty;
                    if (!string.IsNullOrWhiteSpace(this.SecondLastHistoricalReadingDateString))
                    {
                        this.SecondLastHistoricalReadingDateString = "PREVIOUS READINGS FOR " + this.SecondLastHistoricalReadingDateString;
                    }
                }
            }
            // Current readings are coloured last, after ParametersList is final.
            SetCurrentReadings();
        }

        /// <summary>
        /// Returns the colour of the band a reading falls in, or null when there are no bands, no
        /// value, or no band matches. The mode depends on which of the item's limits are set: both,
        /// maximum only, or minimum only. When both are null, the maximum-only branch runs with a
        /// null ratio, so the result is null.
        /// </summary>
        private string SetColorForHistoricalReading(CBMTaskParameterValueViewModel item, decimal? value)
        {
            // Scale used in the maximum-only branch, so readings become percentages of the
            // maximum.
            int percentage = 100;
            string color = null;
            if (this._standardValues != null && this._standardValues.Any() && value.HasValue)
            {
                if (item.MaximumRange != null && item.MinimumRange != null)
                {
                    decimal finalMinimums;
                    decimal finalMaximums;
                    decimal startingMaximum;
                    decimal startingMinimum;

                    // Width of the allowed range. When minimum equals maximum it is 0, every band
                    // interval below is empty, and an in-range value gets null.
                    var totalRange = Convert.ToDecimal(item.MaximumRange - item.MinimumRange);

                    // Readings outside the range take the Unacceptable band's colour, or null if
                    // there is no such band.
                    var stdVal = this._standardValues.FirstOrDefault(x => x.TcmDescription == "Unacceptable");
                    if (value < item.MinimumRange || value > item.MaximumRange)
                    {
                        color = stdVal?.ConditionColor;
                    }
                    else
                    {
                        // A band matches when the reading lies From..To percent of the range away
                        // from either limit. Example: limits 0–100 with a band From 0 To 25 gives
                        // [75,100) from the maximum side and (0,25] from the minimum side, so 80
                        // and 10 both match. The first matching band in FromValue order wins.
                        foreach (var row in this._standardValues)
                        {
                            finalMinimums = Convert.ToDecimal(item.MinimumRange) + (totalRange * ((100 - Convert.ToDecimal(row.ToValue)) / 100));
                            finalMaximums = Convert.ToDecimal(item.MinimumRange) + (totalRange * ((100 - Convert.ToDecimal(row.FromValue)) / 100));

                            startingMaximum = Convert.ToDecimal(item.MaximumRange) - (totalRange * ((100 - Convert.ToDecimal(row.FromValue)) / 100));
                            startingMinimum = Convert.ToDecimal(item.MaximumRange) - (totalRange * ((100 - Convert.ToDecimal(row.ToValue)) / 100));

                            if ((value >= finalMinimums && value < finalMaximums)
                                ||
                                (value > startingMaximum && value <= startingMinimum)
                                )
                            {
                                color = row.ConditionColor;
                                break;
                            }
                        }
                    }
                }
                else if (item.MinimumRange == null)
                {
                    // The existing comment covers the zero-maximum, zero-value case. Past it, a
                    // non-zero maximum turns the reading into a percentage of the maximum. For
                    // example, maximum 200 and value 50 give 25.
                    int jobCycleuom = percentage;


                    // A zero reading against a zero maximum writes the Unsatisfactory sort order
                    // onto the item itself and returns that band's colour.
                    if (item.MaximumRange != null && item.MaximumRange == 0 && value == 0)
                    {
                        var stdVal = this._standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                        item.SortOrder = stdVal.SortOrder;
                        return stdVal.ConditionColor;
                    }
                    else
                    {
                        decimal? upperBoundValue;

                        if (item.MaximumRange != 0)
                        {
                            var val = (value / item.MaximumRange);
                            upperBoundValue = val * jobCycleuom;
                        }
                        else
                        {
                            // With a zero maximum and a non-zero reading, the reading is added to
                            // 100. A reading of 5 gives 105.
                            upperBoundValue = jobCycleuom + value;
                        }

                        // At or below the Good band's ToValue means Good. Otherwise bands are
                        // scanned with FromValue exclusive and ToValue inclusive. For example,
                        // Good 0–60 and Satisfactory 60–80 give Good for 25 and Satisfactory for
                        // 70. A value above every band gives null.
                        var constGreater = this._standardValues.FirstOrDefault(x => x.TcmDescription == "Good");
                        if (upperBoundValue != null)
                        {
                            if (constGreater != null && upperBoundValue <= constGreater.ToValue)
                            {
                                color = constGreater.ConditionColor;
                            }
                            else
                            {
                                foreach (var row in this._standardValues)
                                {

                                    if (upperBoundValue > row.FromValue && upperBoundValue <= row.ToValue)
                                    {
                                        color = row.ConditionColor;
                                        break;
                                    }
                                }
                            }
                        }


                    }

                }
                else if (item.MaximumRange == null)
                {
                    // Minimum-only mode measures how far the reading is above the minimum, as a
                    // percent of the minimum. For example, minimum 40 and value 50 give
                    // (10/40)×100 = 25. A zero minimum uses the raw reading.
                    decimal cycleUom = 100;
                    // A zero reading against a zero minimum writes the Unsatisfactory sort order
                    // onto the item itself and returns that band's colour.
                    if (item.MinimumRange != null && item.MinimumRange == 0 && value == 0)
                    {
                        var unsatVal = this._standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                        item.SortOrder = unsatVal.SortOrder;
                        return unsatVal.ConditionColor;
                    }
                    else
                    {
                        decimal? lowerBoundValue;

                        if (item.MinimumRange != 0)
                        {
                            var val = ((value - item.MinimumRange) / item.MinimumRange);
                            lowerBoundValue = val * cycleUom;
                        }
                        else
                        {
                            lowerBoundValue = value;
                        }

                        var goodVal = this._standardValues.FirstOrDefault(x => x.TcmDescription == "Good");
                        if (lowerBoundValue != null)
                        {
                            // Here higher is better: at or above the Good band's FromValue means
                            // Good. Otherwise a band matches with FromValue inclusive and ToValue
                            // exclusive. A reading below the minimum gives a negative figure, for
                            // example 30 against 40 gives -25, and that only matches a band
                            // starting at or below -25.
                            if (goodVal != null && lowerBoundValue >= goodVal.FromValue)
                            {
                                color = goodVal.ConditionColor;
                            }
                            else
                            {
                                foreach (var row in this._standardValues)
                                {

                                    if (lowerBoundValue >= row.FromValue && lowerBoundValue < row.ToValue)
                                    {

                                        color = row.ConditionColor;
                                        break;
                                    }
                                }
                            }
                        }




                    }
                }
            }
            else
            {
                // Without bands or a reading, no colour is chosen and the caller gets null.
                color = null;
            }
            return color;
        }

        /// <summary>
        /// Copies the saved values from the work order entity onto matching parameters by CtvId and
        /// colours them. It returns early when the entity or its value list is missing. Entries
        /// without a PhcValue leave the parameter's current reading unchanged.
        /// </summary>
        private void SetCurrentReadings()
        {
            if (this._workOrderDetails == null || this._workOrderDetails.Entity == null || this._workOrderDetails.Entity.WorkOrderHistoryCBMValues == null)
            {
                return;
            }
            foreach (var item in this.ParametersList)
            {
                var readingValue = this._workOrderDetails.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.CtvId);
                var parameter = this.ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                if (readingValue != null && readingValue.PhcValue.HasValue)
                {
                    parameter.CurrentReading = readingValue.PhcValue;
                    // Uses the same band rules as the historical readings, so current and earlier
                    // colours are comparable.
                    parameter.ConditionColor = this.SetColorForHistoricalReading(parameter, readingValue.PhcValue);
                }
            }
        }

        /// <summary>
        /// Cleans up each child and clears the backing fields directly, so no property change
        /// notifications are raised. base.Cleanup runs last, after the children are released.
        /// </summary>
        public override void Cleanup()
        {
            if (this._workOrderDetails != null)
            {
                this._workOrderDetails.Cleanup();
                this._workOrderDetails = null;
            }
            if (this._triggeredJobs != null)
            {
                this._triggeredJobs.Cleanup();
                this._triggeredJobs = null;
            }
            if (this._standardValues != null)
            {
                this._standardValues.Cleanup();
                this._standardValues = null;
            }
            if (this._standardThresholdList != null)
            {
                this._standardThresholdList.Cleanup();
                this._standardThresholdList = null;
            }
            if (this._fluidAnalysisDetail != null)
            {
                this._fluidAnalysisDetail.Cleanup();
                this._fluidAnalysisDetail = null;
            }
            if (this._parametersList != null)
            {
                this._parametersList.Cleanup();
                this._parametersList = null;
            }
            if (this._selectedVessel != null)
            {
                this._selectedVessel = null;
            }
            base.Cleanup();
        }
    }
}

/*
 * Loads and presents the fluid-analysis history of one reported work order: its crew ranks and
 * total man hours, the jobs it triggers, the condition bands for its task, the measured
 * parameters, and the two most recent earlier readings beside the current ones. The constructor
 * takes the work order and vessel, then starts a refresh that runs four service loads in a fixed
 * order under one cancellation token and a busy count. The bands loaded first feed the parameter
 * list and the colouring of every reading, and the parameter list must exist before historical and
 * current readings can be attached. Cleanup releases every owned child, including the passed-in
 * work order detail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// View model behind the lube oil history screen; its data is loaded asynchronously after
    /// construction, so bound properties start null and fill in as each load step finishes.
    /// </summary>
    public class LubeOilHistoryViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Kept only so it can be handed to each triggered job view model.
        /// </summary>
        private UserMenuItem _selectedVessel;

        private ReportWorkOrderViewModel _workOrderDetail;
        private SpecialisedObservableCollection<WorkOrderRankViewModel> _rankDetails;
        private SpecialisedObservableCollection<JobsToTriggerViewModel> _triggeredJobs;
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;
        /// <summary>
        /// Stacked bar segments built from the condition bands; it holds data only for potable and
        /// fresh water monitoring and is otherwise left empty.
        /// </summary>
        private BaseStackMeasurementCollection _standardThresholdList;
        private FuelOilSourceCollectionViewModel _parametersList;
        /// <summary>
        /// Display text such as "PREVIOUS READINGS FOR 05-03-2024", or empty when there is no
        /// earlier reading.
        /// </summary>
        private string _lastHistoricalReadingDateString;
        private string _secondLastHistoricalReadingDateString;

        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;
        private float? _totalManHours;

        #endregion

        #region Properties

        /// <summary>
        /// Each setter below goes through Set, which updates the field and raises a change
        /// notification for the named property.
        /// </summary>
        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }

        public SpecialisedObservableCollection<WorkOrderRankViewModel> RankDetails
        {
            get { return _rankDetails; }
            set { Set(() => RankDetails, ref _rankDetails, value); }
        }

        public SpecialisedObservableCollection<JobsToTriggerViewModel> TriggeredJobs
        {
            get { return _triggeredJobs; }
            set { Set(() => TriggeredJobs, ref _triggeredJobs, value); }
        }
        public SpecialisedObservableCollection<CBMTaskConditionViewModel> StandardValues
        {
            get { return _standardValues; }
            set { Set(() => StandardValues, ref _standardValues, value); }
        }
        public BaseStackMeasurementCollection StandardThresholdList
        {
            get { return _standardThresholdList; }
            set { Set(() => StandardThresholdList, ref _standardThresholdList, value); }
        }

        public FuelOilSourceCollectionViewModel ParametersList
        {
            get { return _parametersList; }
            set { Set(() => ParametersList, ref _parametersList, value); }
        }

        public string LastHistoricalReadingDateString
        {
            get { return _lastHistoricalReadingDateString; }
            set { Set(() => LastHistoricalReadingDateString, ref _lastHistoricalReadingDateString, value); }
        }

        public string SecondLastHistoricalReadingDateString
        {
            get { return _secondLastHistoricalReadingDateString; }
            set { Set(() => SecondLastHistoricalReadingDateString, ref _secondLastHistoricalReadingDateString, value); }
        }
        public FluidAnalysisDetailsViewModel FluidAnalysisDetail
        {
            get { return _fluidAnalysisDetail; }
            set { Set(() => FluidAnalysisDetail, ref _fluidAnalysisDetail, value); }
        }

        public float? TotalManHours
        {
            get { return _totalManHours; }
            set { Set(() => TotalManHours, ref _totalManHours, value); }
        }
        #endregion

        #region Commands

        private GalaSoft.MvvmLight.Command.RelayCommand _rescheduleWorkOrderCommand;
        /// <summary>
        /// Created once on first access; it can run only while the work order reports that it has
        /// been rescheduled.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand RescheduleWorkOrderCommand
        {
            get
            {
                return _rescheduleWorkOrderCommand ??
                       (_rescheduleWorkOrderCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateRescheduleHistory, CanNavigateRescheduleHistory));
            }
        }



        #endregion

        #region Constructors

        /// <summary>
        /// Design-time constructor, used with a design navigation context; it loads no data.
        /// </summary>
        public LubeOilHistoryViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }


        /// <summary>
        /// The passed work order detail becomes owned by this view model and is cleaned up with it,
        /// so callers should not reuse it afterwards.
        /// </summary>
        public LubeOilHistoryViewModel(INavigationContext context, ReportWorkOrderViewModel workOrderDetail, UserMenuItem selectedVessel)
            : base(context)
        {
            _workOrderDetail = workOrderDetail;
            _selectedVessel = selectedVessel;

            // Ranks and man hours are built only when the work order has at least one rank, so
            // RankDetails and TotalManHours stay null for an order without ranks.
            if (WorkOrderDetail != null && WorkOrderDetail.Entity != null && WorkOrderDetail.Entity.WorkOrderRanks != null && WorkOrderDetail.Entity.WorkOrderRanks.Any())
            {
                RankDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(NavigationContext, WorkOrderDetail.Entity.WorkOrderRanks.Select(x => new WorkOrderRankViewModel(x, NavigationContext)));
                // For example, ranks with 2.5 and 1.5 man hours give a total of 4.
                TotalManHours = WorkOrderDetail.Entity.WorkOrderRanks.Sum(x => x.ManHours);
            }

            Initialise();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prepares the reporting dates and then starts the asynchronous data load.
        /// </summary>
        private void Initialise()
        {
            // A default DateTime means the date was never set, so it is not copied into the
            // reporting field.
            if (WorkOrderDetail != null && WorkOrderDetail.WorkDoneDate != default(DateTime))
            {
                WorkOrderDetail.ReportWorkDoneDate = WorkOrderDetail.WorkDoneDate;
            }

            if (WorkOrderDetail != null && WorkOrderDetail.DueDate != default(DateTime))
            {
                WorkOrderDetail.RWDDueDate = WorkOrderDetail.DueDate;
            }

            // The refresh is started without being awaited, so construction finishes before any
            // data arrives and later properties are filled in by the running task.
            var t = RefreshDetails();
        }


        /// <summary>
        /// Runs the four load steps one after another; the order matters because the parameter list
        /// is built from the bands and the readings are coloured using both.
        /// </summary>
        private async Task RefreshDetails()
        {
            // Paired with RemoveIsBusy in the finally block so the busy indicator clears even if a
            // step throws.
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            // A fresh token is shared by all four steps of this refresh.
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Each step catches cancellation of its own service call, so a cancelled call
                // leaves that step's result empty and the following steps still run.
                await GetTriggeredWorkOrderDetail(cancelToken);
                await GetStandardThresholdValues(cancelToken);
                await GetFluidAnalysisParameters(cancelToken);
                await GetFluidAnalysisHistoricalReadings(cancelToken);

            }
            catch (OperationCanceledException)
            {
                //Task was cancelled nothing to do here
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the condition bands for the scheduled task and, for potable or fresh water
        /// monitoring only, turns them into the segments of the threshold bar.
        /// </summary>
        private async Task GetStandardThresholdValues(CancellationToken cancelToken)
        {
            List<CBMTaskCondition> standardValues = null;
            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    standardValues =
                         await VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(
                             WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Task was cancelled nothing to do here
            }

            // Without bands the previous StandardValues is left as it was; with bands it is
            // replaced in the order the service returned them.
            if (standardValues != null && standardValues.Any())
            {
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext, standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }

            if (WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue<ConditionBasedMonitoringParameters>(ConditionBasedMonitoringParameters.PotableWater) || WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue<ConditionBasedMonitoringParameters>(ConditionBasedMonitoringParameters.FreshWater))
            {
                // For water monitoring the bands are rebuilt sorted by FromValue, and an empty
                // list is used when nothing was loaded, so StandardValues is never null on this
                // path.
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext, (standardValues ?? new List<CBMTaskCondition>()).Select(x => new CBMTaskConditionViewModel(x, NavigationContext)).OrderBy(y => y.FromValue));

                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
                List<MeasurementStats> stats = new List<MeasurementStats>();
                // Each band becomes one bar segment whose width is the gap to the next band's
                // FromValue; the first and last segments get a fixed width of 10 because they have
                // no neighbour on one side.
                if (StandardValues != null && StandardValues.Any())
                {
                    int standardCount = StandardValues.Count;
                    for (int i = 0; i < standardCount; i++)
                    {
                        if (i == 0)
                        {
                            // The first segment has an empty label.
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10, "", StandardValues[i].ConditionColor, false, true));//Static range
                        }
                        else
                        {
                            if (i < standardCount - 1)
                            {
                                // Worked example with FromValues 0, 40, 70 and 90: the second band
                                // gets width 70 - 40 = 30 and label "40%", the third gets width 90
                                // - 70 = 20 and label "70%".
                                stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, Convert.ToInt32(StandardValues[i + 1].FromValue) - Convert.ToInt32(StandardValues[i].FromValue), (Convert.ToInt32(StandardValues[i].FromValue)).ToString() + "%", StandardValues[i].ConditionColor, false, true));

                            }
                            else if (i == standardCount - 1)
                            {
                                // Continuing that example, the last band gets width 10 and label
                                // "90%".
                                stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10, (Convert.ToInt32(StandardValues[i].FromValue)).ToString() + "%", StandardValues[i].ConditionColor, false, true));
                            }
                        }

                    }
                }
                // The new collection is cleared before its data is set, and the segment whose name
                // matches the Unknown condition description, if any, is passed as the second
                // argument.
                StandardThresholdList.Cleanup();
                StandardThresholdList.SetData(stats, stats.FirstOrDefault(x => x.StatName == EnumsHelper.GetDescription<CbmStandardCondition>(CbmStandardCondition.Unknown)));
            }
            else
            {
                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
            }
        }

        /// <summary>
        /// Loads the work orders triggered by this one; it needs both the history id and the work
        /// order id, and otherwise yields an empty collection.
        /// </summary>
        private async Task GetTriggeredWorkOrderDetail(CancellationToken cancelToken)
        {
            List<JobsToTrigger> jobsData = null;
            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwhId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwoId))
                {
                    jobsData =
                         await VMService.DataService.VesselPMSService.GetTriggeredWorkOrders(WorkOrderDetail.PwhId,
                             WorkOrderDetail.PwoId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Task was cancelled nothing to do here
            }

            if (jobsData != null && jobsData.Any())
            {
                // Each triggered job is given the selected vessel so it can work with that vessel
                // later.
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext,
                    jobsData.Select(x => new JobsToTriggerViewModel(x, NavigationContext) { SelectedVessel = _selectedVessel }));
            }
            else
            {
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Loads the analysis details and the list of measured parameters for this history entry
        /// and task.
        /// </summary>
        private async Task GetFluidAnalysisParameters(CancellationToken cancelToken)
        {
            FluidAnalysisDetails result = null;
            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwhId))
                {
                    result =
                         await VMService.DataService.VesselServiceCoreAPI.GetCbmHistoryParameterDetails(
                             new GetCbmHistoryParameterDetailsRequest() { WorkOrderhistoryId = WorkOrderDetail.PwhId, ScheduleTaskId = WorkOrderDetail.PstId },
                             cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Task was cancelled nothing to do here
            }
            if (result != null)
            {
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(result, NavigationContext);
                if (result.Parameters != null && result.Parameters.Any())
                {
                    // The parameter collection receives a copy of the current bands, so
                    // StandardValues must already be loaded, which RefreshDetails ensures by
                    // running the threshold step first.
                    ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, true, StandardValues != null ? StandardValues.ToList() : new List<CBMTaskConditionViewModel>());
                    ParametersList.AddRange(
                            result.Parameters.Select(
                                x => new CBMTaskParameterValueViewModel(x, NavigationContext)));
                }
                else
                {
                    // Every path assigns ParametersList, so the later steps can iterate it without
                    // a null check.
                    ParametersList = new FuelOilSourceCollectionViewModel();
                }
            }
            else
            {
                ParametersList = new FuelOilSourceCollectionViewModel();
            }
        }

        /// <summary>
        /// Finds the two most recent earlier completion dates and writes each parameter's reading
        /// and band colour for those dates, then fills in the current readings.
        /// </summary>
        private async Task GetFluidAnalysisHistoricalReadings(CancellationToken cancelToken)
        {
            // Nested busy count on top of the one taken by RefreshDetails, released in the finally
            // block below.
            AddIsBusy();
            List<WorkOrderHistoryForCompareReponse> result = null;
            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwoId))
                {
                    var request = new GetFluidAnalysisHistoricalDataRequest() { WorkOrderId = WorkOrderDetail.PwoId, WorkOrderHistoryId = WorkOrderDetail.PwhId };
                    result =
                        await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisHistoricalData(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Task was cancelled nothing to do here
            }
            finally
            {
                RemoveIsBusy();
            }
            // Historical readings are applied only when there is both history and at least one
            // parameter to attach them to.
            if (result != null && result.Any() && ParametersList != null && ParametersList.Any())
            {
                // Readings are grouped by completion date, newest first; for example readings
                // dated 10 May, 10 May and 2 April give two groups, 10 May with two readings and 2
                // April with one.
                var groupedData = result.OrderByDescending(y => y.CompletedDate).GroupBy(x => x.CompletedDate);
                // The first group's key is the latest earlier reading date.
                WorkOrderDetail.LastHistoricalReadingDate = groupedData.ElementAt(0).Key;

                WorkOrderDetail.HasLastHistoricalReading = true;

                LastHistoricalReadingDateString = WorkOrderDetail.LastHistoricalReadingDate.HasValue
                    ? WorkOrderDetail.LastHistoricalReadingDate.Value.ToString("dd-MM-yyyy")
                    : string.Empty;

                if (!string.IsNullOrWhiteSpace(LastHistoricalReadingDateString))
                {
                    LastHistoricalReadingDateString =
                        "PREVIOUS READINGS FOR " + LastHistoricalReadingDateString;
                }

                // Readings whose CtvId matches no parameter are skipped.
                foreach (WorkOrderHistoryForCompareReponse item in groupedData.ElementAt(0))
                {
                    var parameter =
                        ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                    if (parameter == null)
                    {
                        continue;
                    }
                    parameter.LastHistoricalReading =
                        item.Value;

                    parameter.LastReadingConditionColor = SetColorForHistoricalReading(parameter, item.Value);
                }

                // A second-last reading exists only when there are at least two distinct
                // completion dates.
                if (groupedData.Count() > 1)
                {
                    WorkOrderDetail.SecondLastHistoricalReadingDate = groupedData.ElementAt(1).Key;
                    WorkOrderDetail.HasSecondLastHistoricalReading = true;
                    foreach (WorkOrderHistoryForCompareReponse item in groupedData.ElementAt(1))
                    {
                        var parameter =
                            ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                        if (parameter == null)
                        {
                            continue;
                        }
                        parameter.SecondLastHistoricalReading =
                            item.Value;
                        parameter.SecondLastReadingConditionColor =
                            SetColorForHistoricalReading(parameter, item.Value);
                    }

                    SecondLastHistoricalReadingDateString =
                        WorkOrderDetail.SecondLastHistoricalReadingDate.HasValue
                            ? WorkOrderDetail.SecondLastHistoricalReadingDate.Value.ToString("dd-MM-yyyy")
                            : string.Empty;

                    if (!string.IsNullOrWhiteSpace(SecondLastHistoricalReadingDateString))
                    {
                        SecondLastHistoricalReadingDateString =
                            "PREVIOUS READINGS FOR " + SecondLastHistoricalReadingDateString;
                    }
                }
            }

            // Runs even when no history was found, so current readings are always coloured.
            SetCurrentReadings();
        }

        /// <summary>
        /// This returns the colour of the condition band that a reading falls in, or null when no
        /// band applies. The band is judged against the parameter's MinimumRange and MaximumRange.
        /// Three shapes of range are handled: both limits, minimum only, and maximum only. The
        /// Unsatisfactory branches for a zero reading write the parameter's SortOrder and return
        /// that band's colour.
        /// </summary>
        private string SetColorForHistoricalReading(CBMTaskParameterValueViewModel item, decimal? value)
        {
            // Body notes: the band test only runs when bands are loaded and a value is given;
            // otherwise null is returned.
            int
                valueToUse = 100; //The system value is set to 100 instead of being in terms of Excellent,Good,Warning,Unsatisfactory

            if (_standardValues != null && _standardValues.Any() && value.HasValue)
            {
                if (item.MaximumRange != null && item.MinimumRange != null)
                {
                    // Width of the safe range, used to place band limits inward from each end of
                    // the range.
                    var avgSafeDifference = Convert.ToDecimal(item.MaximumRange - item.MinimumRange);

                    var unacceptable = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unacceptable");

                    // Any value outside the range gets the colour of the band described as
                    // Unacceptable, or null if there is no such band.
                    if (value < item.MinimumRange || value > item.MaximumRange)
                    {
                        return unacceptable?.ConditionColor;
                    }

                    foreach (var standardValue in _standardValues)
                    {
                        // Worked example with range 10 to 30 (width 20) and a band from 60 to 80:
                        // lower window is 10 + 20 * 20 / 100 = 14 up to 10 + 20 * 40 / 100 = 18,
                        // upper window is above 30 - 8 = 22 up to 30 - 4 = 26.
                        var lMinDiff = Convert.ToDecimal(item.MinimumRange) + avgSafeDifference * (new decimal(100) - Convert.ToDecimal(standardValue.ToValue)) / 100;

                        var uMinDiff = Convert.ToDecimal(item.MinimumRange) + avgSafeDifference * (new decimal(100) - Convert.ToDecimal(standardValue.FromValue)) / 100;

                        var uMaxDiff = Convert.ToDecimal(item.MaximumRange) - avgSafeDifference * (new decimal(100) - Convert.ToDecimal(standardValue.FromValue)) / 100;

                        var lMaxDiff = Convert.ToDecimal(item.MaximumRange) - avgSafeDifference * (new decimal(100) - Convert.ToDecimal(standardValue.ToValue)) / 100;

                        // Continuing the example, a value of 15 or 24 falls in that band; bands
                        // are tried in collection order and the first match wins.
                        if ((value >= lMinDiff && value < uMinDiff) || (value > uMaxDiff && value <= lMaxDiff))
                        {
                            return standardValue.ConditionColor;
                        }
                    }
                }
                else
                {
                    // With only a minimum, the reading is expressed as a percentage above that
                    // minimum.
                    if (item.MinimumRange != null)
                    {
                        // A zero reading against a zero minimum also sets the parameter's
                        // SortOrder from the Unsatisfactory band.
                        if (item.MinimumRange == 0 && value == 0)
                        {
                            var unat = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                            item.SortOrder = unat.SortOrder;
                            return unat.ConditionColor;
                        }
                        else
                        {
                            decimal? percentageValue;
                            if (item.MinimumRange == 0)
                            {
                                // With a zero minimum the raw value is used as the percentage,
                                // since dividing by the minimum is impossible.
                                percentageValue = value;
                            }
                            else
                            {
                                // For example a minimum of 50 and a reading of 60 give (60 - 50) /
                                // 50 * 100 = 20.
                                percentageValue = ((value - item.MinimumRange) / item.MinimumRange) * valueToUse;
                            }

                            var goodValue = _standardValues.FirstOrDefault(x => x.TcmDescription == "Good");
                            if (percentageValue != null)
                            {
                                // Any percentage at or above the Good band's FromValue is Good,
                                // even beyond its ToValue; otherwise the first band with FromValue
                                // <= percentage < ToValue is used.
                                if (goodValue != null && percentageValue >= goodValue.FromValue)
                                {
                                    return goodValue.ConditionColor;
                                }

                                foreach (var standardValue in _standardValues)
                                {
                                    if ((percentageValue >= standardValue.FromValue) &&
                                        (percentageValue < standardValue.ToValue))
                                    {
                                        return standardValue.ConditionColor;
                                    }
                                }
                            }
                        }
                    }
                    else if (item.MaximumRange != null)
                    {
                        if (item.MaximumRange == 0 && value == 0)
                        {
                            var unsatisfactory =
                                _standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                            item.SortOrder = unsatisfactory.SortOrder;
                            return unsatisfactory.ConditionColor;
                        }
                        else
                        {
                            decimal? percentageValue;
                            if (item.MaximumRange == 0)
                            {
                                // With a zero maximum the value is added to 100, so any positive
                                // reading goes past 100.
                                percentageValue = valueToUse + value;
                            }
                            else
                            {
                                // For example a maximum of 200 and a reading of 150 give 150 / 200
                                // * 100 = 75.
                                percentageValue = value / item.MaximumRange * valueToUse;
                            }

                            var goodValue = _standardValues.FirstOrDefault(x => x.TcmDescription == "Good");
                            if (percentageValue != null)
                            {
                                // Any percentage at or below the Good band's ToValue is Good;
                                // otherwise the first band with FromValue < percentage <= ToValue
                                // is used, the bounds being the reverse of the minimum case.
                                if (goodValue != null && percentageValue <= goodValue.ToValue)
                                {
                                    return goodValue.ConditionColor;
                                }

                                foreach (var standardValue in _standardValues)
                                {
                                    if ((percentageValue > standardValue.FromValue) &&
                                        (percentageValue <= standardValue.ToValue))
                                    {
                                        return standardValue.ConditionColor;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Copies the reading recorded on this work order into each parameter with a matching CtvId
        /// and colours it with the same band rules as the historical readings.
        /// </summary>
        private void SetCurrentReadings()
        {
            foreach (CBMTaskParameterValueViewModel item in ParametersList)
            {

                var currentReading =
                    WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.CtvId);

                var paramData =
                    ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);

                // Parameters with no recorded value keep their current reading and colour
                // unchanged.
                if (currentReading != null && currentReading.PhcValue.HasValue)
                {
                    paramData.CurrentReading = currentReading.PhcValue;
                    paramData.ConditionColor = SetColorForHistoricalReading(paramData, currentReading.PhcValue);
                }
            }
        }

        /// <summary>
        /// Drives whether the reschedule command is enabled.
        /// </summary>
        private bool CanNavigateRescheduleHistory()
        {
            return WorkOrderDetail != null && WorkOrderDetail.HasRescheduled;
        }

        private void NavigateRescheduleHistory()
        {
            // The interval counts as daily for Daily, Hours and RunningHours interval types and
            // for nothing else.
            bool isDaily = WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType>(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.Daily)
                || WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType>(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.Hours)
                || WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType>(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.RunningHours) ? true : false;

            // Opens the reschedule details for this work order and history entry.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, WorkOrderDetail.PwoId, WorkOrderDetail.PwhId, false, isDaily, null);
        }

        /// <summary>
        /// Child objects are released first, then the command, then the base class.
        /// </summary>
        public override void Cleanup()
        {
            CleanupObjects();
            CleanupCommands();
            base.Cleanup();
        }

        /// <summary>
        /// Each owned child is cleaned up and its field cleared directly, which bypasses the
        /// property setters and so raises no change notifications.
        /// </summary>
        private void CleanupObjects()
        {
            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }

            if (_rankDetails != null)
            {
                _rankDetails.Cleanup();
                _rankDetails = null;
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
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

        }

        private void CleanupCommands()
        {
            if (_rescheduleWorkOrderCommand != null)
            {
                _rescheduleWorkOrderCommand = null;
            }
        }

        #endregion        
    }
}

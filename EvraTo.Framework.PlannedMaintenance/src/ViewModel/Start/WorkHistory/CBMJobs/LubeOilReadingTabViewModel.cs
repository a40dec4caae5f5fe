/*
 * Loads and shows the lube oil reading tab of a condition-based maintenance work order: the jobs
 * the reading triggers, the condition bands for the task, the measured parameters and the two
 * latest earlier readings. The runtime constructor starts RefreshDetails without awaiting it, and
 * that method runs four loaders in a fixed order under one cancellation token. The bands loaded
 * second are kept in _standardValues. The parameter list and SetColorForHistoricalReading both
 * reuse them; the latter maps a reading to a band colour from the parameter's minimum and maximum
 * range. Cleanup releases every held view model, including the work order passed in.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory.CBMJobs
{
    [SuppressMessage("ReSharper", "RedundantArgumentDefaultValue")]
    [SuppressMessage("ReSharper", "AsyncConverter.ConfigureAwaitHighlighting")]
    [SuppressMessage("ReSharper", "ReplaceSubstringWithRangeIndexer")]
    internal class LubeOilReadingTabViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Vessel supplied by the creator. It is only handed to each triggered job view model, and
        /// CleanupObjects drops it without cleaning it up.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Supplies the PwhId, PwoId and PstId keys the loaders need and the saved CBM values. The
        /// history loader also writes the last and second-last reading dates and flags back onto
        /// it.
        /// </summary>
        private ReportWorkOrderViewModel _workOrderDetails;
        /// <summary>
        /// Condition bands sorted by FromValue and never exposed. It stays null when the service
        /// returns no bands, and SetColorForHistoricalReading then gives no colour.
        /// </summary>
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;
        private SpecialisedObservableCollection<JobsToTriggerViewModel> _triggeredJobs;
        private BaseStackMeasurementCollection _standardThresholdList;
        private FuelOilSourceCollectionViewModel _parametersList;
        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;
        /// <summary>
        /// Header texts for the two history columns. They stay unset until a dated history group is
        /// found.
        /// </summary>
        private string _lastHistoricalReadingDateString;
        private string _secondLastHistoricalReadingDateString;

        #endregion

        #region Properties

        public SpecialisedObservableCollection<JobsToTriggerViewModel> TriggeredJobs
        {
            get => _triggeredJobs;

            set => Set(() => TriggeredJobs, ref _triggeredJobs, value);
        }

        public BaseStackMeasurementCollection StandardThresholdList
        {

            get => _standardThresholdList;

            set => Set(() => StandardThresholdList, ref _standardThresholdList, value);
        }

        public FuelOilSourceCollectionViewModel ParametersList
        {
            get => _parametersList;

            set => Set(() => ParametersList, ref _parametersList, value);
        }

        public FluidAnalysisDetailsViewModel FluidAnalysisDetail
        {
            get => _fluidAnalysisDetail;

            set => Set(() => FluidAnalysisDetail, ref _fluidAnalysisDetail, value);
        }

        public string LastHistoricalReadingDateString
        {
            get => _lastHistoricalReadingDateString;

            set => Set(() => LastHistoricalReadingDateString, ref _lastHistoricalReadingDateString, value);
        }

        public string SecondLastHistoricalReadingDateString
        {
            get => _secondLastHistoricalReadingDateString;

            set => Set(() => SecondLastHistoricalReadingDateString, ref _secondLastHistoricalReadingDateString, value);
        }

        #endregion

        #region Constructor

        public LubeOilReadingTabViewModel()
        {
            // Designer-only sample data. At runtime this parameterless constructor leaves every
            // property null and loads nothing.
            if (IsInDesignMode)
            {
                var context = Common.Services.Default.NavigationContext.DesignContext();
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(new FluidAnalysisDetails
                {
                    FuelOilGrade = "Good",
                    FuelOilSourceId = "ABC",
                    FuelOilSource = "Fuel Oil",
                    AnalysedByCompany = "ABC Pvt. Ltd."
                }, context);

                var jobsToTrigger = new JobsToTriggerViewModel(new JobsToTrigger
                {
                    ConditionColor = "#8A2BE2",
                    ConditionDescription = "Satisfactory",
                    IntervalName = "M",
                    IntervalValue = 1,
                    JobClassShortCode = "CBM",
                    JobName = "Cleaning",
                    JobClass = "Class"
                }, context);

                var secondJobsToTrigger = new JobsToTriggerViewModel(new JobsToTrigger
                {
                    ConditionColor = "#00B200",
                    ConditionDescription = "Good",
                    IntervalName = "M",
                    IntervalValue = 2,
                    JobClassShortCode = "CBM",
                    JobName = "Rubbing",
                    JobClass = "Class"
                }, context);

                var thirdJobsToTrigger = new JobsToTriggerViewModel(new JobsToTrigger
                {
                    ConditionColor = "#FFA500",
                    ConditionDescription = "Unsatisfactory",
                    IntervalName = "M",
                    IntervalValue = 2,
                    JobClassShortCode = "OVH",
                    JobName = "Washing",
                    JobClass = "Class"
                }, context);

                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(context);
                TriggeredJobs.Add(jobsToTrigger);
                TriggeredJobs.Add(secondJobsToTrigger);
                TriggeredJobs.Add(thirdJobsToTrigger);

                ParametersList = new FuelOilSourceCollectionViewModel();
                StandardThresholdList = new BaseStackMeasurementCollection(context);
            }
        }

        public LubeOilReadingTabViewModel(INavigationContext context, ReportWorkOrderViewModel workOrderDetail, UserMenuItem selectedVessel) : base(context)
        {
            _workOrderDetails = workOrderDetail;
            _selectedVessel = selectedVessel;
            // The returned task is discarded, so the constructor returns before any data arrives.
            // Properties fill in later through change notifications, and nothing here waits for or
            // inspects the outcome.
            _ = RefreshDetails();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The loaders run one after another because later steps read what earlier ones set.
        /// GetFluidAnalysisParameters passes _standardValues, filled by GetStandardThresholdValues,
        /// into the parameter list. The history step only colours readings if ParametersList is
        /// already filled. Cancellation is swallowed both here and inside each loader.
        /// </summary>
        private async Task RefreshDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // One fresh token is shared by all four steps, after the token of any earlier load is
            // released.
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                //Get Triggered work orders
                await GetTriggeredWorkOrderDetail(cancelToken);

                //Get Standard Values
                await GetStandardThresholdValues(cancelToken);

                //Get Fluid Analysis Item Parameters List
                await GetFluidAnalysisParameters(cancelToken);

                //Get Historical Readings
                await GetFluidAnalysisHistoricalReadings(cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or any other exception, so the busy mark added
                // above is always removed.
                RemoveIsBusy();
            }
        }

        private async Task GetTriggeredWorkOrderDetail(CancellationToken cancelToken)
        {
            var jobsData = new System.Collections.Generic.List<JobsToTrigger>();
            try
            {
                // Needs both the history id and the work order id. Otherwise, or on cancellation,
                // jobsData stays the empty list and an empty collection is published.
                if (_workOrderDetails != null && !string.IsNullOrWhiteSpace(_workOrderDetails.PwhId) && !string.IsNullOrWhiteSpace(_workOrderDetails.PwoId))
                {
                    jobsData = await VMService.DataService.VesselPMSService.GetTriggeredWorkOrders(_workOrderDetails.PwhId, _workOrderDetails.PwoId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            if (jobsData != null && jobsData.Any())
            {
                // A new collection replaces the old one, so bindings see a single property change,
                // and each job view model is given the selected vessel.
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext,
                    jobsData.Select(x => new JobsToTriggerViewModel(x, NavigationContext) { SelectedVessel = _selectedVessel }));
            }
            else
            {
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext);
            }
        }

        private async Task GetStandardThresholdValues(CancellationToken cancelToken)
        {
            var standardValues = new System.Collections.Generic.List<CBMTaskCondition>();
            try
            {
                // Without a PstId no bands are requested. A null or empty reply then leaves
                // StandardThresholdList as an empty collection.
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
                // Sorting by FromValue fixes the band order used for the stacked bar below and for
                // the first-match colour lookups in SetColorForHistoricalReading.
                _standardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext,
                    standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)).OrderBy(y => y.FromValue));

                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
                var stats = new System.Collections.Generic.List<MeasurementStats>();
                if (_standardValues != null && _standardValues.Any())
                {
                    // Each band becomes one bar segment, with values rounded to whole numbers by
                    // Convert.ToInt32. The first and last segments get a fixed width of 10. Each
                    // middle segment's width is the gap to the next band's FromValue and its label
                    // is its own FromValue with "%". Example: bands starting at 0, 30 and 70 give
                    // widths 10, 40 and 10, with labels "", "30%" and "70%". A single band yields
                    // only the first segment.
                    var standardCount = _standardValues.Count;
                    for (var i = 0; i < standardCount; i++)
                    {
                        if (i == 0)
                        {
                            stats.Add(new MeasurementStats(_standardValues[i].TcmDescription, 10, "",
                                _standardValues[i].ConditionColor, false, true));
                        }
                        else
                        {
                            if (i < standardCount - 1)
                            {
                                stats.Add(new MeasurementStats(_standardValues[i].TcmDescription,
                                    Convert.ToInt32(_standardValues[i + 1].FromValue) -
                                    Convert.ToInt32(_standardValues[i].FromValue), Convert.ToInt32(_standardValues[i].FromValue) + "%",
                                    _standardValues[i].ConditionColor, false, true));
                            }
                            else if (i == standardCount - 1)
                            {
                                stats.Add(new MeasurementStats(_standardValues[i].TcmDescription, 10,
                                    Convert.ToInt32(_standardValues[i].FromValue) + "%", _standardValues[i].ConditionColor, false, true));
                            }
                        }
                    }
                }

                StandardThresholdList.Cleanup();
                // The highlighted segment is the first stat whose StatName equals the description
                // of CbmStandardCondition.Good. It is null when no band matches.
                StandardThresholdList.SetData(stats, stats.FirstOrDefault(x =>
                        x.StatName == EnumsHelper.GetDescription(CbmStandardCondition.Good)));
            }
            else
            {
                // Replaces any earlier list so the view does not keep bands from a previous load.
                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
            }
        }

        private async Task GetFluidAnalysisParameters(CancellationToken cancelToken)
        {
            FluidAnalysisDetails result = null;

            try
            {
                // The parameter details need both the scheduled task id and the history id.
                // Otherwise result stays null and the else branch below publishes an empty
                // parameter list.
                if (_workOrderDetails != null && !string.IsNullOrWhiteSpace(_workOrderDetails.PstId) && !string.IsNullOrWhiteSpace(_workOrderDetails.PwhId))
                {
                    var request = new GetCbmHistoryParameterDetailsRequest
                    {
                        WorkOrderhistoryId = _workOrderDetails.PwhId, 
                        ScheduleTaskId = _workOrderDetails.PstId
                    };

                    result = await VMService.DataService.VesselServiceCoreAPI.GetCbmHistoryParameterDetails(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (result != null)
            {
                // FluidAnalysisDetail is only replaced when the service returned details. When
                // result is null it keeps its previous value.
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(result, NavigationContext);
                // When details came back but hold no parameters, ParametersList is left unchanged.
                // In the normal flow it is then still null, and the history step skips colouring.
                if (result.Parameters != null && result.Parameters.Any())
                {
                    // _standardValues is only set when bands were returned; if none came back an
                    // empty list is passed.
                    ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, true, _standardValues?.ToList() ?? new System.Collections.Generic.List<CBMTaskConditionViewModel>());
                    ParametersList.AddRange(result.Parameters.Select(x => new CBMTaskParameterValueViewModel(x, NavigationContext)));

                    // Saved values already on the work order are copied onto the matching
                    // parameters by CtvId. Entries without a value, or whose CtvId matches no
                    // parameter, are ignored.
                    if (_workOrderDetails != null && _workOrderDetails.Entity != null && _workOrderDetails.Entity.WorkOrderHistoryCBMValues != null && _workOrderDetails.Entity.WorkOrderHistoryCBMValues.Any())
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
                ParametersList = new FuelOilSourceCollectionViewModel();
            }
        }

        private async Task GetFluidAnalysisHistoricalReadings(CancellationToken cancelToken)
        {
            // This nests its own busy mark inside the one held by RefreshDetails. The finally
            // block below removes it even on failure.
            AddIsBusy();
            System.Collections.Generic.List<WorkOrderHistoryForCompareReponse> result = null;
            try
            {
                // The request only needs PwoId to be set. PwhId is passed as it stands, possibly
                // empty.
                if (_workOrderDetails != null && !string.IsNullOrWhiteSpace(_workOrderDetails.PwoId))
                {
                    var request = new GetFluidAnalysisHistoricalDataRequest
                    {
                        WorkOrderId = _workOrderDetails.PwoId, 
                        WorkOrderHistoryId = _workOrderDetails.PwhId
                    };

                    result = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisHistoricalData(request, cancelToken);
                }
            }
                
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // History is applied only when there are both readings and parameters to attach them
            // to. SetCurrentReadings still runs afterwards in every case.
            if (result != null && result.Any() && ParametersList != null && ParametersList.Any())
            {
                // Readings are sorted newest first and grouped by completion date. Because
                // grouping keeps the order of first appearance, group 0 holds the latest date's
                // readings and group 1 the next older. groupedData is a deferred query, so each
                // ElementAt and Count below re-runs the sort and grouping over result.
                var groupedData = result.OrderByDescending(y => y.CompletedDate).GroupBy(x => x.CompletedDate);
                // The latest date and its flag are written back onto the shared work order view
                // model, not just onto this tab.
                _workOrderDetails.LastHistoricalReadingDate = groupedData.ElementAt(0).Key;
                _workOrderDetails.HasLastHistoricalReading = true;

                // The date is formatted as day-month-year with dashes and then prefixed for the
                // column header. A null date leaves the header empty.
                LastHistoricalReadingDateString = _workOrderDetails.LastHistoricalReadingDate.HasValue ? _workOrderDetails.LastHistoricalReadingDate.Value.ToString("dd-MM-yyyy") : string.Empty;
                if (!string.IsNullOrWhiteSpace(LastHistoricalReadingDateString))
                {
                    LastHistoricalReadingDateString = $"PREVIOUS READINGS FOR {LastHistoricalReadingDateString}";
                }

                //Get latest history
                foreach (var item in groupedData.ElementAt(0))
                {
                    // Readings whose CtvId has no parameter in the list are skipped. Only
                    // parameters loaded by GetFluidAnalysisParameters receive history.
                    var parameter = ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                    if (parameter == null)
                    {
                        continue;
                    }

                    parameter.LastHistoricalReading = item.Value;
                    parameter.LastReadingConditionColor = SetColorForHistoricalReading(parameter, item.Value);
                }

                //Get Second last history
                if (groupedData.Count() > 1)
                {
                    // The second column is filled only when at least two distinct completion dates
                    // exist. Otherwise its date, flag and header keep their previous values.
                    _workOrderDetails.SecondLastHistoricalReadingDate = groupedData.ElementAt(1).Key;
                    _workOrderDetails.HasSecondLastHistoricalReading = true;

                    foreach (var item in groupedData.ElementAt(1))
                    {
                        var parameter = ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                        if (parameter == null)
                        {
                            continue;
                        }

                        parameter.SecondLastHistoricalReading = item.Value;
                        parameter.SecondLastReadingConditionColor = SetColorForHistoricalReading(parameter, item.Value);
                    }

                    SecondLastHistoricalReadingDateString = _workOrderDetails.SecondLastHistoricalReadingDate.HasValue ? _workOrderDetails.SecondLastHistoricalReadingDate.Value.ToString("dd-MM-yyyy") : string.Empty;
                    if (!string.IsNullOrWhiteSpace(SecondLastHistoricalReadingDateString))
                    {
                        SecondLastHistoricalReadingDateString = $"PREVIOUS READINGS FOR {SecondLastHistoricalReadingDateString}";
                    }
                }
            }

            //Get Current Reading
            SetCurrentReadings();
        }

        /// <summary>
        /// Returns the colour of the band a reading falls in, or null. It returns null when there
        /// are no bands, the value is null, no band matches, or the matched band is missing. There
        /// are three cases: both range limits set, only a minimum set, or only a maximum set. In
        /// every case bands are tried in FromValue order and the first match wins.
        /// </summary>
        private string SetColorForHistoricalReading(CBMTaskParameterValueViewModel item, decimal? value)
        {
            // Scale factor that turns a ratio into a percentage for the minimum-only and
            // maximum-only cases.
            int set = 100;
            if (_standardValues != null && _standardValues.Any() && value.HasValue)
            {
                if (item.MaximumRange != null && item.MinimumRange != null)
                {
                    // With both limits set, a reading outside them takes the colour of the band
                    // described "Unacceptable". If no such band exists, the result is null.
                    var diff = Convert.ToDecimal(item.MaximumRange - item.MinimumRange);
                    var unAcceptable = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unacceptable");
                    //Unacceptable
                    if (value < item.MinimumRange || value > item.MaximumRange)
                    {
                        return unAcceptable?.ConditionColor;
                    }

                    foreach (var x in _standardValues)
                    {
                        // Each band maps to two windows measured inward from each end of the
                        // range, a lower one from the minimum and an upper one from the maximum.
                        // Example: minimum 10, maximum 30 (diff 20) and a band from 40 to 60 give
                        // a lower window [18, 22) and an upper window (18, 22]. A reading of 20
                        // therefore returns that band's colour.
                        Decimal minValue = Convert.ToDecimal(item.MinimumRange) + diff * (100 - Convert.ToDecimal(x.ToValue)) / 100;
                        Decimal minSecondValue = Convert.ToDecimal(item.MinimumRange) + diff * (100 - Convert.ToDecimal(x.FromValue)) / 100;
                        Decimal maxFirstValue = Convert.ToDecimal(item.MaximumRange) - diff * (100 - Convert.ToDecimal(x.FromValue)) / 100;
                        Decimal maxSecondvalue = Convert.ToDecimal(item.MaximumRange) - diff * (100 - Convert.ToDecimal(x.ToValue)) / 100;

                        if ((value >= minValue && value < minSecondValue) || (value > maxFirstValue && value <= maxSecondvalue))
                        {
                            return x.ConditionColor;
                        }
                    }
                }
                else
                {
                    // A zero minimum with a zero reading sets the item's own SortOrder to the
                    // "Unsatisfactory" band and returns that band's colour. That lookup throws if
                    // no band has that description.
                    if (item.MinimumRange != null && item.MinimumRange == 0 && value == 0)
                    {
                        var unSatisfactory = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                        item.SortOrder = unSatisfactory.SortOrder;
                        return unSatisfactory.ConditionColor;
                    }

                    else if (item.MinimumRange != null)
                    {
                        // With only a minimum, the reading becomes its percentage above that
                        // minimum, or the raw value when the minimum is 0. Example: minimum 50 and
                        // reading 60 give val 20. Anything at or above the Good band's FromValue
                        // is Good; otherwise the first band with FromValue <= val < ToValue wins.
                        var val = item.MinimumRange != 0 ? ((value - item.MinimumRange) / item.MinimumRange) * set : value;
                        var badGood = _standardValues.FirstOrDefault(x => x.TcmDescription == "Good");

                        if (val != null && badGood != null && val >= badGood.FromValue)
                        {
                            return badGood.ConditionColor;
                        }

                        foreach (var x in _standardValues)
                        {
                            if (val != null && val >= x.FromValue && val < x.ToValue)
                            {
                                return x.ConditionColor;
                            }
                        }
                    }
                    else if (item.MaximumRange != null)
                    {
                        // Same zero-with-zero case for a maximum-only parameter: the item's sort
                        // order is changed directly and the band's colour is returned.
                        if (item.MaximumRange == 0 && value == 0)
                        {
                            var unSatisfactory = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                            item.SortOrder = unSatisfactory.SortOrder;
                            return unSatisfactory.ConditionColor;
                        }
                        else
                        {
                            // With only a maximum, the reading becomes its percentage of that
                            // maximum, or 100 plus the value when the maximum is 0. Example:
                            // maximum 200 and reading 150 give val 75. Anything at or below the
                            // Good band's ToValue is Good; otherwise the first band with FromValue
                            // < val <= ToValue wins.
                            var val = item.MaximumRange != 0 ? (value / item.MaximumRange) * set : set + value;
                            var badGood = _standardValues.FirstOrDefault(x => x.TcmDescription == "Good");

                            if (val != null && badGood != null && val <= badGood.ToValue)
                            {
                                return badGood.ConditionColor;
                            }

                            foreach (var x in _standardValues)
                            {
                                if (val != null && val > x.FromValue && val <= x.ToValue)
                                {
                                    return x.ConditionColor;
                                }
                            }
                        }
                    }
                }
            }

            // Also reached when neither limit is set, or when no band window or range contains the
            // value.
            return null;
        }

        /// <summary>
        /// Colours the current reading of each parameter that has a saved value on the work order.
        /// This runs after GetFluidAnalysisParameters has filled CurrentReading, so here the colour
        /// is what is new.
        /// </summary>
        private void SetCurrentReadings()
        {
            // Nothing is coloured when the parameter list was never built or the work order
            // carries no saved CBM values.
            if (ParametersList == null || _workOrderDetails?.Entity?.WorkOrderHistoryCBMValues == null)
            {
                return;
            }

            foreach (var item in ParametersList)
            {
                var historyItem = _workOrderDetails.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.CtvId);
                // This is the first parameter with the same CtvId, which is item itself when
                // CtvIds are unique.
                var parameter = ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                if (historyItem != null && historyItem.PhcValue.HasValue)
                {
                    parameter.CurrentReading = historyItem.PhcValue;
                    parameter.ConditionColor = SetColorForHistoricalReading(parameter, historyItem.PhcValue);
                }
            }
        }

        /// <summary>
        /// Child view models are released before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupObjects();
            base.Cleanup();
        }

        /// <summary>
        /// Fields are cleared directly, not through the property setters, so no change
        /// notifications are raised during teardown.
        /// </summary>
        private void CleanupObjects()
        {
            if (_workOrderDetails != null)
            {
                // The work order view model came from the caller, but it is cleaned up here, so
                // the caller should not reuse it after this tab is cleaned up.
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

            if (_selectedVessel != null)
            {
                // Only the reference is dropped; the vessel item itself is not cleaned up.
                _selectedVessel = null;
            }
        }

        #endregion
    }
}

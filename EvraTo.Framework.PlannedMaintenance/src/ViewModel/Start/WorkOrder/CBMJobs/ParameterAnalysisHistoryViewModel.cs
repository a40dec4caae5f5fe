/*
 * Loads and shows the history of a condition-based monitoring work order: rank man-hours,
 * triggered jobs, condition bands, measured parameters and the two latest earlier readings, each
 * reading coloured by the band it falls in. The constructor copies the rank data, then starts
 * RefreshDetails without awaiting it. That method loads triggered jobs and condition bands
 * together, then parameters, then historical readings (which also colour the current readings),
 * then the vessel configuration. StandardValues is shared state: the parameter collection receives
 * it and every colour lookup reads it, so it must be loaded before those later steps. Commands
 * toggle two panels, open the reschedule history and open an HSE assessment whose route depends on
 * the vessel configuration.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Language;
using ViewModelBase = EvraTo.Framework.Common.Module.ViewModelBase;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    public class ParameterAnalysisHistoryViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Vessel passed in by the caller; it supplies the identifier for the configuration lookup
        /// and is copied onto each triggered job.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Set only by GetVesselConfigurationDetails, the last load step, so it stays false until
        /// that step finishes; it chooses which HSE assessment screen ViewRWDHseAssessment opens.
        /// </summary>
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        private bool _isStandardValuesVisible;
        private ViewModelBase.ReportWorkOrderViewModel _workOrderDetail;
        private SpecialisedObservableCollection<ViewModelBase.WorkOrderRankViewModel> _rankDetails;
        private SpecialisedObservableCollection<ViewModelBase.JobsToTriggerViewModel> _triggeredJobs;
        private SpecialisedObservableCollection<ViewModelBase.CBMTaskConditionViewModel> _standardValues;
        /// <summary>
        /// Chart data built from the ordered condition bands for the three fluid-analysis
        /// monitoring types; for any other type it is an empty collection.
        /// </summary>
        private BaseStackMeasurementCollection _standardThresholdList;
        private FuelOilSourceCollectionViewModel _parametersList;
        private string _lastHistoricalReadingDateString;
        private string _secondLastHistoricalReadingDateString;
        private ViewModelBase.FluidAnalysisDetailsViewModel _fluidAnalysisDetail;
        /// <summary>
        /// Sum of ManHours over the work order ranks; left null when the work order has no ranks.
        /// </summary>
        private float? _totalManHours;
        private RelayCommand _toggleStandardValuesCommand, _toggleJobDetailsCommand;
        #endregion
        #region Properties
        #region Visibility

        /// <summary>
        /// Sets and gets the IsStandardValuesVisible property.
        /// </summary>
        public bool IsStandardValuesVisible
        {
            get { return _isStandardValuesVisible; }
            set { Set(() => this.IsStandardValuesVisible, ref _isStandardValuesVisible, value); }
        }

        /// <summary>
        /// Starts true, so the job details panel is shown until the user toggles it.
        /// </summary>
        private bool _isJobDetailsVisible = true;
        /// <summary>
        /// Sets and gets the IsJobDetailsVisible property.
        /// </summary>
        public bool IsJobDetailsVisible
        {
            get { return _isJobDetailsVisible; }
            set { Set(() => this.IsJobDetailsVisible, ref _isJobDetailsVisible, value); }
        }
        #endregion

        #region Entity
        /// <summary>
        /// Sets and gets the WorkOrderDetail property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ViewModelBase.ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => this.WorkOrderDetail, ref _workOrderDetail, value); }
        }

        /// <summary>
        /// Sets and gets the RankDetails property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public SpecialisedObservableCollection<ViewModelBase.WorkOrderRankViewModel> RankDetails
        {
            get { return _rankDetails; }
            set { Set(() => this.RankDetails, ref _rankDetails, value); }
        }

        /// <summary>
        /// Sets and gets the TriggeredJobs property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public SpecialisedObservableCollection<ViewModelBase.JobsToTriggerViewModel> TriggeredJobs
        {
            get { return _triggeredJobs; }
            set { Set(() => this.TriggeredJobs, ref _triggeredJobs, value); }
        }

        /// <summary>
        /// Sets and gets the StandardValues property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public SpecialisedObservableCollection<ViewModelBase.CBMTaskConditionViewModel> StandardValues
        {
            get { return _standardValues; }
            set { Set(() => this.StandardValues, ref _standardValues, value); }
        }

        /// <summary>
        /// Sets and gets the StandardThresholdList property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public BaseStackMeasurementCollection StandardThresholdList
        {
            get { return _standardThresholdList; }
            set { Set(() => this.StandardThresholdList, ref _standardThresholdList, value); }
        }
        #endregion

        #region Other
        /// <summary>
        /// Sets and gets the ParametersList property.
        /// </summary>
        public FuelOilSourceCollectionViewModel ParametersList
        {
            get { return _parametersList; }
            set { Set(() => this.ParametersList, ref _parametersList, value); }
        }

        /// <summary>
        /// Sets and gets the LastHistoricalReadingDateString property.
        /// </summary>
        public string LastHistoricalReadingDateString
        {
            get { return _lastHistoricalReadingDateString; }
            set { Set(() => this.LastHistoricalReadingDateString, ref _lastHistoricalReadingDateString, value); }
        }

        /// <summary>
        /// Sets and gets the SecondLastHistoricalReadingDateString property.
        /// </summary>
        public string SecondLastHistoricalReadingDateString
        {
            get { return _secondLastHistoricalReadingDateString; }
            set { Set(() => this.SecondLastHistoricalReadingDateString, ref _secondLastHistoricalReadingDateString, value); }
        }

        /// <summary>
        /// Sets and gets the FluidAnalysisDetail property.
        /// </summary>
        public ViewModelBase.FluidAnalysisDetailsViewModel FluidAnalysisDetail
        {
            get { return _fluidAnalysisDetail; }
            set { Set(() => this.FluidAnalysisDetail, ref _fluidAnalysisDetail, value); }
        }

        /// <summary>
        /// Sets and gets the TotalManHours property.
        /// </summary>
        public float? TotalManHours
        {
            get { return _totalManHours; }
            set { Set(() => this.TotalManHours, ref _totalManHours, value); }
        }
        #endregion
        #endregion

        #region Commands
        #region Visibility
        public RelayCommand ToggleStandardValuesCommand
        {
            // Created on first access and then reused; Cleanup clears the field, so a later access
            // builds a new command.
            get { return _toggleStandardValuesCommand ?? (_toggleStandardValuesCommand = new RelayCommand(ToggleStandardValues, CanToggleStandardValues)); }
        }
        public RelayCommand ToggleJobDetailsCommand
        {
            get { return _toggleJobDetailsCommand ?? (_toggleJobDetailsCommand = new RelayCommand(ToggleJobDetails, CanToggleJobDetails)); }
        }
        #endregion

        #region Other Commands
        private RelayCommand _rescheduleWorkOrderCommand;
        public RelayCommand RescheduleWorkOrderCommand
        {
            // Enabled only while the work order exists and HasRescheduled is true.
            get { return _rescheduleWorkOrderCommand ?? (_rescheduleWorkOrderCommand = new RelayCommand(NavigateRescheduleHistory, CanNavigateRescheduleHistory)); }
        }

        private RelayCommand _viewRWDHseAssessmentCommand;
        public RelayCommand ViewRWDHseAssessmentCommand
        {
            // No CanExecute delegate is given, so the command is always enabled;
            // ViewRWDHseAssessment does nothing when there is no work order.
            get { return _viewRWDHseAssessmentCommand ?? (_viewRWDHseAssessmentCommand = new RelayCommand(ViewRWDHseAssessment)); }
        }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Parameterless constructor used by the designer; outside design mode it only runs the
        /// base constructor with a design context and loads nothing.
        /// </summary>
        public ParameterAnalysisHistoryViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                WorkOrderDetail = new ViewModelBase.ReportWorkOrderViewModel();

                // Sample rank so the designer shows one row with matching TotalManHours.
                var rank = new ViewModelBase.WorkOrderRankViewModel(new WorkOrderRank
                { Cost = 10, ManHours = 8, RankDescription = "2nd Officer", RankShortCode = "2nd Off" }, context);

                RankDetails = new SpecialisedObservableCollection<ViewModelBase.WorkOrderRankViewModel>(context);

                RankDetails.Add(rank);

                TotalManHours = 8;
            }
        }

        /// <summary>
        /// Runtime constructor: stores the work order and vessel, fills the rank rows, then starts
        /// the asynchronous loads.
        /// </summary>
        public ParameterAnalysisHistoryViewModel(INavigationContext context, ViewModelBase.ReportWorkOrderViewModel workOrderDetail,
           UserMenuItem selectedVessel)
            : base(context)
        {
            WorkOrderDetail = workOrderDetail;
            _selectedVessel = selectedVessel;

            // RankDetails is created only when ranks exist; otherwise it stays null, as does
            // TotalManHours.
            if (this.WorkOrderDetail != null && WorkOrderDetail.Entity != null && WorkOrderDetail.Entity.WorkOrderRanks != null && WorkOrderDetail.Entity.WorkOrderRanks.Any())
            {
                this.RankDetails = new SpecialisedObservableCollection<ViewModelBase.WorkOrderRankViewModel>(NavigationContext, WorkOrderDetail.Entity.WorkOrderRanks.Select(x => new ViewModelBase.WorkOrderRankViewModel(x, NavigationContext)));
                this.TotalManHours = WorkOrderDetail.Entity.WorkOrderRanks.Sum(x => x.ManHours);
            }

            // The task is discarded rather than awaited, so the constructor returns before loading
            // ends and the bound properties fill in as each step completes.
            var _ = RefreshDetails();
        }
        #endregion

        #region Methods

        #region LoadDetails
        /// <summary>
        /// Runs the load steps in an order the data requires: parameters need StandardValues from
        /// GetStandardThresholdValues, and historical readings need the ParametersList built from
        /// them.
        /// </summary>
        private async Task RefreshDetails()
        {
            AddIsBusy();
            // The previous token is released before a new one is created, and that single token is
            // passed to every step of this load.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // Triggered jobs and condition bands do not depend on each other, so they load
                // concurrently and the next step waits for both.
                await Task.WhenAll(
                    this.GetTriggeredWorkOrderDetail(token),
                    this.GetStandardThresholdValues(token)
                );

                await this.GetFluidAnalysisParameters(token);
                await this.GetFluidAnalysisHistoricalReadings(token);

                // Runs last, so the risk assessment flag is unavailable while the readings are
                // still loading.
                await GetVesselConfigurationDetails(token);
            }
            finally
            {
                // In finally so the busy marker added above is removed even if a step throws.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Sets the risk assessment flag from the configuration of the selected vessel; with no
        /// vessel or a blank identifier the flag keeps its current value.
        /// </summary>
        private async Task GetVesselConfigurationDetails(CancellationToken cancellationToken)
        {
            try
            {
                if (this._selectedVessel != null && !String.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    var vesselConfiguration = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(_selectedVessel.Identifier, cancellationToken);
                    // A null configuration counts as not allowing risk assessment.
                    this._pmsWorkOrdersCanUseRiskAssessment = vesselConfiguration != null && vesselConfiguration.PMSWorkOrdersCanUseRiskAssessment;
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Loads the condition bands for the scheduled task, and for the three fluid-analysis types
        /// also orders them and turns them into chart data. A cancelled request leaves
        /// standardValues null, so the code after the try still runs and yields empty results.
        /// </summary>
        private async Task GetStandardThresholdValues(CancellationToken cancelToken)
        {
            List<CBMTaskCondition> standardValues = null;

            try
            {
                if (this.WorkOrderDetail != null && !String.IsNullOrWhiteSpace(this.WorkOrderDetail.PstId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(this.WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // For other monitoring types the bands keep the order the service returned; if none
            // came back, StandardValues keeps its earlier value.
            if (standardValues != null && standardValues.Any())
            {
                this.StandardValues = new SpecialisedObservableCollection<ViewModelBase.CBMTaskConditionViewModel>(NavigationContext, standardValues.Select(x => new ViewModelBase.CBMTaskConditionViewModel(x, NavigationContext)));
            }
            if (WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil) ||
                WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.Phosphate) ||
                WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.Water_Distillate))
            {
                //Calculate Red;Green;Amber Percentage Range based on Order.
                this.StandardValues = new SpecialisedObservableCollection<ViewModelBase.CBMTaskConditionViewModel>(NavigationContext, (standardValues ?? new List<CBMTaskCondition>()).Select(x => new ViewModelBase.CBMTaskConditionViewModel(x, NavigationContext)).OrderBy(y => y.FromValue));
                // A new chart collection replaces any earlier one each time this runs.
                this.StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);

                var stats = new List<MeasurementStats>();

                if (this.StandardValues != null && this.StandardValues.Any())
                {
                    // Every band becomes one chart entry. The first gets a fixed 10 and an empty
                    // label, each middle band gets the gap from its FromValue to the next band's
                    // FromValue with a label of its own FromValue plus "%", and the last gets a
                    // fixed 10. Example with FromValues 0, 25, 60, 90: entries 10 "", 35 "25%", 30
                    // "60%", 10 "90%".
                    int standardCount = this.StandardValues.Count;
                    for (int i = 0; i < standardCount; i++)
                    {
                        if (i == 0)
                        {
                            stats.Add(new MeasurementStats(this.StandardValues[i].TcmDescription, 10, String.Empty, this.StandardValues[i].ConditionColor, false, true));
                        }
                        else
                        {
                            if (i < standardCount - 1)
                            {
                                // FromValue is converted to a whole number, so fractional band
                                // limits lose their fraction in both the gap and the label.
                                int delta = Convert.ToInt32(this.StandardValues[i + 1].FromValue) - Convert.ToInt32(this.StandardValues[i].FromValue);
                                int statNameValue = Convert.ToInt32(this.StandardValues[i].FromValue);
                                stats.Add(new MeasurementStats(this.StandardValues[i].TcmDescription, delta, statNameValue + "%", this.StandardValues[i].ConditionColor, false, true));
                            }
                            else if (i == standardCount - 1)
                            {
                                int statNameValue = Convert.ToInt32(this.StandardValues[i].FromValue);
                                stats.Add(new MeasurementStats(this.StandardValues[i].TcmDescription, 10, statNameValue + "%", this.StandardValues[i].ConditionColor, false, true));
                            }
                        }
                    }
                }

                this.StandardThresholdList.Cleanup();
                // Marks as selected the entry whose StatName equals the description of the
                // satisfactory condition, or none if no entry matches.
                StandardThresholdList.SetData(stats, stats.FirstOrDefault(x => x.StatName == EnumsHelper.GetDescription(CbmStandardCondition._Satisfactory)));
            }
            else
            {
                this.StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
            }
        }

        /// <summary>
        /// Loads the jobs triggered by this work order; it needs both the history and work order
        /// identifiers. TriggeredJobs is always replaced, with an empty collection when nothing was
        /// loaded or the request was cancelled.
        /// </summary>
        private async Task GetTriggeredWorkOrderDetail(CancellationToken cancelToken)
        {
            List<JobsToTrigger> jobsData = null;

            try
            {
                if (this.WorkOrderDetail != null && !String.IsNullOrWhiteSpace(this.WorkOrderDetail.PwhId) && !String.IsNullOrWhiteSpace(this.WorkOrderDetail.PwoId))
                {
                    jobsData = await VMService.DataService.VesselPMSService.GetTriggeredWorkOrders(WorkOrderDetail.PwhId, WorkOrderDetail.PwoId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }


            if (jobsData != null && jobsData.Any())
            {
                this.TriggeredJobs = new SpecialisedObservableCollection<ViewModelBase.JobsToTriggerViewModel>(NavigationContext,
                    jobsData.Select(x => new ViewModelBase.JobsToTriggerViewModel(x, NavigationContext) { SelectedVessel = _selectedVessel }));
            }
            else
            {
                this.TriggeredJobs = new SpecialisedObservableCollection<ViewModelBase.JobsToTriggerViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Loads the measured parameters of this work order history and builds ParametersList from
        /// them with the condition bands loaded earlier. It needs both the task and history
        /// identifiers.
        /// </summary>
        private async Task GetFluidAnalysisParameters(CancellationToken cancelToken)
        {
            FluidAnalysisDetails result = null;

            try
            {
                if (this.WorkOrderDetail != null && !String.IsNullOrWhiteSpace(this.WorkOrderDetail.PstId) && !String.IsNullOrWhiteSpace(this.WorkOrderDetail.PwhId))
                {
                    var request = new GetCbmHistoryParameterDetailsRequest
                    {
                        WorkOrderhistoryId = this.WorkOrderDetail.PwhId,
                        ScheduleTaskId = this.WorkOrderDetail.PstId
                    };
                    result = await VMService.DataService.VesselServiceCoreAPI.GetCbmHistoryParameterDetails(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (result != null)
            {
                // FluidAnalysisDetail is set whenever a result arrives, even when the result has
                // no parameters.
                this.FluidAnalysisDetail = new ViewModelBase.FluidAnalysisDetailsViewModel(result, NavigationContext);

                if (result.Parameters != null && result.Parameters.Any())
                {
                    // The collection receives the condition bands that were loaded earlier, or an
                    // empty list when none were loaded.
                    this.ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, true, StandardValues != null ? StandardValues.ToList() : new List<ViewModelBase.CBMTaskConditionViewModel>());
                    // With a result but no parameters, ParametersList is not replaced, so it stays
                    // null on a first load and the historical step then skips its request.
                    this.ParametersList.AddRange(result.Parameters.Select(x => new ViewModelBase.CBMTaskParameterValueViewModel(x, NavigationContext)));
                }
            }
            else
            {
                // When no result arrives, an empty parameter collection built from this view
                // model's ID is used, so the historical step also finds no parameters.
                this.ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, this.ID);
            }
        }

        /// <summary>
        /// Fetches earlier readings of this work order and writes the newest and second-newest date
        /// groups onto the matching parameters with a band colour, then colours the current
        /// readings. It needs a non-empty ParametersList, so it must follow
        /// GetFluidAnalysisParameters.
        /// </summary>
        private async Task GetFluidAnalysisHistoricalReadings(CancellationToken cancelToken)
        {
            // A second busy marker, nested inside the one held by RefreshDetails and removed in
            // its own finally.
            AddIsBusy();

            List<WorkOrderHistoryForCompareReponse> result = null;

            try
            {
                if (this.WorkOrderDetail != null && !String.IsNullOrWhiteSpace(this.WorkOrderDetail.PwoId) && this.ParametersList != null && this.ParametersList.Any())
                {
                    var request = new GetFluidAnalysisHistoricalDataRequest()
                    {
                        WorkOrderId = WorkOrderDetail.PwoId,
                        WorkOrderHistoryId = WorkOrderDetail.PwhId
                    };
                    result = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisHistoricalData(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any() && this.ParametersList != null && this.ParametersList.Any())
            {
                // Sorting by date descending before GroupBy makes group 0 the newest date and
                // group 1 the next, because GroupBy keeps the order in which keys first appear.
                // Example: three readings on a later day and two on an earlier one give group 0
                // with three items and group 1 with two.
                var groupedData = result.OrderByDescending(y => y.CompletedDate).GroupBy(x => x.CompletedDate);

                this.WorkOrderDetail.LastHistoricalReadingDate = groupedData.ElementAt(0).Key;
                this.WorkOrderDetail.HasLastHistoricalReading = true;
                // The date is shown as day-month-year and then given an upper-case prefix; a null
                // date leaves the string empty and unprefixed.
                this.LastHistoricalReadingDateString = this.WorkOrderDetail.LastHistoricalReadingDate.HasValue ? this.WorkOrderDetail.LastHistoricalReadingDate.Value.ToString("dd-MM-yyyy") : string.Empty;
                if (!string.IsNullOrWhiteSpace(LastHistoricalReadingDateString)) LastHistoricalReadingDateString = "Previous readings for".ToUpper() + " " + LastHistoricalReadingDateString;

                // Readings are matched to parameters by CtvId; a reading with no matching
                // parameter is skipped.
                foreach (var item in groupedData.ElementAt(0))
                {
                    ViewModelBase.CBMTaskParameterValueViewModel parameter = this.ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                    if (parameter == null) continue;
                    parameter.LastHistoricalReading = item.Value;
                    parameter.LastReadingConditionColor = GetColorForHistoricalReading(parameter, item.Value);
                }

                // Only the two newest date groups are used; older groups are ignored.
                if (groupedData.Count() > 1)
                {
                    this.WorkOrderDetail.SecondLastHistoricalReadingDate = groupedData.ElementAt(1).Key;
                    this.WorkOrderDetail.HasSecondLastHistoricalReading = true;

                    foreach (var item in groupedData.ElementAt(1))
                    {
                        ViewModelBase.CBMTaskParameterValueViewModel parameter = this.ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                        if (parameter == null) continue;
                        parameter.SecondLastHistoricalReading = item.Value;

                        parameter.SecondLastReadingConditionColor = GetColorForHistoricalReading(parameter, item.Value);
                    }
                    this.SecondLastHistoricalReadingDateString = this.WorkOrderDetail.SecondLastHistoricalReadingDate.HasValue ? this.WorkOrderDetail.SecondLastHistoricalReadingDate.Value.ToString("dd-MM-yyyy") : string.Empty;
                    if (!string.IsNullOrWhiteSpace(SecondLastHistoricalReadingDateString)) SecondLastHistoricalReadingDateString = "Previous readings for".ToUpper() + " " + SecondLastHistoricalReadingDateString;
                }
            }
            // Runs even when no history was found, so current readings are coloured in every case
            // where ParametersList exists.
            SetCurrentReadings();
        }

        /// <summary>
        /// Returns the colour of the condition band a reading falls in, or null when there are no
        /// bands, no value, or no band matches. How the band is chosen depends on whether the
        /// parameter has a minimum, a maximum or both; with neither it returns null.
        /// </summary>
        private string GetColorForHistoricalReading(ViewModelBase.CBMTaskParameterValueViewModel item, decimal? value)
        {
            // Multiplier that turns a ratio into a percentage for comparison with band FromValue
            // and ToValue.
            var JobIntervalCountThreshold = 100;
            if (this._standardValues != null && this._standardValues.Any() && value.HasValue)
            {
                if (item.MaximumRange != null && item.MinimumRange != null)
                {
                    // With both limits set, any value outside them gets the "Unacceptable" band;
                    // inside them the first band whose mirrored window holds the value wins (see
                    // IsValueOutOfStandardRange).
                    if ((value < item.MinimumRange) || (value > item.MaximumRange))
                    {
                        return this._standardValues.FirstOrDefault(x => x.TcmDescription == "Unacceptable")?.ConditionColor;
                    }
                    else if (this._standardValues.Any(standard => this.IsValueOutOfStandardRange(item, standard, value)))
                    {
                        return this._standardValues.FirstOrDefault(standard => this.IsValueOutOfStandardRange(item, standard, value)).ConditionColor;
                    }
                }
                else if (item.MinimumRange != null)
                {
                    // A minimum of zero with a reading of zero writes the "Unsatisfactory" sort
                    // order onto the parameter and returns that band's colour.
                    if (item.MinimumRange == 0 && value == 0)
                    {
                        // StandardValues is the property over the same collection as
                        // _standardValues.
                        var value_ = this.StandardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                        item.SortOrder = value_.SortOrder;

                        return value_.ConditionColor;
                    }

                    //Calculate percentage
                    var percentage = ((item.MinimumRange == 0) ? value : (((value - item.MinimumRange) / item.MinimumRange) * JobIntervalCountThreshold));
                    if (percentage == null)
                    {
                        return null;
                    }

                    //Match existing standard value
                    var standardGoodValue = this._standardValues.FirstOrDefault(x => x.TcmDescription == "Good");
                    // Any percentage at or above the "Good" band's FromValue gets that band, even
                    // beyond its ToValue; otherwise the first band with FromValue <= percentage <
                    // ToValue is used.
                    if (standardGoodValue != null && percentage >= standardGoodValue.FromValue)
                    {
                        return standardGoodValue.ConditionColor;
                    }
                    else if (this._standardValues.Any(standard => percentage >= standard.FromValue && percentage < standard.ToValue))
                    {
                        return this._standardValues.FirstOrDefault(standard => percentage >= standard.FromValue && percentage < standard.ToValue).ConditionColor;
                    }
                }
                else if (item.MaximumRange != null)
                {
                    // A zero maximum with a zero reading takes the "Unsatisfactory" band and
                    // writes its sort order onto the parameter, as in the minimum-only case.
                    if (item.MaximumRange == 0 && value == 0)
                    {
                        var value_ = this.StandardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                        item.SortOrder = value_.SortOrder;

                        return value_.ConditionColor;
                    }

                    //Calculate percentage
                    var percentage = ((item.MaximumRange == 0) ? (JobIntervalCountThreshold + value) : ((value / item.MaximumRange) * JobIntervalCountThreshold));
                    if (percentage == null)
                    {
                        return null;
                    }

                    //Match existing standard value
                    var standardGoodValue = this._standardValues.FirstOrDefault(x => x.TcmDescription == "Good");
                    // At or below the "Good" band's ToValue the reading is good; otherwise the
                    // first band with FromValue < percentage <= ToValue is used, so here the upper
                    // bound is inclusive, unlike the minimum-only case.
                    if (standardGoodValue != null && percentage <= standardGoodValue.ToValue)
                    {
                        return standardGoodValue.ConditionColor;
                    }
                    else if (this._standardValues.Any(standard => percentage > standard.FromValue && percentage <= standard.ToValue))
                    {
                        return this._standardValues.FirstOrDefault(standard => percentage > standard.FromValue && percentage <= standard.ToValue).ConditionColor;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Maps a band's percentage limits onto the parameter's range from both ends and reports
        /// whether the value lies in either window. Only called when both limits are set. Returns
        /// false for a missing value, parameter or band.
        /// </summary>
        private bool IsValueOutOfStandardRange(ViewModelBase.CBMTaskParameterValueViewModel item, ViewModelBase.CBMTaskConditionViewModel standard, decimal? value)
        {
            if (!value.HasValue || item == null || standard == null)
            {
                return false;
            }

            decimal range = Convert.ToDecimal(item.MaximumRange - item.MinimumRange);
            // Lower window is [min + range*(100-To)/100, min + range*(100-From)/100); upper window
            // is (max - range*(100-From)/100, max - range*(100-To)/100]. Example: range 0 to 100
            // and band 60 to 80 give [20, 40) and (60, 80], so 30 or 70 match and 50 does not.
            decimal standardToConvertedValue = Convert.ToDecimal(item.MinimumRange) + ((range * (100 - Convert.ToDecimal(standard.ToValue))) / 100);
            decimal standardFromConvertedValue = Convert.ToDecimal(item.MinimumRange) + ((range * (100 - Convert.ToDecimal(standard.FromValue))) / 100);
            decimal maximumToConvertedValue = Convert.ToDecimal(item.MaximumRange) - ((range * (100 - Convert.ToDecimal(standard.FromValue))) / 100);
            decimal maximumFromConvertedValue = Convert.ToDecimal(item.MaximumRange) - ((range * (100 - Convert.ToDecimal(standard.ToValue))) / 100);

            if ((value >= standardToConvertedValue && value < standardFromConvertedValue) || (value > maximumToConvertedValue && value <= maximumFromConvertedValue))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Colours each parameter's current reading taken from the work order's CBM values, matched
        /// by CtvId; parameters with no reading or a null value keep their current state.
        /// </summary>
        private void SetCurrentReadings()
        {
            if (ParametersList == null) return;

            foreach (ViewModelBase.CBMTaskParameterValueViewModel item in ParametersList)
            {
                // This reads WorkOrderDetail.Entity without a check, so it relies on the work
                // order and its entity being set.
                var currentReading = WorkOrderDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.CtvId);
                // This finds the first list entry with the same CtvId, which is item itself unless
                // CtvIds repeat.
                var parameter = this.ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);

                if (currentReading != null && currentReading.PhcValue != null && parameter != null)
                {
                    parameter.CurrentReading = currentReading.PhcValue;
                    parameter.ConditionColor = GetColorForHistoricalReading(parameter, currentReading.PhcValue);
                }
            }
        }
        #endregion

        #region Commands
        #region RescheduleWorkorder

        private bool CanNavigateRescheduleHistory()
        {
            return this.WorkOrderDetail != null && this.WorkOrderDetail.HasRescheduled;
        }

        private void NavigateRescheduleHistory()
        {
            if (this.WorkOrderDetail != null)
            {
                // Any of the three random interval types counts as random, and that flag is passed
                // to the reschedule screen.
                bool isInRandomIntervalType = (this.WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RandomInterval)) ||
                    (this.WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RandomMonthInterval)) ||
                    this.WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RandomYearInterval);

                // Opens the reschedule detail for this work order and history; the false and null
                // arguments are passed unchanged on every call.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, this.WorkOrderDetail.PwoId, this.WorkOrderDetail.PwhId, false, isInRandomIntervalType, null);
            }
        }
        #endregion

        #region Visibility
        private bool CanToggleJobDetails()
        {
            return true;
        }

        private void ToggleJobDetails()
        {
            IsJobDetailsVisible = !IsJobDetailsVisible;
        }

        private bool CanToggleStandardValues()
        {
            return true;
        }

        private void ToggleStandardValues()
        {
            this.IsStandardValuesVisible = !this.IsStandardValuesVisible;
        }
        #endregion

        #region RisKAssessment Commands

        /// <summary>
        /// Opens the HSE assessment in view mode. When the vessel allows risk assessment it opens
        /// the linked assessment keyed by history id and source types; otherwise, including before
        /// the configuration has loaded, it opens the planned maintenance view with this view
        /// model's ID as parent.
        /// </summary>
        private void ViewRWDHseAssessment()
        {
            if (this.WorkOrderDetail == null) { return; }
            else if (this._pmsWorkOrdersCanUseRiskAssessment)
            {
                var parameter = new PMSNavigationParameter
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    SourceId = WorkOrderDetail.PwhId,
                    SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.PMS_RWD_Workorder),
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.PMS_Workorder),
                    IsInViewMode = true
                };

                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, parameter);
            }
            else
            {
                var parameter = new PMSNavigationParameter
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    ParentId = this.ID,
                    IsInViewMode = true
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHSEAssessment(NavigationContext, parameter);
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Cleans up each child view model and collection and drops it, clears the command and
        /// vessel references, then runs the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (this._workOrderDetail != null)
            {
                this._workOrderDetail.Cleanup();
                this._workOrderDetail = null;
            }


            if (this._rankDetails != null)
            {
                this._rankDetails.Cleanup();
                this._rankDetails = null;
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

            if (this._rescheduleWorkOrderCommand != null)
            {
                this._rescheduleWorkOrderCommand = null;
            }

            if (this._selectedVessel != null)
            {
                this._selectedVessel = null;
            }

            if (this._viewRWDHseAssessmentCommand != null)
            {
                this._viewRWDHseAssessmentCommand = null;
            }
            if (this._toggleJobDetailsCommand != null)
            {
                this._toggleJobDetailsCommand = null;
            }
            if (this._toggleStandardValuesCommand != null)
            {
                this._toggleStandardValuesCommand = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}

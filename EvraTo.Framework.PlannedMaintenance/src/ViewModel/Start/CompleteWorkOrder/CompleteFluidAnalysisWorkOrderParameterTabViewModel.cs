/*
 * Backs the parameter-readings tab used while a fluid analysis work order is completed. It loads
 * condition thresholds for the scheduled task, wraps the supplied fluid analysis parameters for
 * editing, and marks each parameter with its last two historical readings and their condition
 * colours. Each Refresh stores the report view model it is given and starts a background load with
 * a fixed order: thresholds first, then the parameter list, which is handed the loaded thresholds,
 * then history, which needs that list. SetSave later copies the edited readings and detail
 * identifiers back into the report entity. ClearAllIsDirty resets change tracking on everything
 * the tab holds, and Cleanup releases all of it, including the report view model passed to
 * Refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CompleteWorkOrder
{
    public class
        CompleteFluidAnalysisWorkOrderParameterTabViewModel : TabItemViewModel<FluidAnalysisReportWorkOrderViewModel>
    {
        /// <summary>
        /// Callback supplied by the owner. It is handed to the parameter list as its ValuesChanged
        /// callback and dropped in Cleanup.
        /// </summary>
        private Action _raiseExternalChange;
        private string _vesselId;
        private string _workOrderId;
        /// <summary>
        /// When this is blank the threshold fetch makes no service call, and StandardValues keeps
        /// whatever it already held.
        /// </summary>
        private string _scheduleTaskId;
        /// <summary>
        /// History is fetched only when both this id and the work order id are non-blank.
        /// </summary>
        private string _workOrderHistoryId;
        /// <summary>
        /// Raw data from the constructor. InitialiseParametersData wraps it again on every load,
        /// and Cleanup only drops the reference.
        /// </summary>
        private FluidAnalysisDetails _fluidAnalysisData;
        private FluidAnalysisReportWorkOrderViewModel _reportWorkDoneDetail;
        /// <summary>
        /// Conditions are sorted ascending by FromValue. That order sizes the stacked threshold
        /// bar, and the colour lookup returns the first condition that matches.
        /// </summary>
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;
        private BaseStackMeasurementCollection _standardThresholdList;
        private FuelOilSourceCollectionViewModel _parametersList;
        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;
        private bool _isInEditMode;

        public FluidAnalysisReportWorkOrderViewModel ReportWorkDoneDetail
        {
            get => _reportWorkDoneDetail;
            set => Set(() => ReportWorkDoneDetail, ref _reportWorkDoneDetail, value);
        }
        
        public SpecialisedObservableCollection<CBMTaskConditionViewModel> StandardValues
        {
            get => _standardValues;
            set => Set(() => StandardValues, ref _standardValues, value);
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

        public bool IsInEditMode
        {
            get => _isInEditMode;
            set => Set(() => IsInEditMode, ref _isInEditMode, value);
        }

        /// <summary>
        /// Builds a tab titled PARAMETER READINGS that is not lazily loaded. With null parameters
        /// every identifier stays null, so both service fetches are skipped and only the supplied
        /// fluid analysis data is shown.
        /// </summary>
        public CompleteFluidAnalysisWorkOrderParameterTabViewModel(INavigationContext navigationContext, PMSNavigationParameter parameters, FluidAnalysisDetails fluidAnalysisData, Action raiseCommandChanges) : base(navigationContext, "PARAMETER READINGS", refreshOnIsActive: true, isLazyLoaded: false)
        {
            if (parameters != null)
            {
                _vesselId = parameters.VesselId;
                _workOrderId = parameters.WorkOrderId;
                _scheduleTaskId = parameters.ScheduleTaskId;
                _workOrderHistoryId = parameters.WorkOrderHistoryId;
                IsInEditMode = parameters.IsInEditMode;
            }
            
            _fluidAnalysisData = fluidAnalysisData;
            _raiseExternalChange = raiseCommandChanges;
        }

        /// <summary>
        /// Parameterless constructor built on a design-time navigation context and titled DETAILS.
        /// It leaves every identifier and data field null.
        /// </summary>
        public CompleteFluidAnalysisWorkOrderParameterTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),
            "DETAILS", refreshOnIsActive: true)
        {
        }

        public override void Refresh(FluidAnalysisReportWorkOrderViewModel parameter)
        {
            // Stored before the load starts, because the history step writes reading dates and
            // flags onto this object and SetSave writes into its Entity.
            ReportWorkDoneDetail = parameter;
            
            #pragma warning disable 4014
            GetTabDataAsync();
            #pragma warning restore 4014
        }
        
        private async Task GetTabDataAsync()
        {
            // The current token is released and a new one is taken, so each load runs on its own
            // token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            
            // Paired with RemoveIsBusy in the finally block, so the busy state is dropped even
            // when a step is cancelled or throws.
            AddIsBusy();
            
            try
            {
                // Thresholds are fetched first. The parameter list is built after them, so it can
                // receive the loaded StandardValues, and history is then applied to that list.
                await GetStandardThresholdValues(token);
                
                InitialiseParametersData();
                
                // Only OperationCanceledException is caught below. Any other exception ends the
                // unawaited task as faulted, after the busy state has been removed.
                await GetFluidAnalysisHistoricalReadings(token);
            }
            catch (OperationCanceledException ex)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the task's condition thresholds and builds StandardValues and the stacked
        /// threshold bar from them. If the id is blank, the call is cancelled or nothing comes
        /// back, both properties keep whatever an earlier load left in them.
        /// </summary>
        private async Task GetStandardThresholdValues(CancellationToken cancelToken)
        {
            List<CBMTaskCondition> standardValues = null;
            
            try
            {
                if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(_scheduleTaskId, cancelToken);
                }
            }
            catch (OperationCanceledException ex)
            {
                // ERROR. Suppress it and return.
            }
            
            if (standardValues != null && standardValues.Any())
            {
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext,
                    standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)).OrderBy(y => y.FromValue));
                
                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
                
                // Each condition becomes one segment. The first and last segments get a fixed
                // width of 10. A middle segment is as wide as the gap to the next FromValue and is
                // labelled with its own FromValue. With FromValues 0, 40, 70 and 90 the segments
                // are 10 with no label, 30 labelled 40%, 20 labelled 70% and 10 labelled 90%. A
                // single condition yields only the fixed-width first segment.
                var stats = new List<MeasurementStats>();
                
                if (StandardValues != null && StandardValues.Any())
                {
                    var standardCount = StandardValues.Count;
                    
                    for (int i = 0; i < standardCount; i++)
                    {
                        if (i == 0)
                        {
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10, "", StandardValues[i].ConditionColor, false, true));
                        }
                        else
                        {
                            if (i < standardCount - 1)
                            {
                                stats.Add(new MeasurementStats(StandardValues[i].TcmDescription,
                                    Convert.ToInt32(StandardValues[i + 1].FromValue) - Convert.ToInt32(StandardValues[i].FromValue),
                                    Convert.ToInt32(StandardValues[i].FromValue) + "%", StandardValues[i].ConditionColor,
                                    false, true));
                            }
                            else if (i == standardCount - 1)
                            {
                                stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 
                                    10, Convert.ToInt32(StandardValues[i].FromValue) + "%", StandardValues[i].ConditionColor, 
                                    false, true));
                            }
                        }
                    }
                }
                    
                StandardThresholdList.Cleanup();
                // The selected segment passed with the data is the one named with the description
                // of CbmStandardCondition.Good, or null when no condition carries that name.
                StandardThresholdList.SetData(stats, stats.FirstOrDefault(x => x.StatName == CbmStandardCondition.Good.GetDescription()));
            }
        }
        
        /// <summary>
        /// Applies the two most recent completed history entries to the parameters. Readings are
        /// grouped by CompletedDate, newest first. The first group fills the last reading and its
        /// colour on each parameter with the same CtvId, and the second group fills the
        /// second-last. Readings whose CtvId matches no parameter are skipped.
        /// </summary>
        private async Task GetFluidAnalysisHistoricalReadings(CancellationToken cancelToken)
        {
            List<WorkOrderHistoryForCompareReponse> result = null;
            
            try
            {
                // The request needs both ids. If either is blank, result stays null and the method
                // returns without touching any parameter.
                if (!string.IsNullOrWhiteSpace(_workOrderHistoryId) && !string.IsNullOrWhiteSpace(_workOrderId))
                {
                    var request = new GetFluidAnalysisHistoricalDataRequest
                    {
                        WorkOrderId = _workOrderId,
                        WorkOrderHistoryId = _workOrderHistoryId,
                    };
            
                    result = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisHistoricalData(request, cancelToken);
                }
            }
            catch (OperationCanceledException ex)
            {
                // ERROR. Suppress it and return.
            }
            
            // ParametersList must already be built, which is why this step runs after
            // InitialiseParametersData. With no parameters, nothing is applied.
            if (result != null && result.Any() && ParametersList != null && ParametersList.Any())
            {
                // group by completed date for historical
                var groupedData = result.OrderByDescending(y => y.CompletedDate).GroupBy(x => x.CompletedDate);
                
                // groupedData is a deferred query, so each ElementAt and Count call re-runs the
                // sort and grouping over result.
                ReportWorkDoneDetail.LastHistoricalReadingDate = groupedData.ElementAt(0).Key;
                ReportWorkDoneDetail.HasLastHistoricalReading = true;

                foreach (var item in groupedData.ElementAt(0))
                {
                    var parameter = ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                    if (parameter == null) continue;
                    parameter.LastHistoricalReading = item.Value;
                    parameter.LastReadingConditionColor = SetColorForHistoricalReading(parameter, item.Value);
                }
                
                // With only one completion date, the second-last fields and flag are left unset.
                if (groupedData.Count() > 1)
                {
                    ReportWorkDoneDetail.SecondLastHistoricalReadingDate = groupedData.ElementAt(1).Key;
                    ReportWorkDoneDetail.HasSecondLastHistoricalReading = true;

                    foreach (var item in groupedData.ElementAt(1))
                    {
                        var parameter = ParametersList.FirstOrDefault(x => x.CtvId == item.CtvId);
                        if (parameter == null) continue;
                        parameter.SecondLastHistoricalReading = item.Value;
                        parameter.SecondLastReadingConditionColor = SetColorForHistoricalReading(parameter, item.Value);
                    }
                }
            }
        }
        
        /// <summary>
        /// Picks the condition colour for a historical reading, using the parameter's range and the
        /// loaded conditions. It returns null when no conditions are loaded, the value is null, the
        /// parameter has neither limit, or no band matches. Conditions are looked up by the literal
        /// descriptions Good, Unacceptable and Unsatisfactory.
        /// </summary>
        private string SetColorForHistoricalReading(CBMTaskParameterValueViewModel item, decimal? value)
        {
            // Percentage scale used only when just one limit is set.
            int set = 100;
            
            string resultColor;
            
            if (_standardValues != null && _standardValues.Any() && value.HasValue)
            {
                decimal standardRange;
                CBMTaskConditionViewModel unacceptable;
                
                // When both limits are set, a value outside the range gets the Unacceptable
                // colour, or null if no condition has that description. A value inside the range
                // is tested against two bands per condition, one measured up from the minimum and
                // one measured down from the maximum.
                if (item.MaximumRange != null && item.MinimumRange != null)
                {
                    // get standard range
                    standardRange = Convert.ToDecimal(item.MaximumRange - item.MinimumRange);
                
                    unacceptable = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unacceptable");
                
                    // value either below min and above max
                    if (value < item.MinimumRange || value > item.MaximumRange)
                    {
                        resultColor = unacceptable?.ConditionColor;
                    
                        // break here
                        return resultColor;
                    }
                
                
                    // value i either below good range and above good range
                    foreach (var condition in _standardValues)
                    {
                        // With minimum 10, maximum 50 (range 40) and a condition from 40 to 70:
                        // the lower band runs from 10+40*30/100=22 up to, but not including,
                        // 10+40*60/100=34. The upper band runs from just above 50-40*60/100=26 up
                        // to 50-40*30/100=38.
                        var belowGoodStart = Convert.ToDecimal(item.MinimumRange) + standardRange * (100 - Convert.ToDecimal(condition.ToValue))/100;
                        var belowGoodEnd = Convert.ToDecimal(item.MinimumRange) + standardRange * (100 - Convert.ToDecimal(condition.FromValue))/100;
                        var aboveGoodStart = Convert.ToDecimal(item.MaximumRange) - standardRange * (100 - Convert.ToDecimal(condition.FromValue))/100;
                        var aboveGoodEnd = Convert.ToDecimal(item.MaximumRange) - standardRange * (100 - Convert.ToDecimal(condition.ToValue))/100;
                        
                        // The lower band includes its start and the upper band includes its end.
                        // Conditions are tried in FromValue order and the first band holding the
                        // value wins, so a value in overlapping bands goes to the earlier
                        // condition.
                        if ((value >= belowGoodStart && value < belowGoodEnd) || (value > aboveGoodStart && value <= aboveGoodEnd))
                        {
                            resultColor = condition.ConditionColor;
                    
                            // break here
                            return resultColor;
                        }
                    }
                }
                else
                {
                    if (item.MinimumRange != null)
                    {
                        // When the only limit is zero and the reading is zero, no percentage can
                        // be formed. In that case the "Unsatisfactory" sort order is written onto
                        // the parameter itself and its colour is returned.
                        if (item.MinimumRange == 0 && value == 0)
                        {
                            unacceptable = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                            item.SortOrder = unacceptable.SortOrder;
                            return unacceptable.ConditionColor;
                        }
                        else
                        {
                            // calculate
                            decimal? pValue = item.MinimumRange != 0 ? (value - item.MinimumRange) / item.MinimumRange * set : value;
                            CBMTaskConditionViewModel percentage = _standardValues.FirstOrDefault(x => x.TcmDescription == "Good");

                            // pValue is the reading as a percentage change from the minimum, or
                            // the raw value when the minimum is zero. With minimum 200, a reading
                            // of 250 gives (250-200)/200*100=25 and a reading of 150 gives -25.
                            if (pValue.HasValue)
                            {
                                // At or above Good's FromValue the reading is Good outright.
                                // Otherwise the first condition whose FromValue is at or below
                                // pValue and whose ToValue is above it is used.
                                if (percentage != null && pValue >= percentage.FromValue)
                                {
                                    resultColor = percentage.ConditionColor;

                                    // break here
                                    return resultColor;
                                }

                                foreach (var condition in _standardValues)
                                {
                                    if (pValue >= condition.FromValue && pValue < condition.ToValue)
                                    {
                                        resultColor = condition.ConditionColor;

                                        // break here
                                        return resultColor;
                                    }
                                }
                            }
                        }
                    }
                    else if (item.MaximumRange != null)
                    {
                        // Only a maximum is set. A zero reading against a zero maximum is handled
                        // like the zero-minimum case above, including the write of SortOrder onto
                        // the parameter.
                        if (item.MaximumRange == 0 && value == 0)
                        {
                            unacceptable = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");
                            item.SortOrder = unacceptable.SortOrder;
                            return unacceptable.ConditionColor;
                        }
                        else
                        {
                            // calculate
                            decimal? pValue = item.MaximumRange != 0 ? value / item.MaximumRange * set : set + value;
                            CBMTaskConditionViewModel percentage = _standardValues.FirstOrDefault(x => x.TcmDescription == "Good");

                            // pValue is the reading as a percentage of the maximum, or 100 plus
                            // the value when the maximum is zero. With maximum 50, a reading of 40
                            // gives 40/50*100=80 and a reading of 60 gives 120.
                            if (pValue.HasValue)
                            {
                                // At or below Good's ToValue the reading is Good outright.
                                // Otherwise the first condition with FromValue below pValue and
                                // ToValue at or above it is used, which reverses the open and
                                // closed ends used in the minimum branch.
                                if (percentage != null && pValue <= percentage.ToValue)
                                {
                                    resultColor = percentage.ConditionColor;

                                    // break here
                                    return resultColor;
                                }

                                foreach (var condition in _standardValues)
                                {
                                    if (pValue > condition.FromValue && pValue <= condition.ToValue)
                                    {
                                        resultColor = condition.ConditionColor;

                                        // break here
                                        return resultColor;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            resultColor = null;
            
            return resultColor;
        }

        /// <summary>
        /// Rebuilt on every load. The detail view model is recreated whenever data exists. The
        /// parameter list is recreated only when there are parameters, so otherwise a list from an
        /// earlier load stays. The list receives the loaded conditions as a list, or null when none
        /// were loaded, together with the owner's change callback.
        /// </summary>
        private void InitialiseParametersData()
        {
            if (_fluidAnalysisData != null)
            {
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(_fluidAnalysisData, NavigationContext);
                
                if (_fluidAnalysisData.Parameters != null && _fluidAnalysisData.Parameters.Any())
                {
                    ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, true, StandardValues != null && StandardValues.Any() ? StandardValues.ToList() : null)
                    {
                        ValuesChanged = _raiseExternalChange
                    };
                    // Each raw parameter is wrapped in its own view model. History and SetSave
                    // later work with these objects, matching them by CtvId.
                    ParametersList.AddRange(_fluidAnalysisData.Parameters.Select(x => new CBMTaskParameterValueViewModel(x, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Writes the tab's edits into ReportWorkDoneDetail. It dereferences ReportWorkDoneDetail
        /// and its Entity before any null check, so it expects Refresh to have supplied them.
        /// </summary>
        public void SetSave()
        {
            if (FluidAnalysisDetail != null)
            {
                ReportWorkDoneDetail.GrdId = FluidAnalysisDetail.GrdId;
                ReportWorkDoneDetail.CmpId = FluidAnalysisDetail.CmpId;
                ReportWorkDoneDetail.MlaSourceId = FluidAnalysisDetail.FuelOilSourceId;
            }

            if (ParametersList != null && ParametersList.Any())
            {
                if (ReportWorkDoneDetail.Entity.WorkOrderHistoryCBMValues == null)
                {
                    ReportWorkDoneDetail.Entity.WorkOrderHistoryCBMValues = new List<WorkOrderHistoryCBMValue>();
                }
                
                foreach (var item in ParametersList)
                {
                    if (item != null)
                    {
                        // An existing entry with the same CtvId gets only its value replaced, and
                        // its name, unit and limits keep what the entity already held. Otherwise a
                        // new entry is added with the parameter's name, unit and range.
                        if (ReportWorkDoneDetail != null && ReportWorkDoneDetail.Entity != null && ReportWorkDoneDetail.Entity.WorkOrderHistoryCBMValues != null && ReportWorkDoneDetail.Entity.WorkOrderHistoryCBMValues.Any(x => x.CtvId == item.CtvId))
                        {
                            ReportWorkDoneDetail.Entity.WorkOrderHistoryCBMValues.FirstOrDefault(x => x.CtvId == item.CtvId).PhcValue = item.CurrentReading;
                        }
                        else
                        {
                            ReportWorkDoneDetail.Entity.WorkOrderHistoryCBMValues.Add(new WorkOrderHistoryCBMValue()
                            {
                                CtvId = item.CtvId,
                                PhcValue = item.CurrentReading,
                                ParameterName = item.ParameterName,
                                PhcUnit = item.ParameterUnit,
                                MinimumValue = item.MinimumRange,
                                MaximumValue = item.MaximumRange,
                            });
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Resets change tracking on each condition and parameter item and then on their
        /// collections. It does the same for the threshold bar, the detail view model and the
        /// report view model, skipping any that are null.
        /// </summary>
        public void ClearAllIsDirty()
        {
            if (_standardThresholdList != null)
            {
                _standardThresholdList.ClearIsDirty();
            }
            
            if (_standardValues != null)
            {
                _standardValues.ToList().ForEach(x => x.ClearIsDirty());
                _standardValues.ClearIsDirty();
            }
            
            if (_parametersList != null)
            {
                _parametersList.ToList().ForEach(x => x.ClearIsDirty());
                _parametersList.ClearIsDirty();
            }

            if (_fluidAnalysisDetail != null)
            {
                _fluidAnalysisDetail.ClearIsDirty();
            }
            
            if (_reportWorkDoneDetail != null)
            {
                _reportWorkDoneDetail.ClearIsDirty();
            }
        }
        
        /// <summary>
        /// Calls Cleanup on every child view model and nulls its field, including the report view
        /// model received through Refresh. The raw data is only dropped, not cleaned, and
        /// base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_fluidAnalysisData != null)
            {
                _fluidAnalysisData = null;
            }

            if (_standardThresholdList != null)
            {
                _standardThresholdList.Cleanup();
                _standardThresholdList = null;
            }
            
            if (_standardValues != null)
            {
                _standardValues.Cleanup();
                _standardValues = null;
            }
            
            if (_parametersList != null)
            {
                _parametersList.Cleanup();
                _parametersList = null;
            }
            
            if (_fluidAnalysisDetail != null)
            {
                _fluidAnalysisDetail.Cleanup();
                _fluidAnalysisDetail = null;
            }
            
            if (_reportWorkDoneDetail != null)
            {
                _reportWorkDoneDetail.Cleanup();
                _reportWorkDoneDetail = null;
            }

            _raiseExternalChange = null;
            
            base.Cleanup();
        }
    }
}

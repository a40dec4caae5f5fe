/*
 * Backs an editing view for a fuel-oil condition-monitoring job: it loads lookup lists, saved
 * parameter values, conditional triggers and threshold bands for the selected schedule task, and
 * writes edits back onto that task's entity when saving. The constructor starts RefreshJobDetails
 * without awaiting it. That method loads standard values, job lists and dropdowns in parallel,
 * then builds the oil-grade lookup and calls InitialiseValues, which fetches parameter values and
 * CBM condition values. SetSave must run before the task entity is persisted, because it copies
 * standards, triggers and parameters onto SelectedJob.Entity. Dirty changes in the task or here
 * are passed on through ExternalChanges, and Cleanup unhooks those events and releases every child
 * view model.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.CBMJobs
{
    /// <summary>
    /// Owns the child view models for one job's fuel-oil analysis tab; SelectedJob is the shared
    /// state that nearly every method reads from or writes to.
    /// </summary>
    public class FuelOilDetailsViewModel : BaseViewModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FuelOilDetailsViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public FuelOilDetailsViewModel(INavigationContext navigationContext, ComponentScheduleTaskViewModel selectedJob, string vesselId, string componentId)
            : base(navigationContext)
        {
            // Interval values are derived on the job before anything else reads it; a null job
            // skips this step.
            _selectedJob = selectedJob;
            if (_selectedJob != null)
                _selectedJob.SetIntervalValues();

            _vesselId = vesselId;
            _componentId = componentId;

            // The discarded task runs synchronously only up to its first incomplete await, so
            // OnInitialised below can run before the loaded data arrives. Code in OnInitialised
            // therefore depends only on SelectedJob, not on fetched lists.
            _ = RefreshJobDetails();

            // Sets up the parameter collection and the job's approver and department after loading
            // has started.
            OnInitialised();
        }
        public FuelOilDetailsViewModel()
                : base(NavigationContext.DesignContext())
        {
            // Sample data is created only in design mode; outside it this constructor leaves every
            // property null.
            if (IsInDesignMode)
            {
                ParametersList = new FuelOilSourceCollectionViewModel();

                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(new FluidAnalysisDetails { AnalysedByCompany = "BMI Oiled companies", FuelOilGrade = "A Grade", FuelOilSource = "Source oil details" },NavigationContext.DesignContext());

                ConditionalTriggers = new List<JobsToTriggerViewModel>
                {
                     new(new JobsToTrigger{ConditionColor="#FF4500",ConditionDescription="Unsatisfactory",JobClassShortCode="CBM",JobName="Thermographic",IntervalName="M",IntervalValue=3},NavigationContext.DesignContext()),
                     new(new JobsToTrigger{ConditionColor="#00A86B",ConditionDescription="Good",JobClassShortCode="CBM",JobName="Test",IntervalName="W",IntervalValue=2},NavigationContext.DesignContext())
                };
                // Sample calendar-based job, so interval bindings have values in the designer.
                SelectedJob = new ComponentScheduleTaskViewModel(new ComponentScheduleTask { ResponsibleDepartment = "Electronics", LastCompleteDate = DateTime.Now,JobIntervalType="Calendar based"} , NavigationContext.DesignContext())
                {
                    Calendar = 5,
                    IsCalendarBased = true
                };
            }
        }

        #endregion Constructors

        /// <summary>
        /// Invoked whenever this view model or the selected job reports a change, so the owning
        /// view can react; cleared in CleanupActions.
        /// </summary>
        public Action ExternalChanges;

        private string _vesselId,_componentId;
        /// <summary>
        /// Threshold rows for MLA analysis jobs, rebuilt and sorted by FromValue on each load in
        /// GetCbmTaskConditionValues.
        /// </summary>
        private List<CBMTaskConditionViewModel> _fluidAnalysisThresholdValues;
        private bool _isParameterVisible, _isJObCodeVisible;

        #region Public Properties
        private bool _isUpdateScheduleTaskEnable = false;
        private BaseStackMeasurementCollection _standardThresholdList;

        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;
        private FuelOilSourceCollectionViewModel _parametersList;
        private List<JobsToTriggerViewModel> _conditionalTriggers;
        private string _officeJobDescription;
        private ComponentScheduleTaskViewModel _selectedJob;
        private bool _isDecriptionOfEventVisible;
        private ConditionalJobAddEditViewModel _cbmConditionalTriggers;

        private SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> _fuelOilSourceList;
        private OilGradeTypeLookupControlViewModel _oilGradeTypeLookup;
        private SpecialisedObservableCollection<Lookup> _analyseByCompanyList;
        private bool _isInViewMode;

        public bool IsParameterVisible
        {
            get
            {
                return this._isParameterVisible;
            }
            set
            {
                this.Set(() => this.IsParameterVisible, ref this._isParameterVisible, value);
            }
        }

        public bool IsJobCodeVisible
        {
            get
            {
                return this._isJObCodeVisible;
            }
            set
            {
                this.Set(() => this.IsJobCodeVisible, ref this._isJObCodeVisible, value);
            }
        }

        public BaseStackMeasurementCollection StandardThresholdList
        {
            get
            {
                return this._standardThresholdList;
            }
            set
            {
                this.Set(() => this.StandardThresholdList, ref this._standardThresholdList, value);
            }
        }

        public FluidAnalysisDetailsViewModel FluidAnalysisDetail
        {
            get
            {
                return this._fluidAnalysisDetail;
            }
            set
            {
                this.Set(() => this.FluidAnalysisDetail, ref this._fluidAnalysisDetail, value);
            }
        }

        public FuelOilSourceCollectionViewModel ParametersList
        {
            get
            {
                return this._parametersList;
            }
            set
            {
                this.Set(() => this.ParametersList, ref this._parametersList, value);
            }
        }

        public List<JobsToTriggerViewModel> ConditionalTriggers
        {
            get
            {
                return this._conditionalTriggers;
            }
            set
            {
                this.Set(() => this.ConditionalTriggers, ref this._conditionalTriggers, value);
            }
        }

        public string OfficeJobDescription
        {
            get
            {
                return this._officeJobDescription;
            }
            set
            {
                this.Set(() => this.OfficeJobDescription, ref this._officeJobDescription, value);
            }
        }

        public ComponentScheduleTaskViewModel SelectedJob
        {
            get
            {
                return _selectedJob;
            }
            set
            {
                Set(() => SelectedJob, ref _selectedJob, value);
            }
        }

        public bool IsUpdateScheduleTaskEnable
        {
            get
            {
                return _isUpdateScheduleTaskEnable;
            }
            set
            {
                Set(() => IsUpdateScheduleTaskEnable, ref _isUpdateScheduleTaskEnable, value);
            }
        }
        private bool _isIntervalTypeEnable = true;

        public bool IsIntervalTypeEnable
        {
            get
            {
                return _isIntervalTypeEnable;
            }
            set
            {
                Set(() => IsIntervalTypeEnable, ref _isIntervalTypeEnable, value);
            }
        }

        public bool IsDecriptionOfEventVisible
        {
            get
            {
                return this._isDecriptionOfEventVisible;
            }
            set
            {
                this.Set(() => this.IsDecriptionOfEventVisible, ref this._isDecriptionOfEventVisible, value);
            }
        }

        public ConditionalJobAddEditViewModel CBMConditionalTriggers
        {
            get
            {
                return _cbmConditionalTriggers;
            }
            set
            {
                Set(() => CBMConditionalTriggers, ref _cbmConditionalTriggers, value);
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> FuelOilSourceList
        {
            get
            {
                return _fuelOilSourceList;
            }
            set
            {
                Set(() => FuelOilSourceList, ref _fuelOilSourceList, value);
            }
        }

        public OilGradeTypeLookupControlViewModel OilGradeTypeLookup
        {
            get
            {
                return _oilGradeTypeLookup;
            }
            set
            {
                Set(() => OilGradeTypeLookup, ref _oilGradeTypeLookup, value);
            }
        }

        public SpecialisedObservableCollection<Lookup> AnalyseByCompanyList
        {
            get
            {
                return _analyseByCompanyList;
            }
            set
            {
                Set(() => AnalyseByCompanyList, ref _analyseByCompanyList, value);
            }
        }

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        private RelayCommand _getFuelParamterListCommand;
        /// <summary>
        /// Created lazily on first access and nulled in CleanupCommand; its CanExecute is
        /// re-evaluated when the job's extra info changes.
        /// </summary>
        public RelayCommand GetFuelParamterListCommand =>
                               _getFuelParamterListCommand ?? (_getFuelParamterListCommand = new RelayCommand(GetFuelParamterList, CanGetFuelParamterList));

        #endregion Public Properties

        #region Private Methods
        /// <summary>
        /// Forwards dirty-state changes to ExternalChanges before the base handling runs.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            ExternalChanges?.Invoke();
            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// The parameter collection has to exist before any later loading step writes grade and
        /// source ids into it.
        /// </summary>
        private void OnInitialised()
        {
            SetParameterList();
            SelectedJob.SetApprover();
            SelectedJob.SetResponsibleDepartment();
        }

        /// <summary>
        /// Reuses the job's existing fuel-oil collection, so entered values survive re-creating
        /// this view model. Otherwise a new collection is bound to the job ID, its ValuesChanged
        /// marks the job dirty, and it is stored back on the job. A reused collection keeps
        /// whatever ValuesChanged it already had.
        /// </summary>
        private void SetParameterList()
        {
            if (_selectedJob != null && _selectedJob.ParametersList != null && _selectedJob.ParametersList is FuelOilSourceCollectionViewModel)
            {
                ParametersList = _selectedJob.ParametersList as FuelOilSourceCollectionViewModel;
            }
            else if (_selectedJob != null)
            {
                ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, SelectedJob.ID)
                {
                    ValuesChanged = MakeSelectedJobDirty,
                };
                _selectedJob.ParametersList = ParametersList;
            }
        }

        /// <summary>
        /// Callback for parameter edits; with no job selected it does nothing.
        /// </summary>
        private void MakeSelectedJobDirty()
        {
            if (_selectedJob != null)
            {
                _selectedJob.AddIsDirty();
            }
        }

        /// <summary>
        /// Holds the busy state while standard values, the job list and the dropdowns load in
        /// parallel. A new cancellation token replaces any earlier one before the fetches start.
        /// </summary>
        private async Task RefreshJobDetails()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // WhenAll finishes only after all three tasks have ended; the finally block then
                // releases the busy state even if one of them threw.
                await Task.WhenAll(
                       SelectedJob.GetSelectedStandardValues(cancelToken),
                       SelectedJob.GetJobList(cancelToken),
                       GetDropdownValues(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }

            // Passing true limits the lookup to heavy fuel, marine diesel and marine gas oil
            // grades; it is built after loading so its grades are ready before the selected grade
            // is set.
            SetOilGradeTypeLookup(true);

            if (SelectedJob != null)
            {
                SelectedJob.SetSelectedOilGrade();
                SelectedJob.SetScheduleTaskExtraInfo();
            }

            // Runs after the lookups are filled, because trigger rows are built from the job's
            // JobsList and CBMStandardList.
            InitialiseValues();

            if (SelectedJob == null)
            {
                SelectedJob = new ComponentScheduleTaskViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Loads the two dropdown sources in parallel. A cancellation is swallowed, so it does not
        /// fail RefreshJobDetails.
        /// </summary>
        private async Task GetDropdownValues(System.Threading.CancellationToken cancelToken)
        {
            try
            {
                await Task.WhenAll(GetFuelOilSourceList(cancelToken),
                                   GetAnalyseByCompanyList(cancelToken));
            }
            catch (OperationCanceledException)
            {
                return;
            }
        }

        /// <summary>
        /// Sends the current source and grade selection to the parameter collection and passes null
        /// instead of saved values, so the list is loaded fresh. The task is not awaited.
        /// </summary>
        private void GetFuelParamterList()
        {
            if(SelectedJob != null)
            {
                ParametersList.FuelOilSourceId = SelectedJob.OilSourceId;
                ParametersList.FuelOilGradeId = SelectedJob.SelectedOilGrade?.Entity?.Identifier;
                _ = ParametersList.GetParameterList(SelectedJob.CbtId, null);
            }
        }

        /// <summary>
        /// The command is enabled only when a grade with an entity is selected and the oil source
        /// id is not blank.
        /// </summary>
        private bool CanGetFuelParamterList()
        {
           return SelectedJob != null && SelectedJob.SelectedOilGrade != null && SelectedJob.SelectedOilGrade.Entity != null && !string.IsNullOrWhiteSpace(SelectedJob.OilSourceId);
        }

        /// <summary>
        /// false selects cylinder oil grades only; true selects the three fuel grades. The
        /// selection callback writes the grade id onto the job's extra info.
        /// </summary>
        private void SetOilGradeTypeLookup(bool isFuelOil)
        {
            var oilGradeTypes = !isFuelOil
                ? new List<OillGradeTypeSpecification>() { OillGradeTypeSpecification.CylinderOilGrade }
                : new List<OillGradeTypeSpecification>() { OillGradeTypeSpecification.HeavyFuelOilGrade, OillGradeTypeSpecification.MarineDieselOilGrade, OillGradeTypeSpecification.MarineGasOilGrade };
            OilGradeTypeLookup = new OilGradeTypeLookupControlViewModel(NavigationContext, oilGradeTypes, OnSelectedOilGradeChanged);
        }

        /// <summary>
        /// The job's CbtId chooses the lookup code: MlaAnalysis1 requests MAL attributes and
        /// MlaAnalysis2 requests MIAL attributes. Any other CbtId, or a cancelled call, leaves
        /// conditionData null, so the list ends up empty.
        /// </summary>
        private async Task GetFuelOilSourceList(System.Threading.CancellationToken token)
        {
            List<MaintenanceAttributeLookup> conditionData = null;

            try
            {
                if (SelectedJob.CbtId == ConditionBasedMonitoringParameters.MlaAnalysis1.GetKeyValue())
                {
                    conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.MAL }, token);
                }
                else if (SelectedJob.CbtId == ConditionBasedMonitoringParameters.MlaAnalysis2.GetKeyValue())
                {
                    conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.MIAL }, token);
                }
            }
            catch (System.OperationCanceledException)
            { }

            // Kept as the same collection instance when it already exists, so bindings to it stay
            // valid.
            if (FuelOilSourceList == null)
            {
                FuelOilSourceList = new SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel>(NavigationContext);
            }
            else
            {
                FuelOilSourceList.Clear();
            }

            if (conditionData != null && conditionData.Any())
            {
                FuelOilSourceList.AddRange(conditionData.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// Follows the same pattern as the fuel-oil source list: fetch, then reuse or create the
        /// collection, then fill it. A cancellation leaves the list empty.
        /// </summary>
        private async Task GetAnalyseByCompanyList(System.Threading.CancellationToken token)
        {
            List<Lookup> companyList = null;

            try
            {
                companyList = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisCompanies(token);
            }
            catch (System.OperationCanceledException)
            { }

            if (AnalyseByCompanyList == null)
            {
                AnalyseByCompanyList = new SpecialisedObservableCollection<Lookup>();
            }
            else
            {
                AnalyseByCompanyList.Clear();
            }

            if (companyList != null && companyList.Any())
            {
                AnalyseByCompanyList.AddRange(companyList);
            }
        }

        /// <summary>
        /// Builds the trigger editor, sets the office description, subscribes to job events, then
        /// loads parameters and condition values. The trigger editor is created even when no job is
        /// selected.
        /// </summary>
        private void InitialiseValues()
        {
            CBMConditionalTriggers = new ConditionalJobAddEditViewModel(NavigationContext)
            {
                ConditionalValuesChanged = () => SelectedJob.AddIsDirty()
            };

            if (_selectedJob != null)
            {
                if (SelectedJob.JobDescription != null)
                {
                    // Joins the guideline text and the description with a newline, for example
                    // "Check sample" and "Take monthly" become two lines.
                    OfficeJobDescription = SelectedJob.JobDescription.GuidelineText + Environment.NewLine + SelectedJob.JobDescription.Description;
                }

                // Both handlers are removed again in CleanupObjects before the job is cleaned up.
                _selectedJob.ExternalChanges += RaiseExternalChanges;
                _selectedJob.ExtraInfoPropertiesChanged += RaiseGetParameterListCommandChanges;

                // Only non-deleted saved triggers are shown; each row gets the job's job list,
                // standards and PjbId.
                if (_selectedJob.Entity != null
                       && _selectedJob.Entity.CBMConditionalTriggerJob != null
                       && _selectedJob.Entity.CBMConditionalTriggerJob.Any(condition => !condition.IsDeleted))
                {
                    CBMConditionalTriggers.AddRange(_selectedJob.Entity.CBMConditionalTriggerJob.Where(condition => !condition.IsDeleted)
                                                                                          .Select(condition => new CBMConditionalTriggerJobViewModel(condition,
                                                                                                                                                    NavigationContext,
                                                                                                                                                    SelectedJob.JobsList,
                                                                                                                                                    SelectedJob.CBMStandardList,
                                                                                                                                                    SelectedJob.PjbId,false)));
                }

                // Saved parameter values are loaded only when no live parameter has unsaved edits,
                // so a refresh does not overwrite the user's changes.
                if (!IsParametersListDirty() && _selectedJob.Entity != null
                    && _selectedJob.Entity.CBMTaskParameterValue != null
                    && _selectedJob.Entity.CBMTaskParameterValue.Any())
                {
                    _ = GetParametersList();
                }

                // Not awaited; it runs alongside the parameter load and manages its own busy
                // state.
                _ = GetCbmTaskConditionValues();
            }
        }

        /// <summary>
        /// True when any non-deleted parameter is dirty; a null list counts as not dirty.
        /// </summary>
        private bool IsParametersListDirty()
        {
            return ParametersList != null && ParametersList.Any(parameter => !parameter.IsDeleted && parameter.IsDirty);
        }

        /// <summary>
        /// Called when the job's extra info changes, so the button updates its enabled state after
        /// a grade or source is picked.
        /// </summary>
        private void RaiseGetParameterListCommandChanges()
        {
            if (GetFuelParamterListCommand != null)
            {
                GetFuelParamterListCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Copies the saved grade and source ids into the collection before loading, so the load
        /// uses the job's stored selection together with its saved parameter values.
        /// </summary>
        private async Task GetParametersList()
        {
            AddIsBusy();

            try
            {
                ParametersList.FuelOilGradeId = _selectedJob.Entity.ExtraInfo.GrdId;
                ParametersList.FuelOilSourceId = _selectedJob.Entity.ExtraInfo.MlaSourceId;

                await ParametersList.GetParameterList(_selectedJob.CbtId, _selectedJob.Entity.CBMTaskParameterValue);
            }

            catch (OperationCanceledException)
            { }

            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Replaces the current cancellation token, whose work in RefreshJobDetails has already
        /// finished by the time this runs. Condition values are requested only when CbtId is not
        /// blank; otherwise conditionList stays null.
        /// </summary>
        private async Task GetCbmTaskConditionValues()
        {
            List<CBMTaskCondition> conditionList = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            try
            {
                if (!string.IsNullOrWhiteSpace(SelectedJob.CbtId))
                {
                    conditionList = await VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditionValues(new GetCbmTaskConditionValuesRequest()
                    {
                        PttId = SelectedJob.PttId,
                        CbtId = SelectedJob.CbtId
                    }, token);
                }
            }
            catch (OperationCanceledException)
            { }

            finally
            {
                RemoveIsBusy();
            }

            // MLA analysis jobs get a stacked threshold display; all other jobs copy the values
            // into the editable standard rows.
            if (SelectedJob.CbtId == ConditionBasedMonitoringParameters.MlaAnalysis1.GetKeyValue() ||
                  SelectedJob.CbtId == ConditionBasedMonitoringParameters.MlaAnalysis2.GetKeyValue())
            {
                // Both the fetched conditions and the job's standards are needed, because each
                // condition is paired with its standard row by TcmId.
                if (conditionList != null && conditionList.Any() && SelectedJob.CBMStandardList != null && SelectedJob.CBMStandardList.Any())
                {
                    _fluidAnalysisThresholdValues = new List<CBMTaskConditionViewModel>();

                    foreach (var condition in conditionList)
                    {
                        // A condition whose TcmId has no matching standard row is skipped.
                        var cbmTaskCondition = SelectedJob.CBMStandardList.FirstOrDefault(x => x.TcmId == condition.TcmId);
                        if (cbmTaskCondition != null)
                        {
                            var thresholdValue = new CBMTaskConditionViewModel(NavigationContext, false)
                            {
                                FromValue = condition.FromValue,
                                ToValue = condition.ToValue,
                                ConditionColor = cbmTaskCondition.ConditionColor,
                                TcmId = cbmTaskCondition.TcmId,
                                TcmDescription = cbmTaskCondition.TcmDescription
                            };

                            _fluidAnalysisThresholdValues.Add(thresholdValue);
                        }
                    }

                    // Sorting by FromValue is what makes the neighbour difference below a positive
                    // band width.
                    _fluidAnalysisThresholdValues = _fluidAnalysisThresholdValues.OrderBy(x => x.FromValue).ToList();

                    var standardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
                    var stats = new List<MeasurementStats>();

                    if (_fluidAnalysisThresholdValues != null && _fluidAnalysisThresholdValues.Any())
                    {
                        // Builds one stat per threshold. The first and last stats get a fixed 10
                        // as the second argument, and middle stats get the gap to the next
                        // FromValue. Example with FromValues 0, 40, 70: the first gets 10 and an
                        // empty label, the second gets 70 − 40 = 30 and "40%", the third gets 10
                        // and "70%". With one threshold only the first branch runs.
                        int standardCount = _fluidAnalysisThresholdValues.Count;
                        for (int i = 0; i < standardCount; i++)
                        {
                            if (i == 0)
                            {
                                stats.Add(new MeasurementStats(_fluidAnalysisThresholdValues[i].TcmDescription, 10, "", _fluidAnalysisThresholdValues[i].ConditionColor, false, true));
                            }

                            else if (i < standardCount - 1)
                            {
                                // Convert.ToInt32 rounds each decimal to the nearest integer, with
                                // ties going to the even number, before the subtraction and the
                                // label are made.
                                stats.Add(new MeasurementStats(_fluidAnalysisThresholdValues[i].TcmDescription,
                                                            Convert.ToInt32(_fluidAnalysisThresholdValues[i + 1].FromValue) - Convert.ToInt32(_fluidAnalysisThresholdValues[i].FromValue),
                                                            Convert.ToInt32(_fluidAnalysisThresholdValues[i].FromValue) + "%", _fluidAnalysisThresholdValues[i].ConditionColor, false, true));
                            }
                            else if (i == standardCount - 1)
                            {
                                stats.Add(new MeasurementStats(_fluidAnalysisThresholdValues[i].TcmDescription, 10,
                                                               Convert.ToInt32(_fluidAnalysisThresholdValues[i].FromValue) + "%", _fluidAnalysisThresholdValues[i].ConditionColor, false, true));
                            }
                        }
                    }

                    standardThresholdList.Cleanup();
                    // The second argument is the stat whose StatName equals the description of
                    // CbmStandardCondition.Serious, or null when none matches.
                    standardThresholdList.SetData(stats, stats.Where(x => x.StatName == CbmStandardCondition.Serious.GetDescription()).FirstOrDefault());

                    StandardThresholdList = standardThresholdList;
                }
            }
            else
            {
                // Matching standard rows take the fetched range and become read-only; rows with no
                // matching condition keep their current state.
                if (conditionList != null && conditionList.Any())
                {
                    foreach (var condition in conditionList)
                    {
                        if (SelectedJob.CBMStandardList != null && SelectedJob.CBMStandardList.Any())
                        {
                            var cbmTaskCondition = SelectedJob.CBMStandardList.Where(x => x.TcmId == condition.TcmId).FirstOrDefault();
                            if (cbmTaskCondition != null)
                            {
                                cbmTaskCondition.SetFromAndToValue(condition.FromValue, condition.ToValue);
                                cbmTaskCondition.IsReadOnly = true;
                            }
                        }
                    }
                }
                else
                {
                    // With no saved conditions every standard row is reset to 0–0 and made
                    // editable, so the user can enter the ranges.
                    SelectedJob.CBMStandardList.ToList().ForEach(x => { x.SetFromAndToValue(default(decimal), default(decimal)); x.IsReadOnly = false; });
                }
            }
        }

        /// <summary>
        /// Writes the chosen grade's identifier into the job's extra info, which
        /// SetScheduleTaskExtraInfoForSave then sends on save; it is skipped while the job, entity
        /// or extra info is missing.
        /// </summary>
        private void OnSelectedOilGradeChanged(BaseScrollItem<Lookup> selectedItem)
        {
            if (SelectedJob != null && SelectedJob.Entity != null && SelectedJob.Entity.ExtraInfo != null)
            {
                SelectedJob.Entity.ExtraInfo.GrdId = selectedItem.Entity.Identifier;
            }
        }
        #endregion Private Methods
        /// <summary>
        /// Relays the selected job's change notification to this view model's listeners.
        /// </summary>
        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        #region Public Methods
        /// <summary>
        /// Copies the job's extra info, standards, triggers and parameters onto SelectedJob.Entity;
        /// it does nothing without a job and entity. Call it before saving the entity.
        /// </summary>
        public void SetSave()
        {
            if (SelectedJob != null && SelectedJob.Entity != null)
            {
                SelectedJob.SetScheduleTaskExtraInfoForSave();

                SetConditionalTriggersForSave();
                SetParametersListForSave();
            }
        }

        /// <summary>
        /// Task conditions are rebuilt first, then trigger jobs are merged.
        /// </summary>
        private void SetConditionalTriggersForSave()
        {
            SetTaskConditionForSave();

            SetConditionalTriggerJobsForSave();
        }

        /// <summary>
        /// Rows with a CtjId update the matching entity record's condition, target job and deleted
        /// flag, and a CtjId with no matching record is ignored. Rows without a CtjId are new:
        /// their entity is appended and the job is marked dirty.
        /// </summary>
        private void SetConditionalTriggerJobsForSave()
        {
            if (CBMConditionalTriggers != null && CBMConditionalTriggers.Any())
            {
                if (SelectedJob.Entity.CBMConditionalTriggerJob == null)
                    SelectedJob.Entity.CBMConditionalTriggerJob = new List<CBMConditionalTriggerJob>();

                foreach (var item in CBMConditionalTriggers)
                {
                    if (!string.IsNullOrWhiteSpace(item.CtjId))
                    {
                        var existingItem = SelectedJob.Entity.CBMConditionalTriggerJob.FirstOrDefault(x => x.CtjId == item.CtjId);
                        if (existingItem != null)
                        {
                            existingItem.TcmId = item.TcmId;

                            if (item != null && item.SelectedJob != null)
                            {
                                existingItem.PstIdTrigger = item.SelectedJob.PstId;
                            }

                            existingItem.IsDeleted = item.IsDeleted;
                        }
                    }
                    else
                    {
                        SelectedJob.Entity.CBMConditionalTriggerJob.Add(item.Entity);
                        SelectedJob.AddIsDirty();
                    }
                }
            }

            else if (CBMConditionalTriggers != null)
            {
                if (SelectedJob.Entity.CBMConditionalTriggerJob != null && SelectedJob.Entity.CBMConditionalTriggerJob.Any())
                {
                    SelectedJob.Entity.CBMConditionalTriggerJob.ForEach(x => x.IsDeleted = true);
                }
            }
        }

        /// <summary>
        /// The entity list is cleared and refilled, so after saving it matches CBMStandardList
        /// exactly, including rows that were reset to 0–0.
        /// </summary>
        private void SetTaskConditionForSave()
        {
            if (SelectedJob.Entity.CBMTaskConditions == null)
            {
                SelectedJob.Entity.CBMTaskConditions = new List<CBMTaskCondition>();
            }
            else
            {
                SelectedJob.Entity.CBMTaskConditions.Clear();
            }

            if (SelectedJob.CBMStandardList != null && SelectedJob.CBMStandardList.Any())
            {
                foreach (var item in SelectedJob.CBMStandardList)
                {
                    SelectedJob.Entity.CBMTaskConditions.Add(item.Entity);
                }
            }
        }

        /// <summary>
        /// An empty or null parameter list leaves the entity's values untouched. With no saved
        /// values, every row is copied across; otherwise the lists are merged by CtvId.
        /// </summary>
        private void SetParametersListForSave()
        {
            if (ParametersList != null && ParametersList.Any())
            {
                if (SelectedJob.Entity.CBMTaskParameterValue != null && SelectedJob.Entity.CBMTaskParameterValue.Any())
                {
                    // Runs before new rows are appended, so only the records that were already
                    // saved are checked against the list.
                    DeleteOldParameters();

                    foreach (var item in ParametersList)
                    {
                        if (!string.IsNullOrWhiteSpace(item.CtvId))
                        {
                            UpdateExistingParameter(item);
                        }
                        else
                        {
                            // A parameter without a CtvId has never been saved, so its entity is
                            // added as a new record.
                            SelectedJob.Entity.CBMTaskParameterValue.Add(item.Entity);
                        }
                    }
                }
                else
                {
                    InitialiseOilsParameterList();
                }
            }
        }

        /// <summary>
        /// Replaces the entity's list with the entities of all current parameter rows.
        /// </summary>
        private void InitialiseOilsParameterList()
        {
            SelectedJob.Entity.CBMTaskParameterValue = new List<CBMTaskParameterValue>();
            ParametersList.ToList().ForEach(item => SelectedJob.Entity.CBMTaskParameterValue.Add(item.Entity));
        }

        /// <summary>
        /// Matches on CtvId or CjpId among records that are not deleted. A record flagged by
        /// DeleteOldParameters is therefore never updated here. With no match the parameter is left
        /// alone.
        /// </summary>
        private void UpdateExistingParameter(CBMTaskParameterValueViewModel parameter)
        {
            var existingTaskPrm = SelectedJob.Entity.CBMTaskParameterValue.FirstOrDefault(x => (x.CtvId == parameter.CtvId || x.CjpId == parameter.CjpId) && !x.IsDeleted);
            if (existingTaskPrm != null)
            {
                existingTaskPrm.ParameterName = parameter.ParameterName;
                existingTaskPrm.ParameterUnit = parameter.ParameterUnit;
                existingTaskPrm.MaximumRange = parameter.MaximumRange;
                existingTaskPrm.MinimumRange = parameter.MinimumRange;
                existingTaskPrm.IsDeleted = parameter.IsDeleted;
            }
        }

        /// <summary>
        /// Flags every saved record whose CtvId is absent from the current list. Example: saved ids
        /// A and B, and the list holds A plus a new row, so B is flagged deleted.
        /// </summary>
        private void DeleteOldParameters()
        {
            var notUpdatedItems = SelectedJob.Entity.CBMTaskParameterValue
                                              .Where(x => !ParametersList.Select(y => y.CtvId).Contains(x.CtvId));

            if (notUpdatedItems != null && notUpdatedItems.Any())
            {
                notUpdatedItems.ToList().ForEach(x => x.IsDeleted = true);
            }
        }
        #endregion Public Methods

        #region Cleanup       
        /// <summary>
        /// Releases child objects first, then clears the external callback and the command, and
        /// finally runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            CleanupObjects();
            CleanupActions();
            CleanupCommand();

            base.Cleanup();
        }

        private void CleanupObjects()
        {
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
            if (_conditionalTriggers != null)
            {
                _conditionalTriggers.Clear();
                _conditionalTriggers = null;
            }
            if (_conditionalTriggers != null)
            {
                _conditionalTriggers.Clear();
                _conditionalTriggers = null;
            }
            // The job's event handlers are removed before the job is cleaned up and released.
            if (_selectedJob != null)
            {
                _selectedJob.ExternalChanges -= RaiseExternalChanges;
                _selectedJob.ExtraInfoPropertiesChanged -= RaiseGetParameterListCommandChanges;
                _selectedJob.Cleanup();
                _selectedJob = null;
            }
            if (_cbmConditionalTriggers != null)
            {
                _cbmConditionalTriggers.Cleanup();
                _cbmConditionalTriggers = null;
            }
            if (_fuelOilSourceList != null)
            {
                _fuelOilSourceList.Cleanup();
                _fuelOilSourceList = null;
            }
            if (_oilGradeTypeLookup != null)
            {
                _oilGradeTypeLookup.Cleanup();
                _oilGradeTypeLookup = null;
            }
            if (_analyseByCompanyList != null)
            {
                _analyseByCompanyList.Cleanup();
                _analyseByCompanyList = null;
            }
        }
        /// <summary>
        /// Drops every subscriber to ExternalChanges, so no notification reaches the owner
        /// afterwards.
        /// </summary>
        private void CleanupActions()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }
        }

        /// <summary>
        /// The next access to GetFuelParamterListCommand would create a new command.
        /// </summary>
        private void CleanupCommand()
        {
            _getFuelParamterListCommand = null;
        }
        #endregion
    }
}

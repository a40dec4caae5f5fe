/*
 * Backs the editor for an oil-analysis condition-based job. It wraps one selected schedule task,
 * loads that task's standard values, its job list and two dropdown lookups in parallel, and then
 * builds the oil grade lookup, the conditional trigger rows, the parameter list and a stacked
 * threshold bar from the loaded data. Edits to the task, the parameter list or the triggers mark
 * the task dirty and reach the owner through the ExternalChanges action. SetSave copies the view
 * state back onto the task entity before the caller persists it. Cleanup unhooks the task events
 * and releases the child view models.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.CBMJobs
{
    public class LubeOilDetailsViewModel : BaseViewModel
    {
        #region | Local Variables |

        /// <summary>
        /// Owner-supplied callback. It is invoked when this view model's dirty state changes and
        /// when the selected task raises its own ExternalChanges. CleanupActions sets it to null.
        /// </summary>
        public Action ExternalChanges = null;

        private string _vesselId;
        private string _componentId;
        private bool _isJObCodeVisible;
        /// <summary>
        /// Filled only for fuel-oil and lube-oil fluid analysis jobs, in GetCbmTaskConditionValues.
        /// It stays null for other job types.
        /// </summary>
        private BaseStackMeasurementCollection _standardThresholdList;
        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;
        private FuelOilSourceCollectionViewModel _parametersList;
        private List<JobsToTriggerViewModel> _conditionalTriggers;
        private string _officeJobDescription;
        private ComponentScheduleTaskViewModel _selectedJob;
        private bool _isUpdateScheduleTaskEnable = false;
        private bool _isIntervalTypeEnable = true;
        private bool _isDecriptionOfEventVisible;
        /// <summary>
        /// Threshold rows that matched a standard by TcmId, sorted by FromValue. They are rebuilt
        /// each time condition values load and feed the stacked bar segments.
        /// </summary>
        private List<CBMTaskConditionViewModel> _fluidAnalysisThresholdValues;
        private ConditionalJobAddEditViewModel _cbmConditionalTriggers;
        private SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> _fuelOilSourceList;
        private OilGradeTypeLookupControlViewModel _oilGradeTypeLookup;
        private SpecialisedObservableCollection<Lookup> _analyseByCompanyList;
        private bool _isInViewMOde;
        /// <summary>
        /// Lazily created in the GetFuelParamterListCommand getter and reset to null in
        /// CleanupCommand.
        /// </summary>
        private RelayCommand _getFuelParamterListCommand;

        #endregion

        #region | Public Properties |

        public bool IsJobCodeVisible
        {
            get { return _isJObCodeVisible; }
            set
            {
                Set(() => IsJobCodeVisible, ref _isJObCodeVisible, value);
            }
        }

        public BaseStackMeasurementCollection StandardThresholdList
        {
            get { return _standardThresholdList; }
            set
            {
                Set(() => StandardThresholdList, ref _standardThresholdList, value);
            }
        }

        public FluidAnalysisDetailsViewModel FluidAnalysisDetail
        {
            get { return _fluidAnalysisDetail; }
            set
            {
                Set(() => FluidAnalysisDetail, ref _fluidAnalysisDetail, value);
            }
        }

        public FuelOilSourceCollectionViewModel ParametersList
        {
            get { return _parametersList; }
            set
            {
                Set(() => ParametersList, ref _parametersList, value);
            }
        }

        public List<JobsToTriggerViewModel> ConditionalTriggers
        {
            get { return _conditionalTriggers; }
            set
            {
                Set(() => ConditionalTriggers, ref _conditionalTriggers, value);
            }
        }
        
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set
            {
                Set(() => OfficeJobDescription, ref _officeJobDescription, value);
            }
        }      

        public ComponentScheduleTaskViewModel SelectedJob
        {
            get { return _selectedJob; }
            set
            {
                Set(() => SelectedJob, ref _selectedJob, value);
            }
        }

        public bool IsUpdateScheduleTaskEnable
        {
            get { return _isUpdateScheduleTaskEnable; }
            set
            {
                Set(() => IsUpdateScheduleTaskEnable, ref _isUpdateScheduleTaskEnable, value);
            }
        }

        public bool IsIntervalTypeEnable
        {
            get { return _isIntervalTypeEnable; }
            set
            {
                Set(() => IsIntervalTypeEnable, ref _isIntervalTypeEnable, value);
            }
        }

        public bool IsDecriptionOfEventVisible
        {
            get { return _isDecriptionOfEventVisible; }
            set
            {
                Set(() => IsDecriptionOfEventVisible, ref _isDecriptionOfEventVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the conditional job add edit view model.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the fuel Oil source collection.
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> FuelOilSourceList
        {
            get { return _fuelOilSourceList; }
            set
            {
                Set(() => FuelOilSourceList, ref _fuelOilSourceList, value);
            }
        }

        /// <summary>
        /// Gets or sets OilGradeTypeLookup
        /// </summary>
        public OilGradeTypeLookupControlViewModel OilGradeTypeLookup
        {
            get { return _oilGradeTypeLookup; }
            set
            {
                Set(() => OilGradeTypeLookup, ref _oilGradeTypeLookup, value);
            }
        }

        /// <summary>
        /// Gets or sets the AnalyseByCompanyList
        /// </summary>
        public SpecialisedObservableCollection<Lookup> AnalyseByCompanyList
        {
            get { return _analyseByCompanyList; }
            set
            {
                Set(() => AnalyseByCompanyList, ref _analyseByCompanyList, value);
            }
        }

        /// <summary>
        /// Gets or sets the IsInViewMode.
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewMOde; }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMOde, value);
            }
        }

        /// <summary>
        /// Gets the get GetFuelParamterListCommand
        /// </summary>
        public RelayCommand GetFuelParamterListCommand
        {
            get
            {
                // Created on first access and reused after that. Its CanExecute is re-queried
                // whenever the task raises ExtraInfoPropertiesChanged, which InitialiseValues
                // hooks up.
                return _getFuelParamterListCommand ?? (_getFuelParamterListCommand = new RelayCommand(GetFuelParamterList, CanGetFuelParamterList));
            }
        }
        #endregion

        #region | Constructor |

        /// <summary>
        /// Initializes a new instance of the <see cref="LubeOilDetailsViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="selectedJob">The selected job.</param>
        /// <param name="vesselId">The vessel id.</param>
        /// <param name="componentId">The component id.</param>
        public LubeOilDetailsViewModel(INavigationContext navigationContext, ComponentScheduleTaskViewModel selectedJob, string vesselId, string componentId)
        : base(navigationContext)
        {
            // Writing the field directly skips the property's change notification while the object
            // is still being built.
            _selectedJob = selectedJob;
            if (_selectedJob != null)
            {
                _selectedJob.SetIntervalValues();
            }

            _vesselId = vesselId;
            _componentId = componentId;
            // RefreshJobDetails is not awaited. It runs synchronously up to its first await, so
            // OnInitialised runs while the loads are in flight. When no task was passed there is
            // no await at all: the refresh finishes first and OnInitialised sees the placeholder
            // task that the refresh created.
            RefreshJobDetails();
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LubeOilDetailsViewModel" /> class.
        /// </summary>
        public LubeOilDetailsViewModel()
        : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Sample data for the designer only. Outside design mode this constructor leaves every
            // collection and the task null.
            if (IsInDesignMode)
            {
                ParametersList = new FuelOilSourceCollectionViewModel();
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.FluidAnalysisDetails() { AnalysedByCompany = "BMI Oiled companies", FuelOilGrade = "A Grade", FuelOilSource = "Source oil details" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                ConditionalTriggers = new List<JobsToTriggerViewModel>()
                {
                    new JobsToTriggerViewModel(
                        new EvraTo.Contracts.Custom.PlannedMaintenance.JobsToTrigger()
                        {
                            ConditionColor = "#FF4500",
                            ConditionDescription = "Unsatisfactory",
                            JobClassShortCode = "CBM",
                            JobName = "Thermographic",
                            IntervalName = "M",
                            IntervalValue = 3
                        },
                        EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new JobsToTriggerViewModel(
                        new EvraTo.Contracts.Custom.PlannedMaintenance.JobsToTrigger()
                        {
                            ConditionColor = "#00A86B",
                            ConditionDescription = "Good",
                            JobClassShortCode = "CBM",
                            JobName = "Test",
                            IntervalName = "W",
                            IntervalValue = 2
                        },
                        EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                };

                var selectedJobValue = new ComponentScheduleTaskViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentScheduleTask()
                {
                    ResponsibleDepartment = "Electronics",
                    LastCompleteDate = DateTime.Now,
                    JobIntervalType = "Calendar based"
                },
                EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                selectedJobValue.Calendar = 5;
                selectedJobValue.IsCalendarBased = true;
                SelectedJob = selectedJobValue;
            }
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Raise external dirty while on dirt changed
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            // The owner is told before base handling runs, so it sees every dirty transition.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }

            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// Validates the data.
        /// </summary>
        /// <returns>True if valid.</returns>
        public override bool Validate()
        {
            // Invalid when there is no parameter list or when every entry is soft-deleted. For
            // example, a list of two entries both flagged IsDeleted is invalid, while one live
            // entry among deleted ones passes.
            bool isInvalid = ParametersList == null || (ParametersList != null && !ParametersList.Any(parameter => parameter.IsDeleted == false));
            if (isInvalid)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "At least one lube oil parameter should be present.");
            }

            // The warning is raised regardless of base validation. The result is false if either
            // check fails.
            return base.Validate() && !isInvalid;
        }

        #endregion

        #region | Private Methods |

        /// <summary>
        /// Functions to be called on Constructor initialization.
        /// </summary>
        private void OnInitialised()
        {
            // The parameter list is wired before the task's approver and department are set, and
            // before the asynchronous loads complete, so later loads can fill an existing
            // collection.
            SetParameterList();
            if (SelectedJob != null)
            {
                SelectedJob.SetApprover();
                SelectedJob.SetResponsibleDepartment();
            }
        }

        /// <summary>
        /// Sets the parameter list.
        /// </summary>
        private void SetParameterList()
        {
            // An existing collection on the task is reused and keeps whatever ValuesChanged
            // handler it already had. Otherwise a new one bound to the task ID is created, hooked
            // to mark the task dirty, and stored back on the task so later users of the same task
            // share it. A list of another type is replaced.
            if (_selectedJob != null && _selectedJob.ParametersList != null && _selectedJob.ParametersList is FuelOilSourceCollectionViewModel)
            {
                ParametersList = _selectedJob.ParametersList as FuelOilSourceCollectionViewModel;
            }
            else if (_selectedJob != null)
            {
                ParametersList = new FuelOilSourceCollectionViewModel(base.NavigationContext, _selectedJob.ID)
                {
                    ValuesChanged = MakeSelectedJobDirty
                };
                _selectedJob.ParametersList = ParametersList;
            }
        }

        /// <summary>
        /// Hook for parameter edits. It marks the owning task dirty and does nothing when there is
        /// no task.
        /// </summary>
        private void MakeSelectedJobDirty()
        {
            if (_selectedJob != null)
            {
                _selectedJob.AddIsDirty();
            }
        }

        /// <summary>
        /// Get Job details 
        /// </summary>
        private async Task RefreshJobDetails()
        {
            // The busy flag is released in the finally block, so a failed or cancelled load still
            // clears it.
            AddIsBusy();
            // Replaces the current cancellation token so that the three loads below share a fresh
            // one.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                if (SelectedJob != null)
                {
                    // All three loads run concurrently. GetDropdownValues swallows cancellation
                    // internally, but the two task loads are not wrapped here, so their exceptions
                    // leave this method after RemoveIsBusy.
                    await Task.WhenAll(new Task[]{ SelectedJob.GetSelectedStandardValues(cancelToken),
                                                   SelectedJob.GetJobList(cancelToken),
                                                   GetDropdownValues(cancelToken)});
                }
            }
            finally
            {
                RemoveIsBusy();
            }

            // set default value to fuel oil type as DXI-makes different behavior than others.
            // since it is not a database value.
            SetOilGradeTypeLookup(true);
            if (SelectedJob != null)
            {
                // Runs after the lookups have loaded, so the task can resolve its grade and extra
                // info against them.
                SelectedJob.SetSelectedOilGrade();
                SelectedJob.SetScheduleTaskExtraInfo();
            }

            // InitialiseValues uses the task's JobsList and CBMStandardList, so it runs only after
            // the task's loads finish.
            InitialiseValues();
            if (SelectedJob == null)
            {
                // A placeholder task gives bindings a non-null target. It is created after
                // InitialiseValues, so no events are hooked on it and no condition values are
                // loaded for it.
                SelectedJob = new ComponentScheduleTaskViewModel(this.NavigationContext);
            }
        }

        /// <summary>
        /// Get values for dropdowns
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetDropdownValues(CancellationToken cancelToken)
        {
            try
            {
                // Cancellation of either lookup is swallowed, so the refresh carries on with
                // whatever data arrived. Other exceptions propagate.
                await Task.WhenAll(new Task[]{ GetFuelOilSourceList(cancelToken),
                                               GetAnalyseByCompanyList(cancelToken)});
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Gets the fuel paramter list.
        /// </summary>
        private void GetFuelParamterList()
        {
            if (SelectedJob != null)
            {
                // The chosen source and grade are copied onto the collection before the reload,
                // which reads them. The grade ID is null when no grade entity is selected.
                ParametersList.FuelOilSourceId = SelectedJob.OilSourceId;
                ParametersList.FuelOilGradeId = (SelectedJob.SelectedOilGrade != null && SelectedJob.SelectedOilGrade.Entity != null) ? SelectedJob.SelectedOilGrade.Entity.Identifier : null;
                // Starts the reload and returns without awaiting it. It passes null where
                // GetParametersList passes the task's saved parameter values.
                Task paramTask = ParametersList.GetParameterList(SelectedJob.CbtId, null);
            }
        }

        /// <summary>
        /// Check whether list can be retrieved.
        /// </summary>
        /// <returns>True if able to refresh.</returns>
        private bool CanGetFuelParamterList()
        {
            // Enabled only with both a grade entity and a non-blank source. For example, a picked
            // grade with an empty source keeps the command disabled.
            return SelectedJob != null && SelectedJob.SelectedOilGrade != null && SelectedJob.SelectedOilGrade.Entity != null && !string.IsNullOrWhiteSpace(SelectedJob.OilSourceId);
        }

        /// <summary>
        /// Set oil grade type lookup.
        /// </summary>
        private void SetOilGradeTypeLookup(bool isFuelOil)
        {
            // Set the combo box value depends on variables.
            List<OillGradeTypeSpecification> allowedOilTypes = !isFuelOil ? new List<OillGradeTypeSpecification> { OillGradeTypeSpecification.DXI }
                                                             : new List<OillGradeTypeSpecification> { OillGradeTypeSpecification.MGO, OillGradeTypeSpecification.MDO, OillGradeTypeSpecification.HFO };
            // A new lookup is built on every call. Grade changes flow back through
            // OnSelectedOilGradeChanged into the task's extra info.
            OilGradeTypeLookup = new OilGradeTypeLookupControlViewModel(NavigationContext, allowedOilTypes, OnSelectedOilGradeChanged);
        }

        /// <summary>
        /// Gets the fuel oil source list.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetFuelOilSourceList(CancellationToken token)
        {
            // SelectedJob must be non-null here; the only caller is inside RefreshJobDetails' null
            // check. The job's CbtId decides which lookup code is requested. Any other CbtId
            // leaves conditionData null, so the list ends up empty.
            List<MaintenanceAttributeLookup> conditionData = null;
            try
            {
                if (SelectedJob.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil))
                {
                    conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.FuelOilSource }, token);
                }
                else if (SelectedJob.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil))
                {
                    conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.LubeOilSource }, token);
                }
            }
            catch (OperationCanceledException)
            { }

            // The existing collection is cleared rather than replaced, so bound controls keep the
            // same instance. Clearing also happens when the load was cancelled or returned
            // nothing.
            if (FuelOilSourceList == null)
            {
                FuelOilSourceList = new SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel>(this.NavigationContext);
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
        /// Get analyse by company list.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetAnalyseByCompanyList(CancellationToken token)
        {
            List<Lookup> companyList = null;
            try
            {
                companyList = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisCompanies(token);
            }
            catch (OperationCanceledException)
            { }

            // Same reuse-and-clear pattern as the source list. A cancelled or empty load leaves
            // the list empty.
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
        /// Intialise values from DB.
        /// </summary>
        private void InitialiseValues()
        {           
            // Recreated on every call. The lambda reads SelectedJob when a trigger value changes,
            // not when the lambda is created.
            CBMConditionalTriggers = new ConditionalJobAddEditViewModel(this.NavigationContext) { ConditionalValuesChanged = () => { SelectedJob.AddIsDirty(); } };

            if (_selectedJob != null)
            {
                if (SelectedJob.JobDescription != null)
                {
                    // Guideline text and description are joined with a newline. With no
                    // JobDescription, the previous text is kept.
                    OfficeJobDescription = SelectedJob.JobDescription.GuidelineText + Environment.NewLine + SelectedJob.JobDescription.Description;
                }

                // Both handlers are removed in CleanupObjects before the task is cleaned up.
                _selectedJob.ExternalChanges += RaiseExternalChanges;
                _selectedJob.ExtraInfoPropertiesChanged += RaiseGetParameterListCommandChanges;

                // Only trigger jobs not flagged IsDeleted become rows. Each row receives the
                // task's job list, standard list and PjbId to populate its choices.
                if (_selectedJob.Entity != null && _selectedJob.Entity.CBMConditionalTriggerJob != null && _selectedJob.Entity.CBMConditionalTriggerJob.Any(condition => condition.IsDeleted == false))
                {
                    CBMConditionalTriggers.AddRange(
                        _selectedJob.Entity.CBMConditionalTriggerJob.Where(condition => condition.IsDeleted == false).Select(condition =>
                                    new CBMConditionalTriggerJobViewModel(condition, this.NavigationContext, SelectedJob.JobsList, SelectedJob.CBMStandardList, SelectedJob.PjbId, false)).ToList());
                }

                // Saved parameter values are reloaded only when no live parameter has unsaved
                // edits, so user changes are not overwritten. The load is started without awaiting
                // it.
                if (!IsParametersListDirty() && _selectedJob.Entity != null && _selectedJob.Entity.CBMTaskParameterValue != null &&  _selectedJob.Entity.CBMTaskParameterValue.Any())
                {
                    Task paramValueTask = GetParametersList();
                }
            
                // Condition values are loaded whether or not parameters were reloaded, also
                // without awaiting.
                Task conditionValueTask = GetCbmTaskConditionValues();
            }
        }

        /// <summary>
        /// Determines whether [is directty dirty].
        /// </summary>
        /// <returns><c>true</c> if [is directty dirty]; otherwise, <c>false</c>.</returns>
        private bool IsParametersListDirty()
        {
            // True only if some non-deleted entry is dirty. A null or empty list gives false.
            return ParametersList != null && ParametersList.Any(parameter => !parameter.IsDeleted && parameter.IsDirty);
        }

        /// <summary>
        /// Raises the get parameter list command changes.
        /// </summary>
        private void RaiseGetParameterListCommandChanges()
        {
            // Re-queries CanGetFuelParamterList when the task's extra info changes, for example
            // when a source is picked, so the fetch button enables or disables.
            if (GetFuelParamterListCommand != null)
            {
                GetFuelParamterListCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets the parameters list.
        /// </summary>
        private async Task GetParametersList()
        {
            AddIsBusy();
            try
            {
                // Grade and source come from the task's saved extra info, which must be non-null
                // here. Only cancellation is caught.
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
        /// Gets condition list value.
        /// </summary>
        private async Task GetCbmTaskConditionValues()
        {
            List<CBMTaskCondition> conditionList = null;
            AddIsBusy();
            // This runs after RefreshJobDetails' loads have completed, so replacing the token does
            // not cancel them.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // A blank CbtId skips the service call. conditionList stays null, and the
                // non-fluid branch then resets the standard rows.
                if (!string.IsNullOrWhiteSpace(SelectedJob.CbtId))
                {
                    conditionList = await VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditionValues(new GetCbmTaskConditionValuesRequest() { PttId = SelectedJob.PttId, CbtId = SelectedJob.CbtId }, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Initialise standard threshold values.
            if (SelectedJob.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) || SelectedJob.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil))
            {
                if (conditionList != null && conditionList.Any() && SelectedJob.CBMStandardList != null && SelectedJob.CBMStandardList.Any())
                {
                    _fluidAnalysisThresholdValues = new List<CBMTaskConditionViewModel>();

                    foreach (var condition in conditionList)
                    {
                        // Conditions with no standard of the same TcmId are dropped. They get
                        // neither colour nor description.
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

                    // Sorting by FromValue makes adjacent rows define band widths below.
                    _fluidAnalysisThresholdValues = _fluidAnalysisThresholdValues.OrderBy(x => x.FromValue).ToList();

                    var standardThresholdList = new BaseStackMeasurementCollection(NavigationContext);

                    var stats = new List<MeasurementStats>();
                    if (_fluidAnalysisThresholdValues != null && _fluidAnalysisThresholdValues.Any())
                    {
                        var standardCount = _fluidAnalysisThresholdValues.Count;
                        // Worked example: three rows with FromValue 0, 30 and 70 give segments of
                        // width 10 labelled "", width 70−30=40 labelled "30%", and width 10
                        // labelled "70%". The first and last segments are always width 10. A
                        // single row takes only the first branch.
                        for (int i = 0; i < standardCount; i++)
                        {
                            if (i == 0)
                            {
                                stats.Add(new MeasurementStats(_fluidAnalysisThresholdValues[i].TcmDescription, 10, "", _fluidAnalysisThresholdValues[i].ConditionColor, false, true));
                            }
                            else if (i < standardCount - 1)
                            {
                                // The middle width is the next row's start minus this row's start,
                                // after each is converted to an integer.
                                stats.Add(new MeasurementStats(_fluidAnalysisThresholdValues[i].TcmDescription, Convert.ToInt32( _fluidAnalysisThresholdValues[i + 1].FromValue) - Convert.ToInt32(_fluidAnalysisThresholdValues[i].FromValue), Convert.ToInt32(_fluidAnalysisThresholdValues[i].FromValue) + "%", _fluidAnalysisThresholdValues[i].ConditionColor, false, true));
                            }
                            else if (i == standardCount - 1)
                            {
                                stats.Add(new MeasurementStats(_fluidAnalysisThresholdValues[i].TcmDescription, 10, Convert.ToInt32(_fluidAnalysisThresholdValues[i].FromValue) + "%", _fluidAnalysisThresholdValues[i].ConditionColor, false, true));
                            }
                        }
                    }

                    // The new collection is cleaned before SetData and only then published, so the
                    // bound control switches to a fully built list.
                    standardThresholdList.Cleanup();
                    // The highlighted stat is the first one whose name equals the Caution
                    // description, or null if none matches.
                    standardThresholdList.SetData(stats, stats.Where(x => x.StatName == EnumsHelper.GetDescription(CbmStandardCondition.Caution)).FirstOrDefault());
                    StandardThresholdList = standardThresholdList;
                }
            }
            else
            {
                if (conditionList != null && conditionList.Any())
                {
                    foreach (var condition in conditionList)
                    {
                        // The standard list is checked again per condition. With no standards,
                        // saved conditions are ignored.
                        if (SelectedJob.CBMStandardList != null && SelectedJob.CBMStandardList.Any())
                        { 
                            var cbmTaskCondition = SelectedJob.CBMStandardList.Where(x => x.TcmId == condition.TcmId).FirstOrDefault();
                            if (cbmTaskCondition != null)
                            {
                                // Saved ranges are applied to the matching standard row and
                                // locked, so they cannot be edited here.
                                cbmTaskCondition.SetFromAndToValue(condition.FromValue, condition.ToValue);
                                cbmTaskCondition.IsReadOnly = true;
                            }
                        }
                    }
                }
                else
                {
                    // Enable standard entries. 
                    SelectedJob.CBMStandardList.ToList().ForEach((x) => { x.SetFromAndToValue(0, 0); x.IsReadOnly = false; });
                }
            }
        }

        /// <summary>
        /// Called when [selected oil grade changed].
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void OnSelectedOilGradeChanged(BaseScrollItem<Lookup> selectedItem)
        {
            // The grade ID is written only when the task has an entity with extra info.
            // selectedItem and its entity are expected to be non-null.
            if (SelectedJob != null && SelectedJob.Entity != null && SelectedJob.Entity.ExtraInfo != null)
            {
                SelectedJob.Entity.ExtraInfo.GrdId = selectedItem.Entity.Identifier;
            }
        }

        /// <summary>
        /// Raises the external changes.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        #endregion

        #region     | Public Method |

        /// <summary>
        /// Sets the save.
        /// </summary>
        public void SetSave()
        {
            // Nothing is written without a task entity. Extra info is copied first, then
            // conditions and trigger jobs, then parameter values.
            if (SelectedJob != null && SelectedJob.Entity != null)
            {
                SelectedJob.SetScheduleTaskExtraInfoForSave();
                SetConditionalTriggersForSave();
                SetParametersListForSave();
            }
        }

        /// <summary>
        /// Set Conditional triggers for save.
        /// </summary>
        private void SetConditionalTriggersForSave()
        {
            // Task conditions are rebuilt before trigger jobs are merged.
            SetTaskConditionForSave();
            SetConditionalTriggerJobsForSave();
        }

        /// <summary>
        /// Set the Trigger job for save
        /// </summary>
        private void SetConditionalTriggerJobsForSave()
        {
            // Rows with a CtjId update the matching entity record: condition, trigger job and
            // deleted flag. Rows without one append their own entity and mark the task dirty. An
            // existing CtjId with no matching record is skipped.
            if (CBMConditionalTriggers != null && CBMConditionalTriggers.Any())
            {
                if (SelectedJob.Entity.CBMConditionalTriggerJob == null)
                {
                    SelectedJob.Entity.CBMConditionalTriggerJob = new List<CBMConditionalTriggerJob>();
                }

                foreach (var item in CBMConditionalTriggers)
                {
                    if (!string.IsNullOrWhiteSpace(item.CtjId))
                    {
                        var conditionJob = SelectedJob.Entity.CBMConditionalTriggerJob.FirstOrDefault(x => x.CtjId == item.CtjId);
                        if (conditionJob != null)
                        {
                            conditionJob.TcmId = item.TcmId;
                            if (item != null && item.SelectedJob != null)
                            {
                                conditionJob.PstIdTrigger = item.SelectedJob.PstId;
                            }

                            conditionJob.IsDeleted = item.IsDeleted;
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
                // An empty trigger collection soft-deletes every saved trigger job. A null
                // collection leaves them untouched.
                if (SelectedJob.Entity.CBMConditionalTriggerJob != null && SelectedJob.Entity.CBMConditionalTriggerJob.Any())
                {
                    SelectedJob.Entity.CBMConditionalTriggerJob.ForEach(x => x.IsDeleted = true);
                }
            }
        }

        /// <summary>
        /// Set the Trigger condition for save
        /// </summary>
        private void SetTaskConditionForSave()
        {
            // The condition list is emptied and refilled on every save, so it mirrors
            // CBMStandardList exactly, including when that list is empty.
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
                foreach (var condition in SelectedJob.CBMStandardList)
                {
                    SelectedJob.Entity.CBMTaskConditions.Add(condition.Entity);
                }
            }
        }

        /// <summary>
        /// Task the parameter list for save
        /// </summary>
        private void SetParametersListForSave()
        {
            // A null or empty parameter list leaves the entity's saved values untouched.
            if (ParametersList != null && ParametersList.Any())
            {
                if (SelectedJob.Entity.CBMTaskParameterValue != null && SelectedJob.Entity.CBMTaskParameterValue.Any())
                {
                    // Deletion runs first. Saved values whose CtvId no longer appears in the list
                    // are soft-deleted, and then live rows are updated or appended.
                    DeleteOldParameters();
                    foreach (var item in ParametersList)
                    {
                        if (!string.IsNullOrWhiteSpace(item.CtvId))
                        {
                            UpdateExistingParameter(item);
                        }
                        else
                        {
                            SelectedJob.Entity.CBMTaskParameterValue.Add(item.Entity);
                        }
                    }
                }
                else
                {
                    // With no saved values yet, the entity gets a fresh list holding every row's
                    // entity.
                    InitialiseOilsParameterList();
                }
            }
        }

        /// <summary>
        /// Initialise parameter list for Lube and Fuel oils
        /// </summary>
        private void InitialiseOilsParameterList()
        {
            SelectedJob.Entity.CBMTaskParameterValue = new List<CBMTaskParameterValue>();
            ParametersList.ToList().ForEach(item => SelectedJob.Entity.CBMTaskParameterValue.Add(item.Entity));
        }

        /// <summary>
        /// Update parameter value in old list.
        /// </summary>
        /// <param name="parameter">The item.</param>
        private void UpdateExistingParameter(CBMTaskParameterValueViewModel parameter)
        {
            // The first non-deleted saved value whose CtvId or CjpId matches is updated. A value
            // DeleteOldParameters just flagged as deleted is not matched. With no match, nothing
            // is written.
            var existingParameter = SelectedJob.Entity.CBMTaskParameterValue.FirstOrDefault(x => (x.CtvId == parameter.CtvId || x.CjpId == parameter.CjpId) && x.IsDeleted == false);
            if (existingParameter != null)
            {
                existingParameter.ParameterName = parameter.ParameterName;
                existingParameter.ParameterUnit = parameter.ParameterUnit;
                existingParameter.MaximumRange = parameter.MaximumRange;
                existingParameter.MinimumRange = parameter.MinimumRange;
                existingParameter.IsDeleted = parameter.IsDeleted;
            }    
        }

        /// <summary>
        /// Deletes the old parameters.
        /// </summary>
        private void DeleteOldParameters()
        {
            // For example, saved A, B and C with the list holding A and C soft-deletes only B.
            // ToList materialises the deferred query before the flags are changed.
            var removeParams = SelectedJob.Entity.CBMTaskParameterValue.Where(x => !ParametersList.Select(y => y.CtvId).Contains(x.CtvId));
            if (removeParams != null && removeParams.Any())
            {
                removeParams.ToList().ForEach(x => x.IsDeleted = true);
            }
        }

        #endregion

        #region         | Cleanup |

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Children are released first, then the owner callback and the command, and base
            // cleanup runs last.
            CleanupObjects();
            CleanupActions();
            CleanupCommand();
            base.Cleanup();
        }

        /// <summary>
        /// Cleanup Objects
        /// </summary>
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

            if (_selectedJob != null)
            {
                // The handlers are detached before the task is cleaned up, so it can no longer
                // call back into this object.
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
        /// Cleanup Actions
        /// </summary>
        private void CleanupActions()
        {
            if (ExternalChanges != null)
            {
                // Dropping the reference releases the owner's callback, so no later change
                // notification reaches it.
                ExternalChanges = null;
            }
        }

        /// <summary>
        /// Cleanup Commands
        /// </summary>
        private void CleanupCommand()
        {
            // A later access to GetFuelParamterListCommand would build a fresh command.
            _getFuelParamterListCommand = null;
        }
        #endregion |   Cleanup   |
    }
}

/*
 * Backs the editor for a condition-based maintenance job that analyses parameters, and keeps the
 * job's parameter list, its conditional trigger jobs and its threshold bands in step with the job
 * entity. The constructor stores the job, builds or reuses its parameter list, and starts an
 * asynchronous refresh. That refresh loads standard values, the job list and task templates in
 * parallel, then builds the trigger and threshold views from stored data or from the vessel
 * service. Edits flow up through ExternalChanges and the job's dirty flag. SetSave copies the
 * edited state back into SelectedJob.Entity before saving, and Cleanup unhooks the job's events
 * and releases the child view models.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Collections.Generic;
using System.Threading;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System.Globalization;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.CBMJobs
{
    public class ParameterAnalysisDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Raised when this view model's dirty state changes and when the selected job raises its
        /// own ExternalChanges. It is set to null in CleanupActions.
        /// </summary>
        public Action ExternalChanges;
        private String _vesselId;
        private String _componentId;
        /// <summary>
        /// Threshold rows sorted by FromValue. They are either wrapped from the entity's stored
        /// CBMTaskConditions or built from conditions fetched in GetCbmTaskConditionValues.
        /// </summary>
        List<CBMTaskConditionViewModel> _fluidAnalysisThresholdValues;
        private Boolean _isJObCodeVisible;
        public Boolean IsJobCodeVisible
        {
            get => _isJObCodeVisible;
            set => Set(() => IsJobCodeVisible, ref _isJObCodeVisible, value);
        }

        private BaseStackMeasurementCollection _standardThresholdList;
        public BaseStackMeasurementCollection StandardThresholdList
        {
            get => _standardThresholdList;
            set => Set(() => StandardThresholdList, ref _standardThresholdList, value);
        }

        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;
        public FluidAnalysisDetailsViewModel FluidAnalysisDetail
        {
            get => _fluidAnalysisDetail;
            set => Set(() => FluidAnalysisDetail, ref _fluidAnalysisDetail, value);
        }

        private FuelOilSourceCollectionViewModel _parametersList;
        public FuelOilSourceCollectionViewModel ParametersList
        {
            get => _parametersList;
            set => Set(() => ParametersList, ref _parametersList, value);
        }

        private string _officeJobDescription;
        public string OfficeJobDescription
        {
            get => _officeJobDescription;
            set => Set(() => OfficeJobDescription, ref _officeJobDescription, value);
        }

        private ComponentScheduleTaskViewModel _selectedJob;
        public ComponentScheduleTaskViewModel SelectedJob
        {
            get => _selectedJob;
            set => Set(() => SelectedJob, ref _selectedJob, value);
        }

        public bool IsIntervalTypeEnable
        {
            get => _isIntervalTypeEnable;
            set => Set(() => IsIntervalTypeEnable, ref _isIntervalTypeEnable, value);
        }

        private Boolean _isDecriptionOfEventVisible;
        public Boolean IsDecriptionOfEventVisible
        {
            get => _isDecriptionOfEventVisible;
            set => Set(() => IsDecriptionOfEventVisible, ref _isDecriptionOfEventVisible, value);
        }

        private ConditionalJobAddEditViewModel _cbmConditionalTriggers;
        public ConditionalJobAddEditViewModel CBMConditionalTriggers
        {
            get => _cbmConditionalTriggers;
            set => Set(() => CBMConditionalTriggers, ref _cbmConditionalTriggers, value);

        }
        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get => _isInViewMode;
            set => Set(() => IsInViewMode, ref _isInViewMode, value);
        }
        /// <summary>
        /// Backing field for IsIntervalTypeEnable. It starts as true, so interval type editing is
        /// enabled unless something turns it off.
        /// </summary>
        private bool _isIntervalTypeEnable = true;
        private List<Lookup> _cbmTaskTemplates;
        public List<Lookup> CbmTaskTemplates
        {
            get => _cbmTaskTemplates;
            set => Set(() => CbmTaskTemplates, ref _cbmTaskTemplates, value);
        }

        private RelayCommand _getParamterListCommand;
        /// <summary>
        /// The command is created lazily on first access. CanGetParamterList decides whether it can
        /// run, and RaiseGetParameterListCommandChanges asks for that to be checked again when the
        /// job's extra info changes. CleanupCommand nulls the field, so a later access would build
        /// a new command.
        /// </summary>
        public RelayCommand GetParamterListCommand => _getParamterListCommand ?? (_getParamterListCommand = new RelayCommand(GetParameterList, CanGetParamterList));

        public ParameterAnalysisDetailViewModel(INavigationContext navigationContext, ComponentScheduleTaskViewModel selectedJob, String vesselId, String componentId) : base(navigationContext)
        {
            // The job is assigned to the field directly, so no property change is raised during
            // construction.
            _selectedJob = selectedJob;
            if (_selectedJob != null)
            {
                _selectedJob.SetIntervalValues();
            }
            _vesselId = vesselId;
            _componentId = componentId;
            // The refresh is not awaited. It runs synchronously only until its first incomplete
            // await, so OnInitialised runs while the loads may still be in progress.
            _ = RefreshJobDetails();
            OnInitialised();
        }

        /// <summary>
        /// Design-time constructor. Sample data is filled in only when IsInDesignMode is true;
        /// otherwise every property stays at its default.
        /// </summary>
        public ParameterAnalysisDetailViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                ParametersList = new FuelOilSourceCollectionViewModel();
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(new FluidAnalysisDetails() { FuelOilSource = "Source oil details", AnalysedByCompany = "BMI Oiled companies", FuelOilGrade = "A Grade" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                ComponentScheduleTaskViewModel job = new ComponentScheduleTaskViewModel(new ComponentScheduleTask() { LastCompleteDate = DateTime.Now, JobIntervalType = "Calendar based", ResponsibleDepartment = "Electronics" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                job.Calendar = 5;
                job.IsCalendarBased = true;
                SelectedJob = job;
            }
        }

		protected override void OnIsDirtyChanged()
        {
            // Outside listeners hear of the dirty change before the base class handles it.
            ExternalChanges?.Invoke();
            base.OnIsDirtyChanged();

        }

        /// <summary>
        /// Method to perform validation
        /// </summary>
        /// <returns>model is valid or not</returns>
        public override bool Validate()
        {
            // True when there is no list at all, or when every entry is flagged IsDeleted, which
            // also covers an empty list. Deleted entries do not count as present.
            Boolean hasNoParameterFound = ParametersList == null || (ParametersList != null && !ParametersList.Any(parameter => !parameter.IsDeleted));
            if (hasNoParameterFound)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one parameter should be present.");
            }

            // The warning is shown even when base validation also fails, and validation fails
            // whenever no live parameter remains.
            return base.Validate() && !hasNoParameterFound;
        }

        private void OnInitialised()
        {
            // Runs after RefreshJobDetails has been started, so the parameter list is in place
            // before the asynchronous part of the refresh reaches InitialiseValues and
            // GetParameterListAsync.
            SetParameterList();
            SelectedJob.SetApprover();
            SelectedJob.SetResponsibleDepartment();
        }

        /// <summary>
        /// Method to set parameter details 
        /// </summary>
        private void SetParameterList()
        {
            // Reuses the job's own list only when it is a FuelOilSourceCollectionViewModel.
            // Otherwise a new list keyed by the job's ID is created and stored back on the job, so
            // a later editor for the same job finds and reuses it.
            if (_selectedJob != null && _selectedJob.ParametersList != null && _selectedJob.ParametersList is FuelOilSourceCollectionViewModel)
            {
                ParametersList = _selectedJob.ParametersList as FuelOilSourceCollectionViewModel;
            }
            else if (_selectedJob != null)
            {
                // When the job is null, ParametersList stays null and Validate will report that no
                // parameter is present.
                ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, _selectedJob.ID)
                {
                    ValuesChanged = MakeSelectedJobDirty
                };
                _selectedJob.ParametersList = ParametersList;
            }
        }

        /// <summary>
        /// Method to make selected job dirty
        /// </summary>
        private void MakeSelectedJobDirty()
        {
            if (_selectedJob != null)
            {
                _selectedJob.AddIsDirty();
            }
        }

		/// <summary>
		/// method to refresh job details 
		/// </summary>
		/// <returns>async task</returns>
		private async Task RefreshJobDetails()
		{
			// The busy counter is raised here and lowered in the finally block, so it is lowered
			// even when a load throws or is cancelled.
			AddIsBusy();
			// The previous token is released before a new one is created. All three loads below
			// share this one token.
			ReleaseCurrentCancelationToken();
			var cancelToken = CreateCurrentCancelationToken();
			try
            {
				// If any of these loads throws, the exception leaves the method and the extra
				// info, value initialisation and fallback job below do not run.
				await Task.WhenAll(
                    SelectedJob.GetSelectedStandardValues(cancelToken),
                    SelectedJob.GetJobList(cancelToken),
                    GetParameterTaskTemplates(cancelToken));
			}
			finally
			{
				RemoveIsBusy();
			}

			// Extra info is applied only after the standard values and job list have loaded.
			if (SelectedJob != null)
			{
				SelectedJob.SetScheduleTaskExtraInfo();
			}
			// InitialiseValues needs JobsList and CBMStandardList from the loads above, because it
			// passes them into every trigger view model it builds.
			await InitialiseValues();
			if (SelectedJob == null)
			{
				// Ensures bindings have a job object after initialisation when none was supplied.
				SelectedJob = new ComponentScheduleTaskViewModel(NavigationContext);
			}
		}
		/// <summary>
		/// method to get parameter task templates 
		/// </summary>
		/// <param name="token">cancellation token</param>
		/// <returns>async task</returns>
		public async Task GetParameterTaskTemplates(CancellationToken token)
		{
			try
			{
				// Without a CbtId nothing is requested and CbmTaskTemplates keeps its current
				// value. A cancellation is swallowed with the same effect.
				if (SelectedJob != null && !string.IsNullOrWhiteSpace(SelectedJob.CbtId))
				{
					CbmTaskTemplates = await VMService.DataService.VesselServiceCoreAPI.GetCBMTaskTemplate(SelectedJob.CbtId, token);
				}
			}
			catch (OperationCanceledException)
			{
				// do nothing
			}
		}
		/// <summary>
		/// method to initialise values
		/// </summary>
		/// <returns>async task</returns>
		private async Task InitialiseValues()
        {
            // A new trigger collection replaces any previous one. Any change to its conditions
            // marks the selected job dirty, so edits show up in the job's save state.
            CBMConditionalTriggers = new ConditionalJobAddEditViewModel(NavigationContext)
            {
                ConditionalValuesChanged = () => { SelectedJob.AddIsDirty(); }
            };
            if (_selectedJob != null)
            {
				if (SelectedJob.JobDescription != null)
				{
					// The guideline text and the description are joined with a newline into one
					// office description.
					OfficeJobDescription = SelectedJob.JobDescription.GuidelineText + Environment.NewLine + SelectedJob.JobDescription.Description;
				}
				// Both handlers are removed again in CleanupObjects before the job is cleaned up.
				_selectedJob.ExternalChanges += RaiseExternalChanges;
                _selectedJob.ExtraInfoPropertiesChanged += RaiseGetParameterListCommandChanges;
                if (_selectedJob.Entity != null && _selectedJob.Entity.CBMConditionalTriggerJob != null
                    && _selectedJob.Entity.CBMConditionalTriggerJob.Any(condition => !condition.IsDeleted))
                {
                    // Only stored triggers not flagged IsDeleted are wrapped. Each one gets the
                    // job list, standard list and PjbId loaded for the job.
                    CBMConditionalTriggers.AddRange(_selectedJob.Entity.CBMConditionalTriggerJob.Where(condition => !condition.IsDeleted)
                        .Select(condition => new CBMConditionalTriggerJobViewModel(condition, NavigationContext, SelectedJob.JobsList, SelectedJob.CBMStandardList, SelectedJob.PjbId, false)));
                }
                // Stored parameter values are reloaded from the server only when the user has no
                // unsaved parameter edits, so pending changes are not overwritten.
                if (!IsParametersListDirty() && _selectedJob.Entity != null && _selectedJob.Entity.CBMTaskParameterValue != null
                    && _selectedJob.Entity.CBMTaskParameterValue.Any())
                {
                    await GetParameterListAsync();
                }
                // Conditions are fetched when the job has no PstId or no stored conditions.
                // Otherwise the stored conditions are wrapped as they are, and
                // StandardThresholdList is not rebuilt on that path.
                if (string.IsNullOrWhiteSpace(SelectedJob.PstId) || SelectedJob.Entity.CBMTaskConditions == null || (SelectedJob.Entity.CBMTaskConditions != null && !SelectedJob.Entity.CBMTaskConditions.Any()))
                {
                    await GetCbmTaskConditionValues();
                }
                else
                {

                    _fluidAnalysisThresholdValues = new List<CBMTaskConditionViewModel>();

                    _fluidAnalysisThresholdValues.AddRange(SelectedJob.Entity.CBMTaskConditions.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));


                }
            }
        }

        /// <summary>
        /// Method to check can get parameter list for file
        /// </summary>
        private bool CanGetParamterList()
        {
            // Enabled only when a job exists and has a parameter analysis task template ID.
            return SelectedJob != null && !string.IsNullOrWhiteSpace(SelectedJob.ParameterAnalysisTaskTemplateId);
        }

        /// <summary>
        /// Method to get parameter list for file from ship sure
        /// </summary>
        private void GetParameterList()
        {
            if (SelectedJob != null)
            {
                // The template ID is copied onto the list before the fetch. Passing null as the
                // second argument asks for parameters without stored values, unlike
                // GetParameterListAsync. The task is not awaited.
                ParametersList.TaskTemplateId = SelectedJob.ParameterAnalysisTaskTemplateId;
                _ = ParametersList.GetParameterList(SelectedJob.CbtId, null);
            }
        }

        /// <summary>
        /// Method to check if parameters list is dirty
        /// </summary>
        private bool IsParametersListDirty()
        {
            // An entry counts as dirty only when it is both not deleted and IsDirty.
            return ParametersList != null && ParametersList.Any(parameter => !parameter.IsDeleted && parameter.IsDirty);
        }

        /// <summary>
        /// Method to raise execution changed event of get parameter list command
        /// </summary>
        private void RaiseGetParameterListCommandChanges()
        {
            // The property getter creates the command if needed, so this check always passes.
            if (GetParamterListCommand != null)
            {
                GetParamterListCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// To get parameker list details
        /// </summary>
        /// <returns>async task</returns>
        private async Task GetParameterListAsync()
        {
            AddIsBusy();
            try
            {
                // The list is filled using the job's CbtId and its stored CBMTaskParameterValue
                // entries. A cancellation is swallowed and leaves the list as the collection left
                // it.
                ParametersList.TaskTemplateId = _selectedJob.ParameterAnalysisTaskTemplateId;
                await ParametersList.GetParameterList(_selectedJob.CbtId, _selectedJob.Entity.CBMTaskParameterValue);
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Method to get conditional job list and build threshold value list
        /// </summary>
        /// <returns>async task enumerable</returns>
        private async Task GetCbmTaskConditionValues()
        {
            AddIsBusy();
            // The token from RefreshJobDetails is replaced. Its parallel loads have already
            // finished by the time InitialiseValues reaches this point.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<CBMTaskCondition> conditionList = null;
            try
            {
                // With a blank CbtId no request is made, conditionList stays null and nothing
                // below is built.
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
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            // Fetched conditions and the job's standard list must both be non-empty. Otherwise the
            // threshold values and StandardThresholdList keep their previous contents.
            if (conditionList != null && conditionList.Any() && SelectedJob.CBMStandardList != null && SelectedJob.CBMStandardList.Any())
            {
                _fluidAnalysisThresholdValues = new List<CBMTaskConditionViewModel>();
                foreach (var condition in conditionList)
                {
                    // Each fetched condition takes its colour and description from the standard
                    // with the same TcmId. Conditions with no matching standard are dropped.
                    CBMTaskConditionViewModel cbmTaskCondition = SelectedJob.CBMStandardList.FirstOrDefault(x => x.TcmId == condition.TcmId);
                    if (cbmTaskCondition != null)
                    {
                        CBMTaskConditionViewModel thresholdValue = new CBMTaskConditionViewModel(NavigationContext, false)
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
                // Sorting by FromValue orders the bands from low to high before they are written
                // to the entity and turned into stats.
                _fluidAnalysisThresholdValues = _fluidAnalysisThresholdValues.OrderBy(x => x.FromValue).ToList();
                SelectedJob.Entity.CBMTaskConditions = _fluidAnalysisThresholdValues.Select(x => x.Entity).ToList();

                BaseStackMeasurementCollection standardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
                List<MeasurementStats> stats = new List<MeasurementStats>();
                // This matters when no fetched condition matched a standard: the list is then
                // empty and the bar gets no stats.
                if (_fluidAnalysisThresholdValues != null && _fluidAnalysisThresholdValues.Any())
                {
                    int standardCount = _fluidAnalysisThresholdValues.Count;
                    for (int i = 0; i < standardCount; i++)
                    {
                        // The first and last bands get a fixed width of 10, and the first one has
                        // an empty label. Each middle band is as wide as the gap to the next
                        // FromValue. For example, FromValue 0, 30 and 70 give widths 10, 40 and 10
                        // with labels "", "30%" and "70%".
                        if (i == 0)
                        {

                            stats.Add(new MeasurementStats(_fluidAnalysisThresholdValues[i].TcmDescription, (10), "", _fluidAnalysisThresholdValues[i].ConditionColor,
                            false, true));
                        }
                        else if (i < standardCount - 1)
                        {
                            // Both FromValue numbers are converted to integers before subtracting,
                            // so the width and label are whole numbers.
                            stats.Add(new MeasurementStats(_fluidAnalysisThresholdValues[i].TcmDescription, Convert.ToInt32(_fluidAnalysisThresholdValues[i + 1].FromValue) - (Convert.ToInt32(_fluidAnalysisThresholdValues[i].FromValue)), Convert.ToInt32(_fluidAnalysisThresholdValues[i].FromValue) + "%", _fluidAnalysisThresholdValues[i].ConditionColor,
                            false, true));
                        }

                        else if (i == standardCount - 1)
                        {
                            stats.Add(new MeasurementStats(_fluidAnalysisThresholdValues[i].TcmDescription, 10, Convert.ToInt32(_fluidAnalysisThresholdValues[i].FromValue) + "%", _fluidAnalysisThresholdValues[i].ConditionColor,
                            false, true));
                        }

                    }


                }
                // A new collection is built each time and then assigned through the property,
                // which raises the change notification for the bound view.
                standardThresholdList.Cleanup();
                // The default stat is the first one whose StatName equals the description text of
                // CbmStandardCondition.Normal, or null when none does.
                standardThresholdList.SetData(stats, stats.Where(x => x.StatName == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(CbmStandardCondition.Normal)).FirstOrDefault());
                StandardThresholdList = standardThresholdList;
            }
        }

        /// <summary>
        /// Method to raise external chanages event
        /// </summary>
        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// method to set values for saving
        /// </summary>
        public void SetSave()
        {
            // All three steps write into SelectedJob.Entity, so they run only when both the job
            // and its entity exist. Extra info is set first, then triggers, then parameters.
            if (SelectedJob != null && SelectedJob.Entity != null)
            {
                SelectedJob.SetScheduleTaskExtraInfoForSave();
                SetConditionalTriggerJobsForSave();
                SetParametersListForSave();
            }
        }
        /// <summary>
        /// Method to set conditional trigger jobs for save
        /// </summary>
        private void SetConditionalTriggerJobsForSave()
        {
            if (CBMConditionalTriggers != null && CBMConditionalTriggers.Any())
            {
                // The entity's trigger list is created on demand so that new triggers can be
                // added.
                if (SelectedJob.Entity.CBMConditionalTriggerJob == null)
                {
                    SelectedJob.Entity.CBMConditionalTriggerJob = new List<CBMConditionalTriggerJob>();
                }
                foreach (var item in CBMConditionalTriggers)
                {
                    // A trigger with a CtjId updates the stored trigger with the same ID. If no
                    // stored trigger matches, the edit is not copied.
                    if (!string.IsNullOrWhiteSpace(item.CtjId))
                    {
                        var existingCondition = SelectedJob.Entity.CBMConditionalTriggerJob.FirstOrDefault(x => x.CtjId == item.CtjId);
                        if (existingCondition != null)
                        {
                            existingCondition.TcmId = item.TcmId;
                            if (item != null && item.SelectedJob != null)
                            {
                                existingCondition.PstIdTrigger = item.SelectedJob.PstId;
                            }

                            existingCondition.IsDeleted = item.IsDeleted;
                        }
                    }
                    else
                    {
                        // New triggers without a CtjId are added as their entity objects, and the
                        // job is marked dirty so the addition is saved.
                        SelectedJob.Entity.CBMConditionalTriggerJob.Add(item.Entity);
                        SelectedJob.AddIsDirty();
                    }
                }
            }
            else if (CBMConditionalTriggers != null)
            {
                // An empty but existing trigger collection means the user removed every trigger,
                // so all stored ones are flagged deleted. A null collection changes nothing.
                if (SelectedJob.Entity.CBMConditionalTriggerJob != null && SelectedJob.Entity.CBMConditionalTriggerJob.Any())
                {
                    SelectedJob.Entity.CBMConditionalTriggerJob.ForEach(x => x.IsDeleted = true);
                }
            }
        }
        /// <summary>
        /// Method to set conditional parameters list for save
        /// </summary>
        private void SetParametersListForSave()
        {
            // An empty or null parameter list leaves the stored values unchanged.
            if (ParametersList != null && ParametersList.Any())
            {
                if (SelectedJob.Entity.CBMTaskParameterValue != null && SelectedJob.Entity.CBMTaskParameterValue.Any())
                {
                    // Stored values whose CtvId is missing from the UI list are flagged deleted
                    // first. Then UI entries with an ID update their stored match, and entries
                    // without an ID are appended.
                    DeleteOldParameters();
                    foreach (var parameter in ParametersList)
                    {
                        if (!string.IsNullOrWhiteSpace(parameter.CtvId))
                        {
                            UpdateExistingParameter(parameter);
                        }
                        else
                        {
                            SelectedJob.Entity.CBMTaskParameterValue.Add(parameter.Entity);
                        }
                    }
                }
                else
                {
                    // When the entity has no stored values, the list is built straight from every
                    // UI entry's entity.
                    InitialiseParameterList();
                }
            }
        }
        /// <summary>
        /// Method to initialise paramter value list
        /// </summary>
        private void InitialiseParameterList()
        {
            // The entity's list is replaced rather than merged, which is valid only on the path
            // where it held no entries.
            SelectedJob.Entity.CBMTaskParameterValue = new List<CBMTaskParameterValue>();
            SelectedJob.Entity.CBMTaskParameterValue.AddRange(ParametersList.Select(x => x.Entity));
        }
        /// <summary>
        /// Method to update existing paramter details
        /// </summary>
        private void UpdateExistingParameter(CBMTaskParameterValueViewModel parameter)
        {
            // The match is made on either CtvId or CjpId, and only among stored values not already
            // deleted. The first match wins.
            var existingParameter = SelectedJob.Entity.CBMTaskParameterValue.FirstOrDefault(x => (x.CtvId == parameter.CtvId || x.CjpId == parameter.CjpId) && !x.IsDeleted);
            if (existingParameter != null)
            {
                existingParameter.ParameterName = parameter.ParameterName;
                existingParameter.ParameterUnit = parameter.ParameterUnit;
                existingParameter.MaximumRange = parameter.MaximumRange;
                existingParameter.MinimumRange = parameter.MinimumRange;
                // The deleted flag is copied as well, so a parameter removed in the UI is flagged
                // deleted in the stored entity.
                existingParameter.IsDeleted = parameter.IsDeleted;
            }
        }
        /// <summary>
        /// Method to delete old parameter details
        /// </summary>
        private void DeleteOldParameters()
        {
            // Where is lazy, and ToList below takes the matches into a list before IsDeleted is
            // changed on them.
            IEnumerable<CBMTaskParameterValue> deletedParameterList = SelectedJob.Entity.CBMTaskParameterValue.Where(x => !ParametersList.Select(y => y.CtvId).Contains(x.CtvId));
            if (deletedParameterList != null && deletedParameterList.Any())
            {
                deletedParameterList.ToList().ForEach(x => x.IsDeleted = true);
            }
       
		}

		/// <summary>
		/// Method to perform cleanup operations
		/// </summary>
		public override void Cleanup()
		{
			// Child objects and event subscriptions are released before the ExternalChanges
			// delegate and the command are dropped, and the base cleanup runs last.
			CleanupObjects();
			CleanupActions();
			CleanupCommand();
			base.Cleanup();
		}

        /// <summary>
        /// Method to perform cleanup operations on objects
        /// </summary>
        private void CleanupObjects()
		{
			// Fields are cleared directly instead of through the properties, so no change
			// notifications are raised during cleanup.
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
            if (_selectedJob != null)
            {
                // The handlers added in InitialiseValues are removed before the job is cleaned up,
                // so the job no longer calls back into this view model.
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
            if (_cbmTaskTemplates != null)
            {
                // The template list is cleared before the reference is dropped.
                _cbmTaskTemplates.Clear();
                _cbmTaskTemplates = null;
            }
        }

        /// <summary>
        /// Method to perform cleanup operations on actions
        /// </summary>
        private void CleanupActions()
		{
			// Dropping the delegate detaches every outside listener at once.
			if (ExternalChanges != null)
			{
				ExternalChanges = null;
			}
		}

		/// <summary>
		/// Method to perform cleanup operations on commands
		/// </summary>
		private void CleanupCommand()
		{
			_getParamterListCommand = null;
		}
	}
}

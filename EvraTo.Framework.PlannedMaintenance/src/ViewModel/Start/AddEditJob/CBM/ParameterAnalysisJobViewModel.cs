using System;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using System.Threading;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.CBM
{
    /// <summary>
    /// View model for a parameter analysis job: loads the conditions and task templates of the
    /// schedule task's CBM task and enables fetching the parameters to analyse once a task template
    /// is selected.
    /// </summary>
    public class ParameterAnalysisJobViewModel : BaseViewModel
    {
        #region Variables
        /// <summary>
        /// VesselId
        /// </summary>
        private string _vesselId = null;

        /// <summary>
        /// Exposed only through IsJobCodeVisible; nothing in this class sets it.
        /// </summary>
        private bool _isJobCodeVisible;
        private ScheduleTaskViewModel _selectedScheduleTask = null;

        /// <summary>
        /// Department List
        /// </summary>
        private List<Lookup> _departmentList;

        /// <summary>
        /// Condition List
        /// </summary>
        private List<CBMTaskConditionViewModel> _cBMStandardList;

        /// <summary>
        /// Calendar Based Attribute List
        /// </summary>
        private List<Lookup> _calendarBasedList;

        /// <summary>
        /// Counter Based Attribute List
        /// </summary>
        private List<Lookup> _counterBasedList;

        /// <summary>
        /// Job Interval Type List
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;

        /// <summary>
        /// CBM Task Templates
        /// </summary>
        private List<Lookup> _cbmTaskTemplates;

        /// <summary>
        /// Get Parameter List Command Variable
        /// </summary>
        private RelayCommand _getParamterListCommand;
        #endregion

        #region Properties

        /// <summary>
        /// Is Job code field is visible, as you change the class you can see jobcode prefix naming
        /// therfore it is not visible in add mode
        /// </summary>
        public bool IsJobCodeVisible
        {
            get
            {
                return _isJobCodeVisible;
            }
            set
            {
                Set(() => IsJobCodeVisible, ref _isJobCodeVisible, value);
            }
        }
        /// <summary>
        /// Get Set Selected Schedule Task
        /// </summary>
        public ScheduleTaskViewModel SelectedScheduleTask
        {
            get { return _selectedScheduleTask; }
            set
            {
                Set(() => SelectedScheduleTask, ref _selectedScheduleTask, value);
            }
        }

        /// <summary>
        /// Getter and Setter for Department List
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        /// <summary>
        /// Getter and Setter for CBM Standard List
        /// </summary>
        public List<CBMTaskConditionViewModel> CBMStandardList
        {
            get { return _cBMStandardList; }
            set
            {
                Set(() => CBMStandardList, ref _cBMStandardList, value);
            }
        }

        /// <summary>
        /// Getter and Setter for Calendar Based  List
        /// </summary>
        public List<Lookup> CalendarBasedList
        {
            get { return _calendarBasedList; }
            set
            {
                Set(() => CalendarBasedList, ref _calendarBasedList, value);
            }
        }

        /// <summary>
        /// Getter and Setter for Counter Based List
        /// </summary>
        public List<Lookup> CounterBasedList
        {
            get { return _counterBasedList; }
            set
            {
                Set(() => CounterBasedList, ref _counterBasedList, value);
            }
        }

        /// <summary>
        /// Getter and Setter for Job Interval Type List
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set
            {
                Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value);
            }
        }

        /// <summary>
        /// Getter and Setter for Task Template List
        /// </summary>
        public List<Lookup> CbmTaskTemplates
        {
            get { 
                return _cbmTaskTemplates; 
            }
            set
            {
                Set(() => CbmTaskTemplates, ref _cbmTaskTemplates, value);
            }
        }

        /// <summary>
        ///  Get List Button Command
        /// </summary>
        public RelayCommand GetParamterListCommand
        {
            get
            {
                return _getParamterListCommand ??
                       (_getParamterListCommand = new RelayCommand(GetParameterList, CanGetParamters));
            }
        }
        #endregion

        #region ViewModel Constructors

        /// <summary>
        /// Constructor with navigation context
        /// </summary>
        /// <param name="navigationContext">navigationContext</param>
        /// <param name="selectedScheduleTask">Schedule Task</param>
        /// <param name="vesselId">Vessel Id</param>
        public ParameterAnalysisJobViewModel(INavigationContext navigationContext, ScheduleTaskViewModel selectedScheduleTask, String vesselId)
            : base(navigationContext)
        {
            // The backing field is assigned directly so that no property change is raised before
            // initialisation, and OnInitialised below depends on it.
            _selectedScheduleTask = selectedScheduleTask;
            _vesselId = vesselId;
            // Must run after the schedule task is assigned, because initialisation reads it and
            // wires its callback.
            OnInitialised();
        }

        /// <summary>
        /// Constructor without navigationcontext
        /// </summary>
        public ParameterAnalysisJobViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }

        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gets invoked during initialisation of this viewmodel.
        /// </summary>
        private void OnInitialised()
        {
            // The load is started but not awaited, so the constructor returns while conditions and
            // templates are still loading.
            var task = GetDropdownValues();            
            // This throws if the view model was built with a null schedule task, unlike the null
            // checks used elsewhere in this class.
            SelectedScheduleTask.ExtraInfoValueChanged = RaiseGetParamterCommandChanges;
        }

        /// <summary>
        /// Set Extra Info
        /// </summary>
        public void SetExtraInfo()
        {
            if (SelectedScheduleTask != null)
            {
                // The callback is wired again here so a schedule task that was replaced after
                // construction still refreshes the command state.
                SelectedScheduleTask.ExtraInfoValueChanged = RaiseGetParamterCommandChanges;

                SetIntervalDetails();

                // setting extra info is called when editing class so that in case of change in any extrainfo, Get Paramater button get relevent permissions
                RaiseGetParamterCommandChanges();
            }
        }

        /// <summary>
        /// Set details when interval type is  changed
        /// </summary>
        public void SetIntervalDetails()
        {
            
            // Interval setup runs in a fixed order: derive the interval type, fill the dropdowns
            // from the lookup lists, select the matching interval, then restore saved interval
            // values.
            if (SelectedScheduleTask != null)
            {
                SelectedScheduleTask.SetJobIntervalType();
                SelectedScheduleTask.SetIntervalTypeDropDowns(CalendarBasedList, CounterBasedList, JobIntervalTypeList);
                
                // JobIntervalTypeList must be assigned before this is called, or FirstOrDefault
                // throws; if no attribute matches, the selection becomes null.
                SelectedScheduleTask.SelectedJobInterval = JobIntervalTypeList.FirstOrDefault(x => x.AttributeId == SelectedScheduleTask.JobIntervalTypeId);

                // Saved interval values are restored only when the entity holds at least one of
                // them, so a new job keeps the defaults.
                if (SelectedScheduleTask.Entity != null && SelectedScheduleTask.Entity.TaskIntervalValues != null &&
                    SelectedScheduleTask.Entity.TaskIntervalValues.Any())
                {
                    SelectedScheduleTask.SetScheduleTaskIntervalValues();
                }
            }
        }

        /// <summary>
        /// Gets all the dropdown list
        /// </summary>
        private async Task GetDropdownValues()
        {
            AddIsBusy();
            // The previous token is released before a new one is created, so an earlier load still
            // running is cancelled rather than overwriting the lists afterwards.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Both lookups share one token and run in parallel; busy is cleared only after
                // both finish.
                await Task.WhenAll(GetConditionList(token),
                           GetParameterTaskTemplates(token)).ConfigureAwait(true);
            }           
            finally
            {
                // Busy is cleared here even when a load throws something other than cancellation;
                // such an exception stays on the unobserved task.
                RemoveIsBusy();
            }
        }

        /// <summary>
        ///  Get CBM parameter analysis templates to search corresponding task template code
        /// </summary>
        public async Task GetParameterTaskTemplates(CancellationToken token)
        {
            try
            {
                // With no CBM task id, no request is made and CbmTaskTemplates keeps its previous
                // value, null on first load.
                if (SelectedScheduleTask != null && !String.IsNullOrWhiteSpace(SelectedScheduleTask.CbmTaskId))
                {
                    CbmTaskTemplates = await VMService.DataService.VesselServiceCoreAPI
                                                .GetCBMTaskTemplate(SelectedScheduleTask.CbmTaskId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Fetch Condition List
        /// </summary>
        /// <param name="token"></param>
        private async Task GetConditionList(CancellationToken token)
        {
            List<CBMTaskCondition> cbmConditions = null;
            try
            {
                // With no CBM task id, no request is made and CBMStandardList keeps its previous
                // value.
                if (_selectedScheduleTask != null && !string.IsNullOrWhiteSpace(_selectedScheduleTask.CbmTaskId))
                {
                    // This uses the current cancellation token, which is the same one
                    // CreateCurrentCancelationToken produced for this load.
                    cbmConditions = await VMService.DataService.VesselServiceCoreAPI
                                                .GetCbmTaskConditions(_selectedScheduleTask.CbmTaskId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }

            // An empty or cancelled result leaves the earlier list in place instead of clearing
            // it.
            if (cbmConditions != null && cbmConditions.Any())
            {
                // Each condition is wrapped in its own view model that shares this navigation
                // context.
                CBMStandardList = new List<CBMTaskConditionViewModel>(cbmConditions.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        ///  Get Paramerters based on task template and current System date
        /// </summary>
        private void GetParameterList()
        {
            if (SelectedScheduleTask != null)
            {
                // The fetch is started and not awaited, so the command returns at once.
                var task = SelectedScheduleTask.GetParametersToAnalyse();
            }
            
        }

        /// <summary>
        /// Enable or Disable the Get Parameters command
        /// </summary>
        private bool CanGetParamters()
        {
            // The command is enabled only after a parameter analysis task template is chosen on
            // the schedule task.
            return SelectedScheduleTask != null && !String.IsNullOrWhiteSpace(SelectedScheduleTask.SelectedParameterAnalysisTaskTemplateId);
        }

        /// <summary>
        /// Raise can execute changes of the Get Parameters command
        /// </summary>
        private void RaiseGetParamterCommandChanges()
        {
            // Reading the property creates the command if it does not exist yet, so this check
            // never finds null.
            if (GetParamterListCommand != null)
            {
                GetParamterListCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion
        /// <summary>
        /// Clean up
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedScheduleTask != null)
            {
                // The schedule task is cleaned up here, so it must not be shared with a view model
                // that is still in use.
                _selectedScheduleTask.Cleanup();
                _selectedScheduleTask = null;
            }

            if (_cBMStandardList != null)
            {
                _cBMStandardList.Clear();
                _cBMStandardList = null;
            }
            
            if (_cbmTaskTemplates != null)
            {
                _cbmTaskTemplates.Clear();
                _cbmTaskTemplates = null;
            }
            // Dropping the command forces a new one to be built if this instance is used again
            // after cleanup.
            _getParamterListCommand = null;

            base.Cleanup();
        }

    }

}

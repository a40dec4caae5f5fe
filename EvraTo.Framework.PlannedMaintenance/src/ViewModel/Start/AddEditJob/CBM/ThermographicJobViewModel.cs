using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.CBM
{
    /// <summary>
    /// View model for a thermographic job: loads the condition standards for the job class and
    /// links them to the schedule task as alert triggers.
    /// </summary>
    public class ThermographicJobViewModel : BaseViewModel
    {
        #region Variables
        /// <summary>
        /// VesselId
        /// </summary>
        private string _vesselId = null;

        /// <summary>
        /// Varaible check is in Edit Mode
        /// </summary>
        private bool _isInEditMode = true;

        private bool _isJobCodeVisible;
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _cBMStandardList;
        private ScheduleTaskViewModel _selectedScheduleTask;
        private string _jobClassId;

        /// <summary>
        /// Department List
        /// </summary>
        private List<Lookup> _departmentList;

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
        /// Getter and Setter for IsInEditMode
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                Set(() => IsInEditMode, ref _isInEditMode, value);
            }
        }

        /// <summary>
        /// Getter and Setter for CBM Standard List
        /// </summary>
        public SpecialisedObservableCollection<CBMTaskConditionViewModel> CBMStandardList
        {
            get { return _cBMStandardList; }
            set
            {
                Set(() => CBMStandardList, ref _cBMStandardList, value);
            }
        }

        /// <summary>
        /// Schedule Task
        /// </summary>
        public ScheduleTaskViewModel SelectedScheduleTask
        {
            get
            {
                return _selectedScheduleTask;
            }
            set
            {
                Set(() => SelectedScheduleTask, ref _selectedScheduleTask, value);
            }
        }

        /// <summary>
        /// Job Class Id
        /// </summary>
        public string JobClassId
        {
            get
            {
                return _jobClassId;
            }
            set
            {
                Set(() => JobClassId, ref _jobClassId, value);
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
        #endregion
        #region ViewModel Constructors

        /// <summary>
        /// Constructor with navigation context
        /// </summary>
        /// <param name="navigationContext">navigationContext</param>
        /// <param name="selectedScheduleTask">Schedule Task</param>
        /// <param name="vesselId">Vessel Id</param>
        /// <param name="jobClassId">Job Class Id</param>
        public ThermographicJobViewModel(INavigationContext navigationContext, ScheduleTaskViewModel selectedScheduleTask, String vesselId,
            string jobClassId)
            : base(navigationContext)
        {
            // Fields are set directly so that OnInitialised sees the job class and task without
            // raising property changes.
            this._selectedScheduleTask = selectedScheduleTask;
            this._jobClassId = jobClassId;
            this._vesselId = vesselId;
            OnInitialised();
        }

        /// <summary>
        /// Constructor without navigationcontext
        /// </summary>
        public ThermographicJobViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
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
            if (SelectedScheduleTask != null)
            {
                // The schedule task is refreshed before the standards load, so the triggers are
                // applied to refreshed data.
                SelectedScheduleTask.Refresh();
            }
            #pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
            // The load is started but not awaited; the constructor returns before the standards
            // arrive.
            var task = GetSelectedStandardValues();
            #pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
        }

        /// <summary>
        /// Set details when interval type is  changed
        /// </summary>
        public void SetIntervalDetails()
        {
            
            if (SelectedScheduleTask != null)
            {
                SelectedScheduleTask.SetJobIntervalType();
                SelectedScheduleTask.SetIntervalTypeDropDowns(CalendarBasedList, CounterBasedList, JobIntervalTypeList);
                // JobIntervalTypeList must be assigned before this call, or it throws; if nothing
                // matches, the selection is set to null.
                SelectedScheduleTask.SelectedJobInterval = JobIntervalTypeList.FirstOrDefault(x => x.AttributeId == SelectedScheduleTask.JobIntervalTypeId);

                if (SelectedScheduleTask.Entity != null && SelectedScheduleTask.Entity.TaskIntervalValues != null &&
                    SelectedScheduleTask.Entity.TaskIntervalValues.Any())
                {
                    SelectedScheduleTask.SetScheduleTaskIntervalValues();
                }
            }
        }

        /// <summary>
        /// Refreshed Schedule task 
        /// </summary>
        public void Refresh()
        {
            if (SelectedScheduleTask != null)
            {
                SelectedScheduleTask.Refresh();
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                // Re-applies the current standards as triggers after the job list reloads; any
                // exception stays on the unobserved task.
                var task = SetConditionalTriggers();
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
            }
        }

        /// <summary>
        /// Update Task for alert triggers
        /// </summary>
        /// <returns></returns>
        private async Task SetConditionalTriggers()
        {
            // The job list must be loaded first, because the triggers are set against it.
            await SelectedScheduleTask.GetJobList();
            SelectedScheduleTask.SetConditionalTriggers(CBMStandardList);
        }

        /// <summary>
        /// Fetch condition standards and set the conditional triggers
        /// </summary>
        private async Task GetSelectedStandardValues()
        {
            if (CBMStandardList == null)
            {
                // The collection is created once and then reused, so bindings keep the same
                // instance across reloads.
                CBMStandardList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>();
            }

            // Clears standards from an earlier load before new ones are added.
            CBMStandardList.Cleanup();

            // With no job class id, the list stays empty and no triggers are set.
            if (!String.IsNullOrWhiteSpace(JobClassId))
            {
                List<CBMTaskCondition> conditionList = null;
                AddIsBusy();
                try
                {
                    // A cancelled request leaves conditionList null, and the code then continues
                    // with an empty standard list.
                    conditionList = await VMService.DataService.VesselServiceCoreAPI
                                                        .GetCbmTaskConditions(JobClassId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (conditionList != null && conditionList.Any())
                {
                    // Condition Standard list here
                    CBMStandardList.AddRange(conditionList.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
                }

                // This needs a non-null schedule task; unlike OnInitialised, no null check is made
                // here.
                await SelectedScheduleTask.GetJobList();
                SelectedScheduleTask.SetConditionalTriggers(CBMStandardList);
            }
        }
        #endregion
        /// <summary>
        /// Clean up
        /// </summary>
        public override void Cleanup()
        {
            // Going through the property raises change notifications during teardown.
            if (SelectedScheduleTask != null)
            {
                SelectedScheduleTask.Cleanup();
                SelectedScheduleTask = null;
            }


            if (CBMStandardList != null)
            {
                CBMStandardList.Cleanup();
                CBMStandardList = null;
            }

            if (SelectedScheduleTask != null)
            {
                SelectedScheduleTask.Cleanup();
                SelectedScheduleTask = null;
            }
            // Clears the list that the caller supplied in place, so every holder of the same
            // instance sees it emptied.
            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }
            base.Cleanup();
        }
    }
}

/*
 * A wizard step that lets the user search for and pick one job, then copies that job's details
 * into the wizard's shared ComponentScheduleTaskViewModel as the user moves on. SetUpData must run
 * first: until it builds JobDescriptionList, searching and moving on stay disabled. Each change of
 * selection in the list re-queries the Search command and the step's commands. CanGoNext both
 * answers whether a job is selected and, when one is, writes the job's details into the shared
 * data.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs;
using EvraTo.Framework.Common.Services.Default;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MapJob
{

    public class MapJobListingViewModel : WizardStepViewModel
    {
        #region Members
        public Action ValuesChanged;
        #endregion

        #region Properties

        private JobDetailsDescriptionScrollCollectionViewModel _jobDescriptionList;

        public JobDetailsDescriptionScrollCollectionViewModel JobDescriptionList
        {
            get { return _jobDescriptionList; }
            set { Set(() => JobDescriptionList, ref _jobDescriptionList, value); }
        }
        #endregion

        #region Binding Commands

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // Created on first access. CanSearch decides whether the command is enabled.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }



        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }


        #endregion

        #region Constructor

        public MapJobListingViewModel(INavigationContext context,
                                       Action valuesChanged, ComponentScheduleTaskViewModel sharedData)
            : base(context, "Select Job", valuesChanged, sharedData)
        {

        }

        /// <summary>
        /// Design-time constructor. SharedData is null here, so CanGoNext never copies anything
        /// into shared data.
        /// </summary>
        public MapJobListingViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Select Job", null, null)
        {
        }
        #endregion

        /// <summary>
        /// Each call replaces the list with a new one built from the given job IDs, and the
        /// selection handler is attached to the new list only. The four flags are passed on to
        /// SetDataForMapJob to set up the list for mapping.
        /// </summary>
        public void SetUpData(string vesselId, List<string> jobIds, bool isRunningHours, bool isRevolution, bool isEvents, bool isNoCounters)
        {
            JobDescriptionList = new JobDetailsDescriptionScrollCollectionViewModel(NavigationContext, vesselId,"", jobIds);
            JobDescriptionList.SetDataForMapJob(isRunningHours, isRevolution, isEvents, isNoCounters);
            JobDescriptionList.IsMapJob = true;
            JobDescriptionList.SelectedItemChanged += RaiseSearchCommandChanges;
        }
        protected bool CanSearch()
        {
            // A job name made only of whitespace counts as empty, so "  " keeps Search disabled.
            return JobDescriptionList != null && !string.IsNullOrWhiteSpace(JobDescriptionList.JobName);
        }
        protected void Search()
        {
            if (JobDescriptionList != null)
            {
                JobDescriptionList.SearchJob();
            }
        }

        private void Clear()
        {
            if (JobDescriptionList != null)
            {
                JobDescriptionList.ResetSearchParameters();
            }
        }



        /// <summary>
        /// To track changes in input fields of dialog
        /// </summary>
        private void RaiseSearchCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            // Lets the base step re-query its own commands, so navigation that depends on
            // CanGoNext follows the new selection.
            RaiseCommandChanges();
        }


        /// <summary>
        /// This is not a pure check: each call that finds a selected job overwrites the shared
        /// data's fields and rebuilds its Entity.
        /// </summary>
        public override bool CanGoNext()
        {
            var canGoNext = JobDescriptionList != null && JobDescriptionList.SelectedItem != null;
            if (canGoNext)
            {
                if (SharedData != null)
                {
                    var componentSchduleTaskViewModel = (ComponentScheduleTaskViewModel)SharedData;
                    var selectedJob = JobDescriptionList.SelectedItem;
                    // A null ApproverRequired on the job is treated as not required.
                    componentSchduleTaskViewModel.IsApproverRequired = selectedJob.ApproverRequired ?? false;
                    componentSchduleTaskViewModel.CalendarType = selectedJob.CalendarType;
                    componentSchduleTaskViewModel.CalendarTypeId = selectedJob.CalendarTypeId;
                    componentSchduleTaskViewModel.MaxIntervalValue = selectedJob.MaxIntervalValue;
                    var componentScheduleTask = new ComponentScheduleTask()
                    {
                        JobName = selectedJob.JobName,
                        JobTypeShortCode = selectedJob.JobType,
                        JobIntervalTypeId = selectedJob.JobIntervalTypeId,
                        PjbId = selectedJob.JobId,
                        LastCompleteDate = DateTime.Now
                    };
                    // Always a non-null list. It stays empty when the job has no entity or no
                    // interval values.
                    componentScheduleTask.TaskIntervalValue = new List<TaskIntervalValue>();
                    if (selectedJob.Entity != null && selectedJob.Entity.JobIntervalValues != null && selectedJob.Entity.JobIntervalValues.Any() )
                    {
                        // Each interval value is copied field by field. The job's ToIntervalValue
                        // goes to IntervalToValue and PjvId goes to PtvId.
                        foreach (var values in selectedJob.Entity.JobIntervalValues)
                        {
                            componentScheduleTask.TaskIntervalValue.Add(new TaskIntervalValue()
                            {
                                EventDescription = values.EventDescription,
                                IntervalToValue = values.ToIntervalValue,
                                IntervalValue = values.IntervalValue,
                                IsDeleted = values.IsDeleted,
                                PjiId = values.PjiId,
                                PtvId = values.PjvId,
                            });
                        }
                    }
                    componentSchduleTaskViewModel.RunningHoursForm = JobDescriptionList.SelectedItem.RunningHoursForm;
                    componentSchduleTaskViewModel.RunningHoursTo = JobDescriptionList.SelectedItem.RunningHoursTo;
                    componentSchduleTaskViewModel.Revolution = JobDescriptionList.SelectedItem.Revolution;
                    componentSchduleTaskViewModel.Events = JobDescriptionList.SelectedItem.Events;
                    // Entity is assigned last, so the new task replaces any task built by an
                    // earlier call.
                    componentSchduleTaskViewModel.Entity = componentScheduleTask;
                        
                }
            }
            return canGoNext;
        }
    }
}

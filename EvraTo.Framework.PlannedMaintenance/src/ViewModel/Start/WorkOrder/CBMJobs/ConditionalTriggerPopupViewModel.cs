/*
 * Loads the jobs that a given job on a component can conditionally trigger, for display in a
 * popup. Refresh takes the component id and job id from a dictionary parameter and stores them in
 * fields. When both ids are non-blank, it fetches the matching jobs from the vessel service and
 * wraps each one in a view model in JobList. In design mode, one sample row fills the list
 * instead. Cleanup empties and drops the list before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.VesselDetails;
using System.Threading;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    class ConditionalTriggerPopupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// These ids persist across refreshes, so a parameter that is not a dictionary reuses the
        /// previous ones.
        /// </summary>
        string _componentId;
        string _jobId;

        List<JobsToTriggerViewModel> _jobList;
        public List<JobsToTriggerViewModel> JobList
        {
            get
            {
                return _jobList;
            }
            set
            {
                Set(() => JobList, ref _jobList, value);
            }
        }

        public ConditionalTriggerPopupViewModel()
            : base("Conditional Trigger", "Conditonal Trigger", null)
        {
            if (IsInDesignMode)
            {
                JobList = new List<JobsToTriggerViewModel>();
                JobList.Add(new JobsToTriggerViewModel(new JobsToTrigger() { ConditionColor = "#000000", ConditionDescription = "Unsatisfactory", JobClassShortCode = "CBM", JobName = "Thermographic", IntervalName = "M", IntervalValue = 3 }, NavigationContext.DesignContext()));
            }
        }

        protected override async void Refresh(object parameter)
        {
            var tempParameters = parameter as Dictionary<string, object>;
            if (tempParameters != null)
            {
                // Both keys must be present, because the dictionary indexer throws when a key is
                // missing; a null value converts to an empty string.
                _componentId = Convert.ToString(tempParameters["ComponentId"]);
                _jobId = Convert.ToString(tempParameters["JobId"]);
            }
            // If either id is null, empty or whitespace, no request is made and JobList keeps its
            // current value.
            if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_jobId))
            {
                await GetConditionalTriggerData();
            }
        }

        private async Task GetConditionalTriggerData()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<JobsToTrigger> data = null;
            try
            {
                // The job id is sent as PstId and the component id as PtrId.
                data = await VMService.DataService.VesselServiceCoreAPI.GetConditionalTriggeredJobs(new GetConditionalTriggeredJobsRequest() {PstId = _jobId, PtrId = _componentId}, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Running this in finally clears the busy state after success, cancellation or any
                // other exception.
                RemoveIsBusy();
            }
            // After a cancelled request, data is still null, so the existing JobList is left
            // unchanged.
            if (data != null)
            {
                JobList = data.Select(x => new JobsToTriggerViewModel(x, NavigationContext)).ToList();
            }
        }

        public override void Cleanup()
        {
            if (_jobList != null)
            {
                _jobList.Clear();
                _jobList = null;
            }
            base.Cleanup();
        }
    }
}

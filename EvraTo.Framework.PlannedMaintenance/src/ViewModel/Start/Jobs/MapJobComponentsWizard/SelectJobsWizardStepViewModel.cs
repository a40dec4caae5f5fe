/*
 * Provides the wizard's first step, which lists the jobs of the selected vessel in a scrolling
 * collection and lets the user tick jobs one by one or all at once. The select-all flag and the
 * per-job ticks are kept in step through two paths: setting IsSelectAll pushes its value to every
 * job, and a change to any job recomputes the flag. The step also fills filter drop-downs:
 * criticality from an enum, and job types and job interval types from the vessel service, fetched
 * concurrently under one cancellation token. Moving on needs at least one ticked job, and GoNext
 * hands the ticked jobs' entities to the shared data for the mapping step.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs.MapJobComponentsWizard
{
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
    using System;
    using System.Collections.Generic;

    public class SelectJobsWizardStepViewModel : WizardStepViewModel<JobsComponentSharedData>
    {
        /// <summary>
        /// The vessel passed in from the wizard, used to build the jobs collection.
        /// </summary>
        private UserMenuItem _selectedVessel = null;
        /// <summary>
        /// Backing field that OnIsSelectedChanged also writes directly, so that recomputing the
        /// flag does not go through the setter and re-tick every job.
        /// </summary>
        private bool _isSelectAll;
        private MapJobsToComponentsScrollCollection _jobs;
        private SpecialisedObservableCollection<Lookup> _jobTypes;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypes;
        private SpecialisedObservableCollection<Criticality> _criticality;

        public bool IsSelectAll
        {
            get => this._isSelectAll;

            set
            {
                // Set returns true only when the value actually changes, so SelectAllAction runs
                // only on a real toggle.
                if (this.Set(() => this.IsSelectAll, ref this._isSelectAll, value))
                {
                    this.SelectAllAction();
                }
            }
        }

        public MapJobsToComponentsScrollCollection Jobs
        {
            get => this._jobs;

            set => this.Set(() => this.Jobs, ref this._jobs, value);
        }

        public SpecialisedObservableCollection<Lookup> JobTypes
        {
            get => this._jobTypes;

            set => this.Set(() => this.JobTypes, ref this._jobTypes, value);
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypes
        {
            get => this._jobIntervalTypes;

            set => this.Set(() => this.JobIntervalTypes, ref this._jobIntervalTypes, value);
        }

        public SpecialisedObservableCollection<Criticality> Criticality
        {
            get => this._criticality;

            set => this.Set(() => this.Criticality, ref this._criticality, value);
        }

        /// <summary>
        /// The vessel is stored before InitialiseJobs because the collection is built with it; the
        /// drop-down load is started without being awaited.
        /// </summary>
        public SelectJobsWizardStepViewModel(INavigationContext context, System.Action commandChanges, JobsComponentSharedData sharedData, UserMenuItem selectedVessel) : base(context, "Select Jobs", commandChanges, sharedData, 1)
        {
            this._selectedVessel = selectedVessel;
            this.InitialiseJobs();
            var task = this.GetDropDowns();
        }

        /// <summary>
        /// Drives the Next command: at least one job must be ticked.
        /// </summary>
        public override bool CanGoNext()
        {
            return this._jobs != null && this._jobs.Any(j => j.IsSelected);
        }

        /// <summary>
        /// Copies only the ticked jobs' entities, so three jobs with two ticked add a list of two.
        /// Nothing is added when no job is ticked or there is no shared data.
        /// </summary>
        public override void GoNext()
        {
            if (this._jobs != null && this._jobs.Any(j => j.IsSelected) && this.SharedData != null)
            {
                this.SharedData.AddSelectedJobs(this._jobs.Where(j => j.IsSelected).Select(j => j.Entity).ToList());
            }
        }

        /// <summary>
        /// Built once, with OnIsSelectedChanged wired in so the collection can report each change
        /// to a job's selection.
        /// </summary>
        private void InitialiseJobs()
        {
            if (this._jobs == null)
            {
                this.Jobs = new MapJobsToComponentsScrollCollection(this.NavigationContext, this._selectedVessel)
                {
                    OnIsSelectedChanged = this.OnIsSelectedChanged
                };
            }
        }

        /// <summary>
        /// Recomputes select-all as true only when every job is ticked: with three jobs, ticking
        /// two gives false and ticking the third gives true. An empty collection leaves the flag as
        /// it is. Commands are re-evaluated either way, so CanGoNext follows the change.
        /// </summary>
        void OnIsSelectedChanged()
        {
            if (this._jobs != null && this._jobs.Any())
            {
                this._isSelectAll = this._jobs.All(j => j.IsSelected);
                this.RaisePropertyChanged(() => this.IsSelectAll);
            }
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// ToList takes a snapshot that provides List.ForEach; each job gets the current select-all
        /// value through SetIsSelected.
        /// </summary>
        private void SelectAllAction()
        {
            if (this._jobs != null && this._jobs.Any())
            {
                this._jobs.ToList().ForEach(j => j.SetIsSelected(this._isSelectAll));
            }
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Criticality is filled synchronously first, then both lookups are fetched concurrently
        /// with one token, and the task completes only when both have finished.
        /// </summary>
        private async Task GetDropDowns()
        {
            this.InitialiseCriticality();

            this.ReleaseCurrentCancelationToken();

            var token = this.CreateCurrentCancelationToken();

            await Task.WhenAll(new Task[] { this.GetJobTypes(token), this.GetJobIntevalTypes(token) });
        }

        /// <summary>
        /// Lists every value of the Criticality enum and is built only once.
        /// </summary>
        private void InitialiseCriticality()
        {
            if (this._criticality == null)
            {
                this.Criticality = new SpecialisedObservableCollection<Criticality>(this.NavigationContext, Enum.GetValues(typeof(Criticality))
                                    .OfType<Criticality>()
                                    .ToList()
                                    );
            }
        }

        /// <summary>
        /// A cancelled or empty response leaves JobTypes as it was, which is null before the first
        /// successful load.
        /// </summary>
        private async Task GetJobTypes(CancellationToken token)
        {
            List<Lookup> result = null;

            this.AddIsBusy();

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.JOBS, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                this.JobTypes = new SpecialisedObservableCollection<Lookup>(this.NavigationContext, result);
            }
        }

        private async Task GetJobIntevalTypes(CancellationToken token)
        {
            List<MaintenanceAttributeLookup> result = null;

            // Only the job-interval-type attribute is requested.
            List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>() { JobAttributeEnum.JOBINTERVALTYPE };

            this.AddIsBusy();

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // As with job types, the collection is replaced only by a non-empty result.
            if (result != null && result.Any())
            {
                this.JobIntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(this.NavigationContext, result);
            }
        }

        /// <summary>
        /// The jobs, job-type and interval-type collections are cleaned up and released before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (this._jobs != null)
            {
                this._jobs.Cleanup();
                this._jobs = null;
            }

            if (this._jobTypes != null)
            {
                this._jobTypes.Cleanup();
                this._jobTypes = null;
            }

            if (this._jobIntervalTypes != null)
            {
                this._jobIntervalTypes.Cleanup();
                this._jobIntervalTypes = null;
            }

            base.Cleanup();
        }
    }
}

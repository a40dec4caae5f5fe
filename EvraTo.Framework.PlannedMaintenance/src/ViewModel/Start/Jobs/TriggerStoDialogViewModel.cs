/*
 * Holds a standing work order job and a collection of its schedule tasks as bindable properties
 * for a dialog. Values assigned from outside reach the view through the change notifications
 * raised by Set. In design mode the constructor builds a sample job with three work orders,
 * wrapped in a TriggerStandingWorkOrderViewModel. Cleanup cleans the job and the task collection
 * before the base teardown runs.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs
{
    using System;
    using System.Collections.Generic;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.PlannedMaintenance;

    /// <summary>
    /// Dialog view model for triggering a standing work order; outside design mode it fills nothing
    /// itself.
    /// </summary>
    public class TriggerStoDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        private string _vesselId;
        private string _jobId;
        /// <summary>
        /// _vesselId, _jobId and _parameter are never assigned in this class.
        /// </summary>
        private Dictionary<string, object> _parameter;

        private TriggerStandingWorkOrderViewModel _jobDetails;
        private SpecialisedObservableCollection<StandingWorkOrderViewModel> _scheduleTasks;

        #endregion


        #region Properties

        /// <summary>
        /// Set compares against the current value and raises PropertyChanged only when it differs,
        /// so the view updates only when the job is actually replaced.
        /// </summary>
        public TriggerStandingWorkOrderViewModel JobDetails
        {
            get
            {
                return this._jobDetails;
            }
            set
            {
                this.Set(() => JobDetails, ref this._jobDetails, value);
            }
        }

        /// <summary>
        /// Nothing in this class fills this collection; a collection assigned through the setter is
        /// cleaned later by Cleanup.
        /// </summary>
        public SpecialisedObservableCollection<StandingWorkOrderViewModel> ScheduleTasks
        {
            get
            {
                return this._scheduleTasks;
            }
            set
            {
                this.Set(() => ScheduleTasks, ref this._scheduleTasks, value);
            }
        }

        #endregion

        #region BaseViewModel

        /// <summary>
        /// Both title arguments get the same text, and no icon is passed to the base navigation
        /// view model.
        /// </summary>
        public TriggerStoDialogViewModel()
            : base("Trigger Standing WO", "Trigger Standing WO", null)
        {
            // The sample job exists only for the designer surface; at run time JobDetails stays
            // null until set from outside.
            if (IsInDesignMode)
            {
                var context = Common.Services.Default.NavigationContext.DesignContext();
                // The sample orders differ on purpose: the first has neither a status id nor a due
                // date, the second has both and the third has only a status id, so the designer
                // shows rows with and without those values.
                var triggerJobDetail = new TriggerStandingWorkOrder()
                {
                    JobName = "Triggered cleaning job",
                    JobTypeDescription = "Adjust",
                    StandingWorkOrder = new List<StandingWorkOrder>()
                    {
                        new StandingWorkOrder()
                        {
                            ComponentName = "Component test 1",
                            ResponsibleDepartment = "Deck & Navigation",
                            ResponsibleRank = "1st Officer",
                        },
                        new StandingWorkOrder()
                        {
                            ComponentName = "Component test 2",
                            ResponsibleDepartment ="Deck & Navigation",
                            ResponsibleRank = "1st Officer",
                            StatusId = "GLAS00000002",
                            DueDate = new DateTime(2018,10,20),
                        },
                        new StandingWorkOrder()
                        {
                            ComponentName = "Component test 3",
                            ResponsibleDepartment ="Deck & Navigation",
                            ResponsibleRank = "1st Officer",
                            StatusId = "GLAS00000005",
                        },
                    }
                };


                // The sample model is wrapped with the design navigation context created above, so
                // nothing depends on the runtime context.
                this.JobDetails = new TriggerStandingWorkOrderViewModel(triggerJobDetail, context);
            }
        }

        /// <summary>
        /// Navigation does not load anything here; the parameter is ignored.
        /// </summary>
        protected override void Refresh(object parameter)
        {
        }

        /// <summary>
        /// No commands of its own exist here, so only the base commands have their can-execute
        /// state raised again.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Clears unused resources
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup works on the backing fields, so no property change is raised while tearing
            // down.
            if (_jobDetails != null)
            {
                // The job is cleaned before its field is cleared, so it is still reachable while
                // it releases its own resources.
                _jobDetails.Cleanup();
                _jobDetails = null;
            }
            if (_scheduleTasks != null)
            {
                _scheduleTasks.Cleanup();
                _scheduleTasks = null;
            }
            // Base cleanup runs last, after both child objects have been released.
            base.Cleanup();

        }
        #endregion
    }
}

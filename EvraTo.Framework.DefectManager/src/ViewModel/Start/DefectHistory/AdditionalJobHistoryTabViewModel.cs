/*
 * Shows the additional jobs of a shared defect report work order summary as a tab, and lets the
 * user open the HSE assessment of one job. The runtime constructor wraps each entry of
 * sharedObject.Entity.AdditionalJobs in a RelatedJobsDetailResponseViewModel that uses the same
 * navigation context. The parameterless constructor adds sample rows only in design mode.
 * ViewHseAssessmentCommand passes the chosen job's PstId to module navigation. Cleanup releases
 * the collection and the cached command, then calls the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using System.Linq;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.DefectHistory
{
    /// <summary>
    /// Tab view model for showing additional jobs
    /// </summary>
    public class AdditionalJobHistoryTabViewModel : TabItemViewModel<DefectReportWorkOrderSummaryViewModel>
    {
        #region Public Properties

        private SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> _additionalJobs;
        /// <summary>
        /// Gets or sets AdditionalJobs
        /// </summary>
        public SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> AdditionalJobs
        {
            get
            {
                return _additionalJobs;
            }
            set
            {
                // MvvmLight's Set raises a property-changed notification only when the reference
                // really changes, so bindings see the assignment made here and the null assignment
                // in Cleanup.
                Set(() => AdditionalJobs, ref _additionalJobs, value);
            }
        }
        #endregion
        #region Command

        private RelayCommand<RelatedJobsDetailResponseViewModel> _viewHseAssessmentCommand;
        /// <summary>
        /// Gets the ViewHseAssessmentCommand.
        /// </summary>
        public RelayCommand<RelatedJobsDetailResponseViewModel> ViewHseAssessmentCommand
        {
            get
            {
                // The command is built on the first read and then cached; Cleanup drops the cache,
                // so a later read would build a new command.
                return _viewHseAssessmentCommand
                    ?? (_viewHseAssessmentCommand = new RelayCommand<RelatedJobsDetailResponseViewModel>(ViewHseAssessment));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AdditionalJobHistoryTabViewModel class.
        /// </summary>
        public AdditionalJobHistoryTabViewModel(INavigationContext context, DefectReportWorkOrderSummaryViewModel sharedObject)
            : base(context, "ADDITIONAL JOBS", true, false)
        {
            // Each link of the chain is checked. A missing summary or entity, a null job list, or
            // an empty job list leaves AdditionalJobs null rather than an empty collection, so
            // bindings must accept null.
            if (sharedObject != null && sharedObject.Entity != null && sharedObject.Entity.AdditionalJobs != null && sharedObject.Entity.AdditionalJobs.Any())
            {
                // Each job gets its own view model sharing this tab's context; three jobs give a
                // collection of three rows.
                AdditionalJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(context,
                                                  sharedObject.Entity.AdditionalJobs.Select(x => new RelatedJobsDetailResponseViewModel(x, context)));
            }
        }

        /// <summary>
        /// Only for designer support
        /// </summary>
        public AdditionalJobHistoryTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "ADDITIONAL JOBS", true, false)
        {
            // Sample rows exist only when a designer hosts the view; at runtime this constructor
            // leaves AdditionalJobs null.
            if (IsInDesignMode)
            {
                AdditionalJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                AdditionalJobs.Add(new RelatedJobsDetailResponseViewModel(new Contracts.Custom.PlannedMaintenance.RelatedJobsDetailResponse()
                {
                    JobName = "Renewal of Motor Bearing",
                    Interval = 5,
                    IntervalType = "M",
                    DueDate = new System.DateTime(2018, 3, 20)
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));

                AdditionalJobs.Add(new RelatedJobsDetailResponseViewModel(new Contracts.Custom.PlannedMaintenance.RelatedJobsDetailResponse()
                {
                    JobName = "AC Independent Fan Motor - 36 Months",
                    Interval = 4,
                    IntervalType = "M",
                    DueDate = new System.DateTime(2018, 4, 1)
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }

        #endregion

        /// <summary>
        /// Command to view hse assessment
        /// </summary>
        /// <param name="additionalJobs"></param>
        private void ViewHseAssessment(RelatedJobsDetailResponseViewModel additionalJobs)
        {
            // A null row, or a PstId that is null, empty or whitespace, makes the command do
            // nothing, so rows with no assessment id are silently ignored.
            if (additionalJobs != null && !string.IsNullOrWhiteSpace(additionalJobs.PstId))
            {
                VMService.ModuleNavigationService.DefectManager.NavigateViewDefectHSEAssessment(NavigationContext, pstId: additionalJobs.PstId);
            }
        }
        #region Cleanup

        /// <summary>
        /// Does the cleanup for the child
        /// </summary>
        public override void Cleanup()
        {
            if (AdditionalJobs != null)
            {
                // The collection runs its own cleanup before the field is nulled, because after
                // nulling this view model has no handle left on it.
                AdditionalJobs.Cleanup();
                AdditionalJobs = null;
            }
            if (_viewHseAssessmentCommand != null) { _viewHseAssessmentCommand = null;}
            // Base cleanup runs last, after this tab's own state is released.
            base.Cleanup();
        }
        #endregion
    }
}

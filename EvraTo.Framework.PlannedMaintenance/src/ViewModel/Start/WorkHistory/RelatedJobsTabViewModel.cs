/*
 * Lists the jobs related to a work order in view-only form and opens the HSE assessment of a
 * chosen job. The constructor stores the vessel id and the risk-assessment flag, and wraps each
 * RelatedJobsDetailResponse in a row view model that receives both. Every row is marked as already
 * having an HSE assessment. ViewHseAssessmentCommand passes the clicked row to ViewHseAssessment,
 * which picks one of two navigation routes based on the stored flag. Cleanup releases the rows
 * before the base cleanup.
 */
using EvraTo.DataServices.Shared.Enumerations;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    internal class RelatedJobsTabViewModel : TabItemViewModel
    {
        #region Properties

        /// <summary>
        /// Represent whether pms work orders can use risk assessment
        /// </summary>
        private bool _pmsWorkOrdersCanUseRiskAssessment;

        /// <summary>
        /// Vessel id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Gets or sets related jobs
        /// </summary>
        private SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> _relatedJobs;
        /// <summary>
        /// Null when no related jobs are supplied, so bindings and Cleanup must handle null.
        /// </summary>
        public SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> RelatedJobs
        {
            get { return _relatedJobs; }
            set
            {
                Set(() => RelatedJobs, ref _relatedJobs, value);
            }
        }

        private RelayCommand<RelatedJobsDetailResponseViewModel> _viewHseAssessmentCommand;

        /// <summary>
        /// Gets command to view hse assesssment
        /// </summary>
        public RelayCommand<RelatedJobsDetailResponseViewModel> ViewHseAssessmentCommand
        {
            get
            {
                // Created lazily on the first read and reused afterwards. No canExecute delegate
                // is given, so the command is always enabled and ViewHseAssessment has to filter
                // out null arguments itself.
                return _viewHseAssessmentCommand ?? (_viewHseAssessmentCommand = new RelayCommand<RelatedJobsDetailResponseViewModel>(ViewHseAssessment));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="RelatedJobsTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="changeTabOnDirty">if set to <c>true</c> [change tab on dirty].</param>
        /// <param name="relatedJobs">Collection of related jobs</param>
        /// <param name="vesselId">Vessel id</param>
        /// <param name="pmsWorkOrdersCanUseRiskAssessment">Whether pms work orders can use risk assessment</param>
        public RelatedJobsTabViewModel(INavigationContext context, bool changeTabOnDirty, List<RelatedJobsDetailResponse> relatedJobs, string vesselId, bool pmsWorkOrdersCanUseRiskAssessment=false)
             : base(context, "RELATED JOBS", changeTabOnDirty)
        {
            // The vessel id and flag are stored only inside this branch. With no related jobs they
            // keep their defaults of null and false.
            if (relatedJobs != null && relatedJobs.Any())
            {
                _vesselId = vesselId;
                _pmsWorkOrdersCanUseRiskAssessment= pmsWorkOrdersCanUseRiskAssessment;
                // Every row is built in view-only mode with the same vessel id and flag, and
                // HseAssessmentAdded is forced to true on each row regardless of the source data.
                this.RelatedJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(context,
                    relatedJobs.Select(x => new RelatedJobsDetailResponseViewModel(x, this.NavigationContext, true, _pmsWorkOrdersCanUseRiskAssessment, _vesselId, viewOnlyMode: true)
                    {
                        HseAssessmentAdded =true
                    }));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelatedJobsTabViewModel"/> class.
        /// </summary>
        public RelatedJobsTabViewModel()
            : base(NavigationContext.DesignContext(), "RELATED JOBS", false)
        {
            // set content for designer for quick prototyping
            if (IsInDesignMode)
            {
                var context = NavigationContext.DesignContext();
                // Design-time sample: one completed job with an interval of 1260 hours, due three
                // days from now, that needs a report form and an HSE assessment.
                this.RelatedJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(context, new List<RelatedJobsDetailResponseViewModel>
                {
                    new RelatedJobsDetailResponseViewModel(new RelatedJobsDetailResponse
                    {
                        JobName="Check of Fan",
                        Interval=1260,
                        IntervalType="hours",
                        DueDate = System.DateTime.Now.AddDays(3),
                        IsJobCompleted=true,
                        ReportFormRequired=true,
                        HSEAssessmentRequired=true,
                        JobGuidelineText="*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***"
                    }, context)
                });
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// A null row does nothing. When the flag is true, navigation opens the linked HSE
        /// assessment keyed by the row's PwhId. When the flag is false, it opens the planned
        /// maintenance HSE view keyed by PstId alone.
        /// </summary>
        private void ViewHseAssessment(RelatedJobsDetailResponseViewModel relatedJob)
        {
            if (relatedJob != null)
            {
                if (_pmsWorkOrdersCanUseRiskAssessment)
                {
                    // The source and safety precaution types both use the planned maintenance
                    // keys. The page opens in view mode, with defaults skipped and the HSE header
                    // hidden.
                    this.VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(this.NavigationContext, new PMSNavigationParameter
                    {
                        VesselId = _vesselId,
                        SourceId = relatedJob.PwhId,
                        SourceTypeId = RiskAssessmentSource.PlannedMaintenance.GetKeyValue(),
                        SafetyPrecautionSourceTypeId = SafetyPrecautionSource.PlannedMaintenance.GetKeyValue(),
                        IsInViewMode = true,
                        SkipDefault = true,
                        HideHseHeader= true
                    });

                }
                else
                {
                    // Only the PstId is supplied here; every other navigation argument is null.
                    this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewHSEAssessment(this.NavigationContext,
                        null, relatedJob.PstId, null, null);
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// <see cref="TabItemViewModel.Cleanup"/>.
        /// </summary>
        public override void Cleanup()
        {
            // The items are cleaned up first, then the collection is emptied and cleaned up, and
            // the property is then cleared through its setter.
            if (this.RelatedJobs != null)
            {
                this.RelatedJobs.CleanupItems();
                this.RelatedJobs.Clear();
                this.RelatedJobs.Cleanup();
                this.RelatedJobs = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}

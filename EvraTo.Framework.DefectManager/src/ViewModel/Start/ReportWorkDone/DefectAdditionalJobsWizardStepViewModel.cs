/*
 * Runs the additional-jobs step of a defect's report-work-done wizard. It wraps each additional
 * job from the shared work-order data in a job view model, so the user can mark jobs completed,
 * open an HSE risk assessment per job and copy a timeline-change reason to other jobs. The
 * constructor wires the work-done-date callback, per-job change handlers and a messenger
 * registration, then starts loading work-order reasons without waiting. Opening a job's HSE
 * assessment records that job's PstId, and risks later sent back under the "AdditionalJobHSE"
 * token are attached to that job. GoNext writes only completed jobs back to the shared entity, and
 * Cleanup removes the messenger registration.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.View;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    public class DefectAdditionalJobsWizardStepViewModel : WizardStepViewModel<DefectReportWorkOrderViewModel>
    {
        #region Private Members

        /// <summary>
        /// Work-order reasons fetched once by GetWorkOrderReasons and assigned to every job's
        /// ReasonsList. Stays null until that call returns a list.
        /// </summary>
        private List<Lookup> _reasonsList;
        /// <summary>
        /// Vessel id copied from the shared data in the constructor. Used to build the job view
        /// models, the HSE navigation parameter and the vessel navigation.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// PstId of the job whose HSE assessment was opened last. SetHseAssessment uses it to pick
        /// the job that receives the returned risks, so NavigateHseAssessment must set it before
        /// the message arrives.
        /// </summary>
        private string _scheduleTaskId;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Passed unchanged to every job view model the constructor creates.
        /// </summary>
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private DefectDetail _defectAttribute;
        private string _systemAreaPath;
        private ComponentSearchResponseViewModel _componentDetails;
        private SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> _additionalJobs;
        /// <summary>
        /// True when the shared data already carries a non-blank DrwId. It is set only in the
        /// constructor.
        /// </summary>
        private bool _isInEditMode;
        #endregion

        #region Public Members
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        public DefectDetail DefectAttribute
        {
            get
            {
                return _defectAttribute;
            }
            set
            {
                Set(() => DefectAttribute, ref _defectAttribute, value);
            }
        }
        public string SystemAreaPath
        {
            get
            {
                return _systemAreaPath;
            }
            set
            {
                Set(() => SystemAreaPath, ref _systemAreaPath, value);
            }
        }
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get
            {
                return _componentDetails;
            }
            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }
        /// <summary>
        /// Null when the shared entity has no additional jobs, so every override and helper checks
        /// it for null and empty first.
        /// </summary>
        public SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> AdditionalJobs
        {
            get
            {
                return _additionalJobs;
            }
            set
            {
                Set(() => AdditionalJobs, ref _additionalJobs, value);
            }
        }

        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }
            set
            {
                Set(() => IsInEditMode, ref _isInEditMode, value);
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// Each command is built on first access and then cached. Cleanup nulls the backing fields,
        /// so a later access builds a new instance.
        /// </summary>
        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        private RelayCommand<string> _navigateReportFormCommand;
        public RelayCommand<string> NavigateReportFormCommand
        {
            get
            {
                return _navigateReportFormCommand ?? (_navigateReportFormCommand = new RelayCommand<string>(NavigateReportForm, CanNavigateReportForm));
            }
        }

        private RelayCommand<object> _navigateHseAssessmentCommand;
        public RelayCommand<object> NavigateHseAssessmentCommand
        {
            get
            {
                // The predicate receives the job the command is bound to, so the command is
                // enabled or disabled per job.
                return _navigateHseAssessmentCommand ?? (_navigateHseAssessmentCommand = new RelayCommand<object>(NavigateHseAssessment, CanNavigateHseAssessment));
            }
        }

        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }
        #endregion

        #region Constructor and Distructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectAdditionalJobsWizardStepViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="raiseCommandChangesAction">The raise command changes.</param>
        /// <param name="sharedObject">The shared object.</param>
        public DefectAdditionalJobsWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, DefectReportWorkOrderViewModel sharedObject, VesselHeaderDetailViewModel vesselHeaderDetail, string systemAreaPath, ComponentSearchResponseViewModel componentDetails, DefectDetail defectAttribute, UserMenuItem selectedVessel,
            bool pmsWorkOrdersCanUseRiskAssessment)
            : base(context, "Additional Jobs", raiseCommandChangesAction, sharedObject, 5)
        {
            // Risks sent under the "AdditionalJobHSE" token reach SetHseAssessment through this
            // registration. Cleanup removes the same registration.
            Messenger.Default.Register<List<ScheduleTaskHSERisk>>(this, "AdditionalJobHSE", SetHseAssessment);

            VesselHeaderDetail = vesselHeaderDetail;
            SystemAreaPath = systemAreaPath;
            ComponentDetails = componentDetails;
            DefectAttribute = defectAttribute;
            _selectedVessel = selectedVessel;

            if (SharedData != null)
            {
                // The shared data calls SetWorkDoneDate when the report's work-done date changes,
                // so every job receives the new date.
                SharedData.WorkDoneDateChanged = SetWorkDoneDate;
                _vesselId = SharedData.VesselId;
                if (!string.IsNullOrWhiteSpace(SharedData.DrwId))
                {
                    IsInEditMode = true;
                }
            }

            _pmsWorkOrdersCanUseRiskAssessment = pmsWorkOrdersCanUseRiskAssessment;

            // Job view models are built only when the entity carries at least one additional job.
            // Otherwise AdditionalJobs stays null and the base rules decide validation and
            // navigation.
            if (SharedData != null && SharedData.Entity != null
                && SharedData.Entity.AdditionalJobs != null && SharedData.Entity.AdditionalJobs.Any())
            {
                AdditionalJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(NavigationContext,
                    SharedData.Entity.AdditionalJobs.Select(x => new RelatedJobsDetailResponseViewModel(x, NavigationContext, true,
                        _pmsWorkOrdersCanUseRiskAssessment, _vesselId) { IsValidateChangeInTimeline = true }));

                // Adding or removing a job re-evaluates the command states.
                AdditionalJobs.CollectionChanged += (sender, e) => RaiseCommandChanges();
                AdditionalJobs.ToList().ForEach(x =>
                {
                    // Any property change on a job not marked completed clears its HSE-assessment
                    // and report-form flags. A job that is unticked and ticked again therefore has
                    // to be assessed and reported again. Every change also refreshes the commands.
                    x.PropertyChanged += (sender, e) =>
                    {
                        if (!x.IsJobCompleted)
                        {
                            x.HseAssessmentAdded = false;
                            x.ReportFormCompleted = false;
                        }
                        RaiseCommandChanges();
                    };
                    // Lets a job ask the step to copy its reason and timeline comment to the other
                    // completed jobs.
                    x.OnApplyToAllJob = ApplyToAllJob;
                });

                // Not awaited: the constructor returns at once, and the reasons reach the jobs
                // when the service call finishes.
                Task LoadWorkOrderReasonsTask = GetWorkOrderReasons();
            }
        }

        /// <summary>
        /// Create instance with default (without Navigation context) for design time
        /// </summary>
        public DefectAdditionalJobsWizardStepViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Additional Jobs", null, null, 5)
        {
            // Fills a single sample job for designers only. At runtime this constructor leaves
            // AdditionalJobs null.
            if (IsInDesignMode)
            {
                AdditionalJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(NavigationContext);

                AdditionalJobs.Add(new RelatedJobsDetailResponseViewModel(new RelatedJobsDetailResponse(), NavigationContext)
                {
                    JobName = "Bunkering",
                    JobDesc = "Test comments.",
                    IsValidateChangeInTimeline = true
                });
            }
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Validates only the jobs marked completed, and passes only when all of them are valid.
        /// Validate must run on each job before IsValid is read. When no job is completed, All over
        /// the empty list returns true. The base check runs only when there are no additional jobs.
        /// </summary>
        public override bool Validate()
        {
            if (AdditionalJobs != null && AdditionalJobs.Any())
            {
                var completedJobs = AdditionalJobs.Where(x => x.IsJobCompleted);

                if (completedJobs != null)
                {
                    completedJobs.ToList().ForEach(job => job.Validate());

                    return completedJobs.ToList().All(job => job.IsValid);
                }
            }
            return base.Validate();
        }

        /// <summary>
        /// Clears the dirty state of the collection and of each job before the base step state.
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (AdditionalJobs != null)
            {
                AdditionalJobs.ClearIsDirty();
                if (AdditionalJobs.Any())
                {
                    AdditionalJobs.ToList().ForEach(x => x.ClearIsDirty());
                }
            }

            base.ClearStepIsDirty();
        }

        /// <summary>
        /// Despite its name, the local flag records a blocking job. It becomes true when a
        /// completed job has ReportFormRequired true without ReportFormCompleted, or
        /// HSEAssessmentRequired true without HseAssessmentAdded, and its negation is returned.
        /// Example: one completed job needing an HSE assessment blocks the step until the messenger
        /// sets HseAssessmentAdded. A null requirement counts as not required, and uncompleted jobs
        /// never block.
        /// </summary>
        public override bool CanGoNext()
        {
            bool canGoNext = false;

            if (AdditionalJobs != null && AdditionalJobs.Any())
            {
                var completedJobs = AdditionalJobs.Where(x => x.IsJobCompleted).ToList();
                if (completedJobs != null)
                {
                    canGoNext = completedJobs.Any(x => (x.ReportFormRequired.HasValue && x.ReportFormRequired.Value && !x.ReportFormCompleted) ||
                    (x.HSEAssessmentRequired.HasValue && x.HSEAssessmentRequired.Value && !x.HseAssessmentAdded));
                }

                return !canGoNext;
            }
            return base.CanGoNext();
        }

        /// <summary>
        /// Replaces the entity's RelatedJobs with one entry per completed job, so repeated calls do
        /// not pile up entries. Nothing is written when the entity is missing or there are no
        /// additional jobs.
        /// </summary>
        public override void GoNext()
        {
            if (SharedData != null && SharedData.Entity != null)
            {
                if (AdditionalJobs != null && AdditionalJobs.Any())
                {
                    SharedData.Entity.RelatedJobs = new List<ReportRelatedJob>();
                    foreach (var job in AdditionalJobs)
                    {
                        if (job != null && job.IsJobCompleted)
                        {
                            if (job.Risks != null && job.Risks.Any())
                            {
                                // Each risk is stamped with the report's vessel id before its
                                // entity is copied into the related job.
                                job.Risks.ToList().ForEach(x => x.VesId = SharedData.VesselId);
                            }

                            SharedData.Entity.RelatedJobs.Add(new ReportRelatedJob()
                            {
                                DwrId = job.DwrId,
                                PstId = job.PstId,
                                Risks = job.Risks != null ? job.Risks.Select(x => x.Entity).ToList() : null,
                                CommentForReason = job.ReasonForChangeInTimeline,
                                ReasonId = job.SelectedReason?.Identifier
                            });
                        }
                    }
                    // The completed job view models are also kept on the shared data, next to the
                    // entity entries built above.
                    SharedData.AdditionalJobs = AdditionalJobs.Where(x => x.IsJobCompleted).ToList();
                }
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Shows the busy indicator only for the duration of the service call. A cancellation is
        /// swallowed and leaves _reasonsList null, so no job receives reasons. Other exceptions are
        /// not caught here.
        /// </summary>
        private async Task GetWorkOrderReasons()
        {
            AddIsBusy();
            try
            {
                _reasonsList = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderReasons(false, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (_reasonsList != null)
            {
                SetReasonsList();
            }
        }

        private void SetReasonsList()
        {
            if (AdditionalJobs != null && AdditionalJobs.Any())
            {
                AdditionalJobs.ToList().ForEach(job => job.ReasonsList = _reasonsList);
            }
        }

        /// <summary>
        /// Copies the report's work-done date onto every job, completed or not.
        /// </summary>
        private void SetWorkDoneDate()
        {
            if (AdditionalJobs != null && AdditionalJobs.Any() && SharedData != null)
            {
                AdditionalJobs.ToList().ForEach(job => job.WorkDoneDate = SharedData.ReportWorkDoneDate);
            }
        }

        /// <summary>
        /// Finds the first job whose PstId matches the one recorded when its assessment was opened.
        /// Each returned risk becomes a view model on that job, and the job is marked as assessed,
        /// which can lift the CanGoNext block. If no job matches, the message is ignored.
        /// </summary>
        private void SetHseAssessment(List<ScheduleTaskHSERisk> hseAssessments)
        {
            if (AdditionalJobs != null && AdditionalJobs.Any())
            {
                var jobs = AdditionalJobs.Where(x => x.PstId == _scheduleTaskId).ToList();

                if (jobs != null && jobs.Any())
                {
                    var selectedJob = jobs.FirstOrDefault();
                    selectedJob.Risks = hseAssessments.Select(x => new ScheduleTaskHSERiskViewModel(x, NavigationContext)).ToList();
                    selectedJob.HseAssessmentAdded = true;
                }
            }
        }

        /// <summary>
        /// Refreshes the two per-job commands first, then the base step commands.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (NavigateReportFormCommand != null)
            {
                NavigateReportFormCommand.RaiseCanExecuteChanged();
            }

            if (NavigateHseAssessmentCommand != null)
            {
                NavigateHseAssessmentCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Copies SelectedReason and ReasonForChangeInTimeline from the first job with the given
        /// PstId to every other completed job. Example: with A (pst 1), B (pst 2, completed) and C
        /// (pst 3, not completed), applying from pst 1 updates only B. It does nothing unless the
        /// source job exists and at least one other completed job exists.
        /// </summary>
        private void ApplyToAllJob(string pstId)
        {
            if (AdditionalJobs != null && AdditionalJobs.Any(job => job.PstId == pstId) && AdditionalJobs.Any(job => job.IsJobCompleted && job.PstId != pstId))
            {
                var selectedReason = AdditionalJobs.FirstOrDefault(job => job.PstId == pstId).SelectedReason;

                var changeInTimeLine = AdditionalJobs.FirstOrDefault(job => job.PstId == pstId).ReasonForChangeInTimeline;

                var jobs = AdditionalJobs.Where(job => job.IsJobCompleted && job.PstId != pstId).ToList();
                if (jobs != null)
                {
                    jobs.ForEach(job =>
                    {
                        job.SelectedReason = selectedReason;
                        job.ReasonForChangeInTimeline = changeInTimeLine;
                    });
                }
            }
        }

        /// <summary>
        /// Looks the job up again by PstId in AdditionalJobs, and enables the command only when the
        /// first match is completed. A parameter that is not a job view model yields a null PstId,
        /// which matches only jobs with a null PstId.
        /// </summary>
        private bool CanNavigateHseAssessment(object relatedJob)
        {
            bool status = false;
            string scheduleTaskId = null;
            var job = relatedJob as RelatedJobsDetailResponseViewModel;
            if (job != null)
            {
                // The can-execute check only reads this job's PstId; the job that receives the
                // risks returned by the messenger is recorded when navigation happens.
                scheduleTaskId = job.PstId;
            }

            if (AdditionalJobs != null)
            {
                var jobs = AdditionalJobs.Where(x => x.PstId == scheduleTaskId).ToList();

                if (jobs != null && jobs.Any())
                {
                    status = jobs.FirstOrDefault().IsJobCompleted;
                }
            }

            return status;
        }

        /// <summary>
        /// The assessment source is the defect when the job has a non-blank PwhId, and otherwise
        /// the work order identified by PwoId. ParentId is this step's ID. _scheduleTaskId is
        /// recorded before navigating, so the risks sent back later land on this job.
        /// </summary>
        private void NavigateHseAssessment(object additionalJob)
        {
            var job = additionalJob as RelatedJobsDetailResponseViewModel;
            var parameter = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ComponentId = job.PtrId,
                SystemAreaId = job.PgrId,
                ScheduleTaskId = job.PstId,
                SourceId = !string.IsNullOrWhiteSpace(job.PwhId) ? job.PwhId : job.PwoId,
                SourceTypeId = !string.IsNullOrWhiteSpace(job.PwhId) ? EnumsHelper.GetKeyValue(RiskAssessmentSource.Defect) : EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrder),
                ParentId = ID,
                SafetyPrecautionSourceTypeId = !string.IsNullOrWhiteSpace(job.PwhId) ? EnumsHelper.GetKeyValue(SafetyPrecautionSource.Defect) : EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrder)
            };
            _scheduleTaskId = job.PstId;
            VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, parameter);
        }

        private bool CanNavigateReportForm(string iD)
        {
            return true;
        }

        private void NavigateReportForm(string iD)
        {
        }

        /// <summary>
        /// Does nothing when no vessel id came from the shared data.
        /// </summary>
        private void NavigateVessel()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        /// <summary>
        /// Opens the component named in the defect's header detail, using its component,
        /// system-area and parent-component ids. DefectAttribute and its HeaderDetail must be
        /// non-null here.
        /// </summary>
        private void NavigateComponentDetail()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, DefectAttribute.HeaderDetail.PtrId, DefectAttribute.HeaderDetail.PgrId, DefectAttribute.HeaderDetail.ParentComponentId, _selectedVessel, null, true);
        }
        #endregion

        /// <summary>
        /// Clean up any used objects.
        /// </summary>
        public override void Cleanup()
        {
            // The messenger registration is removed first, so no HSE message reaches a step that
            // is being torn down. Owned child view models are cleaned up and released, and the
            // base cleanup runs last.
            Messenger.Default.Unregister<List<ScheduleTaskHSERisk>>(this, "AdditionalJobHSE", SetHseAssessment);
            if (_reasonsList != null)
            {
                _reasonsList.Clear();
                _reasonsList = null;
            }

            if (_navigateVesselCommand != null)
            {
                _navigateVesselCommand = null;
            }

            if (_navigateReportFormCommand != null)
            {
                _navigateReportFormCommand = null;
            }

            if (_navigateHseAssessmentCommand != null)
            {
                _navigateHseAssessmentCommand = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }

            if (DefectAttribute != null)
            {
                DefectAttribute = null;
            }

            if (AdditionalJobs != null)
            {
                AdditionalJobs.Cleanup();
                AdditionalJobs = null;
            }

            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }
    }
}

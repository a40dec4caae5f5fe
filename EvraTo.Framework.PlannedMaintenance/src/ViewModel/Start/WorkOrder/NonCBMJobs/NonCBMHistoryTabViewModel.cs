/*
 * Presents a finished work order's history as read-only display state, and offers navigation from
 * it to HSE assessment, reschedule and work-planning screens. The full constructor takes a report
 * work-order view model and its related jobs, and derives the display values once. These are the
 * planned, round and range flags, the parameter list, HSE risks, parts with a total spares cost,
 * rank rows with total man hours, and joined symptom text. WorkOrderDetail is the shared state:
 * the constructor assigns it before SetOtherWorkOrderDetails runs, and that method reads both its
 * argument and the property. Commands are created on first access and cached. Cleanup releases the
 * child collections and drops the cached commands so they are rebuilt if used again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using INavigationContext = EvraTo.Framework.Common.Services.INavigationContext;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.NonCBMJobs
{
    /// <summary>
    /// Every derived value is computed once in a constructor; assigning WorkOrderDetail or other
    /// inputs later does not rebuild the lists, totals or flags.
    /// </summary>
    public class NonCBMHistoryTabViewModel : BaseViewModel
    {
        /// <summary>
        /// Written only by the constructors; ShowReportForms has no setter, so the full constructor
        /// raises its change notification by hand.
        /// </summary>
        private bool _showReportForms;
        private bool _showRemarks;
        /// <summary>
        /// These three start true, so job details, order quantity and remarks are shown until a
        /// constructor argument or command changes them.
        /// </summary>
        private bool _isOrderQuantityVisible = true;
        private bool _isJobDetailsVisible = true;
        private bool _isRemarkAndFindingVisible = true;
        /// <summary>
        /// Stays null when the work order has no rank rows, so the view can tell "no data" from a
        /// real total.
        /// </summary>
        private float? _totalManHours;
        private SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> _relatedJobs;
        private string _symptomsObserved;
        private bool _showOtherSymptom;
        private string _otherSymptoms;
        /// <summary>
        /// Derived from whether the work order carries a non-blank schedule task id.
        /// </summary>
        private bool _isPlannedWorkOrder;
        private ReportWorkOrderViewModel _workOrderDetail;

        private SpecialisedObservableCollection<WorkOrderRankViewModel> _rankDetails;
        private SpecialisedObservableCollection<SearchPartResponseViewModel> _partsUsed;
        private SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> _hseAssessmentList;
        /// <summary>
        /// Opens the HSE assessment of this work order in view mode. Without a work order it
        /// returns without navigating. PmsWorkOrdersCanUseRiskAssessment chooses between the common
        /// link-HSE screen and the planned-maintenance HSE view.
        /// </summary>
        private void ViewRWDHseAssessment()
        {
            if (WorkOrderDetail == null)
            {
                return;
            }

            // The risk-assessment route identifies the record by history id (PwhId) and marks both
            // the risk and safety-precaution sources as PMS history.
            if (PmsWorkOrdersCanUseRiskAssessment)
            {
                var pMSNavigationParameter = new PMSNavigationParameter
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    SourceId = WorkOrderDetail.PwhId,
                    SourceTypeId = EnumsHelper.GetKeyValue<RiskAssessmentSource>(RiskAssessmentSource.PMS_Hist),
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue<SafetyPrecautionSource>(SafetyPrecautionSource.PMS_Hist),
                    IsInViewMode = true
                };

                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, pMSNavigationParameter);
            }
            else
            {
                // The other route sends no source ids and passes this view model's ID as ParentId
                // instead.
                var pMSNavigationParameter = new PMSNavigationParameter
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    ParentId = ID,
                    IsInViewMode = true
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHSEAssessment(NavigationContext, pMSNavigationParameter);
            }
        }


        /// <summary>
        /// View Hse Assessment based on parent and scheduleTaskId
        /// </summary>
        /// <param name="relatedJob">Job detail</param>
        private void ViewHseAssessment(RelatedJobsDetailResponseViewModel relatedJob)
        {
            // Both the work order and the bound related job are required; a null command parameter
            // does nothing.
            if (WorkOrderDetail != null && relatedJob != null)
            {
                // Reads the backing field, which holds the same value as
                // PmsWorkOrdersCanUseRiskAssessment.
                if (_pmsWorkOrdersCanUseRiskAssessment)
                {
                    // Schedule task, history and work-order ids come from the related job, while
                    // vessel and component come from the parent work order.
                    VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, new PMSNavigationParameter
                    {
                        ScheduleTaskId = relatedJob.PstId,
                        VesselId = WorkOrderDetail.VesId,
                        ComponentId = WorkOrderDetail.PtrId,
                        SourceId = relatedJob.PwhId,
                        WorkOrderId = relatedJob.PwoId,
                        SourceTypeId = EnumsHelper.GetKeyValue<RiskAssessmentSource>(RiskAssessmentSource.PMS_Hist),
                        SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue<SafetyPrecautionSource>(SafetyPrecautionSource.PMS_Hist),
                        IsInViewMode = true
                    });
                }
                else
                {
                    // The non-risk-assessment path passes null as its second argument, then the
                    // related job's schedule task id and the parent's component and vessel ids.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewHSEAssessment(NavigationContext, null, relatedJob.PstId, WorkOrderDetail.PtrId, WorkOrderDetail.VesId);
                }
            }
        }

        /// <summary>
        /// The six section flags below start false. Each section command sets exactly one of them
        /// true and the rest false.
        /// </summary>
        private bool _isRelatedJobsVisible;
        private bool _isAttachmentVisible;
        private bool _isHSEAssessmentVisible;
        private bool _isParametersVisible;
        private bool _isLinksVisible;
        /// <summary>
        /// Remains null unless the work order entity has at least one parameter.
        /// </summary>
        private List<RoundsJobParameterViewModel> _parameterList;

        /// <summary>
        /// Initializes a new instance of the <see cref="NonCBMHistoryTabViewModel" /> class.
        /// </summary>
        public NonCBMHistoryTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Sample data is filled in only inside a designer. At run time this constructor leaves
            // every property at its default and builds no collections.
            if (IsInDesignMode)
            {
                _showReportForms = true;
                IsPlannedWorkOrder = true;
                // A separate design context is handed to each sample child view model and
                // collection.
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                WorkOrderDetail = new ReportWorkOrderViewModel(new ReportWorkOrder
                {
                    WorkDoneDate = DateTime.Now,
                    Remark = "3/E\n03/0902017\nPermission received from Supervisor by phone today.3/E\n03/0902017\nPermission received from Supervisor by phone today.",
                    AfterCondition = "Excellent",
                    BeforeCondition = "Good",
                    Symptom = "Vibration",
                    Reason = "Dry Dock",
                    CommentForReason = "Dry dock.",
                    CounterReading = 200,
                    WorkOrderRanks = new List<WorkOrderRank>
                    {
                        new WorkOrderRank
                        {
                            RankDescription = "1st Engineer",
                            ManHours = 10
                        }
                    },
                    Risks = new List<ScheduleTaskHSERisk>
                    {
                        new ScheduleTaskHSERisk
                        {
                            RiskDate = DateTime.Now,
                            VesselTaskRiskHazard = "Accidental start of main engine.",
                            ImpactId = "HSETYPE00001",
                            Impact = "Low",
                            LikelehoodId = "HSETYPE00001",
                            Likelihood = "Low",
                            VesselTaskRiskControlsRequired = "Main starting valve shut, turning gear enageged, Main LO pump stop and power supply of with lock out tag out.",
                            RnkId = "",
                            Rank = "2ND ENG"
                        }
                    },
                    PartsUsed = new List<SearchPartResponse>
                    {
                        new SearchPartResponse
                        {
                            PartName = "Balancing Cylinder",
                            MakerReferenceNumber = "42",
                            DrawingPosition = "9900",
                            PendingOrderCount = 2,
                            QuantityROB = 4,
                            Location = "Location1",
                            QuantityRequired = 1,
                            QuantityUsed = 1,
                            Condition = "New"
                        }
                    },
                    SupportingNotes = new List<ScheduleTaskSupportingNotes>
                    {
                        new ScheduleTaskSupportingNotes
                        {
                            NoteText = "Analysis.", CreatedBy = "Jordan Example", CreatedDate = DateTime.Now
                        }
                    }
                }, context);
                // Repeats the runtime derivation from SetOtherWorkOrderDetails for the sample
                // data. It does not set a vessel id on parts and does not fill the symptom fields.
                if (WorkOrderDetail != null && WorkOrderDetail.Entity != null)
                {
                    if (WorkOrderDetail.Entity.Risks != null && WorkOrderDetail.Entity.Risks.Any())
                    {
                        HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(context, WorkOrderDetail.Entity.Risks.Select(x => new ScheduleTaskHSERiskViewModel(x, context)));
                    }
                    if (WorkOrderDetail.Entity.PartsUsed != null && WorkOrderDetail.Entity.PartsUsed.Any())
                    {
                        PartsUsed = new SpecialisedObservableCollection<SearchPartResponseViewModel>(context, WorkOrderDetail.Entity.PartsUsed.Select(x => new SearchPartResponseViewModel(x, context)));

                        if (PartsUsed != null && PartsUsed.Any())
                        {
                            // Only parts with a price are summed; prices 10, none and 5.5 give
                            // 15.5. If no part has a price, Sum over an empty sequence gives 0,
                            // not null.
                            TotalCostSpares = PartsUsed.Where(x => x.TotalSparesPrice.HasValue).Sum(x => x.TotalSparesPrice.Value);
                        }
                    }

                    if (WorkOrderDetail.Entity.WorkOrderRanks != null && WorkOrderDetail.Entity.WorkOrderRanks.Any())
                    {
                        RankDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(context, WorkOrderDetail.Entity.WorkOrderRanks.Select(x => new WorkOrderRankViewModel(x, context)));
                        // With the single sample rank of 10 hours, TotalManHours becomes 10.
                        TotalManHours = WorkOrderDetail.Entity.WorkOrderRanks.Sum(x => x.ManHours);
                    }
                }

                // A single sample related job gives the related-jobs grid a row in the designer.
                RelatedJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(context, new List<RelatedJobsDetailResponseViewModel> { new RelatedJobsDetailResponseViewModel(new RelatedJobsDetailResponse{JobName = "Check of Fan", Interval = 1260, IntervalType = "hours", DueDate = DateTime.Now.AddDays(3), IsJobCompleted = true, ReportFormRequired = true, HSEAssessmentRequired = true, JobGuidelineText = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***" }, context) });
            }
        }

        /// <summary>
        /// Turned off only when the full constructor is told this is a previous work order.
        /// </summary>
        public bool IsOrderQuantityVisible
        {
            get => _isOrderQuantityVisible;
            set => Set(() => IsOrderQuantityVisible, ref _isOrderQuantityVisible, value);
        }

        /// <summary>
        /// Gets a value indicating whether to show report forms tab
        /// </summary>
        public bool ShowReportForms
        {
            // Read-only; its value is fixed by the constructor argument.
            get => _showReportForms;
        }

        public bool ShowRemarks
        {
            // Fixed from the showRemarks constructor argument. The design constructor leaves it
            // false.
            get => _showRemarks;
        }

        /// <summary>
        /// Gets the total man hours
        /// </summary>
        public float? TotalManHours
        {
            // Set from the sum of rank man hours when ranks exist. Otherwise null.
            get => _totalManHours;
            set => Set(() => TotalManHours, ref _totalManHours, value);
        }

        /// <summary>
        /// Gets or sets realted jobs
        /// </summary>
        public SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> RelatedJobs
        {
            get => _relatedJobs;
            set => Set(() => RelatedJobs, ref _relatedJobs, value);
        }

        /// <summary>
        /// Gets or sets symptoms observed
        /// </summary>
        public string SymptomsObserved
        {
            // Holds the descriptions of all recorded symptoms joined with ", ".
            get => _symptomsObserved;
            set => Set(() => SymptomsObserved, ref _symptomsObserved, value);
        }

        /// <summary>
        /// Gets or sets whether to shown other symptom
        /// </summary>
        public bool ShowOtherSymptom
        {
            // True when any recorded symptom is the Other symptom. It tells the view to show
            // OtherSymptoms.
            get => _showOtherSymptom;
            set => Set(() => ShowOtherSymptom, ref _showOtherSymptom, value);
        }

        /// <summary>
        /// Gets or sets other symptoms
        /// </summary>
        public string OtherSymptoms
        {
            // The comment text of the first Other symptom. It stays null when ShowOtherSymptom is
            // false.
            get => _otherSymptoms;
            set => Set(() => OtherSymptoms, ref _otherSymptoms, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the report is of planned or un-planned work order
        /// </summary>
        public bool IsPlannedWorkOrder
        {
            get => _isPlannedWorkOrder;
            // True when the work order has a schedule task id, false for an unscheduled one or
            // when no work order was given.
            set => Set(() => IsPlannedWorkOrder, ref _isPlannedWorkOrder, value);
        }

        /// <summary>
        /// Gets or sets the work order detail
        /// </summary>
        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get => _workOrderDetail;
            // Assigning a new value only raises a change notification. The lists and totals
            // derived from the previous value are not rebuilt.
            set => Set(() => WorkOrderDetail, ref _workOrderDetail, value);
        }


        /// <summary>
        /// Gets or sets the rank details
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderRankViewModel> RankDetails
        {
            get => _rankDetails;
            // Stays null when the work order has no ranks; the view must handle a null source.
            set => Set(() => RankDetails, ref _rankDetails, value);
        }

        /// <summary>
        /// Gets or sets the parts used
        /// </summary>
        public SpecialisedObservableCollection<SearchPartResponseViewModel> PartsUsed
        {
            get => _partsUsed;
            // Stays null when no parts were used. Each item carries the work order's vessel id
            // when built at run time.
            set => Set(() => PartsUsed, ref _partsUsed, value);
        }

        /// <summary>
        /// Gets or sets the hse assessment list
        /// </summary>
        public SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> HseAssessmentList
        {
            get => _hseAssessmentList;
            // Unlike RankDetails and PartsUsed, this is always a collection after the full
            // constructor runs, empty when there are no risks. The exception is a null work order,
            // which leaves it null.
            set => Set(() => HseAssessmentList, ref _hseAssessmentList, value);
        }

        private bool _isRoundWorkOrder;

        /// <summary>
        /// Read-only and computed once. Its change notification is raised by hand in the
        /// constructor.
        /// </summary>
        public bool IsRoundWorkOrder => _isRoundWorkOrder;

        /// <summary>
        /// Gets or sets rounds job parameter
        /// </summary>
        public List<RoundsJobParameterViewModel> ParameterList
        {
            // A plain List, so adding items does not notify the view; only replacing the whole
            // list raises a change.
            get => _parameterList;
            set => Set(() => ParameterList, ref _parameterList, value);
        }

        public bool IsJobDetailsVisible
        {
            // Changed only by ToggleJobDetailsCommand, which flips it independently of the other
            // section flags.
            get => _isJobDetailsVisible;
            set => Set(() => IsJobDetailsVisible, ref _isJobDetailsVisible, value);
        }

        public bool IsRemarkAndFindingVisible
        {
            // Starts true. Any section command other than the remark one turns it off.
            get => _isRemarkAndFindingVisible;
            set => Set(() => IsRemarkAndFindingVisible, ref _isRemarkAndFindingVisible, value);
        }

        /// <summary>
        /// Gets or sets the value for IsRelatedJobsVisible
        /// </summary>
        public bool IsRelatedJobsVisible
        {
            get => _isRelatedJobsVisible;
            set => Set(() => IsRelatedJobsVisible, ref _isRelatedJobsVisible, value);
        }

        /// <summary>
        /// Gets or sets the value for IsAttachmentVisible
        /// </summary>
        public bool IsAttachmentVisible
        {
            get => _isAttachmentVisible;
            set => Set(() => IsAttachmentVisible, ref _isAttachmentVisible, value);
        }

        /// <summary>
        /// Gets or sets the value for IsHSEAssessmentVisible
        /// </summary>
        public bool IsHSEAssessmentVisible
        {
            get => _isHSEAssessmentVisible;
            set => Set(() => IsHSEAssessmentVisible, ref _isHSEAssessmentVisible, value);
        }

        /// <summary>
        /// Gets or sets the value for IsParametersVisible
        /// </summary>
        public bool IsParametersVisible
        {
            get => _isParametersVisible;
            set => Set(() => IsParametersVisible, ref _isParametersVisible, value);
        }

        /// <summary>
        /// Gets or sets the value for IsLinksVisible
        /// </summary>
        public bool IsLinksVisible
        {
            get => _isLinksVisible;
            set => Set(() => IsLinksVisible, ref _isLinksVisible, value);
        }

        /// <summary>
        /// Gets or sets the value for IsRangeWO 
        /// </summary>
        public bool IsRangeWO
        {
            // True when the work order is either a calendar-range or a running-hours-range work
            // order.
            get => _isRangeWO;
            set => Set(() => IsRangeWO, ref _isRangeWO, value);
        }

        /// <summary>
        /// Gets or sets the total spares cost
        /// </summary>
        public decimal? TotalCostSpares
        {
            // Null when no parts were used, 0 when parts exist but none has a price, otherwise the
            // sum of the priced parts.
            get => _totalCostSpares;
            set => Set(() => TotalCostSpares, ref _totalCostSpares, value);
        }

        public string VesselCurrency
        {
            // Taken as given from the constructor's currency argument. Nothing here converts or
            // checks it.
            get => _vesselCurrency;
            set => Set(() => VesselCurrency, ref _vesselCurrency, value);
        }

        public bool PmsWorkOrdersCanUseRiskAssessment
        {
            // Chooses which HSE navigation route both HSE commands take.
            get => _pmsWorkOrdersCanUseRiskAssessment;
            set => Set(() => PmsWorkOrdersCanUseRiskAssessment, ref _pmsWorkOrdersCanUseRiskAssessment, value);
        }

        public WorkPlanningDetailForWorkOrderResponse WorkPlanningHeaderDetail
        {
            // Nothing in this class assigns it except Cleanup clearing it, so a caller must set it
            // before ViewWorkPlanningJobDetailsCommand can navigate.
            get { return _workPlanningHeaderDetail; }
            set { Set(() => WorkPlanningHeaderDetail, ref _workPlanningHeaderDetail, value); }
        }

        private bool _isRangeWO;
        private decimal? _totalCostSpares;
        private string _vesselCurrency;
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        private WorkPlanningDetailForWorkOrderResponse _workPlanningHeaderDetail;

        /// <summary>
        /// Initializes a new instance of the <see cref="NonCBMHistoryTabViewModel"/> class.
        /// </summary>
        /// <param name="context">INavigationContext</param>
        /// <param name="workOrderDetail">workOrderDetail</param>
        /// <param name="relatedJobs">relatedJobs</param>
        /// <param name="currency">Vessel Currency</param>
        /// <param name="showReportForms">Show Report Form</param>
        /// <param name="pmsWorkOrdersCanUseRiskAssessment">Use either pms or work order hse assessment</param>
        public NonCBMHistoryTabViewModel(INavigationContext context, ReportWorkOrderViewModel workOrderDetail, SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> relatedJobs, string currency, bool showReportForms, bool isPrevoiusWorkOrder = false, bool pmsWorkOrdersCanUseRiskAssessment = false, bool showRemarks = false) : base(context)
        {
            // WorkOrderDetail is assigned before any flag is derived, because the later steps and
            // SetOtherWorkOrderDetails read it through the property.
            _showRemarks = showRemarks;
            WorkOrderDetail = workOrderDetail;
            RelatedJobs = relatedJobs;
            VesselCurrency = currency;
            if (WorkOrderDetail != null)
            {
                // A PstId of null, empty or whitespace makes the work order unplanned. With no
                // work order the flag keeps its default false.
                IsPlannedWorkOrder = !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId);
            }

            // The field is set directly because ShowReportForms has no setter, so the change must
            // be raised explicitly.
            _showReportForms = showReportForms;
            RaisePropertyChanged(() => ShowReportForms);

            // Compares the indication type with the round running-hour key. With a null work order
            // the null-conditional yields null, so the comparison is false.
            _isRoundWorkOrder = workOrderDetail?.IndicationTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.Round_Running_Hour_Half);

            RaisePropertyChanged(() => IsRoundWorkOrder);
            // A null work order gives false before either range property is read.
            IsRangeWO = workOrderDetail != null && (workOrderDetail.IsCalendarRangeWorkOrder || workOrderDetail.IsRunningHrsRangeWorkOrder);
            if (workOrderDetail?.Entity != null && workOrderDetail.Entity.Parameters != null && workOrderDetail.Entity.Parameters.Any())
            {
                // Each parameter view model gets this view model's navigation context.
                ParameterList = new List<RoundsJobParameterViewModel>(workOrderDetail.Entity.Parameters.Select(x => new RoundsJobParameterViewModel(x, NavigationContext)));
            }

            // Hiding order quantity is one-way here: passing false leaves it at its default true.
            if (isPrevoiusWorkOrder)
            {
                IsOrderQuantityVisible = false;
            }

            PmsWorkOrdersCanUseRiskAssessment = pmsWorkOrdersCanUseRiskAssessment;
            // Runs last, after WorkOrderDetail and the flags are in place. It fills the HSE,
            // parts, rank and symptom state.
            SetOtherWorkOrderDetails(WorkOrderDetail);
        }

        /// <summary>
        /// Builds the child collections and totals from the work order entity. Once the work order
        /// is non-null it expects Entity to be non-null. It mixes the argument and the
        /// WorkOrderDetail property, so the caller must pass the object already assigned to the
        /// property, as the constructor does.
        /// </summary>
        private void SetOtherWorkOrderDetails(ReportWorkOrderViewModel workOrderDetail)
        {
            if (workOrderDetail != null)
            {
                if (workOrderDetail.Entity.Risks != null && workOrderDetail.Entity.Risks.Any())
                {
                    HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(NavigationContext, workOrderDetail.Entity.Risks.Select(x => new ScheduleTaskHSERiskViewModel(x, NavigationContext)));
                }
                else
                {
                    // An empty collection rather than null, so an HSE list bound to this view
                    // always has a source.
                    HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(NavigationContext);
                }

                if (WorkOrderDetail.Entity.PartsUsed != null && WorkOrderDetail.Entity.PartsUsed.Any())
                {
                    // Each part view model is stamped with the work order's vessel id as it is
                    // created.
                    PartsUsed = new SpecialisedObservableCollection<SearchPartResponseViewModel>(NavigationContext, WorkOrderDetail.Entity.PartsUsed.Select(x => new SearchPartResponseViewModel(x, NavigationContext) { VesselId = workOrderDetail?.VesId }));
                    if (PartsUsed != null && PartsUsed.Any())
                    {
                        // For example, parts priced 3 and 7 with one unpriced part give a
                        // TotalCostSpares of 10.
                        TotalCostSpares = PartsUsed.Where(x => x.TotalSparesPrice.HasValue).Sum(x => x.TotalSparesPrice.Value);
                    }
                }

                if (WorkOrderDetail.Entity.WorkOrderRanks != null && WorkOrderDetail.Entity.WorkOrderRanks.Any())
                {
                    RankDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(NavigationContext, WorkOrderDetail.Entity.WorkOrderRanks.Select(x => new WorkOrderRankViewModel(x, NavigationContext)));
                    // Sums ManHours across every rank row. Two ranks of 4 and 6 hours give 10.
                    TotalManHours = WorkOrderDetail.Entity.WorkOrderRanks.Sum(x => x.ManHours);
                }

                if (workOrderDetail.Entity.WorkOrderSymptoms != null && workOrderDetail.Entity.WorkOrderSymptoms.Any())
                {
                    // Symptoms "Vibration" and "Other" become "Vibration, Other", in the entity's
                    // order.
                    SymptomsObserved = string.Join(", ", workOrderDetail.Entity.WorkOrderSymptoms.Select(x => x.SymptomDescription));
                    // Compares each symptom's PwsId with the key of the Other symptom.
                    ShowOtherSymptom = workOrderDetail.Entity.WorkOrderSymptoms.Any(x => x.PwsId == EnumsHelper.GetKeyValue<WorkOrderSymptom>(WorkOrderSymptom.Other));
                    if (ShowOtherSymptom)
                    {
                        // If several Other symptoms exist, only the first one's comment is kept.
                        // The null-conditional yields null if none is found.
                        OtherSymptoms = workOrderDetail.Entity.WorkOrderSymptoms.Where(x => x.PwsId == EnumsHelper.GetKeyValue<WorkOrderSymptom>(WorkOrderSymptom.Other)).FirstOrDefault()?.SymptomComment;
                    }
                }
            }
        }

        #region Commands

        #region ViewHSEAssessmentCommand

        private RelayCommand<RelatedJobsDetailResponseViewModel> _viewHseAssessmentCommand;

        /// <summary>
        /// Gets the ViewHSEAssessmentCommand.
        /// </summary>
        public RelayCommand<RelatedJobsDetailResponseViewModel> ViewHseAssessmentCommand
        {
            get
            {
                // Created on first access and cached. Cleanup clears the cache, so a later access
                // builds a fresh command.
                return _viewHseAssessmentCommand ?? (_viewHseAssessmentCommand = new RelayCommand<RelatedJobsDetailResponseViewModel>(ViewHseAssessment));
            }
        }

        #endregion

        #region RescheduleHistoryCommand

        private RelayCommand _rescheduleWorkOrderCommand;

        /// <summary>
        /// Gets the RescheduleHistoryCommand.
        /// </summary>
        public RelayCommand RescheduleWorkOrderCommand
        {
            get
            {
                // Enabled only when CanNavigateRescheduleHistory returns true.
                return _rescheduleWorkOrderCommand ?? (_rescheduleWorkOrderCommand = new RelayCommand(NavigateRescheduleHistory, CanNavigateRescheduleHistory));
            }
        }

        private bool CanNavigateRescheduleHistory()
        {
            // Requires a work order that has been rescheduled; otherwise the command cannot
            // execute.
            return WorkOrderDetail != null && WorkOrderDetail.HasRescheduled;
        }

        private void NavigateRescheduleHistory()
        {
            // True for the Hours, DaysAndHours and MonthsAndHours interval types. Any other
            // interval type gives false.
            bool hasHours = WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.Hours) ||
                            WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.DaysAndHours) ||
                            WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.MonthsAndHours);
            // Passes the work-order and history ids, a fixed false argument, and the computed
            // hours flag.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, WorkOrderDetail.PwoId, WorkOrderDetail.PwhId, false, hasHours);
        }

        #endregion RescheduleHistoryCommand

        #region ToggleCommand
        private RelayCommand _toggleJobDetailsCommand;
        private RelayCommand _toggleRemarkAndFindingCommand;
        private RelayCommand _toggleRelatedJobsCommand;
        private RelayCommand _toggleHSEAssessmentCommand;
        private RelayCommand _toggleAttachmentCommand;
        private RelayCommand _toggleLinksCommand;
        private RelayCommand _toggleParametersCommand;

        public RelayCommand ToggleJobDetailsCommand
        {
            get
            {
                // The only toggle with a CanExecute handler, and that handler always allows
                // execution.
                return _toggleJobDetailsCommand ?? (_toggleJobDetailsCommand = new RelayCommand(ToggleJobDetails, CanToggleJobDetails));
            }
        }

        public RelayCommand ToggleRemarkAndFindingCommand
        {
            get
            {
                return _toggleRemarkAndFindingCommand ?? (_toggleRemarkAndFindingCommand = new RelayCommand(ToggleRemarkAndFindingDetails));
            }
        }

        public RelayCommand ToggleRelatedJobsCommand
        {
            get
            {
                return _toggleRelatedJobsCommand ?? (_toggleRelatedJobsCommand = new RelayCommand(ToggleRelatedJobsDetails));
            }
        }

        public RelayCommand ToggleHSEAssessmentCommand
        {
            get
            {
                return _toggleHSEAssessmentCommand ?? (_toggleHSEAssessmentCommand = new RelayCommand(ToggleHSEAssessmentDetails));
            }
        }

        public RelayCommand ToggleAttachmentCommand
        {
            get
            {
                return _toggleAttachmentCommand ?? (_toggleAttachmentCommand = new RelayCommand(ToggleAttachmentDetails));
            }
        }

        public RelayCommand ToggleLinksCommand
        {
            get
            {
                return _toggleLinksCommand ?? (_toggleLinksCommand = new RelayCommand(ToggleLinksDetails));
            }
        }

        public RelayCommand ToggleParametersCommand
        {
            get
            {
                return _toggleParametersCommand ?? (_toggleParametersCommand = new RelayCommand(ToggleParametersDetails));
            }
        }

        private bool CanToggleJobDetails()
        {
            return true;
        }

        private void ToggleJobDetails()
        {
            // A true toggle: each call flips job-details visibility without touching the other
            // sections.
            IsJobDetailsVisible = !IsJobDetailsVisible;
        }

        private void ToggleAttachmentDetails()
        {
            // The section commands select rather than toggle. Each one shows its own section and
            // hides the other five, so running it twice leaves the section open.
            IsAttachmentVisible = true;
            IsRemarkAndFindingVisible = false;
            IsRelatedJobsVisible = false;
            IsHSEAssessmentVisible = false;
            IsParametersVisible = false;
            IsLinksVisible = false;
        }

        private void ToggleHSEAssessmentDetails()
        {
            // Shows the HSE assessment section alone. Job-details visibility is not touched.
            IsAttachmentVisible = false;
            IsRemarkAndFindingVisible = false;
            IsRelatedJobsVisible = false;
            IsHSEAssessmentVisible = true;
            IsParametersVisible = false;
            IsLinksVisible = false;
        }

        private void ToggleRelatedJobsDetails()
        {
            // Shows the related jobs section alone.
            IsAttachmentVisible = false;
            IsRemarkAndFindingVisible = false;
            IsRelatedJobsVisible = true;
            IsHSEAssessmentVisible = false;
            IsParametersVisible = false;
            IsLinksVisible = false;
        }

        private void ToggleRemarkAndFindingDetails()
        {
            // Shows remarks and findings alone. This matches the constructor default, except that
            // the default leaves no other section on.
            IsAttachmentVisible = false;
            IsRemarkAndFindingVisible = true;
            IsRelatedJobsVisible = false;
            IsHSEAssessmentVisible = false;
            IsParametersVisible = false;
            IsLinksVisible = false;
        }

        private void ToggleParametersDetails()
        {
            // Shows the parameters section alone, even if ParameterList is null.
            IsAttachmentVisible = false;
            IsRemarkAndFindingVisible = false;
            IsRelatedJobsVisible = false;
            IsHSEAssessmentVisible = false;
            IsParametersVisible = true;
            IsLinksVisible = false;
        }


        private void ToggleLinksDetails()
        {
            // Shows the links section alone.
            IsAttachmentVisible = false;
            IsRemarkAndFindingVisible = false;
            IsRelatedJobsVisible = false;
            IsHSEAssessmentVisible = false;
            IsParametersVisible = false;
            IsLinksVisible = true;
        }
    
        #endregion ToggleCommand

        /// <summary>
        /// Created on first use and cached like the other commands. It opens the work order's own
        /// HSE assessment rather than a related job's.
        /// </summary>
        RelayCommand _viewRWDHseAssessmentCommand;

        /// <summary>
        /// Gets the ViewRWDHSEAssessmentCommand.
        /// </summary>
        public RelayCommand ViewRWDHseAssessmentCommand
        {
            get
            {
                return _viewRWDHseAssessmentCommand ?? (_viewRWDHseAssessmentCommand = new RelayCommand(ViewRWDHseAssessment));
            }
        }

        private void ViewWorkPlanningJobDetails()
        {
            // Navigates only when a work-planning header is present and has a non-blank PpwNumber.
            // Otherwise the command does nothing.
            if (WorkPlanningHeaderDetail != null && !string.IsNullOrWhiteSpace(WorkPlanningHeaderDetail.PpwNumber))
            {
                // Header fields supply the vessel, work-planning id, source type and status. This
                // view model's ID goes in as the parent.
                PMSNavigationParameter navigationParameter = new PMSNavigationParameter
                {
                    VesselId = WorkPlanningHeaderDetail.VesselId,
                    ParentId = ID,
                    IsInViewMode = true,
                    WorkPlanningId = WorkPlanningHeaderDetail.PpwId,
                    SourceTypeId = WorkPlanningHeaderDetail.MlaIdSourceType,
                    StatusId = WorkPlanningHeaderDetail.MlaIdStatus,
                };
                // Work-order fields are added only when a work order exists, so the dialog can
                // still open from the header alone.
                if (WorkOrderDetail != null)
                {
                    // The work order id is sent as the source id, paired with the header's source
                    // type.
                    navigationParameter.SourceId = WorkOrderDetail.PwoId;
                    navigationParameter.ScheduleTaskId = WorkOrderDetail.PstId;
                    navigationParameter.JobId = WorkOrderDetail.PjbId;
                    navigationParameter.JobName = WorkOrderDetail.JobName;
                    navigationParameter.ComponentId = WorkOrderDetail.PtrId;
                }

                // Opens the work-planning dialog in view mode with the assembled parameter.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, navigationParameter);
            }
        }

        /// <summary>
        /// Gets the ViewWorkPlanningJobDetailsCommand.
        /// </summary>
        private RelayCommand _viewWorkPlanningJobDetailsCommand;

        public RelayCommand ViewWorkPlanningJobDetailsCommand
        {
            get
            {
                return _viewWorkPlanningJobDetailsCommand ?? (_viewWorkPlanningJobDetailsCommand = new RelayCommand(ViewWorkPlanningJobDetails));
            }
        }
        #endregion Commands

        /// <summary>
        /// Releases the child collections and work order, then drops cached commands so any later
        /// access rebuilds them. Assigning null through the properties raises change notifications
        /// to any view still bound.
        /// </summary>
        public override void Cleanup()
        {
            // Each collection is cleaned before its reference is cleared, so its items are
            // released while still reachable.
            if (HseAssessmentList != null)
            {
                HseAssessmentList.Cleanup();
                HseAssessmentList = null;
            }

            if (RankDetails != null)
            {
                RankDetails.Cleanup();
                RankDetails = null;
            }

            if (PartsUsed != null)
            {
                PartsUsed.Cleanup();
                PartsUsed = null;
            }

            // Released after the collections that were built from its entity.
            if (WorkOrderDetail != null)
            {
                WorkOrderDetail.Cleanup();
                WorkOrderDetail = null;
            }

            if (RelatedJobs != null)
            {
                RelatedJobs.Cleanup();
                RelatedJobs = null;
            }

            if (_viewHseAssessmentCommand != null)
            {
                _viewHseAssessmentCommand = null;
            }

            if (_rescheduleWorkOrderCommand != null)
            {
                _rescheduleWorkOrderCommand = null;
            }

            // Only the field is cleared here, so no change notification is raised for
            // WorkPlanningHeaderDetail.
            if (_workPlanningHeaderDetail != null)
            {
                _workPlanningHeaderDetail = null;
            }

            // These commands are cleared without a null check, since assigning null to a null
            // field has no effect.
            _viewWorkPlanningJobDetailsCommand = null;
            _toggleJobDetailsCommand = null;
            _toggleRemarkAndFindingCommand = null;
            _toggleRelatedJobsCommand = null;
            _toggleHSEAssessmentCommand = null;
            _toggleAttachmentCommand = null;
            _toggleParametersCommand = null;
            // The base cleanup runs last, after every member of this view model has been released.
            base.Cleanup();
        }
    }
}

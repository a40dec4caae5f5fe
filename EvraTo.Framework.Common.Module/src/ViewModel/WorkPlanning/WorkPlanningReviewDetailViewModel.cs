/*
 * Wraps one WorkPlanningReviewDetail entity as a bindable row for reviewing a work order's plan.
 * Entity-backed properties write through to Entity and mark it dirty, while field-backed
 * properties hold work-order context that the owner fills before calling SetInitialDetails.
 * SetInitialDetails derives the overdue flags and the risk colour, builds the crew lookup whose
 * refresh callback picks the performing authority, and records the loaded risk factor as the rule
 * baseline. Saves made in other screens come back through a messenger token or a navigation
 * callback. These reload the precaution count, or the max risk, the rule-driven risk factor and
 * the allowed risk factor list, in that order. Owners learn of changes through the OnItemUpdated,
 * OnSelectedItemChange and CheckIfMappedRelatedJobsExist delegates, and Cleanup undoes the
 * messenger registration made in the constructor.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.JSAPermit;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningReviewDetailViewModel : BaseEntityWrapper<WorkPlanningReviewDetail>
    {

        #region Variables
        /// <summary>
        /// Risk factor id treated as the rule-given baseline. It is set from the loaded
        /// MlaIdRiskFactor in SetInitialDetails and replaced by the rules service result, and
        /// ValidateForComments asks for a reason whenever the current choice differs from it.
        /// </summary>
        private string _mlaIdRiskFactorAsPerRule;
        /// <summary>
        /// Set to true the first time the crew lookup finishes a refresh, and not reset in this
        /// class. Until then SelectedCrewChanged ignores every selection, so lookup callbacks that
        /// arrive earlier leave the performing authority fields untouched.
        /// </summary>
        private bool _initlizingLookup;
        /// <summary>
        /// Last list returned by the related-jobs dialog, deleted entries included. It is handed
        /// back to that dialog on the next open so earlier choices reappear, and it is null when
        /// the dialog returned nothing.
        /// </summary>
        private List<COWRelatedJobsDetailResponse> _mappedRelatedJobs;
        #endregion

        #region Properties

        #region Methods

        /// <summary>
        /// Entity-backed setters share one pattern. A null Entity drops the value, and the Changing
        /// hook may rewrite the value by ref. The entity is written and marked dirty only when the
        /// value differs, but PropertyChanged is raised even when it does not, so bindings re-read
        /// after a hook altered the value.
        /// </summary>
        public string PpwId
        {
            get { return Entity?.PpwId; }
            set
            {
                if (Entity != null)
                {
                    OnPpwIdChanging(ref value);
                    if (!object.Equals(this.Entity.PpwId, value))
                    {
                        this.Entity.PpwId = value;
                        AddConditionalIsDirty();
                        OnPpwIdChanged();
                    }
                    this.RaisePropertyChanged(() => PpwId);
                }
            }
        }

        public string SourceTypeId
        {
            get { return Entity?.SourceTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnSourceTypeIdChanging(ref value);
                    if (!object.Equals(this.Entity.SourceTypeId, value))
                    {
                        this.Entity.SourceTypeId = value;
                        AddConditionalIsDirty();
                        OnSourceTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => SourceTypeId);
                }
            }
        }

        public string SourceId
        {
            get { return Entity?.SourceId; }
            set
            {
                if (Entity != null)
                {
                    OnSourceIdChanging(ref value);
                    if (!object.Equals(this.Entity.SourceId, value))
                    {
                        this.Entity.SourceId = value;
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    }
                    this.RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public string Title
        {
            get { return Entity?.Title; }
            set
            {
                if (Entity != null)
                {
                    OnTitleChanging(ref value);
                    if (!object.Equals(this.Entity.Title, value))
                    {
                        this.Entity.Title = value;
                        AddConditionalIsDirty();
                        OnTitleChanged();
                    }
                    this.RaisePropertyChanged(() => Title);
                }
            }
        }

        /// <summary>
        /// Selected risk factor id. It is required by validation, filters RiskFactorList in
        /// SetRiskFactorsList, and is compared with _mlaIdRiskFactorAsPerRule in
        /// ValidateForComments.
        /// </summary>
        public string MlaIdRiskFactor
        {
            get { return Entity?.MlaIdRiskFactor; }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdRiskFactorChanging(ref value);
                    if (!object.Equals(this.Entity.MlaIdRiskFactor, value))
                    {
                        this.Entity.MlaIdRiskFactor = value;
                        AddConditionalIsDirty();
                        OnMlaIdRiskFactorChanged();
                    }
                    this.RaisePropertyChanged(() => MlaIdRiskFactor);
                }
            }
        }

        /// <summary>
        /// Justification text that ValidateForComments demands only when MlaIdRiskFactor departs
        /// from the rule-given risk factor.
        /// </summary>
        public string RiskFactorReason
        {
            get { return Entity?.RiskFactorReason; }
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorReasonChanging(ref value);
                    if (!object.Equals(this.Entity.RiskFactorReason, value))
                    {
                        this.Entity.RiskFactorReason = value;
                        AddConditionalIsDirty();
                        OnRiskFactorReasonChanged();
                    }
                    this.RaisePropertyChanged(() => RiskFactorReason);
                }
            }
        }

        /// <summary>
        /// Required by validation; a real change also runs OnPlanDateChanged, which notifies the
        /// owner through OnSelectedItemChange.
        /// </summary>
        public DateTime? PlanDate
        {
            get { return Entity?.PlanDate; }
            set
            {
                if (Entity != null)
                {
                    OnPlanDateChanging(ref value);
                    if (!object.Equals(this.Entity.PlanDate, value))
                    {
                        this.Entity.PlanDate = value;
                        AddConditionalIsDirty();
                        OnPlanDateChanged();
                    }
                    this.RaisePropertyChanged(() => PlanDate);
                }
            }
        }

        /// <summary>
        /// The three PerformingAuthority fields and ResponsiblePerson are filled or cleared
        /// together by SelectedCrewChanged, and SetNewCrewId then reduces the CrwId and CrwIdTp
        /// pair to NewCrewId.
        /// </summary>
        public string PerformingAuthorityCrwId
        {
            get { return Entity?.PerformingAuthorityCrwId; }
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityCrwIdChanging(ref value);
                    if (!object.Equals(this.Entity.PerformingAuthorityCrwId, value))
                    {
                        this.Entity.PerformingAuthorityCrwId = value;
                        AddConditionalIsDirty();
                        OnPerformingAuthorityCrwIdChanged();
                    }
                    this.RaisePropertyChanged(() => PerformingAuthorityCrwId);
                }
            }
        }

        /// <summary>
        /// Temporary crew id, used by SetNewCrewId when no permanent crew id is present.
        /// </summary>
        public string PerformingAuthorityCrwIdTp
        {
            get { return Entity?.PerformingAuthorityCrwIdTp; }
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityCrwIdTpChanging(ref value);
                    if (!object.Equals(this.Entity.PerformingAuthorityCrwIdTp, value))
                    {
                        this.Entity.PerformingAuthorityCrwIdTp = value;
                        AddConditionalIsDirty();
                        OnPerformingAuthorityCrwIdTpChanged();
                    }
                    this.RaisePropertyChanged(() => PerformingAuthorityCrwIdTp);
                }
            }
        }

        public string PerformingAuthorityRnkId
        {
            get { return Entity?.PerformingAuthorityRnkId; }
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityRnkIdChanging(ref value);
                    if (!object.Equals(this.Entity.PerformingAuthorityRnkId, value))
                    {
                        this.Entity.PerformingAuthorityRnkId = value;
                        AddConditionalIsDirty();
                        OnPerformingAuthorityRnkIdChanged();
                    }
                    this.RaisePropertyChanged(() => PerformingAuthorityRnkId);
                }
            }
        }

        /// <summary>
        /// Field-backed properties from here on use MvvmLight Set, which raises PropertyChanged
        /// only on a real change and never touches Entity or its dirty state. The owner fills them
        /// as work-order context before SetInitialDetails.
        /// </summary>
        private string _jobType;
        public string JobType
        {
            get
            {
                return _jobType;
            }
            set
            {
                Set(() => JobType, ref _jobType, value);
            }
        }

        private bool? _isJobCritical;
        public bool? IsJobCritical
        {
            get
            {
                return _isJobCritical;
            }
            set
            {
                Set(() => IsJobCritical, ref _isJobCritical, value);
            }
        }

        private string _componentName;
        public string ComponentName
        {
            get
            {
                return _componentName;
            }
            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }

        private string _taskName;
        public string TaskName
        {
            get
            {
                return _taskName;
            }
            set
            {
                Set(() => TaskName, ref _taskName, value);
            }
        }


        /// <summary>
        /// Colour band from GetRiskColor for WorkOrderMaxRiskFactor, set only when a risk rating id
        /// is also present.
        /// </summary>
        private KPI _maxRiskColor;
        public KPI MaxRiskColor
        {
            get
            {
                return _maxRiskColor;
            }
            set
            {
                Set(() => MaxRiskColor, ref _maxRiskColor, value);
            }
        }

        /// <summary>
        /// Highest risk factor of the work order, loaded by the owner or reloaded by
        /// UpdateHseRiskFactorAsync after an HSE mapping; GetRiskColor maps it to MaxRiskColor.
        /// </summary>
        private int? _workOrderMaxRiskFactor;
        public int? WorkOrderMaxRiskFactor
        {
            get
            {
                return _workOrderMaxRiskFactor;
            }
            set
            {
                Set(() => WorkOrderMaxRiskFactor, ref _workOrderMaxRiskFactor, value);
            }
        }

        /// <summary>
        /// Rating id of the max risk. It gates the colour calculation and is sent to the rules
        /// service as WorkOrderRatId.
        /// </summary>
        private string _workOrderMaxRiskFactorRatId;
        public string WorkOrderMaxRiskFactorRatId
        {
            get
            {
                return _workOrderMaxRiskFactorRatId;
            }
            set
            {
                Set(() => WorkOrderMaxRiskFactorRatId, ref _workOrderMaxRiskFactorRatId, value);
            }
        }

        private string _workOrderMaxRiskFactorDesc;
        public string WorkOrderMaxRiskFactorDesc
        {
            get
            {
                return _workOrderMaxRiskFactorDesc;
            }
            set
            {
                Set(() => WorkOrderMaxRiskFactorDesc, ref _workOrderMaxRiskFactorDesc, value);
            }
        }

        /// <summary>
        /// Compared with the first day of the current month and with today in SetInitialDetails to
        /// set one of the two overdue flags.
        /// </summary>
        private DateTime? _dueDate;
        public DateTime? DueDate
        {
            get
            {
                return _dueDate;
            }
            set
            {
                Set(() => DueDate, ref _dueDate, value);
            }
        }

        /// <summary>
        /// Set true only in SetInitialDetails, when the due date falls earlier in the current month
        /// than today; nothing here sets it back to false.
        /// </summary>
        private bool _isWorkOrderOverdue;
        public bool IsWorkOrderOverdue
        {
            get
            {
                return _isWorkOrderOverdue;
            }
            set
            {
                Set(() => IsWorkOrderOverdue, ref _isWorkOrderOverdue, value);
            }
        }

        /// <summary>
        /// Set true only when the due date is before the first day of the current month; a single
        /// SetInitialDetails call sets at most one of the two overdue flags.
        /// </summary>
        private bool _isWorkOrderPriorMonthOverdue;
        public bool IsWorkOrderPriorMonthOverdue
        {
            get
            {
                return _isWorkOrderPriorMonthOverdue;
            }
            set
            {
                Set(() => IsWorkOrderPriorMonthOverdue, ref _isWorkOrderPriorMonthOverdue, value);
            }
        }

        /// <summary>
        /// Number of safety precautions mapped to SourceId. Validation fails at zero, and
        /// GetMappedSafetyPrecautionAsync reloads it after a save.
        /// </summary>
        private int _safetyPrecautionsCount;
        public int SafetyPrecautionsCount
        {
            get
            {
                return _safetyPrecautionsCount;
            }
            set
            {
                Set(() => SafetyPrecautionsCount, ref _safetyPrecautionsCount, value);
            }
        }

        /// <summary>
        /// Rank used to narrow the crew search and to auto-pick a performing authority when exactly
        /// one listed crew member holds it.
        /// </summary>
        private string _workOrderResponsibleRankId;
        public string WorkOrderResponsibleRankId
        {
            get
            {
                return _workOrderResponsibleRankId;
            }
            set
            {
                Set(() => WorkOrderResponsibleRankId, ref _workOrderResponsibleRankId, value);
            }
        }

        private string _workOrderResponsibleRankShortCode;
        public string WorkOrderResponsibleRankShortCode
        {
            get
            {
                return _workOrderResponsibleRankShortCode;
            }
            set
            {
                Set(() => WorkOrderResponsibleRankShortCode, ref _workOrderResponsibleRankShortCode, value);
            }
        }

        private string _workOrderResponsibleRankDescription;
        public string WorkOrderResponsibleRankDescription
        {
            get
            {
                return _workOrderResponsibleRankDescription;
            }
            set
            {
                Set(() => WorkOrderResponsibleRankDescription, ref _workOrderResponsibleRankDescription, value);
            }
        }

        /// <summary>
        /// Risk factors offered for selection: those from RiskFactors at or above the current
        /// factor, rebuilt by SetRiskFactorsList.
        /// </summary>
        private SpecialisedObservableCollection<WorkPlanningRiskFactorDetails> _riskFactorList;
        public SpecialisedObservableCollection<WorkPlanningRiskFactorDetails> RiskFactorList
        {
            get
            {
                return _riskFactorList;
            }
            set
            {
                Set(() => RiskFactorList, ref _riskFactorList, value);
            }
        }

        /// <summary>
        /// Selecting a risk factor copies its id into MlaIdRiskFactor, but only on a real change. A
        /// change to null clears MlaIdRiskFactor, which then fails validation.
        /// </summary>
        private WorkPlanningRiskFactorDetails _selectedRiskfactor;
        public WorkPlanningRiskFactorDetails SelectedRiskFactor
        {
            get
            {
                return _selectedRiskfactor;
            }
            set
            {
                if (Set(() => SelectedRiskFactor, ref _selectedRiskfactor, value))
                {
                    this.MlaIdRiskFactor = _selectedRiskfactor?.MlaIdRiskFactor;
                }
            }
        }

        private string _scheduleTaskId;
        public string ScheduleTaskId
        {
            get
            {
                return _scheduleTaskId;
            }
            set
            {
                Set(() => ScheduleTaskId, ref _scheduleTaskId, value);
            }
        }

        private string _vesselId;
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        private string _componentId;
        public string ComponentId
        {
            get
            {
                return _componentId;
            }
            set
            {
                Set(() => ComponentId, ref _componentId, value);
            }
        }

        private string _systemAreaId;
        public string SystemAreaId
        {
            get
            {
                return _systemAreaId;
            }
            set
            {
                Set(() => SystemAreaId, ref _systemAreaId, value);
            }
        }

        private string _workOrderId;
        public string WorkOrderId
        {
            get
            {
                return _workOrderId;
            }
            set
            {
                Set(() => WorkOrderId, ref _workOrderId, value);
            }
        }

        /// <summary>
        /// Single crew id chosen by SetNewCrewId from the permanent or the temporary id. It is
        /// required by validation, and every real change notifies the owner through
        /// OnSelectedItemChange.
        /// </summary>
        private string _newCrewId;
        public string NewCrewId
        {
            get
            {
                return _newCrewId;
            }
            set
            {
                if (Set(() => NewCrewId, ref _newCrewId, value))
                {
                    OnSelectedItemChange?.Invoke();
                }
            }
        }

        /// <summary>
        /// Display name of the performing authority. It is also the first-name filter of the
        /// initial crew search and the last name of the item built for the edit case.
        /// </summary>
        private string _responsiblePerson;
        public string ResponsiblePerson
        {
            get
            {
                return _responsiblePerson;
            }
            set
            {
                Set(() => ResponsiblePerson, ref _responsiblePerson, value);
            }
        }

        /// <summary>
        /// Crew picker built in SetInitialDetails; its selection callback is SelectedCrewChanged
        /// and its refresh callback is CrewLookOnRefreshComplete.
        /// </summary>
        private OnBoardCrewLookupControlViewModel _crewLookup;
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get
            {
                return _crewLookup;
            }
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }

        /// <summary>
        /// Set true once UpdateHseRiskFactorAsync has run, whether or not its service call returned
        /// data.
        /// </summary>
        private bool _isShowRiskFactor;
        public bool IsShowRiskFactor
        {
            get
            {
                return _isShowRiskFactor;
            }
            set
            {
                Set(() => IsShowRiskFactor, ref _isShowRiskFactor, value);
            }
        }

        /// <summary>
        /// Full catalogue of risk factors, each with a numeric RiskFactor level; SetRiskFactorsList
        /// keeps those not below the current one.
        /// </summary>
        private List<WorkPlanningRiskFactorDetails> _riskFactors;
        public List<WorkPlanningRiskFactorDetails> RiskFactors
        {
            get
            {
                return _riskFactors;
            }
            set
            {
                Set(() => RiskFactors, ref _riskFactors, value);
            }
        }

        /// <summary>
        /// Like NewCrewId and PlanDate, a real change here notifies the owner through
        /// OnSelectedItemChange.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnSelectedItemChange?.Invoke();
                }
            }
        }

        private string _workOrderIndicationTypeId;
        public string WorkOrderIndicationTypeId
        {
            get
            {
                return _workOrderIndicationTypeId;
            }
            set
            {
                Set(() => WorkOrderIndicationTypeId, ref _workOrderIndicationTypeId, value);
            }
        }

        private string _workerOrderStatusId;
        public string WorkerOrderStatusId
        {
            get
            {
                return _workerOrderStatusId;
            }
            set
            {
                Set(() => WorkerOrderStatusId, ref _workerOrderStatusId, value);
            }
        }

        /// <summary>
        /// The JSA and permit flags are sent to the risk-factor rules service and passed to the
        /// mapped JSA callout when it is first created.
        /// </summary>
        private bool _workOrderJsaRequired;
        public bool WorkOrderJsaRequired
        {
            get
            {
                return _workOrderJsaRequired;
            }
            set
            {
                Set(() => WorkOrderJsaRequired, ref _workOrderJsaRequired, value);
            }
        }

        private bool _workOrderJsaPermitRequired;
        public bool WorkOrderJsaPermitRequired
        {
            get
            {
                return _workOrderJsaPermitRequired;
            }
            set
            {
                Set(() => WorkOrderJsaPermitRequired, ref _workOrderJsaPermitRequired, value);
            }
        }

        /// <summary>
        /// Created once by InitialiseMappedJsa with the values current at that moment; this class
        /// does not pass later changes to the JSA properties on to it.
        /// </summary>
        private MappedJsaCalloutViewModel _mappedJsa;
        public MappedJsaCalloutViewModel MappedJsa
        {
            get
            {
                return _mappedJsa;
            }
            set
            {
                Set(() => MappedJsa, ref _mappedJsa, value);
            }
        }

        private string _workOrderMappedJsaId;
        public string WorkOrderMappedJsaId
        {
            get
            {
                return _workOrderMappedJsaId;
            }
            set
            {
                Set(() => WorkOrderMappedJsaId, ref _workOrderMappedJsaId, value);
            }
        }

        private string _workPlanningStatusId;
        public string WorkPlanningStatusId
        {
            get
            {
                return _workPlanningStatusId;
            }
            set
            {
                Set(() => WorkPlanningStatusId, ref _workPlanningStatusId, value);
            }
        }

        private int _totalRelatedJobsCount;
        public int TotalRelatedJobsCount
        {
            get
            {
                return _totalRelatedJobsCount;
            }
            set
            {
                Set(() => TotalRelatedJobsCount, ref _totalRelatedJobsCount, value);
            }
        }

        /// <summary>
        /// Count of non-deleted related jobs from the last dialog result, or 0 when the dialog
        /// returned nothing.
        /// </summary>
        private int _mappedRelatedJobsCount;
        public int MappedRelatedJobsCount
        {
            get
            {
                return _mappedRelatedJobsCount;
            }
            set
            {
                Set(() => MappedRelatedJobsCount, ref _mappedRelatedJobsCount, value);
            }
        }
        #endregion

        #region Commands

        #region Add Safety Precautions Command

        /// <summary>
        /// Commands are created on first access and dropped in Cleanup, so a later access builds a
        /// new one. This one opens the HSE link screen on its safety precautions tab and needs both
        /// SourceId and ScheduleTaskId.
        /// </summary>
        private RelayCommand _addSafetyPrecautionsCommand;
        public RelayCommand AddSafetyPrecautionsCommand
        {
            get
            {
                return _addSafetyPrecautionsCommand ?? (_addSafetyPrecautionsCommand = new RelayCommand(AddSafetyPrecautions, CanAddSafetyPrecautions));
            }
        }

        #endregion

        #region View Related Jobs Command

        /// <summary>
        /// Opens the related-jobs dialog and is enabled whenever VesselId is set.
        /// </summary>
        private RelayCommand _viewRelatedJobsCommand;
        public RelayCommand ViewRelatedJobsCommand
        {
            get
            {
                return _viewRelatedJobsCommand ?? (_viewRelatedJobsCommand = new RelayCommand(ViewRelatedJobs, CanViewRelatedJobs));
            }
        }

        #endregion

        #endregion

        #endregion

        #region Events
        /// <summary>
        /// Callbacks set by the owner. OnItemUpdated fires after an HSE mapping or a precaution
        /// save, OnSelectedItemChange after a plan date, NewCrewId or IsSelected change, and
        /// CheckIfMappedRelatedJobsExist receives the PwoIds of the non-deleted related jobs.
        /// </summary>
        public Action OnItemUpdated;
        public Action OnSelectedItemChange;
        public Action<List<string>> CheckIfMappedRelatedJobsExist;
        #endregion

        #region ctor
        /// <summary>
        /// Passes a fresh WorkPlanningReviewDetail to the base. The messenger registration comes
        /// before the validation rules, and Cleanup must undo the registration.
        /// </summary>
        public WorkPlanningReviewDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WorkPlanningReviewDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Methods

        private void OnCreated()
        {
            // The token joins ID with a fixed suffix, and the same ID is sent as ParentId in
            // AddSafetyPrecautions. Only bool messages sent with this token reach
            // UpdateSafetyPrecautionCount, and Cleanup unregisters with the identical token.
            Messenger.Default.Register<bool>(this, ID + "SafetyPrecautionsSaved", UpdateSafetyPrecautionCount);
        }

        private void OnPlanDateChanged()
        {
            // Implemented here as an ordinary method rather than a partial hook, so a plan date
            // change always reaches the owner.
            OnSelectedItemChange?.Invoke();
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            // Each rule returns an empty string when valid and a message otherwise. Passing all
            // four requires a risk factor, at least one safety precaution, a plan date and a
            // performing authority through NewCrewId.
            AddPropertyValidation(() => MlaIdRiskFactor, () => string.IsNullOrWhiteSpace(MlaIdRiskFactor) ? "Risk factor cannot be null." : string.Empty);
            AddPropertyValidation(() => SafetyPrecautionsCount, () => SafetyPrecautionsCount == 0 ? "Safety precautions cannot be blank." : string.Empty);
            AddPropertyValidation(() => PlanDate, () => !PlanDate.HasValue ? "Plan date cannot be blank." : string.Empty);
            AddPropertyValidation(() => NewCrewId, () => string.IsNullOrWhiteSpace(NewCrewId) ? "Performing authority cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Gets color for corresponding risk factor
        /// </summary>
        /// <param name="riskCount"></param>
        /// <returns></returns>
        public KPI GetRiskColor(int riskCount)
        {
            // Risk factors 1 to 6 fall in pairs: 1-2 Green, 3-4 Amber, 5-6 Red. Any other value,
            // such as 0 or 7, falls to the default and also shows Green; for example, a max risk
            // of 4 yields Amber.
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Green;
                case 3:
                case 4:
                    return KPI.Amber;
                case 5:
                case 6:
                    return KPI.Red;
                default:
                    return KPI.Green;
            }
        }

        public void SetRiskFactorsList()
        {
            // Does nothing when there is no catalogue or no current risk factor, leaving any
            // earlier list in place.
            if (RiskFactors != null && RiskFactors.Any() && !string.IsNullOrWhiteSpace(MlaIdRiskFactor))
            {
                if (RiskFactorList != null)
                {
                    // The old collection is cleaned up before the new one replaces it, so it does
                    // not stay alive alongside the new one.
                    RiskFactorList.Cleanup();
                    RiskFactorList = null;
                }

                RiskFactorList = new SpecialisedObservableCollection<WorkPlanningRiskFactorDetails>(this.NavigationContext);

                // The current factor's numeric level sets the floor. If MlaIdRiskFactor matches no
                // entry, selectedRiskFactor is null, the loop adds nothing and the list stays
                // empty.
                var selectedRiskFactor = RiskFactors.FirstOrDefault(x => x.MlaIdRiskFactor == MlaIdRiskFactor);

                foreach (var riskFactor in RiskFactors)
                {
                    if (selectedRiskFactor != null)
                    {
                        // Keeps levels equal to or above the current one. With levels 1 to 6 and a
                        // current level of 3, the list holds the entries for 3, 4, 5 and 6, so the
                        // choice can only be raised.
                        if (riskFactor.RiskFactor >= selectedRiskFactor.RiskFactor)
                        {
                            RiskFactorList.Add(riskFactor);
                        }
                    }
                }
                // Re-selects the current entry, and because its id equals MlaIdRiskFactor the
                // setter writes the same id back. With an empty list this yields null, and if a
                // previous selection existed, MlaIdRiskFactor is cleared.
                SelectedRiskFactor = RiskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == MlaIdRiskFactor);
            }
        }

        /// <summary>
        /// Sets initial details for work order
        /// </summary>
        public void SetInitialDetails()
        {
            // Compares dates only. With today the 15th, a due date on the 10th of this month sets
            // IsWorkOrderOverdue, one on the 28th of last month sets IsWorkOrderPriorMonthOverdue,
            // and one on the 15th or later sets neither.
            if (DueDate.HasValue && DueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && DueDate.Value.Date < DateTime.Now.Date)
            {
                IsWorkOrderOverdue = true;
            }
            else if (DueDate.HasValue && DueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                IsWorkOrderPriorMonthOverdue = true;
            }
            // The colour needs both a rating id and a numeric max risk; otherwise MaxRiskColor
            // keeps its earlier value.
            if (!string.IsNullOrWhiteSpace(WorkOrderMaxRiskFactorRatId) && WorkOrderMaxRiskFactor.HasValue)
            {
                MaxRiskColor = GetRiskColor(WorkOrderMaxRiskFactor.Value);
            }
            // Includes temporary crew. The rank filter is omitted when no responsible rank is
            // known, and the responsible person's name seeds the first-name filter.
            OnboardCrewSearchRequest request = new OnboardCrewSearchRequest
            {
                IsTempCrewRequired = true,
                RankIdList = string.IsNullOrWhiteSpace(WorkOrderResponsibleRankId) ? null :
                new List<string>() { WorkOrderResponsibleRankId },
                FirstName = ResponsiblePerson
            };
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, request)
            {
                VesselId = this._vesselId,
                RankId = this.WorkOrderResponsibleRankId,
                OnRefreshComplete = CrewLookOnRefreshComplete
            };
            // The loaded risk factor becomes the baseline for ValidateForComments until
            // UpdateRiskFactorAsPerRulesAsync replaces it.
            this._mlaIdRiskFactorAsPerRule = this.MlaIdRiskFactor;
            InitialiseMappedJsa();
        }

        /// <summary>
        /// Sets performing authority on reset button
        /// </summary>
        public void SetPerformingAuthorityForWorkOrder()
        {
            // Refreshes only when the lookup exists and a responsible rank is known; without a
            // rank there is nothing for the rank-based auto-selection to match.
            if (CrewLookup != null && !string.IsNullOrWhiteSpace(WorkOrderResponsibleRankId))
            {
                CrewLookup.Refresh();
            }
        }

        private void CrewLookOnRefreshComplete()
        {
            // Opens the gate in SelectedCrewChanged before any selection is made here, so the
            // auto-selection below fills the performing authority fields.
            _initlizingLookup = true;
            // For a new record (no PpwId), the performing authority is picked automatically only
            // when exactly one crew member of the responsible rank is listed; zero or several
            // matches leave the choice to the user.
            if (string.IsNullOrWhiteSpace(PpwId) && CrewLookup.Any(x => x.Entity.RankId == WorkOrderResponsibleRankId) && CrewLookup.Where(x => x.Entity.RankId == WorkOrderResponsibleRankId).Count() == 1)
            {
                this.SelectedCrewChanged(CrewLookup.FirstOrDefault(x => x.Entity.RankId == WorkOrderResponsibleRankId));
            }
            // Edit case
            if (!string.IsNullOrWhiteSpace(PpwId) && CrewLookup != null && !string.IsNullOrWhiteSpace(ResponsiblePerson))
            {
                // Edit case: rebuilds a list item from the stored authority ids and uses
                // ResponsiblePerson as the last name, so the saved person shows as selected even
                // when absent from the listed crew.
                var selectedCrew = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse
                {
                    CrewId = PerformingAuthorityCrwId,
                    LastName = ResponsiblePerson,
                    RankId = PerformingAuthorityRnkId,
                    CrewTempId = PerformingAuthorityCrwIdTp
                }, NavigationContext, false));
                CrewLookup.SelectedItem = selectedCrew;
            }
        }

        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            // Ignored until the lookup has finished its first refresh; see _initlizingLookup.
            if (this._initlizingLookup)
            {
                if (this.CrewLookup != null)
                {
                    this.CrewLookup.SelectedItem = selectedCrew;
                }
                // A valid pick copies the crew id, full name, rank and temporary id, then derives
                // NewCrewId. A null pick clears all five, so validation reports a missing
                // performing authority.
                if (selectedCrew != null && selectedCrew.Entity != null)
                {
                    PerformingAuthorityCrwId = selectedCrew.Entity.CrewId;
                    ResponsiblePerson = selectedCrew.Entity.FullName;
                    PerformingAuthorityRnkId = selectedCrew.Entity.RankId;
                    PerformingAuthorityCrwIdTp = selectedCrew.Entity.CrewTempId;
                    this.SetNewCrewId();
                }
                else
                {
                    PerformingAuthorityCrwId = null;
                    ResponsiblePerson = null;
                    PerformingAuthorityRnkId = null;
                    PerformingAuthorityCrwIdTp = null;
                    NewCrewId = null;
                }
            }
        }

        public void SetNewCrewId()
        {
            // Exactly one of the two ids must be present. A permanent id alone gives that id and a
            // temporary id alone gives the temporary id; both or neither give null, which fails
            // validation.
            if (string.IsNullOrWhiteSpace(PerformingAuthorityCrwId) && !string.IsNullOrWhiteSpace(PerformingAuthorityCrwIdTp))
            {
                NewCrewId = PerformingAuthorityCrwIdTp;
            }
            else if (!string.IsNullOrWhiteSpace(PerformingAuthorityCrwId) && string.IsNullOrWhiteSpace(PerformingAuthorityCrwIdTp))
            {
                NewCrewId = PerformingAuthorityCrwId;
            }
            else
            {
                NewCrewId = null;
            }
        }

        private void AddSafetyPrecautions()
        {
            // WorkOrderId and SourceId both take SourceId. The source type marks a work-order risk
            // assessment, and OnHseMapped runs as the save action.
            PMSNavigationParameter navigation = new PMSNavigationParameter();
            navigation.ScheduleTaskId = ScheduleTaskId;
            navigation.VesselId = VesselId;
            navigation.ComponentId = ComponentId;
            navigation.SystemAreaId = SystemAreaId;
            navigation.WorkOrderId = SourceId;
            navigation.SourceId = SourceId;
            navigation.SourceTypeId = RiskAssessmentSource.WorkOrder.GetKeyValue();
            navigation.SafetyPrecautionSourceTypeId = SafetyPrecautionSource.RiskAssessment.GetKeyValue();
            navigation.IsSafetyPrecautionsTabSelected = true;
            navigation.SaveAction = OnHseMapped;
            navigation.ParentId = ID;
            VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, navigation);
        }

        private void OnHseMapped()
        {
            // The owner is notified first. The risk reload runs only when both the source and the
            // vessel are known, and its task is not awaited, so this method returns at once.
            if (OnItemUpdated != null)
            {
                OnItemUpdated();
            }
            if (!string.IsNullOrWhiteSpace(SourceId) && !string.IsNullOrWhiteSpace(VesselId))
            {
                var task = UpdateHseRiskFactorAsync();
            }
        }

        private async Task UpdateHseRiskFactorAsync()
        {
            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy state is released even
            // when the call is cancelled or throws.
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            var request = new GetMaxRiskRequest
            {
                VesselId = _vesselId,
                SourceId = SourceId,
                MlaIdSource = RiskAssessmentSource.WorkOrder.GetKeyValue()
            };

            MaxRiskResponse response = null;

            try
            {
                if (request != null)
                {
                    // A cancelled call is swallowed, leaving response null. The risk fields then
                    // keep their earlier values, but the steps after the null check still run.
                    response = await VMService.DataService.SSMarineAPI.GetMaxRisk(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                this.WorkOrderMaxRiskFactor = Convert.ToInt32(response.MaxRiskFactor);
                this.WorkOrderMaxRiskFactorRatId = response.MaxRiskFactorRatId;
                this.WorkOrderMaxRiskFactorDesc = response.MaxRiskFactorDesc;
                if (!string.IsNullOrWhiteSpace(this.WorkOrderMaxRiskFactorRatId) && this.WorkOrderMaxRiskFactor != null)
                {
                    MaxRiskColor = GetRiskColor((int)WorkOrderMaxRiskFactor);
                }
            }

            // Shows the risk factor, then fetches the rule-based factor before rebuilding the
            // list, since SetRiskFactorsList filters on the MlaIdRiskFactor that the rules call
            // sets.
            IsShowRiskFactor = true;
            await UpdateRiskFactorAsPerRulesAsync();
            SetRiskFactorsList();
        }

        public async Task UpdateRiskFactorAsPerRulesAsync()
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            // The rules take the max risk rating and the JSA and permit flags, and answer with a
            // single risk factor id.
            var request = new COWRiskFactorRulesRequest
            {
                WorkOrderRatId = WorkOrderMaxRiskFactorRatId,
                WorkOrderRequiresJSA = WorkOrderJsaRequired,
                WorkOrderRequiresPermit = WorkOrderJsaPermitRequired
            };

            COWRiskFactorRulesResponse response = null;

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselPMSService.GetCOWRiskFactorRules(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                // Sets both the visible choice and the baseline, so right after this call
                // ValidateForComments needs no reason. With a null response, both keep their
                // values.
                MlaIdRiskFactor = _mlaIdRiskFactorAsPerRule = response.COWRiskFactorId;
            }
        }

        private void UpdateSafetyPrecautionCount(bool saved)
        {
            // Only a true message acts: the owner is notified and the count reload starts without
            // being awaited.
            if (saved)
            {
                if (OnItemUpdated != null)
                {
                    OnItemUpdated();
                }
                var task = GetMappedSafetyPrecautionAsync();
            }
        }

        private async Task GetMappedSafetyPrecautionAsync()
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            var request = new MappedSafetyPrecautionRequest
            {
                SourceId = SourceId,
                MlaIdSourceType = SafetyPrecautionSource.RiskAssessment.GetKeyValue()
            };

            List<MappedSafetyPrecautionResponse> response = null;

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.GetMappedSafetyPrecaution(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The count is the number of mapped precautions returned. A null or empty result,
            // including after cancellation, sets it to 0, which fails validation.
            if (response != null && response.Any())
            {
                SafetyPrecautionsCount = response.Count;
            }
            else
            {
                SafetyPrecautionsCount = 0;
            }
        }

        public bool ValidateForComments()
        {
            bool result = true;
            // Returns false only when all three hold: a risk factor is chosen, it differs from the
            // rule-given one, and no reason is written. For example, if the rules give one id and
            // the user picks a higher one and leaves the reason blank, this is false; filling in
            // the reason makes it true.
            if (!string.IsNullOrWhiteSpace(this.MlaIdRiskFactor) && !string.Equals(this._mlaIdRiskFactorAsPerRule, this.MlaIdRiskFactor) && string.IsNullOrWhiteSpace(this.RiskFactorReason))
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Initialises mapped JSA
        /// </summary>
        private void InitialiseMappedJsa()
        {
            // Built only once; later calls keep the existing callout even if SourceId or the JSA
            // fields have changed.
            if (this._mappedJsa == null)
            {
                this.MappedJsa = new MappedJsaCalloutViewModel(NavigationContext, this.SourceId, null, this.WorkOrderMappedJsaId, this.WorkOrderJsaRequired, this.WorkOrderJsaPermitRequired, false);
            }
        }

        private bool CanAddSafetyPrecautions()
        {
            return !string.IsNullOrWhiteSpace(SourceId) && !string.IsNullOrWhiteSpace(ScheduleTaskId);
        }

        /// <summary>
        /// Related jobs are chosen among the jobs of the vessel, so the vessel is needed.
        /// </summary>
        private bool CanViewRelatedJobs()
        {
            return !string.IsNullOrWhiteSpace(VesselId);
        }

        private void ViewRelatedJobs()
        {
            // The dialog receives SetRelatedJobsForSave as its save callback and the previous
            // result through MappedRelatedJobs.
            PMSNavigationParameter navigation = new PMSNavigationParameter();
            navigation.SourceId = SourceId;
            navigation.WorkPlanningId = PpwId;
            navigation.VesselId = VesselId;
            navigation.ScheduleTaskId = ScheduleTaskId;
            navigation.RelatedJobsForSave = SetRelatedJobsForSave;
            navigation.MappedRelatedJobs = _mappedRelatedJobs;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSelectRelatedJobsDialog(this.NavigationContext, navigation);
        }

        private void SetRelatedJobsForSave(List<COWRelatedJobsDetailResponse> selectedRelatedJobs)
        {
            // Entity.RelatedJobs keeps deleted entries too, while the count and the id list skip
            // them. For example, three jobs with one marked IsDeleted give MappedRelatedJobsCount
            // 2 and pass two PwoIds to CheckIfMappedRelatedJobsExist.
            if (selectedRelatedJobs != null && selectedRelatedJobs.Any() && Entity != null)
            {
                Entity.RelatedJobs = selectedRelatedJobs;
                MappedRelatedJobsCount = selectedRelatedJobs.Where(x => !x.IsDeleted).Count();
                // A new list holds the same items, so adding or removing entries in the dialog's
                // list object does not change what is remembered here.
                this._mappedRelatedJobs = new List<COWRelatedJobsDetailResponse>();
                this._mappedRelatedJobs.AddRange(selectedRelatedJobs);
                List<string> workOrderIdList = new List<string>();
                workOrderIdList.AddRange(selectedRelatedJobs.Where(x => !x.IsDeleted).Select(x => x.PwoId));
                CheckIfMappedRelatedJobsExist?.Invoke(workOrderIdList);
            }
            else
            {
                // A null or empty result resets the count and the remembered list but leaves
                // Entity.RelatedJobs as it was, and the owner callback is not invoked.
                MappedRelatedJobsCount = 0;
                this._mappedRelatedJobs = null;
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Unregisters with the same token used in OnCreated, so this row stops receiving
            // precaution-saved messages.
            Messenger.Default.Unregister<bool>(this, ID + "SafetyPrecautionsSaved", UpdateSafetyPrecautionCount);
            if (_riskFactorList != null)
            {
                _riskFactorList.Cleanup();
                _riskFactorList = null;
            }
            if (_selectedRiskfactor != null)
            {
                _selectedRiskfactor = null;
            }
            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }
            // Drops the references to the owner callback and both commands before base cleanup,
            // which runs last.
            OnItemUpdated = null;
            _addSafetyPrecautionsCommand = null;
            _viewRelatedJobsCommand = null;
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Hooks called by the entity-backed setters; a Changing hook may rewrite the incoming
        /// value by ref. Where no other part of the partial class implements a hook, calling it
        /// does nothing. PlanDate has no Changed hook here because OnPlanDateChanged is an ordinary
        /// method above.
        /// </summary>
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnSourceTypeIdChanging(ref string value);
        partial void OnSourceTypeIdChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnTitleChanging(ref string value);
        partial void OnTitleChanged();
        partial void OnMlaIdRiskFactorChanging(ref string value);
        partial void OnMlaIdRiskFactorChanged();
        partial void OnRiskFactorReasonChanging(ref string value);
        partial void OnRiskFactorReasonChanged();
        partial void OnPlanDateChanging(ref DateTime? value);
        partial void OnPerformingAuthorityCrwIdChanging(ref string value);
        partial void OnPerformingAuthorityCrwIdChanged();
        partial void OnPerformingAuthorityCrwIdTpChanging(ref string value);
        partial void OnPerformingAuthorityCrwIdTpChanged();
        partial void OnPerformingAuthorityRnkIdChanging(ref string value);
        partial void OnPerformingAuthorityRnkIdChanged();
    }
}

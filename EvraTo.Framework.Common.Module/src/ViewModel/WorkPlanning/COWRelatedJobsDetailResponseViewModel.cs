/*
 * Wraps a COWRelatedJobsDetailResponse entity as a bindable row view model, exposing its fields as
 * properties that write through to the entity, mark it dirty and raise change notifications.
 * Construction runs OnInitialised, which adds validation rules, subscribes to a per-instance
 * messenger token and derives display-only values: the interval text, the risk colour and the
 * report-done status. Two commands open other screens, one for the job description text and one
 * for linking HSE assessments and safety precautions. When that screen saves, or a matching
 * "SafetyPrecautionsSaved" message arrives, the row reloads its max risk or its precaution count
 * from the data services. The messenger registration made at initialisation is paired with the
 * unregistration in Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VDS = EvraTo.DataServices.Shared.Enumerations;
using cs = EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class COWRelatedJobsDetailResponseViewModel
        : BaseEntityWrapper<COWRelatedJobsDetailResponse>
    {
        #region Delegates

        /// <summary>
        /// Raised before a refresh starts, both after HSE mapping is saved and after a true
        /// "SafetyPrecautionsSaved" message, so an owner can react; it is invoked only when a
        /// handler is assigned.
        /// </summary>
        public Action OnItemUpdated;
        /// <summary>
        /// Raised only when IsSelected really changes value, not on every assignment.
        /// </summary>
        public Action OnSelectedItemChange;

        #endregion

        #region Members

        private bool _isSelected;
        private string _jobInterval;
        /// <summary>
        /// Keeps its default until both a risk rat id and a risk factor are present, either at
        /// initialisation or after a risk refresh.
        /// </summary>
        private KPI _maxRiskColor;
        private string _vesselId;
        /// <summary>
        /// Computed once from CowStatusId in OnInitialised; later changes to CowStatusId do not
        /// recompute it or ReportWorkDoneStatusKPI.
        /// </summary>
        private string _reportWorkDoneStatus;
        private KPI _reportWorkDoneStatusKPI;
        /// <summary>
        /// Forwarded unchanged to the HSE link screen through the navigation parameter.
        /// </summary>
        private bool _isInViewMode;

        /// <summary>
        /// Both commands are created lazily on first get and cached, so every binding reads the
        /// same instance.
        /// </summary>
        private RelayCommand _viewJobDescriptionCommand;
        private RelayCommand _addSafetyPrecautionsCommand;

        #endregion

        #region Properties

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set returns true only when the new value differs from the stored one and it
                // raises PropertyChanged itself, so the selection callback fires once per actual
                // change.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnSelectedItemChange?.Invoke();
                }
            }
        }

        /// <summary>
        /// Built once in OnInitialised from Interval and IntervalType; the Interval and
        /// IntervalType setters in this class do not rebuild it.
        /// </summary>
        public string JobInterval
        {
            get { return _jobInterval; }
            set
            {
                Set(() => JobInterval, ref _jobInterval, value);
            }
        }

        public KPI MaxRiskColor
        {
            get { return _maxRiskColor; }
            set
            {
                Set(() => MaxRiskColor, ref _maxRiskColor, value);
            }
        }

        /// <summary>
        /// Held on the view model, not on the entity, so the owner must set it;
        /// AddSafetyPrecautions passes it on, and OnHseMapped skips the risk refresh while it is
        /// blank.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// Work order id
        /// </summary>
        public string PwoId
        {
            // Every entity-backed property follows this pattern: reads return the type's default
            // while Entity is null, and writes are ignored entirely in that case.
            get { return Entity != null ? Entity.PwoId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook takes the value by ref, so an implementation can replace
                    // it before the equality check and the store.
                    OnPwoIdChanging(ref value);
                    // Only a real change stores the value, marks the wrapper dirty and runs the
                    // Changed hook; assigning the same value leaves the dirty state untouched.
                    if (!object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                        OnPwoIdChanged();
                    }

                    // Raised even when the value did not change, so bound views always re-read the
                    // property after any assignment.
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }

        public string PstId
        {
            // Together with PwoId this id gates AddSafetyPrecautionsCommand and is sent as the
            // schedule task id.
            get { return Entity != null ? Entity.PstId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPstIdChanging(ref value);
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                        OnPstIdChanged();
                    }

                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        public string JobName
        {
            get { return Entity != null ? Entity.JobName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnJobNameChanging(ref value);
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                        OnJobNameChanged();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public DateTime DueDate
        {
            // object.Equals boxes both DateTime values and compares them by value, so re-assigning
            // the same instant is treated as no change.
            get { return Entity != null ? Entity.DueDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public int Interval
        {
            get { return Entity != null ? Entity.Interval : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnIntervalChanging(ref value);
                    if (!object.Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                        OnIntervalChanged();
                    }

                    RaisePropertyChanged(() => Interval);
                }
            }
        }

        public string IntervalType
        {
            get { return Entity != null ? Entity.IntervalType : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnIntervalTypeChanging(ref value);
                    if (!object.Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                        OnIntervalTypeChanged();
                    }

                    RaisePropertyChanged(() => IntervalType);
                }
            }
        }

        public string JobGuidelineText
        {
            get { return Entity != null ? Entity.JobGuidelineText : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnJobGuidelineTextChanging(ref value);
                    if (!object.Equals(Entity.JobGuidelineText, value))
                    {
                        Entity.JobGuidelineText = value;
                        AddConditionalIsDirty();
                        OnJobGuidelineTextChanged();
                    }

                    RaisePropertyChanged(() => JobGuidelineText);
                }
            }
        }

        public string JobDescription
        {
            get { return Entity != null ? Entity.JobDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnJobDescriptionChanging(ref value);
                    if (!object.Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                        OnJobDescriptionChanged();
                    }

                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        public bool? HSEAssessmentRequired
        {
            // For this nullable flag, null compared with null counts as equal, so setting null
            // twice marks nothing dirty.
            get { return Entity != null ? Entity.HSEAssessmentRequired : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    OnHSEAssessmentRequiredChanging(ref value);
                    if (!object.Equals(Entity.HSEAssessmentRequired, value))
                    {
                        Entity.HSEAssessmentRequired = value;
                        AddConditionalIsDirty();
                        OnHSEAssessmentRequiredChanged();
                    }

                    RaisePropertyChanged(() => HSEAssessmentRequired);
                }
            }
        }

        public DateTime? LastCompletedDate
        {
            // Null means no completion date; assigning null to an entity value that is already
            // null is not a change.
            get { return Entity != null ? Entity.LastCompletedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnLastCompletedDateChanging(ref value);
                    if (!object.Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        AddConditionalIsDirty();
                        OnLastCompletedDateChanged();
                    }

                    RaisePropertyChanged(() => LastCompletedDate);
                }
            }
        }

        public string PpwId
        {
            get { return Entity != null ? Entity.PpwId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPpwIdChanging(ref value);
                    if (!object.Equals(Entity.PpwId, value))
                    {
                        Entity.PpwId = value;
                        AddConditionalIsDirty();
                        OnPpwIdChanged();
                    }

                    RaisePropertyChanged(() => PpwId);
                }
            }
        }

        public string ResponsibleRank
        {
            get { return Entity != null ? Entity.ResponsibleRank : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankChanging(ref value);
                    if (!object.Equals(Entity.ResponsibleRank, value))
                    {
                        Entity.ResponsibleRank = value;
                        AddConditionalIsDirty();
                        OnResponsibleRankChanged();
                    }

                    RaisePropertyChanged(() => ResponsibleRank);
                }
            }
        }

        public string ResponsibleRankShortCode
        {
            get { return Entity != null ? Entity.ResponsibleRankShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankShortCodeChanging(ref value);
                    if (!object.Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        Entity.ResponsibleRankShortCode = value;
                        AddConditionalIsDirty();
                        OnResponsibleRankShortCodeChanged();
                    }

                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public int TotalRelatedJobsCount
        {
            get { return Entity != null ? Entity.TotalRelatedJobsCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnTotalRelatedJobsCountChanging(ref value);
                    if (!object.Equals(Entity.TotalRelatedJobsCount, value))
                    {
                        Entity.TotalRelatedJobsCount = value;
                        AddConditionalIsDirty();
                        OnTotalRelatedJobsCountChanged();
                    }

                    RaisePropertyChanged(() => TotalRelatedJobsCount);
                }
            }
        }

        public int MappedRelatedJobsCount
        {
            get { return Entity != null ? Entity.MappedRelatedJobsCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnMappedRelatedJobsCountChanging(ref value);
                    if (!object.Equals(Entity.MappedRelatedJobsCount, value))
                    {
                        Entity.MappedRelatedJobsCount = value;
                        AddConditionalIsDirty();
                        OnMappedRelatedJobsCountChanged();
                    }

                    RaisePropertyChanged(() => MappedRelatedJobsCount);
                }
            }
        }

        public string WorkOrderMaxRiskFactorRatId
        {
            // Validated as required in CreateValidations, and overwritten from the max risk
            // response after HSE mapping is saved.
            get { return Entity != null ? Entity.WorkOrderMaxRiskFactorRatId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderMaxRiskFactorRatIdChanging(ref value);
                    if (!object.Equals(Entity.WorkOrderMaxRiskFactorRatId, value))
                    {
                        Entity.WorkOrderMaxRiskFactorRatId = value;
                        AddConditionalIsDirty();
                        OnWorkOrderMaxRiskFactorRatIdChanged();
                    }

                    RaisePropertyChanged(() => WorkOrderMaxRiskFactorRatId);
                }
            }
        }

        public int? WorkOrderMaxRiskFactor
        {
            // Risk colour is derived from this value through GetRiskColor only when the rat id is
            // non-blank as well.
            get { return Entity != null ? Entity.WorkOrderMaxRiskFactor : default(int?); }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderMaxRiskFactorChanging(ref value);
                    if (!object.Equals(Entity.WorkOrderMaxRiskFactor, value))
                    {
                        Entity.WorkOrderMaxRiskFactor = value;
                        AddConditionalIsDirty();
                        OnWorkOrderMaxRiskFactorChanged();
                    }

                    RaisePropertyChanged(() => WorkOrderMaxRiskFactor);
                }
            }
        }

        public string WorkOrderMaxRiskFactorDesc
        {
            get { return Entity != null ? Entity.WorkOrderMaxRiskFactorDesc : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderMaxRiskFactorDescChanging(ref value);
                    if (!object.Equals(Entity.WorkOrderMaxRiskFactorDesc, value))
                    {
                        Entity.WorkOrderMaxRiskFactorDesc = value;
                        AddConditionalIsDirty();
                        OnWorkOrderMaxRiskFactorDescChanged();
                    }

                    RaisePropertyChanged(() => WorkOrderMaxRiskFactorDesc);
                }
            }
        }

        public int? SafetyPrecautionsCount
        {
            // Validated as required and non-zero; GetMappedSafetyPrecautionAsync overwrites it
            // with the count of mapped precautions.
            get { return Entity != null ? Entity.SafetyPrecautionsCount : default(int?); }
            set
            {
                if (Entity != null)
                {
                    OnSafetyPrecautionsCountChanging(ref value);
                    if (!object.Equals(Entity.SafetyPrecautionsCount, value))
                    {
                        Entity.SafetyPrecautionsCount = value;
                        AddConditionalIsDirty();
                        OnSafetyPrecautionsCountChanged();
                    }

                    RaisePropertyChanged(() => SafetyPrecautionsCount);
                }
            }
        }

        public string PtrId
        {
            // Passed to the HSE link screen as the component id.
            get { return Entity != null ? Entity.PtrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string PgrId
        {
            // Passed to the HSE link screen as the system area id.
            get { return Entity != null ? Entity.PgrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }

                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string PwhId
        {
            get { return Entity != null ? Entity.PwhId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPwhIdChanging(ref value);
                    if (!object.Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                        OnPwhIdChanged();
                    }

                    RaisePropertyChanged(() => PwhId);
                }
            }
        }

        public string CowStatusId
        {
            // Compared in OnInitialised with the Completed and AwaitingClosure keys to pick the
            // report-done text and colour.
            get { return Entity != null ? Entity.CowStatusId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnCowStatusIdChanging(ref value);
                    if (!object.Equals(Entity.CowStatusId, value))
                    {
                        Entity.CowStatusId = value;
                        AddConditionalIsDirty();
                        OnCowStatusIdChanged();
                    }

                    RaisePropertyChanged(() => CowStatusId);
                }
            }
        }

        public string CowStatus
        {
            get { return Entity != null ? Entity.CowStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnCowStatusChanging(ref value);
                    if (!object.Equals(Entity.CowStatus, value))
                    {
                        Entity.CowStatus = value;
                        AddConditionalIsDirty();
                        OnCowStatusChanged();
                    }

                    RaisePropertyChanged(() => CowStatus);
                }
            }
        }

        public string CowStatusColor
        {
            get { return Entity != null ? Entity.CowStatusColor : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnCowStatusColorChanging(ref value);
                    if (!object.Equals(Entity.CowStatusColor, value))
                    {
                        Entity.CowStatusColor = value;
                        AddConditionalIsDirty();
                        OnCowStatusColorChanged();
                    }

                    RaisePropertyChanged(() => CowStatusColor);
                }
            }
        }

        /// <summary>
        /// Plain view model state set in OnInitialised; it does not touch the entity or the dirty
        /// tracking.
        /// </summary>
        public string ReportWorkDoneStatus
        {
            get { return _reportWorkDoneStatus; }
            set
            {
                Set(() => ReportWorkDoneStatus, ref _reportWorkDoneStatus, value);
            }
        }

        public KPI ReportWorkDoneStatusKPI
        {
            get { return _reportWorkDoneStatusKPI; }
            set
            {
                Set(() => ReportWorkDoneStatusKPI, ref _reportWorkDoneStatusKPI, value);
            }
        }

        /// <summary>
        /// Plain view model state with no effect inside this class apart from being forwarded to
        /// the HSE link screen.
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        #endregion

        #region Commands

        public RelayCommand ViewJobDescriptionCommand
        {
            get
            {
                // No CanExecute predicate is given, so this command is always enabled.
                return _viewJobDescriptionCommand
                    ?? (_viewJobDescriptionCommand = new RelayCommand(ViewJobDescription));
            }
        }

        public RelayCommand AddSafetyPrecautionsCommand
        {
            get
            {
                // Enabled only while PwoId and PstId are both non-blank; nothing in this class
                // raises CanExecuteChanged when those ids change.
                return _addSafetyPrecautionsCommand
                    ?? (_addSafetyPrecautionsCommand = new RelayCommand(AddSafetyPrecautions, CanAddSafetyPrecautions));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a row around a fresh, empty entity marked as new; the creation hook runs before
        /// OnInitialised, so initialisation sees whatever that hook set.
        /// </summary>
        public COWRelatedJobsDetailResponseViewModel(
              INavigationContext context
            , bool isStartMarkingDirty
            )
            : base(new COWRelatedJobsDetailResponse(), context,
                  isNew: true,
                  isStartMarkingDirty: isStartMarkingDirty)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity and goes straight to OnInitialised; it passes no flag marking
        /// the entity as new.
        /// </summary>
        public COWRelatedJobsDetailResponseViewModel(COWRelatedJobsDetailResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        #endregion

        #region Other methods

        private void OnInitialised()
        {
            // Validations are registered first, so the rules exist before any later property
            // assignment in this method.
            CreateValidations();

            // The token is this instance's ID followed by "SafetyPrecautionsSaved", so only
            // messages sent for this particular row reach UpdateSafetyPrecautionCount.
            Messenger.Default.Register<bool>(this, ID + "SafetyPrecautionsSaved",
                            UpdateSafetyPrecautionCount);

            // Writes the field directly and raises the notification by hand; for example Interval
            // 3 and IntervalType "Months" give "3 Months". A null IntervalType leaves a trailing
            // space, as in "3 ".
            _jobInterval = Interval.ToString() + " " + IntervalType;
            RaisePropertyChanged(() => JobInterval);

            // The colour is set only when both values are present; for example a non-blank rat id
            // with factor 4 gives Amber, while a blank rat id keeps the default colour.
            if (!string.IsNullOrWhiteSpace(WorkOrderMaxRiskFactorRatId) && WorkOrderMaxRiskFactor.HasValue)
            {
                MaxRiskColor = GetRiskColor(WorkOrderMaxRiskFactor.Value);
            }

            // Completed or AwaitingClosure gives "Reported" in Green; any other status, null
            // included, gives "Not Reported" in Amber.
            if (CowStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed) ||
                CowStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingClosure))
            {
                ReportWorkDoneStatus = "Reported";
                ReportWorkDoneStatusKPI = KPI.Green;
            }
            else
            {
                ReportWorkDoneStatus = "Not Reported";
                ReportWorkDoneStatusKPI = KPI.Amber;
            }
        }

        /// <summary>
        /// Each rule returns an empty string when the value is valid and a message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => WorkOrderMaxRiskFactorRatId, () =>
                string.IsNullOrWhiteSpace(WorkOrderMaxRiskFactorRatId) ? "HSE max risk cannot be null." : string.Empty);

            // Both null and 0 fail this rule, so a refresh that finds no mapped precautions puts
            // the row into an invalid state.
            AddPropertyValidation(() => SafetyPrecautionsCount, () =>
                SafetyPrecautionsCount == null || SafetyPrecautionsCount == 0 ? "Safety precautions cannot be blank." : string.Empty);
        }

        private void ViewJobDescription()
        {
            // String concatenation treats a null part as empty, so a missing guideline still
            // yields a newline followed by the description.
            var jobDescripton = JobGuidelineText + Environment.NewLine + JobDescription;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToOfficeJobDescription(
                NavigationContext, jobDescripton);
        }

        /// <summary>
        /// Maps a risk factor to a KPI colour: 1–2 Green, 3–4 Amber, 5–6 Red. Any other value, such
        /// as 0, a negative number or 7, falls back to Green; for example 5 returns Red.
        /// </summary>
        public KPI GetRiskColor(int riskCount)
        {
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

        /// <summary>
        /// Precautions are added against a work order that has a scheduled task.
        /// </summary>
        private bool CanAddSafetyPrecautions()
        {
            // Both ids must be non-blank; an id made only of whitespace counts as missing.
            return !string.IsNullOrWhiteSpace(PwoId) && !string.IsNullOrWhiteSpace(PstId);
        }

        private void AddSafetyPrecautions()
        {
            // PwoId is used both as the work order id and as the source id, and both source type
            // ids are the WorkOrder keys. ParentId carries the same ID that keys this row's
            // messenger registration.
            var navParam = new PMSNavigationParameter
            {
                ScheduleTaskId = PstId,
                VesselId = VesselId,
                ComponentId = PtrId,
                SystemAreaId = PgrId,
                WorkOrderId = PwoId,
                SourceId = PwoId,
                SourceTypeId = EnumsHelper.GetKeyValue(cs.RiskAssessmentSource.WorkOrder),
                SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(cs.SafetyPrecautionSource.WorkOrder),
                IsSafetyPrecautionsTabSelected = true,
                SaveAction = OnHseMapped,
                ParentId = ID,
                IsInViewMode = IsInViewMode,
            };

            VMService.ModuleNavigationService.Common
                .NavigateToLinkHSEAssessment(NavigationContext, navParam);
        }

        /// <summary>
        /// Notifies the owner first, then starts the max risk reload only when both the work order
        /// id and the vessel id are present.
        /// </summary>
        private void OnHseMapped()
        {
            OnItemUpdated?.Invoke();
            if (!string.IsNullOrWhiteSpace(PwoId) && !string.IsNullOrWhiteSpace(VesselId))
            {
                // The task is not awaited, so this method returns before the reload completes and
                // the new values arrive later.
                var _ = UpdateHseRiskFactorAsync();
            }
        }

        private async Task UpdateHseRiskFactorAsync()
        {
            // The busy indicator is added before the request is built and removed in the finally
            // block, so it is cleared on success, on cancellation and when the call throws.
            AddIsBusy();
                        
            var token = GetCurrentCancellationToken();
            var request = new GetMaxRiskRequest
            {
                VesselId = VesselId,
                SourceId = PwoId,
                MlaIdSource = EnumsHelper.GetKeyValue(cs.RiskAssessmentSource.WorkOrder),
            };
            MaxRiskResponse response = null;
            try
            {
                if (request != null)
                {
                    // A cancelled call is caught below and leaves response null, so the current
                    // risk values stay unchanged.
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

            if(response != null)
            {
                // These assignments go through the entity-backed setters, so a different value
                // marks the entity dirty and re-runs the rat id validation.
                WorkOrderMaxRiskFactor = Convert.ToInt32(response.MaxRiskFactor);
                WorkOrderMaxRiskFactorRatId = response.MaxRiskFactorRatId;
                WorkOrderMaxRiskFactorDesc = response.MaxRiskFactorDesc;

                // If the response has no rat id or no factor, the earlier MaxRiskColor is kept
                // rather than reset.
                if (!string.IsNullOrWhiteSpace(WorkOrderMaxRiskFactorRatId) && WorkOrderMaxRiskFactor.HasValue)
                {
                    MaxRiskColor = GetRiskColor(WorkOrderMaxRiskFactor.Value);
                }
            }                        
        }

        /// <summary>
        /// Handles the messenger notification for this row; a false payload is ignored, and true
        /// notifies the owner and starts the count reload without awaiting it.
        /// </summary>
        private void UpdateSafetyPrecautionCount(bool saved)
        {
            if (saved)
            {
                OnItemUpdated?.Invoke();
                var _ = GetMappedSafetyPrecautionAsync();
            }
        }

        /// <summary>
        /// Reloads the number of safety precautions mapped to this row's work order and stores it
        /// in SafetyPrecautionsCount.
        /// </summary>
        private async Task GetMappedSafetyPrecautionAsync()
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            // Only the work order id and the WorkOrder source type key are sent; the vessel id is
            // not part of this request.
            var request = new MappedSafetyPrecautionRequest
            {
                SourceId = PwoId,
                MlaIdSourceType = EnumsHelper.GetKeyValue(cs.SafetyPrecautionSource.WorkOrder),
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

            // A list with items sets its length, for example 3 items give 3. An empty list or a
            // null response, including one left null by cancellation, sets 0, which the validation
            // reports as blank.
            if (response != null && response.Any())
            {
                SafetyPrecautionsCount = response.Count;
            }
            else
            {
                SafetyPrecautionsCount = 0;
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Removes the registration with the same token and handler used in OnInitialised, so
        /// messages for this ID no longer reach a cleaned-up row, and then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, ID + "SafetyPrecautionsSaved",
                            UpdateSafetyPrecautionCount);
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Hook declarations used by the property setters. Under C# partial method rules, a hook
        /// without an implementing part is dropped together with its calls. Each Changing hook
        /// receives the value by ref before the comparison, and each Changed hook runs only after a
        /// real change is stored.
        /// </summary>
        partial void OnPwoIdChanging(ref string value);
        partial void OnPwoIdChanged();
        partial void OnPstIdChanging(ref string value);
        partial void OnPstIdChanged();
        partial void OnJobNameChanging(ref string value);
        partial void OnJobNameChanged();
        partial void OnDueDateChanging(ref DateTime value);
        partial void OnDueDateChanged();
        partial void OnIntervalChanging(ref int value);
        partial void OnIntervalChanged();
        partial void OnIntervalTypeChanging(ref string value);
        partial void OnIntervalTypeChanged();
        partial void OnJobGuidelineTextChanging(ref string value);
        partial void OnJobGuidelineTextChanged();
        partial void OnJobDescriptionChanging(ref string value);
        partial void OnJobDescriptionChanged();
        partial void OnHSEAssessmentRequiredChanging(ref bool? value);
        partial void OnHSEAssessmentRequiredChanged();
        partial void OnLastCompletedDateChanging(ref DateTime? value);
        partial void OnLastCompletedDateChanged();
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnResponsibleRankChanging(ref string value);
        partial void OnResponsibleRankChanged();
        partial void OnResponsibleRankShortCodeChanging(ref string value);
        partial void OnResponsibleRankShortCodeChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnTotalRelatedJobsCountChanging(ref int value);
        partial void OnTotalRelatedJobsCountChanged();
        partial void OnMappedRelatedJobsCountChanging(ref int value);
        partial void OnMappedRelatedJobsCountChanged();
        partial void OnWorkOrderMaxRiskFactorRatIdChanging(ref string value);
        partial void OnWorkOrderMaxRiskFactorRatIdChanged();
        partial void OnWorkOrderMaxRiskFactorChanging(ref int? value);
        partial void OnWorkOrderMaxRiskFactorChanged();
        partial void OnWorkOrderMaxRiskFactorDescChanging(ref string value);
        partial void OnWorkOrderMaxRiskFactorDescChanged();
        partial void OnSafetyPrecautionsCountChanging(ref int? value);
        partial void OnSafetyPrecautionsCountChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnPwhIdChanging(ref string value);
        partial void OnPwhIdChanged();
        partial void OnCowStatusIdChanging(ref string value);
        partial void OnCowStatusIdChanged();
        partial void OnCowStatusChanging(ref string value);
        partial void OnCowStatusChanged();
        partial void OnCowStatusColorChanging(ref string value);
        partial void OnCowStatusColorChanged();
    }
}

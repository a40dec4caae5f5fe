using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a WorkOrderHeaderDetail so the view can bind to it. Every entity-backed property
    /// follows one rule. With no Entity, the getter returns null, false or a default and the setter
    /// does nothing. With an Entity, the value is stored and the record marked dirty only when it
    /// differs, while the property-changed event is raised on every set, even an unchanged one.
    /// </summary>
    public class WorkOrderHeaderDetailViewModel : BaseEntityWrapper<WorkOrderHeaderDetail>
    {
        /// <summary>
        /// Set only in OnInitialised and exposed without a setter, so no later change notification
        /// is ever raised for it.
        /// </summary>
        private bool _isRunningHrsRangeWorkOrder;
        private bool _isCalendarRangeWorkOrder;
        /// <summary>
        /// True when either range flag is true, stored so the getter needs no recomputation.
        /// </summary>
        private bool _isInRangeWorkOrder;
        private bool _isCbmTask = false;
        private bool _isJobSurveyCodeVisible = false;
        private string _vesselId = null;

        public string WorkOrderId
        {
            get
            {
                return Entity?.WorkOrderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so bindings are told to re-read even when
                    // the new value equals the old one and nothing is marked dirty.
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }

        public string ScheduleTaskId
        {
            get
            {
                return Entity?.ScheduleTaskId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScheduleTaskId, value))
                    {
                        Entity.ScheduleTaskId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScheduleTaskId);
                }
            }
        }

        public string SystemAreaId
        {
            get
            {
                return Entity?.SystemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string JobName
        {
            get
            {
                return Entity?.JobName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity?.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public DateTime DueDate
        {
            get
            {
                // With no Entity this yields DateTime.MinValue rather than null, so a binding
                // cannot tell a missing record from a minimum date.
                return Entity?.DueDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime.Equals compares ticks only. A value with the same ticks but a
                    // different Kind counts as equal, so the new Kind is not stored and the record
                    // is not marked dirty.
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public int? IntervalValue
        {
            get
            {
                return Entity?.IntervalValue;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals on nullable ints treats two nulls as equal but null and 0 as
                    // different, so clearing a value to null marks the record dirty.
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        public string DueDateIntervalTypeId
        {
            get
            {
                return Entity?.DueDateIntervalTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDateIntervalTypeId, value))
                    {
                        Entity.DueDateIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDateIntervalTypeId);
                }
            }
        }

        public string DueDateIntervalType
        {
            get
            {
                return Entity?.DueDateIntervalType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDateIntervalType, value))
                    {
                        Entity.DueDateIntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDateIntervalType);
                }
            }
        }

        public string WorkOrderStatus
        {
            get
            {
                return Entity?.WorkOrderStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderStatus, value))
                    {
                        Entity.WorkOrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatus);
                }
            }
        }

        public string WorkOrderStatusCode
        {
            get
            {
                return Entity?.WorkOrderStatusCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderStatusCode, value))
                    {
                        Entity.WorkOrderStatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusCode);
                }
            }
        }

        public string ResponsibilityRankShortCode
        {
            get
            {
                return Entity?.ResponsibilityRankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibilityRankShortCode, value))
                    {
                        Entity.ResponsibilityRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibilityRankShortCode);
                }
            }
        }

        public string ResponsibilityRankDescription
        {
            get
            {
                return Entity?.ResponsibilityRankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibilityRankDescription, value))
                    {
                        Entity.ResponsibilityRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibilityRankDescription);
                }
            }
        }

        public string ApproverRankShortCode
        {
            get
            {
                return Entity?.ApproverRankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRankShortCode, value))
                    {
                        Entity.ApproverRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverRankShortCode);
                }
            }
        }

        public string ApproverRankDescription
        {
            get
            {
                return Entity?.ApproverRankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRankDescription, value))
                    {
                        Entity.ApproverRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverRankDescription);
                }
            }
        }

        public string JobTypeShortCode
        {
            get
            {
                return Entity?.JobTypeShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

        public string JobTypeDescription
        {
            get
            {
                return Entity?.JobTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }

        public string MakerName
        {
            get
            {
                return Entity?.MakerName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerName);
                }
            }
        }

        public string Designer
        {
            get
            {
                return Entity?.Designer;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Designer);
                }
            }
        }

        public string Model
        {
            get
            {
                return Entity?.Model;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Model);
                }
            }
        }

        public string ComponentPosition
        {
            get
            {
                return Entity?.ComponentPosition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentPosition, value))
                    {
                        Entity.ComponentPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentPosition);
                }
            }
        }

        public bool IsHistoryAvailable
        {
            get
            {
                // Falls back to false with no Entity. Since the setter then ignores the value, the
                // property keeps reading false.
                return Entity?.IsHistoryAvailable ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHistoryAvailable, value))
                    {
                        Entity.IsHistoryAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHistoryAvailable);
                }
            }
        }

        public bool IsCriticalComponent
        {
            get
            {
                return Entity?.IsCriticalComponent ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCriticalComponent, value))
                    {
                        Entity.IsCriticalComponent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCriticalComponent);
                }
            }
        }

        public string AlternateNumber
        {
            get
            {
                return Entity?.AlternateNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternateNumber, value))
                    {
                        Entity.AlternateNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternateNumber);
                }
            }
        }

        public string AlternateType
        {
            get
            {
                return Entity?.AlternateType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternateType, value))
                    {
                        Entity.AlternateType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternateType);
                }
            }
        }

        public bool? ReportFormRequired
        {
            get
            {
                // Unlike the non-nullable flags, returns null when there is no Entity or the value
                // is unset, so a binding sees three states.
                return Entity?.ReportFormRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportFormRequired, value))
                    {
                        Entity.ReportFormRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportFormRequired);
                }
            }
        }

        public bool ReportFormDataMigrationRequired
        {
            get
            {
                return Entity?.ReportFormDataMigrationRequired ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportFormDataMigrationRequired, value))
                    {
                        Entity.ReportFormDataMigrationRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportFormDataMigrationRequired);
                }
            }
        }

        public string CbtId
        {
            get
            {
                return Entity?.CbtId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CbtId, value))
                    {
                        Entity.CbtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CbtId);
                }
            }
        }

        public string ScheduleJobIntervalTypeId
        {
            get
            {
                return Entity?.ScheduleJobIntervalTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScheduleJobIntervalTypeId, value))
                    {
                        Entity.ScheduleJobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScheduleJobIntervalTypeId);
                }
            }
        }

        public string WorkOrderStatusId
        {
            get
            {
                return Entity?.WorkOrderStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderStatusId, value))
                    {
                        Entity.WorkOrderStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusId);
                }
            }
        }

        public string WorkOrderIndicationTypeId
        {
            get
            {
                return Entity?.WorkOrderIndicationTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderIndicationTypeId, value))
                    {
                        Entity.WorkOrderIndicationTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderIndicationTypeId);
                }
            }
        }

        public bool JsaRequired
        {
            get
            {
                return Entity?.JsaRequired ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JsaRequired, value))
                    {
                        Entity.JsaRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaRequired);
                }
            }
        }

        public string JsaId
        {
            get
            {
                return Entity?.JsaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JsaId, value))
                    {
                        Entity.JsaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaId);
                }
            }
        }

        public int? RescheduleCount
        {
            get
            {
                return Entity?.RescheduleCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }

        public string JobId
        {
            get
            {
                return Entity?.JobId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string JobTypeId
        {
            get
            {
                return Entity?.JobTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        public string PorId
        {
            get
            {
                return Entity?.PorId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PorId);
                }
            }
        }

        public string RescheduleStatusId
        {
            get
            {
                return Entity?.RescheduleStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduleStatusId, value))
                    {
                        Entity.RescheduleStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleStatusId);
                }
            }
        }

        public bool IsCritical
        {
            get
            {
                return Entity?.IsCritical ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public int? FromIntervalValue
        {
            get
            {
                return Entity?.FromIntervalValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromIntervalValue, value))
                    {
                        Entity.FromIntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromIntervalValue);
                }
            }
        }

        public DateTime? FromDueDate
        {
            get
            {
                return Entity?.FromDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDueDate, value))
                    {
                        Entity.FromDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDueDate);
                }
            }
        }

        public string CbmTaskType
        {
            get
            {
                return Entity?.CbmTaskType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CbmTaskType, value))
                    {
                        Entity.CbmTaskType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CbmTaskType);
                }
            }
        }

        public string JobSurveyCode
        {
            get
            {
                return Entity?.JobSurveyCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobSurveyCode, value))
                    {
                        Entity.JobSurveyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobSurveyCode);
                }
            }
        }

        public string RescheduleLinkedMocId
        {
            get
            {
                return Entity?.RescheduleLinkedMocId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduleLinkedMocId, value))
                    {
                        Entity.RescheduleLinkedMocId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleLinkedMocId);
                }
            }
        }

        public string ParentReportEformEtpId
        {
            get
            {
                return Entity?.ParentReportEformEtpId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentReportEformEtpId, value))
                    {
                        Entity.ParentReportEformEtpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentReportEformEtpId);
                }
            }
        }

        public string ReportEformTemplateName
        {
            get
            {
                return Entity?.ReportEformTemplateName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportEformTemplateName, value))
                    {
                        Entity.ReportEformTemplateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportEformTemplateName);
                }
            }
        }

        public string WorkOrderHistoryEFhId
        {
            get
            {
                return Entity?.WorkOrderHistoryEFhId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderHistoryEFhId, value))
                    {
                        Entity.WorkOrderHistoryEFhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderHistoryEFhId);
                }
            }
        }

        public string ReportEformStatusId
        {
            get
            {
                return Entity?.ReportEformStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportEformStatusId, value))
                    {
                        Entity.ReportEformStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportEformStatusId);
                }
            }
        }

        public string WorkOrderHistoryId
        {
            get
            {
                return Entity?.WorkOrderHistoryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderHistoryId, value))
                    {
                        Entity.WorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderHistoryId);
                }
            }
        }

        public bool? ReportEformInDraft
        {
            get
            {
                return Entity?.ReportEformInDraft;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportEformInDraft, value))
                    {
                        Entity.ReportEformInDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportEformInDraft);
                }
            }
        }
        // Constructors

        public WorkOrderHeaderDetailViewModel(WorkOrderHeaderDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// isStartMarkingDirty is handed to the base class, and the shorter overloads pass true.
        /// </summary>
        public WorkOrderHeaderDetailViewModel(WorkOrderHeaderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Existing record, so the range, CBM and survey-code flags are derived from the
            // supplied entity.
            OnInitialised();
        }

        public WorkOrderHeaderDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public WorkOrderHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WorkOrderHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
            // New record, so the flags are derived from a freshly created WorkOrderHeaderDetail.
            // VesselId is null here, so no configuration lookup is sent.
            OnInitialised();
        }
        /// <summary>
        /// Calls neither OnInitialised nor the lookup, so every derived flag stays false and
        /// VesselId stays null.
        /// </summary>
        public WorkOrderHeaderDetailViewModel()
        {

        }

        /// <summary>
        /// Derives the read-only flags from the entity as it is at construction. They are computed
        /// once, so later changes to ScheduleJobIntervalTypeId or CbtId through their setters do
        /// not update IsRunningHrsRangeWorkOrder, IsCalendarRangeWorkOrder, IsInRangeWorkOrder or
        /// IsCbmTask.
        /// </summary>
        private void OnInitialised()
        {
            // A null, empty or whitespace interval type id never counts as a range job, whatever
            // the enum key is.
            _isRunningHrsRangeWorkOrder = !string.IsNullOrWhiteSpace(ScheduleJobIntervalTypeId) && ScheduleJobIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHourRange);
            RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder);

            _isCalendarRangeWorkOrder = !string.IsNullOrWhiteSpace(ScheduleJobIntervalTypeId) && ScheduleJobIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarDateRange);
            RaisePropertyChanged(() => IsCalendarRangeWorkOrder);

            // Must come after the two assignments above, since it combines their results.
            _isInRangeWorkOrder = _isCalendarRangeWorkOrder || _isRunningHrsRangeWorkOrder;
            RaisePropertyChanged(() => IsInRangeWorkOrder);

            // Goes through the setter, so a notification is raised only when the value actually
            // turns true. A blank CbtId leaves it false.
            IsCbmTask = !string.IsNullOrWhiteSpace(CbtId);

            // The task is not awaited, so the constructor returns before the configuration answer
            // arrives and IsJobSurveyCodeVisible starts out false. The view learns of a later
            // change only through the property-changed event raised in
            // GetVesselConfigurationDetails. The local only holds the reference, and nothing here
            // waits on it.
            Task task = GetVesselConfigurationDetails();
        }

        /// <summary>
        /// Read-only and assigned only in OnInitialised, so bindings see the value from
        /// construction time.
        /// </summary>
        public bool IsRunningHrsRangeWorkOrder
        {
            get { return _isRunningHrsRangeWorkOrder; }
        }

        public bool IsCalendarRangeWorkOrder
        {
            get { return _isCalendarRangeWorkOrder; }
        }

        public bool IsInRangeWorkOrder
        {
            get { return _isInRangeWorkOrder; }
        }

        public bool IsCbmTask
        {
            get { return _isCbmTask; }
            set
            {
                // MVVM Light's Set stores and raises only when the value differs, so assigning the
                // same value twice raises one event.
                Set(() => IsCbmTask, ref _isCbmTask, value);
            }
        }

        /// <summary>
        /// Set to true by GetVesselConfigurationDetails when the vessel configuration enables it.
        /// The public setter lets callers override it, and Set raises only on a real change.
        /// </summary>
        public bool IsJobSurveyCodeVisible
        {
            get { return _isJobSurveyCodeVisible; }
            set { Set(() => IsJobSurveyCodeVisible, ref _isJobSurveyCodeVisible, value); }
        }
        /// <summary>
        /// Changing VesselId after construction does not start a new lookup, because only
        /// OnInitialised calls GetVesselConfigurationDetails.
        /// </summary>
        public string VesselId { get => _vesselId; set => Set(() => VesselId, ref _vesselId, value); }

        /// <summary>
        /// The only constructor that sets VesselId. Unlike the other entity constructors, it uses a
        /// four-argument base overload and takes no isStartMarkingDirty.
        /// </summary>
        public WorkOrderHeaderDetailViewModel(WorkOrderHeaderDetail entity, INavigationContext context, string vesselId)
           : base(entity, context, true, true)
        {
            // VesselId must be assigned before OnInitialised, because the configuration lookup
            // started there reads it once. The other constructors leave it null, so they skip the
            // service call and the survey code stays hidden.
            VesselId = vesselId;
            OnInitialised();
        }

        private async Task GetVesselConfigurationDetails()
        {
            // The busy count goes up before the try so the finally can always bring it back down.
            // This holds when the call is cancelled or throws, and also when no call is made
            // because VesselId is blank.
            AddIsBusy();
            // The previous token is released before a new one is created, so the token passed
            // below belongs to this lookup.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // Stays null when VesselId is blank or the request is cancelled, and then the
            // visibility flag is left as it is.
            VesselConfigurationDetails response = null;
            try
            {
                // A blank VesselId skips the request but still goes through the busy bookkeeping,
                // so the busy indicator briefly rises and falls.
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    // Cancellation is swallowed below and leaves response null. Any other
                    // exception leaves the method once the finally block has run.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(VesselId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Balances the AddIsBusy above on every path through the try, so an unbalanced
                // count cannot leave the view busy.
                RemoveIsBusy();
            }
            // Runs after RemoveIsBusy, so the busy indicator is already cleared when the
            // visibility flag changes.
            if (response != null)
            {
                if (response.IsEnableJobSurveyCode)
                {
                    // Only ever switches the survey code on, so a configuration with the option
                    // off leaves an earlier true value in place. The field is written directly and
                    // the notification raised by hand, so the event fires even when the flag was
                    // already true.
                    _isJobSurveyCodeVisible = true;
                    RaisePropertyChanged(() => IsJobSurveyCodeVisible);
                }
            }
        }
    }
}

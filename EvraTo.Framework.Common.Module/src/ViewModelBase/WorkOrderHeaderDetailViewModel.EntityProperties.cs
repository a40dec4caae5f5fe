/*
 * Presents one work order header detail record to a view as bindable properties, and builds that
 * wrapper around either an existing record or a newly created one. Each entity-backed getter reads
 * through Entity with a null-conditional. Each setter compares with the static object.Equals,
 * writes the entity member, calls AddConditionalIsDirty and then raises the change event, in that
 * order. The range flags, IsCbmTask, IsJobSurveyCodeVisible and VesselId are kept in fields of the
 * wrapper, and their accessors never write Entity or call AddConditionalIsDirty. Every constructor
 * except the parameterless one ends by calling OnInitialised, after the base constructor has
 * received the entity.
 */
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
    public partial class WorkOrderHeaderDetailViewModel : BaseEntityWrapper<WorkOrderHeaderDetail>
    {

        /// <summary>
        /// Sets the shape that every entity-backed property below repeats, with only the member
        /// name changed. A new column is added by copying this block and renaming all four
        /// references: the getter, the comparison, the assignment and the lambda.
        /// </summary>
        public string WorkOrderId
        {
            get
            {
                // With no Entity the null-conditional yields null, so callers get null rather than
                // a NullReferenceException.
                return Entity?.WorkOrderId;
            }
            set
            {
                // A value assigned while Entity is null is not kept anywhere and raises no event,
                // so it is lost.
                if (Entity != null)
                {
                    // The static object.Equals compares two strings by value, ordinally and
                    // case-sensitively. Changing "pump" to "Pump" counts as a change and marks
                    // dirty. So does changing null to "", because null equals only null.
                    if (!Equals(Entity.WorkOrderId, value))
                    {
                        // The entity is updated before AddConditionalIsDirty and the event, so any
                        // code reached from either already reads the new value through the getter.
                        Entity.WorkOrderId = value;
                        // Runs once for each real change, not once per net difference. Setting "A"
                        // to "B" and then back to "A" calls it twice, even though the entity ends
                        // where it started.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so bindings are told to re-read even when
                    // the new value equals the old one and nothing is marked dirty.
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }

        /// <summary>
        /// ScheduleTaskId, WorkOrderId and JobId are independent strings. Assigning one identifier
        /// never updates another, so keeping them consistent is up to the caller.
        /// </summary>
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
                    // The lambda must name this wrapper property. A copied block with a stale
                    // lambda would notify listeners about a different property, and this one would
                    // look unchanged to bindings.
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
                    // Copying a record by setting each property raises one event per assignment
                    // whether or not the value changed. For example, copying ten unchanged fields
                    // fires ten events and marks nothing dirty.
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

        /// <summary>
        /// DueDateIntervalTypeId and DueDateIntervalType are separate entity members. Setting the
        /// id does not refresh the text, so a caller changing one must set the other itself to keep
        /// them matching.
        /// </summary>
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

        /// <summary>
        /// WorkOrderStatus, WorkOrderStatusCode and WorkOrderStatusId are three independent
        /// members, and each setter writes only its own. Changing the status therefore means
        /// setting all three, and each set raises its own event and may mark dirty on its own.
        /// </summary>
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

        /// <summary>
        /// The responsibility rank short code and description, and the approver pair after them,
        /// are each written on their own. A new short code leaves the old description in place
        /// until the description is set too.
        /// </summary>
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

        /// <summary>
        /// JobTypeShortCode, JobTypeDescription and JobTypeId are separate as well, and none of
        /// them is derived from the others.
        /// </summary>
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

        /// <summary>
        /// MakerName, Designer, Model and ComponentPosition are stored exactly as given, with no
        /// trimming, length check or format check. "Pump " replacing "Pump" is still a change and
        /// marks dirty.
        /// </summary>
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
                    // Both bools are boxed for object.Equals, which then compares the values.
                    // Setting true on a flag that is already true raises the event but leaves the
                    // dirty state alone.
                    if (!Equals(Entity.IsHistoryAvailable, value))
                    {
                        Entity.IsHistoryAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHistoryAvailable);
                }
            }
        }

        /// <summary>
        /// IsCriticalComponent and IsCritical are different entity members, and neither setter
        /// updates the other.
        /// </summary>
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

        /// <summary>
        /// AlternateNumber and AlternateType are independent, so clearing one to null leaves the
        /// other as it was.
        /// </summary>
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

        public bool ReportFormDataMigrationRequired
        {
            get
            {
                // The ?? false covers a missing entity, so a false here can mean either a record
                // without the flag or no record at all. This property alone cannot tell the two
                // apart.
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

        /// <summary>
        /// Identifiers such as CbtId, PorId and JobId are plain strings that are compared only for
        /// equality. No format or existence check happens before they reach the entity.
        /// </summary>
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

        /// <summary>
        /// ScheduleJobIntervalTypeId is a separate member from DueDateIntervalTypeId, and neither
        /// value is copied into the other.
        /// </summary>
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

        /// <summary>
        /// JsaRequired and JsaId are not linked. Setting JsaRequired to false leaves any JsaId in
        /// place, and a JsaId can be stored while the flag is false.
        /// </summary>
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

        /// <summary>
        /// RescheduleStatusId and RescheduleLinkedMocId are written independently. A status change
        /// neither clears nor requires the linked id.
        /// </summary>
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

        /// <summary>
        /// Changing CbmTaskType does not recompute IsCbmTask, which lives in its own field. The two
        /// can disagree until IsCbmTask is set.
        /// </summary>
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

        /// <summary>
        /// JobSurveyCode can be read and written whatever IsJobSurveyCodeVisible holds. A false
        /// visibility flag neither blocks nor clears the stored code or its dirty state.
        /// </summary>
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

        /// <summary>
        /// ParentReportEformEtpId, ReportEformTemplateName and ReportEformStatusId are each stored
        /// as given, and none is checked against the others.
        /// </summary>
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

        /// <summary>
        /// WorkOrderHistoryEFhId and WorkOrderHistoryId are separate members. Setting one leaves
        /// the other untouched, and neither changes IsHistoryAvailable.
        /// </summary>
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

        /// <summary>
        /// Chaining with true gives a blank record the same dirty-marking start that the entity
        /// overloads use by default.
        /// </summary>
        public WorkOrderHeaderDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Apart from creating the entity, this base call differs from the existing-record
        /// constructor only in its third argument, true here against false there. Because Entity is
        /// never null afterwards, getters return the new object's defaults and setters always store
        /// and notify.
        /// </summary>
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
        /// Read-only and assigned only in OnInitialised, so bindings see the value from
        /// construction time.
        /// </summary>
        public bool IsRunningHrsRangeWorkOrder
        {
            // There is no setter, and this getter raises no change event of its own. The value can
            // be shown, but a binding cannot write it back.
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
            // Unlike the entity-backed properties, this value is kept on the wrapper. Setting it
            // neither writes Entity nor calls AddConditionalIsDirty.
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
            // As in the other constructors, OnInitialised is the final statement. The entity
            // argument is forwarded to the base without a null check here.
            OnInitialised();
        }
    }
}

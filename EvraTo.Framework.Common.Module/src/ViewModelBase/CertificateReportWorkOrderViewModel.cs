/*
 * Wraps a certificate work-order report entity so it can be edited and saved. Each public data
 * property reads from and writes to the wrapped Entity. When an entity is present, a setter marks
 * the wrapper dirty only on a real change and raises a property change every time. The
 * constructors that take or create an entity run OnInitialised, which works out the range flags
 * from JobIntervalTypeId and then registers the work done date and remarks rules. Saving goes
 * through ExecuteSave, which sends the entity to the vessel core service and, on success, copies
 * back the history id the service returns. The parameterless constructor skips OnInitialised, so
 * its flags stay false and no rules are registered.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CertificateReportWorkOrderViewModel : BaseEntityWrapper<CertificateReportWorkOrder>
    {
        /// <summary>
        /// Assigned in OnInitialised from JobIntervalTypeId. The property has no setter, and the
        /// JobIntervalTypeId setter does not touch this field, so a later change to the interval
        /// type leaves the flag as it was at construction.
        /// </summary>
        private bool _isRunningHrsRangeWorkOrder;
        public bool IsRunningHrsRangeWorkOrder
        {
            get { return _isRunningHrsRangeWorkOrder; }
        }

        /// <summary>
        /// Works like the running-hours flag but matches the calendar-range interval type; it is
        /// assigned in the same pass and is not recomputed when JobIntervalTypeId changes.
        /// </summary>
        private bool _isCalendarRangeWorkOrder;
        public bool IsCalendarRangeWorkOrder
        {
            get { return _isCalendarRangeWorkOrder; }
        }

        /// <summary>
        /// True when either range flag is true. It is computed from the two fields right after they
        /// are set, so it depends on that order in OnInitialised.
        /// </summary>
        private bool _isInRangeWorkOrder;
        public bool IsInRangeWorkOrder
        {
            get { return _isInRangeWorkOrder; }
        }

        /// <summary>
        /// Each rule is a lambda that reads the current property value when validation runs, not
        /// when it is registered, so later edits are picked up. A rule returns an empty string for
        /// a valid value and a message otherwise.
        /// </summary>
        private void CreateValidation()
        {
            // Only a missing date fails; any date, past or future, passes because no range is
            // checked.
            AddPropertyValidation(() => WorkDoneDate, () =>
                !WorkDoneDate.HasValue
                ? "Work done date cannot be blank."
                : string.Empty);

            // The null-or-whitespace test comes first, so Trim never runs on null. The length
            // check then counts trimmed characters: "  ab  " trims to "ab", length 2, and fails,
            // while " abcd " trims to "abcd", length 4, and passes.
            AddPropertyValidation(() => Remarks, () => string.IsNullOrWhiteSpace(Remarks)
                ? "Remarks and findings cannot be blank."
                : Remarks.Trim().Length < 4
                ? "Remarks and findings should be of atleast 4 characters."
                : string.Empty);
        }

        /// <summary>
        /// Sends the entity to ReportCertificateWorkOrder with true as the second argument. A save
        /// counts as successful only when the service returns a non-null result with
        /// OperationSuccess set.
        /// </summary>
        protected override async Task<UpdateResponse<CertificateReportWorkOrder>> ExecuteSave(CertificateReportWorkOrder entity, System.Threading.CancellationToken token)
        {
            var result = await VMService.DataService.VesselServiceCoreAPI.ReportCertificateWorkOrder(entity, true, token);
            if (result != null && result.OperationSuccess)
            {
                // The history id goes straight onto the wrapped Entity, bypassing the
                // WorkOrderHistoryId property setter, so this assignment neither marks the wrapper
                // dirty nor raises a property change. The response that follows carries the entity
                // argument instead.
                Entity.WorkOrderHistoryId = result.Result.WorkOrderHistoryId;
                return new UpdateResponse<CertificateReportWorkOrder>()
                {
                    Result = entity
                };
            }
            else
            {
                // A null response covers both a null service result and one whose OperationSuccess
                // is false.
                return null;
            }
        }

        /// <summary>
        /// The same fixed message is returned whatever entity was saved.
        /// </summary>
        protected override string GetSuccessSaveMessage(CertificateReportWorkOrder entity)
        {
            return "Report work done successfully.";
        }

        /// <summary>
        /// Every data property below follows this pattern. With no entity, the getter returns null
        /// or the type's default and the setter does nothing. Object.Equals handles null on either
        /// side, so assigning null over null does not mark the wrapper dirty. The change
        /// notification is raised even when the value is unchanged.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string ScheduleTaskId
        {
            get { return Entity != null ? Entity.ScheduleTaskId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ScheduleTaskId, value))
                    {
                        Entity.ScheduleTaskId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ScheduleTaskId);
                }
            }
        }
        public string WorkOrderId
        {
            get { return Entity != null ? Entity.WorkOrderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }
        /// <summary>
        /// ExecuteSave also writes this value on success, but it writes the entity field directly,
        /// so bindings to this property get no notification from that save.
        /// </summary>
        public string WorkOrderHistoryId
        {
            get { return Entity != null ? Entity.WorkOrderHistoryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderHistoryId, value))
                    {
                        Entity.WorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WorkOrderHistoryId);
                }
            }
        }
        public string WorkOrderName
        {
            get { return Entity != null ? Entity.WorkOrderName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderName, value))
                    {
                        Entity.WorkOrderName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WorkOrderName);
                }
            }
        }
        public string JobTypeShortCode
        {
            get { return Entity != null ? Entity.JobTypeShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }
        public string JobType
        {
            get { return Entity != null ? Entity.JobType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => JobType);
                }
            }
        }
        public string IntervalType
        {
            get { return Entity != null ? Entity.IntervalType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IntervalType);
                }
            }
        }
        /// <summary>
        /// With no entity this reads 0. Object.Equals compares the boxed ints by value, so setting
        /// 5 over 5 leaves the dirty state untouched but still raises the notification.
        /// </summary>
        public int Interval
        {
            get { return Entity != null ? Entity.Interval : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Interval);
                }
            }
        }
        /// <summary>
        /// Nullable dates read null when there is no entity. Two nulls compare equal, so clearing
        /// an already empty date does not mark the wrapper dirty.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity != null ? Entity.DueDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public DateTime? LastCompletedDate
        {
            get { return Entity != null ? Entity.LastCompletedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LastCompletedDate);
                }
            }
        }
        /// <summary>
        /// The validation rule registered in CreateValidation requires this date, so clearing it
        /// makes the model invalid.
        /// </summary>
        public DateTime? WorkDoneDate
        {
            get { return Entity != null ? Entity.WorkDoneDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }
        /// <summary>
        /// The remarks rule checks the value stored here: it must not be blank and must have at
        /// least 4 characters once trimmed.
        /// </summary>
        public string Remarks
        {
            get { return Entity != null ? Entity.Remarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Remarks);
                }
            }
        }
        public string GuidelineTemplate
        {
            get { return Entity != null ? Entity.GuidelineTemplate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GuidelineTemplate, value))
                    {
                        Entity.GuidelineTemplate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => GuidelineTemplate);
                }
            }
        }
        public string JobDescription
        {
            get { return Entity != null ? Entity.JobDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => JobDescription);
                }
            }
        }
        public string ResponsibleRank
        {
            get { return Entity != null ? Entity.ResponsibleRank : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibleRank, value))
                    {
                        Entity.ResponsibleRank = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ResponsibleRank);
                }
            }
        }

        public DateTime? OriginalDueDate
        {
            get { return Entity != null ? Entity.OriginalDueDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }
        /// <summary>
        /// Reads false when there is no entity, so a missing entity cannot be told apart from one
        /// that was not rescheduled.
        /// </summary>
        public bool HasRescheduled
        {
            get { return Entity != null ? Entity.HasRescheduled : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HasRescheduled, value))
                    {
                        Entity.HasRescheduled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => HasRescheduled);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this value to set the range flags. Setting it later through this
        /// property updates the entity and the dirty state but not the flags.
        /// </summary>
        public string JobIntervalTypeId
        {
            get { return Entity != null ? Entity.JobIntervalTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }
        public string WorkOrderStatusId
        {
            get { return Entity != null ? Entity.WorkOrderStatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatusId, value))
                    {
                        Entity.WorkOrderStatusId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WorkOrderStatusId);
                }
            }
        }
        public string WorkOrderStatusShortCode
        {
            get { return Entity != null ? Entity.WorkOrderStatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatusShortCode, value))
                    {
                        Entity.WorkOrderStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WorkOrderStatusShortCode);
                }
            }
        }
        public string WorkOrderStatusDescription
        {
            get { return Entity != null ? Entity.WorkOrderStatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatusDescription, value))
                    {
                        Entity.WorkOrderStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WorkOrderStatusDescription);
                }
            }
        }
        public string PorId
        {
            get { return Entity != null ? Entity.PorId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PorId);
                }
            }
        }
        public string ReschedulePorRequestId
        {
            get { return Entity != null ? Entity.ReschedulePorRequestId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReschedulePorRequestId, value))
                    {
                        Entity.ReschedulePorRequestId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ReschedulePorRequestId);
                }
            }
        }
        public string ReschedulePorId
        {
            get { return Entity != null ? Entity.ReschedulePorId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReschedulePorId, value))
                    {
                        Entity.ReschedulePorId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ReschedulePorId);
                }
            }
        }
        /// <summary>
        /// A nullable int, so null and 0 are different values here. Changing from null to 0 marks
        /// the wrapper dirty.
        /// </summary>
        public int? FromRangeIntervalValue
        {
            get { return Entity != null ? Entity.FromRangeIntervalValue : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FromRangeIntervalValue, value))
                    {
                        Entity.FromRangeIntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FromRangeIntervalValue);
                }
            }
        }
        public DateTime? FromDueDate
        {
            get { return Entity != null ? Entity.FromDueDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FromDueDate, value))
                    {
                        Entity.FromDueDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FromDueDate);
                }
            }
        }
        /// <summary>
        /// A three-state flag: null, true and false are each distinct values, and a change between
        /// any two of them marks the wrapper dirty.
        /// </summary>
        public bool? IsComponentActiveWhileRWD
        {
            get { return Entity != null ? Entity.IsComponentActiveWhileRWD : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsComponentActiveWhileRWD, value))
                    {
                        Entity.IsComponentActiveWhileRWD = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsComponentActiveWhileRWD);
                }
            }
        }

        /// <summary>
        /// Uses true for isStartMarkingDirty and wraps the supplied entity.
        /// </summary>
        public CertificateReportWorkOrderViewModel(CertificateReportWorkOrder entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Passes the supplied entity to the base with false as the third argument, then runs
        /// OnInitialised so the flags and rules reflect the entity's own JobIntervalTypeId.
        /// </summary>
        public CertificateReportWorkOrderViewModel(CertificateReportWorkOrder entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public CertificateReportWorkOrderViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Creates a new empty CertificateReportWorkOrder and passes true as the third base
        /// argument. OnInitialised then works out the flags from whatever that new entity holds.
        /// </summary>
        public CertificateReportWorkOrderViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CertificateReportWorkOrder(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// No base arguments are passed and OnInitialised is not called, so the range flags stay
        /// false and no validation rules exist.
        /// </summary>
        public CertificateReportWorkOrderViewModel() { }

        /// <summary>
        /// The order matters. Both specific flags must be assigned before the combined flag reads
        /// them, and validation is registered last. A null or blank JobIntervalTypeId makes both
        /// flags false without comparing against the enum key.
        /// </summary>
        private void OnInitialised()
        {
            // The flag is true only when the id matches the key EnumsHelper gives for
            // RunningHrsRange. The notification is raised so that bindings attached during
            // construction see the new value.
            _isRunningHrsRangeWorkOrder = !string.IsNullOrWhiteSpace(JobIntervalTypeId) && JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHrsRange);
            this.RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder);

            _isCalendarRangeWorkOrder = !string.IsNullOrWhiteSpace(JobIntervalTypeId) && JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
            this.RaisePropertyChanged(() => IsCalendarRangeWorkOrder);

            // For example, if the id matches the CalendarRange key, the calendar flag is true and
            // the running-hours flag is false, so this becomes true. If the id matches neither
            // key, all three flags are false.
            this._isInRangeWorkOrder = this._isCalendarRangeWorkOrder || this._isRunningHrsRangeWorkOrder;
            this.RaisePropertyChanged(() => IsInRangeWorkOrder);

            CreateValidation();
        }
    }
}

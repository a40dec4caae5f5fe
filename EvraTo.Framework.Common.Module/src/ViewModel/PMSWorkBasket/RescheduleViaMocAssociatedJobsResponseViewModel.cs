/*
 * Wraps one job from a reschedule-via-MOC response so a list view can bind to it, select it and
 * open related screens. Each entity property reads through to the wrapped
 * RescheduleViaMocAssociatedJobsResponse and calls a Changing hook on every write. Only on a real
 * change does it write the entity, call AddConditionalIsDirty and call a Changed hook. The
 * constructors that take isStartMarkingDirty end in OnInitialised, which works out the range,
 * overdue and reported-status values once from the dates and StatusId held at that moment.
 * Selection is kept in the view model: IsSelected obeys IsEnabledForSelection, clears
 * RequestedDueDate when a job is deselected and reports to the owner through OnSelectionChanged,
 * while SetIsSelected skips all of that. Three lazily built commands open the work order, load the
 * reschedule history into RescheduleHistoryList, or open the component, and Cleanup drops them
 * together with the callback and the list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    public partial class RescheduleViaMocAssociatedJobsResponseViewModel : BaseEntityWrapper<RescheduleViaMocAssociatedJobsResponse>
    {
        /// <summary>
        /// Unlike the two constructors further down, this one does not call OnInitialised.
        /// IsRangeWorkOrder, IsOverdue and IsCurrentMonthOverdue therefore stay false and
        /// JobRwdStatus stays null, whatever dates or status the wrapped entity holds. Use one of
        /// the constructors that take isStartMarkingDirty when those derived values are needed.
        /// </summary>
        public RescheduleViaMocAssociatedJobsResponseViewModel(RescheduleViaMocAssociatedJobsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Entity Properties

        /// <summary>
        /// ViewWorkOrder copies WorkOrderId into the navigation parameter as it is, blank or not.
        /// Only PstId is checked before navigating, so a missing work order id does not stop the
        /// command.
        /// </summary>
        public string WorkOrderId
        {
            get { return Entity?.WorkOrderId; }
            // The hooks only receive the incoming value. The old value can still be read from
            // Entity inside the Changing hook, because the entity is not written until after the
            // comparison.
            set
            {
                // A wrapper with no entity accepts writes without error, but nothing is stored, no
                // hook runs and no notification is raised. Later reads keep returning null, false
                // or the nullable default.
                if (Entity != null)
                {
                    // The changing hook gets the value by reference and may alter it before the
                    // comparison. The same pattern is used by every entity property below.
                    OnWorkOrderIdChanging(ref value);
        
                    // The entity is written and marked dirty only on a real change, but
                    // PropertyChanged is raised either way. When there is no Entity the assignment
                    // is dropped entirely.
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        // The dirty call comes before OnWorkOrderIdChanged, so a Changed hook runs
                        // after the dirty mark has been requested. A write that the Changing hook
                        // turns back into the current value reaches neither call.
                        AddConditionalIsDirty();
                        OnWorkOrderIdChanged();
                    }
                    // The property name is taken from the lambda rather than from a string, so
                    // renaming the property keeps the notification pointing at the right binding.
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }
        /// <summary>
        /// PstId is the only value ViewWorkOrder requires. A null, empty or whitespace-only PstId
        /// makes the View Work Order command return without navigating.
        /// </summary>
        public string PstId
        {
            get { return Entity?.PstId; }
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
        /// <summary>
        /// ComponentId is required by NavigateComponentDetail together with SystemAreaId.
        /// ViewWorkOrder passes it on without checking it.
        /// </summary>
        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    OnComponentIdChanging(ref value);
        
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        /// <summary>
        /// A blank SystemAreaId blocks NavigateComponentDetail even when ComponentId is filled,
        /// because that method needs both values.
        /// </summary>
        public string SystemAreaId
        {
            get { return Entity?.SystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    OnSystemAreaIdChanging(ref value);
        
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                        OnSystemAreaIdChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
        
                    // For strings, object.Equals compares the text ordinally and case-sensitively,
                    // and null and an empty string count as different. For example, writing "abc"
                    // over "ABC", or "" over null, counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public string JobId
        {
            get { return Entity?.JobId; }
            set
            {
                if (Entity != null)
                {
                    OnJobIdChanging(ref value);
        
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                        OnJobIdChanged();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }
        public string JobName
        {
            get { return Entity?.JobName; }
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
        /// <summary>
        /// OnInitialised compares StatusId with the Completed job status key only once. Setting
        /// StatusId later updates the entity but leaves JobRwdStatus and JobRwdStatusColor as they
        /// were.
        /// </summary>
        public string StatusId
        {
            get { return Entity?.StatusId; }
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
        
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        /// <summary>
        /// The status short code and description are stored separately from StatusId. Changing one
        /// of the three does not update the other two.
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity?.StatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    OnStatusShortCodeChanging(ref value);
        
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                        OnStatusShortCodeChanged();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public string StatusDescription
        {
            get { return Entity?.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    OnStatusDescriptionChanging(ref value);
        
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                        OnStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        public string JobTypeId
        {
            get { return Entity?.JobTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeIdChanging(ref value);
        
                    if (!object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                        OnJobTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }
        public string JobTypeShortCode
        {
            get { return Entity?.JobTypeShortCode; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeShortCodeChanging(ref value);
        
                    if (!object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                        OnJobTypeShortCodeChanged();
                    }
                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }
        public string JobTypeDescription
        {
            get { return Entity?.JobTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeDescriptionChanging(ref value);
        
                    if (!object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                        OnJobTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }
        public string ResponsibleRankId
        {
            get { return Entity?.ResponsibleRankId; }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankIdChanging(ref value);
        
                    if (!object.Equals(Entity.ResponsibleRankId, value))
                    {
                        Entity.ResponsibleRankId = value;
                        AddConditionalIsDirty();
                        OnResponsibleRankIdChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }
        public string ResponsibleRankShortCode
        {
            get { return Entity?.ResponsibleRankShortCode; }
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
        public string ResponsibleRankDescription
        {
            get { return Entity?.ResponsibleRankDescription; }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankDescriptionChanging(ref value);
        
                    if (!object.Equals(Entity.ResponsibleRankDescription, value))
                    {
                        Entity.ResponsibleRankDescription = value;
                        AddConditionalIsDirty();
                        OnResponsibleRankDescriptionChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRankDescription);
                }
            }
        }
        /// <summary>
        /// For a job with no ToDueDate at construction, DueDate decides the two overdue flags. A
        /// null DueDate, or a missing entity, leaves both flags false.
        /// </summary>
        public DateTime? DueDate
        {
            // Nullable value properties use a conditional expression instead of the
            // null-conditional operator, but the result is the same: null when no entity is
            // wrapped.
            get { return Entity != null ? Entity.DueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
        
                    // Nullable dates are boxed for this comparison. Two nulls are equal, a null
                    // and a value are not, and two values are compared by ticks alone. The same
                    // clock time with a different DateTimeKind is therefore not seen as a change.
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
        /// <summary>
        /// A non-null ToDueDate at construction makes the job a range job, and the overdue checks
        /// then use ToDueDate instead of DueDate. Setting or clearing ToDueDate afterwards does not
        /// change IsRangeWorkOrder or the flags.
        /// </summary>
        public DateTime? ToDueDate
        {
            get { return Entity != null ? Entity.ToDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnToDueDateChanging(ref value);
        
                    if (!object.Equals(Entity.ToDueDate, value))
                    {
                        Entity.ToDueDate = value;
                        AddConditionalIsDirty();
                        OnToDueDateChanged();
                    }
                    RaisePropertyChanged(() => ToDueDate);
                }
            }
        }
        public string IntervalTypeId
        {
            get { return Entity?.IntervalTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnIntervalTypeIdChanging(ref value);
        
                    if (!object.Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                        OnIntervalTypeIdChanged();
                    }
                    RaisePropertyChanged(() => IntervalTypeId);
                }
            }
        }
        /// <summary>
        /// Nullable ints are boxed before comparison, so zero and null differ. For example, writing
        /// 0 over null stores the zero and marks the wrapper dirty, while writing null over null
        /// does neither.
        /// </summary>
        public int? IntervalValue
        {
            get { return Entity != null ? Entity.IntervalValue : null; }
            set
            {
                if (Entity != null)
                {
                    OnIntervalValueChanging(ref value);
        
                    // When the Changing hook alters the value, this check and the stored value use
                    // the altered one, not the value the caller passed in.
                    if (!object.Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                        OnIntervalValueChanged();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }
        public int? ToIntervalValue
        {
            get { return Entity != null ? Entity.ToIntervalValue : null; }
            set
            {
                if (Entity != null)
                {
                    OnToIntervalValueChanging(ref value);
        
                    if (!object.Equals(Entity.ToIntervalValue, value))
                    {
                        Entity.ToIntervalValue = value;
                        AddConditionalIsDirty();
                        OnToIntervalValueChanged();
                    }
                    RaisePropertyChanged(() => ToIntervalValue);
                }
            }
        }
        public string IntervalShortCode
        {
            get { return Entity?.IntervalShortCode; }
            set
            {
                if (Entity != null)
                {
                    OnIntervalShortCodeChanging(ref value);
        
                    if (!object.Equals(Entity.IntervalShortCode, value))
                    {
                        Entity.IntervalShortCode = value;
                        AddConditionalIsDirty();
                        OnIntervalShortCodeChanged();
                    }
                    RaisePropertyChanged(() => IntervalShortCode);
                }
            }
        }
        public string IntervalDescription
        {
            get { return Entity?.IntervalDescription; }
            set
            {
                if (Entity != null)
                {
                    OnIntervalDescriptionChanging(ref value);
        
                    if (!object.Equals(Entity.IntervalDescription, value))
                    {
                        Entity.IntervalDescription = value;
                        AddConditionalIsDirty();
                        OnIntervalDescriptionChanged();
                    }
                    RaisePropertyChanged(() => IntervalDescription);
                }
            }
        }
        public int? LeftHours
        {
            get { return Entity != null ? Entity.LeftHours : null; }
            set
            {
                if (Entity != null)
                {
                    OnLeftHoursChanging(ref value);
        
                    if (!object.Equals(Entity.LeftHours, value))
                    {
                        Entity.LeftHours = value;
                        AddConditionalIsDirty();
                        OnLeftHoursChanged();
                    }
                    RaisePropertyChanged(() => LeftHours);
                }
            }
        }
        public int? RescheduleCount
        {
            get { return Entity != null ? Entity.RescheduleCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnRescheduleCountChanging(ref value);
        
                    if (!object.Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                        OnRescheduleCountChanged();
                    }
                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }
        /// <summary>
        /// With no entity, boolean properties read as false, so such a wrapper shows as not
        /// critical and not deleted.
        /// </summary>
        public bool IsCritical
        {
            get { return Entity != null ? Entity.IsCritical : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
        
                    // For a bool, the boxed comparison is a plain true/false match. Writing the
                    // current value again only raises PropertyChanged, just as for every other
                    // property here.
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        public bool CanRescheduleWO
        {
            get { return Entity != null ? Entity.CanRescheduleWO : false; }
            set
            {
                if (Entity != null)
                {
                    OnCanRescheduleWOChanging(ref value);
        
                    if (!object.Equals(Entity.CanRescheduleWO, value))
                    {
                        Entity.CanRescheduleWO = value;
                        AddConditionalIsDirty();
                        OnCanRescheduleWOChanged();
                    }
                    RaisePropertyChanged(() => CanRescheduleWO);
                }
            }
        }
        /// <summary>
        /// LoadSelectedHistoryDetails sends PorId as the key of the history request. A new PorId
        /// only takes effect on the next history load; the list already shown is not refreshed.
        /// </summary>
        public string PorId
        {
            get { return Entity?.PorId; }
            set
            {
                if (Entity != null)
                {
                    OnPorIdChanging(ref value);
        
                    if (!object.Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                        OnPorIdChanged();
                    }
                    RaisePropertyChanged(() => PorId);
                }
            }
        }
        public string PorRequestId
        {
            get { return Entity?.PorRequestId; }
            set
            {
                if (Entity != null)
                {
                    OnPorRequestIdChanging(ref value);
        
                    if (!object.Equals(Entity.PorRequestId, value))
                    {
                        Entity.PorRequestId = value;
                        AddConditionalIsDirty();
                        OnPorRequestIdChanged();
                    }
                    RaisePropertyChanged(() => PorRequestId);
                }
            }
        }
        /// <summary>
        /// RescheduleType controls whether the approver entry appears in the loaded history. A
        /// blank value, or the key of the plain Reschedule type, lets the approver through; any
        /// other value hides it.
        /// </summary>
        public string RescheduleType
        {
            get { return Entity?.RescheduleType; }
            set
            {
                if (Entity != null)
                {
                    OnRescheduleTypeChanging(ref value);
        
                    if (!object.Equals(Entity.RescheduleType, value))
                    {
                        Entity.RescheduleType = value;
                        AddConditionalIsDirty();
                        OnRescheduleTypeChanged();
                    }
                    RaisePropertyChanged(() => RescheduleType);
                }
            }
        }
        public string RescheduleStatusId
        {
            get { return Entity?.RescheduleStatusId; }
            set
            {
                if (Entity != null)
                {
                    OnRescheduleStatusIdChanging(ref value);
        
                    if (!object.Equals(Entity.RescheduleStatusId, value))
                    {
                        Entity.RescheduleStatusId = value;
                        AddConditionalIsDirty();
                        OnRescheduleStatusIdChanged();
                    }
                    RaisePropertyChanged(() => RescheduleStatusId);
                }
            }
        }
        public string RescheduleStatusShortCode
        {
            get { return Entity?.RescheduleStatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    OnRescheduleStatusShortCodeChanging(ref value);
        
                    if (!object.Equals(Entity.RescheduleStatusShortCode, value))
                    {
                        Entity.RescheduleStatusShortCode = value;
                        AddConditionalIsDirty();
                        OnRescheduleStatusShortCodeChanged();
                    }
                    RaisePropertyChanged(() => RescheduleStatusShortCode);
                }
            }
        }
        public string RescheduleStatusDescription
        {
            get { return Entity?.RescheduleStatusDescription; }
            set
            {
                if (Entity != null)
                {
                    OnRescheduleStatusDescriptionChanging(ref value);
        
                    if (!object.Equals(Entity.RescheduleStatusDescription, value))
                    {
                        Entity.RescheduleStatusDescription = value;
                        AddConditionalIsDirty();
                        OnRescheduleStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RescheduleStatusDescription);
                }
            }
        }
        public int? OriginalInterval
        {
            get { return Entity != null ? Entity.OriginalInterval : null; }
            set
            {
                if (Entity != null)
                {
                    OnOriginalIntervalChanging(ref value);
        
                    if (!object.Equals(Entity.OriginalInterval, value))
                    {
                        Entity.OriginalInterval = value;
                        AddConditionalIsDirty();
                        OnOriginalIntervalChanged();
                    }
                    RaisePropertyChanged(() => OriginalInterval);
                }
            }
        }
        public int? RequestedInterval
        {
            get { return Entity != null ? Entity.RequestedInterval : null; }
            set
            {
                if (Entity != null)
                {
                    OnRequestedIntervalChanging(ref value);
        
                    if (!object.Equals(Entity.RequestedInterval, value))
                    {
                        Entity.RequestedInterval = value;
                        AddConditionalIsDirty();
                        OnRequestedIntervalChanged();
                    }
                    RaisePropertyChanged(() => RequestedInterval);
                }
            }
        }
        public int? ApprovedInterval
        {
            get { return Entity != null ? Entity.ApprovedInterval : null; }
            set
            {
                if (Entity != null)
                {
                    OnApprovedIntervalChanging(ref value);
        
                    if (!object.Equals(Entity.ApprovedInterval, value))
                    {
                        Entity.ApprovedInterval = value;
                        AddConditionalIsDirty();
                        OnApprovedIntervalChanged();
                    }
                    RaisePropertyChanged(() => ApprovedInterval);
                }
            }
        }
        public int? OriginalFromInterval
        {
            get { return Entity != null ? Entity.OriginalFromInterval : null; }
            set
            {
                if (Entity != null)
                {
                    OnOriginalFromIntervalChanging(ref value);
        
                    if (!object.Equals(Entity.OriginalFromInterval, value))
                    {
                        Entity.OriginalFromInterval = value;
                        AddConditionalIsDirty();
                        OnOriginalFromIntervalChanged();
                    }
                    RaisePropertyChanged(() => OriginalFromInterval);
                }
            }
        }
        public int? RequestedFromInterval
        {
            get { return Entity != null ? Entity.RequestedFromInterval : null; }
            set
            {
                if (Entity != null)
                {
                    OnRequestedFromIntervalChanging(ref value);
        
                    if (!object.Equals(Entity.RequestedFromInterval, value))
                    {
                        Entity.RequestedFromInterval = value;
                        AddConditionalIsDirty();
                        OnRequestedFromIntervalChanged();
                    }
                    RaisePropertyChanged(() => RequestedFromInterval);
                }
            }
        }
        public int? ApprovedFromInterval
        {
            get { return Entity != null ? Entity.ApprovedFromInterval : null; }
            set
            {
                if (Entity != null)
                {
                    OnApprovedFromIntervalChanging(ref value);
        
                    if (!object.Equals(Entity.ApprovedFromInterval, value))
                    {
                        Entity.ApprovedFromInterval = value;
                        AddConditionalIsDirty();
                        OnApprovedFromIntervalChanged();
                    }
                    RaisePropertyChanged(() => ApprovedFromInterval);
                }
            }
        }
        public DateTime? OriginalDueDate
        {
            get { return Entity != null ? Entity.OriginalDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnOriginalDueDateChanging(ref value);
        
                    if (!object.Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                        OnOriginalDueDateChanged();
                    }
                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }
        /// <summary>
        /// The IsSelected setter sets this to null whenever a job is deselected. That write goes
        /// through this setter, its hooks and the dirty call like any other edit, but only when an
        /// entity is wrapped.
        /// </summary>
        public DateTime? RequestedDueDate
        {
            get { return Entity != null ? Entity.RequestedDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnRequestedDueDateChanging(ref value);
        
                    if (!object.Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                        OnRequestedDueDateChanged();
                    }
                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }
        public DateTime? ApprovedDueDate
        {
            get { return Entity != null ? Entity.ApprovedDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnApprovedDueDateChanging(ref value);
        
                    if (!object.Equals(Entity.ApprovedDueDate, value))
                    {
                        Entity.ApprovedDueDate = value;
                        AddConditionalIsDirty();
                        OnApprovedDueDateChanged();
                    }
                    RaisePropertyChanged(() => ApprovedDueDate);
                }
            }
        }
        public DateTime? OriginalFromDueDate
        {
            get { return Entity != null ? Entity.OriginalFromDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnOriginalFromDueDateChanging(ref value);
        
                    if (!object.Equals(Entity.OriginalFromDueDate, value))
                    {
                        Entity.OriginalFromDueDate = value;
                        AddConditionalIsDirty();
                        OnOriginalFromDueDateChanged();
                    }
                    RaisePropertyChanged(() => OriginalFromDueDate);
                }
            }
        }
        public DateTime? RequestedFromDueDate
        {
            get { return Entity != null ? Entity.RequestedFromDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnRequestedFromDueDateChanging(ref value);
        
                    if (!object.Equals(Entity.RequestedFromDueDate, value))
                    {
                        Entity.RequestedFromDueDate = value;
                        AddConditionalIsDirty();
                        OnRequestedFromDueDateChanged();
                    }
                    RaisePropertyChanged(() => RequestedFromDueDate);
                }
            }
        }
        public DateTime? ApprovedFromDueDate
        {
            get { return Entity != null ? Entity.ApprovedFromDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnApprovedFromDueDateChanging(ref value);
        
                    if (!object.Equals(Entity.ApprovedFromDueDate, value))
                    {
                        Entity.ApprovedFromDueDate = value;
                        AddConditionalIsDirty();
                        OnApprovedFromDueDateChanged();
                    }
                    RaisePropertyChanged(() => ApprovedFromDueDate);
                }
            }
        }
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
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
        public string ComponentPosition
        {
            get { return Entity?.ComponentPosition; }
            set
            {
                if (Entity != null)
                {
                    OnComponentPositionChanging(ref value);
        
                    if (!object.Equals(Entity.ComponentPosition, value))
                    {
                        Entity.ComponentPosition = value;
                        AddConditionalIsDirty();
                        OnComponentPositionChanged();
                    }
                    RaisePropertyChanged(() => ComponentPosition);
                }
            }
        }
        public string ComponentMaker
        {
            get { return Entity?.ComponentMaker; }
            set
            {
                if (Entity != null)
                {
                    OnComponentMakerChanging(ref value);
        
                    if (!object.Equals(Entity.ComponentMaker, value))
                    {
                        Entity.ComponentMaker = value;
                        AddConditionalIsDirty();
                        OnComponentMakerChanged();
                    }
                    RaisePropertyChanged(() => ComponentMaker);
                }
            }
        }
        public string ComponentModel
        {
            get { return Entity?.ComponentModel; }
            set
            {
                if (Entity != null)
                {
                    OnComponentModelChanging(ref value);
        
                    if (!object.Equals(Entity.ComponentModel, value))
                    {
                        Entity.ComponentModel = value;
                        AddConditionalIsDirty();
                        OnComponentModelChanged();
                    }
                    RaisePropertyChanged(() => ComponentModel);
                }
            }
        }
        public string ComponentClassCode
        {
            get { return Entity?.ComponentClassCode; }
            set
            {
                if (Entity != null)
                {
                    OnComponentClassCodeChanging(ref value);
        
                    if (!object.Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                        OnComponentClassCodeChanged();
                    }
                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }
        public DateTime? WorkDoneDate
        {
            get { return Entity != null ? Entity.WorkDoneDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnWorkDoneDateChanging(ref value);
        
                    if (!object.Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                        OnWorkDoneDateChanged();
                    }
                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }
        public DateTime? ClosedDate
        {
            get { return Entity != null ? Entity.ClosedDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnClosedDateChanging(ref value);
        
                    if (!object.Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                        OnClosedDateChanged();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }
        public string PwhId
        {
            get { return Entity?.PwhId; }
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
        #endregion Entity Properties

        #region Properties

        /// <summary>
        /// Only OnInitialised writes this field. IsRangeWorkOrder has no setter, so nothing else
        /// can change it after construction.
        /// </summary>
        private bool _isRangeWorkOrder;

        /// <summary>
        /// This is true when the job has an end date (ToDueDate). It is fixed at construction.
        /// </summary>
        public bool IsRangeWorkOrder
        {
            get
            {
                return _isRangeWorkOrder;
            }
        }
        /// <summary>
        /// The backing value for IsSelected. The IsSelected setter writes it only while selection
        /// is enabled, and SetIsSelected writes it directly.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Jobs start out selectable until something disables them.
        /// </summary>
        private bool _isEnabledForSelection = true;
        /// <summary>
        /// This and the next flag are only ever set to true, and only by OnInitialised. A job is
        /// never both, because the two checks are if/else branches over separate date ranges:
        /// before this month, or from the first of this month up to yesterday.
        /// </summary>
        private bool _isOverdue;
        private bool _isCurrentMonthOverdue;
        /// <summary>
        /// ViewWorkOrder reads this field directly, while NavigateComponentDetail goes through
        /// VesselId. Both see the same value.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// A public delegate field, not an event. Assigning with = replaces any handlers already
        /// stored, while += adds to them. It is invoked only by the IsSelected setter after a real
        /// change, and Cleanup sets it to null.
        /// </summary>
        public Action<RescheduleViaMocAssociatedJobsResponseViewModel> OnSelectionChanged;

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Writes are silently ignored while selection is disabled. The field keeps its old
                // value and no callback fires.
                if (IsEnabledForSelection)
                {
                    // Set returns false when the value is unchanged. Selecting an already selected
                    // job therefore raises nothing, leaves RequestedDueDate alone and does not
                    // call the owner back.
                    if (Set(() => IsSelected, ref _isSelected, value))
                    {
                        // Deselecting discards the requested due date, so a job that is no longer
                        // selected carries no pending reschedule value. This runs before the
                        // callback, so handlers already see the cleared date.
                        if(!IsSelected)
                        {
                            RequestedDueDate = null;
                        }
                        // Selection is not an entity field, yet a real selection change still goes
                        // through the same dirty call as an entity edit.
                        AddConditionalIsDirty();
                        // This fires only when the value actually changed, after the dirty mark.
                        // Handlers receive this instance.
                        OnSelectionChanged?.Invoke(this);
                    }
                }
            }
        }

        /// <summary>
        /// Turning this off does not clear IsSelected or notify OnSelectionChanged. A selected job
        /// stays selected and cannot be deselected through IsSelected until it is enabled again.
        /// SetIsSelected still works while it is off.
        /// </summary>
        public bool IsEnabledForSelection
        {
            get
            {
                return _isEnabledForSelection;
            }
            set
            {
                Set(() => IsEnabledForSelection, ref _isEnabledForSelection, value);
            }
        }

        /// <summary>
        /// Example: on the 15th of a month, a due date in any earlier month sets this flag. A date
        /// from the 1st to the 14th sets IsCurrentMonthOverdue instead, and the 15th or later sets
        /// neither.
        /// </summary>
        public bool IsOverdue
        {
            get
            {
                return _isOverdue;
            }
        }

        public bool IsCurrentMonthOverdue
        {
            get
            {
                return _isCurrentMonthOverdue;
            }
        }

        /// <summary>
        /// The vessel values live only in the view model, not on the entity. Setting them never
        /// calls a hook or the dirty call, and Set raises PropertyChanged only when the new value
        /// differs.
        /// </summary>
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

        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        /// <summary>
        /// This stays null until a history load returns a result. Each load with a result replaces
        /// it with a new collection, and Cleanup sets it back to null.
        /// </summary>
        private SpecialisedObservableCollection<RescheduleHistoryDetails> _rescheduleHistoryList;
        public SpecialisedObservableCollection<RescheduleHistoryDetails> RescheduleHistoryList
        {
            get
            {
                return _rescheduleHistoryList;
            }
            set
            {
                Set(() => RescheduleHistoryList, ref _rescheduleHistoryList, value);
            }
        }

        /// <summary>
        /// OnInitialised sets the status text and the status colour together from StatusId. Their
        /// public setters let callers override either one, and nothing in this class works them out
        /// again afterwards.
        /// </summary>
        private string _jobRWDStatus;
        public string JobRwdStatus
        {
            get
            {
                return _jobRWDStatus;
            }
            set
            {
                Set(() => JobRwdStatus, ref _jobRWDStatus, value);
            }
        }

        private KPI _jobRWDStatusColor;
        public KPI JobRwdStatusColor
        {
            get
            {
                return _jobRWDStatusColor;
            }
            set
            {
                Set(() => JobRwdStatusColor, ref _jobRWDStatusColor, value);
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// These fields are null until their getter is first read, and Cleanup resets them to null.
        /// </summary>
        private RelayCommand _viewWorkOrderCommand;
        private RelayCommand _selectedHistoryDetailsCommand;
        private RelayCommand _navigateComponentDetailCommand;

        public RelayCommand ViewWorkOrderCommand
        {
            get
            {
                // Each command is created on first access and reused after that.
                return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(ViewWorkOrder));
            }
        }
        /// <summary>
        /// None of the three commands is given a can-execute check, so they always report
        /// themselves as executable. Each target method applies its own guard and returns quietly
        /// when its inputs are blank.
        /// </summary>
        public RelayCommand SelectedHistoryDetailsCommand
        {
            get
            {
                return _selectedHistoryDetailsCommand ?? (_selectedHistoryDetailsCommand = new RelayCommand(GetSelectedHistoryDetails));
            }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }



        #endregion Commands

        #region Constructors

        /// <summary>
        /// isStartMarkingDirty is passed to the base as it is. This constructor wraps an existing
        /// entity and does not mark it as new.
        /// </summary>
        public RescheduleViaMocAssociatedJobsResponseViewModel(RescheduleViaMocAssociatedJobsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty: isStartMarkingDirty)
        {
            // Existing entities skip OnCreated and go straight to deriving the flags and status
            // from the loaded data.
            OnInitialised();
        }

        /// <summary>
        /// This constructor creates its own empty entity and marks it as new in the base. OnCreated
        /// runs first, so any values it places on the entity are already there when OnInitialised
        /// works out the flags. If both dates are still null, the job is neither a range job nor
        /// overdue, and a null StatusId gives Pending.
        /// </summary>
        public RescheduleViaMocAssociatedJobsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RescheduleViaMocAssociatedJobsResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Both constructors that take isStartMarkingDirty run this as their last step. The base
        /// constructor has already stored the entity by then, so the property getters here read
        /// real values.
        /// </summary>
        void OnInitialised()
        {
            // The overdue and range flags are worked out once, from the dates held at
            // construction, against the local clock. They are only ever set to true here, so later
            // edits to DueDate or ToDueDate, or a change of day, do not refresh them.
            _isRangeWorkOrder = ToDueDate != null;
            // IsRangeWorkOrder has no setter, so its change is announced by hand right after the
            // field is written. This happens before the overdue checks, which read only the field.
            RaisePropertyChanged(() => IsRangeWorkOrder);
            if (_isRangeWorkOrder)
            {
                // A range job is judged by its end date. "Current month overdue" means the date
                // falls between the first of this month and yesterday. For example, if today is
                // the 15th, a ToDueDate of the 10th is current month overdue, and the 15th itself
                // is not overdue at all.
                if (ToDueDate != null && ToDueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && ToDueDate.Value.Date < DateTime.Now.Date)
                {
                    _isCurrentMonthOverdue = true;
                }
                else if (ToDueDate != null && ToDueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
                {
                    // Example for a range job whose ToDueDate is the last day of the previous
                    // month: it fails the first check because it is before the first of this
                    // month, and it lands here, setting IsOverdue.
                    _isOverdue = true;
                }
            }
            else
            {
                // A single-date job uses the same two bands, applied to DueDate. A null DueDate
                // leaves both flags false.
                if (this.DueDate.HasValue && this.DueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && DueDate.Value.Date < DateTime.Now.Date)
                {
                    // Example: on the 1st of a month, the month start is today, so no date can be
                    // both on or after the month start and before today. IsCurrentMonthOverdue is
                    // never set on the first day of a month; only dates in earlier months count,
                    // as plain overdue.
                    _isCurrentMonthOverdue = true;
                }
                else if (DueDate != null && DueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
                {
                    // This is reached for any DueDate before the first of the current month,
                    // however old. Dates from today onward reach neither branch and leave both
                    // flags false.
                    _isOverdue = true;
                }
            }
            // Only the Completed job status shows as Reported in green. Every other status,
            // including a null StatusId, shows as Pending in yellow.
            if(StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Completed))
            {
                // The text and the colour go through their property setters, so both raise
                // PropertyChanged. StatusId is compared with the key EnumsHelper returns for
                // JobStatus.Completed, and anything else, including null, falls to the Pending
                // branch.
                JobRwdStatus = "Reported";
                JobRwdStatusColor = KPI.Green;
            }
            else
            {
                JobRwdStatus = "Pending";
                JobRwdStatusColor = KPI.Yellow;
            }

            // These two flags are written to their backing fields directly because they have no
            // setters, so change notification has to be raised by hand after they are computed.
            RaisePropertyChanged(() => IsOverdue);
            RaisePropertyChanged(() => IsCurrentMonthOverdue);
        }


        /// <summary>
        /// This sets selection without the enabled check, the dirty mark, the callback or clearing
        /// RequestedDueDate. It is meant for programmatic syncing where those side effects must not
        /// run.
        /// </summary>
        public void SetIsSelected(bool isSelected)
        {
            // Unlike the IsSelected setter, this raises PropertyChanged even when the value has
            // not changed. It also works while IsEnabledForSelection is false.
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }
        #endregion Constructors

        #region Events Implementations

        private void ViewWorkOrder()
        {
            // Navigation needs a schedule task id. Without PstId the command does nothing.
            if (string.IsNullOrWhiteSpace(PstId) == false)
            {
                // ParentId is this view model's ID. The vessel is passed by id only, without
                // display text, whereas NavigateComponentDetail passes both VesselId and
                // VesselName.
                var pmsnparam = new ModuleNavigation.PlannedMaintenance.PMSNavigationParameter()
                {
                    WorkOrderId = WorkOrderId,
                    ScheduleTaskId = PstId,
                    ComponentId = ComponentId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,
                    SelectedVessel = new UserMenuItem() { Identifier = this._vesselId, UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel }

                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(pmsnparam);
            }
        }
        /// <summary>
        /// Loads the reschedule history of this job; the command does not wait for it.
        /// </summary>
        private void GetSelectedHistoryDetails()
        {
            if (Entity != null)
            {
                // The discard starts the load without awaiting it. The command returns before the
                // request completes, and the list changes later, when the result arrives.
                _ = LoadSelectedHistoryDetails();
            }
        }

        /// <summary>
        /// This needs a non-null Entity because it reads Entity.PorId directly. The busy counter is
        /// released in finally, even when the call is cancelled or throws.
        /// </summary>
        private async Task LoadSelectedHistoryDetails()
        {
            // This stays null when the request is cancelled. The null check after the try block
            // relies on that to leave the current list as it is.
            EvraTo.Contracts.Custom.PlannedMaintenance.RescheduleWorkOrderDetail result = null;
            // This is paired with RemoveIsBusy in the finally block, so each call adds exactly one
            // busy mark and removes exactly one, whether the request succeeds, is cancelled or
            // throws.
            AddIsBusy();
            try
            {
                // The token comes from GetCurrentCancellationToken. Cancelling it ends the wait
                // with OperationCanceledException, which the empty catch absorbs. Any other
                // exception still leaves the method, after finally has removed the busy mark.
                result = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderRescheduleDetail(Entity.PorId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // With no result, the existing history list is kept as it was rather than cleared.
            if (result != null)
            {
                // A fresh list replaces the old one, so the view rebinds instead of merging
                // entries.
                RescheduleHistoryList = new SpecialisedObservableCollection<RescheduleHistoryDetails>();
                // The requester entry is added first and only when a requester name is present.
                // The approver entry, when shown, always follows it.
                if(!string.IsNullOrWhiteSpace(result.RequestedBy))
                {
                    // The requester's name, date and comment are copied as returned, without
                    // checks. Each entry is built with this wrapper's NavigationContext.
                    RescheduleHistoryList.Add(new RescheduleHistoryDetails(this.NavigationContext)
                    {
                        ApproveOrRequestedBy = result.RequestedBy,
                        ApproveOrRequestedDate = result.RequestedOn,
                        NoteText = result.RequesterComment,
                        IsRequester = true
                    });
                }
                // An approver entry appears only for plain reschedules, or when RescheduleType is
                // blank. For other reschedule types the approval is not listed even if ApprovedBy
                // is filled.
                if(!string.IsNullOrWhiteSpace(result.ApprovedBy) && (string.IsNullOrWhiteSpace(RescheduleType) || RescheduleType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ViewModel.Data.Enumerations.RescheduleType.Reschedule)))
                {
                    // Example: with RequestedBy blank, ApprovedBy filled and RescheduleType blank,
                    // the list holds only the approver entry. If RescheduleType held a different
                    // key, the same result would give an empty list, which still replaces the
                    // previous one.
                    RescheduleHistoryList.Add(new RescheduleHistoryDetails(this.NavigationContext)
                    {
                        ApproveOrRequestedBy = result.ApprovedBy,
                        ApproveOrRequestedDate = result.ApprovedOn,
                        NoteText = result.ApproverComment,
                        IsRequester = false
                    });
                }
                            
            }


        }
        /// <summary>
        /// The guard reads SystemAreaId and ComponentId through their getters, so with no entity
        /// wrapped both are null and nothing happens.
        /// </summary>
        private void NavigateComponentDetail()
        {
            // Both the system area and the component id are required. If either is blank, nothing
            // happens.
            if (string.IsNullOrWhiteSpace(SystemAreaId) == false && string.IsNullOrWhiteSpace(ComponentId) == false)
            {

                // This view model's ID is passed in two argument positions, and the vessel is
                // described by both its id and its name.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, SystemAreaId, ComponentId, ID, new UserMenuItem { Identifier = this.VesselId, DisplayText = this.VesselName });
            }
        }
        #endregion Events Implementations

        #region Other Events

        /// <summary>
        /// Cleanup leaves the wrapped entity's values untouched. Only the selection callback, the
        /// three commands and the history list are released before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the callback stops the owner from being held or notified after cleanup.
            OnSelectionChanged = null;
            // The commands are nulled, so any later access to their getters builds new instances.
            _viewWorkOrderCommand = null;
            _selectedHistoryDetailsCommand = null;
            _navigateComponentDetailCommand = null;
            // The history list exists only after a successful load, hence the null check.
            if(RescheduleHistoryList != null)
            {
                RescheduleHistoryList.Cleanup();
                // Assigning null goes through the property's Set, so bound views get one
                // PropertyChanged for RescheduleHistoryList before the base cleanup runs.
                RescheduleHistoryList = null;
            }
            base.Cleanup();
        }

        #endregion Other Events
        /// <summary>
        /// Partial methods return void, and when a hook is left without a body its calls do
        /// nothing. Each Changed hook runs after the entity write and the dirty call, but before
        /// PropertyChanged, so a handler of PropertyChanged sees whatever a Changed hook did.
        /// </summary>
        partial void OnWorkOrderIdChanging(ref string value);
        partial void OnWorkOrderIdChanged();
        partial void OnPstIdChanging(ref string value);
        partial void OnPstIdChanged();
        partial void OnComponentIdChanging(ref string value);
        partial void OnComponentIdChanged();
        partial void OnSystemAreaIdChanging(ref string value);
        partial void OnSystemAreaIdChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnJobIdChanging(ref string value);
        partial void OnJobIdChanged();
        partial void OnJobNameChanging(ref string value);
        partial void OnJobNameChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusShortCodeChanging(ref string value);
        partial void OnStatusShortCodeChanged();
        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
        partial void OnJobTypeIdChanging(ref string value);
        partial void OnJobTypeIdChanged();
        partial void OnJobTypeShortCodeChanging(ref string value);
        partial void OnJobTypeShortCodeChanged();
        partial void OnJobTypeDescriptionChanging(ref string value);
        partial void OnJobTypeDescriptionChanged();
        partial void OnResponsibleRankIdChanging(ref string value);
        partial void OnResponsibleRankIdChanged();
        partial void OnResponsibleRankShortCodeChanging(ref string value);
        partial void OnResponsibleRankShortCodeChanged();
        partial void OnResponsibleRankDescriptionChanging(ref string value);
        partial void OnResponsibleRankDescriptionChanged();
        /// <summary>
        /// The date hooks get the nullable value by reference, so a Changing hook can turn a date
        /// into null, or the reverse, before the equality check decides whether anything is stored.
        /// </summary>
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnToDueDateChanging(ref DateTime? value);
        partial void OnToDueDateChanged();
        partial void OnIntervalTypeIdChanging(ref string value);
        partial void OnIntervalTypeIdChanged();
        partial void OnIntervalValueChanging(ref int? value);
        partial void OnIntervalValueChanged();
        partial void OnToIntervalValueChanging(ref int? value);
        partial void OnToIntervalValueChanged();
        partial void OnIntervalShortCodeChanging(ref string value);
        partial void OnIntervalShortCodeChanged();
        partial void OnIntervalDescriptionChanging(ref string value);
        partial void OnIntervalDescriptionChanged();
        partial void OnLeftHoursChanging(ref int? value);
        partial void OnLeftHoursChanged();
        partial void OnRescheduleCountChanging(ref int? value);
        partial void OnRescheduleCountChanged();
        /// <summary>
        /// For a bool property, a Changing hook that flips the value can turn a write that matched
        /// the stored value into a real change, or the reverse.
        /// </summary>
        partial void OnIsCriticalChanging(ref bool value);
        partial void OnIsCriticalChanged();
        partial void OnCanRescheduleWOChanging(ref bool value);
        partial void OnCanRescheduleWOChanged();
        partial void OnPorIdChanging(ref string value);
        partial void OnPorIdChanged();
        partial void OnPorRequestIdChanging(ref string value);
        partial void OnPorRequestIdChanged();
        partial void OnRescheduleTypeChanging(ref string value);
        partial void OnRescheduleTypeChanged();
        partial void OnRescheduleStatusIdChanging(ref string value);
        partial void OnRescheduleStatusIdChanged();
        partial void OnRescheduleStatusShortCodeChanging(ref string value);
        partial void OnRescheduleStatusShortCodeChanged();
        partial void OnRescheduleStatusDescriptionChanging(ref string value);
        partial void OnRescheduleStatusDescriptionChanged();
        partial void OnOriginalIntervalChanging(ref int? value);
        partial void OnOriginalIntervalChanged();
        partial void OnRequestedIntervalChanging(ref int? value);
        partial void OnRequestedIntervalChanged();
        partial void OnApprovedIntervalChanging(ref int? value);
        partial void OnApprovedIntervalChanged();
        partial void OnOriginalFromIntervalChanging(ref int? value);
        partial void OnOriginalFromIntervalChanged();
        partial void OnRequestedFromIntervalChanging(ref int? value);
        partial void OnRequestedFromIntervalChanged();
        partial void OnApprovedFromIntervalChanging(ref int? value);
        partial void OnApprovedFromIntervalChanged();
        partial void OnOriginalDueDateChanging(ref DateTime? value);
        partial void OnOriginalDueDateChanged();
        /// <summary>
        /// These hooks also run when deselection clears RequestedDueDate through the IsSelected
        /// setter, with null as the incoming value.
        /// </summary>
        partial void OnRequestedDueDateChanging(ref DateTime? value);
        partial void OnRequestedDueDateChanged();
        partial void OnApprovedDueDateChanging(ref DateTime? value);
        partial void OnApprovedDueDateChanged();
        partial void OnOriginalFromDueDateChanging(ref DateTime? value);
        partial void OnOriginalFromDueDateChanged();
        partial void OnRequestedFromDueDateChanging(ref DateTime? value);
        partial void OnRequestedFromDueDateChanged();
        partial void OnApprovedFromDueDateChanging(ref DateTime? value);
        partial void OnApprovedFromDueDateChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnComponentPositionChanging(ref string value);
        partial void OnComponentPositionChanged();
        partial void OnComponentMakerChanging(ref string value);
        partial void OnComponentMakerChanged();
        partial void OnComponentModelChanging(ref string value);
        partial void OnComponentModelChanged();
        partial void OnComponentClassCodeChanging(ref string value);
        partial void OnComponentClassCodeChanged();
        partial void OnWorkDoneDateChanging(ref DateTime? value);
        partial void OnWorkDoneDateChanged();
        partial void OnClosedDateChanging(ref DateTime? value);
        partial void OnClosedDateChanged();
        partial void OnPwhIdChanging(ref string value);
        partial void OnPwhIdChanged();
    }
}

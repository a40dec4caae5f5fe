/*
 * Exposes a WorkOrderDetail record to bound views through a long run of properties that each
 * forward to Entity, plus five work-order type flags held in private fields. A read goes straight
 * to the record's field. A write compares old and new with object.Equals, stores the value and
 * marks the record dirty only when they differ, then names the property in a change notice. Two
 * constructors take either a record or nothing and chain into the two that call OnInitialised. The
 * parameterless constructor skips that call. The four range and counter flags are read-only here,
 * and IsCmtWorkOrder alone can be set from outside.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model over a WorkOrderDetail record. Besides passing fields through to Entity, it
    /// classifies the order by its interval type into range, counter-based and condition-monitored
    /// flags. These flags are computed once, at construction.
    /// </summary>
    public partial class WorkOrderDetailViewModel : BaseEntityWrapper<WorkOrderDetail>
    {

        #region field
        #endregion

        #region Properties
        /// <summary>
        /// Every field property follows one pattern. With no Entity, getters return null, 0 or
        /// false, and setters are ignored. A differing value is written and marks the record dirty.
        /// A change notice is raised on every set while Entity exists.
        /// </summary>
        [PropertyDependency("Entity")]
        public string WorkOrderId
        {
            get
            {
                // The null-conditional read yields null both when Entity is missing and when the
                // record holds no id, so a caller cannot tell those two cases apart from this
                // value alone.
                return Entity?.WorkOrderId;
            }
            set
            {
                // A write that arrives before any record is attached is lost silently, so Entity
                // must be in place before the model is filled.
                if (Entity != null)
                {
                    // object.Equals compares strings by content. Writing "WO-1" over "WO-1" is no
                    // change, but writing an empty string over null counts as one and marks the
                    // record dirty.
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        // The record object itself is changed, so any other holder of the same
                        // WorkOrderDetail instance sees the new id at once.
                        Entity.WorkOrderId = value;

                        // Dirty marking follows the write, so by the time it runs the record
                        // already carries the new value.
                        AddConditionalIsDirty();
                    }

                    // Naming the property through a lambda instead of a string means a rename that
                    // misses this line fails to compile rather than raising a stale name.
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }

        [PropertyDependency("Entity")]
        public string ScheduleTaskId
        {
            get
            {
                return Entity?.ScheduleTaskId;
            }
            set
            {
                // Any text is accepted as the schedule task id; nothing here checks it against
                // other fields.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ScheduleTaskId, value))
                    {
                        Entity.ScheduleTaskId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ScheduleTaskId);
                }
            }
        }


        [PropertyDependency("Entity")]
        public int EstimatedManHours
        {
            get
            {
                // An absent record reads as 0, the same as a record with no estimated hours.
                return Entity != null ? Entity.EstimatedManHours : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for object.Equals, which still compares values. Setting
                    // 8 over a stored 8 marks nothing dirty but still raises the notice below.
                    if (!object.Equals(Entity.EstimatedManHours, value))
                    {
                        Entity.EstimatedManHours = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimatedManHours);
                }
            }
        }


        [PropertyDependency("Entity")]
        public int IntervalValue
        {
            get
            {
                // With no Entity this reads 0, which cannot be told apart from a stored interval
                // of 0.
                return Entity != null ? Entity.IntervalValue : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalValue, value))
                    {
                        // Any int is stored as given, including 0 and negatives; no range check is
                        // made first.
                        Entity.IntervalValue = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }


        [PropertyDependency("Entity")]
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
                    if (!object.Equals(Entity.DueDateIntervalTypeId, value))
                    {
                        // Only the id is written. DueDateIntervalType is a separate field that is
                        // not updated to match, so the two can disagree until both are set.
                        Entity.DueDateIntervalTypeId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDateIntervalTypeId);
                }
            }
        }


        [PropertyDependency("Entity")]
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
                    if (!object.Equals(Entity.DueDateIntervalType, value))
                    {
                        // Likewise this text is stored alone and leaves DueDateIntervalTypeId as
                        // it was.
                        Entity.DueDateIntervalType = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDateIntervalType);
                }
            }
        }


        [PropertyDependency("Entity")]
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
                    if (!object.Equals(Entity.WorkOrderStatus, value))
                    {
                        // WorkOrderStatus and WorkOrderStatusCode are stored independently.
                        // Changing one neither updates nor notifies the other.
                        Entity.WorkOrderStatus = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderStatus);
                }
            }
        }


        [PropertyDependency("Entity")]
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
                    if (!object.Equals(Entity.WorkOrderStatusCode, value))
                    {
                        Entity.WorkOrderStatusCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderStatusCode);
                }
            }
        }


        [PropertyDependency("Entity")]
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
                    if (!object.Equals(Entity.ResponsibilityRankShortCode, value))
                    {
                        // The rank short code and ResponsibilityRankDescription are separate
                        // fields, so only the caller keeps them consistent.
                        Entity.ResponsibilityRankShortCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ResponsibilityRankShortCode);
                }
            }
        }


        [PropertyDependency("Entity")]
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
                    if (!object.Equals(Entity.ResponsibilityRankDescription, value))
                    {
                        Entity.ResponsibilityRankDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ResponsibilityRankDescription);
                }
            }
        }


        [PropertyDependency("Entity")]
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
                    if (!object.Equals(Entity.JobTypeShortCode, value))
                    {
                        // Job type short code and JobTypeDescription stay in step only if the
                        // caller sets both, as with the rank pair.
                        Entity.JobTypeShortCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }


        [PropertyDependency("Entity")]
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
                    if (!object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }


        [PropertyDependency("Entity")]
        public string JobDescription
        {
            get
            {
                return Entity?.JobDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobDescription, value))
                    {
                        // JobDescription, JobDescriptionGuidline and VesselJobDescription are
                        // three distinct texts, and each setter touches only its own field.
                        Entity.JobDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }


        [PropertyDependency("Entity")]
        public string JobDescriptionGuidline
        {
            get
            {
                return Entity?.JobDescriptionGuidline;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobDescriptionGuidline, value))
                    {
                        Entity.JobDescriptionGuidline = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescriptionGuidline);
                }
            }
        }


        [PropertyDependency("Entity")]
        public string VesselJobDescription
        {
            get
            {
                return Entity?.VesselJobDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselJobDescription, value))
                    {
                        Entity.VesselJobDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselJobDescription);
                }
            }
        }


        [PropertyDependency("Entity")]
        public string PjlId
        {
            get
            {
                // As with the other ids, an absent record and an unset PjlId both read as null.
                return Entity?.PjlId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PjlId, value))
                    {
                        Entity.PjlId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PjlId);
                }
            }
        }


        [PropertyDependency("Entity")]
        public bool ShowReportForm
        {
            get
            {
                // With no Entity this reads false, the same as a stored false.
                return Entity != null ? Entity.ShowReportForm : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShowReportForm, value))
                    {
                        // Only this flag is written; ReportFormDataMigrationRequired keeps its
                        // stored value.
                        Entity.ShowReportForm = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShowReportForm);
                }
            }
        }


        [PropertyDependency("Entity")]
        public bool ReportFormDataMigrationRequired
        {
            get
            {
                // False here can mean either no record or a stored false.
                return Entity != null ? Entity.ReportFormDataMigrationRequired : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportFormDataMigrationRequired, value))
                    {
                        // This setter only stores the flag; nothing else runs as a result of
                        // setting it.
                        Entity.ReportFormDataMigrationRequired = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportFormDataMigrationRequired);
                }
            }
        }


        /// <summary>
        /// Changing this does not recompute the range and counter-based flags. They keep the values
        /// taken when the model was built.
        /// </summary>
        [PropertyDependency("Entity")]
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
                    if (!object.Equals(Entity.ScheduleJobIntervalTypeId, value))
                    {
                        Entity.ScheduleJobIntervalTypeId = value;

                        AddConditionalIsDirty();
                    }

                    // Only this property's name is raised, so views bound to the range and
                    // counter-based flags receive no notice of the change.
                    RaisePropertyChanged(() => ScheduleJobIntervalTypeId);
                }
            }
        }


        [PropertyDependency("Entity")]
        public string ComponentId
        {
            get
            {
                // ComponentId is stored as plain text; setting it loads or checks nothing here.
                return Entity?.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }


        [PropertyDependency("Entity")]
        public string PprId
        {
            get
            {
                return Entity?.PprId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PprId, value))
                    {
                        Entity.PprId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PprId);
                }
            }
        }

        /// <summary>
        /// Likewise, a new CbtId here does not update IsCmtWorkOrder after construction.
        /// </summary>
        [PropertyDependency("Entity")]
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
                    if (!object.Equals(Entity.CbtId, value))
                    {
                        Entity.CbtId = value;

                        AddConditionalIsDirty();
                    }

                    // Only CbtId is announced. Nothing here raises a notice for IsCmtWorkOrder.
                    RaisePropertyChanged(() => CbtId);
                }
            }
        }


        [PropertyDependency("Entity")]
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
                    if (!object.Equals(Entity.CbmTaskType, value))
                    {
                        // CbmTaskType is stored alone and is not compared with CbtId or any flag.
                        Entity.CbmTaskType = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CbmTaskType);
                }
            }
        }

        [PropertyDependency("Entity")]
        public bool IsHSEAssessmentRequired
        {
            get
            {
                return Entity != null ? Entity.IsHSEAssessmentRequired : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsHSEAssessmentRequired, value))
                    {
                        // The HSE, approver and office approver flags are independent booleans,
                        // and setting one never changes another.
                        Entity.IsHSEAssessmentRequired = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsHSEAssessmentRequired);
                }
            }
        }

        [PropertyDependency("Entity")]
        public bool IsApproverRequired
        {
            get
            {
                return Entity != null ? Entity.IsApproverRequired : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsApproverRequired, value))
                    {
                        Entity.IsApproverRequired = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsApproverRequired);
                }
            }
        }
        [PropertyDependency("Entity")]
        public bool IsOfficeApproverRequired
        {
            get
            {
                return Entity != null ? Entity.IsOfficeApproverRequired : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOfficeApproverRequired, value))
                    {
                        // Setting this to true does not switch IsApproverRequired on, so each one
                        // must be set on its own.
                        Entity.IsOfficeApproverRequired = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOfficeApproverRequired);
                }
            }
        }
        [PropertyDependency("Entity")]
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
                    if (!object.Equals(Entity.ApproverRankShortCode, value))
                    {
                        // The approver rank short code and the ApproverRank text are separate
                        // fields, like the responsibility rank pair.
                        Entity.ApproverRankShortCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApproverRankShortCode);
                }
            }
        }
        [PropertyDependency("Entity")]
        public string ApproverRank
        {
            get
            {
                return Entity?.ApproverRank;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverRank, value))
                    {
                        Entity.ApproverRank = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApproverRank);
                }
            }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Delegates to the three-argument constructor, so OnInitialised runs once per
        /// construction.
        /// </summary>
        public WorkOrderDetailViewModel(WorkOrderDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// OnInitialised runs after the base constructor, so the flags read the supplied record's
        /// interval type and CbtId.
        /// </summary>
        public WorkOrderDetailViewModel(WorkOrderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Any exception thrown from this call escapes the constructor, so the caller never
            // receives a half-built model.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the fresh-record constructor with dirty marking on, which runs OnInitialised
        /// once.
        /// </summary>
        public WorkOrderDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// The third base argument is true only here, where the record is created rather than
        /// passed in. OnInitialised then classifies that new record.
        /// </summary>
        public WorkOrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WorkOrderDetail(), context, true, isStartMarkingDirty, true)
        {
            // The flags here come from a WorkOrderDetail that was just created and not yet filled
            // in by anyone.
            OnInitialised();
        }
        /// <summary>
        /// if you are using this constructor you have to pass entity to model yourself, standard view service will not do it.
        /// </summary>
        public WorkOrderDetailViewModel()
        {

        }

        #endregion Constructors
        #region Methods
        #endregion

        #region Propety
        /// <summary>
        /// Read-only views of fields assigned only in OnInitialised. The parameterless constructor
        /// never calls it, so on that path these stay false.
        /// </summary>
        public bool IsRunningHrsRangeWorkOrder => _isRunningHrsRangeWorkOrder;
        /// <summary>
        /// These are expression-bodied with no setter and raise no notice of their own, so a view
        /// shows whatever the fields held when it last read them.
        /// </summary>
        public bool IsCalendarRangeWorkOrder => _isCalendarRangeWorkOrder;
        public bool IsInRangeWorkOrder => _isInRangeWorkOrder;
        public bool IsCounterBasedWorkOrder => _isCounterBasedWorkOrder;

        /// <summary>
        /// Unlike the four flags above, this has a public setter. Outside code can therefore
        /// replace the value OnInitialised derived from CbtId.
        /// </summary>
        public bool IsCmtWorkOrder
        {
            // Reads the backing field, not Entity, so this works even when no record is attached.
            get { return _isCmtWorkOrder; }
            // Set receives the field by reference and the property by lambda. The value lives only
            // in this model and is never written to the record.
            set { Set(() => IsCmtWorkOrder, ref _isCmtWorkOrder, value); }
        } 
        #endregion
    }
}

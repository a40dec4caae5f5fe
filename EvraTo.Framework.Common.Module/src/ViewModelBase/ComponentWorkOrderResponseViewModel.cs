/*
 * Wraps a ComponentWorkOrderResponse for an MVVM view. Each entity-backed property reads and
 * writes the entity directly, and a write raises change notification. OnInitialised works out the
 * display state: the due-date band, the reschedule and range flags, the CBM and round indicators,
 * the interval text and a combined status string. It also builds the rank-hour child view models
 * and the JSA callout. Vessel details arrive through SetVesselDetails or the VesselId and
 * VesselName properties, and the two cached commands combine them with WorkOrderId,
 * ScheduleTaskId, DwoId and the indication type to pick a navigation target. Derived state is
 * computed only in OnInitialised, and Cleanup releases the children and the commands.
 */
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentWorkOrderResponseViewModel : BaseEntityWrapper<ComponentWorkOrderResponse>
    {
        /// <summary>
        /// Creates the wrapper without an entity or navigation context. Nothing in this constructor
        /// builds the rank-hour list, the JSA callout or any derived flag; those appear only once
        /// OnInitialised runs.
        /// </summary>
        public ComponentWorkOrderResponseViewModel()
        {
        }

        /// <summary>
        /// Hands the entity and the navigation context to the base constructor. The same context is
        /// later passed unchanged to every rank-hour child, to the JSA callout and to most
        /// navigation calls.
        /// </summary>
        public ComponentWorkOrderResponseViewModel(ComponentWorkOrderResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Private Declarations

        bool _isAlreadyMapped;
        bool _isChecked;
        /// <summary>
        /// Backing field for the first due-date band. Together with the next field and _isDue, it
        /// is written by OnInitialised, which sets exactly one of the three per call and raises the
        /// change through the public setter.
        /// </summary>
        bool _isOverDueVisible;
        bool _isOverduePeriodVisible;
        /// <summary>
        /// Child view models built from the entity's rank-hour rows. This wrapper owns them:
        /// OnInitialised empties and refills the collection, and Cleanup cleans it and drops the
        /// reference.
        /// </summary>
        SpecialisedObservableCollection<WorkOrderRankViewModel> _rankHourDetails;
        bool _isDue;
        /// <summary>
        /// Frequency and short code as one display string, computed once in OnInitialised. Later
        /// edits to Frequency or FrequencyTypeShortCode do not change it.
        /// </summary>
        String _interval;
        bool _isCBMTriggeredJob;
        /// <summary>
        /// Callout created at most once by InitialiseMappedJsa. SetVesselDetails writes vessel data
        /// onto it, and Cleanup cleans it and sets it back to null.
        /// </summary>
        MappedJsaCalloutViewModel _mappedJsa;
        bool _hasRoundsJobIcon;
        /// <summary>
        /// _vesselId and _vesselName are shared by SetVesselDetails, the VesselId and VesselName
        /// properties and both navigation methods. If neither route has set them, navigation passes
        /// them on as null.
        /// </summary>
        string _vesselId;
        string _vesselName;
        /// <summary>
        /// _isPlanned, _isPostponementWO, _isRescheduled, _isTriggeredJob and
        /// _isPlannedOrRescheduled all come from RescheduleType in OnInitialised. Each compares it
        /// against its own enum key or keys.
        /// </summary>
        bool _isPlanned;
        bool _isPostponementWO;
        bool _isRescheduled;
        bool _isPlannedOrRescheduled;
        /// <summary>
        /// Status followed by a request number, assembled in OnInitialised from Status,
        /// RescheduleStatus, RescheduleRequestNumber and RequestNumber.
        /// </summary>
        string _rescheduleReqNoAndStatus;
        /// <summary>
        /// Both range fields come from JobIntervalTypeId, and _isInRangeWorkOrder is their logical
        /// OR.
        /// </summary>
        bool _isRunningHrsRangeWorkOrder;
        bool _isCalendarRangeWorkOrder;
        bool _isInRangeWorkOrder;
        bool _isTriggeredJob;
        #endregion
        #region Public Declarations

       
        /// <summary>
        /// A non-blank ScheduleTaskId sends ViewWorkOrderCommand to the planned work order screen.
        /// That route is checked before the defect and unplanned routes.
        /// </summary>
        public String ScheduleTaskId
        {
            // All the entity-backed properties follow this pattern. With no entity they read as
            // null or false, and a write is ignored without raising anything.
            get { return Entity != null ? Entity.ScheduleTaskId : null; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty, but PropertyChanged is raised
                    // even when the value is the same, so the bindings refresh either way.
                    if (!object.Equals(Entity.ScheduleTaskId, value))
                    {
                        Entity.ScheduleTaskId = value;
                        // AddConditionalIsDirty runs after the entity holds the new value and
                        // before RaisePropertyChanged. Whatever it records is therefore in place
                        // by the time PropertyChanged handlers run.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScheduleTaskId);
                }
            }
        }
        /// <summary>
        /// Key for the reschedule detail screen, the planned and unplanned work order screens and
        /// the JSA callout. The callout receives it only when it is built, so a later change here
        /// does not reach it.
        /// </summary>
        public String WorkOrderId
        {
            get { return Entity != null ? Entity.WorkOrderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }
        
        /// <summary>
        /// Passed to all three targets of NavigateViewWorkOrder: the planned work order, the defect
        /// editor and the unplanned work order.
        /// </summary>
        public String ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : null; }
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
        
        public String ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        
        public String JobId
        {
            get { return Entity != null ? Entity.JobId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }
        
        /// <summary>
        /// String comparison here is exact and case-sensitive. Changing "Pump" to "pump" counts as
        /// a change and calls AddConditionalIsDirty, while writing the identical text again does
        /// not.
        /// </summary>
        public String JobName
        {
            get { return Entity != null ? Entity.JobName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        
        /// <summary>
        /// First part of RescheduleReqNoAndStatus. That text is built once in OnInitialised, so
        /// setting Status afterwards updates this property but leaves the combined text as it was.
        /// </summary>
        public String Status
        {
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        
        public String WorkOrderStatusId
        {
            get { return Entity != null ? Entity.WorkOrderStatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderStatusId, value))
                    {
                        Entity.WorkOrderStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusId);
                }
            }
        }
        
        public String WorkOrderStatusDescription
        {
            get { return Entity != null ? Entity.WorkOrderStatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderStatusDescription, value))
                    {
                        Entity.WorkOrderStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusDescription);
                }
            }
        }
        
        public String JobTypeId
        {
            get { return Entity != null ? Entity.JobTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }
        
        public String Type
        {
            get { return Entity != null ? Entity.Type : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }
        
        public String JobTypeDescription
        {
            get { return Entity != null ? Entity.JobTypeDescription : null; }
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
        
        public int? FrequencyFromRangeValue
        {
            get { return Entity != null ? Entity.FrequencyFromRangeValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrequencyFromRangeValue, value))
                    {
                        Entity.FrequencyFromRangeValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyFromRangeValue);
                }
            }
        }
        
        /// <summary>
        /// Feeds Interval only when OnInitialised runs. object.Equals on the boxed nullable
        /// compares by value, so writing the same number again, or null over null, leaves the dirty
        /// state alone.
        /// </summary>
        public int? Frequency
        {
            get { return Entity != null ? Entity.Frequency : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Frequency, value))
                    {
                        Entity.Frequency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Frequency);
                }
            }
        }
        
        /// <summary>
        /// Compared with JobIntervalType keys in NavigateRescheduleHistory to decide the last
        /// argument of the reschedule detail navigation. JobIntervalTypeId, not this property,
        /// drives the range flags.
        /// </summary>
        public String FrequencyTypeId
        {
            get { return Entity != null ? Entity.FrequencyTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrequencyTypeId, value))
                    {
                        Entity.FrequencyTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyTypeId);
                }
            }
        }
        
        public String FrequencyType
        {
            get { return Entity != null ? Entity.FrequencyType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrequencyType, value))
                    {
                        Entity.FrequencyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyType);
                }
            }
        }
        
        /// <summary>
        /// Suffix of Interval. A null short code adds nothing, so Frequency 30 with no code gives
        /// "30", and both null give an empty string.
        /// </summary>
        public String FrequencyTypeShortCode
        {
            get { return Entity != null ? Entity.FrequencyTypeShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrequencyTypeShortCode, value))
                    {
                        Entity.FrequencyTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyTypeShortCode);
                }
            }
        }
        
        public String ResponsibleRankId
        {
            get { return Entity != null ? Entity.ResponsibleRankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibleRankId, value))
                    {
                        Entity.ResponsibleRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }
        
        public String ResponsibleRankShortCode
        {
            get { return Entity != null ? Entity.ResponsibleRankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        Entity.ResponsibleRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }
        
        public String ResponsibleRankDescription
        {
            get { return Entity != null ? Entity.ResponsibleRankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibleRankDescription, value))
                    {
                        Entity.ResponsibleRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankDescription);
                }
            }
        }
        
        /// <summary>
        /// Drives the three due-date bands in OnInitialised. Only the date part is compared there,
        /// so 10:00 and 23:59 on the same day land in the same band. A later write here does not
        /// recompute the bands.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity != null ? Entity.DueDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        
        /// <summary>
        /// Nullable, unlike IsComponentCritical, so a binding can see three states: true, false or
        /// no value.
        /// </summary>
        public bool? IsCritical
        {
            get { return Entity != null ? Entity.IsCritical : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        
        public DateTime? FromRangeDueDate
        {
            get { return Entity != null ? Entity.FromRangeDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromRangeDueDate, value))
                    {
                        Entity.FromRangeDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromRangeDueDate);
                }
            }
        }
        
        public DateTime? ToRangeDueDate
        {
            get { return Entity != null ? Entity.ToRangeDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToRangeDueDate, value))
                    {
                        Entity.ToRangeDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToRangeDueDate);
                }
            }
        }
        
        public DateTime? RescheduledDate
        {
            get { return Entity != null ? Entity.RescheduledDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduledDate, value))
                    {
                        Entity.RescheduledDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduledDate);
                }
            }
        }
        
        /// <summary>
        /// The whole DateTime value is compared, so a new value that differs only in its time of
        /// day still counts as a change and marks the wrapper dirty.
        /// </summary>
        public DateTime? LastCompletedDate
        {
            get { return Entity != null ? Entity.LastCompletedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastCompletedDate);
                }
            }
        }
        
        public DateTime? WOCompleteDate
        {
            get { return Entity != null ? Entity.WOCompleteDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WOCompleteDate, value))
                    {
                        Entity.WOCompleteDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WOCompleteDate);
                }
            }
        }
        
        public DateTime? WOHistoryCompleteDate
        {
            get { return Entity != null ? Entity.WOHistoryCompleteDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WOHistoryCompleteDate, value))
                    {
                        Entity.WOHistoryCompleteDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WOHistoryCompleteDate);
                }
            }
        }
        
        public int? EstimatedManHours
        {
            get { return Entity != null ? Entity.EstimatedManHours : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstimatedManHours, value))
                    {
                        Entity.EstimatedManHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedManHours);
                }
            }
        }
        
        public int? ActualRunTimeAverage
        {
            get { return Entity != null ? Entity.ActualRunTimeAverage : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActualRunTimeAverage, value))
                    {
                        Entity.ActualRunTimeAverage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualRunTimeAverage);
                }
            }
        }
        
        public String VesselDepartmentId
        {
            get { return Entity != null ? Entity.VesselDepartmentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselDepartmentId, value))
                    {
                        Entity.VesselDepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselDepartmentId);
                }
            }
        }
        
        public String Department
        {
            get { return Entity != null ? Entity.Department : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }
        
        /// <summary>
        /// Compared with ScheduleJobIntervalType keys in OnInitialised. Only the RunningHoursRange
        /// and CalendarRange keys raise a range flag, and a blank value raises neither.
        /// </summary>
        public String JobIntervalTypeId
        {
            get { return Entity != null ? Entity.JobIntervalTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }
        
        public int? WorkOrderRescheduleCount
        {
            get { return Entity != null ? Entity.WorkOrderRescheduleCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderRescheduleCount, value))
                    {
                        Entity.WorkOrderRescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderRescheduleCount);
                }
            }
        }
        
        /// <summary>
        /// Nullable count from the entity. No derived flag in this class reads it, so changing it
        /// affects only its own binding and the dirty state.
        /// </summary>
        public int? LeftHours
        {
            get { return Entity != null ? Entity.LeftHours : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LeftHours, value))
                    {
                        Entity.LeftHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeftHours);
                }
            }
        }
        
        public DateTime? LastCounterReadingDate
        {
            get { return Entity != null ? Entity.LastCounterReadingDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastCounterReadingDate, value))
                    {
                        Entity.LastCounterReadingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastCounterReadingDate);
                }
            }
        }
        
        public bool? IsRobLessThanReq
        {
            get { return Entity != null ? Entity.IsRobLessThanReq : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRobLessThanReq, value))
                    {
                        Entity.IsRobLessThanReq = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRobLessThanReq);
                }
            }
        }
        
        public bool IsComponentCritical
        {
            // Non-nullable flag: with no entity it reads as false rather than null.
            get { return Entity != null ? Entity.IsComponentCritical : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsComponentCritical, value))
                    {
                        Entity.IsComponentCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsComponentCritical);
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
                    if (!object.Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleCount);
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
                    if (!object.Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }
        
        /// <summary>
        /// Sent to the defect editor as the system area, and to the unplanned work order screen
        /// under the key "CategoryId".
        /// </summary>
        public String SystemAreaId
        {
            get { return Entity != null ? Entity.SystemAreaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        
        /// <summary>
        /// Passed through only to the defect editor when NavigateViewWorkOrder takes the defect
        /// route.
        /// </summary>
        public String ParentPtrId
        {
            get { return Entity != null ? Entity.ParentPtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentPtrId, value))
                    {
                        Entity.ParentPtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentPtrId);
                }
            }
        }
        
        /// <summary>
        /// Defect work order key. NavigateRescheduleHistory passes it for defect-originated orders
        /// even when it is blank, while NavigateViewWorkOrder takes the defect route only if it is
        /// non-blank.
        /// </summary>
        public String DwoId
        {
            get { return Entity != null ? Entity.DwoId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }
        
        /// <summary>
        /// Read by IsCBMTriggeredJob, CheckHasRoundsJobIcon and both navigation methods. Every
        /// check compares it with an enum key by exact string equality, so a differently cased key
        /// matches none of them.
        /// </summary>
        public String WorkOrderIndicationTypeId
        {
            get { return Entity != null ? Entity.WorkOrderIndicationTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderIndicationTypeId, value))
                    {
                        Entity.WorkOrderIndicationTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderIndicationTypeId);
                }
            }
        }
        
        /// <summary>
        /// InitialiseMappedJsa reads it once, together with JsaPermitRequired and MappedJsaId. The
        /// callout keeps the values it was built with.
        /// </summary>
        public bool JsaRequired
        {
            get { return Entity != null ? Entity.JsaRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JsaRequired, value))
                    {
                        Entity.JsaRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaRequired);
                }
            }
        }
        
        public bool JsaPermitRequired
        {
            get { return Entity != null ? Entity.JsaPermitRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JsaPermitRequired, value))
                    {
                        Entity.JsaPermitRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaPermitRequired);
                }
            }
        }
        
        /// <summary>
        /// Handed to the JSA callout constructor when the callout is first built. It is not pushed
        /// to an existing callout afterwards.
        /// </summary>
        public String MappedJsaId
        {
            get { return Entity != null ? Entity.MappedJsaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedJsaId, value))
                    {
                        Entity.MappedJsaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedJsaId);
                }
            }
        }
        
        public String PorRequestId
        {
            get { return Entity != null ? Entity.PorRequestId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PorRequestId, value))
                    {
                        Entity.PorRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PorRequestId);
                }
            }
        }
        
        public int? PlannedForCount
        {
            get { return Entity != null ? Entity.PlannedForCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlannedForCount, value))
                    {
                        Entity.PlannedForCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedForCount);
                }
            }
        }
        
        /// <summary>
        /// Compared with the RescheduleType enum keys in OnInitialised. A whitespace-only value is
        /// treated as empty, so it sets none of the reschedule flags.
        /// </summary>
        public String RescheduleType
        {
            get { return Entity != null ? Entity.RescheduleType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleType, value))
                    {
                        Entity.RescheduleType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleType);
                }
            }
        }
        
        public String RescheduleStatus
        {
            get { return Entity != null ? Entity.RescheduleStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleStatus, value))
                    {
                        Entity.RescheduleStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleStatus);
                }
            }
        }
        
        public String PorId
        {
            get { return Entity != null ? Entity.PorId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PorId);
                }
            }
        }
        
        /// <summary>
        /// Used in the combined text in preference to RequestNumber, unless this value is blank or
        /// the reschedule status is the Planned key.
        /// </summary>
        public String RescheduleRequestNumber
        {
            get { return Entity != null ? Entity.RescheduleRequestNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleRequestNumber, value))
                    {
                        Entity.RescheduleRequestNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleRequestNumber);
                }
            }
        }
        
        /// <summary>
        /// Decimal equality is numeric, so writing 1.00 over a stored 1.0 counts as equal and does
        /// not mark the wrapper dirty.
        /// </summary>
        public decimal? RescheduleRequestSortIndex
        {
            get { return Entity != null ? Entity.RescheduleRequestSortIndex : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleRequestSortIndex, value))
                    {
                        Entity.RescheduleRequestSortIndex = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleRequestSortIndex);
                }
            }
        }
        
        /// <summary>
        /// Fallback for the combined text. It is used when the reschedule request number is blank
        /// or the reschedule status is Planned, and only if this value is itself non-blank.
        /// </summary>
        public String RequestNumber
        {
            get { return Entity != null ? Entity.RequestNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestNumber, value))
                    {
                        Entity.RequestNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestNumber);
                }
            }
        }
        
        public bool HasAllocatedSpare
        {
            get { return Entity != null ? Entity.HasAllocatedSpare : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasAllocatedSpare, value))
                    {
                        Entity.HasAllocatedSpare = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasAllocatedSpare);
                }
            }
        }
        
        public bool IsROBLessThanAllocatedQty
        {
            // Like the other non-nullable flags, this reads as false when there is no entity.
            get { return Entity != null ? Entity.IsROBLessThanAllocatedQty : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsROBLessThanAllocatedQty, value))
                    {
                        Entity.IsROBLessThanAllocatedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsROBLessThanAllocatedQty);
                }
            }
        }
        
        public String CmtTaskDescription
        {
            get { return Entity != null ? Entity.CmtTaskDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmtTaskDescription, value))
                    {
                        Entity.CmtTaskDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmtTaskDescription);
                }
            }
        }

       

        #endregion

        #region Initialisation
        /// <summary>
        /// Builds the derived display state from the wrapped entity. Entity is dereferenced
        /// directly here, so it must not be null when this runs.
        /// </summary>
        void OnInitialised()
        {
            
            // RankHourDetails is created once and reused; Cleanup empties it before it is
            // refilled, so initialising again does not duplicate rows.
            if (RankHourDetails == null)
            {
                // Built only when no collection exists, which is on first initialisation or after
                // Cleanup has set the field to null. The public setter is used, so the view is
                // told about the new collection.
                RankHourDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>();
            }
            RankHourDetails.Cleanup();
            // An entity with a null or empty rank-hour list leaves the collection empty.
            if (Entity.WorkOrderRankHourDetails != null && Entity.WorkOrderRankHourDetails.Any())
            {
                // Each entity row gets its own child view model sharing this wrapper's navigation
                // context. ToList materialises every child before AddRange receives them.
                RankHourDetails.AddRange(Entity.WorkOrderRankHourDetails.Select(x => new WorkOrderRankViewModel(x, NavigationContext)).ToList());
            }
            // Due-date bands, measured against the first day of the current month: a due date from
            // that first day up to yesterday is overdue; anything before the first day is
            // overdue-period; today, any future date, or no due date at all counts as due. With
            // today at 17 March, a due date of 3 March is overdue, 25 February is overdue-period,
            // and 17 March or 2 April is due.
            if (DueDate.HasValue && DueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)
                && DueDate.Value.Date < DateTime.Now.Date)
            {
                // Only one of the three flags is ever set here, and the others are never cleared,
                // so running this again on the same instance would leave an earlier flag raised
                // alongside a new one.
                this.IsOverDueVisible = true;
            }
            else if (DueDate.HasValue && DueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                this.IsOverduePeriodVisible = true;
            }
            else
            {
                // A missing DueDate lands in this branch as well, so an order with no due date
                // shows as due.
                this.IsDue = true;
            }
            // The null-or-whitespace test comes before the key comparison, so an empty indication
            // type never counts as a CBM-triggered job.
            IsCBMTriggeredJob = !string.IsNullOrWhiteSpace(WorkOrderIndicationTypeId) && WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.FromCBM);
            // Frequency is nullable. A null Frequency gives an empty string, so 30 with "D" gives
            // "30D", while null with "D" gives just "D".
            Interval = Frequency.ToString() + FrequencyTypeShortCode;
            // When RescheduleType is empty, none of these flags is assigned, so they keep their
            // previous values, which are false on a new instance.
            if (!string.IsNullOrWhiteSpace(RescheduleType))
            {
                // The backing fields are set directly and each change is raised by hand, so the
                // public setters, which may do more, are bypassed here.
                _isPlanned = RescheduleType == EnumsHelper.GetKeyValue<Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType>(Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.PlannedFor);
                // Raised even when the flag did not change, so a repeated initialisation still
                // refreshes the bindings.
                RaisePropertyChanged(() => IsPlanned);
                _isPostponementWO = RescheduleType == EnumsHelper.GetKeyValue<Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType>(Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.PostponeWorkOrder);
                // The name raised is IsPostponememtWO, the read-only property over
                // _isPostponementWO, so a view must bind to that spelling to see the change.
                RaisePropertyChanged(() => IsPostponememtWO);
                // Reschedule, ReportPerformance and PostponeViaMOC all count as rescheduled.
                // PostponeWorkOrder is tracked separately through _isPostponementWO.
                _isRescheduled = RescheduleType == EnumsHelper.GetKeyValue<Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType>(Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.Reschedule)
                || RescheduleType == EnumsHelper.GetKeyValue<Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType>(Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.ReportPerformance) || RescheduleType == EnumsHelper.GetKeyValue<Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType>(Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.PostponeViaMOC);
                RaisePropertyChanged(() => IsRescheduled);
                _isTriggeredJob = RescheduleType == EnumsHelper.GetKeyValue<Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType>(Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.Triggered);
                // This Triggered flag comes from the reschedule type and is separate from
                // IsCBMTriggeredJob, which depends only on the indication type.
                RaisePropertyChanged(() => IsTriggeredJob);
                // Any non-empty RescheduleType marks the order as planned or rescheduled, even one
                // that matches none of the known types.
                _isPlannedOrRescheduled = true;
                // If RescheduleType holds the Triggered key, IsTriggeredJob and
                // IsPlannedOrRescheduled both end up true.
                RaisePropertyChanged(() => IsPlannedOrRescheduled);
            }
            // Starts from Status, so a null Status with a request number gives a leading space,
            // for example " R-12".
            _rescheduleReqNoAndStatus = Status;
            // The reschedule request number is appended when there is one and the reschedule
            // status is anything other than Planned, including an empty status; otherwise the
            // general RequestNumber is appended if present. With Status "Open", a non-Planned
            // reschedule status and request number "R-12", the text becomes "Open R-12".
            if ((string.IsNullOrWhiteSpace(RescheduleStatus) || (!string.IsNullOrWhiteSpace(RescheduleStatus) && RescheduleStatus != EnumsHelper.GetKeyValue<WorkOrderRescheduleStatus>(WorkOrderRescheduleStatus.Planned))) && !string.IsNullOrWhiteSpace(RescheduleRequestNumber))
            {
                _rescheduleReqNoAndStatus = _rescheduleReqNoAndStatus + " " + RescheduleRequestNumber;
            }
            else if (!string.IsNullOrWhiteSpace(RequestNumber))
            {
                // With Status "Open", reschedule status Planned, RescheduleRequestNumber "R-12"
                // and RequestNumber "Q-7", the first branch is skipped and the text becomes "Open
                // Q-7".
                _rescheduleReqNoAndStatus = _rescheduleReqNoAndStatus + " " + RequestNumber;
            }
            // Raised once, after both branches, so the view only ever sees the finished text.
            RaisePropertyChanged(() => RescheduleReqNoAndStatus);
            // With the CalendarRange key in JobIntervalTypeId, this line gives false, the next
            // gives true, and IsInRangeWorkOrder becomes true.
            _isRunningHrsRangeWorkOrder = !string.IsNullOrWhiteSpace(JobIntervalTypeId) && JobIntervalTypeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.RunningHoursRange);
            RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder);
            _isCalendarRangeWorkOrder = !string.IsNullOrWhiteSpace(JobIntervalTypeId) && JobIntervalTypeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.CalendarRange);
            RaisePropertyChanged(() => IsCalendarRangeWorkOrder);
            // Only the backing fields of the two range kinds are read here, so both must be
            // assigned before this line.
            _isInRangeWorkOrder = _isCalendarRangeWorkOrder || _isRunningHrsRangeWorkOrder;
            RaisePropertyChanged(() => IsInRangeWorkOrder);
            // Runs after the other flags are set. The order does not matter, since it reads only
            // WorkOrderIndicationTypeId.
            CheckHasRoundsJobIcon();
            // Creates the JSA callout only once, from the mapped JSA id and the two required flags
            // as they stand at this point; later edits to those properties do not rebuild it.
            InitialiseMappedJsa();
        }
        #endregion

        #region Properties

        #region NavigateRescheduleHistoryCommand

        /// <summary>
        /// Backing field for the cached reschedule history command. Cleanup sets it to null, so the
        /// next read of the property builds a new command bound to the same method.
        /// </summary>
        RelayCommand _navigateRescheduleHistoryCommand;
        /// <summary>
        /// Built without a CanExecute predicate, so the command is always enabled, even when the
        /// ids it navigates with are blank.
        /// </summary>
        public RelayCommand NavigateRescheduleHistoryCommand
        {
            get
            {
                // Created lazily and cached so the view always binds to the same command instance
                // until Cleanup clears it.
                return _navigateRescheduleHistoryCommand ?? (_navigateRescheduleHistoryCommand = new RelayCommand(NavigateRescheduleHistory));
            }
        }

        #endregion

        #region ViewWorkOrderCommand

        RelayCommand _viewWorkOrderCommand;
        /// <summary>
        /// Also built without a CanExecute predicate. NavigateViewWorkOrder chooses its target from
        /// whichever ids are present when the command executes.
        /// </summary>
        public RelayCommand ViewWorkOrderCommand
        {
            get
            {
                // Lazily created and cached, the same way as the reschedule history command.
                return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder));
            }
        }

        #endregion

        /// <summary>
        /// Replacing the collection through this setter does not clean the previous instance. Only
        /// OnInitialised and Cleanup call Cleanup on the collection.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderRankViewModel> RankHourDetails
        {
            get
            {
                return _rankHourDetails;
            }
            set
            {
                _rankHourDetails = value;
                RaisePropertyChanged(() => RankHourDetails);
            }
        }

        public bool IsOverDueVisible
        {
            get
            {
                return _isOverDueVisible;
            }
            set
            {
                _isOverDueVisible = value;
                RaisePropertyChanged(() => IsOverDueVisible);
            }
        }

        public bool IsOverduePeriodVisible
        {
            get
            {
                return _isOverduePeriodVisible;
            }
            set
            {
                _isOverduePeriodVisible = value;
                RaisePropertyChanged(() => IsOverduePeriodVisible);
            }
        }

        public bool IsDue
        {
            get
            {
                return _isDue;
            }
            set
            {
                _isDue = value;
                RaisePropertyChanged(() => IsDue);
            }
        }

        public bool IsCBMTriggeredJob
        {
            get
            {
                return _isCBMTriggeredJob;
            }
            set
            {
                _isCBMTriggeredJob = value;
                RaisePropertyChanged(() => IsCBMTriggeredJob);
            }
        }

        public String Interval
        {
            get
            {
                return _interval;
            }
            set
            {
                _interval = value;
                RaisePropertyChanged(() => Interval);
            }
        }

        /// <summary>
        /// A direct write here does not update IsPlannedOrRescheduled. Only OnInitialised sets that
        /// flag.
        /// </summary>
        public bool IsPlanned
        {
            get
            {
                return _isPlanned;
            }
            set
            {
                _isPlanned = value;
                RaisePropertyChanged(() => IsPlanned);
            }
        }

        /// <summary>
        /// Read-only, so it changes only when OnInitialised writes _isPostponementWO and raises the
        /// change under this name.
        /// </summary>
        public bool IsPostponememtWO
        {
            get { return _isPostponementWO; }
        }

        /// <summary>
        /// As with IsPlanned, a direct write does not touch IsPlannedOrRescheduled.
        /// </summary>
        public bool IsRescheduled
        {
            get
            {
                return _isRescheduled;
            }
            set
            {
                _isRescheduled = value;
                RaisePropertyChanged(() => IsRescheduled);
            }
        }

        public bool IsTriggeredJob
        {
            get
            {
                return _isTriggeredJob;
            }
            set
            {
                _isTriggeredJob = value;
                RaisePropertyChanged(() => IsTriggeredJob);
            }
        }

        /// <summary>
        /// OnInitialised sets it to true for any non-blank RescheduleType. Nothing in this class
        /// sets it back to false, except a direct write through this setter.
        /// </summary>
        public bool IsPlannedOrRescheduled
        {
            get
            {
                return _isPlannedOrRescheduled;
            }
            set
            {
                _isPlannedOrRescheduled = value;
                RaisePropertyChanged(() => IsPlannedOrRescheduled);
            }
        }

        /// <summary>
        /// A direct write replaces the text built by OnInitialised until initialisation runs again.
        /// </summary>
        public string RescheduleReqNoAndStatus
        {
            get
            {
                return _rescheduleReqNoAndStatus;
            }
            set
            {
                _rescheduleReqNoAndStatus = value;
                RaisePropertyChanged(() => RescheduleReqNoAndStatus);
            }
        }

        public bool IsRunningHrsRangeWorkOrder
        {
            get
            {
                return _isRunningHrsRangeWorkOrder;
            }
            set
            {
                _isRunningHrsRangeWorkOrder = value;
                RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder);
            }
        }

        /// <summary>
        /// IsInRangeWorkOrder is not recomputed when this flag or IsRunningHrsRangeWorkOrder is
        /// written directly. It is derived only in OnInitialised.
        /// </summary>
        public bool IsCalendarRangeWorkOrder
        {
            get
            {
                return _isCalendarRangeWorkOrder;
            }
            set
            {
                _isCalendarRangeWorkOrder = value;
                RaisePropertyChanged(() => IsCalendarRangeWorkOrder);
            }
        }

        public bool IsInRangeWorkOrder
        {
            get
            {
                return _isInRangeWorkOrder;
            }
            set
            {
                _isInRangeWorkOrder = value;
                RaisePropertyChanged(() => IsInRangeWorkOrder);
            }
        }

        /// <summary>
        /// Replacing the callout here does not clean the previous one. The new callout gets no
        /// vessel details until SetVesselDetails runs again.
        /// </summary>
        public MappedJsaCalloutViewModel MappedJsa
        {
            get
            {
                return _mappedJsa;
            }
            set
            {
                _mappedJsa = value;
                RaisePropertyChanged(() => MappedJsa);
            }
        }

        public bool HasRoundsJobIcon
        {
            get
            {
                return _hasRoundsJobIcon;
            }
            set
            {
                _hasRoundsJobIcon = value;
                RaisePropertyChanged(() => HasRoundsJobIcon);
            }
        }

        #endregion

        #region Command Methods

        void NavigateRescheduleHistory()
        {
            // Defect-originated orders open the defect reschedule history keyed by DwoId. All
            // other orders open the planned maintenance reschedule detail keyed by WorkOrderId.
            if (!string.IsNullOrWhiteSpace(WorkOrderIndicationTypeId) && WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.FromDefect))
            {
                // The defect route here depends on the indication type alone, so DwoId may be
                // blank when it is passed. NavigateViewWorkOrder, by contrast, also requires a
                // DwoId.
                VMService.ModuleNavigationService.DefectManager.NavigateDefectRescheduleHistory(NavigationContext, DwoId);
            }
            else
            {
                // Only the three calendar frequency types give true; running-hour based or unknown
                // frequency types give false.
                var isWoIsActive = FrequencyTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.CalendarBased)
                     || FrequencyTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.CalendarRange)
                     || FrequencyTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.CalendarRangeNo);
                // WorkOrderId is passed even when it is blank. The null and true arguments are the
                // same on every call from this method, and only the last argument varies with the
                // frequency type.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, WorkOrderId, null, true, isWoIsActive);
            }
        }
        /// <summary>
        /// Builds the callout at most once. SetVesselDetails pushes the vessel data onto it
        /// afterwards, because the constructor does not take the vessel.
        /// </summary>
        private void InitialiseMappedJsa()
        {
            // Checking the field keeps the first callout across repeated initialisation. After
            // Cleanup has set the field to null, the next initialisation builds a new one.
            if (_mappedJsa == null)
            {
                // Assigned through the public setter, so the view is notified of the new callout.
                MappedJsa = new MappedJsaCalloutViewModel(NavigationContext, WorkOrderId, null, MappedJsaId, JsaRequired, JsaPermitRequired, false);
               

            }
        }
        /// <summary>
        /// Stores the vessel details for the navigation calls and copies them onto the JSA callout
        /// if it already exists. If this is called before the callout is built, the callout does
        /// not receive these values from here.
        /// </summary>
        public void SetVesselDetails(string vesselId, string vesselName)
        {
            // Written straight to the fields, so no change is raised for VesselId or VesselName,
            // unlike the property setters at the end of the class.
            _vesselId = vesselId;
            _vesselName = vesselName;
            if (_mappedJsa != null)
            {
                // Only this method copies vessel data to the callout. The VesselId and VesselName
                // setters update the stored values without touching it.
                _mappedJsa.VesselId = _vesselId;
                _mappedJsa.VesselName = _vesselName;
            }
        }

        /// <summary>
        /// Called from OnInitialised, the only place where HasRoundsJobIcon is worked out from the
        /// indication type.
        /// </summary>
        void CheckHasRoundsJobIcon()
        {
            // False whenever the indication type is empty; true only for round-originated orders.
            this.HasRoundsJobIcon = !string.IsNullOrWhiteSpace(WorkOrderIndicationTypeId) && WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.FromRound);
        }

        /// <summary>
        /// Chooses the screen to open. A scheduled task goes to the planned work order screen; a
        /// defect order with a DwoId goes to the defect editor; everything else opens the unplanned
        /// work order in view mode.
        /// </summary>
        void NavigateViewWorkOrder()
        {
            // ScheduleTaskId is checked first, so a defect order that also carries a schedule task
            // opens as a planned work order.
            if (!string.IsNullOrWhiteSpace(ScheduleTaskId))
            {
                // ParentId carries this wrapper's ID. SelectedVessel carries only the vessel
                // identifier, so if no vessel was set, the vessel item has a null identifier.
                PMSNavigationParameter param = new PMSNavigationParameter
                {
                    WorkOrderId = WorkOrderId,
                    ScheduleTaskId = ScheduleTaskId,
                    ComponentId = ComponentId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,
                    SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                    }
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(param);
            }
            else if (!string.IsNullOrWhiteSpace(DwoId) && !string.IsNullOrWhiteSpace(WorkOrderIndicationTypeId) && WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.FromDefect))
            {
                // The form name comes from the global settings. _vesselId and _vesselName are
                // passed as stored, and are null if no vessel was set.
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, SystemAreaId, ComponentId, _vesselId, _vesselName, DwoId, VMService.ModuleService.GlobalSettings.DefectFormName, ParentPtrId, false, true);

            }
            else
            {
                // These keys are read by the unplanned work order screen. ViewSWO true with AddSWO
                // false opens the existing order for viewing rather than creating a new one.
                var navigationParam = new Dictionary<String, object>
                {
                    { "VesselId",_vesselId },
                    { "ComponentId",ComponentId },
                    {"ParentId", ID },
                    { "CategoryId",SystemAreaId },
                    {"AddSWO", false},
                    { "ViewSWO",true},
                    { "WorkOrderId",WorkOrderId},
                    { "VesselName",_vesselName },
                    {"ComponentListKey",null }
                };

                // The vessel id and name go in as stored, and ComponentListKey is always null on
                // this path.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, navigationParam);
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases the child view models and drops the cached commands, so a later use of a
        /// command property would build a fresh command. This override does not call the base
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_rankHourDetails != null)
            {
                // The collection is cleaned before its reference is dropped so that its items are
                // cleaned as well.
                _rankHourDetails.Cleanup();
                _rankHourDetails = null;
            }
            if (_mappedJsa != null)
            {
                _mappedJsa.Cleanup();
                // Cleaned and dropped, so a later OnInitialised builds a fresh callout, which then
                // needs SetVesselDetails again to receive vessel data.
                _mappedJsa = null;
            }
            // These fields are cleared directly, so no change is raised for the commands,
            // RankHourDetails or MappedJsa. A view that is still bound keeps its old references.
            _navigateRescheduleHistoryCommand = null;
            _viewWorkOrderCommand = null;
        }
        #endregion

        /// <summary>
        /// Set, from MvvmLight, stores the value and raises the change only when the value differs.
        /// The value is used by both navigation methods on their next run.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// Works the same way as VesselId: the change is raised when the value differs, and the
        /// value is not copied onto the JSA callout.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }
    }
}

/*
 * Wraps one work basket detail response so a work-basket list can display it and act on it. The
 * entity-backed properties read and write straight through to the wrapped response and call
 * AddConditionalIsDirty when a value changes. The three-argument constructor then runs
 * OnInitialised, which derives display flags, labels, KPI colours, rank rows and the JSA callout
 * from those values in a single pass. Relay commands are created on first use and open dialogs or
 * fetch extra detail through VMService, sharing the base class's busy counter and current
 * cancellation token. The vessel id and name are not part of the entity, so SetVesselDetails or
 * the VesselId setter must supply them before any command that sends them runs. Cleanup releases
 * child view models and drops the commands and the list callback.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Marine;
    using EvraTo.Framework.Common.Model.Marine.DefectManager;
    using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
    using EvraTo.Framework.Common.Model.Marine.PMSComponent;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
    using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
    using EvraTo.Framework.Common.Module.ViewModel.PMSComponent;
    using EvraTo.Framework.Common.Module.ViewModel.Voyage;
    using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;
    using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
    using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

    public partial class WorkBasketDetailResponseViewModel: BaseEntityWrapper<WorkBasketDetailResponse>
    {
        /// <summary>
        /// Passes nothing to the base class and does not run OnInitialised. Every derived flag,
        /// label and KPI therefore keeps its field default, RankHourDetails and MappedJsa stay
        /// null, and the wrapped properties behave as the pattern below describes for a missing
        /// Entity.
        /// </summary>
        public WorkBasketDetailResponseViewModel()
        {
        }

        /// <summary>
        /// Wraps the entity but does not run OnInitialised. RankHourDetails and MappedJsa stay
        /// null, and every due, reschedule, range, CoC, flag and HSE indicator keeps its default.
        /// Use the three-argument constructor when the list needs those indicators, because none of
        /// the entity-backed setters below recompute them.
        /// </summary>
        public WorkBasketDetailResponseViewModel(WorkBasketDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Each wrapped field follows the same pattern. The getter returns null, or the type's
        /// default, while Entity is null. The setter does nothing at all while Entity is null.
        /// AddConditionalIsDirty runs only when the value really changes, compared with
        /// object.Equals so that nulls and boxed nullable values compare by value. PropertyChanged
        /// is raised even when the value is unchanged, so bindings are refreshed either way.
        /// </summary>
        public string ScheduleTaskId
        {
            // ScheduleTaskId is read when the tools, certificates, accident report and linked
            // requisition dialogs open. Each dialog therefore receives the value current at click
            // time, not the value at construction.
            get
            {
                return 
                    Entity == null ? null : Entity.ScheduleTaskId;
            }
            set
            {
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
            
        /// <summary>
        /// WorkOrderId is the key most outgoing calls use: the reschedule detail navigation, the
        /// JSA callout, the off-hire query, the stop-work request, requisition linking, work
        /// planning and the report form and accident dialogs. The JSA callout receives the value
        /// current when it is created. Every other use reads it at the time of the call.
        /// </summary>
        public string WorkOrderId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.WorkOrderId;
            }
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
        /// A blank ComponentId makes GetComponentAlternativeNumberRequest return null, so the
        /// alternative-number lookup ends without a service call and leaves an empty collection.
        /// When present, it is sent as PtrId, and it is also passed to the report form, accident
        /// report and linked requisition dialogs.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ComponentId;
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
            
        public string ComponentName
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ComponentName;
            }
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
            
        /// <summary>
        /// JobId is sent as JobId in both the tools-and-jigs and the certificates-and-training
        /// dialog parameters. No derived flag depends on it.
        /// </summary>
        public string JobId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.JobId;
            }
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
            
        public string JobName
        {
            get
            {
                return 
                    Entity == null ? null : Entity.JobName;
            }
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
        /// Status opens the RescheduleReqNoAndStatus label and is compared with the
        /// AwaitingVerification description to decide IsShowReopenComment. Both are computed once
        /// in OnInitialised, so writing Status later updates neither the label nor the reopen flag.
        /// </summary>
        public string Status
        {
            get
            {
                return 
                    Entity == null ? null : Entity.Status;
            }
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
            
        /// <summary>
        /// IsShipWorkOrder reads this on every access. Its change notification, however, is raised
        /// only from OnInitialised, and this setter raises only WorkOrderStatusId. A bound view
        /// that has already read IsShipWorkOrder is therefore not told when this value changes.
        /// </summary>
        public string WorkOrderStatusId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.WorkOrderStatusId;
            }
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
            
        public string WorkOrderStatusDescription
        {
            get
            {
                return 
                    Entity == null ? null : Entity.WorkOrderStatusDescription;
            }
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
            
        public string JobTypeId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.JobTypeId;
            }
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
            
        public string Type
        {
            get
            {
                return 
                    Entity == null ? null : Entity.Type;
            }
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
            
        /// <summary>
        /// The description, not JobTypeId, is what the tools and certificates dialogs receive,
        /// under the name JobType.
        /// </summary>
        public string JobTypeDescription
        {
            get
            {
                return 
                    Entity == null ? null : Entity.JobTypeDescription;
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
            
        public int? FrequencyFromRangeValue
        {
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.FrequencyFromRangeValue;
            }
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
        /// Frequency and FrequencyTypeShortCode are joined into Interval once in OnInitialised. A
        /// later write to either leaves Interval as it was, because neither setter touches it.
        /// </summary>
        public int? Frequency
        {
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.Frequency;
            }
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
        /// Unlike most ids here, FrequencyTypeId is not read at initialisation.
        /// NavigateRescheduleHistory reads it at click time to work out the hours-range flag, so
        /// its current value decides what the navigation receives.
        /// </summary>
        public string FrequencyTypeId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.FrequencyTypeId;
            }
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
            
        public string FrequencyType
        {
            get
            {
                return 
                    Entity == null ? null : Entity.FrequencyType;
            }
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
            
        public string FrequencyTypeShortCode
        {
            get
            {
                return 
                    Entity == null ? null : Entity.FrequencyTypeShortCode;
            }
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
            
        public string ResponsibleRankId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ResponsibleRankId;
            }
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
            
        public string ResponsibleRankShortCode
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ResponsibleRankShortCode;
            }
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
            
        public string ResponsibleRankDescription
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ResponsibleRankDescription;
            }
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
        /// DueDate is read in two places. OnInitialised reads it once to choose exactly one
        /// due-state flag. NavigateToWorkPlanning reads it again, where its current value becomes
        /// both the start and the end date. A later change therefore affects the work planning
        /// range but not the due flags.
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return 
                    Entity == null ? default(DateTime?) : Entity.DueDate;
            }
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
            
        public bool? IsCritical
        {
            get
            {
                return 
                    Entity == null ? default(bool?) : Entity.IsCritical;
            }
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
            get
            {
                return 
                    Entity == null ? default(DateTime?) : Entity.FromRangeDueDate;
            }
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
            get
            {
                return 
                    Entity == null ? default(DateTime?) : Entity.ToRangeDueDate;
            }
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
            get
            {
                return 
                    Entity == null ? default(DateTime?) : Entity.RescheduledDate;
            }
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
            
        public DateTime? LastCompletedDate
        {
            get
            {
                return 
                    Entity == null ? default(DateTime?) : Entity.LastCompletedDate;
            }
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
            get
            {
                return 
                    Entity == null ? default(DateTime?) : Entity.WOCompleteDate;
            }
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
            get
            {
                return 
                    Entity == null ? default(DateTime?) : Entity.WOHistoryCompleteDate;
            }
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
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.EstimatedManHours;
            }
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
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.ActualRunTimeAverage;
            }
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
            
        public string VesselDepartmentId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.VesselDepartmentId;
            }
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
            
        public string Department
        {
            get
            {
                return 
                    Entity == null ? null : Entity.Department;
            }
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
        /// OnInitialised compares this with the LastCompletionPlusRange and CalendarDayPlusRange
        /// keys to set the two range flags and their OR. Writing a new value here recomputes none
        /// of the three.
        /// </summary>
        public string JobIntervalTypeId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.JobIntervalTypeId;
            }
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
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.WorkOrderRescheduleCount;
            }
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
            
        public int? LeftHours
        {
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.LeftHours;
            }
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
            get
            {
                return 
                    Entity == null ? default(DateTime?) : Entity.LastCounterReadingDate;
            }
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
            get
            {
                return 
                    Entity == null ? default(bool?) : Entity.IsRobLessThanReq;
            }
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
            
        /// <summary>
        /// Unlike the nullable flags above, this reads as false, not null, when no Entity is
        /// present.
        /// </summary>
        public bool IsComponentCritical
        {
            get
            {
                return 
                    Entity == null ? false : Entity.IsComponentCritical;
            }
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
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.RescheduleCount;
            }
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
            get
            {
                return 
                    Entity == null ? default(DateTime?) : Entity.OriginalDueDate;
            }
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
        /// Sent as SystemAreaId to the tools, certificates, report form and linked requisition
        /// dialogs, but as PgrId in the requisition linking parameters.
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.SystemAreaId;
            }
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
            
        public string ParentPtrId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ParentPtrId;
            }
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
        /// DwoId keys the defect reopen history, the VOI rating fetch and the defect reschedule
        /// history. A blank value makes GetReopenHistoryDetailsAsync skip its request. The other
        /// two send it as it is.
        /// </summary>
        public string DwoId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.DwoId;
            }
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
        /// Four places read the indication type. IsCBMTriggeredJob and HasRoundsJobIcon are set
        /// from it once during initialisation, while IsDefect and NavigateRescheduleHistory read it
        /// at the time of use. Only the last two follow a later change.
        /// </summary>
        public string WorkOrderIndicationTypeId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.WorkOrderIndicationTypeId;
            }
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
        /// JsaRequired, JsaPermitRequired and MappedJsaId are handed to the
        /// MappedJsaCalloutViewModel constructor in InitialiseMappedJsa, together with WorkOrderId.
        /// </summary>
        public bool JsaRequired
        {
            get
            {
                return 
                    Entity == null ? false : Entity.JsaRequired;
            }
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
            get
            {
                return 
                    Entity == null ? false : Entity.JsaPermitRequired;
            }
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
            
        public string MappedJsaId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.MappedJsaId;
            }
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
            
        public string PorRequestId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.PorRequestId;
            }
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
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.PlannedForCount;
            }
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
        /// RescheduleType is compared with the PlannedFor, PostponeWorkOrder, Reschedule,
        /// ReportPerformance, PostponeViaMOC and Triggered keys during initialisation only. A later
        /// write here changes none of the reschedule flags.
        /// </summary>
        public string RescheduleType
        {
            get
            {
                return 
                    Entity == null ? null : Entity.RescheduleType;
            }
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
            
        /// <summary>
        /// Only the WorkComplete key matters here. When RescheduleStatus equals it, the label stops
        /// using the reschedule request number and falls back to RequestNumber.
        /// </summary>
        public string RescheduleStatus
        {
            get
            {
                return 
                    Entity == null ? null : Entity.RescheduleStatus;
            }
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
            
        public string PorId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.PorId;
            }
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
            
        public string RescheduleRequestNumber
        {
            get
            {
                return 
                    Entity == null ? null : Entity.RescheduleRequestNumber;
            }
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
            
        public decimal? RescheduleRequestSortIndex
        {
            get
            {
                return 
                    Entity == null ? default(decimal?) : Entity.RescheduleRequestSortIndex;
            }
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
            
        public string RequestNumber
        {
            get
            {
                return 
                    Entity == null ? null : Entity.RequestNumber;
            }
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
            get
            {
                return 
                    Entity == null ? false : Entity.HasAllocatedSpare;
            }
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
            get
            {
                return 
                    Entity == null ? false : Entity.IsROBLessThanAllocatedQty;
            }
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
            
        public int? LastRunningHrsReading
        {
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.LastRunningHrsReading;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastRunningHrsReading, value))
                    {
                        Entity.LastRunningHrsReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastRunningHrsReading);
                }
            }
        }
            
        public DateTime? LastRunningHrsUpdateDate
        {
            get
            {
                return 
                    Entity == null ? default(DateTime?) : Entity.LastRunningHrsUpdateDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastRunningHrsUpdateDate, value))
                    {
                        Entity.LastRunningHrsUpdateDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastRunningHrsUpdateDate);
                }
            }
        }
            
        /// <summary>
        /// A blank DwcId turns off both the CoC and the flag indicators, whatever DalIdCocStatus
        /// and DalIdFlagStatus hold.
        /// </summary>
        public string DwcId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.DwcId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DwcId, value))
                    {
                        Entity.DwcId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DwcId);
                }
            }
        }
            
        public string DalIdCocStatus
        {
            get
            {
                return 
                    Entity == null ? null : Entity.DalIdCocStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DalIdCocStatus, value))
                    {
                        Entity.DalIdCocStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DalIdCocStatus);
                }
            }
        }
            
        public string CocStatusDescription
        {
            get
            {
                return 
                    Entity == null ? null : Entity.CocStatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CocStatusDescription, value))
                    {
                        Entity.CocStatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CocStatusDescription);
                }
            }
        }
            
        public string ComponentClassCode
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ComponentClassCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }
            
        public string VoiRatingId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.VoiRatingId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoiRatingId, value))
                    {
                        Entity.VoiRatingId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VoiRatingId);
                }
            }
        }
            
        public int? VoiRatingValue
        {
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.VoiRatingValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoiRatingValue, value))
                    {
                        Entity.VoiRatingValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VoiRatingValue);
                }
            }
        }
            
        public string VoiRatingColor
        {
            get
            {
                return 
                    Entity == null ? null : Entity.VoiRatingColor;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoiRatingColor, value))
                    {
                        Entity.VoiRatingColor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VoiRatingColor);
                }
            }
        }
            
        /// <summary>
        /// Any non-blank MocId sets HasRescheduleWorkOrderViaMocLinked during initialisation.
        /// NavigateRescheduleHistory also passes the current MocId, blank or not, to the reschedule
        /// detail navigation.
        /// </summary>
        public string MocId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.MocId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MocId, value))
                    {
                        Entity.MocId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MocId);
                }
            }
        }
            
        public string JobSurveyCode
        {
            get
            {
                return 
                    Entity == null ? null : Entity.JobSurveyCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobSurveyCode, value))
                    {
                        Entity.JobSurveyCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobSurveyCode);
                }
            }
        }
            
        public string ComponentCode
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ComponentCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }
            
        /// <summary>
        /// ComponentAlternativeNumber is shown as it is through
        /// ComponentAlternativeNumberDisplayText unless AlternativeNoCount is above 1, in which
        /// case the display text becomes "Multiple".
        /// </summary>
        public string ComponentAlternativeNumber
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ComponentAlternativeNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentAlternativeNumber, value))
                    {
                        Entity.ComponentAlternativeNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentAlternativeNumber);
                }
            }
        }
            
        /// <summary>
        /// HseMaxRisk values 1 to 5 map to an HSE KPI and description in
        /// SetHseRiskStatusAndDescription. That method runs only from OnInitialised, so a later
        /// change here does not update them.
        /// </summary>
        public int? HseMaxRisk
        {
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.HseMaxRisk;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HseMaxRisk, value))
                    {
                        Entity.HseMaxRisk = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HseMaxRisk);
                }
            }
        }
            
        public string DalIdFlagStatus
        {
            get
            {
                return 
                    Entity == null ? null : Entity.DalIdFlagStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DalIdFlagStatus, value))
                    {
                        Entity.DalIdFlagStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DalIdFlagStatus);
                }
            }
        }
            
        public string EquipmentCategoryName
        {
            get
            {
                return 
                    Entity == null ? null : Entity.EquipmentCategoryName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentCategoryName, value))
                    {
                        Entity.EquipmentCategoryName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipmentCategoryName);
                }
            }
        }
            
        public int? AlternativeNoCount
        {
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.AlternativeNoCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AlternativeNoCount, value))
                    {
                        Entity.AlternativeNoCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AlternativeNoCount);
                }
            }
        }
            
        public bool HSEAssessmentRequired
        {
            get
            {
                return 
                    Entity == null ? false : Entity.HSEAssessmentRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HSEAssessmentRequired, value))
                    {
                        Entity.HSEAssessmentRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HSEAssessmentRequired);
                }
            }
        }
            
        /// <summary>
        /// Only whether MaxRiskFactorRatId is blank matters; its value is never compared. A blank
        /// value stops MaxRiskColor from being computed even when MaxRiskFactor holds a number.
        /// </summary>
        public string MaxRiskFactorRatId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.MaxRiskFactorRatId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxRiskFactorRatId, value))
                    {
                        Entity.MaxRiskFactorRatId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxRiskFactorRatId);
                }
            }
        }
            
        public int? MaxRiskFactor
        {
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.MaxRiskFactor;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxRiskFactor, value))
                    {
                        Entity.MaxRiskFactor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxRiskFactor);
                }
            }
        }
            
        public string MaxRiskFactorDesc
        {
            get
            {
                return 
                    Entity == null ? null : Entity.MaxRiskFactorDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxRiskFactorDesc, value))
                    {
                        Entity.MaxRiskFactorDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxRiskFactorDesc);
                }
            }
        }
            
        public bool? IsOffHireAdded
        {
            get
            {
                return 
                    Entity == null ? default(bool?) : Entity.IsOffHireAdded;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOffHireAdded, value))
                    {
                        Entity.IsOffHireAdded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOffHireAdded);
                }
            }
        }
            
        public bool? ToolsRequired
        {
            get
            {
                return 
                    Entity == null ? default(bool?) : Entity.ToolsRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToolsRequired, value))
                    {
                        Entity.ToolsRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ToolsRequired);
                }
            }
        }
            
        public bool? CertificationAndTrainingRequired
        {
            get
            {
                return 
                    Entity == null ? default(bool?) : Entity.CertificationAndTrainingRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertificationAndTrainingRequired, value))
                    {
                        Entity.CertificationAndTrainingRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CertificationAndTrainingRequired);
                }
            }
        }
            
        public string CbtId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.CbtId;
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

                    RaisePropertyChanged(() => CbtId);
                }
            }
        }
            
        public bool ApplicableForControlOfWork
        {
            get
            {
                return 
                    Entity == null ? false : Entity.ApplicableForControlOfWork;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForControlOfWork, value))
                    {
                        Entity.ApplicableForControlOfWork = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApplicableForControlOfWork);
                }
            }
        }
            
        /// <summary>
        /// A non-blank WorkPlanningId makes NavigateToWorkPlanning open the work planning view by
        /// job number instead of by work order and date. It is also sent as PpwId in the stop-work
        /// request.
        /// </summary>
        public string WorkPlanningId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.WorkPlanningId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkPlanningId, value))
                    {
                        Entity.WorkPlanningId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkPlanningId);
                }
            }
        }
            
        public string WorkPlanningJobNumber
        {
            get
            {
                return 
                    Entity == null ? null : Entity.WorkPlanningJobNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkPlanningJobNumber, value))
                    {
                        Entity.WorkPlanningJobNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkPlanningJobNumber);
                }
            }
        }
            
        public string WorkPlanningStatusId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.WorkPlanningStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkPlanningStatusId, value))
                    {
                        Entity.WorkPlanningStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkPlanningStatusId);
                }
            }
        }
            
        public string WorkPlanningStatus
        {
            get
            {
                return 
                    Entity == null ? null : Entity.WorkPlanningStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkPlanningStatus, value))
                    {
                        Entity.WorkPlanningStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkPlanningStatus);
                }
            }
        }
            
        public string WorkPlanningStatusColor
        {
            get
            {
                return 
                    Entity == null ? null : Entity.WorkPlanningStatusColor;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkPlanningStatusColor, value))
                    {
                        Entity.WorkPlanningStatusColor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkPlanningStatusColor);
                }
            }
        }
            
        public DateTime? WorkPlanningPlanDate
        {
            get
            {
                return 
                    Entity == null ? default(DateTime?) : Entity.WorkPlanningPlanDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkPlanningPlanDate, value))
                    {
                        Entity.WorkPlanningPlanDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkPlanningPlanDate);
                }
            }
        }
            
        public DateTime? WorkPlanningEstCompletionDate
        {
            get
            {
                return 
                    Entity == null ? default(DateTime?) : Entity.WorkPlanningEstCompletionDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkPlanningEstCompletionDate, value))
                    {
                        Entity.WorkPlanningEstCompletionDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkPlanningEstCompletionDate);
                }
            }
        }
            
        public string ComponentAlternativeNumberDescription
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ComponentAlternativeNumberDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentAlternativeNumberDescription, value))
                    {
                        Entity.ComponentAlternativeNumberDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentAlternativeNumberDescription);
                }
            }
        }
            
        public bool? WorkPlanningPreviouslyWorkStopped
        {
            get
            {
                return 
                    Entity == null ? default(bool?) : Entity.WorkPlanningPreviouslyWorkStopped;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkPlanningPreviouslyWorkStopped, value))
                    {
                        Entity.WorkPlanningPreviouslyWorkStopped = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkPlanningPreviouslyWorkStopped);
                }
            }
        }
            
        public bool? ReportEformRequired
        {
            get
            {
                return 
                    Entity == null ? default(bool?) : Entity.ReportEformRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportEformRequired, value))
                    {
                        Entity.ReportEformRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportEformRequired);
                }
            }
        }
            
        /// <summary>
        /// Sent as SelectedReportFormEtpId when the report form opens. OnInitialised also needs it,
        /// together with a true ReportEformRequired, to set ReportEformMappedToJob.
        /// </summary>
        public string ParentReportEformEtpId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ParentReportEformEtpId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentReportEformEtpId, value))
                    {
                        Entity.ParentReportEformEtpId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentReportEformEtpId);
                }
            }
        }
            
        /// <summary>
        /// Passed unchanged to the report form navigation as the template name.
        /// </summary>
        public string ReportEformTemplateName
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ReportEformTemplateName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportEformTemplateName, value))
                    {
                        Entity.ReportEformTemplateName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportEformTemplateName);
                }
            }
        }
            
        /// <summary>
        /// Unlike the other setters, this one does not call AddConditionalIsDirty, so changing it
        /// alone leaves the dirty state as it was.
        /// </summary>
        public string WorkOrderHistoryId
        {
            // Sent as PwhId when the report form opens, and it is one of the three ids that must
            // be present for IsReportFormHistoryComplete.
            get
            {
                return 
                    Entity == null ? null : Entity.WorkOrderHistoryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderHistoryId, value))
                    {
                        Entity.WorkOrderHistoryId = value;
                    }

                    RaisePropertyChanged(() => WorkOrderHistoryId);
                }
            }
        }
            
        /// <summary>
        /// Sent as EfhId to the report form. Together with WorkOrderHistoryId and
        /// ReportEformStatusId, it decides IsReportFormHistoryComplete once during initialisation.
        /// </summary>
        public string WorkOrderHistoryEFhId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.WorkOrderHistoryEFhId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderHistoryEFhId, value))
                    {
                        Entity.WorkOrderHistoryEFhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderHistoryEFhId);
                }
            }
        }
            
        public bool? ReportEformInDraft
        {
            get
            {
                return 
                    Entity == null ? default(bool?) : Entity.ReportEformInDraft;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportEformInDraft, value))
                    {
                        Entity.ReportEformInDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportEformInDraft);
                }
            }
        }
            
        /// <summary>
        /// Read twice: once in OnInitialised for IsReportFormHistoryComplete, and again in
        /// ViewReportEform to choose view mode. The open mode follows the current value, while the
        /// completion flag keeps the value seen at initialisation.
        /// </summary>
        public string ReportEformStatusId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ReportEformStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportEformStatusId, value))
                    {
                        Entity.ReportEformStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportEformStatusId);
                }
            }
        }
            
        public string ReportEformStatusName
        {
            get
            {
                return 
                    Entity == null ? null : Entity.ReportEformStatusName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportEformStatusName, value))
                    {
                        Entity.ReportEformStatusName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportEformStatusName);
                }
            }
        }
            
        public int? LinkedHazoccCount
        {
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.LinkedHazoccCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedHazoccCount, value))
                    {
                        Entity.LinkedHazoccCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LinkedHazoccCount);
                }
            }
        }
            
        /// <summary>
        /// Both requisition commands read this in their can-execute checks. Neither this setter nor
        /// the mapped-count setter below raises CanExecuteChanged on those commands.
        /// </summary>
        public bool? ServiceRequisitionRequired
        {
            get
            {
                return 
                    Entity == null ? default(bool?) : Entity.ServiceRequisitionRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceRequisitionRequired, value))
                    {
                        Entity.ServiceRequisitionRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceRequisitionRequired);
                }
            }
        }
            
        /// <summary>
        /// A null or zero count keeps ViewLinkRequisitionCommand disabled even when a requisition
        /// is required.
        /// </summary>
        public int? ServiceRequisitionMappedCount
        {
            get
            {
                return 
                    Entity == null ? default(int?) : Entity.ServiceRequisitionMappedCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceRequisitionMappedCount, value))
                    {
                        Entity.ServiceRequisitionMappedCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceRequisitionMappedCount);
                }
            }
        }
            
        /// <summary>
        /// Only the accident reports dialog uses this, where it is sent as PmsLibraryJobId.
        /// </summary>
        public string PMSLibraryJobId
        {
            get
            {
                return 
                    Entity == null ? null : Entity.PMSLibraryJobId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PMSLibraryJobId, value))
                    {
                        Entity.PMSLibraryJobId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PMSLibraryJobId);
                }
            }
        }

        /// <summary>
        /// This is invoked through RaiseIsCheckedChanged when the checked state changes. Cleanup
        /// sets it to null, so a list that still holds this item stops being notified.
        /// </summary>
        public Action IsCheckedChanged;
        /// <summary>
        /// This runs only after a requisition mapping has been saved successfully, through
        /// RefreshList, so the owning list can reload.
        /// </summary>
        public Action RefreshListAfterLinkAction;

        /// <summary>
        /// Not derived in OnInitialised; callers set and read it through IsAlreadyMapped.
        /// </summary>
        private bool _isAlreadyMapped = false;
        private bool _isChecked = false;

        /// <summary>
        /// These two fields and _isDue are the three due-state flags. All start false, and a first
        /// run of OnInitialised sets exactly one of them to true through the public setters.
        /// </summary>
        private bool _isOverDueVisible = false;
        private bool _isOverduePeriodVisible = false;

        /// <summary>
        /// Holds one WorkOrderRankViewModel per rank-hour row of the entity. OnInitialised creates
        /// the collection if needed, empties it and refills it.
        /// </summary>
        private SpecialisedObservableCollection<WorkOrderRankViewModel> _rankHourDetails;

        private bool _isDue = false;

        private string _interval;
        private bool _isCBMTriggeredJob = false;
       
        /// <summary>
        /// Created in InitialiseMappedJsa, updated with the vessel by SetVesselDetails and cleaned
        /// up and dropped in Cleanup. All three go through this field rather than the MappedJsa
        /// property.
        /// </summary>
        private MappedJsaCalloutViewModel _mappedJsa;
        private bool _hasRoundsJobIcon = false;

        /// <summary>
        /// The vessel is not part of the entity. This field is filled by SetVesselDetails or the
        /// VesselId setter and is read by the VOI dialog, the reopen history, off-hire, stop-work
        /// and requisition requests. When it is blank, GetReopenHistoryDetailsAsync skips its
        /// service call.
        /// </summary>
        private string _vesselId;
        private string _vesselName;

        private bool _isPlanned = false;
        /// <summary>
        /// Has no public setter; the read-only IsPostponememtWO exposes it, and OnInitialised
        /// writes it directly.
        /// </summary>
        private bool _isPostponementWO = false;
        private bool _isRescheduled = false;
        private bool _isPlannedOrRescheduled = false;
        private string _rescheduleReqNoAndStatus;

        private bool _isRunningHrsRangeWorkOrder = false;
        private bool _isCalendarRangeWorkOrder = false;
        private bool _isInRangeWorkOrder = false;
        private bool _isTriggeredJob = false;

        private bool _isCocRequired = false;
        private KPI _cocStatusKPI;
        /// <summary>
        /// The tooltip text is assigned straight to this field in OnInitialised, and no change
        /// notification is raised for it, unlike the KPI set just before it.
        /// </summary>
        private string _cocStatusTooltip;

        private bool _isFlagRequired = false;
        private KPI _flagStatusKPI;
        private string _flagStatusTooltip;

        private bool _hasRescheduleWorkOrderViaMocLinked = false;
        private KPI _hseRiskFactorStatus;
        private string _hseStatusDescription;
        private bool _isShowReopenComment = false;
        private ReportWorkDoneReopenDetailViewModel _defectReopenDetails;
        private SpecialisedObservableCollection<ComponentAlternativeNumberResponseViewModel> _alternativeNumberDetail;
        private bool _isVisibleAlternativeNumber;
        private KPI _maxRiskColor;
        /// <summary>
        /// A plain List rather than an observable collection, so rows are never added in place. The
        /// whole list is replaced and announced through LinkedBreakInList.
        /// </summary>
        private List<BreakInHeaderResponseViewModel> _linkedBreakInList;
        private bool _offhireVCalloutIsOpen;
        /// <summary>
        /// Overwritten by the IsShipWorkOrder getter on every read. _isDefect is handled the same
        /// way by IsDefect.
        /// </summary>
        private bool _isShipWorkOrder;
        private bool _isDefect;
        private string _componentAlternativeNumberDisplayText;
        /// <summary>
        /// Cleared at the start of each stop-work fetch, and the fetched result is written through
        /// PreviousStopWorkDetails.
        /// </summary>
        private COWJobStopWorkDetailRes _previousStopWorkDetails;
        private bool _reportEformMappedToJob = false;
        private bool _isReportFormHistoryComplete = false;

        /// <summary>
        /// Unlike the other two constructors, this one runs OnInitialised, so only items built this
        /// way get derived flags, rank rows and a JSA callout. isStartMarkingDirty goes to the base
        /// constructor and is not read anywhere else here.
        /// </summary>
        public WorkBasketDetailResponseViewModel(WorkBasketDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This derives every display flag from the entity. Entity must be set before this runs,
        /// because Entity.WorkOrderRankHourDetails is read without a null check. Several backing
        /// fields are assigned directly and then announced by hand, so their public setters, and
        /// any side effects in them, are skipped on purpose.
        /// </summary>
        private void OnInitialised()
        {
            // The collection is reused if it already exists. It is emptied first so that running
            // this again does not duplicate the rank rows.
            if (RankHourDetails == null)
            {
                RankHourDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>();
            }

            RankHourDetails.Cleanup();

            // A null or empty list from the entity leaves RankHourDetails empty rather than null.
            if(Entity.WorkOrderRankHourDetails != null && Entity.WorkOrderRankHourDetails.Any())
            {
                // Each entity rank row is wrapped with this item's navigation context. ToList
                // materialises the projection, so AddRange receives a fixed list and the rows are
                // created once.
                RankHourDetails.AddRange(Entity.WorkOrderRankHourDetails
                    .Select(x => new WorkOrderRankViewModel(x, NavigationContext)).ToList());
            }

            // Exactly one of the three due-state flags is set. A date before today but on or after
            // the first of the current month shows as overdue. For example, with today as 15
            // March, a due date of 3 March sets IsOverDueVisible, and a due date of 28 February
            // sets IsOverduePeriodVisible. Only the date part is compared, so a due time earlier
            // today still counts as due.
            if (DueDate.HasValue && DueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)
                && DueDate.Value.Date < DateTime.Now.Date)
            {
                // These assignments go through the public setters, so each flag raises its own
                // change notification here. The reschedule and range flags further down set fields
                // and raise the changes by hand instead.
                IsOverDueVisible = true;
            }
            else if (DueDate.HasValue && DueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                // Any due date before the first day of the current month lands here, however old
                // it is.
                IsOverduePeriodVisible = true;
            }
            else
            {
                // This covers today, any future date and a missing DueDate. A work order with no
                // due date is therefore shown as due, never as overdue.
                IsDue = true;
            }

            // The null or whitespace check keeps an empty indication type from matching the enum
            // key.
            IsCBMTriggeredJob = !string.IsNullOrWhiteSpace(WorkOrderIndicationTypeId) && WorkOrderIndicationTypeId ==
                EnumsHelper.GetKeyValue(WorkOrderIndicationType.CMBTriggered);

            // Nulls interpolate as empty text. For example, Frequency 500 with short code H gives
            // "500H", a null Frequency gives just the code, and both null give an empty string.
            Interval = $"{Frequency}{FrequencyTypeShortCode}";

            // With no RescheduleType, all five reschedule flags keep their false defaults and no
            // change is raised for them.
            if (!string.IsNullOrWhiteSpace(RescheduleType))
            {
                // Each comparison checks RescheduleType against the enum's key value with ordinary
                // string equality, which is exact and case-sensitive.
                _isPlanned = RescheduleType == EnumsHelper.GetKeyValue(ViewModel.Data.Enumerations.RescheduleType.PlannedFor);
                RaisePropertyChanged(() => IsPlanned);

                _isPostponementWO = RescheduleType == EnumsHelper.GetKeyValue(ViewModel.Data.Enumerations.RescheduleType.PostponeWorkOrder);
                // The notification uses the property's own spelling, IsPostponememtWO, so bindings
                // must use that name.
                RaisePropertyChanged(() => IsPostponememtWO);

                // Three different reschedule kinds are treated as one "rescheduled" state for
                // display.
                _isRescheduled = RescheduleType == EnumsHelper.GetKeyValue(ViewModel.Data.Enumerations.RescheduleType.Reschedule) ||
                                       RescheduleType == EnumsHelper.GetKeyValue(ViewModel.Data.Enumerations.RescheduleType.ReportPerformance)
                                       || RescheduleType == EnumsHelper.GetKeyValue(ViewModel.Data.Enumerations.RescheduleType.PostponeViaMOC);
                RaisePropertyChanged(() => IsRescheduled);

                // Example: a RescheduleType equal to the Triggered key sets only IsTriggeredJob
                // among the four kind flags, and then IsPlannedOrRescheduled below. A
                // PostponeViaMOC key sets IsRescheduled instead.
                _isTriggeredJob = RescheduleType == EnumsHelper.GetKeyValue(ViewModel.Data.Enumerations.RescheduleType.Triggered);
                RaisePropertyChanged(() => IsTriggeredJob);

                // Any non-blank RescheduleType sets this, even one that matches none of the known
                // kinds above.
                _isPlannedOrRescheduled = true;
                RaisePropertyChanged(() => IsPlannedOrRescheduled);
            }

            // The label always starts with Status and gets at most one number added after a single
            // space.
            _rescheduleReqNoAndStatus = Status;

            // The reschedule request number is used only while the reschedule has not reached
            // WorkComplete. Once it has, or when there is no reschedule number, RequestNumber is
            // used instead if it is present. If neither applies, the label is Status alone, and it
            // stays null if Status is null and no number is added.
            if ((string.IsNullOrWhiteSpace(RescheduleStatus)
                || (!string.IsNullOrWhiteSpace(RescheduleStatus)
                && RescheduleStatus != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.WorkComplete)))
                && !string.IsNullOrWhiteSpace(RescheduleRequestNumber))
            {
                // Worked example: Status "Open", a blank RescheduleStatus and
                // RescheduleRequestNumber "R-12" give "Open R-12". If RescheduleStatus equals the
                // WorkComplete key and RequestNumber is "Q-3", the label is "Open Q-3". A null
                // Status with a number gives a label that starts with the space.
                _rescheduleReqNoAndStatus = _rescheduleReqNoAndStatus + " " + RescheduleRequestNumber;
            }
            else if(!string.IsNullOrWhiteSpace(RequestNumber))
            {
                _rescheduleReqNoAndStatus = _rescheduleReqNoAndStatus + " " + RequestNumber;
            }

            // Raised every time, even when the label is just Status.
            RaisePropertyChanged(() => RescheduleReqNoAndStatus);

            // Both range checks use JobIntervalTypeId. FrequencyTypeId is used separately in
            // NavigateRescheduleHistory.
            _isRunningHrsRangeWorkOrder = !string.IsNullOrWhiteSpace(JobIntervalTypeId) &&
           JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.LastCompletionPlusRange);
            RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder);

            _isCalendarRangeWorkOrder = !string.IsNullOrWhiteSpace(JobIntervalTypeId) &&
                JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarDayPlusRange);
            RaisePropertyChanged(() => IsCalendarRangeWorkOrder);

            // This must be computed after both range flags, because it is their OR.
            _isInRangeWorkOrder = _isCalendarRangeWorkOrder || _isRunningHrsRangeWorkOrder;
            RaisePropertyChanged(() => IsInRangeWorkOrder);

            //Coc Status KPI
            if (!string.IsNullOrWhiteSpace(DwcId) && !string.IsNullOrWhiteSpace(DalIdCocStatus) &&
                (DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Yes) || DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.IssueLater)))
            {
                // CoC is flagged only when a DwcId exists and the status is Yes or IssueLater. Any
                // other status leaves IsCocRequired false, CocStatusKPI at its enum default and
                // the tooltip null.
                _isCocRequired = true;
                RaisePropertyChanged(() => IsCocRequired);

                // Yes means class action is still awaited and is shown in orange. IssueLater is
                // shown as issued, in green.
                if (DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Yes))
                {
                    CocStatusKPI = KPI.Orange;
                    _cocStatusTooltip = "Awaiting Class Notification/Update";
                }
                else
                {
                    CocStatusKPI = KPI.Green;
                    _cocStatusTooltip = "CoC Issued";
                }
            }

            //FlagStatusKPI
            if (!string.IsNullOrWhiteSpace(DwcId) && !string.IsNullOrWhiteSpace(DalIdFlagStatus) &&
                (DalIdFlagStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Yes) || DalIdFlagStatus == EnumsHelper.GetKeyValue(DefectCocStatus.IssueLater)))
            {
                // The flag status is tested against the same DefectCocStatus keys as the CoC
                // status, with the same split: Yes shows orange as awaiting, and IssueLater shows
                // green as issued.
                _isFlagRequired = true;
                RaisePropertyChanged(() => IsFlagRequired);

                if (DalIdFlagStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Yes))
                {
                    FlagStatusKPI = KPI.Orange;
                    _flagStatusTooltip = "Awaiting Flag Notification/Update";
                }
                else
                {
                    FlagStatusKPI = KPI.Green;
                    _flagStatusTooltip = "Dispensation/Equivalence Issued";
                }
            }

            // Status is compared with the enum description text, not a key. Type is compared with
            // the literal "DEF", so both must match exactly, including case.
            if (!string.IsNullOrWhiteSpace(Status) &&
                Status.Equals(EnumsHelper.GetDescription(DefectWorkOrderStatus.AwaitingVerification)) &&
                !string.IsNullOrWhiteSpace(Type) && Type.Equals("DEF"))
            {
                _isShowReopenComment = true;
                RaisePropertyChanged(() => IsShowReopenComment);
            }

            // This must run after the entity is set. An HseMaxRisk outside 1 to 5 leaves the HSE
            // status and description unset.
            SetHseRiskStatusAndDescription();

            // Any non-blank MocId counts; the id itself is not checked.
            _hasRescheduleWorkOrderViaMocLinked = !string.IsNullOrWhiteSpace(MocId);
            RaisePropertyChanged(() => HasRescheduleWorkOrderViaMocLinked);

            // A count of 0 or 1, or a null count, shows the single alternative number directly.
            // Two or more show "Multiple" and make the detail callout available.
            _isVisibleAlternativeNumber = AlternativeNoCount != null && AlternativeNoCount > 1;
            RaisePropertyChanged(() => IsVisibleAlternativeNumber);

            if (_isVisibleAlternativeNumber)
            {
                // Example: an AlternativeNoCount of 3 shows "Multiple". A count of 1 with
                // ComponentAlternativeNumber "A1" shows "A1".
                _componentAlternativeNumberDisplayText = "Multiple";
            }
            else
            {
                _componentAlternativeNumberDisplayText = ComponentAlternativeNumber;
            }

            RaisePropertyChanged(() => ComponentAlternativeNumberDisplayText);

            // This goes through the HasRoundsJobIcon setter, which raises its notification.
            CheckHasRoundsJobIcon();

            // The JSA callout is created only once per instance. A second initialisation keeps the
            // existing one.
            InitialiseMappedJsa();

            // MaxRiskFactor is cast only after its null check. Without MaxRiskFactorRatId,
            // MaxRiskColor stays at its default even when a factor is present.
            if(!string.IsNullOrWhiteSpace(MaxRiskFactorRatId) && MaxRiskFactor != null)
            {
                // Example: a MaxRiskFactor of 4 with a non-blank MaxRiskFactorRatId gives
                // KPI.Orange through GetRiskColor, and the MaxRiskColor setter announces it.
                MaxRiskColor = GetRiskColor((int)MaxRiskFactor);
            }

            // Both the required flag and a parent template id are needed. A required form with no
            // template id is not treated as mapped.
            _reportEformMappedToJob = ReportEformRequired != null && ReportEformRequired.Value == true 
                && !string.IsNullOrWhiteSpace(ParentReportEformEtpId);
            RaisePropertyChanged(() => ReportEformMappedToJob);

            // This is raised here because IsShipWorkOrder has no setter and is computed on read
            // from WorkOrderStatusId.
            RaisePropertyChanged(() => IsShipWorkOrder);

            // A report form counts as complete only when the history ids and the status id are all
            // present and the status is Completed.
            _isReportFormHistoryComplete = !string.IsNullOrWhiteSpace(WorkOrderHistoryId) 
                && !string.IsNullOrWhiteSpace(WorkOrderHistoryEFhId) 
                && !string.IsNullOrWhiteSpace(ReportEformStatusId) 
                && ReportEformStatusId == EnumsHelper.GetKeyValue(ReportEformStatus.Completed);
            RaisePropertyChanged(() => IsReportFormHistoryComplete);
        }

        /// <summary>
        /// This is recalculated on every read, so it always follows the current WorkOrderStatusId.
        /// </summary>
        public bool IsShipWorkOrder
        {
            get
            {
                return _isShipWorkOrder = WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Completed);
            }
        }

        /// <summary>
        /// Like IsShipWorkOrder, this is computed on each read from WorkOrderIndicationTypeId.
        /// Unlike it, OnInitialised raises no change notification for IsDefect.
        /// </summary>
        public bool IsDefect
        {
            get
            {
                return _isDefect = WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect);
            }
        }

        /// <summary>
        /// Each command in this class is created on first read and cached in its field. Cleanup
        /// sets the fields to null, so a read after Cleanup builds a new command.
        /// </summary>
        private RelayCommand _navigateRescheduleHistoryCommand;
        public RelayCommand NavigateRescheduleHistoryCommand
        {
            get { return _navigateRescheduleHistoryCommand ?? (_navigateRescheduleHistoryCommand = new RelayCommand(() => NavigateRescheduleHistory())); }
        }

        private RelayCommand _viewVOIRatingDetailsCommand;
        public RelayCommand ViewVOIRatingDetailsCommand
        {
            get { return _viewVOIRatingDetailsCommand ?? (_viewVOIRatingDetailsCommand = new RelayCommand(() => ViewVOIRatingDetails())); }
        }

        /// <summary>
        /// Invokes the attached list callback, if any. After Cleanup the callback is null, so this
        /// does nothing.
        /// </summary>
        private void RaiseIsCheckedChanged()
        {
            if (IsCheckedChanged != null)
            {
                IsCheckedChanged();
            }
        }

        /// <summary>
        /// Defect items open the defect reschedule history keyed by DwoId. All other items open the
        /// planned-maintenance reschedule detail keyed by WorkOrderId.
        /// </summary>
        private void NavigateRescheduleHistory()
        {
            if(!string.IsNullOrWhiteSpace(WorkOrderIndicationTypeId) && WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect))
            {
                VMService.ModuleNavigationService.DefectManager.NavigateDefectRescheduleHistory(NavigationContext, DwoId);
            }
            else
            {
                // The Run, Hrs and Week frequency types are all passed as hours-range. Any other
                // or missing FrequencyTypeId is passed as false.
                var isHoursRangeWorkOrder = FrequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Run)
                    || FrequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Hrs)
                    || FrequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Week);
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, WorkOrderId, null, true, isHoursRangeWorkOrder, MocId);
            }
        }  

        #region Mapped Jsa

        /// <summary>
        /// This passes WorkOrderId and the JSA flags as they are at the time it runs. Later changes
        /// to those properties do not reach an existing callout.
        /// </summary>
        private void InitialiseMappedJsa()
        {
            if (_mappedJsa == null)
            {
                // The vessel id and name are not passed here. SetVesselDetails supplies them to
                // the callout afterwards, and a vessel set through the VesselId property never
                // reaches it.
                MappedJsa = new MappedJsaCalloutViewModel(NavigationContext, WorkOrderId, null, MappedJsaId, JsaRequired, JsaPermitRequired, false);
            }
        }

        #endregion

        #region public Methods

        /// <summary>
        /// The callout receives the vessel details only if it already exists. OnInitialised creates
        /// it, so calling this before initialisation stores the values here alone.
        /// </summary>
        public void SetVesselDetails(string vesselId, string vesselName)
        {
            // These fields back VesselId and VesselName but are written directly, so neither
            // property raises a change notification here.
            _vesselId = vesselId;
            _vesselName = vesselName;

            if (_mappedJsa != null)
            {
                _mappedJsa.VesselId = _vesselId;
                _mappedJsa.VesselName = _vesselName;
            }
        }

        #endregion

        #region Private Methods

        private void CheckHasRoundsJobIcon()
        {
            // Goes through the HasRoundsJobIcon setter, so the notification is raised there. A
            // blank indication type gives false without comparing.
            HasRoundsJobIcon = !string.IsNullOrWhiteSpace(WorkOrderIndicationTypeId)
                && WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Ronds);
        }

        /// <summary>
        /// Any earlier pending request sharing this instance's token is released before a new token
        /// is taken. A cancelled call leaves defectDetails null, so no dialog opens.
        /// </summary>
        private async Task ViewVOIRatingDetailsAsync()
        {
            EvraTo.Contracts.Custom.DefectManager.DefectWorkOrder defectDetails = null;
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // Busy is raised before the await and always lowered in finally. An exception other
            // than cancellation therefore still clears busy before it leaves this method.
            AddIsBusy();
            try
            {
                // DwoId is sent as it is. The defect work order that comes back becomes the
                // dialog's template view model below.
                defectDetails = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(DwoId,token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            // This is reached only after the busy indicator has been removed, so the dialog opens
            // without the busy state.
            if (defectDetails != null)
            {
                // The VOI dialog is told the defect manager is the source, with the defect work
                // order id as the source key and the vessel taken from _vesselId at this moment.
                var param = new EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter()
                {
                    VesselId = _vesselId,
                    SourcePrimaryKeyId = DwoId,
                    ModuleId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VOISource.DefectManager),
                    TemplateViewModel = new DefectWorkOrderViewModel(defectDetails, NavigationContext, false)
                };

                VMService.ModuleNavigationService.Common.NavigateViewVOIRatingDetailsDialogView(NavigationContext, param);
            }
        }
       
        /// <summary>
        /// Levels 3 and 4 share the yellow KPI and differ only in description text. There is no
        /// else branch, so any other value keeps whatever status was set before.
        /// </summary>
        private void SetHseRiskStatusAndDescription()
        {
            // Example: an HseMaxRisk of 4 gives KPI.Yellow with the medium-to-high description. A
            // value of 6, 0 or null matches no branch, so the status and description stay null or
            // at their defaults after a first run.
            if (HseMaxRisk != null && HseMaxRisk == 1)
            {
                // Status and description are assigned through their public setters, so each raises
                // its own change notification.
                HseRiskFactorStatus = KPI.DarkGreen;
                HseStatusDescription = "1. Low Risk : Acceptable";
            }
            else if (HseMaxRisk != null && HseMaxRisk == 2)
            {
                HseRiskFactorStatus = KPI.Green;
                HseStatusDescription = "2. Low to Medium : Acceptable - Action should be considered";
            }
            else if (HseMaxRisk != null && HseMaxRisk == 3)
            {
                HseRiskFactorStatus = KPI.Yellow;
                HseStatusDescription = "3. Medium Risk : Action required";
            }
            else if (HseMaxRisk != null && HseMaxRisk == 4)
            {
                HseRiskFactorStatus = KPI.Yellow;
                HseStatusDescription = "4. Medium to High : Action required";
            }
            else if (HseMaxRisk != null && HseMaxRisk == 5)
            {
                HseRiskFactorStatus = KPI.Orange;
                HseStatusDescription = "5. High Risk : Unacceptable";
            }
        }

        private RelayCommand _showReopenDetailsCommand;
        public RelayCommand ShowReopenDetailsCommand
        {
            get { return _showReopenDetailsCommand ?? (_showReopenDetailsCommand = new RelayCommand(() => ShowReopenDetails())); }
        }

        /// <summary>
        /// Without both a vessel id and a DwoId, no request is made and the existing
        /// DefectReopenDetails is left as it is. SetVesselDetails must therefore run first.
        /// </summary>
        private async Task GetReopenHistoryDetailsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // The previous token is released before a new one is created for this request. Busy
            // was already raised above and is lowered in finally.
            var token = CreateCurrentCancelationToken();
            ReportWorkDoneReopenDetail response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(DwoId))
                {
                    response = await VMService.DataService.SSDefectManagerAPI.GetReportWorkDoneLastReopenDetail(_vesselId, DwoId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // Reached only with a response. A skipped, empty or cancelled fetch keeps
                // DefectReopenDetails null, so the next ShowReopenDetails tries again.
                DefectReopenDetails = new ReportWorkDoneReopenDetailViewModel(response, NavigationContext, false);
            }
        }

        private RelayCommand _showAlternativeNumberTypeCommand;
        public RelayCommand ShowAlternativeNumberTypeCommand
        {
            get { return _showAlternativeNumberTypeCommand ?? (_showAlternativeNumberTypeCommand = new RelayCommand(() => ShowAlternativeNumberType())); }
        }

        /// <summary>
        /// Details are fetched only once. After a successful or empty load the collection exists,
        /// so later clicks reuse it, but an empty result is fetched again because the Any() check
        /// fails.
        /// </summary>
        private void ShowAlternativeNumberType()
        {
            if (AlternativeNumberDetail == null || !AlternativeNumberDetail.Any())
            {
                // The returned task is not awaited, so the command returns at once and the
                // collection is assigned when the fetch finishes.
                GetAlternativeNumberDetail();
            }
        }

        /// <summary>
        /// AlternativeNumberDetail is always replaced, with an empty collection when there is no
        /// ComponentId, the call returns nothing, or the call is cancelled.
        /// </summary>
        private async Task GetAlternativeNumberDetail()
        {
            // Busy is raised even when there is no ComponentId, and it is lowered in finally
            // either way.
            AddIsBusy();
            List<ComponentAlternativeNumberResponse> response = null;
            ComponentAlternativeNumberRequest request = GetComponentAlternativeNumberRequest();
            try
            {
                if(request != null)
                {
                    response = await VMService.DataService.PMSComponentAPI.GetAlternativeNumberDetail(request, GetCurrentCancellationToken());
                }
            }
            catch(OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if(response != null && response.Any())
            {
                // Example: three response rows give a collection of three view models. A null or
                // empty response gives an empty collection, which the Any check in
                // ShowAlternativeNumberType treats as not yet loaded.
                AlternativeNumberDetail = new SpecialisedObservableCollection<ComponentAlternativeNumberResponseViewModel>(NavigationContext,
                    response.Select(r => new ComponentAlternativeNumberResponseViewModel(r, NavigationContext)));
            }
            else
            {
                AlternativeNumberDetail = new SpecialisedObservableCollection<ComponentAlternativeNumberResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// A blank ComponentId gives a null request, and the service is then not called.
        /// </summary>
        private ComponentAlternativeNumberRequest GetComponentAlternativeNumberRequest()
        {
            if(!string.IsNullOrWhiteSpace(ComponentId))
            {
                return new ComponentAlternativeNumberRequest()
                {
                    PtrId = ComponentId
                };
            }
            return null;
        }

        /// <summary>
        /// Factors 1 and 2 give green, 3 and 4 orange, and 5 and 6 red. Any other value, including
        /// 0 or a negative number, falls back to green.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            // The scale differs from SetHseRiskStatusAndDescription. For example, a MaxRiskFactor
            // of 6 gives KPI.Red here, while an HseMaxRisk of 6 produces no HSE status at all.
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Green;
                case 3:
                case 4:
                    return KPI.Orange;
                case 5:
                case 6:
                    return KPI.Red;
                default:
                    return KPI.Green;
            }
        }

        private RelayCommand _requiredCertificatesAndTrainingCommand;
        public RelayCommand RequiredCertificatesAndTrainingCommand
        {
            get { return _requiredCertificatesAndTrainingCommand ?? (_requiredCertificatesAndTrainingCommand = new RelayCommand(() => RequiredCertificatesAndTraining())); }
        }

        private RelayCommand _requiredToolsAndJigsCommand;
        public RelayCommand RequiredToolsAndJigsCommand
        {
            get { return _requiredToolsAndJigsCommand ?? (_requiredToolsAndJigsCommand = new RelayCommand(() => RequiredToolsAndJigs())); }
        }

        /// <summary>
        /// This and RequiredCertificatesAndTraining build the same parameter set and differ only in
        /// the dialog they open.
        /// </summary>
        private void RequiredToolsAndJigs()
        {
            // VesselId here is the property, which reads the same field that SetVesselDetails
            // writes.
            var navigationParam = new PMSNavigationParameter()
            {
                JobId = JobId,
                JobType = JobTypeDescription,
                SystemAreaId = SystemAreaId,
                VesselId = VesselId,        
                ScheduleTaskId = ScheduleTaskId,
                JobName = JobName
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMappedToolsAndJigsDialog(NavigationContext, navigationParam);
        }

        private void RequiredCertificatesAndTraining()
        {
            var navigationParam = new PMSNavigationParameter()
            {
                JobId = JobId,
                JobType = JobTypeDescription,
                SystemAreaId = SystemAreaId,
                VesselId = VesselId,
                ScheduleTaskId = ScheduleTaskId,
                JobName = JobName
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMappedCertificatesDialog(NavigationContext, navigationParam);
        }

        private RelayCommand _getLinkedOffHireDetailsCommand;
        public RelayCommand GetLinkedOffHireDetailsCommand
        {
            get { return _getLinkedOffHireDetailsCommand ?? (_getLinkedOffHireDetailsCommand = new RelayCommand(() => GetLinkedOffHireDetails())); }
        }

        /// <summary>
        /// The list is loaded only when it is empty or missing, so the callout shows cached data
        /// after the first successful load.
        /// </summary>
        private void GetLinkedOffHireDetails()
        {
            if(LinkedBreakInList == null || !LinkedBreakInList.Any())
            {
                // The task is not awaited. Each call releases the previous call's token before it
                // takes its own.
                GetLinkedOffHireDetailsAsync();
            }
        }

        private async Task GetLinkedOffHireDetailsAsync()
        {
            // With no WorkOrderId nothing happens, and the busy indicator is never raised.
            if(!string.IsNullOrWhiteSpace(WorkOrderId))
            {
                // Busy is raised only inside this branch, so a blank WorkOrderId leaves the busy
                // count untouched.
                AddIsBusy();
                // The old list is cleared through the backing field, so no change notification is
                // raised until the new list is assigned.
                if(_linkedBreakInList != null)
                {
                    _linkedBreakInList.Clear();
                    _linkedBreakInList = null;
                }

                VesModuleAssociationDetail request = GetVesModuleAssociationRequest();

                List<BreakInHeaderResponse> response = null;
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                try
                {
                    response = await VMService.DataService.SSMarineAPI.GetLinkedBreakInPassageDetails(request, token);
                }
                catch(OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty or cancelled response leaves LinkedBreakInList null, so the next open
                // tries the load again.
                if(response != null && response.Any())
                {
                    // Each row is given CloseOffHireVCalout so it can close the callout itself.
                    LinkedBreakInList = new List<BreakInHeaderResponseViewModel>(response.Select(x => new BreakInHeaderResponseViewModel(x, NavigationContext)
                    {
                        CloseOffHireVCaloutAction = CloseOffHireVCalout
                    }));
                }
            }
        }

        /// <summary>
        /// The query asks for break-in records linked to this work order, with the work order as
        /// the source and IsSource set to false.
        /// </summary>
        private VesModuleAssociationDetail GetVesModuleAssociationRequest()
        {
            // VesId comes from _vesselId at call time, and SourceId is the current WorkOrderId.
            return new VesModuleAssociationDetail()
            {
                VesId = _vesselId,
                RelatedId = null,
                SourceId = WorkOrderId,
                RelatedTo = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.BreakIn),
                SourceName = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.WorkOrderSchedule),
                AssociationTypeId = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.LinkedBreakIn),
                IsSource = false
            };
        }

        private RelayCommand _navigateToWorkPlanningCommand;
        public RelayCommand NavigateToWorkPlanningCommand
        {
            get { return _navigateToWorkPlanningCommand ?? (_navigateToWorkPlanningCommand = new RelayCommand(() => NavigateToWorkPlanning())); }
        }

        private void NavigateToWorkPlanning()
        {
            // The menu item always targets the vessel work basket, identified by the current
            // VesselId.
            var navigationParam = new PlannedMaintenanceStartParameter
            {
                MenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.VesselWorkBasket,
                    Identifier = VesselId
                }
            };

            // A work order that is already in work planning is opened by its job number. Otherwise
            // the view is filtered to this work order and its due date.
            if (!string.IsNullOrWhiteSpace(WorkPlanningId))
            {
                navigationParam.WorkPlanningJobNumber = WorkPlanningJobNumber;

            }
            else
            {
                // WorkOrderId and the date range are set only in this branch. The job-number
                // branch leaves them unset.
                navigationParam.WorkOrderId = WorkOrderId;
                // With no DueDate, start and end both become today at midnight, giving a
                // single-day range.
                navigationParam.StartDate = DueDate.HasValue ? DueDate : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                // Example: a DueDate of 10 April at 14:30 is passed unchanged, time included, as
                // both start and end. Only the fallback for a missing DueDate is cut to midnight.
                navigationParam.EndDate = DueDate.HasValue ? DueDate : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            }

            // Unlike the other navigations in this class, this call takes no NavigationContext.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningView(navigationParam);
        }

        /// <summary>
        /// PreviousStopWorkDetails is cleared first, so a skipped or cancelled call leaves it null
        /// rather than showing details from an earlier item.
        /// </summary>
        private async Task GetCOWJobPreviousStopWorkDetails()
        {
            PreviousStopWorkDetails = null;

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            COWJobStopWorkDetailReq request = new COWJobStopWorkDetailReq()
            {
                PpwId = WorkPlanningId,
                VesselId = _vesselId,
                SourceId = WorkOrderId,
                SourceTypeId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.WorkPlanningSource.WorkOrder)
            };

            // Busy is raised after the token is taken and lowered in finally, whatever the
            // outcome.
            AddIsBusy();
            try
            {
                // The call needs a WorkOrderId as SourceId. A null WorkPlanningId is still sent.
                if (request != null && !string.IsNullOrWhiteSpace(request.SourceId))
                {
                    // The result goes through the PreviousStopWorkDetails setter, which raises its
                    // change. A null result leaves the property null.
                    PreviousStopWorkDetails = await VMService.DataService.VesselPMSService.GetCOWJobPreviousStopWorkDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private RelayCommand _showCOWPreviouslyWorkStoppedDetailsCommand;
        public RelayCommand ShowCOWPreviouslyWorkStoppedDetailsCommand
        {
            get { return _showCOWPreviouslyWorkStoppedDetailsCommand ?? (_showCOWPreviouslyWorkStoppedDetailsCommand = new RelayCommand(() => ShowCOWPreviouslyWorkStoppedDetails())); }
        }

        private RelayCommand _viewReportEformCommand;
        public RelayCommand ViewReportEformCommand
        {
            get { return _viewReportEformCommand ?? (_viewReportEformCommand = new RelayCommand(() => ViewReportEform())); }
        }

        private void ViewReportEform()
        {
            // The form opens read-only when it has no status yet or is already Completed. Any
            // other status opens it for editing.
            var navigationParam = new EformNavigationParameter()
            {
                VesselId = VesselId,
                ComponentId = ComponentId,
                WorkOrderId = WorkOrderId,
                SelectedReportFormEtpId = ParentReportEformEtpId,
                SystemAreaId = SystemAreaId,
                ReportEformTemplateName = ReportEformTemplateName,
                EfhId = WorkOrderHistoryEFhId,
                IsViewMode = string.IsNullOrWhiteSpace(ReportEformStatusId) || ReportEformStatusId == EnumsHelper.GetKeyValue(ReportEformStatus.Completed),
                PwhId = WorkOrderHistoryId
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewReportEform(NavigationContext, navigationParam);
        }

        private RelayCommand _viewAccidentReportsCommand;
        public RelayCommand ViewAccidentReportsCommand
        {
            get { return _viewAccidentReportsCommand ?? (_viewAccidentReportsCommand = new RelayCommand(() => ViewAccidentReports())); }
        }

        private void ViewAccidentReports()
        {
            // Unlike the tools dialog, this sends ComponentId, WorkOrderId and the library job id,
            // but no JobId or JobName.
            var navigationParam = new PMSNavigationParameter()
            {
                VesselId = VesselId,
                ComponentId = ComponentId,
                WorkOrderId = WorkOrderId,
                ScheduleTaskId = ScheduleTaskId,
                PmsLibraryJobId = PMSLibraryJobId
            };
            VMService.ModuleNavigationService.Common.NavigateToViewAccidentReportsDialog(NavigationContext, navigationParam);
        }

        private RelayCommand _linkRequisitionCommand;
        public RelayCommand LinkRequisitionCommand
        {
            // The second delegate is the can-execute check, so the command stays disabled unless
            // ServiceRequisitionRequired is true.
            get { return _linkRequisitionCommand ?? (_linkRequisitionCommand = new RelayCommand(() => LinkRequisition(), () => CanLinkRequisition())); }
        }

        /// <summary>
        /// A null flag counts as not required, so the link action stays disabled.
        /// </summary>
        private bool CanLinkRequisition()
        {
            return ServiceRequisitionRequired.HasValue && ServiceRequisitionRequired.Value;
        }

        /// <summary>
        /// Linking can select several requisitions and saves finally when the dialog is confirmed.
        /// A blank WorkOrderId is sent as null.
        /// </summary>
        private LinkRequisitionParameter GetRequisitionParameters()
        {
            // In the linked-module request, the service requisition table is the source name and
            // the work order schedule table the related name. This work order is the SourceId.
            var linkedModuleRequest = new Contracts.Custom.Common.LinkedModuleDetailRequest()
            {
                SourceId = !string.IsNullOrWhiteSpace(WorkOrderId) ? WorkOrderId : null,
                SourceName = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.ServiceRequisitions),
                RelatedToName = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrderSchedule),
                AssociationTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationType.LinkedServiceRequisition),
                VesselId = _vesselId
            };

            // RefreshList is handed to the dialog as its save callback, so the dialog reports back
            // to this item, which then notifies its owning list.
            return new LinkRequisitionParameter
            {
                IsSingleSelect = false,
                IsFinalSave = true,
                VesselId = _vesselId,
                VesselName = _vesselName,
                ComponentId = ComponentId,
                PgrId = SystemAreaId,
                OnRequisitionMappingSaved = RefreshList,
                LinkedModuleRequest = linkedModuleRequest,
                OrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Service
            };
        }

        /// <summary>
        /// isSaved reports whether the mapping was saved. The owning list is refreshed only on success.
        /// </summary>
        private void RefreshList(bool isSaved)
        {
            if(isSaved && RefreshListAfterLinkAction != null)
            {
                RefreshListAfterLinkAction();
            }
        }

        private RelayCommand _viewLinkRequisitionCommand;
        public RelayCommand ViewLinkRequisitionCommand
        {
            get { return _viewLinkRequisitionCommand ?? (_viewLinkRequisitionCommand = new RelayCommand(() => ViewLinkRequisition(), () => CanViewLinkRequisition())); }
        }
      
        /// <summary>
        /// Viewing additionally needs at least one mapped requisition. A null count or a count of 0
        /// disables it.
        /// </summary>
        private bool CanViewLinkRequisition()
        {
            return ServiceRequisitionRequired.HasValue && ServiceRequisitionRequired.Value &&
                ServiceRequisitionMappedCount.HasValue && ServiceRequisitionMappedCount.Value > 0;
        }

        private void ViewLinkRequisition()
        {
            // Always opens in view mode; linking itself goes through LinkRequisition.
            var param = new EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter()
            {
                VesselId = _vesselId,
                ComponentId = ComponentId,
                SystemAreaId = SystemAreaId,
                WorkOrderId = WorkOrderId,
                ScheduleTaskId = ScheduleTaskId,
                IsViewMode = true
            };

            VMService.ModuleNavigationService.Common.NavigateViewLinkedServiceRequisitionDialogView(NavigationContext, param);
        }
      
        #endregion

        #region Cleanup

        /// <summary>
        /// Child view models that own resources are cleaned up before their references are dropped.
        /// Commands and the checked-change callback are set to null so that bound views and owning
        /// lists no longer hold this item.
        /// </summary>
        public override void Cleanup()
        {
            if (_navigateRescheduleHistoryCommand != null)
            {
                _navigateRescheduleHistoryCommand = null;
            }

            if (_mappedJsa != null)
            {
                _mappedJsa.Cleanup();
                _mappedJsa = null;
            }

            if (DefectReopenDetails != null)
            {
                DefectReopenDetails.Cleanup();
                // Goes through the property setter, so a DefectReopenDetails change notification
                // is raised during cleanup.
                DefectReopenDetails = null;
            }

            if (_alternativeNumberDetail != null)
            {
                _alternativeNumberDetail.Cleanup();
                // Cleared through the field, so no AlternativeNumberDetail notification is raised,
                // unlike DefectReopenDetails above.
                _alternativeNumberDetail = null;
            }

            if(LinkedBreakInList != null)
            {
                // Set through the property, so LinkedBreakInList raises a change.
                LinkedBreakInList = null;
            }

            if(_showAlternativeNumberTypeCommand != null)
            {
                _showAlternativeNumberTypeCommand = null;
            }

            _showReopenDetailsCommand = null;
            // After this, RaiseIsCheckedChanged does nothing, and the owning list's handler is no
            // longer reachable through this item.
            IsCheckedChanged = null;
            _viewVOIRatingDetailsCommand = null;
            _requiredCertificatesAndTrainingCommand = null;
            _requiredToolsAndJigsCommand = null;
            _getLinkedOffHireDetailsCommand = null;
            _navigateToWorkPlanningCommand = null;
            _viewReportEformCommand = null;

            if(_viewAccidentReportsCommand != null)
            {
                _viewAccidentReportsCommand = null;
            }
        }

        #endregion

        /// <summary>
        /// This setter raises its change on every assignment, even when the value is unchanged. The
        /// same holds for the plain flag properties below.
        /// </summary>
        public bool IsOverDueVisible
        {
            get { return _isOverDueVisible; }
            set
            {
                _isOverDueVisible = value;
                RaisePropertyChanged(() => IsOverDueVisible);
            }
        }

        public bool IsOverduePeriodVisible
        {
            get { return _isOverduePeriodVisible; }
            set
            {
                _isOverduePeriodVisible = value;
                RaisePropertyChanged(() => IsOverduePeriodVisible);
            }
        }

        /// <summary>
        /// OnInitialised reads this property, so a collection assigned here before a later run is
        /// reused and emptied rather than replaced.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderRankViewModel> RankHourDetails
        {
            get { return _rankHourDetails; }
            set
            {
                _rankHourDetails = value;
                RaisePropertyChanged(() => RankHourDetails);
            }
        }

        public bool IsDue
        {
            get { return _isDue; }
            set
            {
                _isDue = value;
                RaisePropertyChanged(() => IsDue);
            }
        }

        /// <summary>
        /// The public setter lets callers replace the computed interval text. OnInitialised
        /// overwrites it whenever it runs.
        /// </summary>
        public string Interval
        {
            get { return _interval; }
            set
            {
                _interval = value;
                RaisePropertyChanged(() => Interval);
            }
        }

        public bool IsCBMTriggeredJob
        {
            get { return _isCBMTriggeredJob; }
            set
            {
                _isCBMTriggeredJob = value;
                RaisePropertyChanged(() => IsCBMTriggeredJob);
            }
        }

        /// <summary>
        /// Assigning a callout here does not pass it the stored vessel details; only
        /// SetVesselDetails does that.
        /// </summary>
        public MappedJsaCalloutViewModel MappedJsa
        {
            get { return _mappedJsa; }
            set
            {
                _mappedJsa = value;
                RaisePropertyChanged(() => MappedJsa);
            }
        }

        public bool HasRoundsJobIcon
        {
            get { return _hasRoundsJobIcon; }
            set
            {
                _hasRoundsJobIcon = value;
                RaisePropertyChanged(() => HasRoundsJobIcon);
            }
        }

        /// <summary>
        /// Writes the same field as SetVesselDetails, but it neither updates the JSA callout nor
        /// raises VesselName.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        /// <summary>
        /// The public setters on the reschedule flags change the display only.
        /// IsPlannedOrRescheduled is not recomputed from them.
        /// </summary>
        public bool IsPlanned
        {
            get { return _isPlanned; }
            set
            {
                _isPlanned = value;
                RaisePropertyChanged(() => IsPlanned);
            }
        }

        public bool IsRescheduled
        {
            get { return _isRescheduled; }
            set
            {
                _isRescheduled = value;
                RaisePropertyChanged(() => IsRescheduled);
            }
        }

        public bool IsPlannedOrRescheduled
        {
            get { return _isPlannedOrRescheduled; }
            set
            {
                _isPlannedOrRescheduled = value;
                RaisePropertyChanged(() => IsPlannedOrRescheduled);
            }
        }

        /// <summary>
        /// Setting this replaces the composed label outright. Status and the request numbers are
        /// not consulted again.
        /// </summary>
        public string RescheduleReqNoAndStatus
        {
            get { return _rescheduleReqNoAndStatus; }
            set
            {
                _rescheduleReqNoAndStatus = value;
                RaisePropertyChanged(() => RescheduleReqNoAndStatus);
            }
        }

        public bool IsRunningHrsRangeWorkOrder
        {
            get { return _isRunningHrsRangeWorkOrder; }
            set
            {
                _isRunningHrsRangeWorkOrder = value;
                RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder);
            }
        }

        public bool IsCalendarRangeWorkOrder
        {
            get { return _isCalendarRangeWorkOrder; }
            set
            {
                _isCalendarRangeWorkOrder = value;
                RaisePropertyChanged(() => IsCalendarRangeWorkOrder);
            }
        }

        /// <summary>
        /// Setting IsCalendarRangeWorkOrder or IsRunningHrsRangeWorkOrder afterwards does not
        /// update this OR, which OnInitialised computes once.
        /// </summary>
        public bool IsInRangeWorkOrder
        {
            get { return _isInRangeWorkOrder; }
            set
            {
                _isInRangeWorkOrder = value;
                RaisePropertyChanged(() => IsInRangeWorkOrder);
            }
        }

        public bool IsTriggeredJob
        {
            get { return _isTriggeredJob; }
            set
            {
                _isTriggeredJob = value;
                RaisePropertyChanged(() => IsTriggeredJob);
            }
        }

        public bool IsCocRequired
        {
            get { return _isCocRequired; }
            set
            {
                _isCocRequired = value;
                RaisePropertyChanged(() => IsCocRequired);
            }
        }

        /// <summary>
        /// After OnInitialised this holds KPI.Orange or KPI.Green when CoC is required, and
        /// otherwise the enum's default value.
        /// </summary>
        public KPI CocStatusKPI
        {
            get { return _cocStatusKPI; }
            set
            {
                _cocStatusKPI = value;
                RaisePropertyChanged(() => CocStatusKPI);
            }
        }

        public bool IsFlagRequired
        {
            get { return _isFlagRequired; }
            set
            {
                _isFlagRequired = value;
                RaisePropertyChanged(() => IsFlagRequired);
            }
        }

        public KPI FlagStatusKPI
        {
            get { return _flagStatusKPI; }
            set
            {
                _flagStatusKPI = value;
                RaisePropertyChanged(() => FlagStatusKPI);
            }
        }

        public bool HasRescheduleWorkOrderViaMocLinked
        {
            get { return _hasRescheduleWorkOrderViaMocLinked; }
            set
            {
                _hasRescheduleWorkOrderViaMocLinked = value;
                RaisePropertyChanged(() => HasRescheduleWorkOrderViaMocLinked);
            }
        }

        public KPI HseRiskFactorStatus
        {
            get { return _hseRiskFactorStatus; }
            set
            {
                _hseRiskFactorStatus = value;
                RaisePropertyChanged(() => HseRiskFactorStatus);
            }
        }

        public string HseStatusDescription
        {
            get { return _hseStatusDescription; }
            set
            {
                _hseStatusDescription = value;
                RaisePropertyChanged(() => HseStatusDescription);
            }
        }

        public bool IsShowReopenComment
        {
            get { return _isShowReopenComment; }
            set
            {
                _isShowReopenComment = value;
                RaisePropertyChanged(() => IsShowReopenComment);
            }
        }

        /// <summary>
        /// ShowReopenDetails checks whether this is null before fetching, so setting it to null
        /// here makes the next click fetch again.
        /// </summary>
        public ReportWorkDoneReopenDetailViewModel DefectReopenDetails
        {
            get { return _defectReopenDetails; }
            set
            {
                _defectReopenDetails = value;
                RaisePropertyChanged(() => DefectReopenDetails);
            }
        }

        /// <summary>
        /// Setting null or an empty collection here makes the next ShowAlternativeNumberType fetch
        /// again.
        /// </summary>
        public SpecialisedObservableCollection<ComponentAlternativeNumberResponseViewModel> AlternativeNumberDetail
        {
            get { return _alternativeNumberDetail; }
            set
            {
                _alternativeNumberDetail = value;
                RaisePropertyChanged(() => AlternativeNumberDetail);
            }
        }

        public bool IsVisibleAlternativeNumber
        {
            get { return _isVisibleAlternativeNumber; }
            set
            {
                _isVisibleAlternativeNumber = value;
                RaisePropertyChanged(() => IsVisibleAlternativeNumber);
            }
        }

        public KPI MaxRiskColor
        {
            get { return _maxRiskColor; }
            set
            {
                _maxRiskColor = value;
                RaisePropertyChanged(() => MaxRiskColor);
            }
        }

        /// <summary>
        /// A null or empty list makes GetLinkedOffHireDetails load again. A non-empty list is shown
        /// as cached data.
        /// </summary>
        public List<BreakInHeaderResponseViewModel> LinkedBreakInList
        {
            get { return _linkedBreakInList; }
            set
            {
                _linkedBreakInList = value;
                RaisePropertyChanged(() => LinkedBreakInList);
            }
        }

        public string ComponentAlternativeNumberDisplayText
        {
            get { return _componentAlternativeNumberDisplayText; }
            set
            {
                _componentAlternativeNumberDisplayText = value;
                RaisePropertyChanged(() => ComponentAlternativeNumberDisplayText);
            }
        }

        public COWJobStopWorkDetailRes PreviousStopWorkDetails
        {
            get { return _previousStopWorkDetails; }
            set
            {
                _previousStopWorkDetails = value;
                RaisePropertyChanged(() => PreviousStopWorkDetails);
            }
        }

        public bool ReportEformMappedToJob
        {
            get { return _reportEformMappedToJob; }
            set
            {
                _reportEformMappedToJob = value;
                RaisePropertyChanged(() => ReportEformMappedToJob);
            }
        }

        public bool IsReportFormHistoryComplete
        {
            get { return _isReportFormHistoryComplete; }
            set
            {
                _isReportFormHistoryComplete = value;
                RaisePropertyChanged(() => IsReportFormHistoryComplete);
            }
        }

        public bool IsAlreadyMapped
        {
            get { return _isAlreadyMapped; }
            set
            {
                _isAlreadyMapped = value;
                RaisePropertyChanged(() => IsAlreadyMapped);
            }
        }

        /// <summary>
        /// Assigning here raises IsChecked only. This setter does not call RaiseIsCheckedChanged,
        /// so the IsCheckedChanged callback is not reached this way.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChanged(() => IsChecked);
            }
        }

        /// <summary>
        /// Starts the async fetch without awaiting it, so the command returns before the dialog
        /// opens.
        /// </summary>
        private void ViewVOIRatingDetails()
        {
            ViewVOIRatingDetailsAsync();
        }

        /// <summary>
        /// The reopen history is loaded once; the callout shows it from then on.
        /// </summary>
        private void ShowReopenDetails()
        {
            if (DefectReopenDetails == null)
            {
                GetReopenHistoryDetailsAsync();
            }
        }

        /// <summary>
        /// Fetches on every call, with no cache check, and clears the earlier details first.
        /// </summary>
        private void ShowCOWPreviouslyWorkStoppedDetails()
        {
            GetCOWJobPreviousStopWorkDetails();
        }

        /// <summary>
        /// Handed to each break-in row so the row can close the off-hire callout by itself.
        /// </summary>
        private void CloseOffHireVCalout()
        {
            OffhireVCalloutIsOpen = false;
        }

        /// <summary>
        /// Holds the open state of the off-hire callout. CloseOffHireVCalout sets it to false and
        /// raises the change.
        /// </summary>
        public bool OffhireVCalloutIsOpen
        {
            get { return _offhireVCalloutIsOpen; }
            set
            {
                _offhireVCalloutIsOpen = value;
                RaisePropertyChanged(() => OffhireVCalloutIsOpen);
            }
        }

        /// <summary>
        /// Read-only. It returns the value OnInitialised computed, and OnInitialised raises its
        /// change under this spelling.
        /// </summary>
        public bool IsPostponememtWO
        {
            get { return _isPostponementWO; }
        }

        /// <summary>
        /// Opens the requisition dialog to link service requisitions to this work order.
        /// </summary>
        private void LinkRequisition()
        {
            // The parameters are rebuilt on every call, so they carry the current vessel,
            // component and work order ids.
            VMService.ModuleNavigationService.Common.NavigateToLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }
    }
}

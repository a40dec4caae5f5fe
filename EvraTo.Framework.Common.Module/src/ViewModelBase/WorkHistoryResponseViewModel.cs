/*
 * Wraps a WorkHistoryResponse entity so that a view can bind to it, and adds a few display values
 * worked out from the entity's fields. Each entity-backed property reads through to Entity. Its
 * setter writes back, asks the base to mark the wrapper dirty only when the value really changed,
 * and raises a change notification. Each constructor calls OnInitialised once, which fills in the
 * work order type label, the closed flag, the due-versus-completed day gap and the e-form history
 * flag. Nothing recomputes them when the source fields change later. NavigateToWorkPlanningCommand
 * copies entity fields plus the caller-set VesselId into a navigation parameter and opens the
 * planning dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkHistoryResponseViewModel : BaseEntityWrapper<WorkHistoryResponse>
    {
        /// <summary>
        /// Builds a new, empty WorkHistoryResponse to wrap. It passes true as the third base flag,
        /// where the entity-taking overload passes false. The other flags match, except that
        /// isStartMarkingDirty defaults to true here.
        /// </summary>
        public WorkHistoryResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(new WorkHistoryResponse(), context, true, isStartMarkingDirty, true)
        {
            // Derived labels are computed from whatever values the fresh entity starts with, so
            // callers that fill the entity afterwards will not see them updated.
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity. OnInitialised then derives the display fields from the
        /// entity's current values, so the entity should already hold its loaded data when it is
        /// passed in.
        /// </summary>
        public WorkHistoryResponseViewModel(WorkHistoryResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Shorthand that starts dirty tracking straight away by passing isStartMarkingDirty as
        /// true to the overload above.
        /// </summary>
        public WorkHistoryResponseViewModel(WorkHistoryResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Backing state for the derived display values. It lives only on the wrapper, not on the
        /// entity, so its setters never call AddConditionalIsDirty.
        /// </summary>
        private string _workOrderType, _workOrderTypeShortCode;
        private bool _isSelected, _isWorkOrderClosed, _reportEformHistoryAvailable;
        private int? _daysDifference;
        private string _vesselId;
        /// <summary>
        /// Created lazily by NavigateToWorkPlanningCommand and then reused for the life of the
        /// wrapper.
        /// </summary>
        private RelayCommand _navigateToWorkPlanningCommand;

        #region Properties

        /// <summary>
        /// Same pattern for every entity-backed property below. With no Entity, the getter returns
        /// the type's default and the setter does nothing, not even a notification. With an Entity,
        /// a value equal to the current one skips AddConditionalIsDirty but still raises
        /// PropertyChanged. For example, setting "A" over "A" notifies but does not mark dirty.
        /// OnInitialised reads this value to choose the "WO" label.
        /// </summary>
        public string ScheduleTaskId
        {
            get { return Entity != null ? Entity.ScheduleTaskId : default(string); }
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
        /// Blank or not, this also decides the SourceTypeId sent by NavigateToWorkPlanning. It is
        /// also passed on as SourceId without any check.
        /// </summary>
        public string WorkOrderId
        {
            get { return Entity != null ? Entity.WorkOrderId : default(string); }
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

        public string WorkOrderHistoryId
        {
            get { return Entity != null ? Entity.WorkOrderHistoryId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderHistoryId, value))
                    {
                        Entity.WorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderHistoryId);
                }
            }
        }

        public string ParentComponentId
        {
            get { return Entity != null ? Entity.ParentComponentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }

        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : default(string); }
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
            get { return Entity != null ? Entity.ComponentName : default(string); }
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
        /// JobId and JobName are copied straight from the entity into the navigation parameter, so
        /// edits made through these setters reach the dialog.
        /// </summary>
        public string JobId
        {
            get { return Entity != null ? Entity.JobId : default(string); }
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
            get { return Entity != null ? Entity.JobName : default(string); }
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

        public string DepartmentShortCode
        {
            get { return Entity != null ? Entity.DepartmentShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public string DepartmentDescription
        {
            get { return Entity != null ? Entity.DepartmentDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentDescription, value))
                    {
                        Entity.DepartmentDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentDescription);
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
            get { return Entity != null ? Entity.ResponsibleRankDescription : default(string); }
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

        public string JobTypeShortCode
        {
            get { return Entity != null ? Entity.JobTypeShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeShortCode, value))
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
            get { return Entity != null ? Entity.JobTypeDescription : default(string); }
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

        /// <summary>
        /// Read together with DueDate in OnInitialised to compute DaysDifference. Changing it after
        /// construction leaves DaysDifference as it was.
        /// </summary>
        public DateTime? WOCompletedDate
        {
            get { return Entity != null ? Entity.WOCompletedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WOCompletedDate, value))
                    {
                        Entity.WOCompletedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WOCompletedDate);
                }
            }
        }

        public DateTime? WOClosedDate
        {
            get { return Entity != null ? Entity.WOClosedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WOClosedDate, value))
                    {
                        Entity.WOClosedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WOClosedDate);
                }
            }
        }

        /// <summary>
        /// The minuend in the DaysDifference calculation. If it is null at construction,
        /// DaysDifference stays null.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity != null ? Entity.DueDate : default(DateTime?); }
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
        /// object.Equals boxes both bools here. Setting false over false therefore counts as no
        /// change and does not mark the wrapper dirty.
        /// </summary>
        public bool IsCritical
        {
            get { return Entity != null ? Entity.IsCritical : default(bool); }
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

        /// <summary>
        /// Stored on the entity and separate from DaysDifference. DaysDifference is computed
        /// locally and is never written back here.
        /// </summary>
        public int? NoOfDays
        {
            get { return Entity != null ? Entity.NoOfDays : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfDays, value))
                    {
                        Entity.NoOfDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfDays);
                }
            }
        }

        public string Interval
        {
            get { return Entity != null ? Entity.Interval : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Interval);
                }
            }
        }

        public bool HasReportForm
        {
            get { return Entity != null ? Entity.HasReportForm : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasReportForm, value))
                    {
                        Entity.HasReportForm = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasReportForm);
                }
            }
        }

        public string WOClass
        {
            get { return Entity != null ? Entity.WOClass : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WOClass, value))
                    {
                        Entity.WOClass = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WOClass);
                }
            }
        }

        public string IntervalId
        {
            get { return Entity != null ? Entity.IntervalId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalId, value))
                    {
                        Entity.IntervalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalId);
                }
            }
        }

        public int? ReportedRunningHours
        {
            get { return Entity != null ? Entity.ReportedRunningHours : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportedRunningHours, value))
                    {
                        Entity.ReportedRunningHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedRunningHours);
                }
            }
        }

        public bool ScheduleTaskExists
        {
            get { return Entity != null ? Entity.ScheduleTaskExists : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ScheduleTaskExists, value))
                    {
                        Entity.ScheduleTaskExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScheduleTaskExists);
                }
            }
        }

        /// <summary>
        /// HasAttachments and AttachmentCount are independent entity fields, and neither setter
        /// updates the other.
        /// </summary>
        public bool HasAttachments
        {
            get { return Entity != null ? Entity.HasAttachments : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasAttachments, value))
                    {
                        Entity.HasAttachments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasAttachments);
                }
            }
        }

        /// <summary>
        /// Read in OnInitialised only when ScheduleTaskId is blank. A blank value gives the ships
        /// work order label, and the defect indication key gives the defect label.
        /// </summary>
        public string WorkOrderIndicationId
        {
            get { return Entity != null ? Entity.WorkOrderIndicationId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderIndicationId, value))
                    {
                        Entity.WorkOrderIndicationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderIndicationId);
                }
            }
        }

        public string DefectWorkOrderId
        {
            get { return Entity != null ? Entity.DefectWorkOrderId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DefectWorkOrderId, value))
                    {
                        Entity.DefectWorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectWorkOrderId);
                }
            }
        }

        public string ClassCode
        {
            get { return Entity != null ? Entity.ClassCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClassCode, value))
                    {
                        Entity.ClassCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassCode);
                }
            }
        }

        public int AttachmentCount
        {
            get { return Entity != null ? Entity.AttachmentCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        public bool IsScheduleTaskDeleted
        {
            get { return Entity != null ? Entity.IsScheduleTaskDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsScheduleTaskDeleted, value))
                    {
                        Entity.IsScheduleTaskDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsScheduleTaskDeleted);
                }
            }
        }
        public int? IntervalValue
        {
            get { return Entity != null ? Entity.IntervalValue : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        /// <summary>
        /// Compared once, at construction, with the WorkOrderClosed status key to set
        /// IsWorkOrderClosed. A later change here does not update that flag.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        public string WOTypeShortCode
        {
            get { return Entity != null ? Entity.WOTypeShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WOTypeShortCode, value))
                    {
                        Entity.WOTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WOTypeShortCode);
                }
            }
        }

        public string WOTypeDescription
        {
            get { return Entity != null ? Entity.WOTypeDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WOTypeDescription, value))
                    {
                        Entity.WOTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WOTypeDescription);
                }
            }
        }

        /// <summary>
        /// object.Equals on boxed decimals compares numeric value. Setting 1.00 over 1.0 is treated
        /// as unchanged and does not mark dirty, though the notification still fires.
        /// </summary>
        public decimal? TotalHours
        {
            get { return Entity != null ? Entity.TotalHours : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalHours, value))
                    {
                        Entity.TotalHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalHours);
                }
            }
        }

        public bool IsUnexpectedWork
        {
            get { return Entity != null ? Entity.IsUnexpectedWork : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsUnexpectedWork, value))
                    {
                        Entity.IsUnexpectedWork = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUnexpectedWork);
                }
            }
        }

        public bool IsComponentActiveWhileRWD
        {
            get { return Entity != null ? Entity.IsComponentActiveWhileRWD : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsComponentActiveWhileRWD, value))
                    {
                        Entity.IsComponentActiveWhileRWD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsComponentActiveWhileRWD);
                }
            }
        }
        public string EquipmentCategoryName
        {
            get { return Entity != null ? Entity.EquipmentCategoryName : default(string); }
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

        /// <summary>
        /// Nullable bool, so three states are possible. Setting null over null counts as equal and
        /// skips the dirty mark.
        /// </summary>
        public bool? IsOffHireLinked
        {
            get { return Entity != null ? Entity.IsOffHireLinked : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOffHireLinked, value))
                    {
                        Entity.IsOffHireLinked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOffHireLinked);
                }
            }
        }

        public string CbtId
        {
            get { return Entity != null ? Entity.CbtId : default(string); }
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

        /// <summary>
        /// NavigateToWorkPlanning does nothing while this is blank. It is also forwarded as the
        /// parameter's WorkPlanningId.
        /// </summary>
        public string WorkPlanningId
        {
            get { return Entity != null ? Entity.WorkPlanningId : default(string); }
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
            get { return Entity != null ? Entity.WorkPlanningJobNumber : default(string); }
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

        /// <summary>
        /// Passed to the dialog as the parameter's StatusId, not the work order's own StatusId.
        /// </summary>
        public string WorkPlanningStatusId
        {
            get { return Entity != null ? Entity.WorkPlanningStatusId : default(string); }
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

        /// <summary>
        /// A non-blank value at construction turns on ReportEformHistoryAvailable. Later changes do
        /// not flip that flag.
        /// </summary>
        public string EfhId
        {
            get { return Entity != null ? Entity.EfhId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EfhId, value))
                    {
                        Entity.EfhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EfhId);
                }
            }
        }


        /// <summary>
        /// Runs once, from the constructors, after the base has stored the entity, because every
        /// value it reads comes through the entity-backed getters. It raises notifications for each
        /// derived value it sets.
        /// </summary>
        private void OnInitialised()
        {
            // A schedule task id takes priority: when present, the indication id is never looked
            // at.
            if (!string.IsNullOrWhiteSpace(ScheduleTaskId))
            {
                WorkOrderTypeShortCode = "WO";
                WorkOrderType = "Work Order";
            }
            else
            {
                // Only two indication cases are handled. Any other non-blank indication id matches
                // neither branch, so WorkOrderType and WorkOrderTypeShortCode stay null.
                if (string.IsNullOrWhiteSpace(WorkOrderIndicationId))
                {
                    WorkOrderTypeShortCode = "SWO";
                    WorkOrderType = "Ships Work Order";
                }
                else if (WorkOrderIndicationId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType.DefectWorkOrder))
                {
                    WorkOrderTypeShortCode = "DWO";
                    WorkOrderType = "Defect Work Order";
                }
            }

            // String equality with the key of the WorkOrderClosed status. A null StatusId gives
            // false unless that key is itself null.
            IsWorkOrderClosed = StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.WorkOrderClosed);

            // Needs both dates, otherwise DaysDifference keeps its initial null.
            if (DueDate.HasValue && WOCompletedDate.HasValue)
            {
                // Positive when the work was completed before the due date, negative when after.
                // Convert.ToInt32 rounds half to even: completed 2.5 days before the due date
                // gives 2, and 3.5 gives 4. Time of day counts, so noon against midnight adds half
                // a day.
                DaysDifference = Convert.ToInt32((DueDate.Value - WOCompletedDate.Value).TotalDays);
            }

            // Sets the backing field and raises the notification directly, which has the same
            // visible effect as going through the property setter.
            _reportEformHistoryAvailable = !string.IsNullOrWhiteSpace(EfhId);
            RaisePropertyChanged(() => ReportEformHistoryAvailable);
        }

        /// <summary>
        /// No can-execute predicate is given, so a bound control stays enabled. The guard inside
        /// NavigateToWorkPlanning decides whether anything happens.
        /// </summary>
        public RelayCommand NavigateToWorkPlanningCommand
        {
            get
            {
                return _navigateToWorkPlanningCommand ?? (_navigateToWorkPlanningCommand =
                  new RelayCommand(NavigateToWorkPlanning));
            }
        }

        private void NavigateToWorkPlanning()
        {
            // Requires both an entity and a non-blank WorkPlanningId. Otherwise the command
            // silently does nothing.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.WorkPlanningId))
            {
                // Fields come straight from Entity rather than the wrapper properties, which
                // return the same values once Entity is known to be non-null. ParentId is the base
                // ID, and VesselId is the local field, so it is null unless a caller set it.
                // SourceTypeId is the work order source when WorkOrderId is non-blank and the ad
                // hoc job source otherwise. SourceId still receives WorkOrderId in both cases.
                PMSNavigationParameter navigationParameter = new PMSNavigationParameter
                {
                    VesselId = VesselId,
                    ParentId = ID,
                    IsInViewMode = true,
                    WorkPlanningId = Entity.WorkPlanningId,
                    SourceTypeId = !string.IsNullOrWhiteSpace(Entity.WorkOrderId) ? EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder) :
                    EnumsHelper.GetKeyValue(WorkPlanningSource.AdhocJob),
                    StatusId = Entity.WorkPlanningStatusId,
                    SourceId = Entity.WorkOrderId,
                    ScheduleTaskId = Entity.ScheduleTaskId,
                    JobId = Entity.JobId,
                    JobName = Entity.JobName,
                    ComponentId = Entity.ComponentId,
                };

                // Opens the dialog through the shared navigation service, using this wrapper's
                // NavigationContext from the base, with the parameter built above.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, navigationParameter);
            }
        }
        #endregion

        /// <summary>
        /// Display label chosen in OnInitialised alongside WorkOrderTypeShortCode. The two are
        /// always assigned as a pair there.
        /// </summary>
        public string WorkOrderType
        {
            get { return _workOrderType; }
            set
            {
                // Wrapper-only values like this one raise a notification even when unchanged and
                // never touch the dirty state.
                _workOrderType = value;
                RaisePropertyChanged(() => WorkOrderType);
            }
        }

        public string WorkOrderTypeShortCode
        {
            get { return _workOrderTypeShortCode; }
            set
            {
                _workOrderTypeShortCode = value;
                RaisePropertyChanged(() => WorkOrderTypeShortCode);
            }
        }

        /// <summary>
        /// Reflects StatusId as it was at construction. Set it directly if the status changes
        /// later.
        /// </summary>
        public bool IsWorkOrderClosed
        {
            get { return _isWorkOrderClosed; }
            set
            {
                _isWorkOrderClosed = value;
                RaisePropertyChanged(() => IsWorkOrderClosed);
            }
        }

        /// <summary>
        /// Mirrors whether EfhId was non-blank when the wrapper was built. The setter allows it to
        /// be overridden afterwards.
        /// </summary>
        public bool ReportEformHistoryAvailable
        {
            get { return _reportEformHistoryAvailable; }
            set
            {
                _reportEformHistoryAvailable = value;
                RaisePropertyChanged(() => ReportEformHistoryAvailable);
            }
        }

        /// <summary>
        /// Null unless both DueDate and WOCompletedDate were present at construction. Otherwise it
        /// holds the rounded whole-day gap.
        /// </summary>
        public int? DaysDifference
        {
            get { return _daysDifference; }
            set
            {
                _daysDifference = value;
                RaisePropertyChanged(() => DaysDifference);
            }
        }

        /// <summary>
        /// The only vessel id NavigateToWorkPlanning sends. Nothing here fills it, so it must be
        /// assigned before the command runs for the dialog to receive one.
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
    }
}

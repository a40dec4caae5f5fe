/*
 * Binds a maintenance-history log entry to the screen. String properties read and write the
 * wrapped WorkOrderHistoryLog and mark the model dirty only on a real change, while VesselId and
 * VesselName live in private fields. Every constructor except the parameterless one calls
 * OnInitialised after the base constructor, and OnInitialised computes the three Show flags from
 * the readings at that moment. Those flags have no setters, so later reading edits do not change
 * them. The view-maintenance-history command is created lazily and dropped again by Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model over a WorkOrderHistoryLog entity. With no entity, the entity-backed properties
    /// return their default value (null, or DateTime.MinValue for the dates), and their setters do
    /// nothing.
    /// </summary>
    public partial class WorkOrderHistoryLogViewModel : BaseEntityWrapper<WorkOrderHistoryLog>
    {
        public string LastUpdatedBy
        {
            get
            {
                return Entity == null ? default : Entity.LastUpdatedBy;
            }

            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and a null against a string as
                    // different, so setting an already-null value to null marks nothing dirty.
                    if (!object.Equals(Entity.LastUpdatedBy, value))
                    {
                        Entity.LastUpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    // Notification is raised on every assignment while an entity exists, even if
                    // the value was unchanged.
                    RaisePropertyChanged(() => LastUpdatedBy);
                }
            }
        }
        /// <summary>
        /// Passed as the history identifier to whichever dialog ViewMaintenanceHistory opens.
        /// </summary>
        public string WorkOrderHistoryId
        {
            get
            {
                return Entity == null ? default : Entity.WorkOrderHistoryId;
            }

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
        public string Remarks
        {
            get
            {
                return Entity == null ? default : Entity.Remarks;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }
        /// <summary>
        /// WorkOrderId, JobId, ComponentId and ScheduleTaskId are read when the command runs rather
        /// than captured at construction, so edits made before the click reach the navigation call.
        /// </summary>
        public string WorkOrderId
        {
            get
            {
                return Entity == null ? default : Entity.WorkOrderId;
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
        public string JobId
        {
            get
            {
                return Entity == null ? default : Entity.JobId;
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
        public string ComponentId
        {
            get
            {
                return Entity == null ? default : Entity.ComponentId;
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
        public string ScheduleTaskId
        {
            get
            {
                return Entity == null ? default : Entity.ScheduleTaskId;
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
        /// Read at the moment the command runs, so changing it after construction changes which
        /// screen opens without rebuilding the cached command.
        /// </summary>
        public string IndicationTypeId
        {
            get
            {
                return Entity == null ? default : Entity.IndicationTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndicationTypeId, value))
                    {
                        Entity.IndicationTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndicationTypeId);
                }
            }
        }

        /// <summary>
        /// Starts dirty tracking at once by passing true for isStartMarkingDirty.
        /// </summary>
        public WorkOrderHistoryLogViewModel(WorkOrderHistoryLog entity, INavigationContext context) : this(entity, context, true)
        {

        }

        /// <summary>
        /// A supplied entity goes to the base with false as the third argument, while the
        /// constructors that create a blank WorkOrderHistoryLog pass true. Both paths run
        /// OnInitialised, so the Show flags reflect the readings present at construction.
        /// </summary>
        public WorkOrderHistoryLogViewModel(WorkOrderHistoryLog entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            // Runs after the base constructor has finished, so the readings it checks come from
            // whatever entity the base now holds.
            OnInitialised();
        }

        public WorkOrderHistoryLogViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new WorkOrderHistoryLog, so the entity-backed getters and setters have an object
        /// to work on from the start.
        /// </summary>
        public WorkOrderHistoryLogViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkOrderHistoryLog(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Does not run OnInitialised, so all three Show flags stay false.
        /// </summary>
        public WorkOrderHistoryLogViewModel()
        {
        }

        /// <summary>
        /// VesselId and VesselName are not stored on the entity and do not mark the model dirty.
        /// The caller must set them before the history command runs, or the navigation receives a
        /// vessel item with a null identifier and text.
        /// </summary>
        public string VesselId
        {
            get
            {
                return _vesselId;
            }

            set
            {
                // Goes through Set on the private field, so the value is kept even when Entity is
                // null.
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
        /// Read-only. Only OnInitialised assigns the backing field, so setting PwhRunningHours
        /// afterwards leaves this flag as it was at construction.
        /// </summary>
        public bool ShowRunningHoursReading
        {
            get
            {
                return _showRunningHoursReading;
            }
        }

        /// <summary>
        /// Follows PwhRevolutions at construction only, under the same rule as
        /// ShowRunningHoursReading.
        /// </summary>
        public bool ShowRevolutionsReading
        {
            get
            {
                return _showRevolutionsReading;
            }
        }

        /// <summary>
        /// Follows PwhEvents at construction only, and a null or zero count keeps it false.
        /// </summary>
        public bool ShowEventsReading
        {
            get
            {
                return _showEventsReading;
            }
        }

        /// <summary>
        /// Always returns true, so the command is never disabled.
        /// </summary>
        private bool CanViewMaintenanceHistory()
        {
            return true;
        }

        public override void Cleanup()
        {
            // Dropping the cached command before base cleanup means a later read of
            // ViewMaintenanceHistoryCommand builds a new command instead of returning the old
            // instance.
            _viewMaintenanceHistoryCommand = null;
            base.Cleanup();
        }
    }
}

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
    public class WorkOrderHistoryLogViewModel : BaseEntityWrapper<WorkOrderHistoryLog>
    {
        private string _vesselId;
        private string _vesselName;
        private bool _showRunningHoursReading;
        private bool _showRevolutionsReading;
        private bool _showEventsReading;
        private RelayCommand _viewMaintenanceHistoryCommand;
        public System.DateTime CompletionDate
        {
            get
            {
                return Entity == null ? default : Entity.CompletionDate;
            }

            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed values. Setting the same date again
                    // therefore does not mark the model dirty, and for the string and nullable
                    // properties below two nulls also count as equal.
                    if (!object.Equals(Entity.CompletionDate, value))
                    {
                        Entity.CompletionDate = value;
                        AddConditionalIsDirty();
                    }

                    // Notification is raised outside the change check, so bindings refresh even
                    // when the value is unchanged. Every entity-backed property in this class
                    // follows the same pattern.
                    RaisePropertyChanged(() => CompletionDate);
                }
            }
        }
        public System.DateTime DueDate
        {
            get
            {
                return Entity == null ? default : Entity.DueDate;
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
        public System.DateTime LastUpdatedDate
        {
            get
            {
                return Entity == null ? default : Entity.LastUpdatedDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastUpdatedDate, value))
                    {
                        Entity.LastUpdatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastUpdatedDate);
                }
            }
        }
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
                    if (!object.Equals(Entity.LastUpdatedBy, value))
                    {
                        Entity.LastUpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastUpdatedBy);
                }
            }
        }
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
        public System.Nullable<int> PwhRunningHours
        {
            get
            {
                return Entity == null ? default : Entity.PwhRunningHours;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwhRunningHours, value))
                    {
                        Entity.PwhRunningHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PwhRunningHours);
                }
            }
        }
        public System.Nullable<int> PwhRevolutions
        {
            get
            {
                return Entity == null ? default : Entity.PwhRevolutions;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwhRevolutions, value))
                    {
                        Entity.PwhRevolutions = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PwhRevolutions);
                }
            }
        }
        public System.Nullable<int> PwhEvents
        {
            get
            {
                return Entity == null ? default : Entity.PwhEvents;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwhEvents, value))
                    {
                        Entity.PwhEvents = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PwhEvents);
                }
            }
        }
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
            OnInitialised();
        }

        public WorkOrderHistoryLogViewModel(INavigationContext context) : this(context, true)
        {
        }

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
        /// The Show flags are computed only here and have no setters. Later changes to
        /// PwhRunningHours, PwhRevolutions or PwhEvents will not show or hide a reading.
        /// </summary>
        private void OnInitialised()
        {
            // HasValue is needed because the lifted comparison null != 0 is true in C#, which
            // would show an empty reading. For example, null gives false, 0 gives false and 1250
            // gives true. Negative readings also show.
            _showRunningHoursReading = PwhRunningHours.HasValue && PwhRunningHours != 0;
            RaisePropertyChanged(() => ShowRunningHoursReading);
            _showRevolutionsReading = PwhRevolutions.HasValue && PwhRevolutions != 0;
            RaisePropertyChanged(() => ShowRevolutionsReading);
            _showEventsReading = PwhEvents.HasValue && PwhEvents != 0;
            RaisePropertyChanged(() => ShowEventsReading);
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

        public bool ShowRunningHoursReading
        {
            get
            {
                return _showRunningHoursReading;
            }
        }

        public bool ShowRevolutionsReading
        {
            get
            {
                return _showRevolutionsReading;
            }
        }

        public bool ShowEventsReading
        {
            get
            {
                return _showEventsReading;
            }
        }

        public RelayCommand ViewMaintenanceHistoryCommand
        {
            get
            {
                // Created on first access and kept until Cleanup. It can always execute, because
                // CanViewMaintenanceHistory returns true unconditionally.
                return _viewMaintenanceHistoryCommand ?? (_viewMaintenanceHistoryCommand = new RelayCommand(ViewMaintenanceHistory, CanViewMaintenanceHistory));
            }
        }

        private bool CanViewMaintenanceHistory()
        {
            return true;
        }

        private void ViewMaintenanceHistory()
        {
            // The vessel is passed as a menu item built from the two vessel properties, not from
            // the entity.
            UserMenuItem selectedVesselAccount = new UserMenuItem() { Identifier = VesselId, DisplayText = VesselName };

            // This is an ordinal, case-sensitive string comparison against the enum's key value.
            // Any other indication type, including null, falls through to the general work history
            // detail view. All three branches pass the same arguments in the same order.
            if(IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsHistoryDialog(
                    NavigationContext,
                    selectedVesselAccount,
                    WorkOrderId,
                    WorkOrderHistoryId,
                    ScheduleTaskId,
                    ComponentId,
                    JobId);
            }
            else if(IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Certificates))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateCertificatesHistoryDialog(
                    NavigationContext,
                    selectedVesselAccount,
                    WorkOrderId,
                    WorkOrderHistoryId,
                    ScheduleTaskId,
                    ComponentId,
                    JobId);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(
                    NavigationContext,
                    selectedVesselAccount,
                    WorkOrderId,
                    WorkOrderHistoryId,
                    ScheduleTaskId,
                    ComponentId,
                    JobId);
            }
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

/*
 * Wraps one linked work-order history record so a view can bind to it, edit it and open the
 * matching work history. Each entity-backed property reads from and writes to the wrapped
 * response, and does nothing while no entity is present. A real change calls
 * AddConditionalIsDirty, but a change notification is raised on every set whenever an entity
 * exists. The vessel id is held only on the view model and is passed with the record's ids when
 * the navigation command runs.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public class LinkedWorkOrderDetailHistoryViewModel : BaseEntityWrapper<LinkedWorkOrderDetailHistoryResponse>
    {
        /// <summary>
        /// With this constructor no entity is supplied, so every getter below returns null or the
        /// default date and every setter is ignored.
        /// </summary>
        public LinkedWorkOrderDetailHistoryViewModel()
        {
        }

        public LinkedWorkOrderDetailHistoryViewModel(LinkedWorkOrderDetailHistoryResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Kept on the view model rather than on the entity, so setting it never goes through the
        /// dirty tracking the other properties use.
        /// </summary>
        private string _vesselId;
        private RelayCommand _navigateToWorkOrderCommand;

        /// <summary>
        /// Each entity-backed setter follows this pattern: skip when there is no entity, write and
        /// call AddConditionalIsDirty only when the value differs, then notify.
        /// </summary>
        public string VmaId
        {
            get { return Entity?.VmaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound views refresh on every
                    // set.
                    RaisePropertyChanged(() => VmaId);
                }
            }
        }


        public string WorkOrderHistoryId
        {
            get { return Entity?.WorkOrderHistoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderHistoryId, value))
                    {
                        Entity.WorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderHistoryId);
                }
            }
        }


        public string WorkOrderId
        {
            get { return Entity?.WorkOrderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }


        /// <summary>
        /// Exposed as WorkOrderName but stored in the entity's WorkOrderHistoryName field.
        /// </summary>
        public string WorkOrderName
        {
            get { return Entity?.WorkOrderHistoryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderHistoryName, value))
                    {
                        Entity.WorkOrderHistoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderName);
                }
            }
        }


        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentId, value))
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
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }


        public DateTime CompletedDate
        {
            // Without an entity this returns the default DateTime of midnight, 1 January 0001,
            // rather than a nullable value.
            get { return Entity == null ? new DateTime() : Entity.CompletedDate; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both DateTime values and compares their ticks, so two
                    // values differing only in Kind count as equal and do not mark the record
                    // dirty.
                    if (!Object.Equals(Entity.CompletedDate, value))
                    {
                        Entity.CompletedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedDate);
                }
            }
        }


        public string ResponsibilityRankDescription
        {
            get { return Entity?.ResponsibilityRankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibilityRankDescription, value))
                    {
                        Entity.ResponsibilityRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibilityRankDescription);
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
                    if (!Object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }


        public string ScheduleTaskId
        {
            get { return Entity?.ScheduleTaskId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ScheduleTaskId, value))
                    {
                        Entity.ScheduleTaskId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScheduleTaskId);
                }
            }
        }


        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                // MvvmLight's Set stores the value and raises the change notification only when it
                // differs from the current one.
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        /// <summary>
        /// Built on first access and reused after that, until Cleanup drops it.
        /// </summary>
        public RelayCommand NavigateToWorkOrderCommand => _navigateToWorkOrderCommand
                                               ?? (_navigateToWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder));
        private void NavigateViewWorkOrder()
        {
            UserMenuItem item = new UserMenuItem();
            // The menu item's identifier carries the vessel id, or null when no vessel id has been
            // set.
            item.Identifier = this.VesselId != null ? this.VesselId : null;
            // The work order, history, schedule task, component and job ids all come from the
            // wrapped entity; the remaining arguments are fixed values.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, item, WorkOrderId, WorkOrderHistoryId, ScheduleTaskId, ComponentId, JobId, false, null, false, false);
        }


        public override void Cleanup()
        {
            if (_navigateToWorkOrderCommand != null)
            {
                // Clearing the field means the next read of NavigateToWorkOrderCommand creates a
                // fresh command.
                _navigateToWorkOrderCommand = null;
            }
            base.Cleanup();
        }
    }
}

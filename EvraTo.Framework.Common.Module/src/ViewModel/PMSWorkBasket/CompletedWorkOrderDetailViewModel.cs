/*
 * Wraps a completed work-order detail entity for data binding. Each property reads from and writes
 * to the wrapped Entity. A write passes the new value through optional changing and changed hooks,
 * marks the wrapper dirty only when the value really differs, and raises a change notification.
 * The entity is either supplied by the caller or created fresh by the context-only constructor. A
 * lazily built command, allowed only when a planned-maintenance security key grants permission,
 * closes the work order by navigating to one of two flows chosen by the indication type: the
 * defect close flow, or the planned close dialog with a parameter object built from the entity's
 * ids and names.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;

using System.ComponentModel.DataAnnotations;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    public partial class CompletedWorkOrderDetailViewModel : BaseEntityWrapper<CompletedWorkOrderDetail>
    {
        #region Constructor
        /// <summary>
        /// Convenience overload that forwards to the three-argument constructor with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public CompletedWorkOrderDetailViewModel(CompletedWorkOrderDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity. The third base argument is false here, while the context-only
        /// constructor passes true for a newly created entity.
        /// </summary>
        public CompletedWorkOrderDetailViewModel(CompletedWorkOrderDetail entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs the creation hook before the initialisation hook, so initialisation code can
            // rely on anything set up at creation. If a partial method has no body, calling it has
            // no effect.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Builds a new, empty CompletedWorkOrderDetail to wrap. It differs from the entity-taking
        /// constructor only in that object and in passing true as the third base argument.
        /// </summary>
        public CompletedWorkOrderDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new CompletedWorkOrderDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Every property in this region follows the same pattern: the getter yields null when
        /// there is no entity, and the setter goes through the changing hook, compares, writes,
        /// marks dirty, calls the changed hook, then notifies.
        /// </summary>
        public String VesId
        {
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                // With no entity to write to, the setter returns early: the value is dropped and
                // no notification is raised.
                if (Entity == null)
                {
                    return;
                }
                // The value is passed by ref, so the changing hook may replace it. The replaced
                // value is the one compared and stored.
                OnVesIdChanging(ref value);
                // Object.Equals treats two nulls as equal, so assigning null over null counts as
                // no change and does not mark the wrapper dirty.
                if (!Object.Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;

                    // Dirtiness is recorded only after a real change. The base class decides,
                    // through the start-marking flag given at construction, whether the mark takes
                    // effect.
                    AddConditionalIsDirty();

                    OnVesIdChanged();
                }

                // The notification is raised even when the value did not change, so bound views
                // refresh after every assignment once an entity exists.
                RaisePropertyChanged(() => this.VesId);
            }
        }

        public String VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnVesselNameChanging(ref value);
                if (!Object.Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;

                    AddConditionalIsDirty();

                    OnVesselNameChanged();
                }

                RaisePropertyChanged(() => this.VesselName);
            }
        }

        public String PstId
        {
            get { return Entity == null ? null : Entity.PstId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnPstIdChanging(ref value);
                if (!Object.Equals(Entity.PstId, value))
                {
                    Entity.PstId = value;

                    AddConditionalIsDirty();

                    OnPstIdChanged();
                }

                RaisePropertyChanged(() => this.PstId);
            }
        }

        public String PwoId
        {
            get { return Entity == null ? null : Entity.PwoId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnPwoIdChanging(ref value);
                if (!Object.Equals(Entity.PwoId, value))
                {
                    Entity.PwoId = value;

                    AddConditionalIsDirty();

                    OnPwoIdChanged();
                }

                RaisePropertyChanged(() => this.PwoId);
            }
        }

        public String PtrId
        {
            get { return Entity == null ? null : Entity.PtrId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnPtrIdChanging(ref value);
                if (!Object.Equals(Entity.PtrId, value))
                {
                    Entity.PtrId = value;

                    AddConditionalIsDirty();

                    OnPtrIdChanged();
                }

                RaisePropertyChanged(() => this.PtrId);
            }
        }

        public String PjbId
        {
            get { return Entity == null ? null : Entity.PjbId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnPjbIdChanging(ref value);
                if (!Object.Equals(Entity.PjbId, value))
                {
                    Entity.PjbId = value;

                    AddConditionalIsDirty();

                    OnPjbIdChanged();
                }

                RaisePropertyChanged(() => this.PjbId);
            }
        }

        public String DwoId
        {
            get { return Entity == null ? null : Entity.DwoId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnDwoIdChanging(ref value);
                if (!Object.Equals(Entity.DwoId, value))
                {
                    Entity.DwoId = value;

                    AddConditionalIsDirty();

                    OnDwoIdChanged();
                }

                RaisePropertyChanged(() => this.DwoId);
            }
        }

        public String JobName
        {
            get { return Entity == null ? null : Entity.JobName; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnJobNameChanging(ref value);
                if (!Object.Equals(Entity.JobName, value))
                {
                    Entity.JobName = value;

                    AddConditionalIsDirty();

                    OnJobNameChanged();
                }

                RaisePropertyChanged(() => this.JobName);
            }
        }

        public String ComponentName
        {
            get { return Entity == null ? null : Entity.ComponentName; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnComponentNameChanging(ref value);
                if (!Object.Equals(Entity.ComponentName, value))
                {
                    Entity.ComponentName = value;

                    AddConditionalIsDirty();

                    OnComponentNameChanged();
                }

                RaisePropertyChanged(() => this.ComponentName);
            }
        }

        public String JobStatusId
        {
            get { return Entity == null ? null : Entity.JobStatusId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnJobStatusIdChanging(ref value);
                if (!Object.Equals(Entity.JobStatusId, value))
                {
                    Entity.JobStatusId = value;

                    AddConditionalIsDirty();

                    OnJobStatusIdChanged();
                }

                RaisePropertyChanged(() => this.JobStatusId);
            }
        }

        public DateTime? DueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.DueDate; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnDueDateChanging(ref value);
                // For nullable dates, Object.Equals compares the boxed values: two nulls are
                // equal, and two dates are equal only if they have the same ticks, so the same day
                // at a different time counts as a change.
                if (!Object.Equals(Entity.DueDate, value))
                {
                    Entity.DueDate = value;

                    AddConditionalIsDirty();

                    OnDueDateChanged();
                }

                RaisePropertyChanged(() => this.DueDate);
            }
        }

        public DateTime? CompletedDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.CompletedDate; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnCompletedDateChanging(ref value);
                if (!Object.Equals(Entity.CompletedDate, value))
                {
                    Entity.CompletedDate = value;

                    AddConditionalIsDirty();

                    OnCompletedDateChanged();
                }

                RaisePropertyChanged(() => this.CompletedDate);
            }
        }

        /// <summary>
        /// CloseWork reads this value to choose between the defect close flow and the planned close
        /// dialog.
        /// </summary>
        public String MlaIdIndicationType
        {
            get { return Entity == null ? null : Entity.MlaIdIndicationType; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnMlaIdIndicationTypeChanging(ref value);
                if (!Object.Equals(Entity.MlaIdIndicationType, value))
                {
                    Entity.MlaIdIndicationType = value;

                    AddConditionalIsDirty();

                    OnMlaIdIndicationTypeChanged();
                }

                RaisePropertyChanged(() => this.MlaIdIndicationType);
            }
        }

        #endregion
        /// <summary>
        /// Backing field for the close command, created on first access and then reused.
        /// </summary>
        private RelayCommand _closeWorkCommand;
        public RelayCommand CloseWorkCommand
        {
            // Lazy creation means every binding shares one RelayCommand instance, pairing
            // CloseWork as the action with CanCloseWork as the enablement check.
            get { return _closeWorkCommand ?? (_closeWorkCommand = new RelayCommand(CloseWork, CanCloseWork)); }
        }

        private bool CanCloseWork()
        {
            // Enablement is the Permission flag of a fixed security key in the PlannedMaintenance
            // module. It is looked up on each evaluation, so the command follows permission
            // changes whenever the command's state is re-queried.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "01EEB3D1-CD56-4D9F-B182-31AFBDCA3748").Permission;
        }

        private void CloseWork()
        {
            // Compares the stored indication type with the key value of the DEFECT enum member.
            // String == is ordinal and case-sensitive, so any other value, including one that
            // differs only in case, takes the planned branch.
            if (this.MlaIdIndicationType == EnumsHelper.GetKeyValue(WorkOrderIndicationType.DEFECT))
            {
                // Defect work orders are closed by vessel id, the defect work-order id (DwoId) and
                // this wrapper's ID. The planned ids and names are not used on this path.
                VMService.ModuleNavigationService.Common.NavigateCloseDefectWorkOrder(NavigationContext, this.VesId, this.DwoId, this.ID);
            }
            else
            {
                // For planned work the dialog needs the full context: the work order, vessel, job,
                // component and schedule task ids, plus the display names. All of these are read
                // through the properties, so with no entity each one is null.
                var param = new PMSNavigationParameter()
                {
                    WorkOrderId = this.PwoId,
                    VesselId = this.VesId,
                    VesselName = this.VesselName,
                    JobId = this.PjbId,
                    ComponentId = this.PtrId,
                    ScheduleTaskId = this.PstId,
                    ComponentName = this.ComponentName,
                    JobName = this.JobName,
                };
                // Opens the planned close dialog in the current navigation context with the
                // parameter built above.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateCloseWorkOrderDialog(NavigationContext, param);
            }
        }
        /// <summary>
        /// The changing and changed hooks called by the property setters. A changing hook receives
        /// the value by ref and may rewrite it before the comparison, and a changed hook runs only
        /// after a real change has been stored.
        /// </summary>
        partial void OnVesIdChanging(ref String value);
        partial void OnVesIdChanged();
        partial void OnVesselNameChanging(ref String value);
        partial void OnVesselNameChanged();
        partial void OnPstIdChanging(ref String value);
        partial void OnPstIdChanged();
        partial void OnPwoIdChanging(ref String value);
        partial void OnPwoIdChanged();
        partial void OnPtrIdChanging(ref String value);
        partial void OnPtrIdChanged();
        partial void OnPjbIdChanging(ref String value);
        partial void OnPjbIdChanged();
        partial void OnDwoIdChanging(ref String value);
        partial void OnDwoIdChanged();
        partial void OnJobNameChanging(ref String value);
        partial void OnJobNameChanged();
        partial void OnComponentNameChanging(ref String value);
        partial void OnComponentNameChanged();
        partial void OnJobStatusIdChanging(ref String value);
        partial void OnJobStatusIdChanged();
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnCompletedDateChanging(ref DateTime? value);
        partial void OnCompletedDateChanged();
        partial void OnMlaIdIndicationTypeChanging(ref String value);
        partial void OnMlaIdIndicationTypeChanged();
    }
}

/*
 * Wraps one TriggerStandingWorkOrder entity for binding, with mapped properties that read and
 * write the entity and mark the row dirty only on a real change. Each constructor that takes a
 * navigation context hands the entity to the base and then calls OnInitialised, which registers
 * the due-date validation and decides IsEnabled from the stored PstId and StatusId. Picking goes
 * through IsSelected: OnIsSelectedChanging first turns a pick on a locked row into false, and on a
 * real change OnIsSelectedChanged clears the due date of an enabled, unpicked row and then invokes
 * OnSelected. ChangeSelection writes the selection field directly, so it skips both the lock and
 * OnSelected. UpdatedStatus and UpdatedStatusShortCode are held only in the view model and are
 * never written to the entity.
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
    /// This wraps one standing work order as a pickable row. The entity's status decides whether
    /// the row can be picked. A picked row must have a due date, and unpicking a pickable row
    /// clears that date.
    /// </summary>
    public partial class TriggerStandingWorkOrderViewModel : BaseEntityWrapper<TriggerStandingWorkOrder>
    {
        #region Constructors

        /// <summary>
        /// This starts as true so a row is pickable until OnInitialised finds a locking status.
        /// </summary>
        private bool _isEnabled = true;

        /// <summary>
        /// Passes true for isStartMarkingDirty.
        /// </summary>
        public TriggerStandingWorkOrderViewModel(TriggerStandingWorkOrder entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here. The constructor that builds a new
        /// TriggerStandingWorkOrder passes true instead.
        /// </summary>
        public TriggerStandingWorkOrderViewModel(TriggerStandingWorkOrder entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Must come after the base call, because OnInitialised reads PstId and StatusId
            // through the mapped getters and writes Entity.DueDate directly, so the entity has to
            // be set by then.
            OnInitialised();
        }

        public TriggerStandingWorkOrderViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a freshly built TriggerStandingWorkOrder, so OnInitialised sees whatever PstId and
        /// StatusId a new instance starts with.
        /// </summary>
        public TriggerStandingWorkOrderViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TriggerStandingWorkOrder(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised. No validation is registered, the row stays
        /// pickable, and every mapped getter returns null or false while Entity is null.
        /// </summary>
        public TriggerStandingWorkOrderViewModel()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// OnInitialised copies StatusShortCode here for a locked row and sets it to null
        /// otherwise. Changing StatusShortCode later does not update it.
        /// </summary>
        public string UpdatedStatusShortCode
        {
            get
            {
                return _updatedStatusShortCode;
            }
            set
            {
                Set(() => UpdatedStatusShortCode, ref _updatedStatusShortCode, value);
            }
        }
        /// <summary>
        /// Paired with UpdatedStatusShortCode and set in the same two branches of OnInitialised,
        /// from StatusDescription.
        /// </summary>
        public string UpdatedStatus
        {
            get
            {
                return _updatedStatus;
            }
            set
            {
                Set(() => UpdatedStatus, ref _updatedStatus, value);
            }
        }
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // On a locked row a request to pick is turned into false. If the row is already
                // unpicked, Set then sees no change, and neither the due date update nor
                // OnSelected runs.
                OnIsSelectedChanging(ref value);
                // Set returns true only when the stored value changed. Example, enabled row going
                // true to false: Set returns true, UpdateDueDate sets DueDate to null, then
                // OnSelected runs. Going false to true, the due date is kept and OnSelected still
                // runs.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }   
        }

        /// <summary>
        /// Setting this does not look at IsSelected. A row that is already picked when IsEnabled
        /// turns false stays picked until its next set, which then coerces the value to false.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                Set(() => IsEnabled, ref _isEnabled, value);
            }
        }

        #endregion
        #region Validations
        #endregion
        #region Events

        /// <summary>
        /// Runs before Set and changes the value by reference, so the coerced false is what Set
        /// compares and stores. It reads the _isEnabled field, not the property.
        /// </summary>
        private void OnIsSelectedChanging(ref bool value)
        {
            if (!_isEnabled)
            {
                value = false;
            }
        }

        private void OnIsSelectedChanged()
        {
            // The due date is cleared before the screen is notified, so the OnSelected handler
            // already sees the cleared date.
            UpdateDueDate();
            // Invokes the single OnSelected delegate if one is assigned. With none assigned,
            // nothing happens.
            RaiseOnSelected();
        }

        #endregion

        #region Overridden methods

        public override void Cleanup()
        {
            // The handler is dropped before base cleanup so the view model no longer keeps the
            // subscriber alive.
            OnSelected = null;
            base.Cleanup();
        }

        #endregion

        #region Mapped properties

        public string PjbId
        {
            // Returns null when no entity is wrapped, the same as a value that was never filled
            // in.
            get { return Entity == null ? null : Entity.PjbId; }

            // The setter does nothing without an entity. It marks the row dirty only on a real
            // change, but always raises the notification. The other mapped setters below follow
            // the same rule.
            set
            {
                if (Entity != null)
                {
                    // String Equals is ordinal and case-sensitive, so "a" replacing "A" marks the
                    // row dirty, and so does an empty string replacing null.
                    if (!Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjbId);
                }
            }
        }

        public string PstId
        {
            get { return Entity == null ? null : Entity.PstId; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        public string PwoId
        {
            get { return Entity == null ? null : Entity.PwoId; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }

        public string PtrId
        {
            get { return Entity == null ? null : Entity.PtrId; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string JobName
        {
            get { return Entity == null ? null : Entity.JobName; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity == null ? null : Entity.ComponentName; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string JobTypeShortCode
        {
            get { return Entity == null ? null : Entity.JobTypeShortCode; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeShortCode, value))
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
            get { return Entity == null ? null : Entity.JobTypeDescription; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }

        public string ResponsibleRankShortCode
        {
            get { return Entity == null ? null : Entity.ResponsibleRankShortCode; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleRankShortCode, value))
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
            get { return Entity == null ? null : Entity.ResponsibleRankDescription; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleRankDescription, value))
                    {
                        Entity.ResponsibleRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankDescription);
                }
            }
        }

        public bool IsCritical
        {
            // Returns false without an entity, so a missing entity and a non-critical one look the
            // same to the view.
            get { return Entity == null ? false : Entity.IsCritical; }

            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed bools by value, so assigning the current flag
                    // again does not mark the row dirty.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public string StatusId
        {
            // StatusId is read only once, in OnInitialised, to decide the lock. Nothing in this
            // class re-evaluates IsEnabled or the updated status when it changes later.
            get { return Entity == null ? null : Entity.StatusId; }

            set
            {
                if (Entity != null)
                {
                    // A new StatusId does not change StatusShortCode or StatusDescription. Each
                    // must be set on its own to keep the three consistent.
                    if (!Equals(Entity.StatusId, value))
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
            // Shown as UpdatedStatusShortCode only for rows that OnInitialised locked.
            get { return Entity == null ? null : Entity.StatusShortCode; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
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
            // OnInitialised copies this into UpdatedStatus for a locked row. A later change here
            // does not flow into UpdatedStatus.
            get { return Entity == null ? null : Entity.StatusDescription; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        #endregion

    }
}

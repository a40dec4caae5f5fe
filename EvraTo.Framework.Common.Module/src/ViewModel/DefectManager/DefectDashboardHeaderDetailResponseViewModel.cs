/*
 * Wraps one DefectDashboardHeaderDetailResponse entity held by the base class and exposes its
 * sixteen nullable integer counts as bindable properties for a defect dashboard header. Each
 * getter reads straight from the entity. Each setter runs the same sequence: a Changing hook that
 * may rewrite the incoming value, an equality check against the entity, then a write, dirty
 * marking and a Changed hook when the value differs, and finally a property-changed notification.
 * The entity reference is the only state the properties share, and each setter touches only its
 * own entity field apart from whatever its hooks do. The constructor supplies a fresh entity
 * before two initialisation hooks run.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.DefectManager;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class DefectDashboardHeaderDetailResponseViewModel : BaseEntityWrapper<DefectDashboardHeaderDetailResponse>
    {

        #region OpenDefectsTotalCount
        /// <summary>
        /// Every count follows the same pattern. A null entity reads as null and silently ignores
        /// writes. The Changing hook may alter the value, dirty marking and the Changed hook run
        /// only when the value differs, and PropertyChanged is raised on every accepted write.
        /// </summary>
        public System.Nullable<int> OpenDefectsTotalCount
        {
            get
            {
                // Returning null rather than 0 when there is no entity lets bindings show a blank
                // instead of a misleading zero.
                return Entity == null ? null : Entity.OpenDefectsTotalCount;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook gets the value by reference before the comparison, so it decides
                    // what is compared and stored: stored 5, assigned 7, hook rewrites it to 5,
                    // then Equals(5, 5) is true and nothing is written, marked dirty or passed to
                    // the Changed hook.
                    OnOpenDefectsTotalCountChanging(ref value);

                    // object.Equals treats two nulls as equal, so setting null over null does not
                    // mark the wrapper dirty.
                    if (!object.Equals(Entity.OpenDefectsTotalCount, value))
                    {
                        // The entity is written before the Changed hook and the notification, so
                        // both see the new value when they read this property.
                        Entity.OpenDefectsTotalCount = value;
                        // A null-to-zero change counts as a real change here and marks the wrapper
                        // dirty.
                        this.AddConditionalIsDirty();

                        this.OnOpenDefectsTotalCountChanged();
                    }

                    // This notification is raised even when nothing changed, so bound views
                    // refresh after every assignment, including one whose value was adjusted in
                    // the Changing hook.
                    this.RaisePropertyChanged(() => this.OpenDefectsTotalCount);
                }
            }
        }

        #endregion

        #region OpenCriticalCount
        /// <summary>
        /// This property and every one below repeat the setter pattern of OpenDefectsTotalCount
        /// with no shared helper, so a change to that pattern has to be made in all sixteen places.
        /// </summary>
        public System.Nullable<int> OpenCriticalCount
        {
            get
            {
                return Entity == null ? null : Entity.OpenCriticalCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnOpenCriticalCountChanging(ref value);

                    // Both operands box to either an int or null, so object.Equals compares values
                    // rather than references: a stored 3 and an assigned 3 compare equal even
                    // though each boxing makes a new object.
                    if (!object.Equals(Entity.OpenCriticalCount, value))
                    {
                        Entity.OpenCriticalCount = value;
                        // Dirty marking comes before the Changed hook, so that hook runs after
                        // AddConditionalIsDirty has already been applied for this write.
                        this.AddConditionalIsDirty();

                        // Runs only for a real change, so code placed in this hook is not
                        // triggered by repeated assignments of the same count.
                        this.OnOpenCriticalCountChanged();
                    }

                    // The property is named through a lambda rather than a string literal, so
                    // renaming the property through refactoring also updates the notification.
                    this.RaisePropertyChanged(() => this.OpenCriticalCount);
                }
            }
        }

        #endregion

        #region OpenTechnicalDefectsCount
        public System.Nullable<int> OpenTechnicalDefectsCount
        {
            get
            {
                return Entity == null ? null : Entity.OpenTechnicalDefectsCount;
            }
            set
            {
                if (Entity != null)
                {
                    // When no implementation of this partial hook exists, the C# compiler removes
                    // the call entirely, so the value reaches the comparison exactly as assigned.
                    OnOpenTechnicalDefectsCountChanging(ref value);

                    if (!object.Equals(Entity.OpenTechnicalDefectsCount, value))
                    {
                        Entity.OpenTechnicalDefectsCount = value;
                        this.AddConditionalIsDirty();

                        this.OnOpenTechnicalDefectsCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.OpenTechnicalDefectsCount);
                }
            }
        }

        #endregion

        #region OpenVOIRatingCount
        public System.Nullable<int> OpenVOIRatingCount
        {
            get
            {
                return Entity == null ? null : Entity.OpenVOIRatingCount;
            }
            set
            {
                // With a null Entity the whole block is skipped, so neither hook runs and no
                // notification is raised; a bound view keeps whatever it last read.
                if (Entity != null)
                {
                    OnOpenVOIRatingCountChanging(ref value);

                    if (!object.Equals(Entity.OpenVOIRatingCount, value))
                    {
                        Entity.OpenVOIRatingCount = value;
                        this.AddConditionalIsDirty();

                        this.OnOpenVOIRatingCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.OpenVOIRatingCount);
                }
            }
        }

        #endregion

        #region AwaitingClosureCount
        public System.Nullable<int> AwaitingClosureCount
        {
            get
            {
                // The count is read from the entity on every access with no caching, so a value
                // written directly to the entity shows up on the next read, though no notification
                // announces it.
                return Entity == null ? null : Entity.AwaitingClosureCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnAwaitingClosureCountChanging(ref value);

                    if (!object.Equals(Entity.AwaitingClosureCount, value))
                    {
                        Entity.AwaitingClosureCount = value;
                        this.AddConditionalIsDirty();

                        this.OnAwaitingClosureCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.AwaitingClosureCount);
                }
            }
        }

        #endregion

        #region ReopenedDefectsCount
        public System.Nullable<int> ReopenedDefectsCount
        {
            get
            {
                return Entity == null ? null : Entity.ReopenedDefectsCount;
            }
            set
            {
                if (Entity != null)
                {
                    // No range check is made, so a negative count is stored as given unless the
                    // Changing hook alters it.
                    OnReopenedDefectsCountChanging(ref value);

                    if (!object.Equals(Entity.ReopenedDefectsCount, value))
                    {
                        Entity.ReopenedDefectsCount = value;
                        this.AddConditionalIsDirty();

                        this.OnReopenedDefectsCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.ReopenedDefectsCount);
                }
            }
        }

        #endregion

        #region PendingRescheduleCount
        public System.Nullable<int> PendingRescheduleCount
        {
            get
            {
                return Entity == null ? null : Entity.PendingRescheduleCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnPendingRescheduleCountChanging(ref value);

                    // Clearing a count is a real change: stored 2, assigned null, Equals(2, null)
                    // is false, so the entity field becomes null and the wrapper is marked dirty.
                    if (!object.Equals(Entity.PendingRescheduleCount, value))
                    {
                        Entity.PendingRescheduleCount = value;
                        this.AddConditionalIsDirty();

                        this.OnPendingRescheduleCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.PendingRescheduleCount);
                }
            }
        }

        #endregion

        #region PlannedForDrydockCount
        /// <summary>
        /// The four planned counts for drydock, layover, sea and port are independent fields;
        /// nothing here keeps them in step with each other or with OpenDefectsTotalCount.
        /// </summary>
        public System.Nullable<int> PlannedForDrydockCount
        {
            get
            {
                return Entity == null ? null : Entity.PlannedForDrydockCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlannedForDrydockCountChanging(ref value);

                    if (!object.Equals(Entity.PlannedForDrydockCount, value))
                    {
                        Entity.PlannedForDrydockCount = value;
                        this.AddConditionalIsDirty();

                        this.OnPlannedForDrydockCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.PlannedForDrydockCount);
                }
            }
        }

        #endregion

        #region PlannedForLayoverCount
        public System.Nullable<int> PlannedForLayoverCount
        {
            get
            {
                return Entity == null ? null : Entity.PlannedForLayoverCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlannedForLayoverCountChanging(ref value);

                    if (!object.Equals(Entity.PlannedForLayoverCount, value))
                    {
                        Entity.PlannedForLayoverCount = value;
                        this.AddConditionalIsDirty();

                        this.OnPlannedForLayoverCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.PlannedForLayoverCount);
                }
            }
        }

        #endregion

        #region PlannedAtSeaCount
        public System.Nullable<int> PlannedAtSeaCount
        {
            get
            {
                return Entity == null ? null : Entity.PlannedAtSeaCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlannedAtSeaCountChanging(ref value);

                    if (!object.Equals(Entity.PlannedAtSeaCount, value))
                    {
                        Entity.PlannedAtSeaCount = value;
                        this.AddConditionalIsDirty();

                        this.OnPlannedAtSeaCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.PlannedAtSeaCount);
                }
            }
        }

        #endregion

        #region PlannedAtPortCount
        public System.Nullable<int> PlannedAtPortCount
        {
            get
            {
                return Entity == null ? null : Entity.PlannedAtPortCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlannedAtPortCountChanging(ref value);

                    if (!object.Equals(Entity.PlannedAtPortCount, value))
                    {
                        Entity.PlannedAtPortCount = value;
                        this.AddConditionalIsDirty();

                        this.OnPlannedAtPortCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.PlannedAtPortCount);
                }
            }
        }

        #endregion

        #region OpenAwaitingCocCount
        /// <summary>
        /// Awaiting and approved counts are separate fields, so moving an item from awaiting to
        /// approved takes two assignments, each with its own hooks, dirty marking and notification.
        /// </summary>
        public System.Nullable<int> OpenAwaitingCocCount
        {
            get
            {
                return Entity == null ? null : Entity.OpenAwaitingCocCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnOpenAwaitingCocCountChanging(ref value);

                    if (!object.Equals(Entity.OpenAwaitingCocCount, value))
                    {
                        Entity.OpenAwaitingCocCount = value;
                        this.AddConditionalIsDirty();

                        this.OnOpenAwaitingCocCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.OpenAwaitingCocCount);
                }
            }
        }

        #endregion

        #region OpenAwaitingFlagCount
        public System.Nullable<int> OpenAwaitingFlagCount
        {
            get
            {
                return Entity == null ? null : Entity.OpenAwaitingFlagCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnOpenAwaitingFlagCountChanging(ref value);

                    if (!object.Equals(Entity.OpenAwaitingFlagCount, value))
                    {
                        Entity.OpenAwaitingFlagCount = value;
                        this.AddConditionalIsDirty();

                        this.OnOpenAwaitingFlagCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.OpenAwaitingFlagCount);
                }
            }
        }

        #endregion

        #region OpenApprovedCocCount
        public System.Nullable<int> OpenApprovedCocCount
        {
            get
            {
                return Entity == null ? null : Entity.OpenApprovedCocCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnOpenApprovedCocCountChanging(ref value);

                    if (!object.Equals(Entity.OpenApprovedCocCount, value))
                    {
                        Entity.OpenApprovedCocCount = value;
                        this.AddConditionalIsDirty();

                        this.OnOpenApprovedCocCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.OpenApprovedCocCount);
                }
            }
        }

        #endregion

        #region OpenApprovedFlagCount
        public System.Nullable<int> OpenApprovedFlagCount
        {
            get
            {
                return Entity == null ? null : Entity.OpenApprovedFlagCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnOpenApprovedFlagCountChanging(ref value);

                    if (!object.Equals(Entity.OpenApprovedFlagCount, value))
                    {
                        Entity.OpenApprovedFlagCount = value;
                        this.AddConditionalIsDirty();

                        this.OnOpenApprovedFlagCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.OpenApprovedFlagCount);
                }
            }
        }

        #endregion

        #region OpenActionCount
        /// <summary>
        /// OpenActionCount follows the same sequence as the other counts and is likewise
        /// independent of them.
        /// </summary>
        public System.Nullable<int> OpenActionCount
        {
            get
            {
                return Entity == null ? null : Entity.OpenActionCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnOpenActionCountChanging(ref value);

                    if (!object.Equals(Entity.OpenActionCount, value))
                    {
                        Entity.OpenActionCount = value;
                        this.AddConditionalIsDirty();

                        this.OnOpenActionCountChanged();
                    }

                    // The notification is raised inside the Entity check, so a write that is
                    // ignored for want of an entity raises nothing.
                    this.RaisePropertyChanged(() => this.OpenActionCount);
                }
            }
        }

        #endregion

        /// <summary>
        /// Starts from an empty response entity, so every count is null until one is assigned.
        /// OnCreated runs before OnInitialised.
        /// </summary>
        public DefectDashboardHeaderDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new DefectDashboardHeaderDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // The base constructor has finished by now, so any count assigned from OnCreated or
            // OnInitialised goes through the same setter sequence as a later assignment, hooks and
            // dirty marking included.
            this.OnCreated();
            this.OnInitialised();
        }
        /// <summary>
        /// Each count has a Changing hook that takes the value by ref and a parameterless Changed
        /// hook; as partial methods without access modifiers they return void, and any left without
        /// an implementation in another part of the class compile to nothing along with their
        /// calls.
        /// </summary>
        partial void OnOpenDefectsTotalCountChanging(ref System.Nullable<int> value);
        partial void OnOpenDefectsTotalCountChanged();
        partial void OnOpenCriticalCountChanging(ref System.Nullable<int> value);
        partial void OnOpenCriticalCountChanged();
        partial void OnOpenTechnicalDefectsCountChanging(ref System.Nullable<int> value);
        partial void OnOpenTechnicalDefectsCountChanged();
        partial void OnOpenVOIRatingCountChanging(ref System.Nullable<int> value);
        partial void OnOpenVOIRatingCountChanged();
        partial void OnAwaitingClosureCountChanging(ref System.Nullable<int> value);
        partial void OnAwaitingClosureCountChanged();
        partial void OnReopenedDefectsCountChanging(ref System.Nullable<int> value);
        partial void OnReopenedDefectsCountChanged();
        partial void OnPendingRescheduleCountChanging(ref System.Nullable<int> value);
        partial void OnPendingRescheduleCountChanged();
        partial void OnPlannedForDrydockCountChanging(ref System.Nullable<int> value);
        partial void OnPlannedForDrydockCountChanged();
        partial void OnPlannedForLayoverCountChanging(ref System.Nullable<int> value);
        partial void OnPlannedForLayoverCountChanged();
        partial void OnPlannedAtSeaCountChanging(ref System.Nullable<int> value);
        partial void OnPlannedAtSeaCountChanged();
        partial void OnPlannedAtPortCountChanging(ref System.Nullable<int> value);
        partial void OnPlannedAtPortCountChanged();
        partial void OnOpenAwaitingCocCountChanging(ref System.Nullable<int> value);
        partial void OnOpenAwaitingCocCountChanged();
        partial void OnOpenAwaitingFlagCountChanging(ref System.Nullable<int> value);
        partial void OnOpenAwaitingFlagCountChanged();
        partial void OnOpenApprovedCocCountChanging(ref System.Nullable<int> value);
        partial void OnOpenApprovedCocCountChanged();
        partial void OnOpenApprovedFlagCountChanging(ref System.Nullable<int> value);
        partial void OnOpenApprovedFlagCountChanged();
        partial void OnOpenActionCountChanging(ref System.Nullable<int> value);
        partial void OnOpenActionCountChanged();
    }

}

/*
 * Wraps a PMSHeaderDetail entity for data binding, exposing seventeen integer counters and
 * percentages that read from and write through to the wrapped entity. Every setter follows the
 * same sequence when an entity is present. A partial Changing hook may rewrite the incoming value,
 * which is then compared with the stored one; only on a difference is it stored,
 * AddConditionalIsDirty called and the Changed hook run. A property-changed notification follows
 * whether or not the value differed. With no entity, getters return 0 and setters do nothing, and
 * the two constructors either build a fresh entity or wrap a supplied one.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using PMSHeaderDetail = EvraTo.Contracts.Custom.PlannedMaintenance.PMSHeaderDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    public partial class PMSHeaderDetailViewModel : BaseEntityWrapper<PMSHeaderDetail>
    {
        #region Properties
        /// <summary>Sets / Gets value for  WorkOrderDueCount</summary>
        public int WorkOrderDueCount
        {
            // A null Entity reads as 0, so a binding shows zero rather than failing; because 0 is
            // also a legitimate count, this value alone cannot tell a missing entity from an empty
            // one.
            get { return Entity != null ? Entity.WorkOrderDueCount : default(int); }
            set
            {
                // Without an entity the assignment is dropped silently and no notification is
                // raised, so a value set before an entity is attached is lost rather than applied
                // later.
                if (Entity != null)
                {
                    // The hook receives the value by reference, so an implementation in another
                    // part of this partial class can replace it before comparison and storage; if
                    // no part implements it, the call does nothing.
                    OnWorkOrderDueCountChanging(ref value);
                    // object.Equals boxes both ints and compares them by value, so assigning 5
                    // over a stored 5 skips the store, the dirty marking and the Changed hook.
                    if (!object.Equals(Entity.WorkOrderDueCount, value))
                    {
                        // The entity field is written before AddConditionalIsDirty and the Changed
                        // hook, so both already see the new value when they run.
                        Entity.WorkOrderDueCount = value;
                        AddConditionalIsDirty();
                        OnWorkOrderDueCountChanged();
                    }
                    // Raised outside the equality check, so listeners are notified even when the
                    // value was unchanged, including when the Changing hook rewrote it back to the
                    // stored value.
                    RaisePropertyChanged(() => WorkOrderDueCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  WorkOrderOverdueCount</summary>
        public int WorkOrderOverdueCount
        {
            // Same null rule as the other counters: no entity yields 0.
            get { return Entity != null ? Entity.WorkOrderOverdueCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    // A Changing hook can in effect veto a change by setting value back to the
                    // current entity value, which makes the comparison below find them equal and
                    // skip storage.
                    OnWorkOrderOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.WorkOrderOverdueCount, value))
                    {
                        Entity.WorkOrderOverdueCount = value;
                        AddConditionalIsDirty();
                        OnWorkOrderOverdueCountChanged();
                    }
                    // Only this property is announced; no other counter is re-announced when this
                    // one changes.
                    RaisePropertyChanged(() => WorkOrderOverdueCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  WorkOrderDoneCount</summary>
        public int WorkOrderDoneCount
        {
            // The done count is read straight from the entity; nothing here derives it from the
            // due and overdue counts.
            get { return Entity != null ? Entity.WorkOrderDoneCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderDoneCountChanging(ref value);
                    // A value rewritten by the Changing hook is what gets compared and stored, not
                    // the value the caller assigned.
                    if (!object.Equals(Entity.WorkOrderDoneCount, value))
                    {
                        Entity.WorkOrderDoneCount = value;
                        AddConditionalIsDirty();
                        OnWorkOrderDoneCountChanged();
                    }
                    // Notification runs for every assignment made while an entity is present, so
                    // repeated identical assignments each raise an event.
                    RaisePropertyChanged(() => WorkOrderDoneCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  WorkOrderOverduePercentage</summary>
        public int WorkOrderOverduePercentage
        {
            // The percentage is not computed here from the due, overdue or done counts; it is
            // whatever integer the entity holds, so it is a whole number.
            get { return Entity != null ? Entity.WorkOrderOverduePercentage : default(int); }
            set
            {
                if (Entity != null)
                {
                    // The setter accepts any int, so keeping the percentage within 0 to 100
                    // depends on the Changing hook or on whoever assigns it.
                    OnWorkOrderOverduePercentageChanging(ref value);
                    if (!object.Equals(Entity.WorkOrderOverduePercentage, value))
                    {
                        // Writing the percentage does not recalculate or touch
                        // WorkOrderOverdueCount or WorkOrderDueCount, and writing those counts
                        // does not update this value either.
                        Entity.WorkOrderOverduePercentage = value;
                        AddConditionalIsDirty();
                        OnWorkOrderOverduePercentageChanged();
                    }
                    RaisePropertyChanged(() => WorkOrderOverduePercentage);
                }
            }
        }
        /// <summary>Sets / Gets value for  CriticalComponentWODueCount</summary>
        public int CriticalComponentWODueCount
        {
            // Critical-component counters mirror the general work-order counters but are
            // independent entity fields, read with the same zero-on-null rule.
            get { return Entity != null ? Entity.CriticalComponentWODueCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook runs only when an entity is present; with a null Entity
                    // neither hook is called.
                    OnCriticalComponentWODueCountChanging(ref value);
                    if (!object.Equals(Entity.CriticalComponentWODueCount, value))
                    {
                        Entity.CriticalComponentWODueCount = value;
                        AddConditionalIsDirty();
                        OnCriticalComponentWODueCountChanged();
                    }
                    // Raised even when the comparison found no change, so a view bound here
                    // refreshes on every assignment.
                    RaisePropertyChanged(() => CriticalComponentWODueCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  CriticalComponentWOOverdueCount</summary>
        public int CriticalComponentWOOverdueCount
        {
            // Reads the entity field as is; no relation to CriticalComponentWODueCount is
            // enforced.
            get { return Entity != null ? Entity.CriticalComponentWOOverdueCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnCriticalComponentWOOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.CriticalComponentWOOverdueCount, value))
                    {
                        // Stored only after the equality check, so an unchanged value leaves the
                        // entity and its dirty state untouched.
                        Entity.CriticalComponentWOOverdueCount = value;
                        AddConditionalIsDirty();
                        OnCriticalComponentWOOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => CriticalComponentWOOverdueCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  CriticalComponentWODoneCount</summary>
        public int CriticalComponentWODoneCount
        {
            // Returns 0 without an entity, in the same way as every other counter in this class.
            get { return Entity != null ? Entity.CriticalComponentWODoneCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnCriticalComponentWODoneCountChanging(ref value);
                    if (!object.Equals(Entity.CriticalComponentWODoneCount, value))
                    {
                        Entity.CriticalComponentWODoneCount = value;
                        AddConditionalIsDirty();
                        OnCriticalComponentWODoneCountChanged();
                    }
                    // Notification follows the Changed hook, so anything the hook changes is in
                    // place before listeners react.
                    RaisePropertyChanged(() => CriticalComponentWODoneCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  CriticalComponentWOOverduePercentage</summary>
        public int CriticalComponentWOOverduePercentage
        {
            // A whole-number percentage taken directly from the entity.
            get { return Entity != null ? Entity.CriticalComponentWOOverduePercentage : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnCriticalComponentWOOverduePercentageChanging(ref value);
                    // Like the other percentage setters, this accepts negative values and values
                    // above 100 unless the Changing hook intervenes.
                    if (!object.Equals(Entity.CriticalComponentWOOverduePercentage, value))
                    {
                        Entity.CriticalComponentWOOverduePercentage = value;
                        AddConditionalIsDirty();
                        OnCriticalComponentWOOverduePercentageChanged();
                    }
                    RaisePropertyChanged(() => CriticalComponentWOOverduePercentage);
                }
            }
        }
        /// <summary>Sets / Gets value for  ShipsWorkOrderPlannedCount</summary>
        public int ShipsWorkOrderPlannedCount
        {
            // The ship counters have only planned and done values, with no overdue count or
            // percentage in this group.
            get { return Entity != null ? Entity.ShipsWorkOrderPlannedCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    // The hook may adjust the planned count before it is compared with the stored
                    // value.
                    OnShipsWorkOrderPlannedCountChanging(ref value);
                    if (!object.Equals(Entity.ShipsWorkOrderPlannedCount, value))
                    {
                        Entity.ShipsWorkOrderPlannedCount = value;
                        AddConditionalIsDirty();
                        OnShipsWorkOrderPlannedCountChanged();
                    }
                    RaisePropertyChanged(() => ShipsWorkOrderPlannedCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  ShipsWorkOrderDoneCount</summary>
        public int ShipsWorkOrderDoneCount
        {
            // Read with the zero-on-null rule; no link to ShipsWorkOrderPlannedCount is computed
            // here.
            get { return Entity != null ? Entity.ShipsWorkOrderDoneCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnShipsWorkOrderDoneCountChanging(ref value);
                    if (!object.Equals(Entity.ShipsWorkOrderDoneCount, value))
                    {
                        Entity.ShipsWorkOrderDoneCount = value;
                        AddConditionalIsDirty();
                        OnShipsWorkOrderDoneCountChanged();
                    }
                    // Raised for every assignment made while an entity exists.
                    RaisePropertyChanged(() => ShipsWorkOrderDoneCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  DaughterTotalWorkOrderDueCount</summary>
        public int DaughterTotalWorkOrderDueCount
        {
            // The daughter totals are separate entity fields; nothing in this class sums them from
            // other counters.
            get { return Entity != null ? Entity.DaughterTotalWorkOrderDueCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnDaughterTotalWorkOrderDueCountChanging(ref value);
                    if (!object.Equals(Entity.DaughterTotalWorkOrderDueCount, value))
                    {
                        // Only a changed value reaches the entity, followed by dirty marking.
                        Entity.DaughterTotalWorkOrderDueCount = value;
                        AddConditionalIsDirty();
                        OnDaughterTotalWorkOrderDueCountChanged();
                    }
                    RaisePropertyChanged(() => DaughterTotalWorkOrderDueCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  DaughterTotalWorkOrderOverdueCount</summary>
        public int DaughterTotalWorkOrderOverdueCount
        {
            get { return Entity != null ? Entity.DaughterTotalWorkOrderOverdueCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook sees the value before the equality test, so its result
                    // decides whether a change is recorded.
                    OnDaughterTotalWorkOrderOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.DaughterTotalWorkOrderOverdueCount, value))
                    {
                        Entity.DaughterTotalWorkOrderOverdueCount = value;
                        AddConditionalIsDirty();
                        OnDaughterTotalWorkOrderOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => DaughterTotalWorkOrderOverdueCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  DaughterTotalPriorOverDueCount</summary>
        public int DaughterTotalPriorOverDueCount
        {
            // Spelled OverDue with a capital D; bindings and hook implementations must use this
            // exact name.
            get { return Entity != null ? Entity.DaughterTotalPriorOverDueCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnDaughterTotalPriorOverDueCountChanging(ref value);
                    if (!object.Equals(Entity.DaughterTotalPriorOverDueCount, value))
                    {
                        // Assigned only when the value differs from the stored one.
                        Entity.DaughterTotalPriorOverDueCount = value;
                        AddConditionalIsDirty();
                        OnDaughterTotalPriorOverDueCountChanged();
                    }
                    RaisePropertyChanged(() => DaughterTotalPriorOverDueCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  NonCriticalWorkOrderDueCount</summary>
        public int NonCriticalWorkOrderDueCount
        {
            // Non-critical counters form a group parallel to the critical-component group, with
            // their own four entity fields.
            get { return Entity != null ? Entity.NonCriticalWorkOrderDueCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnNonCriticalWorkOrderDueCountChanging(ref value);
                    if (!object.Equals(Entity.NonCriticalWorkOrderDueCount, value))
                    {
                        // The new count is stored before AddConditionalIsDirty runs, so any dirty
                        // check made there sees the updated entity.
                        Entity.NonCriticalWorkOrderDueCount = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWorkOrderDueCountChanged();
                    }
                    RaisePropertyChanged(() => NonCriticalWorkOrderDueCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  NonCriticalWorkOrderOverdueCount</summary>
        public int NonCriticalWorkOrderOverdueCount
        {
            get { return Entity != null ? Entity.NonCriticalWorkOrderOverdueCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    // The ref parameter lets the hook alter the overdue count before it is
                    // compared.
                    OnNonCriticalWorkOrderOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.NonCriticalWorkOrderOverdueCount, value))
                    {
                        Entity.NonCriticalWorkOrderOverdueCount = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWorkOrderOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => NonCriticalWorkOrderOverdueCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  NonCriticalWorkOrderDoneCount</summary>
        public int NonCriticalWorkOrderDoneCount
        {
            // Returns 0 when no entity is wrapped.
            get { return Entity != null ? Entity.NonCriticalWorkOrderDoneCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnNonCriticalWorkOrderDoneCountChanging(ref value);
                    if (!object.Equals(Entity.NonCriticalWorkOrderDoneCount, value))
                    {
                        Entity.NonCriticalWorkOrderDoneCount = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWorkOrderDoneCountChanged();
                    }
                    // Notification still fires when the stored value did not change.
                    RaisePropertyChanged(() => NonCriticalWorkOrderDoneCount);
                }
            }
        }
        /// <summary>Sets / Gets value for  NonCriticalWorkOrderOverduePercentage</summary>
        public int NonCriticalWorkOrderOverduePercentage
        {
            // Taken directly from the entity as a whole number, with no calculation from the
            // non-critical counts.
            get { return Entity != null ? Entity.NonCriticalWorkOrderOverduePercentage : default(int); }
            set
            {
                if (Entity != null)
                {
                    // Any range rule for this percentage would have to come from this hook, since
                    // the setter imposes none.
                    OnNonCriticalWorkOrderOverduePercentageChanging(ref value);
                    if (!object.Equals(Entity.NonCriticalWorkOrderOverduePercentage, value))
                    {
                        Entity.NonCriticalWorkOrderOverduePercentage = value;
                        AddConditionalIsDirty();
                        OnNonCriticalWorkOrderOverduePercentageChanged();
                    }
                    RaisePropertyChanged(() => NonCriticalWorkOrderOverduePercentage);
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds a new, empty PMSHeaderDetail, passing true as the third base argument along with
        /// the caller's isStartMarkingDirty.
        /// </summary>
        public PMSHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PMSHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first and then OnInitialised, so setup for a new entity is done
            // before the initialisation shared with the wrapping constructor.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity, passing false as the third base argument and always true for
        /// the marking flag, so the caller cannot choose it on this path.
        /// </summary>
        public PMSHeaderDetailViewModel(PMSHeaderDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // Only OnInitialised runs here; OnCreated is called only from the constructor that
            // builds a new entity.
            OnInitialised();
        }
        /// <summary>
        /// Each Changing hook takes the value by ref and each Changed hook takes nothing; because
        /// all are partial, any pair may be left unimplemented without effect.
        /// </summary>
        partial void OnWorkOrderDueCountChanging(ref int value);
        partial void OnWorkOrderDueCountChanged();
        partial void OnWorkOrderOverdueCountChanging(ref int value);
        partial void OnWorkOrderOverdueCountChanged();
        partial void OnWorkOrderDoneCountChanging(ref int value);
        partial void OnWorkOrderDoneCountChanged();
        /// <summary>
        /// The percentage hooks take an int by ref, matching the integer type of the property.
        /// </summary>
        partial void OnWorkOrderOverduePercentageChanging(ref int value);
        partial void OnWorkOrderOverduePercentageChanged();
        partial void OnCriticalComponentWODueCountChanging(ref int value);
        partial void OnCriticalComponentWODueCountChanged();
        partial void OnCriticalComponentWOOverdueCountChanging(ref int value);
        partial void OnCriticalComponentWOOverdueCountChanged();
        partial void OnCriticalComponentWODoneCountChanging(ref int value);
        partial void OnCriticalComponentWODoneCountChanged();
        partial void OnCriticalComponentWOOverduePercentageChanging(ref int value);
        partial void OnCriticalComponentWOOverduePercentageChanged();
        /// <summary>
        /// An implementation must match this name and signature exactly to attach to the setter's
        /// call.
        /// </summary>
        partial void OnShipsWorkOrderPlannedCountChanging(ref int value);
        partial void OnShipsWorkOrderPlannedCountChanged();
        partial void OnShipsWorkOrderDoneCountChanging(ref int value);
        partial void OnShipsWorkOrderDoneCountChanged();
        partial void OnDaughterTotalWorkOrderDueCountChanging(ref int value);
        partial void OnDaughterTotalWorkOrderDueCountChanged();
        partial void OnDaughterTotalWorkOrderOverdueCountChanging(ref int value);
        partial void OnDaughterTotalWorkOrderOverdueCountChanged();
        /// <summary>
        /// The implementing declaration must keep the OverDue spelling used here.
        /// </summary>
        partial void OnDaughterTotalPriorOverDueCountChanging(ref int value);
        partial void OnDaughterTotalPriorOverDueCountChanged();
        partial void OnNonCriticalWorkOrderDueCountChanging(ref int value);
        partial void OnNonCriticalWorkOrderDueCountChanged();
        partial void OnNonCriticalWorkOrderOverdueCountChanging(ref int value);
        partial void OnNonCriticalWorkOrderOverdueCountChanged();
        partial void OnNonCriticalWorkOrderDoneCountChanging(ref int value);
        partial void OnNonCriticalWorkOrderDoneCountChanged();
        /// <summary>
        /// This is the last hook pair, one Changing and one Changed for each of the seventeen
        /// properties.
        /// </summary>
        partial void OnNonCriticalWorkOrderOverduePercentageChanging(ref int value);
        partial void OnNonCriticalWorkOrderOverduePercentageChanged();
    }
}

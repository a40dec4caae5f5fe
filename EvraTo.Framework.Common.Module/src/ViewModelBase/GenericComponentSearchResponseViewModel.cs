/*
 * Wraps a GenericComponentSearchResponse entity as a bindable row: each property reads through to
 * the matching entity field and writes back to it. Every setter follows the same steps: it ignores
 * the write when Entity is null, compares the old and new values with object.Equals, stores the
 * value and calls AddConditionalIsDirty only on a real change, and then raises the property change
 * in either case. ComponentCode also runs the partial hooks declared at the end of the class
 * around its write. Selection listeners are plain delegate fields: RaiseSelectionChanged invokes
 * them, and Cleanup clears them before the base cleanup.
 */
using System;
using EvraTo.Contracts.Custom.ComponentMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericComponentSearchResponseViewModel : BaseEntityWrapper<GenericComponentSearchResponse>
    {
        /// <summary>
        /// Raised without arguments by RaiseSelectionChanged, before OnSelectedComponentChanged.
        /// </summary>
        public Action SelectionChanged;
        /// <summary>
        /// Receives this row so a listener can tell which result changed. It is raised after
        /// SelectionChanged.
        /// </summary>
        public Action<GenericComponentSearchResponseViewModel> OnSelectedComponentChanged;

        /// <summary>
        /// These backing fields are not used by any member shown in this part of the class.
        /// </summary>
        private string _orderId;
        private bool _isDeleted;

        private bool _isCriticalBoolValue;

        private int? _numberFitted;

        private string _makerReferenceNumber;

        private string _systemArea;
        /// <summary>
        /// The setter pattern starts here and repeats for every property below. With no Entity, a
        /// write is lost silently and no notification is raised, so values set before the entity is
        /// attached are not kept.
        /// </summary>
        public string PtrId
        {
            // Returns null when no entity is attached, so bindings show an empty value rather than
            // failing.
            get => Entity?.PtrId;
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal and compares strings by
                    // ordinal value with case. Writing "abc" over "abc" is no change, but writing
                    // "ABC" over "abc" marks the row dirty.
                    if (!Equals(Entity?.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    // This call sits outside the change check, so bindings are refreshed even when
                    // the same value is written again. Only the dirty flag depends on a real
                    // change.
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as PtrId. A null entity name reads as null, and writing null
        /// over it does not mark the row dirty.
        /// </summary>
        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        /// <summary>
        /// Unlike its neighbours, this setter runs the partial hooks; if the hooks are not
        /// implemented, the calls are removed at compile time.
        /// </summary>
        public string ComponentCode
        {
            get => Entity?.ComponentCode;
            set
            {
                // When Entity is null, neither hook runs, because both calls are inside this
                // check.
                if (Entity != null)
                {
                    // The hook can replace the incoming value through ref before the comparison,
                    // so the change check and the stored value both use the adjusted value.
                    OnComponentCodeChanging(ref value);

                    if (!Equals(Entity?.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                        // Runs only after a real change has been stored and marked dirty, and
                        // before the property change is raised.
                        OnComponentCodeChanged();
                    }
                    // If the changing hook rewrote the value to match the stored one, the row is
                    // not marked dirty and the changed hook does not run, but this notification is
                    // still raised. Bindings then re-read the stored value, not the text that was
                    // entered.
                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }
        /// <summary>
        /// Holds the parent component id of this result row.
        /// </summary>
        public string PtrParentId
        {
            get => Entity?.PtrParentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.PtrParentId, value))
                    {
                        Entity.PtrParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrParentId);
                }
            }
        }
        /// <summary>
        /// The id and the name of each pair (system area, department, designer, maker) are separate
        /// setters. Writing one does not update the other, so callers must set both to keep them
        /// consistent.
        /// </summary>
        public string SystemAreaId
        {
            get => Entity?.SystemAreaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        public string SystemAreaName
        {
            get => Entity?.SystemAreaName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }
        public string DepartmentId
        {
            get => Entity?.DepartmentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }
        public string DepartmentName
        {
            get => Entity?.DepartmentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        /// <summary>
        /// With no entity the getter returns false, the default for bool, so it cannot be told
        /// apart from an entity that is really inactive.
        /// </summary>
        public bool IsActive
        {
            get => Entity != null ? Entity.IsActive : default;
            set
            {
                if (Entity != null)
                {
                    // Entity?.IsActive is a nullable bool here, and it is boxed for the
                    // comparison. Because Entity is known to be non-null at this point, only true
                    // against false counts as a change.
                    if (!Equals(Entity?.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Reads and writes Entity.IsCritical only. The private _isCriticalBoolValue field is
        /// neither read nor written by this property.
        /// </summary>
        public bool IsCritical
        {
            get => Entity != null ? Entity.IsCritical : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        /// <summary>
        /// DesignerId and Designer are independent setters. Assigning an id leaves the display name
        /// as it was until Designer is set too.
        /// </summary>
        public string DesignerId
        {
            get => Entity?.DesignerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.DesignerId, value))
                    {
                        Entity.DesignerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DesignerId);
                }
            }
        }
        public string Designer
        {
            get => Entity?.Designer;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Designer);
                }
            }
        }
        /// <summary>
        /// MakerId and MakerName follow the same pair rule: each write changes and dirties one
        /// field only.
        /// </summary>
        public string MakerId
        {
            get => Entity?.MakerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }
        public string MakerName
        {
            get => Entity?.MakerName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerName);
                }
            }
        }
        /// <summary>
        /// Like the other string properties, TypeId and ModelType only store a value once an entity
        /// is present.
        /// </summary>
        public string TypeId
        {
            get => Entity?.TypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeId);
                }
            }
        }
        public string ModelType
        {
            get => Entity?.ModelType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.ModelType, value))
                    {
                        Entity.ModelType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModelType);
                }
            }
        }

        private bool _isSelected;

        /// <summary>
        /// The two listener fields are copied after their null checks, so a listener cleared from
        /// another thread between the check and the call would cause a NullReferenceException.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null) SelectionChanged();
            // This delegate runs only after SelectionChanged has returned, so an exception in the
            // first listener stops this one from being called.
            if (OnSelectedComponentChanged != null)
            {
                OnSelectedComponentChanged(this);
            }
        }

        /// <summary>
        /// Both delegates are cleared so the row no longer holds references to its listeners, which
        /// lets screens that subscribed be collected. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // After these assignments, RaiseSelectionChanged calls nothing until new delegates are
            // assigned. Assigning a delegate replaces any earlier one, so only the last listener
            // set is kept.
            if (SelectionChanged != null)
            {
                SelectionChanged = null;
            }
            if (OnSelectedComponentChanged != null)
            {
                OnSelectedComponentChanged = null;
            }
            base.Cleanup();
        }

        private string _serviceName;
        /// <summary>
        /// The ref parameter lets an implementing declaration rewrite the incoming code before the
        /// comparison. For example, a hook that trims " A1 " to "A1" makes writing " A1 " over a
        /// stored "A1" count as no change. Partial methods like these must return void, so the
        /// hooks can only act through ref or side effects.
        /// </summary>
        partial void OnComponentCodeChanging(ref string value);
        partial void OnComponentCodeChanged();
    }
}

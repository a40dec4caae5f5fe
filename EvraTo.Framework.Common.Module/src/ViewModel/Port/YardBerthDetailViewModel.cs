/*
 * Wraps one YardBerthDetail entity for editing, exposing each of its fields as a property that
 * reads from and writes through to the entity. A setter marks the wrapper dirty only when the new
 * value differs from the stored one, but it raises property-changed on every assignment. Both
 * constructors call OnInitialised, which registers the required-field rules. Dirty-state changes
 * reach the owner through the OnValueChange callback before the base class handles them, and
 * Cleanup drops that callback. Three text properties also pass through partial hooks that can
 * rewrite the incoming value before it is compared and stored.
 */
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model.Port;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public partial class YardBerthDetailViewModel : BaseEntityWrapper<YardBerthDetail>
    {
        /// <summary>
        /// Single callback run from OnIsDirtyChanged whenever the base reports a dirty-state
        /// change. Because it is a public field, assigning to it replaces any earlier handler,
        /// while += combines handlers. Cleanup sets it back to null.
        /// </summary>
        public System.Action OnValueChange;
        #region Public Properties

        public string YbdId
        {
            // Reads return null while no entity is wrapped.
            get => Entity?.YbdId;
            set
            {
                // With no entity, the assigned value is discarded and no notification is raised,
                // so setting properties before an entity exists has no effect.
                if (Entity != null)
                {
                    // Equals(object, object) compares by value, so assigning the id already stored
                    // leaves the dirty state untouched.
                    if (!Equals(Entity.YbdId, value))
                    {
                        Entity.YbdId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when nothing changed, so bound controls refresh after every
                    // assignment; every property in this class follows the same pattern.
                    RaisePropertyChanged(() => YbdId);
                }
            }
        }

        public string YrdId
        {
            get => Entity?.YrdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YrdId, value))
                    {
                        Entity.YrdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YrdId);
                }
            }
        }

        public string CpoId
        {
            get => Entity?.CpoId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CpoId, value))
                    {
                        Entity.CpoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CpoId);
                }
            }
        }

        public string VlkIdBerthType
        {
            get => Entity?.VlkIdBerthType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkIdBerthType, value))
                    {
                        Entity.VlkIdBerthType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkIdBerthType);
                }
            }
        }

        public string BerthTypeName
        {
            get => Entity?.BerthTypeName;
            set
            {
                if (Entity != null)
                {
                    // The Changing hook receives the value by ref, so an implementation of this
                    // partial method can replace it, and the replaced value is what gets compared
                    // and stored. If the partial method has no implementation, the call does
                    // nothing.
                    OnBerthTypeNameChanging(ref value);
                    if (!Equals(Entity.BerthTypeName, value))
                    {
                        Entity.BerthTypeName = value;
                        AddConditionalIsDirty();
                        // The Changed hook runs only after a real change: once the entity holds
                        // the new value and dirty marking has happened, and before the
                        // notification.
                        OnBerthTypeNameChanged();
                    }
                    RaisePropertyChanged(() => BerthTypeName);
                }
            }
        }

        public string VlkIdDryDockType
        {
            get => Entity?.VlkIdDryDockType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkIdDryDockType, value))
                    {
                        Entity.VlkIdDryDockType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkIdDryDockType);
                }
            }
        }

        public string DryDockTypeName
        {
            get => Entity?.DryDockTypeName;
            set
            {
                if (Entity != null)
                {
                    // Same Changing, compare, store, Changed sequence as BerthTypeName.
                    OnDryDockTypeNameChanging(ref value);
                    if (!Equals(Entity.DryDockTypeName, value))
                    {
                        Entity.DryDockTypeName = value;
                        AddConditionalIsDirty();
                        OnDryDockTypeNameChanged();
                    }
                    RaisePropertyChanged(() => DryDockTypeName);
                }
            }
        }

        public string YbdBerthName
        {
            get => Entity?.YbdBerthName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YbdBerthName, value))
                    {
                        Entity.YbdBerthName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YbdBerthName);
                }
            }
        }

        public decimal? YbdLength
        {
            get => Entity?.YbdLength;
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value regardless of scale, so changing
                    // 12.5 to 12.50 is not a change and does not mark dirty. Changing null to 0 is
                    // a change.
                    if (!Equals(Entity.YbdLength, value))
                    {
                        Entity.YbdLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YbdLength);
                }
            }
        }

        public string YbdLengthUnit
        {
            get => Entity?.YbdLengthUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YbdLengthUnit, value))
                    {
                        Entity.YbdLengthUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YbdLengthUnit);
                }
            }
        }

        public decimal? YbdWidth
        {
            get => Entity?.YbdWidth;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YbdWidth, value))
                    {
                        Entity.YbdWidth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YbdWidth);
                }
            }
        }

        public string YbdWidthUnit
        {
            get => Entity?.YbdWidthUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YbdWidthUnit, value))
                    {
                        Entity.YbdWidthUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YbdWidthUnit);
                }
            }
        }

        public decimal? YbdLiftingCapacity
        {
            get => Entity?.YbdLiftingCapacity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YbdLiftingCapacity, value))
                    {
                        Entity.YbdLiftingCapacity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YbdLiftingCapacity);
                }
            }
        }

        public string YbdLiftingCapacityUnit
        {
            get => Entity?.YbdLiftingCapacityUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YbdLiftingCapacityUnit, value))
                    {
                        Entity.YbdLiftingCapacityUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YbdLiftingCapacityUnit);
                }
            }
        }

        public decimal? YbdMaxAllowedDraft
        {
            get => Entity?.YbdMaxAllowedDraft;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YbdMaxAllowedDraft, value))
                    {
                        Entity.YbdMaxAllowedDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YbdMaxAllowedDraft);
                }
            }
        }

        public string YbdMaxAllowedDraftUnit
        {
            get => Entity?.YbdMaxAllowedDraftUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YbdMaxAllowedDraftUnit, value))
                    {
                        Entity.YbdMaxAllowedDraftUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YbdMaxAllowedDraftUnit);
                }
            }
        }

        public int? YbdNoOfCranes
        {
            get => Entity?.YbdNoOfCranes;
            set
            {
                if (Entity != null)
                {
                    // Clearing this nullable int to null counts as a change from any number, and
                    // the crane-count rule then reports the field as blank.
                    if (!Equals(Entity.YbdNoOfCranes, value))
                    {
                        Entity.YbdNoOfCranes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YbdNoOfCranes);
                }
            }
        }

        public string YbdCranesCapacity
        {
            get => Entity?.YbdCranesCapacity;
            set
            {
                if (Entity != null)
                {
                    // Crane capacity is free text routed through the same partial hooks; it has no
                    // validation rule.
                    OnYbdCranesCapacityChanging(ref value);
                    if (!Equals(Entity.YbdCranesCapacity, value))
                    {
                        Entity.YbdCranesCapacity = value;
                        AddConditionalIsDirty();
                        OnYbdCranesCapacityChanged();
                    }
                    RaisePropertyChanged(() => YbdCranesCapacity);
                }
            }
        }

        public string YbdComment
        {
            get => Entity?.YbdComment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YbdComment, value))
                    {
                        Entity.YbdComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YbdComment);
                }
            }
        }

        public bool YbdDeleted
        {
            // Falls back to false, so an unbound wrapper reads as not deleted.
            get => Entity?.YbdDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YbdDeleted, value))
                    {
                        Entity.YbdDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YbdDeleted);
                }
            }
        }
        #endregion

        /// <summary>
        /// Starts from a newly created YardBerthDetail rather than an existing record. It passes
        /// true, the caller's isStartMarkingDirty flag and true to the base, then registers the
        /// rules.
        /// </summary>
        public YardBerthDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new YardBerthDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        protected override void OnIsDirtyChanged()
        {
            // The callback runs before the base handling, so the owner sees the change first; an
            // exception thrown from the callback would stop base.OnIsDirtyChanged from running.
            OnValueChange?.Invoke();
            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// Shared by both constructors, so a wrapper built either way carries the same rules.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Each rule pairs a property with a function that returns an error message when the value
        /// is invalid and null when it is valid. BerthTypeName, DryDockTypeName, YbdCranesCapacity,
        /// YbdComment and the id fields get no rule.
        /// </summary>
        private void CreateValidations()
        {
            // Interpolating a constant gives fixed text, here "Please select berth type.";
            // whitespace-only input counts as blank.
            AddPropertyValidation(() => VlkIdBerthType, () => string.IsNullOrWhiteSpace(VlkIdBerthType) ? $"Please select {"berth type"}." : null);

            AddPropertyValidation(() => VlkIdDryDockType, () => string.IsNullOrWhiteSpace(VlkIdDryDockType) ? $"Please select {"drydock type"}." : null);

            AddPropertyValidation(() => YbdBerthName, () => string.IsNullOrWhiteSpace(YbdBerthName) ? $"{"Berth Name"} cannot be blank." : null);
            // Numeric rules test only HasValue, so a length of 0 or a negative length passes; only
            // null yields "Length cannot be blank."
            AddPropertyValidation(() => YbdLength, () => !YbdLength.HasValue ? $"{"Length"} cannot be blank." : null);
            AddPropertyValidation(() => YbdLengthUnit, () => string.IsNullOrWhiteSpace(YbdLengthUnit) ? $"Please select {"length unit"}." : null);

            AddPropertyValidation(() => YbdWidth, () => !YbdWidth.HasValue ? $"{"Width"} cannot be blank." : null);
            AddPropertyValidation(() => YbdWidthUnit, () => string.IsNullOrWhiteSpace(YbdWidthUnit) ? $"Please select {"width unit"}." : null);

            // Each measurement has a value rule and a separate unit rule, so a lifting capacity of
            // 120 with no unit still fails on the unit.
            AddPropertyValidation(() => YbdLiftingCapacity, () => !YbdLiftingCapacity.HasValue ? $"{"Lifting capacity"} cannot be blank." : null);
            AddPropertyValidation(() => YbdLiftingCapacityUnit, () => string.IsNullOrWhiteSpace(YbdLiftingCapacityUnit) ? $"Please select {"lifting capacity unit"}." : null);

            AddPropertyValidation(() => YbdMaxAllowedDraft, () => !YbdMaxAllowedDraft.HasValue ? $"{"Max allowed draft"} cannot be blank." : null);
            AddPropertyValidation(() => YbdMaxAllowedDraftUnit, () => string.IsNullOrWhiteSpace(YbdMaxAllowedDraftUnit) ? $"Please select {"max allowed draft unit"}." : null);


            // Same presence-only check for the crane count, so zero cranes is accepted.
            AddPropertyValidation(() => YbdNoOfCranes, () => !YbdNoOfCranes.HasValue ? $"{"No. of cranes"} cannot be blank." : null);
        }
        /// <summary>
        /// cleanup resources
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the delegate means the wrapper no longer holds a reference to the owner's
            // handler.
            if (OnValueChange != null)
            {
                OnValueChange = null;
            }
            // Base cleanup runs after the callback is cleared, so nothing it triggers can reach
            // the owner through OnValueChange.
            base.Cleanup();
        }
        /// <summary>
        /// Hook declarations used by the BerthTypeName, DryDockTypeName and YbdCranesCapacity
        /// setters; only the Changing hooks take the value by ref.
        /// </summary>
        partial void OnBerthTypeNameChanging(ref string value);
        partial void OnBerthTypeNameChanged();
        partial void OnDryDockTypeNameChanging(ref string value);
        partial void OnDryDockTypeNameChanged();
        partial void OnYbdCranesCapacityChanging(ref string value);
        partial void OnYbdCranesCapacityChanged();

        /// <summary>
        /// Wraps an existing entity using the base's two-argument constructor, then registers the
        /// same rules as the other constructor.
        /// </summary>
        public YardBerthDetailViewModel(YardBerthDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
    }
}

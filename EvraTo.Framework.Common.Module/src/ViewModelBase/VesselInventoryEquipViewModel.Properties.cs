/*
 * Wraps a VesselInventoryEquip so a view can bind to it. The entity stores the text fields and the
 * Deleted flag, while selection, selectability and error display live in fields of this model.
 * Entity-backed setters write through only when an entity exists, pass each real change to
 * AddConditionalIsDirty, and then raise PropertyChanged. Constructors that reach the base with an
 * entity then call OnInitialised, which creates the validations; the overloads taking an Action
 * chain through them first and store the callback afterwards. A change of IsSelected reaches the
 * owner through RaiseSelectionChanged, and OnNumberFittedChanged passes value changes on through
 * RaiseValuesChanged.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a VesselInventoryEquip row and adds selection, a fitted-count check and error flags.
    /// Owners listen through the SelectionChanged and ValuesChanged delegates.
    /// </summary>
    public partial class VesselInventoryEquipViewModel : BaseEntityWrapper<VesselInventoryEquip>
    {

        #region Section - Events
        #endregion - Events
        #region Section - Fields

        #endregion - Fields

        #region Section - Properties

        #region Section - VesselInventoryEquip

        /// <summary>
        /// Every entity-backed property follows one pattern: the getter reads through Entity, and
        /// the setter does nothing at all when Entity is null, not even raising PropertyChanged.
        /// </summary>
        public string VaiId
        {
            // The null-conditional read gives null instead of throwing while no entity is
            // attached.
            get { return Entity?.VaiId; }
            set
            {
                if (Entity != null)
                {
                    // Static Equals compares strings by value and treats two nulls as equal, so
                    // writing null over null is not a change.
                    if (!Equals(Entity.VaiId, value))
                    {
                        Entity.VaiId = value;
                        // Only a real change reaches AddConditionalIsDirty; for example, writing
                        // "A" over "A" skips it.
                        AddConditionalIsDirty();
                    }

                    // Raised on every assignment while an entity is attached, even an unchanged
                    // one, so bound controls still refresh.
                    RaisePropertyChanged(() => VaiId);
                }
            }
        }

        public string ParId
        {
            get { return Entity?.ParId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParId, value))
                    {
                        Entity.ParId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParId);
                }
            }
        }

        public string PtrId
        {
            get { return Entity?.PtrId; }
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

        public string VivId
        {
            get { return Entity?.VivId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VivId);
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
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string SystemAreaName
        {
            get { return Entity?.SystemAreaName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }

        public string ComponentPosition
        {
            get { return Entity?.ComponentPosition; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentPosition, value))
                    {
                        Entity.ComponentPosition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentPosition);
                }
            }
        }

        public string ComponentType
        {
            get { return Entity?.ComponentType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentType, value))
                    {
                        Entity.ComponentType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentType);
                }
            }
        }

        public bool Deleted
        {
            // Reads false with no entity, so to bindings a missing row looks the same as one that
            // is not deleted.
            get { return Entity != null && Entity.Deleted; }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both bools and compares their values, so true over true is not
                    // a change and the row is not marked.
                    if (!Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Deleted);
                }
            }
        }

        public string ComponentMaker
        {
            get { return Entity?.ComponentMaker; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentMaker, value))
                    {
                        Entity.ComponentMaker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentMaker);
                }
            }
        }

        public string ComponentClassCode
        {
            get { return Entity?.ComponentClassCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }

        #endregion - VesselInventoryEquip

        #endregion - Properties

        #region Section - Constructors

        /// <summary>
        /// Starts true, so every row is selectable until an owner turns it off.
        /// </summary>
        private bool _isComponentSelectable = true;

        /// <summary>
        /// Convenience overload that passes true for isStartMarkingDirty.
        /// </summary>
        public VesselInventoryEquipViewModel(VesselInventoryEquip entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Registers the NumberFitted rule once the base constructor has run.
        /// </summary>
        public VesselInventoryEquipViewModel(VesselInventoryEquip entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has finished with the entity, so validations
            // are created with the entity in place.
            OnInitialised();
        }

        /// <summary>
        /// Builds a model over a new, empty entity with dirty marking started.
        /// </summary>
        public VesselInventoryEquipViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public VesselInventoryEquipViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselInventoryEquip(), context, true, isStartMarkingDirty, true)
        {
            // Validations are created for the fresh entity that the base was just given.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so instances built this way carry no NumberFitted property rule.
        /// </summary>
        public VesselInventoryEquipViewModel()
        {
        }

        #endregion - Constructors

        #region Initialisation

        /// <summary>
        /// Called by the two constructors that pass an entity to the base. The parameterless
        /// constructor does not call it.
        /// </summary>
        private void OnInitialised()
        {
            // Any rule that CreateValidations registers applies to every instance built with a
            // context, and to none built without arguments.
            CreateValidations();
        }

        #endregion

        #region Section - Event Handlers

        /// <summary>
        /// Passes a NumberFitted change on to owners through RaiseValuesChanged and adds no check
        /// of its own.
        /// </summary>
        private void OnNumberFittedChanged()
        {
            RaiseValuesChanged();
        }

        #endregion - Event Handlers

        #region Section - Local Properties

        /// <summary>
        /// Plain flag of this model, not stored on the entity. Set raises PropertyChanged only when
        /// the value actually changes.
        /// </summary>
        public bool IsComponentSelectable
        {
            get
            {
                return _isComponentSelectable;
            }
            set
            {
                Set(() => IsComponentSelectable, ref _isComponentSelectable, value);
            }
        }

        /// <summary>
        /// Held in a field of this model rather than on the entity, so a new model built for the
        /// same row starts with its own value.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Set returns true only on a real change, so assigning the same value does not
                // call SelectionChanged.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Runs after Set has stored the new value, so a handler that reads IsSelected
                    // sees the updated state.
                    RaiseSelectionChanged();
                }
            }
        }

        /// <summary>
        /// Error display state. Neither this flag nor ErrorMessage is read or written by the
        /// entity-backed members above.
        /// </summary>
        public bool IsErrorTriangleVisible
        {
            get
            {
                return _isErrorTriangleVisible;
            }
            set
            {
                Set(() => IsErrorTriangleVisible, ref _isErrorTriangleVisible, value);
            }
        }

        /// <summary>
        /// Set compares strings by value, so assigning the same message again raises no
        /// PropertyChanged.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                Set(() => ErrorMessage, ref _errorMessage, value);
            }
        }

        #endregion - Local Properties

        #region Section - Constructors

        /// <summary>
        /// Chains through the two-argument constructor, so validations exist before the callback is
        /// stored. The callback is not called for the initial IsSelected value.
        /// </summary>
        public VesselInventoryEquipViewModel(VesselInventoryEquip entity, INavigationContext context, Action selectionChanged) : this(entity, context)
        {
            SelectionChanged = selectionChanged;
        }

        /// <summary>
        /// Follows the same order as the entity overload: a new empty entity, then validations,
        /// then the callback, so the callback is not invoked during construction.
        /// </summary>
        public VesselInventoryEquipViewModel(INavigationContext context, Action selectionChanged) : this(context)
        {
            SelectionChanged = selectionChanged;
        }

        #endregion - Constructors
        #region Private Methods
        #endregion - Private Methods
        #region Validation

        #endregion - Validation
    }
}

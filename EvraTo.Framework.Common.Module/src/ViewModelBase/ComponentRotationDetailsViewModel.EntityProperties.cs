/*
 * Wraps a ComponentRotationDetails entity for binding and exposes five string fields that read
 * from and write to the Entity held by the BaseEntityWrapper base. Every property follows the same
 * pattern. A read returns null when no entity is present, and a write is ignored without one. A
 * changed value is stored and reported through AddConditionalIsDirty before RaisePropertyChanged
 * notifies listeners. The constructors differ only in whether the entity is supplied by the caller
 * or created here, and they all end in one of two base constructor calls.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentRotationDetailsViewModel : BaseEntityWrapper<ComponentRotationDetails>
    {
        #region Properties

        public string DismountedComponentName
        {
            get
            {
                // A null Entity yields null instead of throwing, so bindings can read before an
                // entity is attached.
                if (Entity != null)
                    return Entity.DismountedComponentName;
                return default(string);
            }
            set
            {
                // Without an entity the assigned value is discarded and no change notification is
                // raised.
                if (Entity != null)
                {
                    // Only a differing value marks the wrapper dirty; assigning "Pump A" over an
                    // existing "Pump A" skips both the store and AddConditionalIsDirty.
                    if (!Equals(Entity.DismountedComponentName, value))
                    {
                        Entity.DismountedComponentName = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value was unchanged, so listeners get a
                    // notification for every set on a live entity.
                    RaisePropertyChanged(() => DismountedComponentName);
                }
            }
        }

        public string MountedComponentName
        {
            get
            {
                if (Entity != null)
                    return Entity.MountedComponentName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MountedComponentName, value))
                    {
                        Entity.MountedComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MountedComponentName);
                }
            }
        }

        public string ParentComponentName
        {
            get
            {
                if (Entity != null)
                    return Entity.ParentComponentName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentName, value))
                    {
                        Entity.ParentComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentName);
                }
            }
        }

        public string DismountedComponentType
        {
            get
            {
                if (Entity != null)
                    return Entity.DismountedComponentType;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DismountedComponentType, value))
                    {
                        Entity.DismountedComponentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DismountedComponentType);
                }
            }
        }

        public string MountedComponentType
        {
            get
            {
                if (Entity != null)
                    return Entity.MountedComponentType;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MountedComponentType, value))
                    {
                        Entity.MountedComponentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MountedComponentType);
                }
            }
        }
        #endregion Properties

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, which is the default for callers that do
        /// not choose.
        /// </summary>
        public ComponentRotationDetailsViewModel(ComponentRotationDetails entity, INavigationContext context)
               : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, whereas the constructors that build a new
        /// ComponentRotationDetails pass true.
        /// </summary>
        public ComponentRotationDetailsViewModel(ComponentRotationDetails entity, INavigationContext context, bool isStartMarkingDirty)
               : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ComponentRotationDetailsViewModel(INavigationContext context)
               : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty ComponentRotationDetails instead of wrapping one supplied by the
        /// caller.
        /// </summary>
        public ComponentRotationDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
               : base(new ComponentRotationDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity or context; while Entity is null the properties keep returning null
        /// and ignore writes.
        /// </summary>
        public ComponentRotationDetailsViewModel()
        {
        }
    }
}

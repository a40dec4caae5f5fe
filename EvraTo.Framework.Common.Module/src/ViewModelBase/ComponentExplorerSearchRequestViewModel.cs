/*
 * Exposes the fields of a ComponentExplorerSearchRequest entity as bindable properties, and each
 * one reads from and writes to the wrapped Entity held by BaseEntityWrapper. Every property
 * follows one pattern: while Entity is null the getter returns null or the type's default, and the
 * setter does nothing at all. When an Entity is present, a setter writes the value and calls
 * AddConditionalIsDirty only if object.Equals finds the new value different, then raises
 * PropertyChanged either way. The class keeps no values of its own; everything it reports comes
 * from the entity's fields at the moment of reading.
 */
using System;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ComponentExplorerSearchRequestViewModel : BaseEntityWrapper<ComponentExplorerSearchRequest>
    {
        /// <summary>
        /// Search filter for the top-level system area. It reads straight from Entity on every get,
        /// so it never holds a value that differs from the entity's field.
        /// </summary>
        public string TopSystemAreaId
        {
            get { return Entity != null ? Entity.TopSystemAreaId : null; }
            set
            {
                // A null Entity makes the assignment a silent no-op: the value is dropped and no
                // PropertyChanged is raised, so nothing is kept until an entity exists.
                if(Entity != null)
                {
                    // object.Equals compares strings by value and accepts null on either side, so
                    // assigning "A" over an equal "A" skips the dirty call, while replacing null
                    // with "A" counts as a change.
                    if (!object.Equals(Entity.TopSystemAreaId, value))
                    {
                        Entity.TopSystemAreaId = value;
                        // Reached only on a real change, so re-assigning the same value leaves the
                        // dirty state untouched by this setter.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bindings are notified on every
                    // assignment while an entity is present.
                    RaisePropertyChanged(() => TopSystemAreaId);
                }
            }
        }

        public string SystemAreaId
        {
            get { return Entity != null ? Entity.SystemAreaId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string MakerId
        {
            get { return Entity != null ? Entity.MakerId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        public string ModelId
        {
            get { return Entity != null ? Entity.ModelId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.ModelId, value))
                    {
                        Entity.ModelId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModelId);
                }
            }
        }

        public string DesignerId
        {
            get { return Entity != null ? Entity.DesignerId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.DesignerId, value))
                    {
                        Entity.DesignerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DesignerId);
                }
            }
        }

        /// <summary>
        /// Three-state filter. object.Equals treats null and false as different values, so moving
        /// from null to false calls AddConditionalIsDirty, while assigning null over null does not.
        /// </summary>
        public bool? Criticality
        {
            // default(bool?) is null, so a missing Entity reads the same as an unset filter.
            get { return Entity != null ? Entity.Criticality : default(bool?); }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.Criticality, value))
                    {
                        Entity.Criticality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Criticality);
                }
            }
        }

        public string Identifier
        {
            get { return Entity != null ? Entity.Identifier : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

        public string MenuType
        {
            get { return Entity != null ? Entity.MenuType : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.MenuType, value))
                    {
                        Entity.MenuType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MenuType);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string FleetId
        {
            get { return Entity != null ? Entity.FleetId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetId);
                }
            }
        }

        /// <summary>
        /// Plain bool: the getter reports false when there is no Entity, and a binding cannot tell
        /// that apart from a stored false.
        /// </summary>
        public bool IncludeChildSystemArea
        {
            get { return Entity != null ? Entity.IncludeChildSystemArea : default(bool); }
            set
            {
                if(Entity != null)
                {
                    // The boxed bools compare by value, so setting true over true neither writes
                    // nor marks dirty, but still notifies below.
                    if (!object.Equals(Entity.IncludeChildSystemArea, value))
                    {
                        Entity.IncludeChildSystemArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeChildSystemArea);
                }
            }
        }

        /// <summary>
        /// Separate from IncludeChildSystemArea. Each flag is stored and dirty-checked on its own
        /// entity field, and neither setter changes the other.
        /// </summary>
        public bool IncludeChildComponents
        {
            get { return Entity != null ? Entity.IncludeChildComponents : default(bool); }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.IncludeChildComponents, value))
                    {
                        Entity.IncludeChildComponents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeChildComponents);
                }
            }
        }
    }}

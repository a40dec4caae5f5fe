/*
 * Exposes a VesselSpecificAttributeHierarchy entity as bindable properties on top of
 * BaseEntityWrapper. Each getter reads the matching field of Entity and falls back to the type
 * default (null for the strings, false for the bool) when no entity is held. Each setter writes
 * through to Entity only when the value differs, marks the wrapper dirty through
 * AddConditionalIsDirty, and then raises a change notification. The constructors either wrap a
 * supplied entity or build a new empty one, and they funnel into the same base constructor with
 * differing flags.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselSpecificAttributeHierarchyViewModel : BaseEntityWrapper<VesselSpecificAttributeHierarchy>
    {
        public string SyaId
        {
            get { return this.Entity != null ? this.Entity.SyaId : default; }
            set
            {
                // With no entity, the assignment is dropped and no notification is raised.
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // writing "A" over "A" or null over null leaves the dirty state untouched.
                    if (!object.Equals(this.Entity.SyaId, value))
                    {
                        this.Entity.SyaId = value;
                        this.AddConditionalIsDirty();
                    }

                    // This is raised even when the value was unchanged, so listeners hear about
                    // every assignment while an entity is present, but dirty marking happens only
                    // on a real change.
                    this.RaisePropertyChanged(() => this.SyaId);
                }
            }
        }
        public string SystemAreaId
        {
            get { return this.Entity != null ? this.Entity.SystemAreaId : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SystemAreaId, value))
                    {
                        this.Entity.SystemAreaId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }
        public string Name
        {
            get { return this.Entity != null ? this.Entity.Name : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Name, value))
                    {
                        this.Entity.Name = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }
        public string ParentSystemAreaId
        {
            get { return this.Entity != null ? this.Entity.ParentSystemAreaId : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ParentSystemAreaId, value))
                    {
                        this.Entity.ParentSystemAreaId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParentSystemAreaId);
                }
            }
        }
        public string ParentSyaId
        {
            get { return this.Entity != null ? this.Entity.ParentSyaId : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ParentSyaId, value))
                    {
                        this.Entity.ParentSyaId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParentSyaId);
                }
            }
        }
        public bool IsComponentMapped
        {
            // This reads false when no entity is held, the default for bool.
            get { return this.Entity != null ? this.Entity.IsComponentMapped : default; }
            set
            {
                if (this.Entity != null)
                {
                    // The bools are boxed for object.Equals but still compare by value, so true
                    // over true is not a change.
                    if (!object.Equals(this.Entity.IsComponentMapped, value))
                    {
                        this.Entity.IsComponentMapped = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsComponentMapped);
                }
            }
        }
        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public VesselSpecificAttributeHierarchyViewModel(VesselSpecificAttributeHierarchy entity, INavigationContext context)
                    : this(entity, context, true)
                {

                }

                /// <summary>
                /// Passes false as the third base argument, unlike the constructors that create a
                /// fresh entity, which pass true.
                /// </summary>
                public VesselSpecificAttributeHierarchyViewModel(VesselSpecificAttributeHierarchy entity, INavigationContext context, bool isStartMarkingDirty)
                    : base(entity, context, false, isStartMarkingDirty, true)
                {

                }

                public VesselSpecificAttributeHierarchyViewModel(INavigationContext context)
                    : this(context, true)
                {

                }

                /// <summary>
                /// Creates a new empty entity and passes true as the third base argument, while the
                /// last argument stays true as in the other base call.
                /// </summary>
                public VesselSpecificAttributeHierarchyViewModel(INavigationContext context, bool isStartMarkingDirty)
                    : base(new VesselSpecificAttributeHierarchy(), context, true, isStartMarkingDirty, true)
                {

                }

                /// <summary>
                /// Only the implicit parameterless base constructor runs, so none of the entity or
                /// context setup done by the other constructors happens.
                /// </summary>
                public VesselSpecificAttributeHierarchyViewModel() { }
    }
}

/*
 * Exposes the fields of a SearchJobMapComponentRequest as bindable properties that read from and
 * write to the Entity held by the base class. Each getter returns the entity's value, or the
 * type's default (null, false or 0) when no entity is attached, and each setter does nothing
 * without an entity. When there is an entity, a setter writes the value and calls
 * AddConditionalIsDirty only if the new value differs by object.Equals, but it raises
 * PropertyChanged on every call, so bindings refresh even for unchanged values. The constructors
 * chain so that isStartMarkingDirty defaults to true, and the overloads that take only a context
 * create a new request to wrap.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using System.ComponentModel.DataAnnotations;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Resource.PlannedMaintenance;
    
    public partial class SearchJobMapComponentRequestViewModel : BaseEntityWrapper<SearchJobMapComponentRequest>
    {
        /// <summary>
        /// Reads and writes Entity.VesselId directly, so the view model keeps no separate copy and
        /// always shows what the wrapped request currently holds.
        /// </summary>
        public string VesselId
        {
            get
            {
                // With no entity attached, the getter returns null instead of throwing, so a
                // binding can read it before any entity exists.
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                // Without an entity the assignment is dropped: nothing is written, nothing is
                // marked dirty and no change notification is raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // assigning "A" over "A", or null over null, skips both the write and the
                    // dirty call.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Reached only on a real change, so a bound control that keeps assigning
                        // the same value does not call AddConditionalIsDirty again.
                        AddConditionalIsDirty();
                    }
                    // This sits outside the equality check, so PropertyChanged fires even when the
                    // value did not change. The lambda names the property in a form the compiler
                    // checks, instead of a string literal.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string TopSystemAreaId
        {
            get
            {
                return Entity == null ? null : Entity.TopSystemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TopSystemAreaId, value))
                    {
                        Entity.TopSystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TopSystemAreaId);
                }
            }
        }
        /// <summary>
        /// Uses the same wrapper pattern for the entity member spelled SyatemAreaId. The two names
        /// are linked at compile time, so renaming the entity member alone breaks the build.
        /// </summary>
        public string SyatemAreaId
        {
            get
            {
                return Entity == null ? null : Entity.SyatemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SyatemAreaId, value))
                    {
                        Entity.SyatemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyatemAreaId);
                }
            }
        }
        public string ComponentId
        {
            get
            {
                return Entity == null ? null : Entity.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public string ComponentName
        {
            get
            {
                return Entity == null ? null : Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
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
        /// <summary>
        /// For value-type properties both sides are boxed before the comparison, and object.Equals
        /// compares the boxed bools by value, so setting true over true counts as no change.
        /// </summary>
        public bool IsFullTextSearch
        {
            get
            {
                // Returns false when there is no entity, and a binding cannot tell this apart from
                // an entity whose flag really is false.
                return Entity == null ? false : Entity.IsFullTextSearch;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFullTextSearch, value))
                    {
                        Entity.IsFullTextSearch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFullTextSearch);
                }
            }
        }
        /// <summary>
        /// Held as an int, not a bool. No range is checked here, so any int is passed straight to
        /// the entity.
        /// </summary>
        public int IsCritical
        {
            get
            {
                // Returns 0 with no entity, the same value an entity whose IsCritical is 0 would
                // give.
                return Entity == null ? 0 : Entity.IsCritical;
            }
            set
            {
                if (Entity != null)
                {
                    // Example: the entity holds 1 and the UI assigns 1. The boxed values are
                    // equal, so there is no write and no AddConditionalIsDirty call, but the
                    // notification below still fires.
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        public string ClassCode
        {
            get
            {
                return Entity == null ? null : Entity.ClassCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClassCode, value))
                    {
                        Entity.ClassCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassCode);
                }
            }
        }
        public bool IsFullTextSearchForClassCode
        {
            get
            {
                return Entity == null ? false : Entity.IsFullTextSearchForClassCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFullTextSearchForClassCode, value))
                    {
                        Entity.IsFullTextSearchForClassCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFullTextSearchForClassCode);
                }
            }
        }
        public string DesignerId
        {
            get
            {
                return Entity == null ? null : Entity.DesignerId;
            }
            set
            {
                if (Entity != null)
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
        public string MakerId
        {
            get
            {
                return Entity == null ? null : Entity.MakerId;
            }
            set
            {
                if (Entity != null)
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
        public int IsAssigned
        {
            get
            {
                return Entity == null ? 0 : Entity.IsAssigned;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAssigned, value))
                    {
                        Entity.IsAssigned = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAssigned);
                }
            }
        }
        /// <summary>
        /// Another int copied to and from the entity unchanged. Its getter also returns 0 when no
        /// entity is attached.
        /// </summary>
        public int OnlyWithClassCode
        {
            get
            {
                return Entity == null ? 0 : Entity.OnlyWithClassCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnlyWithClassCode, value))
                    {
                        Entity.OnlyWithClassCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnlyWithClassCode);
                }
            }
        }
        public string ModuleId
        {
            get
            {
                return Entity == null ? null : Entity.ModuleId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModuleId, value))
                    {
                        Entity.ModuleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModuleId);
                }
            }
        }
        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true, so callers
        /// who leave it out get true.
        /// </summary>
        public SearchJobMapComponentRequestViewModel(SearchJobMapComponentRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }
        
        /// <summary>
        /// Wraps an existing request and passes false as the base's third argument, where the
        /// overload that takes only a context passes true. Both base calls pass true as the last
        /// argument.
        /// </summary>
        public SearchJobMapComponentRequestViewModel(SearchJobMapComponentRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        
        public SearchJobMapComponentRequestViewModel(INavigationContext context) : this(context, true)
        {
        }
        
        /// <summary>
        /// Gives the base a new, empty SearchJobMapComponentRequest instead of null, so the setters
        /// have an entity to write into.
        /// </summary>
        public SearchJobMapComponentRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SearchJobMapComponentRequest(), context, true, isStartMarkingDirty, true)
        {
        }
        
        /// <summary>
        /// Calls the base's parameterless constructor and passes no entity or context. If the base
        /// leaves Entity null, the getters return their defaults and the setters do nothing.
        /// </summary>
        public SearchJobMapComponentRequestViewModel()
        {
        }
    }
}

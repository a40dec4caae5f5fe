/*
 * Presents one SystemAreaHierarchyResponse as a bindable view model with id, name, parent,
 * top-level id, a root flag and an index. Getters read the wrapped entity and fall back to null,
 * false or 0 when there is none. Setters do nothing without an entity. Otherwise they write and
 * call AddConditionalIsDirty only for a value that differs by object.Equals, and then always raise
 * a change notification.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The class is not partial, so the six entity-backed properties below make up its whole
    /// surface beyond the base class.
    /// </summary>
    public class SystemAreaHierarchyResponseViewModel : BaseEntityWrapper<SystemAreaHierarchyResponse>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the SystemAreaId.
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return Entity == null ? null : Entity.SystemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    // This is an ordinal comparison: "A1" and "a1" are different ids and the
                    // change is written.
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SystemArea.
        /// </summary>
        public string SystemArea
        {
            get
            {
                return Entity == null ? null : Entity.SystemArea;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }
                    // This notification is raised even when the name was unchanged.
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SystemAreaParentId.
        /// </summary>
        public string SystemAreaParentId
        {
            get
            {
                return Entity == null ? null : Entity.SystemAreaParentId;
            }
            set
            {
                if (Entity != null)
                {
                    // The parent id is stored as given, with no check that it differs from
                    // SystemAreaId or refers to an existing area.
                    if (!object.Equals(Entity.SystemAreaParentId, value))
                    {
                        Entity.SystemAreaParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaParentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TopSystemAreaId.
        /// </summary>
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
                    // TopSystemAreaId is set independently of SystemAreaParentId, and nothing here
                    // keeps the two consistent.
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
        /// Gets or sets the IsRoot.
        /// </summary>
        public bool IsRoot
        {
            get
            {
                // Returns false without an entity, so an unwrapped view model looks like a
                // non-root node.
                return Entity == null ? false : Entity.IsRoot;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so setting false over false
                    // writes nothing and leaves the dirty state alone.
                    if (!object.Equals(Entity.IsRoot, value))
                    {
                        Entity.IsRoot = value;
                        AddConditionalIsDirty();
                    }
                    // This notification is sent even when IsRoot keeps its value.
                    RaisePropertyChanged(() => IsRoot);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Index.
        /// </summary>
        public int Index
        {
            get
            {
                // Returns 0 without an entity, which matches a real index of 0.
                return Entity == null ? 0 : Entity.Index;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting 3 over 3 is skipped, while setting 4 over 3 writes the value and
                    // marks it dirty.
                    if (!object.Equals(Entity.Index, value))
                    {
                        Entity.Index = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Index);
                }
            }
        }
        #endregion  Properties

        #region Constructors

        public SystemAreaHierarchyResponseViewModel(SystemAreaHierarchyResponse entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// Forwards the caller's entity with false as the third base argument, and passes
        /// isStartMarkingDirty through unchanged.
        /// </summary>
        public SystemAreaHierarchyResponseViewModel(SystemAreaHierarchyResponse entity, INavigationContext context, bool isStartMarkingDirty)
        : base(entity, context, false, isStartMarkingDirty, true)
        {
            ;
        }

        public SystemAreaHierarchyResponseViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Wraps a newly created SystemAreaHierarchyResponse and passes true as the third base
        /// argument.
        /// </summary>
        public SystemAreaHierarchyResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new SystemAreaHierarchyResponse(), context, true, isStartMarkingDirty, true)
        {
            ;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemAreaHierarchyResponseViewModel"/> class.
        /// </summary>
        public SystemAreaHierarchyResponseViewModel()
        {
            // No entity is passed, so the setters have no effect while Entity is null.
            ;
        }

        #endregion Constructors
    }
}

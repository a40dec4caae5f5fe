/*
 * Exposes the fields of a HierarchyExplorerSearchResponse as bindable properties on a view model
 * that wraps it through BaseEntityWrapper, plus selection state kept on the view model itself.
 * Getters backed by the entity read straight through to Entity and fall back to null, false or 0
 * when no entity is wrapped. Their setters write through, mark the wrapper dirty only on a real
 * change, and raise PropertyChanged. IsComponentSelected, IsDeleted, HemId and
 * IsComponentSelectable live in fields instead, so changing them never touches Entity or the dirty
 * state. Changing IsComponentSelected also fires the selection notification, whose handlers
 * Cleanup drops.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HierarchyExplorerSearchResponseViewModel : BaseEntityWrapper<HierarchyExplorerSearchResponse>
    {

        #region Properties
        /// <summary>
        /// Every entity-backed property below follows this pattern. The getter returns Entity's
        /// value, or null when no entity is wrapped. The setter does nothing while Entity is null,
        /// so a value assigned before an entity exists is lost and no notification is raised.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return Entity?.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    // Comparison goes through object Equals, so for strings, assigning equal text
                    // (for example "A" over "A") leaves both the entity and the dirty state
                    // untouched.
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        // Reached only when the stored value really changed, so repeated
                        // assignments from bindings never dirty the wrapper.
                        AddConditionalIsDirty();
                    }

                    // Raised whenever an entity is wrapped, even if the value was unchanged, so
                    // bound views re-read the property after every assignment.
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string SystemAreaId
        {
            get
            {
                return Entity?.SystemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemArea
        {
            get
            {
                return Entity?.SystemArea;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        public string ParentComponentId
        {
            get
            {
                return Entity?.ParentComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity?.ComponentName;
            }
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

        public string Department
        {
            get
            {
                return Entity?.Department;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Department);
                }
            }
        }

        public string Position
        {
            get
            {
                return Entity?.Position;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Position);
                }
            }
        }

        public string ComponentClassCode
        {
            get
            {
                return Entity?.ComponentClassCode;
            }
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

        public string ComponentType
        {
            get
            {
                return Entity?.ComponentType;
            }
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

        public string Maker
        {
            get
            {
                return Entity?.Maker;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        public string Designer
        {
            get
            {
                return Entity?.Designer;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Designer);
                }
            }
        }

        public bool IsCritical
        {
            get
            {
                // With no entity the flag reads as false; IsActive and IsHDMComponentLinked use
                // the same fallback.
                return Entity?.IsCritical ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) boxes both bools and compares their values, so
                    // setting true over true counts as no change and does not dirty the wrapper.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                return Entity?.IsActive ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public int TotalRecords
        {
            get
            {
                // With no entity the count reads as 0, which a caller cannot tell apart from a
                // real count of zero.
                return Entity?.TotalRecords ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }

        public bool IsHDMComponentLinked
        {
            get
            {
                return Entity?.IsHDMComponentLinked ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHDMComponentLinked, value))
                    {
                        Entity.IsHDMComponentLinked = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsHDMComponentLinked);
                }
            }
        }




        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public HierarchyExplorerSearchResponseViewModel(HierarchyExplorerSearchResponse entity,
            INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Backing field for IsComponentSelectable; its initializer runs for every constructor, so
        /// each new view model starts out selectable.
        /// </summary>
        private bool _isComponentSelectable = true;
        /// <summary>
        /// Wraps an entity supplied by the caller and passes false as the third base argument,
        /// while the overloads that build their own empty entity pass true; BaseEntityWrapper
        /// decides what that flag does.
        /// </summary>
        public HierarchyExplorerSearchResponseViewModel(HierarchyExplorerSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {           
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true, as the entity overload does.
        /// </summary>
        public HierarchyExplorerSearchResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Creates a fresh, empty HierarchyExplorerSearchResponse to wrap, so the entity-backed
        /// setters take effect immediately.
        /// </summary>
        public HierarchyExplorerSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new HierarchyExplorerSearchResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base class, so no entity or navigation context is supplied from
        /// here.
        /// </summary>
        public HierarchyExplorerSearchResponseViewModel() { }

        /// <summary>
        /// Selection flag held in a field rather than on the entity, so toggling it never marks the
        /// wrapper dirty.
        /// </summary>
        public bool IsComponentSelected
        {
            get
            {
                return _isComponentSelected;
            }
            set
            {
                // Set returns true only when the stored value changed, so selecting an already
                // selected item does not raise the selection notification again.
                if (Set(() => IsComponentSelected, ref _isComponentSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }
        /// <summary>
        /// Kept on the view model only; changing it neither alters the entity nor marks the wrapper
        /// dirty.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                Set(() => IsDeleted, ref _isDeleted, value);
            }
        }
        /// <summary>
        /// Held on the view model, not the entity, and changed only through Set like the other
        /// view-only flags.
        /// </summary>
        public string HemId
        {
            get { return _hemId; }
            set
            {
                Set(() => HemId, ref _hemId, value);
            }
        }
        /// <summary>
        /// Defaults to true through its field initializer.
        /// </summary>
        public bool IsComponentSelectable
        {
            get { return _isComponentSelectable; }
            set
            {
                Set(() => IsComponentSelectable, ref _isComponentSelectable, value);

            }
        }
        #endregion

        #region Private Function
        /// <summary>
        /// Single hook for selection changes, reached only from the IsComponentSelected setter
        /// after the new value has been stored.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            RaiseSelectionChanged();
        }
        #endregion
        #region Cleanup

        public override void Cleanup()
        {
            // Clearing SelectionChanged before the base cleanup releases every subscriber, so no
            // handler runs afterwards and this view model no longer keeps those subscribers alive.
            SelectionChanged = null;
            base.Cleanup();
        }

        #endregion
    }
}

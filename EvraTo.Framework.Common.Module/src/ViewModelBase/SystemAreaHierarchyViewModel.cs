/*
 * Wraps one node of a system area hierarchy and, during construction, its whole subtree.
 * OnInitialised turns each child entity into a child wrapper, and each child's constructor repeats
 * the step for its own children. Scalar properties pass through to the entity and mark dirty only
 * on a real change. ChildSystemAreas and CanSelect exist only on the wrapper. Cleanup empties and
 * drops the child list before the base cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This class wraps the SystemAreaHierarchy Entity and provides a data-bindable and property-validatable "Wrapper" layer for use inside the Views/UI of the application.
    ///</summary> 
    public partial class SystemAreaHierarchyViewModel : BaseEntityWrapper<SystemAreaHierarchy>
    {
        /// <summary>
        /// A plain List, so adding or removing children raises no collection notification. Only
        /// assigning a new list through ChildSystemAreas notifies.
        /// </summary>
        private List<SystemAreaHierarchyViewModel> _childSystemAreas;
        private bool _isChecked;
        /// <summary>
        /// Backs CanSelect. OnInitialised sets it to true for every wrapper, children included.
        /// </summary>
        private bool _canSelect;

        /// <summary>
        /// Get or Set SyaId
        /// </summary>
        public string SyaId
        {
            get { return (Entity != null ? Entity.SyaId : default(string)); }
            set
            {
                if (Entity != null)
                {
                    // Only a real change writes and marks dirty. Notification is raised either way
                    // while an entity exists, and nothing happens without one.
                    if (!object.Equals(Entity.SyaId, value))
                    {
                        Entity.SyaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyaId);
                }
            }
        }

        /// <summary>
        /// Get or Set CategoryId
        /// </summary>
        public string CategoryId
        {
            get { return (Entity != null ? Entity.CategoryId : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        /// <summary>
        /// Get or Set ParentId
        /// </summary>
        public string ParentId
        {
            get { return (Entity != null ? Entity.ParentId : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentId, value))
                    {
                        Entity.ParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentId);
                }
            }
        }

        /// <summary>
        /// Get or Set System Area Name
        /// </summary>
        public string SystemAreaName
        {
            get { return (Entity != null ? Entity.SystemAreaName : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }

        /// <summary>
        /// Get or Set CanAddComponent.
        /// </summary>
        public bool CanAddComponent
        {
            get { return (Entity != null ? Entity.CanAddComponent : default(bool)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CanAddComponent, value))
                    {
                        Entity.CanAddComponent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanAddComponent);
                }
            }
        }

        /// <summary>
        /// Get or Set ParentComponentRequired.
        /// </summary>
        public bool ParentComponentRequired
        {
            get { return (Entity != null ? Entity.ParentComponentRequired : default(bool)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentComponentRequired, value))
                    {
                        Entity.ParentComponentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentRequired);
                }
            }
        }

        #region Constructor

        /// <summary>
        /// Wraps a new empty entity, with true as the third base argument like the other wrappers
        /// that create their own entity.
        /// </summary>
        public SystemAreaHierarchyViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SystemAreaHierarchy(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// OnInitialised builds every child through this constructor, so each child wrapper starts
        /// dirty marking exactly as the root's two-argument form does.
        /// </summary>
        public SystemAreaHierarchyViewModel(SystemAreaHierarchy entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public SystemAreaHierarchyViewModel(SystemAreaHierarchy entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion


        /// <summary>
        /// Example: a root with two children, each holding one child, yields five wrappers, all
        /// built inside the root's constructor. Children are wrapped only here, so later changes to
        /// Entity.ChildSystemAreas are not reflected. A null or empty child collection gives an
        /// empty list instead of null, so bindings can always enumerate it.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null && Entity.ChildSystemAreas != null && Entity.ChildSystemAreas.Any())
            {
                // Each child wrapper shares this wrapper's NavigationContext.
                ChildSystemAreas = new List<SystemAreaHierarchyViewModel>(Entity.ChildSystemAreas.Select(x => new SystemAreaHierarchyViewModel(x, NavigationContext)));
            }
            else
            {
                ChildSystemAreas = new List<SystemAreaHierarchyViewModel>();
            }
            CanSelect = true;
        }


        /// <summary>
        /// Clears the list and then assigns null through the property, which raises a change
        /// notification before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (ChildSystemAreas != null)
            {
                ChildSystemAreas.Clear();
                ChildSystemAreas = null;
            }
            base.Cleanup();
        }

        public List<SystemAreaHierarchyViewModel> ChildSystemAreas
        {
            get { return _childSystemAreas; }
            set
            {
                _childSystemAreas = value;
                RaisePropertyChanged(() => ChildSystemAreas);
            }
        }

        /// <summary>
        /// A wrapper-only flag. It is not stored in the entity and is not part of the dirty state.
        /// </summary>
        public bool CanSelect
        {
            get { return _canSelect; }
            set
            {
                _canSelect = value;
                RaisePropertyChanged(() => CanSelect);
            }
        }
    }
}

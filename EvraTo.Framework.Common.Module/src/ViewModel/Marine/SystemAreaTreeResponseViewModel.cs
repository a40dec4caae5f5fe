/*
 * Wraps a system area entity as one node of a selectable, expandable tree whose child nodes sit in
 * Items. Real changes to expansion and selection go to callbacks supplied by the owner, which
 * receive the node itself, so one handler can serve every node. Expanding also re-announces Items,
 * so children the handler fills in show up in the view. IsChildDataLoaded lets the owner record
 * that children were already fetched. Cleanup detaches both callbacks and tears down the child
 * collection before the base cleanup.
 */
#region Using Directives

using System;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Marine
{
    public partial class SystemAreaTreeResponseViewModel : BaseEntityWrapper<SystemAreaTreeResponse>
    {
        /// <summary>
        /// Plain fields rather than events, so assigning replaces any earlier handler; Cleanup sets
        /// both to null.
        /// </summary>
        public Action<SystemAreaTreeResponseViewModel> OnIsSelectionChanged;
        public Action<SystemAreaTreeResponseViewModel> OnExpandSytemArea;

        /// <summary>
        /// Starts as null and nothing here creates it, so the owner must assign Items before any
        /// children can appear.
        /// </summary>
        private SpecialisedObservableCollection<SystemAreaTreeResponseViewModel> _items;

        public String SystemAreaId
        {
            get { return Entity == null ? default(String) : Entity.SystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    OnSystemAreaIdChanging(ref value);
                    // Same edit pattern for each data property: the Changing hook may rewrite the
                    // value, and the entity and dirty state change only when the value really
                    // differs.
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                        OnSystemAreaIdChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public String SystemAreaName
        {
            get { return Entity == null ? default(String) : Entity.SystemAreaName; }
            set
            {
                if (Entity != null)
                {
                    OnSystemAreaNameChanging(ref value);
                    if (!object.Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                        OnSystemAreaNameChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }

        public String ParentSystemAreaId
        {
            get { return Entity == null ? default(String) : Entity.ParentSystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    OnParentSystemAreaIdChanging(ref value);
                    if (!object.Equals(Entity.ParentSystemAreaId, value))
                    {
                        Entity.ParentSystemAreaId = value;
                        AddConditionalIsDirty();
                        OnParentSystemAreaIdChanged();
                    }
                    RaisePropertyChanged(() => ParentSystemAreaId);
                }
            }
        }

        public SpecialisedObservableCollection<SystemAreaTreeResponseViewModel> Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set 
            {
                // The expand callback runs only when the state actually flips, so setting true
                // twice loads children once.
                if (Set(() => IsExpanded, ref _isExpanded, value))
                {
                    if (OnExpandSytemArea != null)
                    {
                        OnExpandSytemArea(this);
                    }
                }
                // Raised on every set, even when the state didn't change, and after the callback.
                // This way children the handler has just put into Items are re-read by the view.
                RaisePropertyChanged(() => Items);
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (OnIsSelectionChanged != null)
                    {
                        // The node is marked dirty only when a handler is attached; with no
                        // handler, a selection change leaves the dirty state untouched.
                        AddConditionalIsDirty();
                        OnIsSelectionChanged(this);
                    }
                }
            }
        }

        private bool _isChildDataLoaded;
        public bool IsChildDataLoaded
        {
            get { return _isChildDataLoaded; }
            set
            {
                Set(() => IsChildDataLoaded, ref _isChildDataLoaded, value);
            }
        }

        public bool IsMasterSytemArea
        {
            get
            {
                // True when both ids are equal, as with "A1" and "A1". Two nulls are also equal
                // under ==, so a node with no entity, or with neither id set, counts as a master
                // area too.
                return SystemAreaId == ParentSystemAreaId;
            }
        }

        /// <summary>
        /// Starts as true and nothing here changes it; the owner decides when to disable a node.
        /// </summary>
        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set 
            {
                Set(() => IsEnabled, ref _isEnabled, value);
            }
        }

        #region Constructors
        /// <summary>
        /// Wraps an existing entity and runs only OnInitialised, unlike the constructor that
        /// creates a blank entity.
        /// </summary>
        public SystemAreaTreeResponseViewModel(SystemAreaTreeResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public SystemAreaTreeResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SystemAreaTreeResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Clears the backing field directly instead of going through Items, so teardown raises no
        /// change notification for the collection.
        /// </summary>
        public override void Cleanup()
        {
            if (OnIsSelectionChanged != null)
            {
                OnIsSelectionChanged = null;
            }

            if (OnExpandSytemArea != null)
            {
                OnExpandSytemArea = null;
            }

            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Hook pairs for the three data properties: Changing hooks may rewrite a value before the
        /// comparison, and Changed hooks run after a real change has been stored and marked dirty.
        /// </summary>
        partial void OnSystemAreaIdChanging(ref String value);
        partial void OnSystemAreaIdChanged();
        partial void OnSystemAreaNameChanging(ref String value);
        partial void OnSystemAreaNameChanged();
        partial void OnParentSystemAreaIdChanging(ref String value);
        partial void OnParentSystemAreaIdChanged();
    }
}

/*
 * Holds one level of a checkable vessel-group menu tree. Each item's ChildItems is another
 * instance of this collection, so the queries recurse level by level. AddRange subscribes to each
 * item's events, and the collection re-raises them with itself as sender; an item's IsBusy change
 * becomes IsBusyChanged plus a CustomIsBusy notification. GetFlatListOfCheckedMenuItems and
 * GetFilterRequest stop descending at any item whose IsAllChildItemsChecked is true, so they
 * return the highest fully checked nodes. Busy, find and checkable walks descend only into items
 * whose children are loaded, and dummy items are skipped throughout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType;


namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CommonVesselGroupItemsViewModel:SpecialisedObservableCollection<CommonCheckableUserMenuItem>
    { 
        #region Events and delegates

        /// <summary>
        /// Re-raised from child items with this collection as sender and the item passed as the
        /// argument, so listeners need one subscription per level instead of one per item.
        /// </summary>
        public event EventHandler<CommonCheckableUserMenuItem> IsCheckedChanged;
        public event EventHandler<CommonCheckableUserMenuItem> ActualChildItemsAdded;
        public event EventHandler IsBusyChanged;
        #endregion


        #region Constructors

        /// <summary>
        /// Design-time constructor that adds three sample checked items only when IsInDesignMode is
        /// true.
        /// </summary>
        public CommonVesselGroupItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

     
            if (IsInDesignMode)
            {
                Add(new CommonCheckableUserMenuItem(new UserMenuItem() { DisplayText = "All Vessels" }, isChecked: true, navigationContext: NavigationContext, false));
                Add(new CommonCheckableUserMenuItem(new UserMenuItem() { DisplayText = "Offices" }, isChecked: true, navigationContext: NavigationContext, false));
                Add(new CommonCheckableUserMenuItem(new UserMenuItem() { DisplayText = "Clients" }, isChecked: true, navigationContext: NavigationContext, false));
            }
        }


        /// <summary>
        /// Starts empty. Items should arrive through AddRange so that their events get hooked.
        /// </summary>
        public CommonVesselGroupItemsViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        #endregion


        #region Public Methods
        /// <summary>
        /// True when this collection or any loaded, non-dummy descendant reports busy.
        /// </summary>
        public bool CustomIsBusy => IsBusy || IsAnyBusy();

        /// <summary>
        /// Hooks each item's events before the base class adds the items.
        /// </summary>
        public override void AddRange(IEnumerable<CommonCheckableUserMenuItem> list)
        {
            var menuItems = list.ToList();

            menuItems?.ForEach(
                menuItem =>
                {
                    menuItem.IsCheckedChanged += OnIsCheckedChanged;
                    menuItem.ActualChildItemsAdded += OnActualChildItemsAdded;
                    menuItem.PropertyChanged += OnPropertyChanged;
                });

            base.AddRange(menuItems);
        }

        /// <summary>
        /// Searches only this level, and only the first item whose identifier matches is unchecked.
        /// A blank id or no match does nothing.
        /// </summary>
        public void UncheckNode(string nodeIdentifier)
        {
            if (!string.IsNullOrWhiteSpace(nodeIdentifier) && this.Any(n => n.MenuItem != null && n.MenuItem.Identifier == nodeIdentifier))
            {
                var node = this.FirstOrDefault(n => n.MenuItem != null && n.MenuItem.Identifier == nodeIdentifier);
                node.UnCheckNode();
            }
        }

        /// <summary>
        /// Unchecks only the first item at this level with the given menu type; deeper levels are
        /// not searched.
        /// </summary>
        public void UncheckNode(UserMenuItemType itemType)
        {
            if (this.Any(n => n.MenuItem != null && n.MenuItem.UserMenuItemType == itemType))
            {
                var node = this.FirstOrDefault(n => n.MenuItem != null && n.MenuItem.UserMenuItemType == itemType);
                node.UnCheckNode();
            }
        }

        #endregion

        #region Private Methods

        private void OnIsCheckedChanged(object sender, CommonCheckableUserMenuItem source)
        {
            IsCheckedChanged?.Invoke(this, source);
        }

        private void OnActualChildItemsAdded(object sender, CommonCheckableUserMenuItem source)
        {
            ActualChildItemsAdded?.Invoke(this, source);
        }

        public List<CommonCheckableUserMenuItem> GetFlatListOfCheckedMenuItems()
        {
            return GetFlatListOfCheckedMenuItems(this);
        }

        /// <summary>
        /// Example: if parent P has every child checked, P is added and its children are not
        /// visited. If parent Q has only child C1 fully checked, the method recurses into Q's
        /// ChildItems and returns C1. Unlike FindMenuItem, this walk checks only that ChildItems is
        /// non-null, not IsChildItemsLoaded.
        /// </summary>
        private List<CommonCheckableUserMenuItem> GetFlatListOfCheckedMenuItems(
            CommonVesselGroupItemsViewModel menuItems)
        {
            var flatList = new List<CommonCheckableUserMenuItem>();
            foreach (var childMenuItem in menuItems)
            {
                if (!childMenuItem.IsDummyItem && childMenuItem.IsAllChildItemsChecked)
                {
                    flatList.Add(childMenuItem);
                    continue;
                }

                if (!childMenuItem.IsDummyItem)
                {
                    if (childMenuItem.ChildItems != null)
                    {
                        flatList.AddRange(GetFlatListOfCheckedMenuItems(childMenuItem.ChildItems));
                    }
                }
            }

            return flatList;
        }

        /// <summary>
        /// Gets a dictionary filled with the checked items. Each list of this dictionary contains user menu items having the same user menu type.
        /// </summary>
        public Dictionary<UserMenuItemType, List<string>> GetFilterRequest()
        {
            var filterRequest = new Dictionary<UserMenuItemType, List<string>>();
            FillFilterRequest(this, filterRequest);
            return filterRequest;
        }

        /// <summary>
        /// Uses the same stop-at-fully-checked walk as the flat list, but groups identifiers by
        /// menu type into the shared dictionary. Example: fully checked items V1 and V2 of type T1
        /// and O1 of type T2 produce {T1: [V1, V2], T2: [O1]}.
        /// </summary>
        private void FillFilterRequest(CommonVesselGroupItemsViewModel menuItems,
            Dictionary<UserMenuItemType, List<string>> filterRequest)
        {
            foreach (var childMenuItem in menuItems)
            {
                if (!childMenuItem.IsDummyItem && childMenuItem.IsAllChildItemsChecked)
                {
                    List<string> keyList;
                    // A type's list is created when the first item of that type is met, and later
                    // items of the same type are appended to it.
                    if (filterRequest.ContainsKey(childMenuItem.MenuItem.UserMenuItemType))
                    {
                        keyList = filterRequest[childMenuItem.MenuItem.UserMenuItemType];
                    }
                    else
                    {
                        keyList = new List<string>();
                        filterRequest[childMenuItem.MenuItem.UserMenuItemType] = keyList;
                    }
                    
                    keyList.Add(childMenuItem.MenuItem.Identifier);

                    continue;
                }

                if (!childMenuItem.IsDummyItem)
                {
                    if (childMenuItem.ChildItems != null)
                    {
                        FillFilterRequest(childMenuItem.ChildItems, filterRequest);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the parent anywhere in the loaded tree, then looks for the child only within that
        /// parent's loaded subtree. It returns null if the parent is missing, its children are not
        /// loaded, or no child matches.
        /// </summary>
        public CommonCheckableUserMenuItem GetMenuItem(string parentId, string childId)
        {
            var parentMenuItem = FindMenuItem(parentId);

            CommonCheckableUserMenuItem childMenuItem = null;
            if (parentMenuItem != null && parentMenuItem.IsChildItemsLoaded && parentMenuItem.ChildItems != null)
            {
                childMenuItem = parentMenuItem.ChildItems.FindMenuItem(childId);
            }

            return childMenuItem;
        }

        /// <summary>
        /// An item with a blank Identifier is matched by its type's key value instead, so
        /// FindMenuItem can locate type-level nodes that carry no id.
        /// </summary>
        private string GetMenuItemIdentifier(CommonCheckableUserMenuItem menuItem)
        {
            return menuItem?.MenuItem != null && string.IsNullOrWhiteSpace(menuItem.MenuItem.Identifier)
                    ? menuItem.MenuItem.UserMenuItemType.GetKeyValue()
                    : menuItem.MenuItem.Identifier;
        }


        /// <summary>
        /// Depth-first walk that returns true at the first busy, non-dummy item. Subtrees that are
        /// not loaded are not checked.
        /// </summary>
        public bool IsAnyBusy()
        {           
            foreach (var menuChild in this)
            {
                if (!menuChild.IsDummyItem && menuChild.IsBusy)
                {
                    return true;

                }
                if (!menuChild.IsDummyItem && menuChild.IsChildItemsLoaded)
                {
                    if (menuChild.ChildItems != null)
                    {
                        var isChildBusy = menuChild.ChildItems.IsAnyBusy();
                        if (isChildBusy) return true;
                    }

                }

            }
            return false;
        }

        /// <summary>
        /// Depth-first, pre-order search where the first match wins. A blank id never matches an
        /// item, but the walk still visits every loaded level before returning null.
        /// </summary>
        public CommonCheckableUserMenuItem FindMenuItem(string id)
        {
            foreach (var menuChild in this)
            {
                if (!string.IsNullOrWhiteSpace(id) && !menuChild.IsDummyItem &&
                    Equals(GetMenuItemIdentifier(menuChild), id))
                {
                    return menuChild;
                }

                if (!menuChild.IsDummyItem && menuChild.IsChildItemsLoaded)
                {
                    if (menuChild.ChildItems != null)
                    {
                        var childMenuItem = menuChild.ChildItems.FindMenuItem(id);
                        if (childMenuItem != null) return childMenuItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// An item whose state differs from isChecked is set directly. Only items already in that
        /// state pass the call on to their loaded children. Items in itemsToSkip are ignored along
        /// with their whole subtrees.
        /// </summary>
        public void SetIsChecked(List<CommonCheckableUserMenuItem> itemsToSkip, bool isChecked)
        {
            foreach (var menuChild in this)
            {
                if (!menuChild.IsDummyItem && !itemsToSkip.Contains(menuChild))
                {
                    if (!Equals(menuChild.IsChecked, isChecked))
                    {
                        menuChild.IsChecked = isChecked;
                    }
                    else if (Equals(menuChild.IsChecked, isChecked) && menuChild.IsChildItemsLoaded)
                    {
                        menuChild.ChildItems.SetIsChecked(itemsToSkip, isChecked);
                    }
                }
            }
        }

        /// <summary>
        /// Turns ticking on or off for the inherit settings of a mapping: only whether the groups
        /// can be ticked changes, through every loaded level; the current ticks stay, so inherited
        /// groups are still shown.
        /// </summary>
        public void SetIsCheckableAndForInheritSettings(bool isCheckable)
        {
            SetIsCheckable(isCheckable);
        }

        /// <summary>
        /// Sets whether the items can be checked, through every level whose children are loaded.
        /// </summary>
        public void SetIsCheckable(bool isCheckable)
        {
            foreach (var menuChild in this)
            {
                if (!menuChild.IsDummyItem)
                {
                    menuChild.IsCheckable = isCheckable;
                    if (menuChild.IsChildItemsLoaded)
                    {
                        menuChild.ChildItems.SetIsCheckable(isCheckable);
                    }
                }
            }
        }

        /// <summary>
        /// Only a child's "IsBusy" property change is forwarded; other property changes are ignored
        /// here.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && !string.IsNullOrWhiteSpace(e.PropertyName) && e.PropertyName.Equals("IsBusy"))
                RaiseIsBusyChanged();
        }

        /// <summary>
        /// The CustomIsBusy notification sits inside the subscriber check, so it is raised only
        /// while IsBusyChanged has at least one handler.
        /// </summary>
        private void RaiseIsBusyChanged()
        {
            if (IsBusyChanged != null)
            {
                IsBusyChanged(this, EventArgs.Empty);
                RaisePropertyChanged(() => CustomIsBusy);
            }
        }
        #endregion

        /// <summary>
        /// Removes every subscriber from the three events and detaches the IsBusy listener from the
        /// current items before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (IsCheckedChanged != null)
            {
                foreach (EventHandler<CommonCheckableUserMenuItem> del in IsCheckedChanged.GetInvocationList())
                {
                    IsCheckedChanged -= del;
                }
                IsCheckedChanged = null;
            }
            if (ActualChildItemsAdded != null)
            {
                foreach (EventHandler<CommonCheckableUserMenuItem> del in ActualChildItemsAdded.GetInvocationList())
                {
                    ActualChildItemsAdded -= del;
                }
                ActualChildItemsAdded = null;
            }
            if (IsBusyChanged != null)
            {
                foreach (EventHandler del in IsBusyChanged.GetInvocationList())
                {
                    IsBusyChanged -= del;
                }
                IsBusyChanged = null;
            }
            this.ToList().ForEach(menuItem => menuItem.PropertyChanged -= OnPropertyChanged);
            base.Cleanup();
        }
    }
}

/*
 * Models one node of a checkable tree of user menu items whose children come from the vessel tree
 * service only when the node is first expanded. Until then, a node whose menu item reports
 * children holds one shared placeholder item, so the tree can show it as expandable. Checking a
 * node pushes the value down to its loaded children without events and then raises
 * IsCheckedChanged. A child's change comes back through the child collection, sets the parent as
 * checked only when every child is, and is passed further up with the original source.
 * ActualChildItemsAdded bubbles up the same way when a load brings back real items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager;
using System.Windows;
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class CommonCheckableUserMenuItem : BaseViewModel
    {
        private UserMenuItem _menuItem;
        private CommonVesselGroupItemsViewModel _childItems;
        /// <summary>
        /// Starts null because the constructor never assigns it, so a new node is neither checked
        /// nor unchecked until it is set or pushed down from its parent.
        /// </summary>
        private bool? _isChecked;
        private bool _isExpanded;
        /// <summary>
        /// Created once and shared by every node as the expand placeholder; it is not checkable
        /// and, being a dummy, has no child collection.
        /// </summary>
        private static CommonCheckableUserMenuItem _dummyItem;
        private bool _isDummyItem;
        private bool _isCheckable;
        private CommonCheckableUserMenuItem _parentRef;
        private string _topParentIdentifier;
        private List<Tuple<string, string>> _parentChildIdPairs;

        public UserMenuItem MenuItem
        {
            get
            {
                return _menuItem;
            }

            set
            {
                Set(() => MenuItem, ref _menuItem, value);
            }
        }

        public CommonVesselGroupItemsViewModel ChildItems
        {
            get
            {
                return _childItems;
            }

            set
            {
                Set(() => ChildItems, ref _childItems, value);
            }
        }

        public bool? IsChecked
        {
            get
            {
                return _isChecked;
            }

            set
            {
                // A node that is not checkable ignores every assignment here, bindings included;
                // UpdateIsCheckedInternally and UnCheckNode still change the value.
                if (!IsCheckable)
                    return;

                // Nothing happens unless the value actually changes. Children are set quietly
                // first, so that each child does not bubble its own change back up, and then a
                // single event is raised with this node as the source.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    // Update all of it's children, do not raise OnIsChecked event
                    if (IsChildItemsLoaded)
                    {
                        UpdateIsCheckedOfChildWithoutRaise();
                    }

                    OnIsCheckedChanged(this);
                }
            }
        }

        public event EventHandler<CommonCheckableUserMenuItem> IsCheckedChanged;
        public event EventHandler<CommonCheckableUserMenuItem> ActualChildItemsAdded;

        public bool IsAllChildItemsChecked
        {
            get
            {
                // Before loading, the node's own check stands in for its children. After loading,
                // it needs at least one child and every child checked, with null counting as
                // unchecked: children checked true, true and null give false.
                return (!IsChildItemsLoaded && Convert.ToBoolean(IsChecked)) || (ChildItems != null && ChildItems.Any() && ChildItems.All(menuItem => Convert.ToBoolean(menuItem.IsChecked)));
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                // A load starts only on a change to true; collapsing keeps the loaded children.
                if (Set(() => IsExpanded, ref _isExpanded, value))
                {
                    if (value)
                    {
                        // LoadChildItems
                        LoadChildItems();
                    }
                }
            }
        }

        public static CommonCheckableUserMenuItem DummyItem
        {
            get
            {
                // Built on the design context with false as its checkable flag, so it can never be
                // checked.
                return _dummyItem ?? (_dummyItem = new CommonCheckableUserMenuItem(
                        new UserMenuItem
                        {
                            DisplayText = "DummyItem!!!"
                        }, false, Services.Default.NavigationContext.DesignContext(), true
                    ));
            }
        }

        public bool IsDummyItem
        {
            get
            {
                return _isDummyItem;
            }
        }

        public bool IsCheckable
        {
            get
            {
                return _isCheckable;
            }
            set
            {
                Set(() => IsCheckable, ref _isCheckable, value);
            }
        }


        public CommonCheckableUserMenuItem ParentRef
        {
            get
            {
                return _parentRef;
            }
            set
            {
                Set(() => ParentRef, ref _parentRef, value);
            }
        }
        public string TopParentIdentifier
        {
            get
            {
                return _topParentIdentifier;
            }
            set
            {
                Set(() => TopParentIdentifier, ref _topParentIdentifier, value);
            }
        }
        public List<Tuple<string, string>> ParentChildIdPairs
        {
            get
            {
                return _parentChildIdPairs;
            }
            set
            {
                Set(() => ParentChildIdPairs, ref _parentChildIdPairs, value);
            }
        }

        /// <summary>
        /// The isChecked argument sets IsCheckable, not IsChecked. The top parent id goes straight
        /// into the field, so no change is raised for it.
        /// </summary>
        public CommonCheckableUserMenuItem(UserMenuItem userMenu, bool isChecked, INavigationContext navigationContext, bool isDummyItem = false, string topParentId = null) : base(navigationContext)
        {
            _isDummyItem = isDummyItem;
            MenuItem = userMenu;
            IsCheckable = isChecked;
            _topParentIdentifier = topParentId;

            if (!IsDummyItem)
            {
                ChildItems = new CommonVesselGroupItemsViewModel(NavigationContext);

                // Events from any child arrive through the collection and are handled here, which
                // lets changes travel up the tree one level at a time.
                ChildItems.IsCheckedChanged += OnIsCheckedChanged;
                ChildItems.ActualChildItemsAdded += OnActualChildItemsAdded;
                // Add The needed dummy items.
                if (userMenu.HasChildren)
                    ChildItems.Add(DummyItem);
            }
        }

        private void LoadChildItems()
        {
            ReleaseCurrentCancelationToken();
            var cts = CreateCurrentCancelationToken();
            // The task is not awaited, so the expand setter returns at once and the load finishes
            // later; a new token per expand lets the load be cancelled.
            Task task = LoadChildItemsIfNotLoadedAsync(MenuItem, cts);
        }

        private async Task LoadChildItemsIfNotLoadedAsync(UserMenuItem userMenu, CancellationToken token)
        {
            // A node that has loaded is never fetched again. A cancelled or empty fetch leaves the
            // flag false, so the next expand tries again.
            if (IsChildItemsLoaded)
                return;

            // Removes the placeholder before real children are added.
            ChildItems.CleanupItems();

            ChildItems.Clear();

            string topParentId = null;

            if (userMenu.OtherIdentifiers != null && userMenu.OtherIdentifiers.Any())
            {
                // Children record the first entry of this node's OtherIdentifiers as their top
                // parent id; it is matched against ParentChildIdPairs below.
                topParentId = userMenu.OtherIdentifiers.FirstOrDefault().Value.ToString();
            }

            List<UserMenuItem> response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.GetVesselTreeNodeSubLevel(userMenu, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled request leaves the loaded flag as it was; a completed request with no
            // rows leaves it false.
            if (!token.IsCancellationRequested)
            {
                IsChildItemsLoaded = response != null && response.Any();
            }

            if (response != null && ChildItems != null)
            {
                // Every child inherits this node's checkable flag and the same ParentChildIdPairs
                // list, so deeper loads can apply the same preset checks.
                ChildItems.AddRange(response.Select(menuItem => new CommonCheckableUserMenuItem(
                    menuItem, IsCheckable, NavigationContext, topParentId: topParentId) { ParentChildIdPairs = ParentChildIdPairs }));

                ChildItems.ToList().ForEach(menuItem => { menuItem.ParentRef = this; });

                // The node's own state is pushed down with null read as false, so an undecided
                // parent leaves new children unchecked.
                UpdateIsCheckedOfChildWithoutRaise();

                if (ParentChildIdPairs != null && ParentChildIdPairs.Any() && ChildItems != null && ChildItems.Any())
                {
                    foreach (var item in ParentChildIdPairs)
                    {
                        // A pair checks a child only when its first value equals this level's top
                        // parent id; with pairs ("A","x") and top parent id "A", the child whose
                        // Identifier is "x" is checked.
                        var ck = ChildItems.FirstOrDefault(x => item.Item1 == topParentId && x.MenuItem.Identifier == item.Item2);
                        if (ck != null)
                        {
                            ck.IsChecked = true;

                            // Sets this node's own check again to its current value, read as true
                            // or false, and raises the change.
                            UpdateIsCheckedInternally(Convert.ToBoolean(IsChecked));
                        }
                    }
                }
            }
            // The field is set directly because going through the setter would start another load.
            _isExpanded = true;
            RaisePropertyChanged(() => IsExpanded);

            if (IsChildItemsLoaded)
            {
                OnActualChildItemsAdded();
            }
        }

        private void OnIsCheckedChanged(object sender, CommonCheckableUserMenuItem source)
        {
            if (ChildItems != null)
            {
                // The parent becomes checked only when every child is, and it is set quietly so
                // that the change does not push back down to the children.
                UpdateIsCheckedInternally(ChildItems.All(menuItem => Convert.ToBoolean(menuItem.IsChecked)));
            }

            OnIsCheckedChanged(source);
        }
        private void OnActualChildItemsAdded(object sender, CommonCheckableUserMenuItem source)
        {
            ActualChildItemsAdded?.Invoke(this, source);
        }

        private void UpdateIsCheckedOfChildWithoutRaise()
        {
            if (ChildItems != null)
            {
                ChildItems.ToList().ForEach(menuItem => menuItem.UpdateIsCheckedInternally(Convert.ToBoolean(IsChecked)));
            }
        }



        private void OnIsCheckedChanged(CommonCheckableUserMenuItem source)
        {
            IsCheckedChanged?.Invoke(this, source);
        }
        private void OnActualChildItemsAdded()
        {
            ActualChildItemsAdded?.Invoke(this, this);
        }

        /// <summary>
        /// Changes the value with no checkable test, no push to children and no IsCheckedChanged
        /// event; only the binding is notified.
        /// </summary>
        public void UpdateIsCheckedInternally(bool? value)
        {
            _isChecked = value;

            RaisePropertyChanged(() => IsChecked);
        }
        /// <summary>
        /// Searches the whole loaded subtree, so a grandchild being checked is enough.
        /// </summary>
        public bool IsAnyChildItemChecked()
        {
            return _childItems != null && _childItems.Any(c => c.IsChecked == true || c.IsAnyChildItemChecked());
        }
        /// <summary>
        /// Clears this node and all loaded descendants without regard to IsCheckable and without
        /// raising IsCheckedChanged.
        /// </summary>
        public void UnCheckNode()
        {
            _isChecked = false;
            RaisePropertyChanged(() => IsChecked);
            
            if (_childItems != null && _childItems.Any())
            {
                _childItems.ToList().ForEach(c => c.UnCheckNode());
            }
        }

        /// <summary>
        /// Removes every IsCheckedChanged subscriber and disposes the child collection; ChildItems
        /// is null afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (IsCheckedChanged != null)
            {
                foreach (EventHandler<CommonCheckableUserMenuItem> action in IsCheckedChanged.GetInvocationList())
                {
                    IsCheckedChanged -= action;
                }

                IsCheckedChanged = null;
            }

            if (ChildItems != null)
            {
                ChildItems.Cleanup();
                ChildItems = null;
            }

            base.Cleanup();
        }

        private bool _isChildItemsLoaded;

        public bool IsChildItemsLoaded
        {
            get { return _isChildItemsLoaded; }
            // Raises a change on every assignment, even when the value is the same.
            set
            {
                _isChildItemsLoaded = value;
                RaisePropertyChanged(() => IsChildItemsLoaded);
            }
        }

    }
}

/*
 * Backs a lazily loaded tree of offices, fleets, clients and vessels used as a dashboard filter,
 * with one node per UserMenuItem. A node whose entity already carries children builds its child
 * nodes at once. A node that only reports HasChildren gets a shared placeholder child, and its
 * real children are fetched one level at a time the first time it is expanded. After each fetch an
 * optional callback shared down the tree is invoked with the node. Selecting a node broadcasts a
 * message through the default MvvmLight messenger, and the SetChildItemSelected methods load and
 * expand the path down to a child before selecting it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel.Filters
{
    public sealed class VesselFilterItem : FilterItemTree<UserMenuItem>
    {
        /// <summary>
        /// Sent to the service as ShowVessels and handed to every child node created by this one.
        /// </summary>
        private readonly bool _includeVessels;
        /// <summary>
        /// Becomes true once children came with the entity or a fetch finished. While it is false,
        /// expanding the node or selecting a child through it triggers LoadItems.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// Backing field for IsExpanded; it only becomes true after the node's children are loaded.
        /// </summary>
        private bool _isExpanded;
        /// <summary>
        /// Created on first access and shared by every node as the placeholder child, so one
        /// instance can sit in many Items collections at once.
        /// </summary>
        private static VesselFilterItem _dummyItem;
        private bool _isDummyItem;

        /// <summary>
        /// Invoked with this node after each load and passed on to the children this node creates.
        /// </summary>
        private Action<FilterItemTree<UserMenuItem>> _applyCustomFiltering;

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is true when the entity reports children
        /// or when any child nodes are already present, including the placeholder.
        /// </summary>
        public override bool HasItems => Entity != null && Entity.HasChildren || (Items != null && Items.Any());

        public override bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (value == false)
                {
                    _isExpanded = false;
                }
                else
                {
                    // An unloaded node starts LoadItems without awaiting it, so the setter returns
                    // with _isExpanded still false; LoadItems sets it and raises the notification
                    // again when the fetch completes.
                    if (_isLoaded == false)
                    {
                        LoadItems();
                    }
                    else
                    {
                        _isExpanded = true;
                    }
                }

                RaisePropertyChanged(() => IsExpanded);
            }
        }

        public bool IsVessel => Entity != null && Entity.UserMenuItemType == UserMenuItemType.Vessel;

        /// <summary>
        /// The placeholder is built with no context or parent and an entity with no children, so
        /// its InitialiseCommon call adds nothing to it.
        /// </summary>
        public static VesselFilterItem DummyItem => _dummyItem ?? (_dummyItem = new VesselFilterItem(null, null, new UserMenuItem { DisplayText = "No data at Office/Fleet level" }, false) { _isDummyItem = true });

        public bool IsDummyItem => _isDummyItem;

        /// <summary>
        /// The entity must not be null, because its DisplayText and type are read before the body
        /// runs; a type with no icon mapping makes GetIconByType throw here.
        /// </summary>
        public VesselFilterItem(INavigationContext context, FilterItemTree<UserMenuItem> parent, UserMenuItem entity, bool includeVessels) : base(context, parent, entity.DisplayText,
        GetIconByType(entity.UserMenuItemType), "", entity, false)
        {
            _includeVessels = includeVessels;

            InitialiseCommon(entity, includeVessels, null, false);
        }

        public VesselFilterItem(INavigationContext context, FilterItemTree<UserMenuItem> parent, UserMenuItem entity, bool includeVessels, Action<FilterItemTree<UserMenuItem>> applyCustomFilteringAction) : base(context, parent,
        entity.DisplayText,
        GetIconByType(entity.UserMenuItemType), "", entity, false)
        {
            _includeVessels = includeVessels;

            InitialiseCommon(entity, includeVessels, applyCustomFilteringAction, false);
        }

        public VesselFilterItem(INavigationContext context, FilterItemTree<UserMenuItem> parent, UserMenuItem entity, bool includeVessels, Action<FilterItemTree<UserMenuItem>> applyCustomFilteringAction, bool fromNavigation) : base(
        context, parent, entity.DisplayText,
        GetIconByType(entity.UserMenuItemType), "", entity, false)
        {
            _includeVessels = includeVessels;

            InitialiseCommon(entity, includeVessels, applyCustomFilteringAction, fromNavigation);
        }

        /// <summary>
        /// Children supplied with the entity are wrapped straight away and the node counts as
        /// loaded. An entity that only reports HasChildren gets the placeholder so the tree can
        /// show an expander, and stays unloaded so the first expansion fetches the real children.
        /// </summary>
        private void InitialiseCommon(UserMenuItem entity, bool includeVessels, Action<FilterItemTree<UserMenuItem>> applyCustomFilteringAction, bool fromNavigation)
        {
            _applyCustomFiltering = applyCustomFilteringAction;

            if (entity.Children != null && entity.Children.Any())
            {
                // Child nodes are built through the five-argument constructor, so they receive the
                // same vessel flag and callback but not fromNavigation.
                var items = entity.Children.Select(x => new VesselFilterItem(NavigationContext, this, x, _includeVessels, applyCustomFilteringAction)).ToList();
                Items.AddRange(items);

                _isLoaded = true;
            }
            else if (entity.HasChildren)
            {
                Items.Insert(0, DummyItem);
            }
        }

        private async Task LoadItems()
        {
            var busyAdded = false;
            try
            {
                // The busy flag keeps a second load from starting while one is running; a call
                // made while busy does nothing and leaves _isLoaded unchanged.
                if (IsBusy == false)
                {
                    AddIsBusy();
                    busyAdded = true;

                    // Without vessels, left offices, left management and left clients have nothing
                    // to show, so the entity is marked childless and no fetch is made.
                    if (_includeVessels == false && (Entity.UserMenuItemType == UserMenuItemType.LeftOffice || Entity.UserMenuItemType == UserMenuItemType.LeftManagement || Entity.UserMenuItemType == UserMenuItemType.LeftClient))
                    {
                        Entity.HasChildren = false;
                    }
                    else
                    {
                        if (Entity != null && Entity.HasChildren)
                        {
                            // Releasing the previous token before creating a new one ties each
                            // fetch to its own token.
                            ReleaseCurrentCancelationToken();
                            var token = CreateCurrentCancelationToken();

                            // Clearing here removes the placeholder or any earlier children before
                            // the fetched level is added.
                            Items.CleanupItems();
                            Items.Clear();

                            var item = await VMService.DataService.VesselServiceCoreAPI.GetNavigationTreeLevel(new GetNavigationTreeLevelRequest { Item = Entity, ShowVessels = _includeVessels }, token);

                            IEnumerable<VesselFilterItem> filters = null;

                            if (item != null && item.Children != null)
                            {
                                // Children of the node titled "Offices" are marked childless, so
                                // their nodes get no placeholder and are never loaded further.
                                if (Entity.DisplayText == "Offices")
                                {
                                    item.HasChildren = false;
                                    item.Children.ToList().ForEach(x => x.HasChildren = false);
                                }

                                filters = item.Children.Select(x => new VesselFilterItem(NavigationContext, this, x, _includeVessels, _applyCustomFiltering));
                                Items.AddRange(filters);
                            }
                        }

                        _isExpanded = true;

                        RaisePropertyChanged(() => IsExpanded);
                    }

                    // Reached in both branches, so the Left-type case also counts as loaded and is
                    // not tried again.
                    _isLoaded = true;

                    // Busy is cleared before the callback runs, and busyAdded is reset so the
                    // finally block does not remove it a second time.
                    RemoveIsBusy();
                    busyAdded = false;

                    if (_applyCustomFiltering != null)
                    {
                        _applyCustomFiltering.Invoke(this);
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                if (busyAdded)
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// The node is loaded or expanded first, then every ancestor is expanded. Finally this node
        /// is deselected and the first child whose Identifier equals childId is selected; if no
        /// child matches, selection is left as it was.
        /// </summary>
        public async Task SetChildItemSelected(string childId)
        {
            if (_isLoaded == false)
            {
                await LoadItems();
            }
            else if (IsExpanded == false)
            {
                IsExpanded = true;
            }

            var tempParent = Parent;

            while (tempParent != null)
            {
                if (tempParent.IsExpanded == false)
                {
                    // On an ancestor that is not loaded yet, this starts its load without waiting
                    // for it.
                    tempParent.IsExpanded = true;
                }

                tempParent = tempParent.Parent;
            }

            if (Items != null && Items.Where(x => x.Entity.Identifier == childId).FirstOrDefault() != null)
            {
                IsSelected = false;
                Items.Where(x => x.Entity.Identifier == childId).FirstOrDefault().IsSelected = true;
            }

        }

        /// <summary>
        /// Works like SetChildItemSelected, but when accountingCompanyId is not blank a child must
        /// also have a "CoyId" entry equal to it. Where OtherIdentifiers is null, the cast gives
        /// null, which never equals a non-blank id, so that child does not match.
        /// </summary>
        public async Task SetChildItemSelectedByCoyId(string childId, string accountingCompanyId)
        {
            if (_isLoaded == false)
            {
                await LoadItems();
            }
            else if (IsExpanded == false)
            {
                IsExpanded = true;
            }

            var tempParent = Parent;

            while (tempParent != null)
            {
                if (tempParent.IsExpanded == false)
                {
                    tempParent.IsExpanded = true;
                }

                tempParent = tempParent.Parent;
            }

            if (!string.IsNullOrWhiteSpace(accountingCompanyId))
            {
                if (Items != null && Items.Any(x => x.Entity.Identifier == childId && (string)x.Entity.OtherIdentifiers?["CoyId"] == accountingCompanyId))
                {
                    IsSelected = false;
                    Items.Where(x => x.Entity.Identifier == childId && (string)x.Entity.OtherIdentifiers?["CoyId"] == accountingCompanyId).FirstOrDefault().IsSelected = true;
                }
            }
            else
            {
                if (Items != null && Items.Any(x => x.Entity.Identifier == childId))
                {
                    IsSelected = false;
                    Items.Where(x => x.Entity.Identifier == childId).FirstOrDefault().IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Depth-first search that checks this node, then each child's subtree in order, and stops
        /// at the first hit. Only children already in Items are searched, so unloaded branches are
        /// never fetched and their vessels return null.
        /// </summary>
        public VesselFilterItem GetFilterById(string vesselId)
        {
            VesselFilterItem existingControl = null;

            // The static object Equals compares the two values without throwing when the
            // identifier is null.
            if (Entity != null && Equals(Entity.Identifier, vesselId))
            {
                existingControl = this;
            }
            else
            {
                if (Items != null)
                {
                    // OfType keeps only VesselFilterItem children, and ToList takes a copy so the
                    // loop works on a fixed list.
                    var items = Items.OfType<VesselFilterItem>().ToList();
                    var count = items.Count;
                    var index = 0;

                    while (existingControl == null && index < count)
                    {
                        var item = items[index];

                        existingControl = item.GetFilterById(vesselId);
                        index++;
                    }
                }
            }

            return existingControl;

        }

        /// <summary>
        /// Maps a menu item type to the key of an icon resource, with several of the Left variants
        /// sharing the icon of their plain type. For example, LeftClient gives "ClientsGeometry",
        /// and any type not listed throws ArgumentOutOfRangeException.
        /// </summary>
        private static ResourceIcon GetIconByType(UserMenuItemType dataType)
        {
            string iconId;

            switch (dataType)
            {
                case UserMenuItemType.AllVessels:
                    iconId = "AllVesselsGeometry";
                    break;
                case UserMenuItemType.HomeOffice:
                case UserMenuItemType.LeftOffice:
                    iconId = "OfficesGeometry";
                    break;
                case UserMenuItemType.Group:
                case UserMenuItemType.LeftGroup:
                    iconId = "GroupGeometry";
                    break;
                case UserMenuItemType.Client:
                case UserMenuItemType.LeftClient:
                    iconId = "ClientsGeometry";
                    break;
                case UserMenuItemType.VesselType:
                case UserMenuItemType.LeftVesselType:
                    iconId = "VesselTypeGeometry";
                    break;
                case UserMenuItemType.Location:
                case UserMenuItemType.LeftLocation:
                    iconId = "LocationGeometry";
                    break;
                case UserMenuItemType.Fleet:
                case UserMenuItemType.LeftManagement:
                case UserMenuItemType.LeftCompany:
                case UserMenuItemType.LeftFleet:
                    iconId = "FleetGeometry";
                    break;
                case UserMenuItemType.Vessel:
                case UserMenuItemType.HomeVessel:
                case UserMenuItemType.LeftVessel:
                    iconId = "VesselGeometry";
                    break;
                case UserMenuItemType.LeftHomeOffice:
                    iconId = "VesselLeftManagementGeometry";
                    break;
                case UserMenuItemType.DormantCompany:
                    iconId = "CoyInActiveGeometry";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dataType));
            }

            return new ResourceIcon(iconId);
        }

        protected override void OnIsSelectedChanged()
        {
            // Only a change to selected is broadcast; deselection sends nothing.
            if (IsSelected)
            {
                // The message carries the navigation context ID, or an empty string for a node
                // with no context, such as the placeholder.
                Messenger.Default.Send(new EntityChangedMessage<VesselFilterItem>(this, ChangeTypes.Selected, NavigationContext != null ? NavigationContext.ID : string.Empty));
            }

            base.OnIsSelectedChanged();
        }

        public override void Cleanup()
        {
            // Dropping the callback here keeps this node from holding the delegate, and whatever
            // it captures, after cleanup.
            _applyCustomFiltering = null;
            base.Cleanup();
        }
    }
}

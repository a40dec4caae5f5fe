/*
 * Tree node for a user's organisation, fleet and vessel hierarchy, loading child levels on demand.
 * Each node wraps a UserMenuItem. Children supplied with the entity are built recursively in the
 * constructor. A node that reports HasChildren with none supplied gets the shared dummy
 * placeholder and stays unloaded. Expanding an unloaded node runs LoadItems, which fetches one
 * level through the crewing data service and replaces Items, and only then marks the node expanded
 * and loaded. Selecting a node broadcasts a SelectionMessage scoped to its navigation context ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.Data
{
    public class UserVesselHierarchyItem : FilterItemTree<DataServices.Shared.Contracts.Common.UserMenuItem>
    {
        /// <summary>
        /// Becomes true once real children are in Items; while false, expanding fetches them from
        /// the service.
        /// </summary>
        private bool _isLoaded = false;
        private bool _isExpanded = false;
        /// <summary>
        /// A single static instance is shared by every node as its placeholder child, and
        /// IsDummyItem lets callers tell it apart.
        /// </summary>
        private static UserVesselHierarchyItem _dummyItem = null;
        private bool _isDummyItem = false;

        public override bool HasItems
        {
            // True as soon as the entity reports children, even when Items holds only the
            // placeholder.
            get { return (Entity != null && Entity.HasChildren) || (Items != null && Items.Any()); }
        }

        public override bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                // Collapsing keeps the loaded children, so the next expansion reuses them without
                // fetching.
                if (!value)
                {
                    _isExpanded = false;
                }
                else
                {
                    if (!_isLoaded)
                    {
                        // Expanding an unloaded node is deferred: _isExpanded stays false until
                        // LoadItems finishes, so the change raised below still reports false.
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

        public bool IsVessel
        {
            get { return Entity != null && Entity.UserMenuItemType == UserMenuItemType.Vessel; }
        }

        public static UserVesselHierarchyItem DummyItem
        {
            get
            {
                if (_dummyItem == null)
                {
                    // Built on first access with a design context and no parent.
                    _dummyItem = new UserVesselHierarchyItem(NavigationContext.DesignContext(), null, new DataServices.Shared.Contracts.Common.UserMenuItem() { DisplayText = "DummyItem!!!" });
                    _dummyItem._isDummyItem = true;
                }
                return _dummyItem;
            }
        }

        public bool IsDummyItem
        {
            get { return _isDummyItem; }
        }

        /// <summary>
        /// The entity must not be null, because the base call reads entity.DisplayText.
        /// </summary>
        public UserVesselHierarchyItem(INavigationContext navigationContext, FilterItemTree<DataServices.Shared.Contracts.Common.UserMenuItem> parent, DataServices.Shared.Contracts.Common.UserMenuItem entity)
            : base(navigationContext, parent, entity.DisplayText, GetIconByType(entity.UserMenuItemType), string.Empty, entity, false)
        {
            if (entity.Children != null && entity.Children.Any())
            {
                // Recursion builds every supplied level eagerly, each child taking this node as
                // its parent.
                var items = entity.Children.Select(x => new UserVesselHierarchyItem(navigationContext, this, x)).ToList();
                Items.AddRange(items);
                _isLoaded = true;
            }
            else if (entity.HasChildren)
            {
                // The placeholder occupies Items, and _isLoaded stays false so the first expansion
                // loads the real level.
                Items.Insert(0, DummyItem);
            }
        }

        private async void LoadItems()
        {
            try
            {
                // A call made while a load is already running returns without doing anything.
                if (!IsBusy)
                {
                    AddIsBusy();

                    if (Entity != null && Entity.HasChildren)
                    {
                        // Any earlier token is released before a new one is created and passed to
                        // the fetch, and a cancellation is swallowed by the catch below.
                        ReleaseCurrentCancelationToken();
                        CancellationToken token = CreateCurrentCancelationToken();

                        // Removes the placeholder and any previous children before the fetch.
                        Items.CleanupItems();
                        Items.Clear();

                        DataServices.Shared.Contracts.Common.UserMenuItem item = await this.VMService.DataService.CrewingDataserviceAPI.GetUserVesselTreeLevel(Entity, token);
                        // A null result or null Children leaves the node empty but still marks it
                        // expanded and loaded, so it is not fetched again.
                        if (item != null && item.Children != null)
                        {
                            var filters = item.Children.Select(x => new UserVesselHierarchyItem(this.NavigationContext, this, x));
                            Items.AddRange(filters);
                        }
                    }

                    _isExpanded = true;
                    RaisePropertyChanged(() => IsExpanded);
                    _isLoaded = true;

                    RemoveIsBusy();
                }
            }

            catch (OperationCanceledException) { }
        }

        protected override void OnIsSelectedChanged()
        {
            if (IsSelected)
            {
                // Only selection, not deselection, sends the message; the ID is empty when there
                // is no navigation context.
                Messenger.Default.Send(new SelectionMessage<UserVesselHierarchyItem>(this, NavigationContext != null ? NavigationContext.ID : string.Empty, null));
            }
            base.OnIsSelectedChanged();
        }

        private static ResourceIcon GetIconByType(UserMenuItemType dataType)
        {
            string iconTypeName;
            switch (dataType)
            {
                case UserMenuItemType.Organization:
                case UserMenuItemType.Department:
                    iconTypeName = "OfficesGeometry";
                    break;

                case UserMenuItemType.Group:
                case UserMenuItemType.Team:
                    iconTypeName = "GroupGeometry";
                    break;

                case UserMenuItemType.Fleet:
                case UserMenuItemType.SubFleet:
                case UserMenuItemType.ListOfAssets:
                    iconTypeName = "FleetGeometry";
                    break;

                case UserMenuItemType.Vessel:
                    iconTypeName = "VesselGeometry";
                    break;

                // Unknown types fall back to the vessel icon; each name is passed to ResourceIcon
                // as its key.
                default:
                    iconTypeName = "VesselGeometry";
                    break;
            }

            return new ResourceIcon(iconTypeName);
        }
    }
}

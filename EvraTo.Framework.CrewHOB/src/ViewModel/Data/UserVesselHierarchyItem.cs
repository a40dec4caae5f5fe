/*
 * Tree node for the HOB vessel hierarchy that loads its children lazily. A node built with
 * children wraps them at once. A node that only reports HasChildren gets a shared placeholder
 * child and fetches its real level from the CrewHOB service the first time it is expanded.
 * Selecting a node broadcasts a SelectionMessage, and the node type decides both its icon and
 * IsVessel.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model.Icons;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.CrewHOB;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.CrewHOB.ViewModel.Data
{
    public class UserVesselHierarchyItem : FilterItemTree<HOBGroupUserMenuItem>
    {
        bool _isLoaded = false;
        bool _isExpanded = false;

        public override bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                if (value == false)
                {
                    _isExpanded = false;
                }
                else
                {
                    // While unloaded, _isExpanded stays false here and LoadItems sets it after the
                    // fetch, so the notification below still reports false and a second one
                    // follows when loading finishes.
                    if (!_isLoaded)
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

        /// <summary>
        /// One placeholder instance, created on first use with a design navigation context, is
        /// shared by every node whose children are not yet loaded; LoadItems clears it out of Items
        /// before adding real children.
        /// </summary>
        private static UserVesselHierarchyItem _dummyItem;

        private bool _isDummyItem = false;


        public static UserVesselHierarchyItem DummyItem
        {
            get
            {
                if (UserVesselHierarchyItem._dummyItem == null)
                {
                    UserVesselHierarchyItem._dummyItem = new UserVesselHierarchyItem(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, new HOBGroupUserMenuItem()
                    {
                        DisplayText = "DummyItem!!!"
                    })
                    {
                        _isDummyItem = true
                    };
                }
                return UserVesselHierarchyItem._dummyItem;
            }
        }

        public bool IsDummyItem
        {
            get
            {
                return _isDummyItem;
            }
        }

        public bool IsVessel
        {
            get
            {
                // Compares against the enum's key value, so a menu item whose UserMenuItemType is
                // "HOBVessel" counts as a vessel.
                return Entity != null && Entity.UserMenuItemType == EnumsHelper.GetKeyValue<Enumerations.HOBGroupUserMenuItemType>(Enumerations.HOBGroupUserMenuItemType.HOBVessel);
            }
        }

        public UserVesselHierarchyItem(INavigationContext navigationContext, FilterItemTree<HOBGroupUserMenuItem> parent, HOBGroupUserMenuItem entity)
            : base(navigationContext, parent, entity.DisplayText, GetIconByType(entity.UserMenuItemType), "", entity)
        {
            // Given children are wrapped recursively with this node as parent, and the node counts
            // as loaded; with HasChildren but no children, only the placeholder is added; with
            // neither, expanding the node just marks it loaded.
            if (entity.Children != null && entity.Children.Any())
            {
                var itms = entity.Children.Select(x => new UserVesselHierarchyItem(navigationContext, this, x)).ToList();
                Items.AddRange(itms);
                _isLoaded = true;
            }
            else if (entity.HasChildren)
            {
                Items.Insert(0, DummyItem);
            }
        }


        private static ResourceIcon GetIconByType(string dataType)
        {
            if (dataType != null)
            {
                // HOBGroups and HOBCell get the group icon; HOBVessel, any other enum result, or a
                // null type get the vessel icon.
                switch (EnumsHelper.GetEnumById<Enumerations.HOBGroupUserMenuItemType>(dataType))
                {
                    case Enumerations.HOBGroupUserMenuItemType.HOBGroups:
                    case Enumerations.HOBGroupUserMenuItemType.HOBCell:
                        return new ResourceIcon("GroupGeometry");
                    case Enumerations.HOBGroupUserMenuItemType.HOBVessel:
                    default:
                        return new ResourceIcon("VesselGeometry");

                }
            }
            else
            {
                return new ResourceIcon("VesselGeometry");
            }
        }

        async void LoadItems()
        {
            try
            {
                // A second expansion while a load is running is ignored, leaving the node
                // collapsed.
                if (!IsBusy)
                {
                    AddIsBusy();

                    if (Entity != null && Entity.HasChildren)
                    {
                        // The previous request's token is released before a new one is made, and
                        // old items are cleaned up and cleared before the awaited fetch.
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();

                        Items.CleanupItems();
                        Items.Clear();

                        var item = await VMService.DataService.CrewHOBService.GetHOBGroupsTreeLevel(Entity, GetCurrentCancellationToken());

                        if (item != null && item.Children != null)
                        {
                            var filters = item.Children.Select(x => new UserVesselHierarchyItem(NavigationContext, this, x));
                            Items.AddRange(filters);
                        }
                    }

                    // A cancelled fetch skips these lines, so the node stays collapsed and
                    // unloaded and the next expansion fetches again.
                    _isExpanded = true;
                    RaisePropertyChanged(() => IsExpanded);
                    _isLoaded = true;
                }
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }


        protected override void OnIsSelectedChanged()
        {
            if (IsSelected)
            {
                // Sent only when the node becomes selected, tagged with the navigation context ID
                // or an empty string.
                Messenger.Default.Send<SelectionMessage<UserVesselHierarchyItem>>(
                    new SelectionMessage<UserVesselHierarchyItem>(this,
                        NavigationContext != null ? NavigationContext.ID : string.Empty)
                );
            }

            base.OnIsSelectedChanged();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}

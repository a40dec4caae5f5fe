/*
 * Builds a lazily loaded tree of user menu items and then narrows it to the single vessel whose
 * identifier equals the node's user sit id. Children come from the entity's preloaded Children or,
 * on first expansion, from the crewing data service; a shared placeholder node stands in while
 * children exist but are not yet fetched. After each load, FilterHierarchyForUserSitId continues
 * the search. A node whose children are not vessels expands its first candidate child. A fleet of
 * vessels either keeps only the matching vessel or marks itself as not matching and expands the
 * next candidate sibling, which re-enters IsExpanded and LoadItems. Selecting a node broadcasts a
 * SelectionMessage through the MVVM Light messenger.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.Filters
{
    public partial class UserVesselFilterItem: FilterItemTree<UserMenuItem>
    {
        /// <summary>
        /// Set to true for every node in the constructor and cleared when a node's subtree is found
        /// not to hold the user sit id; SelectFirstFleetNode uses it to pick the next node to try.
        /// </summary>
        private bool _isFleetVesselMatchingUserSitId;
        /// <summary>
        /// Invoked after this node finishes loading and before filtering runs; it is not passed on
        /// to loaded children.
        /// </summary>
        public Action OnFleetNodeLoaded;
        /// <summary>
        /// Raised when the tree has been narrowed to the matching vessel or emptied; copied to
        /// children created by LoadItems so whichever descendant ends the search can raise it.
        /// </summary>
        public Action OnFilteringCompleted;
        /// <summary>
        /// True once children are present, either from the entity in the constructor or after
        /// LoadItems has run; until then, expanding triggers a fetch.
        /// </summary>
        private bool _isLoaded;
        
        private string _userSitId;
        private bool _isExpanded;
        /// <summary>
        /// Expanding an unloaded node starts LoadItems without awaiting it, so _isExpanded stays
        /// false here and this notification reports the old value; LoadItems sets the flag and
        /// notifies again when children arrive. Collapsing keeps the loaded children.
        /// </summary>
        public override bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                if (!value)
                {
                    _isExpanded = false;
                }
                else
                {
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


        private static UserVesselFilterItem _dummyItem;

        /// <summary>
        /// One shared placeholder instance, created on first use with a design-time context, no
        /// parent and no sit id; the same object is inserted into every node still awaiting its
        /// children, and IsDummyItem identifies it.
        /// </summary>
        public static UserVesselFilterItem DummyItem
        {
            get
            {
                return _dummyItem ?? (_dummyItem = new UserVesselFilterItem(
                                           EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null,
                                           new UserMenuItem
                                           {
                                               DisplayText = "No data at Office/Fleet level"
                                           }, null) { _isDummyItem = true });
                
            }
        }

        private bool _isDummyItem;
        public bool IsDummyItem => _isDummyItem;

        /// <summary>
        /// GetIconByType runs in the base call, so an entity type it does not map makes
        /// construction throw ArgumentOutOfRangeException. Setting the flag at the end makes every
        /// new node a candidate for SelectFirstFleetNode.
        /// </summary>
        public UserVesselFilterItem(INavigationContext context, FilterItemTree<UserMenuItem> parent, UserMenuItem entity, string userSitId) : base(context, parent, entity.DisplayText, GetIconByType(entity.UserMenuItemType), "", entity)
        {
            // The sit id field is assigned first, so children built from preloaded entities
            // inherit it.
            _userSitId = userSitId;
            InitializeItems(entity);
            this.IsFleetVesselMatchingUserSitId = true;
        }

        private void InitializeItems(UserMenuItem entity)
        {
            if (entity.Children != null && entity.Children.Any())
            {
                // Preloaded children are built recursively with the same sit id, so a whole
                // preloaded subtree counts as loaded; OnFilteringCompleted is not set on them
                // here.
                var filters = entity.Children.Select(x => new UserVesselFilterItem(NavigationContext, this, x, _userSitId)).ToList();
                Items.AddRange(filters);
                _isLoaded = true;
            }
            else if (entity.HasChildren)
            {
                // Children exist but were not included, so the placeholder gives the node an
                // expander; LoadItems clears it before fetching.
                Items.Insert(0, DummyItem);
            }
        }

        private async Task LoadItems()
        {
            var busy = false;
            try
            {
                // The busy check stops a second expansion from starting an overlapping fetch; the
                // local flag records whether this call owns the busy marker, so it is released
                // only once.
                if (!IsBusy)
                {
                    AddIsBusy();
                    busy = true;
                    if (Entity != null && Entity.HasChildren)
                    {
                        var token = GetCurrentCancellationToken();
                        // Removes the placeholder and any earlier children before the server
                        // result is added.
                        Items.CleanupItems();
                        Items.Clear();

                        var item = await VMService.DataService.CrewingDataserviceAPI.GetUserVesselTreeLevel(Entity, token);
                        if (item != null && item.Children != null)
                        {
                            var filters = item.Children.Select(x => new UserVesselFilterItem(NavigationContext, this, x, _userSitId) { OnFilteringCompleted = OnFilteringCompleted});
                            Items.AddRange(filters);
                        }
                    }

                    // Even when there was nothing to fetch, the node is marked expanded and
                    // loaded, so later expansions skip the fetch.
                    _isExpanded = true;
                    RaisePropertyChanged(() => IsExpanded);
                   
                    _isLoaded = true;

                    OnFleetNodeLoaded?.Invoke();

                    // The busy marker is dropped before filtering, so the finally block does
                    // nothing on success; filtering may expand other nodes, which start their own
                    // loads.
                    RemoveIsBusy();
                    busy = false;

                    FilterHierarchyForUserSitId();
                }
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
            finally
            {
                // Still true only when cancellation or an error interrupted the load, so the
                // marker is released here and an empty node gets the placeholder back; if the
                // fetch itself was cancelled, _isLoaded stays false and expanding again retries.
                if (busy)
                {
                    RemoveIsBusy();
                    if (!Items.Any())
                    {
                        Items.Insert(0, DummyItem);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the next search step from what was loaded: no children means this branch cannot
        /// hold the sit id, vessel children are checked directly, and any other children are
        /// descended into.
        /// </summary>
        private void FilterHierarchyForUserSitId()
        {
            if (Items != null)
            {
                if (!Items.Any())
                {
                    this.IsFleetVesselMatchingUserSitId = false;
                    SelectFirstFleetNode(this.Parent);
                }
                else if (Items.Any(x=>x.Entity.UserMenuItemType == UserMenuItemType.Vessel))
                {
                    FilterFleetsForMatchingSitId();
                }
                else
                {
                    // The children are grouping nodes, so the search moves one level down by
                    // expanding the first candidate child.
                    SelectFirstFleetNode(this);
                }
            }
        }

        /// <summary>
        /// Expands the first Fleet under rootNode still flagged as a candidate, which loads it and
        /// re-enters the filter. Example: under a root with fleets A and B, A is expanded first; if
        /// A lacks the sit id, A clears its flag and this method, called on the root, expands B. If
        /// no candidate remains among this node's siblings, rootNode's children are emptied and
        /// OnFilteringCompleted is raised. A candidate of another type is neither expanded nor
        /// removed. Every item is cast to UserVesselFilterItem.
        /// </summary>
        private void SelectFirstFleetNode(FilterItemTree<UserMenuItem> rootNode)
        {
            var selectedItem = rootNode.Items.FirstOrDefault(x => ((UserVesselFilterItem)x).IsFleetVesselMatchingUserSitId);
            if (selectedItem != null && selectedItem.Entity.UserMenuItemType == UserMenuItemType.Fleet)
            {
                selectedItem.IsExpanded = true;
            }
            else if (selectedItem == null && Parent.Items.All(x => !((UserVesselFilterItem)x).IsFleetVesselMatchingUserSitId))
            {
                rootNode.Items.CleanupItems();
                rootNode.Items.Clear();
                OnFilteringCompleted?.Invoke();
            }
        }

        private void FilterFleetsForMatchingSitId()
        {
            // When a vessel here carries the sit id, that vessel is selected, the other vessels
            // and this fleet's siblings are removed, leaving a single path, and completion is
            // raised.
            if (Items.Any(x => x.Entity.Identifier == _userSitId))
            {
                SelectUserSitIdVessel(this);
                Parent.Items.RemoveRange(Parent.Items.Where(x => x != this));
                OnFilteringCompleted?.Invoke();
            }
            else
            {
                // Otherwise this fleet stops being a candidate and the search moves to the
                // parent's next candidate.
                this.IsFleetVesselMatchingUserSitId = false;
                SelectFirstFleetNode(this.Parent);
            }
        }

        private void SelectUserSitIdVessel(FilterItemTree<UserMenuItem> parentFleet)
        {
            var vesselNode = parentFleet.Items.FirstOrDefault(x => x.Entity.Identifier == _userSitId);
            if (vesselNode != null)
            {
                // Selecting first sends the selection message before the other vessels are
                // removed.
                vesselNode.IsSelected = true;
                parentFleet.Items.RemoveRange(parentFleet.Items.Where(x => x != vesselNode));
            }
        }

        /// <summary>
        /// Maps an item type to an icon resource key, with several types sharing each key; any type
        /// not listed throws.
        /// </summary>
        private static ResourceIcon GetIconByType(UserMenuItemType dataType)
        {
            switch (dataType)
            {
                case UserMenuItemType.AllFleets:
                    return new ResourceIcon("AllVesselsGeometry");
                case UserMenuItemType.Offices:
                case UserMenuItemType.CompleteVessel:
                case UserMenuItemType.VesselAll:
                case UserMenuItemType.VesselViews:
                case UserMenuItemType.VesselGroup:
                case UserMenuItemType.VesselTypeViews:
                    return new ResourceIcon("OfficesGeometry");
                case UserMenuItemType.Office:
                case UserMenuItemType.VesselOffice:
                    return new ResourceIcon("GroupGeometry");
                case UserMenuItemType.Fleets:
                case UserMenuItemType.AssessmentTypeView:
                case UserMenuItemType.Vessels:
                case UserMenuItemType.Responses:
                case UserMenuItemType.ServiceProviders:
                    return new ResourceIcon("ClientsGeometry");
                case UserMenuItemType.VesselType:
                case UserMenuItemType.VesselTypeAssessment:
                    return new ResourceIcon("VesselTypeGeometry");
                case UserMenuItemType.VesselLocation:
                case UserMenuItemType.VesselLocationAssessment:
                    return new ResourceIcon("LocationGeometry");
                case UserMenuItemType.Fleet:
                case UserMenuItemType.FleetAssessment:
                case UserMenuItemType.VesselViewFleet:
                case UserMenuItemType.VesselFleet:
                case UserMenuItemType.ServiceProvider:
                case UserMenuItemType.LocationView:
                    return new ResourceIcon("FleetGeometry");
                case UserMenuItemType.Vessel:
                case UserMenuItemType.VesselOfficeView:
                case UserMenuItemType.Response:
                case UserMenuItemType.Assessment:
                case UserMenuItemType.VesselGroupView:
                case UserMenuItemType.Coy5000FishingVessel:
                case UserMenuItemType.VesselLocationView:
                case UserMenuItemType.FleetUnMapped:
                case UserMenuItemType.Service:
                case UserMenuItemType.TypesofVettingView:
                case UserMenuItemType.Port:
                case UserMenuItemType.FullVesselComms:
                    return new ResourceIcon("VesselGeometry");
                case UserMenuItemType.LeftOfficeManagementVessel:
                case UserMenuItemType.LeftVesselManagement:
                    return new ResourceIcon("VesselLeftManagementGeometry");
                case UserMenuItemType.DesatcommunicationSent:
                    return new ResourceIcon("CoyInActiveGeometry"); 
                default:
                    throw new ArgumentOutOfRangeException("dataType");
            }
        }

        protected override void OnIsSelectedChanged()
        {
            if (this.IsSelected)
            {
                // Only selection is broadcast, not deselection; the message carries the context
                // ID, or an empty string when there is no context.
                Messenger.Default.Send(new SelectionMessage<UserVesselFilterItem>(this, NavigationContext != null ? NavigationContext.ID : String.Empty));
            }
            base.OnIsSelectedChanged();
        }

        public bool IsFleetVesselMatchingUserSitId
        {
            get { return _isFleetVesselMatchingUserSitId; }
            // Notifies on every assignment, even when the value is unchanged.
            set
            {
                _isFleetVesselMatchingUserSitId = value;
                RaisePropertyChanged(() => IsFleetVesselMatchingUserSitId);
            }
        }
    }
}

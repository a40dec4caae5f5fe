/*
 * Shows one node of a lazily loaded tree of companies, offices, fleets and vessels, built from
 * UserMenuItem entities. If the entity already carries Children, the constructor builds the whole
 * subtree at once. If it only reports HasChildren, a shared placeholder child is added instead,
 * and the first expansion fetches the next level from the vessel service. Selecting a node
 * broadcasts a SelectionMessage on the default messenger. The SetChildItemSelected methods load or
 * expand the node and all its ancestors, then move selection from the node to a matching child.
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
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Filters
{
    public sealed class VesselFilterItem : FilterItemTree<UserMenuItem>
    {
        /// <summary>
        /// Sent as ShowVessels on each fetch and passed to every child. When false, COY, OFFICE_COY
        /// and FLEET_COY_SELF nodes become leaves on expansion and no fetch is made.
        /// </summary>
        private readonly bool _includeVessels;
        /// <summary>
        /// Becomes true once children are present, either built in the constructor or fetched in
        /// LoadItems. While it is false, expanding the node starts a fetch instead of just opening
        /// it.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// Copied onto Entity.IsVesselWithNoCoyId before a fetch, but only for FLEET_COY_SELF
        /// nodes. Every other type sends 0. Fetched children inherit the same value.
        /// </summary>
        private int _isVesselWithoutCoyRequired;
        private string _parentMenuItemType;

        /// <summary>
        /// Backing value for IsExpanded. On the first expansion of an unloaded node it stays false
        /// until LoadItems has received the children.
        /// </summary>
        private bool _isExpanded;
        /// <summary>
        /// A single static placeholder, created on first read. The same instance is inserted into
        /// the Items of every node whose children are not yet loaded.
        /// </summary>
        private static VesselFilterItem _dummyItem;
        /// <summary>
        /// Only set through the object initializer in DummyItem, so only that shared instance
        /// reports true.
        /// </summary>
        private bool _isDummyItem;
        /// <summary>
        /// Invoked with this node at the end of each completed LoadItems run, including runs where
        /// the node was turned into a leaf.
        /// </summary>
        private Action<FilterItemTree<UserMenuItem>> _applyCustomFiltering;
        // This is for Port Agent Invoice.
        private AccountingCompanyPreviewWrapperViewModel _accountingCompanyPreviewWrapperViewModel;

        public string ParentMenuItemType
        {
            get { return _parentMenuItemType; }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when the new
                // value differs from the old one.
                Set(() => ParentMenuItemType, ref _parentMenuItemType, value);
            }
        }

        public override bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Collapsing takes effect at once, whatever the load state.
                if(value == false)
                {
                    _isExpanded = false;
                }
                else
                {
                    if (!_isLoaded)
                    {
                        // The returned Task is not awaited, so the setter returns before the fetch
                        // finishes. The notification below therefore reports false, and LoadItems
                        // raises it again with true once the children have arrived.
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

        public static VesselFilterItem DummyItem
        {
            get
            {
                // Has no parent and uses a design-time navigation context. Its entity has only
                // display text, so it has no Children.
                return _dummyItem ?? (_dummyItem = new VesselFilterItem(Services.Default.NavigationContext.DesignContext(), null, new UserMenuItem { DisplayText = "No data at Office/Fleet level" }, false) { _isDummyItem = true });
            }
        }

        public bool IsDummyItem
        {
            get { return _isDummyItem; }
        }

        //This is to associate a AccountingCompanyPreviewWrapperViewModel with a VesselFilterItem
        public AccountingCompanyPreviewWrapperViewModel SelectedAccountingCompanyPreviewWrapperViewModel
        {
            get { return _accountingCompanyPreviewWrapperViewModel; }
            set
            {
                _accountingCompanyPreviewWrapperViewModel = value;
            }
        }

        /// <summary>
        /// Builds a node with no custom filtering and a no-company flag of 0. The icon comes from
        /// the entity type, and an unmapped type makes GetIconByType throw out of the base
        /// initializer.
        /// </summary>
        public VesselFilterItem(INavigationContext context, FilterItemTree<UserMenuItem> parent, UserMenuItem entity, bool includeVessels = true)
            : base(context, parent, entity.DisplayText, GetIconByType(entity.UserMenuItemType), string.Empty, entity)
        {
            _includeVessels = includeVessels;
            InitialiseCommon(entity, includeVessels, null);
        }

        public VesselFilterItem(INavigationContext context, FilterItemTree<UserMenuItem> parent, UserMenuItem entity, bool includeVessels, Action<FilterItemTree<UserMenuItem>> applyCustomFilteringAction, int isVesselWithNoCoyId = 0) // added flag to get vessels with null coy Id. !=0 
            : base(context, parent, entity.DisplayText, GetIconByType(entity.UserMenuItemType), string.Empty, entity)
        {
            _includeVessels = includeVessels;
            InitialiseCommon(entity, includeVessels, applyCustomFilteringAction);
            // Stored after InitialiseCommon, so children built eagerly there are created with the
            // default of 0.
            _isVesselWithoutCoyRequired = isVesselWithNoCoyId;
        }

        /// <summary>
        /// fromNavigation - is true if called from navigation to support by default user fleet checkbox selected on nav
        /// </summary>
        public VesselFilterItem(INavigationContext context, FilterItemTree<UserMenuItem> parent, UserMenuItem entity, bool includeVessels, Action<FilterItemTree<UserMenuItem>> applyCustomFilteringAction, bool fromNavigation, int isVesselWithNoCoyId = 0) // added flag to get vessels with null coy Id. !=0
            : base(context, parent, entity.DisplayText, GetIconByType(entity.UserMenuItemType), string.Empty, entity)
        {
            _includeVessels = includeVessels;
            // With fromNavigation true, an XXCOY_LOCATION_COY node is not auto-selected during
            // construction.
            InitialiseCommon(entity, includeVessels, applyCustomFilteringAction, fromNavigation);
            _isVesselWithoutCoyRequired = isVesselWithNoCoyId;
        }

        private void InitialiseCommon(UserMenuItem entity, bool includeVessels, Action<FilterItemTree<UserMenuItem>> applyCustomFilteringAction, bool fromNavigation = false)
        {
            // Must be assigned before children are built, because the child constructors below are
            // given the same action.
            _applyCustomFiltering = applyCustomFilteringAction;
            if (entity.UserMenuItemType == UserMenuItemType.XXCOY_LOCATION_COY && !fromNavigation) //To select the default item by default in the Select Fleet grid, This is done for the default Location
            {
                IsSelected = true;
            }
            if (entity.Children != null && entity.Children.Any())
            {
                // Each child constructor runs InitialiseCommon again, so a prebuilt hierarchy is
                // materialised recursively in one pass. ToList forces this to happen now.
                var filters = entity.Children.Select(x => new VesselFilterItem(NavigationContext, this, x, _includeVessels, applyCustomFilteringAction)).ToList();
                Items.AddRange(filters);
                // Marks the node as loaded, so expanding it never calls the service.
                _isLoaded = true;
            }
            else
            {
                if (entity.HasChildren)
                {
                    // The placeholder gives the node a child to expand. LoadItems clears it before
                    // adding the real children.
                    Items.Insert(0, DummyItem);
                }
            }
        }

        private async Task LoadItems()
        {
            var addedBusy = false;
            try
            {
                // If the node is already busy the whole method does nothing and _isLoaded stays
                // false, so a later expansion tries again.
                if (!IsBusy)
                {
                    AddIsBusy();
                    addedBusy = true;
                    if (!_includeVessels && (Entity.UserMenuItemType == UserMenuItemType.COY || Entity.UserMenuItemType == UserMenuItemType.OFFICE_COY || Entity.UserMenuItemType == UserMenuItemType.FLEET_COY_SELF))
                    {
                        // Only the flag changes here. No fetch is made and _isExpanded is left as
                        // it was.
                        Entity.HasChildren = false;
                    }
                    else
                    {
                        if (Entity != null && Entity.HasChildren)
                        {
                            Entity.IsVesselWithNoCoyId = Entity.UserMenuItemType == UserMenuItemType.FLEET_COY_SELF ? _isVesselWithoutCoyRequired : 0;
                            // Releases the previous token before creating a new one, so a fetch
                            // still running for this node ends in the OperationCanceledException
                            // handler below.
                            ReleaseCurrentCancelationToken();
                            var token = CreateCurrentCancelationToken();
                            // Clears the placeholder and any stale children, so fetched items
                            // never appear beside them.
                            Items.CleanupItems();
                            Items.Clear();
                            var item = await VMService.DataService.VesselServiceCoreAPI.GetNavigationTreeLevel(new GetNavigationTreeLevelRequest { Item = Entity, ShowVessels = _includeVessels }, token);
                            IEnumerable<VesselFilterItem> filters = null;
                            if (item != null && item.Children != null)
                            {
                                // The lazy Select is enumerated by AddRange. Each new child gets
                                // the same filter action and no-company flag, and starts out with
                                // the placeholder if it has children.
                                filters = item.Children.Select(x => new VesselFilterItem(NavigationContext, this, x, _includeVessels, _applyCustomFiltering, _isVesselWithoutCoyRequired));
                                Items.AddRange(filters);
                            }
                        }
                        // The node is flagged expanded only after the data has arrived.
                        _isExpanded = true;
                        RaisePropertyChanged(() => IsExpanded);
                    }

                    _isLoaded = true;
                    RemoveIsBusy();
                    // Cleared right after RemoveIsBusy, so the finally block does not remove the
                    // busy state a second time.
                    addedBusy = false;

                    if (_applyCustomFiltering != null)
                    {
                        // Runs after the busy state is cleared, with the children already in
                        // place.
                        _applyCustomFiltering(this);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // True only when the method left early through cancellation or an exception. In
                // that case the busy state is released here instead.
                if (addedBusy)
                {
                    RemoveIsBusy();
                    // For example, if a fetch is cancelled after Items.Clear, Items is empty and
                    // _isLoaded is false. The placeholder is restored so the node can be expanded,
                    // and loaded, again.
                    if (!_isLoaded && Entity != null && Entity.HasChildren && !Items.Any())
                    {
                        Items.Insert(0, DummyItem);
                    }
                }
            }
        }

        // Kept sync with SetChildItemSelectedByCoyId method
        public async Task SetChildItemSelected(string childId)
        {
            // Awaiting LoadItems means the children exist before the search below. If LoadItems
            // returned early because the node was busy, the child may not be found.
            if (!_isLoaded)
            {
                await LoadItems();
            }
            else
            {
                if (!IsExpanded)
                {
                    IsExpanded = true;
                }
            }
            var tempParent = Parent;
            // Expands every ancestor up to the root so the selected child is visible. An ancestor
            // that is not yet loaded starts its own fetch, which is not awaited.
            while (tempParent != null)
            {
                if (!tempParent.IsExpanded)
                {
                    tempParent.IsExpanded = true;
                }
                tempParent = tempParent.Parent;
            }
            // Matches on Entity.Identifier only and takes the first match. If nothing matches,
            // selection is left unchanged.
            if (Items != null && Items.Where(x => x.Entity.Identifier == childId).FirstOrDefault() != null)
            {
                // The parent is deselected before the child is selected, so selection passes from
                // the node to its child.
                IsSelected = false;
                Items.Where(x => x.Entity.Identifier == childId).FirstOrDefault().IsSelected = true;
            }
        }

        /// <summary>
        /// Ensuring to return the same accounting company or reseting if none.
        /// </summary>
        /// <param name="childId"></param>
        /// <param name="accountingCompanyId"></param>
        /// <returns></returns>
        public async Task SetChildItemSelectedByCoyId(string childId, string accountingCompanyId)
        {
            // Loads and expands the node the same way SetChildItemSelected does.
            if (!_isLoaded)
            {
                await LoadItems();
            }
            else
            {
                if (!IsExpanded)
                {
                    IsExpanded = true;
                }
            }
            // Walks up the parents the same way, so the child becomes visible.
            var tempParent = Parent;
            while (tempParent != null)
            {
                if (!tempParent.IsExpanded)
                {
                    tempParent.IsExpanded = true;
                }
                tempParent = tempParent.Parent;
            }

            // Sync with the above method
            if (!string.IsNullOrWhiteSpace(accountingCompanyId))
            {
                // Children with an equal Identifier are told apart by OtherIdentifiers["CoyId"].
                // For example, two children "V1" under CoyId "A" and "B", with accountingCompanyId
                // "B", give the second child. With a blank id the first "V1" is selected instead.
                if (Items != null && Items.Any(x => x.Entity.Identifier == childId && x.Entity.OtherIdentifiers != null && (string)x.Entity.OtherIdentifiers["CoyId"] == accountingCompanyId))
                {
                    IsSelected = false;
                    Items.Where(x => x.Entity.Identifier == childId && x.Entity.OtherIdentifiers != null && (string)x.Entity.OtherIdentifiers["CoyId"] == accountingCompanyId).FirstOrDefault().IsSelected = true;
                }
            }
            else 
            {
                // With no company id given, this falls back to the plain Identifier match used by
                // SetChildItemSelected.
                if (Items != null && Items.Any(x => x.Entity.Identifier == childId))
                {
                    IsSelected = false;
                    Items.Where(x => x.Entity.Identifier == childId).FirstOrDefault().IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Maps each menu item type to an icon resource name, grouping several types onto one icon.
        /// Any type not listed throws ArgumentOutOfRangeException, which stops construction of the
        /// node.
        /// </summary>
        private static ResourceIcon GetIconByType(UserMenuItemType dataType)
        {
            string resourceName;
            switch (dataType)
            {
                case UserMenuItemType.MENU_GROUP_TOP_LEVEL:
                case UserMenuItemType.NodeResponsibilityVessels:
                case UserMenuItemType.EnteringManagement:
                case UserMenuItemType.ResponsibleEnteringManagement:
                case UserMenuItemType.LeavingManagement:
                    resourceName = "AllVesselsGeometry";
                    break;
                case UserMenuItemType.MENU_GROUP:
                case UserMenuItemType.COY:
                case UserMenuItemType.FLEET_COY_SELF:
                case UserMenuItemType.PORT_AGENT_COY_SELF:
                case UserMenuItemType.LOCATION_COY_SELF:
                case UserMenuItemType.XXCOY_LOCATION_COY:
                case UserMenuItemType.XXCOY_LOCATION_VESSEL:
                case UserMenuItemType.Company:
                case UserMenuItemType.TechnicalSuperintendentGrp:
                case UserMenuItemType.DimensionsGrp:
                    resourceName = "OfficesGeometry";
                    break;
                case UserMenuItemType.MENU_GROUP_OFFICE:
                case UserMenuItemType.OFFICE_COY:
                case UserMenuItemType.Office:
                case UserMenuItemType.TechnicalOffice:
                    resourceName = "GroupGeometry";
                    break;
                case UserMenuItemType.COY_VESSEL:
                case UserMenuItemType.OFFICE_COY_VESSEL:
                case UserMenuItemType.FLEET_COY_VESSEL:
                case UserMenuItemType.MENU_GROUP_VESSEL:
                case UserMenuItemType.PORT_AGENT_COY_VESSEL:
                case UserMenuItemType.LOCATION_COY_VESSEL:
                case UserMenuItemType.XXCOY_VESSEL:
                case UserMenuItemType.FleetGroup:
                    resourceName = "ClientsGeometry";
                    break;
                case UserMenuItemType.VESSEL_TYPE_COY:
                case UserMenuItemType.OFFICE_VESSEL_TYPE_COY:
                case UserMenuItemType.VesselTypesGrp:
                    resourceName = "VesselTypeGeometry";
                    break;
                case UserMenuItemType.VESSEL_TYPE_VESSEL:
                case UserMenuItemType.OFFICE_VESSEL_TYPE_VESSEL:
                    resourceName = "LocationGeometry";
                    break;
                case UserMenuItemType.LOCATION_VESSEL:
                case UserMenuItemType.OFFICE_LOCATION_VESSEL:
                case UserMenuItemType.FLEET_LOCATION_VESSEL:
                case UserMenuItemType.PORT_AGENT_LOCATION_VESSEL:
                case UserMenuItemType.LOCATION_COY:
                case UserMenuItemType.COY_LOCATION:
                case UserMenuItemType.Fleet:
                    resourceName = "FleetGeometry";
                    break;
                case UserMenuItemType.VESSEL_TYPE_VESSEL_UNDER_COY_SELF:
                case UserMenuItemType.Vessel:
                case UserMenuItemType.OFFICE_VESSEL_TYPE_VESSEL_UNDER_COY_SELF:
                case UserMenuItemType.OFFICE_VESSEL:
                case UserMenuItemType.OFFICE_FLEET_COY_VESSEL:
                case UserMenuItemType.LOCATION_VESSEL_UNDER_COY_SELF:
                case UserMenuItemType.OFFICE_LOCATION_VESSEL_UNDER_COY_SELF:
                case UserMenuItemType.FLEET_VESSEL_UNDER_COY_SELF:
                case UserMenuItemType.OFFICE_COY_VESSEL_UNDER_COY_SELF:
                case UserMenuItemType.FLEET_COY_PUP_VESSEL:
                case UserMenuItemType.FLEET_COY_CP_VESSEL:
                case UserMenuItemType.XXCOY_VESSEL_UNDER_COY_SELF:
                    resourceName = "VesselGeometry";
                    break;
                case UserMenuItemType.FLEET_COY_VESSEL_UNDER_COY_SELF:
                case UserMenuItemType.PORT_AGENT_COY_VESSEL_UNDER_COY_SELF:
                case UserMenuItemType.LeftManagement:
                case UserMenuItemType.ResponsibleLeftManagement:
                    resourceName = "VesselLeftManagementGeometry";
                    break;
                case UserMenuItemType.COY_INACTIVE:
                    resourceName = "CoyInActiveGeometry";
                    break;
                default:
                    // Reached when a new enum value is added without a mapping. It surfaces while
                    // the tree is being built.
                    throw new ArgumentOutOfRangeException("dataType");
            }
            return new ResourceIcon(resourceName);
        }

        protected override void OnIsSelectedChanged()
        {
            // Only selection is broadcast; deselection sends nothing. The message carries this
            // node and the navigation context ID, or an empty string when there is no context, so
            // receivers can ignore other contexts.
            if (IsSelected)
            {
                Messenger.Default.Send(new SelectionMessage<VesselFilterItem>(this, NavigationContext != null ? NavigationContext.ID : string.Empty, null));
            }
            // Called after the message is sent, so listeners are notified before the base class
            // handles the change.
            base.OnIsSelectedChanged();
        }

        public AccountingCompanyPreviewWrapperViewModel AccountingCompanyPreviewWrapperViewModel
        {
            get { return _accountingCompanyPreviewWrapperViewModel; }
            set
            {
                // Writes the same field as SelectedAccountingCompanyPreviewWrapperViewModel, but
                // only this setter raises a property change notification.
                _accountingCompanyPreviewWrapperViewModel = value;
                RaisePropertyChanged(() => AccountingCompanyPreviewWrapperViewModel);
            }
        }
    }
}

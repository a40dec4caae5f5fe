/*
 * Runs a post-fixture side list whose content is a vessel filter tree and a vessel lookup, not
 * scrolled items, because GetItems always returns an empty result. Refresh rebuilds the tree from
 * an optional parameter dictionary that may carry VesselDetails and TreeSelection, and opening the
 * tree starts its initialisation. VesselTreeInitialised then appends the Left Management and
 * Inactive roots, and either restores the navigated path or picks a default node. A tree value
 * change clears the lookup, and a lookup pick deselects the tree node, so the two act as
 * alternatives. Each pick is sent as a SelectionMessage on the default messenger with the
 * navigation context ID, and the shared _fromNavigation flag is set by Refresh and reset once a
 * selection is sent.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PostFixtureSidelist
{
    public class PostFixtureSideListOfVesselFilterItemsViewModel : EvraTo.Framework.Common.Module.Patterns.ListDetailView.SideListViewModel<BaseScrollItem<VesselFilterItem>>
    {
        /// <summary>
        /// Replaced on every Refresh and set to null by Cleanup, so readers must allow for null.
        /// </summary>
        private VesselFilters _vessels;
        public VesselFilters Vessels
        {
            get { return _vessels; }
        }

        /// <summary>
        /// Setting this to true is what triggers lazy initialisation of the vessel tree.
        /// </summary>
        private bool _isVesselsOpen;
        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                _isVesselsOpen = value;
                RaisePropertyChanged(() => IsVesselsOpen);
                // Runs after the change notification, so bindings see the new value before the
                // tree starts initialising.
                OnIsVesselsOpenChanged();
            }
        }
        private VesselLookupControlViewModel _vesselLookup;
        public VesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set
            {
                _vesselLookup = value;
                RaisePropertyChanged(() => VesselLookup);
            }
        }
        /// <summary>
        /// Node handed in through the TreeSelection parameter; it is walked upward by GetPath to
        /// rebuild the route to reselect.
        /// </summary>
        private VesselFilterItem _treeSelection;
        /// <summary>
        /// True while a selection arriving by navigation is still pending; it decides which tree
        /// constructors are used and whether the path is restored, and it is cleared once a
        /// selection message is sent.
        /// </summary>
        private bool _fromNavigation;

        public PostFixtureSideListOfVesselFilterItemsViewModel(Services.INavigationContext context)
            : base(context, "")
        {
            // The lookup calls VesselLookup_SelectedItemChanged back, and the flags configure it
            // for post-fixture companies only.
            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, isCoyVesselLookup: false, isCoyVesselWithTotalDebitLookup: false, isCoyVesselWithBroker: false, isPostFixtureCoy: true);
            VesselLookup.IsPostFixtureCoy = true;
        }
        /// <summary>
        /// Passed as a callback to VesselFilters and to the Left Management node, and it prunes a
        /// node's children in place.
        /// </summary>
        private void RemovePendingAccountingCompanies(FilterItemTree<UserMenuItem> currentNode)
        {
            // A node without loaded children is left untouched.
            if (currentNode.Items != null)
            {
                // A child is dropped only if its AscId identifier is a string equal to the
                // Activated or SuspendedTemporary key; children with a missing key or a non-string
                // value stay.
                var itemsToRemove = currentNode.Items.Where(v => v.Entity.OtherIdentifiers != null && v.Entity.OtherIdentifiers.ContainsKey(AcccompanyFields.AscId.Name)
                     && ((v.Entity.OtherIdentifiers[AcccompanyFields.AscId.Name] as string == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Activated))
                     || (v.Entity.OtherIdentifiers[AcccompanyFields.AscId.Name] as string == EnumsHelper.GetKeyValue(AccountingCompanyStatus.SuspendedTemporary)))).ToList();
                // The matches are collected into a list first so that the collection is not
                // changed while it is being enumerated.
                itemsToRemove.ForEach(v => currentNode.Items.Remove(v));
                // Every child that survives is flagged as a post-fixture vessel.
                currentNode.Items.ToList().ForEach(x => x.Entity.IsVesselWithPostFixture = true);
            }
        }

        /// <summary>
        /// Handles the tree's Initialised event, so the two extra roots are added only after the
        /// built-in filter roots exist.
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs e)
        {

            if (Vessels != null)
            {
                // The only difference between the branches is the constructor form used for Left
                // Management, plus the path restore when arriving by navigation.
                if (_fromNavigation)
                {
                    var leftMgt = new VesselFilterItem(NavigationContext, null,
                                      new UserMenuItem()
                                      {
                                          DisplayText = "Left Management",
                                          HasChildren = true,
                                          Identifier = null,
                                          UserMenuItemType = UserMenuItemType.VesselFilterLeftManagement,
                                          IsVesselWithPostFixture = true
                                      }, false, RemovePendingAccountingCompanies, true);
                    Vessels.Add(leftMgt);
                    Vessels.Add(
                          new VesselFilterItem(NavigationContext, null,
                                      new UserMenuItem()
                                      {
                                          DisplayText = "Inactive",
                                          HasChildren = true,
                                          Identifier = null,
                                          UserMenuItemType = UserMenuItemType.VesselFilterInactiveOwner,
                                          IsVesselWithPostFixture = true
                                      }, false));

                    // Runs after both extra roots are added, so a navigated path that starts at
                    // Left Management or Inactive can still be matched.
                    SelectByMenuItem();
                }
                else
                {

                    var leftMgt = new VesselFilterItem(NavigationContext, null,
                                              new UserMenuItem()
                                              {
                                                  DisplayText = "Left Management",
                                                  HasChildren = true,
                                                  Identifier = null,
                                                  UserMenuItemType = UserMenuItemType.VesselFilterLeftManagement,
                                                  IsVesselWithPostFixture = true
                                              }, false, RemovePendingAccountingCompanies, 0);
                    Vessels.Add(leftMgt);
                    Vessels.Add(
                          new VesselFilterItem(NavigationContext, null,
                                      new UserMenuItem()
                                      {
                                          DisplayText = "Inactive",
                                          HasChildren = true,
                                          Identifier = null,
                                          UserMenuItemType = UserMenuItemType.VesselFilterInactiveOwner,
                                          IsVesselWithPostFixture = true
                                      }, false));

                }
                

                // By default the first root is expanded and its first child selected. If it has no
                // children, the root itself is broadcast as the selection.
                if (Vessels[0] != null)
                {
                    Vessels[0].IsExpanded = true;

                    if (Vessels[0].Items != null && Vessels[0].Items.Count > 0)
                    {
                        Vessels[0].Items[0].IsSelected = true;
                    }
                    else
                    {
                        SendNavigationParamerter(Vessels[0].Entity);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the lookup and the navigation state, then builds a fresh tree. The dictionary
        /// must contain the VesselDetails key, because the indexer throws KeyNotFoundException when
        /// it is absent.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            ManagementVesselDetail vesselDetails = null;

            _treeSelection = null;
            _fromNavigation = false;
            if (VesselLookup != null)
            {
                VesselLookup.SelectedItem = null;
            }
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;
                // The value may be null, in which case no lookup vessel is fetched below.
                vesselDetails = (ManagementVesselDetail)inputParameter["VesselDetails"];
                // A TreeSelection entry marks this refresh as navigation-driven, and the tree
                // later reselects that node.
                if (inputParameter.ContainsKey("TreeSelection"))
                {
                    _treeSelection = (VesselFilterItem)inputParameter["TreeSelection"];
                    _fromNavigation = true;
                }
            }
            // Both constructors get the same five filter types, and the navigation form takes an
            // extra true argument.
            if (_fromNavigation)
            {
                _vessels = new VesselFilters(NavigationContext, true, RemovePendingAccountingCompanies, true, UserMenuItemType.VesselFilterOwner, UserMenuItemType.VesselFilterCommercialManager, UserMenuItemType.VesselFilterOperational, UserMenuItemType.VesselFilterTechnical, UserMenuItemType.VesselFilterSuperintendent);
            }
            else
            {
                _vessels = new VesselFilters(NavigationContext, true, RemovePendingAccountingCompanies, UserMenuItemType.VesselFilterOwner, UserMenuItemType.VesselFilterCommercialManager, UserMenuItemType.VesselFilterOperational, UserMenuItemType.VesselFilterTechnical, UserMenuItemType.VesselFilterSuperintendent);
            }
            _vessels.IsVesselWithPostFixture = true;
            // Raises OnIsVesselsOpenChanged, which calls Initialise on the new tree because it is
            // not yet initialised.
            IsVesselsOpen = true;
            // These handlers are detached again in Cleanup.
            _vessels.ValueChanged += Vessels_ValueChanged;
            _vessels.Initialised += VesselTreeInitialised;
            RaisePropertyChanged(() => Vessels);
            // A VesselDetails entry also counts as navigation; the matching vessel is loaded and
            // put into the lookup.
            if (vesselDetails != null)
            {
                _fromNavigation = true;
                VesselLookup.SelectedItem = await GetVesselFromAccoutingCompany(vesselDetails.AccountingCompanyId);
            }

        }

        /// <summary>
        /// The side list has no paged items of its own, so each request gets an empty result.
        /// </summary>
        protected async override System.Threading.Tasks.Task<Framework.Common.ViewModel.ScrollResult<List<BaseScrollItem<VesselFilterItem>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, object parameter, System.Threading.CancellationToken token)
        {
            return ScrollResult<List<BaseScrollItem<VesselFilterItem>>>.EmptyResult();
        }

        private void OnIsVesselsOpenChanged()
        {
            // The guard keeps Initialise from running twice when the panel is reopened, and from
            // running after Cleanup.
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        /// <summary>
        /// Any tree value change empties the lookup, so only one selection source is active at a
        /// time.
        /// </summary>
        private void Vessels_ValueChanged(Object sender, Framework.Common.Events.EventArgs<EvraTo.Framework.Common.Model.IFilterItem> e)
        {
            if (VesselLookup != null)
            {
                VesselLookup.Clear();
            }
        }

        /// <summary>
        /// The selectedItem argument is not read; the current value comes from
        /// VesselLookup.SelectedItem.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null)
            {
                var messenger = Messenger.Default;
                // The synthetic node is of type VesselInformation and shows "vessel name - company
                // id". It keeps the company under the CoyId key, for example "Atlas - 1234" with
                // CoyId "1234".
                var filterItem = new VesselFilterItem(NavigationContext, null, new UserMenuItem { DisplayText = VesselLookup.SelectedItem.Entity.VesselName + " - " + VesselLookup.SelectedItem.Entity.AccountingCompanyId, Identifier = VesselLookup.SelectedItem.Entity.VesselId, UserMenuItemType = UserMenuItemType.VesselInformation, OtherIdentifiers = new Dictionary<string, object> { { "CoyId", VesselLookup.SelectedItem.Entity.AccountingCompanyId } } }, true);
                // The message carries the navigation context ID, or an empty string when there is
                // no context.
                messenger.Send<SelectionMessage<VesselFilterItem>>(new SelectionMessage<VesselFilterItem>(filterItem, NavigationContext != null ? NavigationContext.ID : string.Empty));

                // The tree node is deselected so that it does not look active next to the lookup
                // choice.
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    Vessels.SelectedItem.IsSelected = false;
                }
                _fromNavigation = false;
            }
        }

        async void SendNavigationParamerter(UserMenuItem menuItem)
        {
            if (menuItem != null)
            {
                // Only DisplayText, Identifier and UserMenuItemType are copied; OtherIdentifiers
                // and the other fields are not carried over.
                UserMenuItem item = new UserMenuItem()
                {
                    DisplayText = menuItem.DisplayText,
                    Identifier = menuItem.Identifier,
                    UserMenuItemType = menuItem.UserMenuItemType

                };
                var vesselMenuItem = new VesselFilterItem(NavigationContext, null, item, true, null, true, 0);
                var messenger = Messenger.Default;
                messenger.Send<SelectionMessage<VesselFilterItem>>(new SelectionMessage<VesselFilterItem>(vesselMenuItem, NavigationContext != null ? NavigationContext.ID : string.Empty));
                // A sent selection ends the pending navigation state.
                _fromNavigation = false;
            }
        }

        /// <summary>
        /// Builds the chain from the selected node up to its root, with the leaf first; a selection
        /// C under B under A gives [C, B, A]. It returns null when nothing was navigated to.
        /// </summary>
        List<FilterItemTree<UserMenuItem>> GetPath()
        {
            if (_treeSelection != null)
            {
                var path = new List<FilterItemTree<UserMenuItem>>();
                for (FilterItemTree<UserMenuItem> item = _treeSelection; item != null; item = item.Parent)
                {
                    path.Add(item);
                }

                return path;
            }
            return null;
        }

        private async Task<BaseScrollItem<VesselLookupWrapper>> GetVesselFromAccoutingCompany(string accoutingCompanyId)
        {
            // Only activated accounting companies are requested, and the in-management setting
            // follows the lookup's current value.
            var vesselFilter = new ManagementVesselFilter() { AccountingCompanyId = accoutingCompanyId, IsVesselsCurrentlyInManagement = VesselLookup.IsVesselsCurrentlyInManagement, FetchOnlyActivatedAccountingCompanies = true };
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            List<ManagementVesselDetail> items = null;
            try
            {
                // A cancelled request is ignored, so items stays null and an empty wrapper is
                // returned.
                items = await this.VMService.DataService.VesselServiceCoreAPI.GetManagementVesselLookup(vesselFilter, token);
            }
            catch (OperationCanceledException)
            {

            }

            // Pairs with AddIsBusy above once the call returns or is cancelled.
            RemoveIsBusy();

            // Only the first match is used; with no match or a cancelled call, the wrapper is
            // built around null.
            return new BaseScrollItem<VesselLookupWrapper> { Entity = new VesselLookupWrapper(items?.FirstOrDefault()) };
        }

        /// <summary>
        /// Descends one level per call. It first looks for the leaf path[0] among the node's
        /// children, and if it is not there, it steps into the child matching path[index] and
        /// recurses with index - 1.
        /// </summary>
        public async void SelectByMenuItem(VesselFilterItem childToExpand, List<FilterItemTree<UserMenuItem>> path, int index)
        {
            // The leaf check runs first at every level, so a leaf found higher up stops the
            // descent early.
            if (childToExpand.Items.Where(item => item.Entity.Identifier == path[0].Entity.Identifier &&
                                        item.Entity.UserMenuItemType == path[0].Entity.UserMenuItemType).FirstOrDefault() != null)
            {
                var itemToBeSelected = childToExpand.Items.Where(item => item.Entity.Identifier == path[0].Entity.Identifier &&
                                                                        item.Entity.UserMenuItemType == path[0].Entity.UserMenuItemType).FirstOrDefault();
                itemToBeSelected.IsSelected = true;
                SendNavigationParamerter(itemToBeSelected.Entity);
            }
            else if (index > 0)
            {
                // For [C, B, A] at index 1 under A, C is not a direct child, so B is matched here;
                // the next call with index 0 then finds C among B's children.
                var itemToExpand = childToExpand.Items.Where(item => item.Entity.Identifier == path[index].Entity.Identifier &&
                          item.Entity.UserMenuItemType == path[index].Entity.UserMenuItemType).FirstOrDefault();
                if (itemToExpand != null)
                {
                    // The node's own identifier is passed to the matched child, and the call is
                    // awaited before going one level deeper.
                    await (itemToExpand as VesselFilterItem).SetChildItemSelected(childToExpand.Entity.Identifier);
                    SelectByMenuItem(itemToExpand as VesselFilterItem, path, index - 1);
                }
            }
        }
        /// <summary>
        /// Starts the path restore at the roots. A leaf that is itself a root is selected directly;
        /// otherwise the descent begins at the root matching the path's last element.
        /// </summary>
        public async void SelectByMenuItem()
        {
            var traversePath = GetPath();
            if (traversePath != null)
            {
                // Compares both Identifier and UserMenuItemType, because nodes of different types
                // can share an identifier.
                if (_vessels.Where(item => item.Entity.Identifier == traversePath[0].Entity.Identifier &&
                                         item.Entity.UserMenuItemType == traversePath[0].Entity.UserMenuItemType).FirstOrDefault() != null)
                {
                    var itemToBeSelected = _vessels.Where(item => item.Entity.Identifier == traversePath[0].Entity.Identifier &&
                                                                    item.Entity.UserMenuItemType == traversePath[0].Entity.UserMenuItemType).FirstOrDefault();
                    itemToBeSelected.IsSelected = true;
                    SendNavigationParamerter(itemToBeSelected.Entity);
                }
                else
                {
                    // The last element of the path is the root; with [C, B, A] this matches A.
                    var itemToExpand = _vessels.Where(item => item.Entity.Identifier == traversePath[traversePath.Count - 1].Entity.Identifier &&
                        item.Entity.UserMenuItemType == traversePath[traversePath.Count - 1].Entity.UserMenuItemType).FirstOrDefault();
                    if (itemToExpand != null)
                    {
                        await (itemToExpand as VesselFilterItem).SetChildItemSelected(traversePath[traversePath.Count - 1].Entity.Identifier);
                        // It continues at index Count - 2, which is the level just below the root.
                        SelectByMenuItem(itemToExpand as VesselFilterItem, traversePath, traversePath.Count - 2);
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the tree events before the tree is cleared and dropped, so a late Initialised
        /// or ValueChanged cannot reach this instance afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (_vessels != null)
            {
                _vessels.ValueChanged -= Vessels_ValueChanged;
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Clear();
                _vessels = null;
            }
            if (VesselLookup != null)
            {
                VesselLookup.CleanupItems();
                VesselLookup.Cleanup();
                VesselLookup = null;
            }
            if (_treeSelection != null)
            {
                _treeSelection = null;
            }
            // The base cleanup runs last, after this class's own resources are released.
            base.Cleanup();
        }
    }
}

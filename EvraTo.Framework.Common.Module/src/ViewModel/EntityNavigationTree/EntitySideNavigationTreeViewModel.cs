/*
 * Side navigation view model that pairs an entity/company filter tree with an accounting company
 * lookup and turns a selection in either into a SelectionMessage sent on the default messenger.
 * Refresh resets its state, reads the optional "TreeSelection" and
 * "EntityAccountingCompanyPreview" parameters, builds a new filter tree and, once that tree raises
 * Initialised, walks the selected node's parent chain to reselect the matching node. The
 * _fromNavigation flag marks a selection that came from an incoming navigation. It decides whether
 * outgoing messages carry the preview and is cleared after each message is sent. Cleanup detaches
 * the tree handlers and releases the lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityNavigationTree
{
    /// <summary>
    /// GetItems returns an empty result, so the base side list holds no rows and the visible
    /// content comes from EntityCompany and AccountingCompanyLookup.
    /// </summary>
    public class EntitySideNavigationTreeViewModel : SideListViewModel<BaseScrollItem<EntityCompanyFilterItem>>        
    {
        private EntityAccountingCompanyPreviewViewModel _entityAccountingCompanyPreviewViewModel;
        /// <summary>
        /// Replaced by a new tree on every Refresh and set to null by Cleanup.
        /// </summary>
        private EntityCompanyFilters _entityCompany = null;
        private bool _isEntityCompanyOpen;
        /// <summary>
        /// Created in the constructor with AccountingCompanyLookup_SelectedItemChanged as its
        /// selection callback; Cleanup sets it to null, so members check it for null before use.
        /// </summary>
        public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        /// <summary>
        /// Start node for GetPath; Refresh sets it from the "TreeSelection" parameter, and
        /// EntityCompanyTreeInitialised overwrites it with the tree's FleetFilters.
        /// </summary>
        private EntityCompanyFilterItem _treeSelection;
        /// <summary>
        /// True while a selection from an incoming navigation is still pending; set by Refresh and
        /// cleared once a selection message has been sent.
        /// </summary>
        private bool _fromNavigation;

        public EntityCompanyFilters EntityCompany { get => _entityCompany; }
        public bool IsEntityCompanyOpen
        {
            get { return _isEntityCompanyOpen; }
            set { _isEntityCompanyOpen = value; }
        }
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup { get => _accountingCompanyLookup; set => _accountingCompanyLookup = value; }
        public EntitySideNavigationTreeViewModel(INavigationContext context)
            : base(context, "")
        {
            // The callback passed here is what makes choosing a company in the lookup send a
            // selection message.
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompanyLookup_SelectedItemChanged);
        }
   
        /// <summary>
        /// Runs as async void, so callers do not wait for the awaited company-name lookup; the tree
        /// is only built after that await completes.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // Per-refresh state is reset first, so a refresh without parameters starts with
            // nothing selected and no navigation pending.
            _treeSelection = null;
            _fromNavigation = false;
            if (AccountingCompanyLookup != null && AccountingCompanyLookup.Any())
            {
                AccountingCompanyLookup.SelectedItem = null;
            }
            // Only a dictionary is read; any other object, like null, takes the else branch and
            // clears the earlier preview and lookup selection.
            if (parameter != null && parameter is Dictionary<string, object>) 
            {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;
                // The key's presence alone marks this refresh as navigation, even if its value is
                // null.
                if (inputParameter.ContainsKey("TreeSelection"))
                {
                     _treeSelection = (EntityCompanyFilterItem)inputParameter["TreeSelection"];
                    _fromNavigation = true;
                }
                if (inputParameter.ContainsKey("EntityAccountingCompanyPreview"))
                {
                    _fromNavigation = true;
                    _entityAccountingCompanyPreviewViewModel = (EntityAccountingCompanyPreviewViewModel)inputParameter["EntityAccountingCompanyPreview"];
                    if (_entityAccountingCompanyPreviewViewModel != null)
                    {
                        // The name is fetched only when an id is known and the name is missing;
                        // GetAccountingCompanyDetails returns null on failure, so the name can
                        // stay null.
                        if (!string.IsNullOrEmpty(_entityAccountingCompanyPreviewViewModel.AccountingCompanyId)
                            && string.IsNullOrEmpty(_entityAccountingCompanyPreviewViewModel.EntityCompanyName))
                        {
                            _entityAccountingCompanyPreviewViewModel.EntityCompanyName =
                                await GetAccountingCompanyDetails(_entityAccountingCompanyPreviewViewModel.AccountingCompanyId);
                        }
                    }
                }
            } 
            else 
            {
                // Without parameters, the earlier preview and lookup choice are dropped, so later
                // tree initialisation or messages carry none of them.
                if(_entityAccountingCompanyPreviewViewModel != null)
                {
                    _entityAccountingCompanyPreviewViewModel = null;
                }
                if(AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null)
                {
                    AccountingCompanyLookup.SelectedItem = null;
                }
            }
            // The tree is built with the extra true argument only when this refresh came from
            // navigation.
            if (_fromNavigation)
            {

                _entityCompany = new EntityCompanyFilters(NavigationContext, true);

            }
            else
            {
                _entityCompany = new EntityCompanyFilters(NavigationContext);

            }
            IsEntityCompanyOpen = true;
            // ValueChanged is attached before Initialise, but Initialised only after it, so
            // EntityCompanyTreeInitialised runs only for raises that happen after Initialise
            // returns.
            _entityCompany.ValueChanged += EntityCompanys_ValueChanged;
            _entityCompany.Initialise();
            _entityCompany.Initialised += EntityCompanyTreeInitialised;

            // Notifies the view that EntityCompany now refers to the new tree.
            RaisePropertyChanged(() => EntityCompany);
            // The flag is set back to true so that a message sent for this lookup selection still
            // carries the preview in OtherIdentifiers.
            if (_entityAccountingCompanyPreviewViewModel != null)
            {
                _fromNavigation = true;
                AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview { AccountingCompanyId = _entityAccountingCompanyPreviewViewModel.AccountingCompanyId, AccountingCompanyName = _entityAccountingCompanyPreviewViewModel.EntityCompanyName }, NavigationContext);
            }
        }
        /// <summary>
        /// Adds nothing beyond base.Initialise.
        /// </summary>
        public override async void Initialise()
        {
            base.Initialise();

        }
        /// <summary>
        /// The path is rebuilt from the tree's FleetFilters, not from the node passed to Refresh.
        /// When a preview with a company id is present, the tree's selected item is deselected, so
        /// the lookup's company is what stays selected.
        /// </summary>
        private void EntityCompanyTreeInitialised(object sender, EventArgs e)
        {
            var entityCompanyFilters = ((EntityCompanyFilters)sender);
            _treeSelection = entityCompanyFilters.FleetFilters;
            if(_fromNavigation)
            {
                SelectByMenuItem();
            }
            if (_entityAccountingCompanyPreviewViewModel != null)
            {
                if(!string.IsNullOrEmpty(_entityAccountingCompanyPreviewViewModel.AccountingCompanyId))
                {
                    if (EntityCompany != null && EntityCompany.SelectedItem != null)
                    {
                        EntityCompany.SelectedItem.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// GetPath lists nodes from the target up to the root, so path[0] is the target and the
        /// last entry is the root. A top-level match is selected directly. Otherwise the root is
        /// found and the recursion starts at index Count-2. Example: for [leaf, mid, root], the
        /// leaf is first sought among the root's children, and then among mid's children.
        /// </summary>
        public void SelectByMenuItem()
        {
            List<FilterItemTree<UserMenuItem>>  traversePath = GetPath();
            if (traversePath != null)
            {
                // Nodes match only when both Identifier and UserMenuItemType agree, and the first
                // match wins.
                if (_entityCompany.Where(item => item.Entity.Identifier == traversePath[0].Entity.Identifier
                     && item.Entity.UserMenuItemType == traversePath[0].Entity.UserMenuItemType).FirstOrDefault() != null)
                {
                    var entity = _entityCompany.Where(item => item.Entity.Identifier == traversePath[0].Entity.Identifier
                     && item.Entity.UserMenuItemType == traversePath[0].Entity.UserMenuItemType).FirstOrDefault();
                    entity.IsSelected = true;
                    SendNavigationParamerter(entity.Entity);
                }
                else
                {
                    var entity = _entityCompany.Where(item => item.Entity.Identifier == traversePath[traversePath.Count - 1].Entity.Identifier
                    && item.Entity.UserMenuItemType == traversePath[traversePath.Count - 1].Entity.UserMenuItemType).FirstOrDefault();
                    if (entity != null)
                    {
                        ((entity as EntityCompanyFilterItem)).SetChildItemSelected(traversePath[traversePath.Count - 1].Entity.Identifier);
                        SelectByMenuItem((entity as EntityCompanyFilterItem), traversePath, traversePath.Count - 2);
                    }
                }
            }
        }

        /// <summary>
        /// Looks for the target (path[0]) among the children of childToExpand. If it is not there,
        /// the method moves to the child matching path[index] and recurses. It stops once index
        /// reaches the target's path position.
        /// </summary>
        public void SelectByMenuItem(EntityCompanyFilterItem childToExpand, List<FilterItemTree<UserMenuItem>> path, int index)
        {

            // Example with path [leaf, mid, root] and index 1 under root: if leaf is not a child
            // of root, mid (path[1]) is found and the call repeats with index 0. If leaf is still
            // missing there, nothing is selected and no message is sent.
            if (childToExpand.Items.Where(item =>
                        item.Entity.Identifier == path[0].Entity.Identifier
                    && item.Entity.UserMenuItemType == path[0].Entity.UserMenuItemType).FirstOrDefault() != null)
            {
                var child1 = childToExpand.Items.Where(item =>
                         item.Entity.Identifier == path[0].Entity.Identifier
                     && item.Entity.UserMenuItemType == path[0].Entity.UserMenuItemType).FirstOrDefault();
                child1.IsSelected = true;
                SendNavigationParamerter(child1.Entity);
            }
            else if (index > 0)
            {
                var nextChildToExpand = childToExpand.Items.Where(item =>
                        item.Entity.Identifier == path[index].Entity.Identifier
                    && item.Entity.UserMenuItemType == path[index].Entity.UserMenuItemType).FirstOrDefault();
                if (nextChildToExpand != null)
                {
                    (nextChildToExpand as EntityCompanyFilterItem).SetChildItemSelected(childToExpand.Entity.Identifier);
                    SelectByMenuItem((nextChildToExpand as EntityCompanyFilterItem), path, index - 1);
                }
            }

        }

        /// <summary>
        /// Sends a new filter item that copies the text, identifier and type of the menu item.
        /// OtherIdentifiers is only set during navigation and is null otherwise. The message is
        /// tagged with the NavigationContext ID, or an empty string when there is no context.
        /// </summary>
        private void SendNavigationParamerter(UserMenuItem menuItem)
        {
            if (menuItem != null)
            {
                Dictionary<string, object> otherIdentifiers = new Dictionary<string, object>();
                otherIdentifiers.Add("EntityAccountingCompanyPreview", _entityAccountingCompanyPreviewViewModel);
                Messenger.Default.Send<Framework.Common.Messaging.SelectionMessage<EntityCompanyFilterItem>>
                     (new Framework.Common.Messaging.SelectionMessage<EntityCompanyFilterItem>(new EntityCompanyFilterItem(NavigationContext, null
                     , new UserMenuItem { DisplayText = menuItem.DisplayText, Identifier = menuItem.Identifier
                        , UserMenuItemType = menuItem.UserMenuItemType, OtherIdentifiers = _fromNavigation ? otherIdentifiers : null }, _fromNavigation)
                     , NavigationContext != null ? NavigationContext.ID : string.Empty, null));
                // Afterwards the tree's current selection is cleared and the flag reset, so later
                // user picks are not treated as navigation.
                if (EntityCompany != null && EntityCompany.SelectedItem != null)
                {
                    EntityCompany.SelectedItem.IsSelected = false;
                }
                _fromNavigation = false;
            }
        }

        /// <summary>
        /// Follows Parent links from _treeSelection; e.g. leaf→mid→root yields [leaf, mid, root].
        /// It returns null when there is no selection, and a non-null result always holds at least
        /// one node.
        /// </summary>
        private List<FilterItemTree<UserMenuItem>> GetPath()
        {
            if (_treeSelection != null)
            {
                List<FilterItemTree<UserMenuItem>> path = new List<FilterItemTree<UserMenuItem>>();
                for (FilterItemTree<UserMenuItem> p = _treeSelection; p != null; p = p.Parent)
                {
                    path.Add(p);
                }
                return path;
            }
            return null;
        }

        /// <summary>
        /// The busy counter is raised before the call and always lowered in finally. Exceptions are
        /// swallowed, so a failed call and an empty result both return null.
        /// </summary>
        private async Task<string> GetAccountingCompanyDetails(string accountingCompanyId)
        {
            AccountingCompanyPreview result = null;
            base.AddIsBusy();
            try
            {
                result = await base.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(
                    new GetAccountingCompanyByCoyIdRequest()
                    {
                        AccountingCompanyId = accountingCompanyId,
                        IsCalledFromAP = false
                    },
                   GetCurrentCancellationToken());
            }
            catch (Exception)
            {

            }
            finally
            {
                base.RemoveIsBusy();
            }

            if (result != null)
            {
                return result.AccountingCompanyName;
            }
            return null;
        }

        /// <summary>
        /// Always returns an empty page; this list takes no rows from the base scroll mechanism.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<EntityCompanyFilterItem>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, object parameter, CancellationToken token)
        {
            return ScrollResult<List<BaseScrollItem<EntityCompanyFilterItem>>>.EmptyResult();
        }

        private void OnIsEntityCompanyOpenChanged()
        {
            if (_entityCompany != null && !_entityCompany.IsInitialised)
            {
                _entityCompany.Initialise();
            }
        }

        /// <summary>
        /// Any change in the tree clears the lookup, so a tree choice and a lookup choice never
        /// stand together.
        /// </summary>
        private void EntityCompanys_ValueChanged(object sender, Events.EventArgs<IFilterItem> e)
        {
            if(AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Clear();
            }
        }
        /// <summary>
        /// For a company with id "100" and name "Alpha", the sent item shows "Alpha - 100" with
        /// type EntityCompany. Here OtherIdentifiers is always a dictionary, empty outside
        /// navigation, whereas SendNavigationParamerter passes null.
        /// </summary>
        private void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId))
            {
                Dictionary<string, object> otherIdentifiers = new Dictionary<string, object>();
                if (_fromNavigation)
                {
                    otherIdentifiers.Add("EntityAccountingCompanyPreview", _entityAccountingCompanyPreviewViewModel);
                }
                Messenger.Default.Send<Framework.Common.Messaging.SelectionMessage<EntityCompanyFilterItem>>(new Framework.Common.Messaging.SelectionMessage<EntityCompanyFilterItem>(new EntityCompanyFilterItem(NavigationContext, null,
                   new UserMenuItem
                   {
                       DisplayText = !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId) ? selectedItem.AccountingCompanyName + " - " + selectedItem.AccountingCompanyId : "Responsibilities",
                       Identifier = selectedItem.AccountingCompanyId,
                       UserMenuItemType = !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId) ? EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.EntityCompany : EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Responsibility,
                       OtherIdentifiers = otherIdentifiers,
                   }, _fromNavigation), NavigationContext != null ? NavigationContext.ID : string.Empty, null));
                if (EntityCompany != null && EntityCompany.SelectedItem != null)
                {
                    EntityCompany.SelectedItem.IsSelected = false;
                }
                _fromNavigation = false;
            }
            else
            {
                // A non-null item without an id is removed from the lookup; a null selection
                // changes nothing.
                if (selectedItem != null && AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null)
                {
                    AccountingCompanyLookup.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Handlers are detached before the tree is cleared, so events raised during Clear do not
        /// reach this view model. After Cleanup both the tree and the lookup are null.
        /// </summary>
        public override void Cleanup()
        {
            if (_entityCompany != null)
            {
                _entityCompany.ValueChanged -= EntityCompanys_ValueChanged;
                _entityCompany.Initialised -= EntityCompanyTreeInitialised;
                _entityCompany.Clear();
                _entityCompany = null;
            }
            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.CleanupItems();
                AccountingCompanyLookup.Cleanup();
                AccountingCompanyLookup = null;
            }
            if (_treeSelection != null)
            {
                _treeSelection = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Only this setter raises a change notification; Refresh and the other members write the
        /// backing field directly and notify no one.
        /// </summary>
        public EntityAccountingCompanyPreviewViewModel EntityAccountingCompanyPreviewViewModel
        {
            get { return _entityAccountingCompanyPreviewViewModel; }
            set
            {
                _entityAccountingCompanyPreviewViewModel = value;
                RaisePropertyChanged(() => EntityAccountingCompanyPreviewViewModel);
            }
        }
    }
}

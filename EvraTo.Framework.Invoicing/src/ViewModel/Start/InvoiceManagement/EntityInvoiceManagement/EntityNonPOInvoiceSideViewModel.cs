/*
 * Drives the side panel of the entity invoice screen: an entity company filter tree and an
 * accounting company lookup, either of which turns a choice into a SelectionMessage of
 * EntityCompanyFilterItem sent with the navigation context ID as token. Refresh reads the
 * navigation dictionary into fields (tree selection, company preview, awaiting-approval type,
 * comparator flag) and rebuilds the tree. When the tree reports Initialised, SelectByMenuItem
 * walks a parent path and selects the matching node. Every send resets the navigation fields, so
 * only the first selection after a navigated Refresh carries OtherIdentifiers, under the same keys
 * the navigation dictionary used. GetItems returns nothing, so the panel's content comes from the
 * tree and the lookup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System;

using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
    /// <summary>
    /// Represents the view model for Entity Invoice Entry side screen.
    /// </summary>
    public class EntityNonPOInvoiceSideViewModel : SideListViewModel<BaseScrollItem<EntityCompanyFilterItem>>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityNonPOInvoiceSideViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public EntityNonPOInvoiceSideViewModel(INavigationContext context)
            : base(context, string.Empty)
        {
            // The lookup reports its choices through AccountingCompanyLookup_SelectedItemChanged,
            // which is the second path that sends a selection message.
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompanyLookup_SelectedItemChanged);
            // Messages of UserMenuItemType sent with this token select that filter type in the
            // tree; Cleanup unregisters with the same token and handler.
            Messenger.Default.Register<UserMenuItemType>(this, "Get Entity Authorisation Pending Invoices", this.GetAuthorisationPendingInvoices);
        }

        /// <summary>
        /// Gets the entity company.
        /// </summary>
        /// <value>
        /// The entity company.
        /// </value>
        public EntityCompanyFilters EntityCompany
        {
            get { return _entityCompany; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is entity company open.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is entity company open; otherwise, <c>false</c>.
        /// </value>
        public bool IsEntityCompanyOpen
        {
            get { return _isEntityCompanyOpen; }
            set
            {
                // Set returns false for an equal value, so the tree is initialised only when the
                // flag actually flips; Refresh covers the already-open case itself.
                if (Set(() => IsEntityCompanyOpen, ref _isEntityCompanyOpen, value))
                {
                    OnIsEntityCompanyOpenChanged();
                }
            }
        }

        /// <summary>
        /// Gets the accounting company lookup.
        /// </summary>
        /// <value>
        /// The accounting company lookup.
        /// </value>
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set { Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        }

        public EntityNonPOInvoiceSideViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), string.Empty)
        {
        }

        /// <summary>
        /// Navigation state from the previous Refresh is cleared first, so a Refresh without a
        /// dictionary behaves as a plain user session.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            _treeSelection = null;
            _fromNavigation = false;

            if (AccountingCompanyLookup != null && AccountingCompanyLookup.Any())
            {
                // AccountingCompanyLookup_SelectedItemChanged sends nothing for a null item, so
                // clearing here never broadcasts a selection.
                AccountingCompanyLookup.SelectedItem = null;
            }

            // Any parameter that is not a Dictionary<string, object> takes the else branch, the
            // same as null.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var inputParameter = (parameter as Dictionary<string, object>);
                if (inputParameter.ContainsKey("TreeSelection"))
                {
                    _treeSelection = (EntityCompanyFilterItem)inputParameter["TreeSelection"];
                    _fromNavigation = true;
                }
                if (inputParameter.ContainsKey("EntityAccountingCompanyPreview"))
                {
                    _fromNavigation = true;
                    _entityAccountingCompanyPreviewViewModel = (EntityAccountingCompanyPreviewViewModel)inputParameter["EntityAccountingCompanyPreview"];
                    if (this._entityAccountingCompanyPreviewViewModel != null)
                    {
                        // The name is fetched only when an id is present without a name.
                        // GetAccountingCompanyDetails returns null on failure, so the name can
                        // stay empty. The rest of Refresh continues only after this await
                        // completes.
                        if (!string.IsNullOrEmpty(this._entityAccountingCompanyPreviewViewModel.AccountingCompanyId) && string.IsNullOrEmpty(this._entityAccountingCompanyPreviewViewModel.EntityCompanyName))
                        {
                            this._entityAccountingCompanyPreviewViewModel.EntityCompanyName = await this.GetAccountingCompanyDetails(this._entityAccountingCompanyPreviewViewModel.AccountingCompanyId);
                        }
                    }
                }
                if (inputParameter.ContainsKey("AwaitingApprovalInvoiceType"))
                {
                    _awaitingApprovalInvoiceType = (AwaitingApprovalInvoiceTypeEnum)inputParameter["AwaitingApprovalInvoiceType"];
                }
                // Only the presence of the key matters; the stored bool is not read, so a false
                // value still sets the comparator flag.
                if (inputParameter.ContainsKey("IsComparatorInvoice"))
                {
                    this._isComparatorInvoice = true;
                    _fromNavigation = true;
                }
            }
            else
            {
                // Without a dictionary the preview is dropped, so no lookup item is preselected
                // below and the tree is built without the navigation flag.
                if (_entityAccountingCompanyPreviewViewModel != null)
                {
                    _entityAccountingCompanyPreviewViewModel = null;
                }
                
                if(AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null)
                {
                    AccountingCompanyLookup.SelectedItem = null;
                }
            }


            // A new filter tree is built on every Refresh; the extra true argument is passed only
            // for navigated refreshes.
            if (_fromNavigation)
            {
                _entityCompany = new EntityCompanyFilters(NavigationContext, true);
            }
            else
            {
                _entityCompany = new EntityCompanyFilters(NavigationContext);              
            }
            // When the panel is already open, setting IsEntityCompanyOpen to true again would not
            // fire the setter's callback, so initialisation is triggered directly.
            if (IsEntityCompanyOpen)
            {
                OnIsEntityCompanyOpenChanged();
            }
            IsEntityCompanyOpen = true;
            _entityCompany.ValueChanged += EntityCompanys_ValueChanged;
            _entityCompany.Initialised += EntityCompanyTreeInitialised;
            this.RaisePropertyChanged(() => EntityCompany);

            // _fromNavigation is set again so that a selection reported through
            // AccountingCompanyLookup_SelectedItemChanged includes the preview in its identifiers.
            if(_entityAccountingCompanyPreviewViewModel != null)
            {
                _fromNavigation = true;
                this.AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview()
                { AccountingCompanyId = this._entityAccountingCompanyPreviewViewModel.AccountingCompanyId, AccountingCompanyName = this._entityAccountingCompanyPreviewViewModel.EntityCompanyName}, NavigationContext);
            }
        }

        public override async void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// The sender is the filter tree. Its FleetFilters node replaces any TreeSelection read in
        /// Refresh, so GetPath always starts from that node here.
        /// </summary>
        private void EntityCompanyTreeInitialised(object sender, EventArgs e)
        {
            EntityCompanyFilters item = (EntityCompanyFilters)sender;
            _treeSelection = item.FleetFilters;
            if (_fromNavigation)
            {
                SelectByMenuItem();
            }
            // When the preview names an accounting company, the tree's own selection is cleared so
            // the lookup's company is the only selection shown.
            if (_entityAccountingCompanyPreviewViewModel != null)
            {
                if (!string.IsNullOrEmpty(this._entityAccountingCompanyPreviewViewModel.AccountingCompanyId))
                {
                    if (EntityCompany != null && EntityCompany.SelectedItem != null)
                    {
                        EntityCompany.SelectedItem.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// path[0] is the start node and the last element is the root. If the start node is at the
        /// top level it is selected directly. Otherwise the root is found at the top level and the
        /// search descends from index Count-2.
        /// </summary>
        public void SelectByMenuItem()
        {
            var path = GetPath();
            if (path != null)
            {
                if (_entityCompany.Where(item => item.Entity.Identifier == path[0].Entity.Identifier && item.Entity.UserMenuItemType == path[0].Entity.UserMenuItemType).FirstOrDefault() != null)
                {
                    var childToExpand = _entityCompany.Where(item => item.Entity.Identifier == path[0].Entity.Identifier && item.Entity.UserMenuItemType == path[0].Entity.UserMenuItemType).FirstOrDefault();
                    childToExpand.IsSelected = true;
                    SendNavigationParamerter(childToExpand.Entity);
                }
                else
                {
                    // Example with path [leaf, mid, root]: leaf is not top-level, so root is
                    // matched here and the overload is called with index 1.
                    var matchingItem = _entityCompany.Where(item => item.Entity.Identifier == path[path.Count - 1].Entity.Identifier && item.Entity.UserMenuItemType == path[path.Count - 1].Entity.UserMenuItemType).FirstOrDefault();
                    if (matchingItem != null)
                    {
                        (matchingItem as EntityCompanyFilterItem).SetChildItemSelected(path[path.Count - 1].Entity.Identifier);
                        SelectByMenuItem(matchingItem as EntityCompanyFilterItem, path, path.Count - 2);
                    }
                }
            }
        }

        /// <summary>
        /// Continuing the example: with index 1, root.Items lacks leaf, so mid is found and
        /// recursion goes on with index 0. There mid.Items contains leaf, which is selected and
        /// sent. When index reaches 0 without a match, nothing is selected.
        /// </summary>
        public void SelectByMenuItem(EntityCompanyFilterItem childToExpand, List<FilterItemTree<UserMenuItem>> path, int index)
        {
            if (childToExpand.Items.Where(item => item.Entity.Identifier == path[0].Entity.Identifier && item.Entity.UserMenuItemType == path[0].Entity.UserMenuItemType).FirstOrDefault() != null)
            {
                var childTo = childToExpand.Items.Where(item => item.Entity.Identifier == path[0].Entity.Identifier && item.Entity.UserMenuItemType == path[0].Entity.UserMenuItemType).FirstOrDefault();
                childTo.IsSelected = true;
                SendNavigationParamerter(childTo.Entity);
            }
            else if (index > 0)
            {
                var matchingItem = childToExpand.Items.Where(item => item.Entity.Identifier == path[index].Entity.Identifier && item.Entity.UserMenuItemType == path[index].Entity.UserMenuItemType).FirstOrDefault();
                if (matchingItem != null)
                {
                    (matchingItem as EntityCompanyFilterItem).SetChildItemSelected(childToExpand.Entity.Identifier);
                    SelectByMenuItem(matchingItem as EntityCompanyFilterItem, path, index - 1);
                }
            }
        }

        /// <summary>
        /// The menu item is copied into a new UserMenuItem. Identifiers are attached only for a
        /// navigated selection, and the preview key is added even when the preview is null.
        /// </summary>
        private void SendNavigationParamerter(UserMenuItem menuItem)
        {
            if (menuItem != null)
            {
                Dictionary<string, object> pairs = new Dictionary<string, object>();
                pairs.Add("EntityAccountingCompanyPreview", this._entityAccountingCompanyPreviewViewModel);

                if (_awaitingApprovalInvoiceType != null)
                {
                    // A nullable enum with a value boxes to the plain enum, so a receiver can cast
                    // the entry straight to AwaitingApprovalInvoiceTypeEnum.
                    pairs.Add("AwaitingApprovalInvoiceType", _awaitingApprovalInvoiceType);
                }
                pairs.Add("IsComparatorInvoice", this._isComparatorInvoice);

                Messenger.Default.Send(new SelectionMessage<EntityCompanyFilterItem>(new EntityCompanyFilterItem(NavigationContext, null,
                    new UserMenuItem
                    {
                        HasChildren = menuItem.HasChildren,
                        Children = menuItem.Children,
                        DisplayText = menuItem.DisplayText,
                        Identifier = menuItem.Identifier,
                        UserMenuItemType = menuItem.UserMenuItemType,
                        OtherIdentifiers = _fromNavigation ? pairs : null
                    }, _fromNavigation), NavigationContext != null ? NavigationContext.ID : string.Empty));

                // After the send, the tree's selection is cleared and the navigation fields are
                // reset, so later selections in this panel carry no OtherIdentifiers.
                if (EntityCompany != null && EntityCompany.SelectedItem != null)
                {
                    EntityCompany.SelectedItem.IsSelected = false;
                }

                _fromNavigation = false;
                _isComparatorInvoice = false;
                _awaitingApprovalInvoiceType = null;
            }
        }
        /// <summary>
        /// Follows Parent links up to the root. It returns null when there is no tree selection,
        /// and SelectByMenuItem then does nothing.
        /// </summary>
        private List<FilterItemTree<UserMenuItem>> GetPath()
        {
            if (_treeSelection != null)
            {
                List<FilterItemTree<UserMenuItem>> path = new List<FilterItemTree<UserMenuItem>>();
                FilterItemTree<UserMenuItem> currentItem = _treeSelection;
                while (currentItem != null)
                {
                    path.Add(currentItem);
                    currentItem = currentItem.Parent;
                }
                return path;
            }
            return null;
        }

        private async Task<string> GetAccountingCompanyDetails(string accountingCompanyId)
        {

            AccountingCompanyPreview accountingCompanyPreview = null;

            // AddIsBusy and RemoveIsBusy are paired through finally. Any service exception is
            // swallowed, and the caller gets null both on failure and on no result.
            this.AddIsBusy();
            try
            {

                accountingCompanyPreview = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(new Framework.Common.Model.Finance.GetAccountingCompanyByCoyIdRequest()
                {
                    AccountingCompanyId = accountingCompanyId,
                    IsCalledFromAP = false
                }, this.GetCurrentCancellationToken());
            }
            catch (Exception) { }
            finally
            {
                this.RemoveIsBusy();
            }
            if (accountingCompanyPreview != null)
                return accountingCompanyPreview.AccountingCompanyName;
            return null;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<EntityCompanyFilterItem>>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // The side list has no paged items of its own; its content is the filter tree and the
            // lookup.
            return ScrollResult<List<BaseScrollItem<EntityCompanyFilterItem>>>.EmptyResult();
        }
        private void OnIsEntityCompanyOpenChanged()
        {
            // A tree is initialised at most once; a new tree from Refresh starts uninitialised.
            if (_entityCompany != null && !_entityCompany.IsInitialised)
            {
                _entityCompany.Initialise();
            }
        }
        private void EntityCompanys_ValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            // A change in the tree clears the lookup, so only one of the two sources holds a
            // selection at a time.
            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Clear();
            }
        }

        private void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // Only an item with a non-blank id is sent. Example: name "Alpha" and id "AC01" give
            // the DisplayText "Alpha - AC01" and type EntityCompany.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId))
            {
                var pairs = new Dictionary<string, object>();
                if (_fromNavigation)
                {
                    // Unlike SendNavigationParamerter, the preview key is added here only for a
                    // navigated selection, while the other pairs are always attached.
                    pairs.Add("EntityAccountingCompanyPreview", this._entityAccountingCompanyPreviewViewModel);
                }

                if(_awaitingApprovalInvoiceType != null)
                {
                    pairs.Add("AwaitingApprovalInvoiceType", _awaitingApprovalInvoiceType);
                }
                pairs.Add("IsComparatorInvoice", this._isComparatorInvoice);

                Messenger.Default.Send(new SelectionMessage<EntityCompanyFilterItem>(new EntityCompanyFilterItem(NavigationContext, null,
                   new UserMenuItem
                   {
                       DisplayText = !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId) ? (selectedItem.AccountingCompanyName + " - " + selectedItem.AccountingCompanyId) : "Responsibilities",
                       Identifier = selectedItem.AccountingCompanyId,
                       UserMenuItemType = !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId) ? UserMenuItemType.EntityCompany : UserMenuItemType.Responsibilities,
                       OtherIdentifiers = pairs
                   }, _fromNavigation), NavigationContext != null ? NavigationContext.ID : string.Empty));

                if (EntityCompany != null && EntityCompany.SelectedItem != null)
                {
                    EntityCompany.SelectedItem.IsSelected = false;
                }
                _fromNavigation = false;
                _isComparatorInvoice = false;
                _awaitingApprovalInvoiceType = null;

            }
            else
            {
                // A non-null item with a blank id is treated as no choice, and the lookup
                // selection is cleared.
                if (selectedItem != null && AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null)
                {
                    AccountingCompanyLookup.SelectedItem = null;
                }
            }
        }
        private void GetAuthorisationPendingInvoices(UserMenuItemType userMenuItemType)
        {

            // An absent or empty tree leaves the message ignored.
            if (EntityCompany != null && EntityCompany.Any())
            {
                EntityCompany.SelectFilterByMenuItem(new UserMenuItem { UserMenuItemType = userMenuItemType });
                if (AccountingCompanyLookup.SelectedItem != null)
                {
                    AccountingCompanyLookup.SelectedItem = null;
                }
                // The tree's resulting selection is mirrored into FleetFilters.Items after the
                // lookup has been cleared.
                EntityCompany.FleetFilters.Items.SelectedItem = (EntityCompanyFilterItem)EntityCompany.SelectedItem;
            }
        }
        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Handlers are detached before the tree is cleared, so clearing cannot reach this
            // instance's handlers.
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
                this.AccountingCompanyLookup = null;
            }

            if (_treeSelection != null)
            {
                _treeSelection.Cleanup();
                _treeSelection = null;
            }

            // The same token and handler as in the constructor are needed for the registration to
            // be removed.
            Messenger.Default.Unregister<UserMenuItemType>(this, "Get Entity Authorisation Pending Invoices", this.GetAuthorisationPendingInvoices);
            base.Cleanup();
        }


        #region Fields

        private EntityAccountingCompanyPreviewViewModel _entityAccountingCompanyPreviewViewModel;

        /// <summary>
        /// The entity company
        /// </summary>
        private EntityCompanyFilters _entityCompany;
        private bool _isEntityCompanyOpen;
        public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private EntityCompanyFilterItem _treeSelection;
        /// <summary>
        /// True while the current selection comes from navigation parameters. Each send resets it,
        /// and Refresh and the tree initialisation set it again.
        /// </summary>
        private bool _fromNavigation;
        private bool _isComparatorInvoice;
        private AwaitingApprovalInvoiceTypeEnum? _awaitingApprovalInvoiceType = null;
        #endregion
    }
}

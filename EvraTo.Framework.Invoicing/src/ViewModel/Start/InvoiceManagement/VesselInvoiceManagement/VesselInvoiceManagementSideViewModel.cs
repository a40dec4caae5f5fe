/*
 * Drives the vessel side panel of invoice management: a tree of vessel filters plus a vessel
 * lookup, either of which ends in a SelectionMessage<VesselFilterItem> sent through
 * Messenger.Default, scoped by the navigation context ID. Refresh reads the optional navigation
 * parameters into fields and rebuilds the Vessels tree. When the tree raises Initialised,
 * VesselTreeInitialised adds further root nodes and, for navigation arrivals, walks the stored
 * tree path to reselect a node. The invoice, status, aged-invoice and approval-type values are
 * carried from Refresh to whichever selection is sent next and then cleared, so they apply to one
 * selection only. Initialise loads the shortcut menu, the constructor registers for a messenger
 * token that Cleanup unregisters, and Cleanup detaches the tree handlers and releases the lookup.
 */
using GalaSoft.MvvmLight.Command;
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
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselInvoiceManagement
{
    public class VesselInvoiceManagementSideViewModel : SideListViewModel<BaseScrollItem<VesselFilterItem>>
    {
        #region properties

        /// <summary>
        /// Copied from the Refresh parameters and forwarded with the next selection message, then
        /// cleared once a tree or lookup selection is sent.
        /// </summary>
        private string _selectedInvoice;
        private VesselFilters _vessels;
        private bool _isVesselsOpen;
        private VesselLookupControlViewModel _vesselLookup;
        private List<InvoiceApprovalStatus> _status;
        private bool _showAgedInvoices;
        /// <summary>
        /// Unlike the other carried values, this flag is not reset after a selection is sent; it
        /// changes only when Refresh receives a parameter dictionary.
        /// </summary>
        private bool _showAllDepartments;
        /// <summary>
        /// Leaf node of a tree selection passed in by navigation; GetPath walks from it up to the
        /// root.
        /// </summary>
        private VesselFilterItem _treeSelection;
        /// <summary>
        /// True when Refresh received any optional navigation key or vessel details. It picks the
        /// larger root-node order, triggers path reselection and decides whether carried parameters
        /// are forwarded. It is reset to false after each selection message.
        /// </summary>
        private bool _fromNavigation;
        /// <summary>
        /// Null unless navigation supplied an approval type; it is only added to outgoing
        /// parameters when it has a value.
        /// </summary>
        private AwaitingApprovalInvoiceTypeEnum? _awaitingApprovalInvoiceType;
        /// <summary>
        /// Set to true by the mere presence of the "IsComparatorInvoice" key, whatever its value,
        /// and reset only after a lookup selection.
        /// </summary>
        private bool _isComparatorInvoice;


        /// <summary>
        /// Read-only to the view; Refresh replaces the backing field and raises PropertyChanged for
        /// it itself.
        /// </summary>
        public VesselFilters Vessels
        {
            get { return _vessels; }
        }

        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                // Set returns true only when the value actually changes, so reassigning the same
                // value does not re-run the initialisation check.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public VesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        private MenuItem _shortcuts;
        public MenuItem Shortcuts
        {
            get { return _shortcuts; }
            set { Set(() => Shortcuts, ref _shortcuts, value); }
        }
        #endregion

        #region constructors

        /// <summary>
        /// Builds the lookup with VesselLookup_SelectedItemChanged as its selection callback and
        /// subscribes to the "Get Authorisation Pending Invoices" token. Cleanup unregisters the
        /// same token and handler, so both must stay in step.
        /// </summary>
        public VesselInvoiceManagementSideViewModel(INavigationContext context) : base(context, "")
        {
            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, false, false, false, true);
            VesselLookup.IsPostFixtureCoy = false;

            Messenger.Default.Register<UserMenuItemType>(this, "Get Authorisation Pending Invoices", GetAuthorisationPendingInvoices);
        }

        /// <summary>
        /// Design-time constructor: VesselLookup stays null and nothing is registered; the null
        /// checks on VesselLookup elsewhere cover this case.
        /// </summary>
        public VesselInvoiceManagementSideViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "")
        {
        }

        #endregion

        #region methods

        /// <summary>
        /// The shortcut menu is awaited before base.Initialise runs, so base initialisation waits
        /// for the module check; as async void, callers return before either step completes.
        /// </summary>
        public async override void Initialise()
        {
            Shortcuts = await GetShortcuts();
            base.Initialise();
        }


        /// <summary>
        /// Removes direct children of currentNode whose OtherIdentifiers carry the AscId field with
        /// the pending or pending-archived accounting company status key; grandchildren are not
        /// inspected. It is passed to VesselFilters and to several root nodes as a callback.
        /// </summary>
        private void RemovePendingAccountingCompanies(FilterItemTree<UserMenuItem> currentNode)
        {
            if (currentNode.Items != null)
            {
                // A match needs both the key and a string value equal to one of the two status
                // keys; a non-string value makes the as-cast null, and the node is kept.
                var nodesToRemove = currentNode.Items.Where(v => (v.Entity.OtherIdentifiers != null && v.Entity.OtherIdentifiers.ContainsKey(AcccompanyFields.AscId.Name)
                                                               && ((v.Entity.OtherIdentifiers[AcccompanyFields.AscId.Name] as string == EnumsHelper.GetKeyValue(AccountingCompanyStatus.PENDINGACCOUNTINGCOMPANY))
                                                                || (v.Entity.OtherIdentifiers[AcccompanyFields.AscId.Name] as string == EnumsHelper.GetKeyValue(AccountingCompanyStatus.PENDINGACCOUNTINGCOMPANYARCHIVED)))
                                                                )).ToList();

                // Removing through the materialised list avoids modifying currentNode.Items while
                // it is being enumerated.
                nodesToRemove.ForEach(v => currentNode.Items.Remove(v));

            }
        }

        /// <summary>
        /// Runs on the tree's Initialised event and appends six root nodes, Entering and
        /// Responsible Entering first. Navigation arrivals add Left, Responsible Left, Inactive,
        /// Leaving and pass an extra true to Left Management. Normal arrivals add Left, Responsible
        /// Left, Leaving, Inactive.
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs e)
        {
            if (_vessels != null)
            {
                _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Entering Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.EnteringManagement }, false, RemovePendingAccountingCompanies, 0));
                // The Responsible nodes take their menu type by casting an
                // AwaitingApprovalInvoiceTypeEnum value to UserMenuItemType.
                _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Responsible Entering Management", HasChildren = true, Identifier = null, UserMenuItemType = (UserMenuItemType)AwaitingApprovalInvoiceTypeEnum.ResponsibleEnteringMgmt }, false, RemovePendingAccountingCompanies, 0));

                if (_fromNavigation)
                {
                    _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Left Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.LeftManagement }, false, RemovePendingAccountingCompanies, true, 0));
                    _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Responsible Left Management", HasChildren = true, Identifier = null, UserMenuItemType = (UserMenuItemType)AwaitingApprovalInvoiceTypeEnum.ResponsibleLeftMgmt }, false, RemovePendingAccountingCompanies, 0));
                    // The Inactive and Leaving Management nodes get no
                    // RemovePendingAccountingCompanies callback.
                    _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Inactive", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.InactiveScenario }, false));
                    _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Leaving Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.LeavingManagement }, false));

                    // The path walk runs only after these roots exist, because the last element of
                    // GetPath must be matched among _vessels.
                    SelectByMenuItem();
                }
                else
                {
                    _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Left Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.LeftManagement }, false, RemovePendingAccountingCompanies, 0));
                    _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Responsible Left Management", HasChildren = true, Identifier = null, UserMenuItemType = (UserMenuItemType)AwaitingApprovalInvoiceTypeEnum.ResponsibleLeftMgmt }, false, RemovePendingAccountingCompanies, 0));
                    _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Leaving Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.LeavingManagement }, false));
                    _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Inactive", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.InactiveScenario }, false));
                }
            }
        }

        /// <summary>
        /// Resets selection state, reads the parameters, rebuilds the tree and, given vessel
        /// details, resolves the lookup vessel. It is async void, so that fetch finishes after
        /// Refresh returns.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            ManagementVesselDetail vesselDetails = null;
            _treeSelection = null;
            _fromNavigation = false;
            if (VesselLookup != null && VesselLookup.Any())
            {
                // Clearing the lookup sends no selection message, since
                // VesselLookup_SelectedItemChanged ignores a null selection.
                VesselLookup.SelectedItem = null;
            }

            // Five keys are read through the indexer and are required: "VesselDetails", "Invoice",
            // "InvoiceApprovalStatus", "ShowAgedInvoices" and "ShowAllDepartments". A missing key
            // throws KeyNotFoundException, and the two bool casts throw on null. "VesselDetails"
            // may hold null.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;

                vesselDetails = (ManagementVesselDetail)inputParameter["VesselDetails"];
                _selectedInvoice = ((string)inputParameter["Invoice"]);
                _status = (List<InvoiceApprovalStatus>)inputParameter["InvoiceApprovalStatus"];
                _showAgedInvoices = ((bool)inputParameter["ShowAgedInvoices"]);
                _showAllDepartments = ((bool)inputParameter["ShowAllDepartments"]);

                // Any of the three optional keys marks this as a navigation arrival.
                if (inputParameter.ContainsKey("TreeSelection"))
                {
                    _treeSelection = (VesselFilterItem)inputParameter["TreeSelection"];
                    _fromNavigation = true;
                }
                if (inputParameter.ContainsKey("AwaitingInvoiceApprovalType"))
                {
                    _awaitingApprovalInvoiceType = (AwaitingApprovalInvoiceTypeEnum)inputParameter["AwaitingInvoiceApprovalType"];
                    _fromNavigation = true;
                }
                if (inputParameter.ContainsKey("IsComparatorInvoice"))
                {
                    _isComparatorInvoice = true;
                    _fromNavigation = true;
                }
            }

            if (_fromNavigation)
            {
                // Navigation arrivals use the overload with an extra true flag; both calls pass
                // RemovePendingAccountingCompanies and UserMenuItemType.ExcludingManagement.
                _vessels = new VesselFilters(NavigationContext, true, RemovePendingAccountingCompanies, true, UserMenuItemType.ExcludingManagement);
            }
            else
            {
                _vessels = new VesselFilters(NavigationContext, true, RemovePendingAccountingCompanies, UserMenuItemType.ExcludingManagement);
            }

            // Setting this only triggers OnIsVesselsOpenChanged when the value was false before,
            // for example on the first Refresh.
            IsVesselsOpen = true;
            _vessels.ValueChanged += Vessels_ValueChanged;

            _vessels.Initialise();
            // VesselTreeInitialised adds the remaining root nodes and runs the path reselection
            // once this tree raises Initialised.
            _vessels.Initialised += VesselTreeInitialised;
            RaisePropertyChanged(() => Vessels);
            if (vesselDetails != null)
            {
                // _fromNavigation makes VesselLookup_SelectedItemChanged forward the carried
                // invoice values when it handles this selection.
                _fromNavigation = true;
                // For example, details with AccountingCompanyId "C1" set the lookup to a wrapper
                // around the first vessel returned for "C1", or to null when the call is
                // cancelled.
                VesselLookup.SelectedItem = await GetVesselFromAccoutingCompany(vesselDetails.AccountingCompanyId);
            }
        }

        /// <summary>
        /// The side list shows no paged items, because its content comes from the Vessels tree and
        /// the VesselLookup, so every request gets an empty result.
        /// </summary>
        protected async override Task<ScrollResult<List<BaseScrollItem<VesselFilterItem>>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            return ScrollResult<List<BaseScrollItem<VesselFilterItem>>>.EmptyResult();
        }

        /// <summary>
        /// Returns a menu holding only the Purchase Ledger entry when the user has the Ledger
        /// module, and an empty menu otherwise.
        /// </summary>
        private async Task<MenuItem> GetShortcuts()
        {
            MenuItem shortcuts = new MenuItem();
            bool isLedgerModuleAccess = await IsUserHasModuleAccess();

            if (isLedgerModuleAccess)
            {
                shortcuts.Items.Add(new MenuItem()
                {
                    Command = new RelayCommand(NavigatePurchaseLedger),
                    Label = "Purchase Ledger",
                    Icon = "LedgerGeometry",
                    DisplaySize = DisplaySize.Narrow
                });
            }

            return shortcuts;
        }

        /// <summary>
        /// Resets the current cancellation token and shows busy while fetching the module list. It
        /// returns true only when a module named exactly "Ledger" (ordinal, case-sensitive
        /// comparison) is present; a null list or a cancelled fetch gives false.
        /// </summary>
        private async Task<bool> IsUserHasModuleAccess()
        {
            bool _hasLedgerRights = false;
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            this.AddIsBusy();
            try
            {
                List<Module> moduleList = await this.VMService.ModuleService.GetModules();
                _hasLedgerRights = moduleList != null && moduleList.Any(x => x.ModuleName == "Ledger");
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy count is decremented in finally so it stays balanced on success,
                // cancellation or any other exception.
                this.RemoveIsBusy();
            }

            return _hasLedgerRights;
        }

        private void NavigatePurchaseLedger()
        {
            VMService.ModuleNavigationService.Ledger.OpenVesselPurchaseLedger();
        }

        /// <summary>
        /// Initialises the tree lazily when the panel opens and it is not initialised yet; does
        /// nothing while _vessels is null.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        /// <summary>
        /// Picking a tree filter clears the lookup so the two selection sources do not both hold a
        /// value.
        /// </summary>
        private void Vessels_ValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            if (VesselLookup != null)
            {
                VesselLookup.Clear();
            }
        }

        /// <summary>
        /// Sends a vessel selection for the lookup's chosen vessel, then clears the carried
        /// navigation state. A null selection or entity does nothing.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                // Invoice, status, aged, department and approval-type values are forwarded only
                // for navigation arrivals; CoyId and the comparator flag are always sent.
                if (_fromNavigation)
                {
                    parameters.Add("Invoice", _selectedInvoice);
                    parameters.Add("InvoiceApprovalStatus", _status);
                    parameters.Add("ShowAgedInvoices", _showAgedInvoices);
                    parameters.Add("ShowAllDepartments", _showAllDepartments);
                    if (_awaitingApprovalInvoiceType.HasValue)
                    {
                        parameters.Add("AwaitingInvoiceApprovalType", _awaitingApprovalInvoiceType);
                    }

                }
                parameters.Add("CoyId", VesselLookup.SelectedItem.Entity.AccountingCompanyId);
                parameters.Add("IsComparatorInvoice", _isComparatorInvoice);
                // The display text joins vessel name and accounting company ID: vessel "Aurora"
                // with company "C1" shows "Aurora - C1". The identifier is the vessel ID, and the
                // message token is the navigation context ID, or empty without a context.
                Messenger.Default.Send(new SelectionMessage<VesselFilterItem>(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = VesselLookup.SelectedItem.Entity.VesselName + " - " + VesselLookup.SelectedItem.Entity.AccountingCompanyId, Identifier = VesselLookup.SelectedItem.Entity.VesselId, UserMenuItemType = UserMenuItemType.Vessel, OtherIdentifiers = parameters }, true, null, _fromNavigation), NavigationContext == null ? string.Empty : NavigationContext.ID));

                // Deselects the tree node so the tree and the lookup do not both appear selected.
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    Vessels.SelectedItem.IsSelected = false;
                }

                // Clearing makes the carried values apply to this one selection only;
                // _showAllDepartments is left as it is.
                _status = null;
                _selectedInvoice = null;
                _showAgedInvoices = false;
                _awaitingApprovalInvoiceType = null;
                _fromNavigation = false;
                //Reseting the Comparator screen check, if  condition is true, When not called from comparator
                _isComparatorInvoice = false;
            }
        }

        /// <summary>
        /// Sends the tree node reached by the path walk as a selection and clears the carried
        /// state. OtherIdentifiers holds the parameter set only while _fromNavigation is true and
        /// is null otherwise. CoyId comes from the node's own "CoyId" identifier when present, else
        /// null. Unlike the lookup path, the last VesselFilterItem argument is always true.
        /// </summary>
        private void SendNavigationParamerter(UserMenuItem menuItem)
        {

            if (menuItem != null)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Invoice", _selectedInvoice);
                parameters.Add("InvoiceApprovalStatus", _status);
                parameters.Add("ShowAgedInvoices", _showAgedInvoices);
                parameters.Add("ShowAllDepartments", _showAllDepartments);
                if (_awaitingApprovalInvoiceType.HasValue)
                {
                    parameters.Add("AwaitingInvoiceApprovalType", _awaitingApprovalInvoiceType);
                }
                parameters.Add("CoyId", menuItem.OtherIdentifiers != null && menuItem.OtherIdentifiers.Any() && menuItem.OtherIdentifiers.ContainsKey("CoyId") ? (string)menuItem.OtherIdentifiers["CoyId"] : null);

                Messenger.Default.Send(new SelectionMessage<VesselFilterItem>(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = menuItem.DisplayText, Identifier = menuItem.Identifier, UserMenuItemType = menuItem.UserMenuItemType, OtherIdentifiers = (_fromNavigation ? parameters : null) }, true, null, true), NavigationContext == null ? string.Empty : NavigationContext.ID));
                _status = null;
                _selectedInvoice = null;
                _showAgedInvoices = false;
                _fromNavigation = false;
                _awaitingApprovalInvoiceType = null;
            }
        }

        /// <summary>
        /// Returns the chain from _treeSelection up through Parent, leaf first and root last, or
        /// null when there is no tree selection. For root R, child C and leaf L the result is [L,
        /// C, R].
        /// </summary>
        private List<FilterItemTree<UserMenuItem>> GetPath()
        {
            if (_treeSelection != null)
            {
                List<FilterItemTree<UserMenuItem>> path = new List<FilterItemTree<UserMenuItem>>();
                FilterItemTree<UserMenuItem> currentPath = _treeSelection;

                while (currentPath != null)
                {
                    path.Add(currentPath);
                    currentPath = currentPath.Parent;
                }

                return path;
            }

            return null;
        }

        /// <summary>
        /// Asks the vessel service for management vessels of one accounting company, limited to
        /// activated companies and to the lookup's in-management setting. The first returned item
        /// is wrapped, and that item is null when the list is empty.
        /// </summary>
        private async Task<BaseScrollItem<VesselLookupWrapper>> GetVesselFromAccoutingCompany(string accoutingCompanyId)
        {
            var vesselFilter = new ManagementVesselFilter { AccountingCompanyId = accoutingCompanyId, IsVesselsCurrentlyInManagement = VesselLookup.IsVesselsCurrentlyInManagement, FetchOnlyActivatedAccountingCompanies = true };
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            List<ManagementVesselDetail> items = null;
            try
            {
                items = await VMService.DataService.VesselServiceCoreAPI.GetManagementVesselLookup(vesselFilter, token);
            }
            catch (OperationCanceledException) { }

            // If the call was cancelled, items stays null and no vessel is returned.
            RemoveIsBusy();
            if (items == null)
            {
                return null;
            }
            return new BaseScrollItem<VesselLookupWrapper>()
            {
                Entity = new VesselLookupWrapper(items.FirstOrDefault()),
            };
        }

        /// <summary>
        /// Recursive step of the path walk, matching nodes on both identifier and menu type. It
        /// first looks among childToExpand's children for the leaf path[0] and selects and sends
        /// it. Otherwise, while index is above zero, it finds path[index], awaits
        /// SetChildItemSelected on it with the parent's identifier and recurses with index - 1. For
        /// [L, C, R]: on R with index 1, C is found; on C with index 0, L is found and sent. If no
        /// match is found, the walk stops silently.
        /// </summary>
        public async void SelectByMenuItem(VesselFilterItem childToExpand, List<FilterItemTree<UserMenuItem>> path, int index)
        {
            if (childToExpand.Items.Where(item => item.Entity.Identifier == path[0].Entity.Identifier && item.Entity.UserMenuItemType == path[0].Entity.UserMenuItemType).FirstOrDefault() != null)
            {
                var itemToBeSelected = childToExpand.Items.Where(item => item.Entity.Identifier == path[0].Entity.Identifier && item.Entity.UserMenuItemType == path[0].Entity.UserMenuItemType).FirstOrDefault();
                itemToBeSelected.IsSelected = true;
                //Since Item to be selected is found We will start Navigation Here 
                SendNavigationParamerter(itemToBeSelected.Entity);

            }
            else if (index > 0)
            {
                var itemToExpand = childToExpand.Items.Where(item => item.Entity.Identifier == path[index].Entity.Identifier && item.Entity.UserMenuItemType == path[index].Entity.UserMenuItemType).FirstOrDefault();
                if (itemToExpand != null)
                {
                    await (itemToExpand as VesselFilterItem).SetChildItemSelected(childToExpand.Entity.Identifier);
                    SelectByMenuItem(itemToExpand as VesselFilterItem, path, index - 1);
                }
            }
        }

        /// <summary>
        /// Entry point of the path walk over the root nodes. A leaf that is itself a root is
        /// selected and sent at once. Otherwise the root (last path element) is found, awaited
        /// through SetChildItemSelected with its own identifier and handed to the recursive
        /// overload with index Count - 2. A null path or an unmatched root does nothing.
        /// </summary>
        public async void SelectByMenuItem()
        {
            var traversePath = GetPath();
            if (traversePath != null)
            {
                if (_vessels.Where(item => item.Entity.Identifier == traversePath[0].Entity.Identifier && item.Entity.UserMenuItemType == traversePath[0].Entity.UserMenuItemType).FirstOrDefault() != null)
                {
                    var itemToBeSelected = _vessels.Where(item => item.Entity.Identifier == traversePath[0].Entity.Identifier && item.Entity.UserMenuItemType == traversePath[0].Entity.UserMenuItemType).FirstOrDefault();
                    itemToBeSelected.IsSelected = true;
                    //Since Item to be selected is found We will start Navigation Here 
                    SendNavigationParamerter(itemToBeSelected.Entity);

                }
                else
                {
                    var itemToExpand = _vessels.Where(item => item.Entity.Identifier == traversePath[traversePath.Count - 1].Entity.Identifier && item.Entity.UserMenuItemType == traversePath[traversePath.Count - 1].Entity.UserMenuItemType).FirstOrDefault();

                    if (itemToExpand != null)
                    {
                        await (itemToExpand as VesselFilterItem).SetChildItemSelected(traversePath[traversePath.Count - 1].Entity.Identifier);

                        SelectByMenuItem(itemToExpand as VesselFilterItem, traversePath, traversePath.Count - 2);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the "Get Authorisation Pending Invoices" message: selects the tree filter for
        /// the given menu type, clears the lookup selection, then copies the tree's selected item
        /// into the fleet filter list. It is ignored while the tree is null or empty.
        /// </summary>
        private void GetAuthorisationPendingInvoices(UserMenuItemType userMenuItemType)
        {
            if (Vessels != null && Vessels.Any())
            {
                Vessels.SelectFilterByMenuItem(new UserMenuItem() { UserMenuItemType = userMenuItemType });
                
                if (VesselLookup.SelectedItem != null)
                {
                    VesselLookup.SelectedItem = null;
                }
                // Vessels.SelectedItem must be a VesselFilterItem or null; any other type makes
                // this cast throw InvalidCastException.
                Vessels.FleetFilters.Items.SelectedItem = (VesselFilterItem)Vessels.SelectedItem;
            }
        }
        #endregion

        #region cleanup

        /// <summary>
        /// Detaches both tree handlers before clearing the tree so no callback runs on the
        /// discarded instance. It then releases the lookup and the shortcut menu and unregisters
        /// the messenger handler with the constructor's token, all before the base cleanup.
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

            if (_status != null)
            {
                _status = null;
            }

            if (_shortcuts != null)
            {
                _shortcuts.Cleanup();
                _shortcuts = null;
            }

            Messenger.Default.Unregister<UserMenuItemType>(this, "Get Authorisation Pending Invoices", GetAuthorisationPendingInvoices);
            base.Cleanup();
        }

        #endregion
    }
}

/*
 * Builds and reloads a tab of agents' advances or agent invoices for a selected vessel filter
 * item. Refresh reads one-time options from the item's OtherIdentifiers. It then loads the
 * accounting company's vessel management details and the user's authority levels in parallel. From
 * those results it builds a new TreeDetailNonPOViewModel in AgentsCollection. A load cancelled by
 * a newer refresh stops before building, so only the latest refresh produces a collection.
 * Selection changes on the collection drive the side panel and send the chosen invoice over the
 * messenger, and Cleanup releases the collection and the cached lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.Threading;
using System.Threading.Tasks;


namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.AgentsAdvancesOrInvoice
{
    public class AgentsAdvancesTabViewModel : TabItemViewModel<VesselFilterItem>
    {
        private TreeDetailNonPOViewModel _agentCollection = null;
        private bool _isShowAllDepartment = false;
        /// <summary>
        /// Filled by GetVesManagementDetails and reset to null at the start of every Refresh, so it
        /// stays null when no company id is known or the service returns null.
        /// </summary>
        private List<AccountVesselManagementDetail> _vesManagementDetails;
        private List<int> _userLimitList;

        /// <summary>
        /// Cleared on each Refresh with a non-null parameter and set only from the CoyId entry.
        /// That entry is not removed from OtherIdentifiers, so it is read again each time the same
        /// item is refreshed.
        /// </summary>
        private string _coyId;
        /// <summary>
        /// Null when the design-time constructor builds the tab; otherwise passed to the collection
        /// as its AwaitingApprovalInvoiceType.
        /// </summary>
        private AwaitingApprovalInvoiceTypeEnum? _invoiceTabType;
        private string _titleForCollection;
        private AgentsInvoiceSidePanelViewModel _sideDetailsView;
        private bool _isOpen;
        private bool _isEnabled;
        private bool _isDetailVisible;

        public TreeDetailNonPOViewModel AgentsCollection
        {
            get { return _agentCollection; }
            set { Set(() => AgentsCollection, ref _agentCollection, value); }
        }

        public bool IsShowAllDepartment
        {
            get { return _isShowAllDepartment; }
            // Only a real change triggers a reload, using the tab's current parameter; Refresh
            // writes the backing field directly so that it does not re-enter here.
            set { if (Set(() => IsShowAllDepartment, ref _isShowAllDepartment, value)) Refresh(base.Parameter); }
        }

        public string TitleForCollection
        {
            get { return _titleForCollection; }
            set { Set(() => TitleForCollection, ref _titleForCollection, value); }
        }

        public AgentsInvoiceSidePanelViewModel SideDetailsView
        {
            get { return _sideDetailsView; }
            set { Set(() => SideDetailsView, ref _sideDetailsView, value); }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set { Set(() => IsOpen, ref _isOpen, value); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }

        public bool IsDetailVisible
        {
            get { return _isDetailVisible; }
            set { Set(() => IsDetailVisible, ref _isDetailVisible, value); }
        }

        public AgentsAdvancesTabViewModel(INavigationContext context, AwaitingApprovalInvoiceTypeEnum invoiceType) : base(context, string.Empty, false)
        {
            _invoiceTabType = invoiceType;
            // Only AwaitingApprovalAdvances gets the advances titles and a hidden detail area;
            // every other invoice type is shown as agent invoices.
            if (invoiceType == AwaitingApprovalInvoiceTypeEnum.AwaitingApprovalAdvances)
            {
                Title = "ADVANCES";
                TitleForCollection = "Advances";
                IsDetailVisible = false;
            }
            else
            {
                Title = "AGENT INVOICES";
                TitleForCollection = "Agent Invoices";
                IsDetailVisible = true;
            }
            SideDetailsView = new AgentsInvoiceSidePanelViewModel(NavigationContext, false);
        }

        /// <summary>
        /// Design-time constructor: it leaves the invoice type null, so Refresh never adds the
        /// show-details menu.
        /// </summary>
        public AgentsAdvancesTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "ADVANCES", false)
        {
            SideDetailsView = new AgentsInvoiceSidePanelViewModel(NavigationContext, false);
        }

        /// <summary>
        /// With a null parameter, only the cached management details are dropped and the base
        /// refresh runs; the existing collection is kept.
        /// </summary>
        public override async void Refresh(VesselFilterItem parameter)
        {
            if (_vesManagementDetails != null) { _vesManagementDetails.Clear(); _vesManagementDetails = null; }

            if (parameter != null)
            {
                SideDetailsView.IsVisible = false;

                string selectedInvoiceVoucher = null;
                List<InvoiceApprovalStatus> invoiceStatus = null;
                // True when the menu item type is Invoice, AwaitingApprovalInvoicesCoyPosting,
                // AwaitingApprovalPosting, AwaitingApprovalInvoices or AwaitingApprovalAdvances;
                // the base refresh then runs once with null before loading.
                if (!(parameter.Entity.UserMenuItemType != EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Invoice && parameter.Entity.UserMenuItemType != EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.AwaitingApprovalInvoicesCoyPosting && parameter.Entity.UserMenuItemType != EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.AwaitingApprovalPosting && parameter.Entity.UserMenuItemType != EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.AwaitingApprovalInvoices) || parameter.Entity.UserMenuItemType == EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.AwaitingApprovalAdvances)
                    base.Refresh(null);

                _coyId = null;

                // Copies the entity's type, children, text and identifier into a new UserMenuItem
                // for the collection, without copying OtherIdentifiers.
                EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem menuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { UserMenuItemType = parameter.Entity.UserMenuItemType, Children = parameter.Entity.Children, DisplayText = parameter.Entity.DisplayText, HasChildren = parameter.Entity.HasChildren, Identifier = parameter.Entity.Identifier };

                if (AgentsCollection != null)
                {
                    // The old collection is emptied and released before the new load, so the view
                    // shows no stale rows while data is fetched.
                    AgentsCollection.Clear();
                    AgentsCollection = null;
                }

                if (parameter.Entity.OtherIdentifiers != null && parameter.Entity.OtherIdentifiers.Any())
                {
                    // The status, show-all and invoice keys are removed once read, so they apply
                    // to this refresh only and not to later reloads with the same parameter.
                    if (parameter != null && parameter.Entity.OtherIdentifiers.ContainsKey("InvoiceApprovalStatus")) { invoiceStatus = (List<InvoiceApprovalStatus>)parameter.Entity.OtherIdentifiers["InvoiceApprovalStatus"] ?? null; parameter.Entity.OtherIdentifiers.Remove("InvoiceApprovalStatus"); }

                    // Writes the backing field and raises the notification by hand, because the
                    // IsShowAllDepartment setter would start another Refresh.
                    if (parameter != null && parameter.Entity.OtherIdentifiers.ContainsKey("ShowAllDepartments")) { _isShowAllDepartment = (bool)(parameter.Entity.OtherIdentifiers["ShowAllDepartments"] ?? null); RaisePropertyChanged(() => IsShowAllDepartment); parameter.Entity.OtherIdentifiers.Remove("ShowAllDepartments"); }

                    // The voucher is taken only when the Invoice key exists and the first entry in
                    // OtherIdentifiers has non-empty text.
                    if (parameter.Entity.OtherIdentifiers.ContainsKey("Invoice") && parameter.Entity.OtherIdentifiers.FirstOrDefault().Value != null && !string.IsNullOrEmpty(parameter.Entity.OtherIdentifiers.FirstOrDefault().Value.ToString()))
                    {
                        selectedInvoiceVoucher = (parameter.Entity.OtherIdentifiers["Invoice"] ?? string.Empty).ToString();
                        parameter.Entity.OtherIdentifiers.Remove("Invoice");
                    }

                    if (parameter.Entity.OtherIdentifiers.ContainsKey("CoyId"))
                    {
                        _coyId = (string)parameter.Entity.OtherIdentifiers["CoyId"] ?? null;
                    }
                }

                CancellationToken token = CreateCurrentCancelationToken();

                try
                {
                    // A cancelled load is swallowed; the refresh that cancelled it builds the
                    // collection.
                    await Task.WhenAll(GetVesManagementDetails(_coyId, token), GetAuthLevelOfUser(token));
                }
                catch (OperationCanceledException)
                { }
                finally
                { }
                // A superseded load skips both building the collection and the closing base
                // refresh.
                if (token.IsCancellationRequested)
                    return;

                TreeDetailNonPOInputParameterViewModel nonPOInput = new TreeDetailNonPOInputParameterViewModel();
                nonPOInput.AccountingCompanyId = _coyId;
                // Uses the first management detail's vessel name, or an empty string when no
                // details were loaded.
                nonPOInput.VesselEntityName = _vesManagementDetails != null && _vesManagementDetails.Any() ? _vesManagementDetails.First().WelnerenVesselName : string.Empty;
                nonPOInput.IsForEntityAccountingCompany = false;
                nonPOInput.MenuItem = menuItem;
                nonPOInput.UserLimitList = _userLimitList;
                nonPOInput.VesManagementDetailsList = _vesManagementDetails;
                nonPOInput.CoyType = VesselEntityType.Vessel;
                nonPOInput.ShowVChatOnView = true;

                if (SideDetailsView == null) { SideDetailsView = new AgentsInvoiceSidePanelViewModel(NavigationContext, false); }

                SideDetailsView.IsVisible = false;
                nonPOInput.AwaitingApprovalInvoiceType = _invoiceTabType;

                AgentsCollection = new TreeDetailNonPOViewModel(NavigationContext, nonPOInput);
                // Only the agent-invoices tab gets the side panel's show-details entries in its
                // context menu; advances do not.
                if (_invoiceTabType == AwaitingApprovalInvoiceTypeEnum.AwaitingApprovalInvoices)
                {
                    AgentsCollection.ContextMenu.AddRange(SideDetailsView.ShowDetailsMenu);
                }
                AgentsCollection.IsShowAllDepartment = _isShowAllDepartment;
                RaisePropertyChanged(() => AgentsCollection.IsShowAllDepartment);

                if (selectedInvoiceVoucher != null)
                {
                    // One-shot hook: after the first load that returns items, it selects the row
                    // whose voucher number matches, or nothing if none matches. Later completions
                    // then go to SetSelectedItem. If the first load is empty, the hook stays in
                    // place for the next completion.
                    AgentsCollection.OnRefreshComplete = () =>
                    {
                        if (AgentsCollection != null && AgentsCollection.Any())
                        {
                            var items = AgentsCollection.Where(x => x.InvoiceVoucherNumber == selectedInvoiceVoucher);
                            AgentsCollection.SelectedItem = items.FirstOrDefault();
                            AgentsCollection.OnRefreshComplete = AgentsCollection.SetSelectedItem;
                        }
                    };
                }

                // Loading starts before the selection handler is attached, and each rebuild
                // subscribes the handler on its new collection.
                AgentsCollection.Refresh(); AgentsCollection.OnSelectedItemsChanged += SelectedItemChanged;
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// With exactly one row selected, the side panel is enabled and that row is sent as a
        /// selection message tagged with this tab's navigation context id. With zero or several
        /// rows, the panel is disabled and hidden.
        /// </summary>
        private void SelectedItemChanged()
        {
            if (AgentsCollection != null && AgentsCollection.SelectedItemCount == 1)
            {
                SideDetailsView.IsEnabled = true;
                Messenger.Default.Send<SelectionMessage<NonPOInvoiceForApprovalViewModel>>(new SelectionMessage<NonPOInvoiceForApprovalViewModel>(AgentsCollection.SelectedItems.FirstOrDefault(), NavigationContext.ID, null));
            }
            else
            {
                SideDetailsView.IsEnabled = false;
                SideDetailsView.IsVisible = false;
            }
        }

        /// <summary>
        /// Does nothing for a null or blank company id, leaving the details list null; it runs
        /// alongside GetAuthLevelOfUser under the same token.
        /// </summary>
        private async Task GetVesManagementDetails(string coyId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(coyId))
            {
                var result = await VMService.DataService.AccountsServiceCoreAPI.GetVesselManagementByAccId(coyId, token);
                if (result != null)
                    _vesManagementDetails = result.ToList();
            }
        }

        private async Task GetAuthLevelOfUser(CancellationToken token)
        {
            // Replaces the limits list on every refresh with whatever the service returns.
            _userLimitList = await VMService.DataService.AccountsServiceCoreAPI.GetAuthLevelOfUser(token);
        }

        /// <summary>
        /// Releases the collection through its own Cleanup, empties the cached lists and then runs
        /// the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_agentCollection != null) { _agentCollection.Cleanup(); _agentCollection = null; }
            if (_vesManagementDetails != null) { _vesManagementDetails.Clear(); _vesManagementDetails = null; }
            if (_userLimitList != null) { _userLimitList.Clear(); _userLimitList = null; }
            base.Cleanup();
        }

    }
}

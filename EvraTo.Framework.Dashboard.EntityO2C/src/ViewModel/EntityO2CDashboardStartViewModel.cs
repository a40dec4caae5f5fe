/*
 * Drives the Entity O2C dashboard screen. It loads summary counts for the current filter choice,
 * lets the user pick a tile to load that tile's rows, and opens other modules from rows or menu
 * buttons. Refresh rebuilds the side filter, reads the current user and then calls LoadData. A
 * company or tree selection stores the choice in _menuItem and reruns LoadData. SetInputParameter
 * turns _userId, _menuItem and IsShowAllLevel into the request shared by the count and detail
 * fetches, and every tile loader refills the single SalesInvoices collection, so only one tile's
 * rows are shown at a time.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Dashboard;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModel.EntityNavigationTree;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Dashboard.EntityO2C.Data;
using static EvraTo.Framework.Dashboard.EntityO2C.Data.Enumerations;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Dashboard.EntityO2C.ViewModel
{
    /// <summary>
    /// Screen view model whose bindable state is raised through Set, with lazily built menus and
    /// relay commands. The fetch methods take no arguments; they read the private request state
    /// _userId, _menuItem and _invoiceRequestParameters.
    /// </summary>
    public class EntityO2CDashboardStartViewModel : BaseNavigationViewModel
    {
        #region Constructor
        /// <summary>
        /// The base call passes the title, description and icon. Two module security keys decide
        /// which navigation buttons show, and a key that comes back null counts as no permission.
        /// The sales quote collection is created once here, and its completion event is hooked so
        /// that each of its refreshes repopulates SalesInvoices through
        /// AwaitingApprovalRefreshComplete.
        /// </summary>
        public EntityO2CDashboardStartViewModel() : base("Entity O2C Dashboard", "Entity O2C Dashboard", new ResourceIcon("FinanceGeometry"))
        {
            Dashboard = new AvailableDashboardsMenuViewModel();
            var currentCoyMenuPermissionInfo = VMService.ModuleService.GetSecurityKey("EntityO2CDashboard", "20A9E7CC-D278-42C3-AA0A-E3058A1874D8");
            var accountPayablePermission = VMService.ModuleService.GetSecurityKey("EntityO2CDashboard", "018B60F4-E9A5-4823-B8A9-B8EA8E1A3DE2");
            // The first key's permission becomes IsNavigateVesselCostApprovalVisible. That flag
            // also gates ExecuteNavigateToCostApprovalModule, and Refresh reads the same key
            // again.
            IsNavigateVesselCostApprovalVisible = currentCoyMenuPermissionInfo != null && currentCoyMenuPermissionInfo.Permission;
            IsNavigateToAccountsPayableVisible = accountPayablePermission != null && accountPayablePermission.Permission;
            AwaitingApprovalSalesOrderInvoices = new EntOC2SalesOrderDetailsCollectionViewModel(NavigationContext);
            AwaitingApprovalSalesOrderInvoices.OnRefreshComplete += AwaitingApprovalRefreshComplete;

        }
        #endregion

        #region Private Properties

        //List of All Invoice Count
        private List<InvoiceCountResponseOverview> _invoiceCountList;

        #endregion

        #region Bool Property

        //To Identify access to navigate to invoice
        private List<Module> _moduleList;

        /// <summary>
        /// Set only from the second security key, here in the constructor. Refresh does not read it
        /// again, so it keeps its first value for the life of the instance.
        /// </summary>
        public bool IsNavigateToAccountsPayableVisible
        {
            get { return _isNavigateToAccountsPayableVisible; }
            set { Set(() => IsNavigateToAccountsPayableVisible, ref _isNavigateToAccountsPayableVisible, value); }
        }
        private bool _isNavigateToAccountsPayableVisible;

        //To Identify access to navigate to ShipsureBI visibility
        private MenuItem _shipsureBI;
        /// <summary>
        /// Built on first read by GetShipsureBI and then cached. The permission check inside
        /// therefore runs once per instance, and this property raises no change notification.
        /// </summary>
        public MenuItem ShipsureBI
        {
            get
            {
                if (_shipsureBI == null)
                {
                    _shipsureBI = GetShipsureBI();
                }
                return _shipsureBI;
            }
        }
        #endregion

        #region ViewModels

        /// <summary>
        /// The single list behind the detail grid. Every tile loader resets and refills this same
        /// instance, and a new one is created only when it is null, so bindings keep the same
        /// collection object across tile changes.
        /// </summary>
        public SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel> SalesInvoices
        {
            get { return _salesInvoices; }
            set { Set(() => SalesInvoices, ref _salesInvoices, value); }
        }
        private SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel> _salesInvoices;
        /// <summary>
        /// Summary counts for the tiles. LoadData replaces it with a new, empty response before
        /// fetching, so after a failed count call the tiles show a new response's defaults rather
        /// than stale numbers. The sales quote count fields are then written onto whichever
        /// instance is current.
        /// </summary>
        public SeniorMgmtEntityInvoiceCountResponse CountDetail
        {
            get { return _countDetail; }
            set { Set(() => CountDetail, ref _countDetail, value); }
        }
        private SeniorMgmtEntityInvoiceCountResponse _countDetail;


        #endregion

        #region Bools

        /// <summary>
        /// For AccountsPayable Dispute
        /// </summary>
        public bool IsDisputedInvoiceSelected
        {
            get { return _isDisputedSelected; }
            set { Set(() => IsDisputedInvoiceSelected, ref _isDisputedSelected, value); }
        }
        private bool _isDisputedSelected;


        /// <summary>
        /// For sales invoice awaitng approval
        /// </summary>
        public bool IsSalesInvoiceAwaitingApprovalSelected
        {
            get { return _isSalesInvoiceAwaitingApprovalSelected; }
            set { Set(() => IsSalesInvoiceAwaitingApprovalSelected, ref _isSalesInvoiceAwaitingApprovalSelected, value); }
        }
        private bool _isSalesInvoiceAwaitingApprovalSelected;

        /// <summary>
        /// For sales invoice approved
        /// </summary>
        public bool IsSalesInvoiceApprovedSelected
        {
            get { return _isSalesInvoiceApprovedSelected; }
            set { Set(() => IsSalesInvoiceApprovedSelected, ref _isSalesInvoiceApprovedSelected, value); }
        }
        private bool _isSalesInvoiceApprovedSelected;

        /// <summary>
        /// For sales credit note awaiting approval
        /// </summary>
        public bool IsSalesCreditNoteAwaitingApprovalSelected
        {
            get { return _isSalesCreditNoteAwaitingApprovalSelected; }
            set { Set(() => IsSalesCreditNoteAwaitingApprovalSelected, ref _isSalesCreditNoteAwaitingApprovalSelected, value); }
        }
        private bool _isSalesCreditNoteAwaitingApprovalSelected;

        /// <summary>
        /// For sales credit note approved
        /// </summary>
        public bool IsSalesCreditNoteApprovedSelected
        {
            get { return _isSalesCreditNoteApprovedSelected; }
            set { Set(() => IsSalesCreditNoteApprovedSelected, ref _isSalesCreditNoteApprovedSelected, value); }
        }
        private bool _isSalesCreditNoteApprovedSelected;

        /// <summary>
        /// For unallocated payment
        /// </summary>
        public bool IsUnallocatedPaymentSelected
        {
            get { return _isUnallocatedPaymentSelected; }
            set { Set(() => IsUnallocatedPaymentSelected, ref _isUnallocatedPaymentSelected, value); }
        }
        private bool _isUnallocatedPaymentSelected;

        /// <summary>
        /// Selected state of the sales quote tile. Each handled case in GetInvoiceDetails leaves at
        /// most one of the seven tile flags true, and LoadData clears all seven.
        /// </summary>
        public bool IsAwaitingApprovalSalesOrderInvoicesSelected
        {
            get { return _isAwaitingApprovalSalesOrderInvoicesSelected; }
            set { Set(() => IsAwaitingApprovalSalesOrderInvoicesSelected, ref _isAwaitingApprovalSalesOrderInvoicesSelected, value); }
        }
        private bool _isAwaitingApprovalSalesOrderInvoicesSelected;
        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the side filter on every call and subscribes to the new tree's ValueChanged.
        /// The initial tree selection is a vessel-type item placed with SetSelectedWithoutRaise
        /// rather than as a normal selection. GetUserData must finish before LoadData because
        /// SetInputParameter and the sales quote request read _userId. base.Refresh runs only after
        /// both awaits complete.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            SideListFilter = new EntitySideNavigationTreeViewModel(NavigationContext);
            // The lookup is given EntityCoyChanged as its callback; that callback is how picking
            // an accounting company reaches this view model.
            SideListFilter.AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, EntityCoyChanged);
            SideListFilter.Refresh(null);
            SideListFilter.IsEntityCompanyOpen = false;
            SideListFilter.EntityCompany.ValueChanged += EntityCompanys_ValueChanged; ;

            SideListFilter.EntityCompany.SetSelectedWithoutRaise(new FilterItemTree<UserMenuItem>(NavigationContext, null, null, null, null, new UserMenuItem() { UserMenuItemType = UserMenuItemType.Vessel }));
            // The header text is the enum name looked up for the AccountingCompany key, even
            // though the stored selection below is of vessel type.
            SelectedItemDisplayText = EnumsHelper.GetEnumNameFromKeyValue(typeof(UserMenuItemType), EnumsHelper.GetKeyValue(UserMenuItemType.AccountingCompany));

            // A vessel-type selection with no Identifier assigned here. SetInputParameter copies
            // whatever Identifier holds into both Identifier and CoyId.
            _menuItem = new UserMenuItem() { UserMenuItemType = UserMenuItemType.Vessel };
            // As in the constructor, a missing key is treated as no permission.
            IsNavigateVesselCostApprovalVisible = VMService.ModuleService.GetSecurityKey("EntityO2CDashboard", "20A9E7CC-D278-42C3-AA0A-E3058A1874D8")?.Permission == true;

            await GetUserData();
            await LoadData();

            base.Refresh(parameter);
        }
        /// <summary>
        /// Callback from the company lookup. A pick with a non-blank id becomes the current
        /// _menuItem of type AccountingCompany, with that id as its Identifier. The header is shown
        /// as name, a dash and id; for example, name N and id 42 give "N - 42". The data then
        /// reloads.
        /// </summary>
        private void EntityCoyChanged(AccountingCompanyPreviewViewModel obj)
        {
            if (obj != null && !string.IsNullOrWhiteSpace(obj.AccountingCompanyId))
            {
                SelectedItemDisplayText = obj.AccountingCompanyName + " - " + obj.AccountingCompanyId;
                _menuItem = new UserMenuItem() { UserMenuItemType = UserMenuItemType.AccountingCompany, Identifier = obj.AccountingCompanyId };
                // Clearing IsSelected on the tree item stops the tree from showing a selection
                // that no longer matches _menuItem.
                if (SideListFilter != null && SideListFilter.EntityCompany != null && SideListFilter.EntityCompany.SelectedItem!=null)
                {
                    SideListFilter.EntityCompany.SelectedItem.IsSelected = false;
                }
                ExecuteRefresh();
            }
            else
            {
                // A null or blank pick resets the lookup's selection and leaves _menuItem and the
                // loaded data unchanged.
                if (SideListFilter != null && SideListFilter.AccountingCompanyLookup != null)
                {
                    SideListFilter.AccountingCompanyLookup.SelectedItem = null;
                }
            }
        }
        /// <summary>
        /// Tree selection handler. It acts only when the event carries an item with a name.
        /// _menuItem takes the tree's SelectedValue, which is null if the filter or its
        /// EntityCompany is gone; SetInputParameter then leaves the type and identifiers of the
        /// request unset.
        /// </summary>
        private void EntityCompanys_ValueChanged(object sender, EventArgs<IFilterItem> selectedEntity)
        {
            if (selectedEntity != null && selectedEntity.Data != null && selectedEntity.Data.Name != null)
            {
                SelectedItemDisplayText = selectedEntity.Data.Name;
                _menuItem = SideListFilter?.EntityCompany?.SelectedValue;
                ExecuteRefresh();
            }
        }

        /// <summary>
        /// Opens the procurement item view for a purchase order row, passing OrderId before CoyId.
        /// Rows that are null or lack either id do nothing.
        /// </summary>
        private void NavigateOrder(EntitySrMgmtPurchaseOrderDetailViewModel objNew)
        {
            if (objNew != null && !string.IsNullOrWhiteSpace(objNew.CoyId) && !string.IsNullOrWhiteSpace(objNew.OrderId))
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(objNew.OrderId, objNew.CoyId);
            }
        }

        /// <summary>
        /// Opens invoice management for one PO invoice. The preview carries the company id, company
        /// name and invoice id, with status AwaitingApproval and all departments shown, and the
        /// extra IsComparatorInvoice entry is set true. The dictionary keys are strings the
        /// receiving module looks up, so they must match exactly.
        /// </summary>
        private void NavigatePOInvoice(EntitySrMgmtPOInvoiceDetailViewModel selecteditem)
        {
            if (selecteditem != null && !string.IsNullOrWhiteSpace(selecteditem.EicId) && !string.IsNullOrWhiteSpace(selecteditem.CoyId))
            {
                EntityAccountingCompanyPreviewViewModel objNew = new EntityAccountingCompanyPreviewViewModel();
                objNew.IsShowAllDepartment = true;
                objNew.Status = EntityInvoiceApprovalStatus.AwaitingApproval;
                objNew.AccountingCompanyId = selecteditem.CoyId;
                objNew.EntityCompanyName = selecteditem.CoyName;
                objNew.EicId = selecteditem.EicId;
                Dictionary<string, object> parameterList = new Dictionary<string, object>();
                parameterList.Add("EntityAccountingCompanyPreview", objNew);
                parameterList.Add("IsComparatorInvoice", true);
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(parameterList);
            }
        }
        /// <summary>
        /// Opens the sales invoice operations view filtered to one invoice, its company, a one-year
        /// date window and a status taken from the selected tile. It then notifies the opened view
        /// through the default messenger. Rows lacking a company id or invoice id do nothing.
        /// </summary>
        private async void NavigateSalesInvoice(EntitySrMgmtSalesInvoiceDetailViewModel entitySrMgmtSalesInvoiceDetail)
        {
            if (entitySrMgmtSalesInvoiceDetail != null && !string.IsNullOrWhiteSpace(entitySrMgmtSalesInvoiceDetail.CoyId) && !string.IsNullOrWhiteSpace(entitySrMgmtSalesInvoiceDetail.InvoiceId))
            {
                // The window starts on the first day of the invoice's month and ends one day
                // before the same day a year later. For example, an invoice in March of year Y
                // gives 1 March Y to the last day of February Y+1. A null InvoiceDate becomes
                // DateTime.MinValue, giving 1 January to 31 December of year 1.
                DateTime FromDate = new DateTime(entitySrMgmtSalesInvoiceDetail.InvoiceDate.GetValueOrDefault().Year, entitySrMgmtSalesInvoiceDetail.InvoiceDate.GetValueOrDefault().Month, 1);
                DateTime ToDate = FromDate.AddYears(1).AddDays(-1);
                // Because status follows the tile, opening a row from an awaiting approval tile
                // filters the target view to AwaitingApproval, and a row from an approved tile
                // filters it to Approved.
                var status = GetInvoiceStatus();
                SalesInvoiceRequestViewModel objNew = new SalesInvoiceRequestViewModel(NavigationContext, false)
                {
                    AccountingCompanyId = entitySrMgmtSalesInvoiceDetail.CoyId,
                    FromInvoiceDate = FromDate,
                    ToInvoiceDate = ToDate,
                    Status = status,
                    InvoiceId = entitySrMgmtSalesInvoiceDetail.InvoiceId
                };
                VMService.ModuleNavigationService.SalesInvoicing.NavigateToInvoiceOperationsView(objNew);
                // The default messenger delivers only to recipients registered when Send is
                // called. The fixed 4000 ms wait gives the view opened by the navigation that long
                // to register before the two messages go out.
                await Task.Delay(4000);
                // Both messages carry the same request object, under two different tokens.
                Messenger.Default.Send(objNew, "RefreshAsPerNavigation");
                Messenger.Default.Send(objNew, "RefreshAsPerNavigationSideList");
            }
        }

        /// <summary>
        /// Awaiting approval tiles are checked first, then approved tiles. With no sales tile
        /// selected, for example right after LoadData cleared the flags, the result is All.
        /// </summary>
        private SalesInvoiceStatus GetInvoiceStatus()
        {
            if (IsSalesInvoiceAwaitingApprovalSelected || IsSalesCreditNoteAwaitingApprovalSelected) return SalesInvoiceStatus.AwaitingApproval;
            else if (IsSalesCreditNoteApprovedSelected || IsSalesInvoiceApprovedSelected) return SalesInvoiceStatus.Approved;
            else return SalesInvoiceStatus.All;
        }

        /// <summary>
        /// Opens invoice management for one row by voucher. The row's InvoiceVoucherNumber becomes
        /// VoucherNumber, the status is AwaitingApproval and the AwaitingApprovalInvoiceType entry
        /// is Invoice. Rows without a voucher number or company id do nothing.
        /// </summary>
        private void ExecuteNavigateCostApprovalByVoucher(EntitySrMgmtSalesInvoiceDetailViewModel selecteditem)
        {
            if (selecteditem != null && !string.IsNullOrWhiteSpace(selecteditem.InvoiceVoucherNumber) && !string.IsNullOrWhiteSpace(selecteditem.CoyId))
            {
                EntityAccountingCompanyPreviewViewModel objnew = new EntityAccountingCompanyPreviewViewModel();
                objnew.IsShowAllDepartment = true;
                objnew.Status = EntityInvoiceApprovalStatus.AwaitingApproval;
                objnew.AccountingCompanyId = selecteditem.CoyId;
                objnew.EntityCompanyName = selecteditem.CoyName;
                objnew.VoucherNumber = selecteditem.InvoiceVoucherNumber;
                Dictionary<string, object> parameterList = new Dictionary<string, object>();
                parameterList.Add("EntityAccountingCompanyPreview", objnew);
                parameterList.Add("AwaitingApprovalInvoiceType", AwaitingApprovalInvoiceTypeEnum.Invoice);
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(parameterList);
            }
        }


        /// <summary>
        /// Opens a ledger view for a journal row. It first loads the row's accounting company with
        /// a fresh token, then picks the ledger view from the row's journal type. If the lookup is
        /// cancelled, no details come back and nothing opens.
        /// </summary>
        private async void ExecuteNavigateToLedgerByVoucher(EntitySrMgmtJournalDetailViewModel entitySrMgmtJournalDetail)
        {
            if (entitySrMgmtJournalDetail != null)
            {

                LedgerCustomEntity transactionCustomEntity = new LedgerCustomEntity();
                EvraTo.Contracts.Custom.Accounts.AccCompanyDetail accoutingCompanyDetails = null;
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                try
                {
                    accoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(entitySrMgmtJournalDetail.CoyId, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                // Company details are attached only when the company type is Account. For any
                // other type AccoutingCompanyDetails stays null, and the checks below open
                // nothing.
                if (accoutingCompanyDetails != null)
                {
                    if (accoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Account)
                    {

                        transactionCustomEntity.AccoutingCompanyDetails = accoutingCompanyDetails;
                        transactionCustomEntity.AccCompPreview = new AccountingCompanyPreview()
                        {
                            AccountingCompanyId = accoutingCompanyDetails.CoyId,
                            AccountingCompanyName = accoutingCompanyDetails.CoyCmpName,
                            BaseCurrency = accoutingCompanyDetails.CoyCurr,
                            ChartHeaderId = accoutingCompanyDetails.ChhId
                        };
                    }
                }


                transactionCustomEntity.VoucherNo = entitySrMgmtJournalDetail.VoucherNumber;
                transactionCustomEntity.CallingView = Ledger.ViewModel.Data.Enumerations.MainGridMenu.CostApproval;
                // The journal type string is compared with the key value of each JournalType
                // member. Three types are handled, each opening a different ledger view, and any
                // other type opens nothing. The second argument joins voucher number, company id
                // and calling view name; for example, voucher V1 and company C1 give
                // "V1C1CostApproval".
                if (transactionCustomEntity.AccoutingCompanyDetails != null)
                {
                    if (entitySrMgmtJournalDetail.JournalType == EnumsHelper.GetKeyValue(JournalType.NonPOInvoice))
                    {
                        transactionCustomEntity.EntryType = JournalType.NonPOInvoice;
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(transactionCustomEntity,
                            transactionCustomEntity.VoucherNo +
                            transactionCustomEntity.AccoutingCompanyDetails.CoyId + transactionCustomEntity.CallingView.ToString());
                    }
                    else if (entitySrMgmtJournalDetail.JournalType == EnumsHelper.GetKeyValue(JournalType.CreditNoteReversals))
                    {
                        transactionCustomEntity.EntryType = JournalType.CreditNoteReversals;
                        VMService.ModuleNavigationService.Ledger.CreateReversalAccountLedger(transactionCustomEntity,
                            transactionCustomEntity.VoucherNo +
                            transactionCustomEntity.AccoutingCompanyDetails.CoyId + transactionCustomEntity.CallingView.ToString());
                    }
                    else if (entitySrMgmtJournalDetail.JournalType == EnumsHelper.GetKeyValue(JournalType.PaymentEntryBank))
                    {
                        transactionCustomEntity.EntryType = JournalType.PaymentEntryBank;
                        VMService.ModuleNavigationService.Ledger.CreateBankVoucher(transactionCustomEntity,
                            transactionCustomEntity.VoucherNo +
                            transactionCustomEntity.AccoutingCompanyDetails.CoyId + transactionCustomEntity.CallingView.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Opens the BI reports view in this screen's navigation context.
        /// </summary>
        private void ShipsureBINavigation()
        {
            VMService.ModuleNavigationService.DundasBINavigation.NavigateDundasBI(NavigationContext);
        }
        /// <summary>
        /// Company tile handler. It navigates only when the company id is present and
        /// IsNavigateVesselCostApprovalVisible is true. The preview carries status AwaitingApproval
        /// and type Invoice but no invoice or voucher id, so the target view opens at company
        /// level.
        /// </summary>
        private void ExecuteNavigateToCostApprovalModule(InvoiceCountResponseOverview invoiceCountResponseOverview)
        {
            if (invoiceCountResponseOverview != null && !string.IsNullOrWhiteSpace(invoiceCountResponseOverview.CoyID))
            {
                if (IsNavigateVesselCostApprovalVisible)
                {
                    EntityAccountingCompanyPreviewViewModel objNew = new EntityAccountingCompanyPreviewViewModel();
                    objNew.IsShowAllDepartment = true;
                    objNew.Status = EntityInvoiceApprovalStatus.AwaitingApproval;
                    objNew.AccountingCompanyId = invoiceCountResponseOverview.CoyID;
                    objNew.EntityCompanyName = invoiceCountResponseOverview.CoyName;
                    Dictionary<string, object> parameterList = new Dictionary<string, object>();
                    parameterList.Add("EntityAccountingCompanyPreview", objNew);
                    parameterList.Add("AwaitingApprovalInvoiceType", AwaitingApprovalInvoiceTypeEnum.Invoice);
                    VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(parameterList);
                }
            }
        }

        /// <summary>
        /// Builds the container menu holding two large text buttons, invoice search and PO search.
        /// SearchActions caches the container.
        /// </summary>
        private MenuItem GetSearchActions()
        {
            MenuItem moreActions = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();

            items.Add(new MenuItem("Invoice Search",
                            "Invoice Search",
                            "SearchGeometry",
                            new RelayCommand(SearchInvoice))
            { DisplaySize = DisplaySize.OnlyLargeWithText });
            items.Add(new MenuItem("PO Search",
                            "PO Search",
                            "SearchGeometry",
                            new RelayCommand(OrderSearch))
            { DisplaySize = DisplaySize.OnlyLargeWithText });

            if (items.Any())
            {
                moreActions.Items.AddRange(items);
            }
            return moreActions;
        }
        private void OrderSearch()
        {
            VMService.ModuleNavigationService.Common.NavigateToEntityOrderSearchDialogView(NavigationContext);
        }


        private void SearchInvoice()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateEntityInvoiceSearchView();
        }

        /// <summary>
        /// Builds a container with one Accounts Payable button; AccountsPayableAction caches it.
        /// </summary>
        private MenuItem GetAccountsPayableAction()
        {
            MenuItem moreActions = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();
            items.Add(new MenuItem("Accounts Payable",
                            "Accounts Payable",
                             "AccountsPayableGeometry",
                            new RelayCommand(NavigateToAccountsPayable))
            { DisplaySize = DisplaySize.OnlyLargeWithText });
            if (items.Any())
            {
                moreActions.Items.AddRange(items);
            }
            return moreActions;
        }

        private void NavigateToAccountsPayable()
        {
            // The payable accounts view is opened with an empty string argument.
            VMService.ModuleNavigationService.AccountsPayable.CreateEntityPayableAccounts(string.Empty);
        }

        /// <summary>
        /// Builds a container with one cost approval button; CostApprovalAction caches it.
        /// </summary>
        private MenuItem GetVesselCostApprovalAction()
        {
            MenuItem moreActions = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();
            items.Add(new MenuItem("Entity Cost Approval",
                            "Entity Cost Approval",
                             "InvoiceManagementGeometry",
                            new RelayCommand(NavigateToCostApproval))
            { DisplaySize = DisplaySize.OnlyLargeWithText });
            if (items.Any())
            {
                moreActions.Items.AddRange(items);
            }
            return moreActions;
        }
        private void NavigateToCostApproval()
        {
            // Calls invoice management with no parameter list, so unlike the row and tile handlers
            // no company or status is preset.
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement();
        }

        /// <summary>
        /// Builds a container with one ledger button; LedgerAction caches it.
        /// </summary>
        private MenuItem GetLedgerAction()
        {
            MenuItem moreActions = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();

            items.Add(new MenuItem("Entity General Ledger",
                             "Entity General Ledger",
                             "LedgerGeometry",
                            new RelayCommand(NavigateToVesselLedger))
            { DisplaySize = DisplaySize.OnlyLargeWithText }); ;
            if (items.Any())
            {
                moreActions.Items.AddRange(items);
            }
            return moreActions;
        }

        private void NavigateToVesselLedger()
        {
            VMService.ModuleNavigationService.Ledger.TransactionEntityAccountLedgerNavigation();
        }

        /// <summary>
        /// The third security key decides whether the single BI item is added. The container is
        /// returned either way, so without permission the menu exists but holds no items.
        /// </summary>
        private MenuItem GetShipsureBI()
        {
            MenuItem moreActions = new MenuItem()
            {
                DisplaySize = DisplaySize.OnlyLargeWithText
            };
            if (VMService.ModuleService.GetSecurityKey("EntityO2CDashboard", "BA9189FC-844F-4A14-AF26-00D2EF441791").Permission)
            {
                MenuItem item = new MenuItem("ShipSure BI", "Navigate to ShipSure Business Intelligence reports", new ResourceIcon("ArrowRightGeometry"), new RelayCommand(ShipsureBINavigation))
                {
                    DisplaySize = DisplaySize.OnlyLargeWithText
                };
                moreActions.Items.Add(item);
            }
            return moreActions;
        }


        private MenuItem _actions;
        /// <summary>
        /// Built on first read by GetAction and cached until Cleanup nulls the field.
        /// </summary>
        public MenuItem Actions
        {
            get
            {
                if (_actions == null)
                {
                    _actions = GetAction();
                }
                return _actions;
            }
        }

        /// <summary>
        /// Holds a single Refresh button bound to ExecuteRefresh.
        /// </summary>
        private MenuItem GetAction()
        {
            MenuItem moreActions = new MenuItem();


            MenuItem menu = new MenuItem("Refresh", "Refresh", "RefreshGeometry", new RelayCommand(ExecuteRefresh))
            {
                DisplaySize = DisplaySize.OnlyLargeWithText
            };
            moreActions.Items.Add(menu);
            return moreActions;

        }
        /// <summary>
        /// Reruns only LoadData. Unlike Refresh, it does not rebuild the side filter or read the
        /// user again, so the current _menuItem and _userId are kept.
        /// </summary>
        async void ExecuteRefresh()
        {
            await LoadData();
        }
        #endregion
        #region Bools
        //To Identity whether to show At entity level/all level
        bool _isShowAllLevel = false;
        /// <summary>
        /// Set returns true only when the value actually changes, so assigning the same value does
        /// not reload. A change reloads, with the new value copied into the shared request by
        /// SetInputParameter and into the sales quote request.
        /// </summary>
        public bool IsShowAllLevel
        {
            get { return _isShowAllLevel; }
            set
            {
                if (Set(() => IsShowAllLevel, ref _isShowAllLevel, value))
                {
                    ExecuteRefresh();
                }
            }
        }

        #endregion
        #region ViewModels
        /// <summary>
        /// _userId comes from GetUserData and is null until that succeeds. _menuItem is the current
        /// filter choice, and _invoiceRequestParameters is rebuilt by SetInputParameter and then
        /// adjusted per tile in GetInvoiceDetails.
        /// </summary>
        private string _userId;
        private UserMenuItem _menuItem;
        InvoiceRequestParameters _invoiceRequestParameters;

        /// <summary>
        /// Brackets the current-user read with AddIsBusy and RemoveIsBusy. On cancellation or a
        /// null user, _userId keeps its previous value.
        /// </summary>
        private async Task GetUserData()
        {
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            try
            {
                User user = await VMService.UserSessionData.GetCurrentUser();
                if (user != null)
                {
                    _userId = user.UserId;
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Builds a new request on each call, so flags set per tile on the previous one are
        /// dropped. MenuItemType is the enum's description text, and Identifier is copied to both
        /// Identifier and CoyId. IsShowAllAwaitingApproval is set only when a menu item exists.
        /// </summary>
        void SetInputParameter()
        {
            var inputPara = new InvoiceRequestParameters();
            inputPara.UserIdentifier = _userId;
            if (_menuItem != null)
            {
                inputPara.MenuItemType = _menuItem.UserMenuItemType.GetDescription();
                inputPara.Identifier = _menuItem.Identifier;
                inputPara.CoyId = _menuItem.Identifier;
                inputPara.IsShowAllAwaitingApproval= IsShowAllLevel;
            }
            _invoiceRequestParameters = inputPara;
        }
        /// <summary>
        /// Reloads the tile counts for the current filter. It clears all tile selections, rebuilds
        /// the request, and runs the invoice count, sales quote count and module list calls
        /// together under one busy marker. It then merges whatever succeeded into CountDetail.
        /// Failures are swallowed, so the screen always ends with a CountDetail instance.
        /// </summary>
        private async Task LoadData()
        {
            // All seven tile flags are cleared so no tile stays highlighted over the new counts.
            // GetInvoiceStatus then falls back to All.
            IsAwaitingApprovalSalesOrderInvoicesSelected =
                IsDisputedInvoiceSelected =
                IsSalesCreditNoteAwaitingApprovalSelected =
                IsSalesCreditNoteApprovedSelected =
                IsSalesInvoiceAwaitingApprovalSelected =
                IsSalesInvoiceApprovedSelected =IsUnallocatedPaymentSelected= false;
            SelectedPendingActitvityDetailFlag = null;
            SelectedGLVoucherFlag = null;
            // The request must be rebuilt before GetInvoiceCount starts, because that call reads
            // _invoiceRequestParameters.
            SetInputParameter();
            CountDetail = new SeniorMgmtEntityInvoiceCountResponse();
            Task<SeniorMgmtEntityInvoiceCountResponse> seniorMgmtEntityInvoiceCountResult = null;
            Task<DashboardSalesQuoteCountResponse> salesOrderCount = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // The three calls run in parallel. Their tasks are captured in locals inside the
                // call, so finally can check each one's outcome even when WhenAll throws. The
                // module list call receives no token.
                await Task.WhenAll(
                    seniorMgmtEntityInvoiceCountResult = GetInvoiceCount(token),
                     salesOrderCount = GetAwaitingApprovalSalesOrderCount(token),
                GetModulesListAsync());
            }
            catch (Exception)
            { }
            finally
            {
                if (seniorMgmtEntityInvoiceCountResult != null && seniorMgmtEntityInvoiceCountResult.Status == TaskStatus.RanToCompletion)
                {
                    // Result is only read after WhenAll has finished, and only when the task
                    // completed successfully, so it neither blocks nor rethrows.
                    CountDetail = seniorMgmtEntityInvoiceCountResult.Result;
                }
                // The sales quote task catches every exception itself. When it completes, its
                // count and USD total overwrite those fields on CountDetail, which is still the
                // empty instance if the invoice count failed.
                if (salesOrderCount != null && salesOrderCount.Status == TaskStatus.RanToCompletion)
                {
                    CountDetail.AwaitingApprovalSalesOrderCount = salesOrderCount.Result.Count;
                    CountDetail.AwaitingApprovalSalesOrderTotalAmountUSD = salesOrderCount.Result.AmountUSD;

                }
                // Evaluated after the module list call has finished or failed. Without a loaded
                // list the access flag is false.
                IsSalesInvoiceModuleAccess = CheckIfModuleIsAssigned("SalesInvoicing");
                // Raised explicitly because writing fields on CountDetail does not change the
                // property's reference, so Set would raise nothing.
                RaisePropertyChanged(() => CountDetail);
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reads _menuItem.Identifier before the try, so _menuItem must be set first. Any exception
        /// from the service is swallowed and a new, empty response is returned.
        /// </summary>
        private async Task<DashboardSalesQuoteCountResponse> GetAwaitingApprovalSalesOrderCount(CancellationToken token)
        {
            var salesOrderCount = new DashboardSalesQuoteCountResponse();
            var request = new DashboardSalesQuoteDetailsRequest();
            request.UserId = _userId;
            request.CoyId = _menuItem.Identifier;
            request.IsShowAll = IsShowAllLevel;
            try
            {
                salesOrderCount = await VMService.DataService.SalesOrderServiceCoreAPI.GetDashboardSalesQuoteCount(request, token);
            }
            catch (Exception)
            {

            }
            finally
            {
            }
            return salesOrderCount;
        }

        /// <summary>
        /// Only cancellation is swallowed, returning a new, empty response. Any other error faults
        /// the task, and LoadData detects that through the task status.
        /// </summary>
        private async Task<SeniorMgmtEntityInvoiceCountResponse> GetInvoiceCount(CancellationToken token)
        {
            var result = new SeniorMgmtEntityInvoiceCountResponse();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetEntityO2CCountSummary(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
            }
            return result;
        }
        #endregion
        /// <summary>
        /// Handles a click on a detail tile. The command parameter must be a List&lt;object&gt;
        /// whose first item is an OverviewLandingPageEnum; any other parameter type throws at the
        /// cast. Each handled case toggles its own flag and clears the other six, so a second click
        /// on the same tile deselects it. The fetch runs only when the flag ends up true, and the
        /// header is then set from SalesInvoices' current count.
        /// </summary>
        private async void GetInvoiceDetails(object selectedItem)
        {
            // A fresh request is built first, so each case starts from the current filter with
            // default flags.
            SetInputParameter();
            // Any previous InvoiceDetails child is cleaned up and dropped through the field
            // directly, without a change notification.
            if (_invoiceDetails != null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }
            if (selectedItem != null)
            {
                // For example, a list whose first item is SalesInvoiceAwaitingApproval selects
                // that case below and loads the awaiting approval invoices.
                List<object> items = (List<object>)selectedItem;
                if (items != null && items.Any())
                {
                    SelectedInvoiceStatusFlag = (OverviewLandingPageEnum)items[0];
                    SelectedGLVoucherFlag = null;
                    SelectedPendingActitvityDetailFlag = null;
                    switch (SelectedInvoiceStatusFlag)
                    {
                        case OverviewLandingPageEnum.DisputeInvoice:
                            {
                                // When the toggle leaves this flag false, no fetch runs;
                                // SalesInvoices keeps the rows it already holds, and the header
                                // counts them.
                                IsDisputedInvoiceSelected = !IsDisputedInvoiceSelected;
                                IsSalesCreditNoteApprovedSelected =
                                IsSalesInvoiceApprovedSelected =
                                IsSalesCreditNoteAwaitingApprovalSelected =
                                IsSalesInvoiceAwaitingApprovalSelected =
                                IsUnallocatedPaymentSelected =
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                if (IsDisputedInvoiceSelected)
                                {
                                    await GetSalesInvoicesDisputed();
                                }
                                SelectedItemHeader = string.Format("Invoice - Disputed ({0})", SalesInvoices != null ? SalesInvoices.Count() : 0);
                                break;
                            }
                        case OverviewLandingPageEnum.SalesInvoiceAwaitingApproval:
                            {
                                IsSalesInvoiceAwaitingApprovalSelected = !IsSalesInvoiceAwaitingApprovalSelected;
                                IsSalesCreditNoteApprovedSelected =
                                IsSalesInvoiceApprovedSelected =
                                IsDisputedInvoiceSelected =
                                IsSalesCreditNoteAwaitingApprovalSelected =
                                IsUnallocatedPaymentSelected =
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                // IsCreditNote is false here and true in the two credit note
                                // cases, which lets the same detail services return either
                                // invoices or credit notes.
                                _invoiceRequestParameters.IsCreditNote = false;
                                if (IsSalesInvoiceAwaitingApprovalSelected)
                                {
                                    await GetSalesInvoicesAwaitingApproval();
                                }
                                SelectedItemHeader = string.Format("Sales Invoice - Awaiting Approval ({0})", SalesInvoices != null ? SalesInvoices.Count() : 0);
                                break;
                            }
                        case OverviewLandingPageEnum.SalesInvoiceApproved:
                            {
                                IsSalesInvoiceApprovedSelected = !IsSalesInvoiceApprovedSelected;
                                IsSalesCreditNoteApprovedSelected =
                                IsDisputedInvoiceSelected =
                                IsSalesCreditNoteAwaitingApprovalSelected =
                                IsSalesInvoiceAwaitingApprovalSelected =
                                IsUnallocatedPaymentSelected =
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                if (IsSalesInvoiceApprovedSelected)
                                {
                                    await GetSalesInvoicesApproved();
                                }
                                SelectedItemHeader = SelectedItemHeader = string.Format("Sales Invoice - Approved ({0})", SalesInvoices != null ? SalesInvoices.Count() : 0);
                                break;
                            }
                        case OverviewLandingPageEnum.SalesCreditNoteAwaitingApproval:
                            {
                                IsSalesCreditNoteAwaitingApprovalSelected = !IsSalesCreditNoteAwaitingApprovalSelected;
                                IsSalesCreditNoteApprovedSelected =
                                IsSalesInvoiceApprovedSelected =
                                IsDisputedInvoiceSelected =
                                IsSalesInvoiceAwaitingApprovalSelected =
                                IsUnallocatedPaymentSelected =
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                // The credit note loader calls the same service as the invoice
                                // loader; this flag is what makes it return credit notes.
                                _invoiceRequestParameters.IsCreditNote = true;
                                if (IsSalesCreditNoteAwaitingApprovalSelected)
                                {
                                    await GetSalesCreditNoteAwaitingApproval();
                                }
                                SelectedItemHeader = string.Format("Sales Credit Note - Awaiting Approval ({0})", SalesInvoices != null ? SalesInvoices.Count() : 0);
                                break;
                            }
                        case OverviewLandingPageEnum.SalesCreditNoteApproved:
                            {
                                IsSalesCreditNoteApprovedSelected = !IsSalesCreditNoteApprovedSelected;
                                IsSalesInvoiceApprovedSelected =
                                IsDisputedInvoiceSelected =
                                IsSalesCreditNoteAwaitingApprovalSelected =
                                IsSalesInvoiceAwaitingApprovalSelected =
                                IsUnallocatedPaymentSelected =
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                _invoiceRequestParameters.IsCreditNote = true;
                                if (IsSalesCreditNoteApprovedSelected)
                                {
                                    // Approved credit notes reuse the approved invoice loader, and
                                    // only IsCreditNote on the request differs from the approved
                                    // invoice case.
                                    await GetSalesInvoicesApproved();
                                }
                                SelectedItemHeader = string.Format("Sales Credit Note - Approved ({0})", SalesInvoices != null ? SalesInvoices.Count() : 0);
                                break;
                            }
                        case OverviewLandingPageEnum.UnallocatedPayment:
                            {
                                IsUnallocatedPaymentSelected = !IsUnallocatedPaymentSelected;
                                IsSalesCreditNoteApprovedSelected =
                                IsSalesInvoiceApprovedSelected =
                                IsDisputedInvoiceSelected =
                                IsSalesCreditNoteAwaitingApprovalSelected =
                                IsSalesInvoiceAwaitingApprovalSelected =
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                if (IsUnallocatedPaymentSelected)
                                {
                                    await GetUnallocatedPaymentDetail();
                                }
                                SelectedItemHeader = string.Format("Unallocated Payment ({0})", SalesInvoices != null ? SalesInvoices.Count() : 0);
                                break;
                            }
                        // These two values leave every flag, the list and the header unchanged.
                        case OverviewLandingPageEnum.NonPOCreditNoteAwaitingApproval:
                        case OverviewLandingPageEnum.POCreditNoteAwaitingApproval:
                            break;
                        case OverviewLandingPageEnum.AwaitingApprovalSalesOrderInvoices:
                            {
                                IsAwaitingApprovalSalesOrderInvoicesSelected = !IsAwaitingApprovalSalesOrderInvoicesSelected;
                                IsSalesCreditNoteApprovedSelected =
                                IsSalesInvoiceApprovedSelected =
                                IsDisputedInvoiceSelected =
                                IsSalesCreditNoteAwaitingApprovalSelected =
                                IsSalesInvoiceAwaitingApprovalSelected =
                                IsUnallocatedPaymentSelected =
                                false;
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                if (IsAwaitingApprovalSalesOrderInvoicesSelected)
                                {
                                    // The sales quote collection loads itself. It gets its own
                                    // request built from the same user, company and show-all
                                    // values, and its completion handler fills SalesInvoices
                                    // later.
                                    AwaitingApprovalSalesOrderInvoices.DashboardSalesQuoteRequest = new DashboardSalesQuoteDetailsRequest()
                                    {
                                        UserId = _userId,
                                        CoyId = _menuItem.Identifier,
                                        IsShowAll = IsShowAllLevel
                                    };
                                    AwaitingApprovalSalesOrderInvoices.Refresh();
                                    if (SalesInvoices == null)
                                    {
                                        SalesInvoices = new SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel>();
                                    }
                                    // The list is emptied now so rows from the previous tile do
                                    // not remain while the collection loads. The header set below
                                    // counts SalesInvoices at that moment, and
                                    // AwaitingApprovalRefreshComplete later rewrites it with the
                                    // collection's count.
                                    SalesInvoices.Reset();
                                }
                                SelectedItemHeader = string.Format("Sales Quote - Awaiting Approval ({0})", SalesInvoices != null ? SalesInvoices.Count() : 0);
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every refresh of the sales quote collection, not only on those started by the
        /// tile. It empties SalesInvoices and copies each non-null quote into a sales invoice row,
        /// mapping Currency to Curr; a null collection yields no rows. The header counts the
        /// collection's own items.
        /// </summary>
        private void AwaitingApprovalRefreshComplete()
        {
            if (SalesInvoices == null)
            {
                SalesInvoices = new SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel>();
            }
            SalesInvoices.Reset();
            var so = AwaitingApprovalSalesOrderInvoices?.Where(x => x != null).Select(x => new EntitySrMgmtSalesInvoiceDetailViewModel()
            {
                CoyId = x.CoyId,
                OrderNo = x.OrderNo,
                QuotationName = x.QuotationName,
                CustomerName = x.CustomerName,
                Curr = x.Currency,
                TotalAmount = x.TotalAmount,
                TotalAmountUSD=x.TotalAmountUSD,
                SalesInvoiceAuthLevel=x.SalesInvoiceAuthLevel,
                ProjectCode=x.ProjectCode,
                ProjectDescription = x.ProjectDescription,
            }) ?? Enumerable.Empty<EntitySrMgmtSalesInvoiceDetailViewModel>();
            SalesInvoices.AddRange(so);
            SelectedItemHeader = string.Format("Sales Quote - Awaiting Approval ({0})", AwaitingApprovalSalesOrderInvoices != null ? AwaitingApprovalSalesOrderInvoices.Count() : 0);

        }

        /// <summary>
        /// Relies on the caller having set IsCreditNote true on the request, since the service call
        /// matches the invoice loader's. Each row is marked as a credit note and its Amount is
        /// negated, for example 250 becomes -250, so credit notes show as negative amounts.
        /// </summary>
        private async Task GetSalesCreditNoteAwaitingApproval()
        {
            if (SalesInvoices == null)
            {
                SalesInvoices = new SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel>();
            }
            // The list is cleared before the call, so a cancelled call or an empty result leaves
            // the grid empty.
            SalesInvoices.Reset();
            var result = new List<EntitySrMgmtSalesInvoiceDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetSrMgmtEntitySalesInvoiceDetail(_invoiceRequestParameters, token);

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                result.ForEach(x =>
                {
                    x.IsCreditNote = true;
                    x.Amount = -1 * x.Amount;
                });
                SalesInvoices.AddRange(result);
            }
        }

        /// <summary>
        /// Loads unallocated payments and copies them field by field into the shared sales invoice
        /// row type, so they can sit in SalesInvoices. Cancellation or an empty result leaves the
        /// list empty.
        /// </summary>
        private async Task GetUnallocatedPaymentDetail()
        {
            if (SalesInvoices == null)
            {
                SalesInvoices = new SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel>();
            }
            SalesInvoices.Reset();
            var result = new List<EntityO2CUnallocatedPaymentDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetO2CUnallocatedPaymentDetail(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                SalesInvoices.AddRange(result.Select(x => new EntitySrMgmtSalesInvoiceDetailViewModel()
                {
                    CoyId = x.CoyId,
                    CoyName = x.CoyName,
                    VoucherNo = x.VoucherNo,
                    DateSupInv = x.DateSupInv,
                    InvoiceNo = x.InvoiceNo,
                    Customer = x.Customer,
                    CustCoy = x.CustCoy,
                    Currency = x.Currency,
                    InvoiceAmount = x.InvoiceAmount,
                    OutstandingAmount = x.OutstandingAmount,
                    FunctionalAmount = x.FunctionalAmount,
                    ApType = x.ApType,
                    InvoiceStatus = x.InvoiceStatus
                }));
            }
        }
        /// <summary>
        /// Serves both approved tiles, and the request's IsCreditNote decides which. InvId is
        /// copied into both InvId and InvoiceId, the latter being what NavigateSalesInvoice
        /// requires. A null IsCreditNote becomes false.
        /// </summary>
        private async Task GetSalesInvoicesApproved()
        {
            if (SalesInvoices == null)
            {
                SalesInvoices = new SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel>();
            }
            SalesInvoices.Reset();
            var result = new List<EntityO2CSalesInvoiceApprovedDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetO2CEntitySalesInvoiceCreditNoteApprovedDetail(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                SalesInvoices.AddRange(result.Select(x => new EntitySrMgmtSalesInvoiceDetailViewModel()
                {
                    CoyId = x.CoyId,
                    CoyName = x.CoyName,
                    InvId = x.InvId,
                    InvoiceId = x.InvId,
                    SrcCmpId = x.SrcCmpId,
                    DstCmpId = x.DstCmpId,
                    CmpName = x.CmpName,
                    Amount = x.Amount,
                    AmountUSD = x.AmountUSD,
                    CurId = x.CurId,
                    IsCreditNote = x.IsCreditNote.GetValueOrDefault(),
                    InvoiceDate = x.InvoiceDate,
                    Attribute = x.Attribute,
                    DepId = x.DepId,
                    DepName = x.DepName,
                    Note = x.Note,
                    PaymentTerm = x.PaymentTerm
                }));
            }
        }

        /// <summary>
        /// Rows already have the shared type, so they are added as returned, with no mapping or
        /// sign change.
        /// </summary>
        private async Task GetSalesInvoicesAwaitingApproval()
        {
            if (SalesInvoices == null)
            {
                SalesInvoices = new SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel>();
            }
            SalesInvoices.Reset();
            var result = new List<EntitySrMgmtSalesInvoiceDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetSrMgmtEntitySalesInvoiceDetail(_invoiceRequestParameters, token);

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                SalesInvoices.AddRange(result);
            }
        }
        /// <summary>
        /// Maps disputed invoice rows into the shared type. InvoiceVoucherNumber and CoyId are
        /// copied, which ExecuteNavigateCostApprovalByVoucher needs to open a row.
        /// </summary>
        private async Task GetSalesInvoicesDisputed()
        {
            if (SalesInvoices == null)
            {
                SalesInvoices = new SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel>();
            }
            SalesInvoices.Reset();
            var result = new List<EntityO2CDisputedInvoiceDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetO2CEntityDisputedInvoiceDetail(_invoiceRequestParameters, token);

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                SalesInvoices.AddRange(result.Select(x => new EntitySrMgmtSalesInvoiceDetailViewModel()
                {
                    CoyId = x.CoyId,
                    CoyName = x.CoyName,
                    CmpId = x.CmpId,
                    SupplierCompanyName = x.SupplierCompanyName,
                    SupplierCompanyPriorityType = x.SupplierCompanyPriorityType,
                    SupplierCompanyPriorityTypeName = x.SupplierCompanyPriorityTypeName,
                    InhId = x.InhId,
                    InhStatus = x.InhStatus,
                    InvoiceSupplyDate = x.InvoiceSupplyDate,
                    InvoiceDueDate = x.InvoiceDueDate,
                    InvoiceCurId = x.InvoiceCurId,
                    InvoiceAmount = x.InvoiceAmount,
                    InvoiceAmountUSD = x.InvoiceAmountUSD,
                    InvoiceVoucherNumber = x.InvoiceVoucherNumber,
                    InvoiceSupplierRefNumber = x.InvoiceSupplierRefNumber,
                    AstId = x.AstId,
                }));
            }
        }
        /// <summary>
        /// Opens the sales order view using the AccountingCompanyId and OrderNumber keys. Rows from
        /// the sales quote tile get OrderNo from AwaitingApprovalRefreshComplete; rows without it
        /// or without a company id do nothing.
        /// </summary>
        private void NavigateSalesOrder(EntitySrMgmtSalesInvoiceDetailViewModel orderItem)
        {
            if(orderItem != null && !string.IsNullOrWhiteSpace(orderItem.CoyId) && !string.IsNullOrWhiteSpace(orderItem.OrderNo))
            {
                Dictionary<string, object> parameterList = new Dictionary<string, object>();
                parameterList.Add("AccountingCompanyId", orderItem.CoyId);
                parameterList.Add("OrderNumber", orderItem.OrderNo);
                VMService.ModuleNavigationService.SalesInvoicing.EntitySalesOrderNavItemView(parameterList);
            }
        }
        /// <summary>
        /// Stores the module list for CheckIfModuleIsAssigned. On cancellation _moduleList keeps
        /// its previous value, and other errors fault the task, which LoadData swallows.
        /// </summary>
        private async Task GetModulesListAsync()
        {
            try
            {
                _moduleList = await VMService.ModuleService.GetModules();
            }
            catch (OperationCanceledException)
            {
            }

        }

        /// <summary>
        /// Uses an exact, case-sensitive match on ModuleName. Returns false when either the name or
        /// the list is null.
        /// </summary>
        private bool CheckIfModuleIsAssigned(string ModuleName)
        {
            bool IsAssigned = false;
            if (ModuleName != null && _moduleList != null)
            {
                IsAssigned = _moduleList != null && _moduleList.Any(x => x.ModuleName == ModuleName);
            }
            return IsAssigned;
        }
        /// <summary>
        /// Calls Cleanup on and releases the counts, the side filter, the selected item, the detail
        /// child and the cached menus, and clears the count list. It also nulls the two nullable
        /// flags, the sales quote collection reference and three command fields. The lazy getters
        /// would build new commands if read again, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (CountDetail != null)
            {
                CountDetail.Cleanup();
                CountDetail = null;
            }
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }

            if (_invoiceDetails != null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }
            if (_invoiceCountList != null)
            {
                _invoiceCountList.Clear();
                _invoiceCountList = null;
            }
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (_searchActions != null)
            {
                _searchActions.Cleanup();
                _searchActions = null;
            }
            if (_accountsPayableAction != null)
            {
                _accountsPayableAction.Cleanup();
                _accountsPayableAction = null;
            }
            if (_costApprovalAction != null)
            {
                _costApprovalAction.Cleanup();
                _costApprovalAction = null;
            }
            if (_ledgerAction != null)
            {
                _ledgerAction.Cleanup();
                _ledgerAction = null;
            }
            if (_selectedGlVoucherFlag != null)
            {
                _selectedGlVoucherFlag = null;
            }
            if (_selectedPendingActitvityDetailFlag != null)
            {
                _selectedPendingActitvityDetailFlag = null;
            }
            if (_awaitingApprovalSalesOrderInvoices != null)
            {
                _awaitingApprovalSalesOrderInvoices = null;
            }
            _getInvoiceDetailsCommand = null;
            _navigateToCostApprovalModuleCommand = null;
            _navigateSalesOrderCommand = null;
            base.Cleanup();
        }
        #region Parameters
        /// <summary>
        /// Set in the constructor and again in Refresh from the first security key. It gates
        /// ExecuteNavigateToCostApprovalModule as well as the button's visibility.
        /// </summary>
        public bool IsNavigateVesselCostApprovalVisible
        {
            get { return _isNavigateVesselCostApprovalVisible; }
            set { Set(() => IsNavigateVesselCostApprovalVisible, ref _isNavigateVesselCostApprovalVisible, value); }
        }
        private bool _isNavigateVesselCostApprovalVisible;

        /// <summary>
        /// Replaced on each Refresh. EntityCoyChanged and the tree handler read it behind null
        /// checks.
        /// </summary>
        public EntitySideNavigationTreeViewModel SideListFilter
        {
            get { return _sideListFilter; }
            set { Set(() => SideListFilter, ref _sideListFilter, value); }
        }
        private EntitySideNavigationTreeViewModel _sideListFilter;

        /// <summary>
        /// The header for the current filter choice. It holds the lookup's name and id, the tree
        /// item's name, or the enum name set in Refresh.
        /// </summary>
        public string SelectedItemDisplayText
        {
            get { return _selectedItemDisplayText; }
            set { Set(() => SelectedItemDisplayText, ref _selectedItemDisplayText, value); }
        }
        private string _selectedItemDisplayText;

        public int ListTotalCount
        {
            get { return _listTotalCount; }
            set { Set(() => ListTotalCount, ref _listTotalCount, value); }
        }
        private int _listTotalCount;

        public InvoiceCountResponseOverview SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }
        private InvoiceCountResponseOverview _selectedVessel;



        /// <summary>
        /// The last tile value passed to GetInvoiceDetails. LoadData does not clear it, unlike the
        /// two flags below.
        /// </summary>
        public OverviewLandingPageEnum? SelectedInvoiceStatusFlag
        {
            get { return _selectedInvoiceStatusFlag; }
            set { Set(() => SelectedInvoiceStatusFlag, ref _selectedInvoiceStatusFlag, value); }
        }
        private OverviewLandingPageEnum? _selectedInvoiceStatusFlag;

        public EntityInvoiceOverviewDetailViewModel InvoiceDetails
        {
            get { return _invoiceDetails; }
            set { Set(() => InvoiceDetails, ref _invoiceDetails, value); }
        }
        private EntityInvoiceOverviewDetailViewModel _invoiceDetails;

        public string SelectedItemHeader
        {
            get { return _selectedItemHeader; }
            set { Set(() => SelectedItemHeader, ref _selectedItemHeader, value); }
        }
        private string _selectedItemHeader;
        #endregion
        #region LandingPageDashboards

        /// <summary>
        /// Cleared both by LoadData and by each tile click in GetInvoiceDetails.
        /// </summary>
        public OverviewLandingPageEnum? SelectedGLVoucherFlag
        {
            get { return _selectedGlVoucherFlag; }
            set { Set(() => SelectedGLVoucherFlag, ref _selectedGlVoucherFlag, value); }
        }
        OverviewLandingPageEnum? _selectedGlVoucherFlag;

        /// <summary>
        /// Cleared in the same two places as SelectedGLVoucherFlag.
        /// </summary>
        public PeriodEndProcessOverviewEnum? SelectedPendingActitvityDetailFlag
        {
            get { return _selectedPendingActitvityDetailFlag; }
            set { Set(() => SelectedPendingActitvityDetailFlag, ref _selectedPendingActitvityDetailFlag, value); }
        }
        PeriodEndProcessOverviewEnum? _selectedPendingActitvityDetailFlag;

        #endregion
        #region For bill items and orders
        private MenuItem _searchActions;
        private MenuItem _accountsPayableAction;
        private MenuItem _costApprovalAction;
        private MenuItem _ledgerAction;

        /// <summary>
        /// Built on first read and reused until Cleanup nulls its field; the same pattern holds for
        /// the three menus below.
        /// </summary>
        public MenuItem SearchActions
        {
            get
            {
                if (_searchActions == null)
                {
                    _searchActions = GetSearchActions();
                }
                return _searchActions;
            }
        }
        public MenuItem AccountsPayableAction
        {
            get
            {
                if (_accountsPayableAction == null)
                {
                    _accountsPayableAction = GetAccountsPayableAction();
                }
                return _accountsPayableAction;
            }
        }
        public MenuItem CostApprovalAction
        {
            get
            {
                if (_costApprovalAction == null)
                {
                    _costApprovalAction = GetVesselCostApprovalAction();
                }
                return _costApprovalAction;
            }
        }
        public MenuItem LedgerAction
        {
            get
            {
                if (_ledgerAction == null)
                {
                    _ledgerAction = GetLedgerAction();
                }
                return _ledgerAction;
            }
        }

        AvailableDashboardsMenuViewModel _dashboard;

        /// <summary>
        /// Assigned once in the constructor; nothing else here replaces it.
        /// </summary>
        public AvailableDashboardsMenuViewModel Dashboard
        {
            get { return _dashboard; }
            set { Set(() => Dashboard, ref _dashboard, value); }
        }
        /// <summary>
        /// Created in the constructor with its completion event already hooked. Assigning a
        /// different instance through this setter does not subscribe
        /// AwaitingApprovalRefreshComplete, so that instance's refreshes would not reach
        /// SalesInvoices.
        /// </summary>
        public EntOC2SalesOrderDetailsCollectionViewModel AwaitingApprovalSalesOrderInvoices
        {
            get { return _awaitingApprovalSalesOrderInvoices; }
            set { Set(() => AwaitingApprovalSalesOrderInvoices, ref _awaitingApprovalSalesOrderInvoices, value); }
        }
        EntOC2SalesOrderDetailsCollectionViewModel _awaitingApprovalSalesOrderInvoices;
        /// <summary>
        /// Recomputed at the end of every LoadData from the module list, by looking for the
        /// SalesInvoicing module.
        /// </summary>
        public bool IsSalesInvoiceModuleAccess
        {
            get { return _isSalesInvoiceModuleAccess; }
            set { Set(() => IsSalesInvoiceModuleAccess, ref _isSalesInvoiceModuleAccess, value); }
        }
        private bool _isSalesInvoiceModuleAccess;


        private RelayCommand<object> _getInvoiceDetailsCommand;
        /// <summary>
        /// Created on first read. Cleanup nulls the field, so a later read creates a new command
        /// bound to the same handler.
        /// </summary>
        public RelayCommand<object> GetInvoiceDetailsCommand
        {
            get
            {
                return _getInvoiceDetailsCommand ?? (_getInvoiceDetailsCommand = new RelayCommand<object>(GetInvoiceDetails));
            }
        }

        private RelayCommand<EntitySrMgmtPurchaseOrderDetailViewModel> _navigateOrderCommand;
        /// <summary>
        /// Row command created once and cached. Its handler ignores null rows and rows missing
        /// either id.
        /// </summary>
        public RelayCommand<EntitySrMgmtPurchaseOrderDetailViewModel> NavigateOrderCommand
        {
            get
            {
                return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<EntitySrMgmtPurchaseOrderDetailViewModel>(NavigateOrder));
            }
        }

        private RelayCommand<EntitySrMgmtPOInvoiceDetailViewModel> _navigatePOInvoiceCommand;
        /// <summary>
        /// Cached like the other row commands. The handler needs both EicId and CoyId on the row.
        /// </summary>
        public RelayCommand<EntitySrMgmtPOInvoiceDetailViewModel> NavigatePOInvoiceCommand
        {
            get
            {
                return _navigatePOInvoiceCommand ?? (_navigatePOInvoiceCommand = new RelayCommand<EntitySrMgmtPOInvoiceDetailViewModel>(NavigatePOInvoice));
            }
        }

        private RelayCommand<EntitySrMgmtSalesInvoiceDetailViewModel> _navigateSalesInvoiceCommand;
        /// <summary>
        /// Cached row command. The handler's target status depends on the tile flags at the moment
        /// of the click.
        /// </summary>
        public RelayCommand<EntitySrMgmtSalesInvoiceDetailViewModel> NavigateSalesInvoiceCommand
        {
            get
            {
                return _navigateSalesInvoiceCommand ?? (_navigateSalesInvoiceCommand = new RelayCommand<EntitySrMgmtSalesInvoiceDetailViewModel>(NavigateSalesInvoice));
            }
        }

        private RelayCommand<EntitySrMgmtJournalDetailViewModel> _navigateToLedgerByVoucherCommand;
        /// <summary>
        /// Cached row command. Its async handler returns before the company lookup finishes, so the
        /// ledger view opens later or not at all.
        /// </summary>
        public RelayCommand<EntitySrMgmtJournalDetailViewModel> NavigateToLedgerByVoucherCommand
        {
            get
            {
                return _navigateToLedgerByVoucherCommand ?? (_navigateToLedgerByVoucherCommand = new RelayCommand<EntitySrMgmtJournalDetailViewModel>(ExecuteNavigateToLedgerByVoucher));
            }
        }
        private RelayCommand<InvoiceCountResponseOverview> _navigateToCostApprovalModuleCommand;
        /// <summary>
        /// Tile command; Cleanup nulls it along with the invoice details and sales order commands.
        /// </summary>
        public RelayCommand<InvoiceCountResponseOverview> NavigateToCostApprovalModuleCommand
        {
            get
            {
                return _navigateToCostApprovalModuleCommand ?? (_navigateToCostApprovalModuleCommand = new RelayCommand<InvoiceCountResponseOverview>(ExecuteNavigateToCostApprovalModule));
            }
        }
        private RelayCommand<EntitySrMgmtSalesInvoiceDetailViewModel> _navigateCostApprovalByVoucherCommand;
        /// <summary>
        /// Cached row command for opening invoice management by voucher number.
        /// </summary>
        public RelayCommand<EntitySrMgmtSalesInvoiceDetailViewModel> NavigateCostApprovalByVoucherCommand
        {
            get
            {
                return _navigateCostApprovalByVoucherCommand ?? (_navigateCostApprovalByVoucherCommand = new RelayCommand<EntitySrMgmtSalesInvoiceDetailViewModel>(ExecuteNavigateCostApprovalByVoucher));
            }
        }

        private RelayCommand<EntitySrMgmtSalesInvoiceDetailViewModel> _navigateSalesOrderCommand;
        /// <summary>
        /// Cached row command for opening a sales order from a sales quote row.
        /// </summary>
        public RelayCommand<EntitySrMgmtSalesInvoiceDetailViewModel> NavigateSalesOrderCommand
        {
            get
            {
                return _navigateSalesOrderCommand ?? (_navigateSalesOrderCommand = new RelayCommand<EntitySrMgmtSalesInvoiceDetailViewModel>(NavigateSalesOrder));
            }
        }
        #endregion
    }
}

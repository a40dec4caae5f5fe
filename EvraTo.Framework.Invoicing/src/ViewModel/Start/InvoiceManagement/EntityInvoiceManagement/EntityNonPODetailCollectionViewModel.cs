/*
 * Lists the non-PO invoices awaiting approval for one accounting company in a paged, scrolling
 * grid, and runs the approval actions a user can take on the selected rows. Refresh first loads
 * the company's active state, the invoice header attributes and the user's maximum authorisation
 * levels, and only then calls the base refresh, which pulls pages through GetItems. Each selection
 * change runs EvaluateContextMenuOptions, which fills a per-action availability array that the
 * CanExecute methods read. Actions open dialogs through the navigation service, and messenger
 * callbacks reload the list and reselect the affected row. Export turns the bound grid into an
 * xlsx workbook.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Csv;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.Invoicing.ViewModel.Data.Enumerations;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement.SubViewModels;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Invoicing.ViewModel.Data;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
    public class EntityNonPODetailCollectionViewModel : BaseScrollCollection<EntityNonPOInvoiceForApprovalViewModel>
    {
        /// <summary>
        /// Gates most action CanExecute checks (CanShowInvoiceDetail and CanNavigateToPayroll
        /// ignore it). Refresh sets it to false for the AccountingCompany menu type and true
        /// otherwise. For DoneByMyDepartment, GetAccCompanyDetails then overwrites it with the
        /// company's inactive flag.
        /// </summary>
        private bool _isCoyActive;
        /// <summary>
        /// Table name passed to GetTableAttributesByName when loading the invoice header
        /// attributes.
        /// </summary>
        private const string _invoiceHeader = "InvoiceHdr";
        /// <summary>
        /// Attribute value loaded by GetAttributes and stays 0 until then. Every row view model is
        /// built with it, and CopyToCredit compares each row's Attribute against it.
        /// </summary>
        private long _createdInInvoiceApproval;
        /// <summary>
        /// Holds the thread culture that SetCulture replaced, so RestoreCulture can put it back. It
        /// is null when no switch happened.
        /// </summary>
        private CultureInfo _cultureToRestore;

        private string _entityCompanyName;
        private string ReportRequestId { get; set; }

        /// <summary>
        /// Reused across voucher lookups: GetLineDetailsListAsync clears it instead of replacing
        /// it, so bindings keep the same instance.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _lineDetailsList;
        public SpecialisedObservableCollection<Lookup> LineDetailsList
        {
            get { return _lineDetailsList; }
            set { Set(() => LineDetailsList, ref _lineDetailsList, value); }
        }

        /// <summary>
        /// Private copy of the constructor input that holds the current filter (company, department
        /// scope, status, menu type). GetItems builds every page request from it. It is null in the
        /// design-time constructor and after Cleanup, and GetItems then returns an empty result.
        /// </summary>
        private EntityAccountingCompanyPreviewViewModel _request;
        private string _accountingCompanyId;

        /// <summary>
        /// Built once in the constructor from the visibility flags. Changing a flag later does not
        /// add or remove items.
        /// </summary>
        private List<MenuItem> _contextMenu;

        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        private UserMenuItem _selectedMenuItem;

        private bool _isApproveActionVisible;

        public bool IsApproveActionVisible
        {
            get { return _isApproveActionVisible; }
            set { Set(() => IsApproveActionVisible, ref _isApproveActionVisible, value); }
        }

        private string _exportFileName;

        private bool _isShowAllDepartment = false;

        /// <summary>
        /// Set returns true only when the value actually changes, and only then is the new scope
        /// copied into _request. It does not reload by itself; the next GetItems call picks up the
        /// new scope.
        /// </summary>
        public bool IsShowAllDepartment
        {
            get { return _isShowAllDepartment; }
            set
            {
                if (Set(() => IsShowAllDepartment, ref _isShowAllDepartment, value))
                {
                    _request.IsShowAllDepartment = IsShowAllDepartment;
                }
            }
        }

        public string ExportFileName
        {
            get { return _exportFileName; }
            set { Set(() => ExportFileName, ref _exportFileName, value); }
        }

        public bool CanShowAllDepartment
        {
            get { return true; }
        }

        /// <summary>
        /// Grid captured by ExportNonPOInvoices. SetCulture reads its language and CreateWorkbook
        /// reads its columns and items.
        /// </summary>
        private VGridView _dataGrid = null;

        /// <summary>
        /// Filled by SetSelectedItemsAfterRefresh with only the entries that have a non-blank
        /// InvoiceHeaderId.
        /// </summary>
        private List<EntityApproveInvoiceViewModel> _nonApprovedInvoicesList;

        /// <summary>
        /// One slot per InvoiceManagementActionMenus value, indexed by casting the enum to int, so
        /// the enum values must stay within the array length. All slots start false, so the gated
        /// commands stay disabled until the first evaluation.
        /// </summary>
        private bool[] _isMenuOptionAvailable;

        /// <summary>
        /// Voucher from the constructor input. SetSelectedItem selects the matching row once after
        /// the first load and then clears it.
        /// </summary>
        private string _defaultSelectedVoucher;

        /// <summary>
        /// Visibility flags set from the security keys in SetControlRightsForNonPOInvoices.
        /// InitialiseContextMenu adds a menu item only for flags that are true at construction
        /// time.
        /// </summary>
        private bool _isAllocateAccountActionVisible;
        private bool _isEditInvoiceActionVisible;
        private bool _isCreateMemoActionVisible;
        private bool _isDisputeActionVisible;

        private bool _isResolveDisputeActionVisible;
        private bool _isChangeRoutingActionVisible;
        private bool _isMatchActionVisible;
        private bool _isDeleteActionVisible;
        /// <summary>
        /// SetControlRightsForNonPOInvoices sets neither this flag nor the payroll flag, so their
        /// menu items appear only if the flag is true when the constructor builds the menu.
        /// </summary>
        private bool _isCopyToCreditNoteActionVisible;

        private bool _isNavigateToPayrollActionVisible;

        public bool IsAllocateAccountActionVisible
        {
            get { return _isAllocateAccountActionVisible; }
            set { Set(() => IsAllocateAccountActionVisible, ref _isAllocateAccountActionVisible, value); }
        }

        public bool IsEditInvoiceActionVisible
        {
            get { return _isEditInvoiceActionVisible; }
            set { Set(() => IsEditInvoiceActionVisible, ref _isEditInvoiceActionVisible, value); }
        }

        public bool IsCreateMemoActionVisible
        {
            get { return _isCreateMemoActionVisible; }
            set { Set(() => IsCreateMemoActionVisible, ref _isCreateMemoActionVisible, value); }
        }

        public bool IsDisputeActionVisible
        {
            get { return _isDisputeActionVisible; }
            set { Set(() => IsDisputeActionVisible, ref _isDisputeActionVisible, value); }
        }

        public bool IsResolveDisputeActionVisible
        {
            get { return _isResolveDisputeActionVisible; }
            set { Set(() => IsResolveDisputeActionVisible, ref _isResolveDisputeActionVisible, value); }
        }

        public bool IsChangeRoutingActionVisible
        {
            get { return _isChangeRoutingActionVisible; }
            set { Set(() => IsChangeRoutingActionVisible, ref _isChangeRoutingActionVisible, value); }
        }

        public bool IsMatchActionVisible
        {
            get { return _isMatchActionVisible; }
            set { Set(() => IsMatchActionVisible, ref _isMatchActionVisible, value); }
        }

        public bool IsDeleteActionVisible
        {
            get { return _isDeleteActionVisible; }
            set { Set(() => IsDeleteActionVisible, ref _isDeleteActionVisible, value); }
        }

        public bool IsCopyToCreditNoteActionVisible
        {
            get { return _isCopyToCreditNoteActionVisible; }
            set { Set(() => IsCopyToCreditNoteActionVisible, ref _isCopyToCreditNoteActionVisible, value); }
        }

        public bool IsNavigateToPayrollActionVisible
        {
            get { return _isNavigateToPayrollActionVisible; }
            set { Set(() => IsNavigateToPayrollActionVisible, ref _isNavigateToPayrollActionVisible, value); }
        }

        /// <summary>
        /// Filled from its own security key alongside the visibility flags.
        /// </summary>
        private bool _canApproveAllDepartmentPermission;
        /// <summary>
        /// Highest authorisation levels the user holds for the invoice and credit-note workflows,
        /// loaded by Refresh and 0 until then. EvaluateContextMenuOptions compares them with each
        /// row's required level, and the approve dialog receives both.
        /// </summary>
        private int _usersMaxLimitForAuthInvoice;
        private int _usersMaxLimitForAuthCreditNote;

        private RelayCommand<object> _getLineDetailsCommand;
        /// <summary>
        /// Commands are created lazily on first access and cached. Cleanup nulls the fields, so a
        /// later access would create new instances.
        /// </summary>
        public RelayCommand<object> GetLineDetailsCommand => _getLineDetailsCommand ?? (_getLineDetailsCommand = new RelayCommand<object>(GetLineDetailsList));

        private RelayCommand _displayInvoiceDetailCommand;
        /// <summary>
        /// Most commands pair an action with a CanExecute method that reads _isMenuOptionAvailable.
        /// RaiseCommandChanged re-queries them after each selection change.
        /// </summary>
        public RelayCommand DisplayInvoiceDetailCommand => _displayInvoiceDetailCommand ?? (_displayInvoiceDetailCommand = new RelayCommand(ShowInvoiceDetail, CanShowInvoiceDetail));

        private RelayCommand _createInvoiceMemoCommand;
        public RelayCommand CreateInvoiceMemoCommand => _createInvoiceMemoCommand ?? (_createInvoiceMemoCommand = new RelayCommand(CreateInvoiceMemo, CanCreateInvoiceMemo));

        private RelayCommand _disputeCommand;
        public RelayCommand DisputeCommand => _disputeCommand ?? (_disputeCommand = new RelayCommand(Dispute, CanDispute));

        private RelayCommand _authoriseCommand;
        public RelayCommand AuthoriseCommand => _authoriseCommand ?? (_authoriseCommand = new RelayCommand(Authorise, CanAuthorise));

        private RelayCommand _approveCommand;
        public RelayCommand ApproveCommand => _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove));

        private RelayCommand _editInvoiceCommand;
        public RelayCommand EditInvoiceCommand => _editInvoiceCommand ?? (_editInvoiceCommand = new RelayCommand(EditInvoice, CanEditInvoice));

        private RelayCommand _createCreditNoteCommand;
        public RelayCommand CreateCreditNoteCommand => _createCreditNoteCommand ?? (_createCreditNoteCommand = new RelayCommand(CreateCreditNote, CanCreateCreditNote));

        private RelayCommand _matchCommand;
        public RelayCommand MatchCommand => _matchCommand ?? (_matchCommand = new RelayCommand(MatchInvoice, CanMatch));

        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteInvoice, CanDelete));

        private RelayCommand<EntityNonPOInvoiceForApprovalViewModel> _downloadInvoiceDocumentCommand;
        /// <summary>
        /// Has no CanExecute, so it is always enabled; the row to download is passed as the command
        /// parameter.
        /// </summary>
        public RelayCommand<EntityNonPOInvoiceForApprovalViewModel> DownloadInvoiceDocumentCommand => _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<EntityNonPOInvoiceForApprovalViewModel>(DownloadInvoiceDocument));

        private RelayCommand _changeRoutingCommand;
        public RelayCommand ChangeRoutingCommand => _changeRoutingCommand ?? (_changeRoutingCommand = new RelayCommand(ChangeRouting, CanChangeRouting));

        private RelayCommand _allocateAccountCommand;
        public RelayCommand AllocateAccountCommand => _allocateAccountCommand ?? (_allocateAccountCommand = new RelayCommand(AllocateAccount, CanAllocateAccount));

        private RelayCommand<EntityNonPOInvoiceForApprovalViewModel> _orderDetailCommand;
        public RelayCommand<EntityNonPOInvoiceForApprovalViewModel> OrderDetailCommand => _orderDetailCommand ?? (_orderDetailCommand = new RelayCommand<EntityNonPOInvoiceForApprovalViewModel>(NavigateToOrder));

        private RelayCommand<AccountsPayableInvoiceViewModel> _navigateInvoiceDetailsCommand;
        public RelayCommand<AccountsPayableInvoiceViewModel> NavigateInvoiceDetailsCommand => _navigateInvoiceDetailsCommand ?? (_navigateInvoiceDetailsCommand = new RelayCommand<AccountsPayableInvoiceViewModel>(NavigateToInvoiceDetails));

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshList));

        private RelayCommand _navigateToPayrollCommand;
        /// <summary>
        /// Enablement depends only on there being exactly one selected row, not on company state or
        /// the availability array.
        /// </summary>
        public RelayCommand NavigateToPayrollCommand => _navigateToPayrollCommand ?? (_navigateToPayrollCommand = new RelayCommand(NavigateToPayroll, CanNavigateToPayroll));

        private RelayCommand<VGridView> _clearFilterCommand;
        /// <summary>
        /// Enabled whenever a grid is passed as the parameter.
        /// </summary>
        public RelayCommand<VGridView> ClearFilterCommand => _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));


        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand => _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(ExportNonPOInvoices));

        /// <summary>
        /// Row to reselect after the next reload, matched by voucher and company. EntityUpdated,
        /// OnActionCompleted and RefreshOnLinkUnlinkCreditNote set it, and SetSelectedItem consumes
        /// it.
        /// </summary>
        private EntityNonPOInvoiceForApprovalViewModel _setSelectedItem = null;

        /// <summary>
        /// Copies only the needed fields of the input into a new request object, so changes made
        /// here do not touch the caller's instance. Rights must be read before
        /// InitialiseContextMenu, because the menu is built from the visibility flags they set. The
        /// array is sized to the number of InvoiceManagementActionMenus values.
        /// </summary>
        public EntityNonPODetailCollectionViewModel(INavigationContext context, EntityAccountingCompanyPreviewViewModel input) : base(context, false)
        {
            AutoPage = true;
            _accountingCompanyId = input.AccountingCompanyId;
            _isMenuOptionAvailable = new bool[Enum.GetValues(typeof(InvoiceManagementActionMenus)).Length];
            _request = new EntityAccountingCompanyPreviewViewModel();
            _request.AccountingCompanyId = input.AccountingCompanyId;
            _request.IsShowAllDepartment = input.IsShowAllDepartment;
            _entityCompanyName = input.EntityCompanyName;
            _defaultSelectedVoucher = input.VoucherNumber;
            _request.Status = input.Status;
            _request.UserMenuItemType = input.UserMenuItemType;
            SetControlRightsForNonPOInvoices();
            // Slashes and backslashes in the short date are replaced with dashes so the date can
            // appear in a file name.
            ExportFileName = string.Format(_accountingCompanyId + "_Non PO Invoice_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
            ContextMenu = InitialiseContextMenu();
            AutoPage = true;
            // Each of these four registrations, with the same token and handler, is undone in
            // Cleanup. A new registration here needs a matching unregister there.
            Messenger.Default.Register<EntityChangedMessage<EntityNonPOInvoiceForApprovalViewModel>>(this, EntityUpdated);
            Messenger.Default.Register<bool>(this, "RollbackFromAp", RefreshOnRollBack);
            Messenger.Default.Register<List<EntityApproveInvoiceViewModel>>(this, "Entity Refresh Selected", SetSelectedItemsAfterRefresh);
            Messenger.Default.Register<string>(this, "Linked Unlinked Credit Note", RefreshOnLinkUnlinkCreditNote);
            // After every page load completes, SetSelectedItem restores a pending or default
            // selection and re-evaluates the commands.
            OnRefreshComplete += SetSelectedItem;
        }

        /// <summary>
        /// Design-time constructor: sets no request, rights, menu or messenger registrations. With
        /// _request null, GetItems returns an empty result.
        /// </summary>
        public EntityNonPODetailCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            _accountingCompanyId = "TQAH";
            _selectedMenuItem = new UserMenuItem();
        }

        /// <summary>
        /// Calls the base refresh directly, skipping the override's reload of company state,
        /// attributes and authorisation limits. Only the invoice pages are fetched again.
        /// </summary>
        private void RefreshList()
        {
            base.Refresh();
        }

        /// <summary>
        /// Each visibility flag takes the Permission of one security key in the Invoicing module,
        /// looked up by a fixed identifier.
        /// </summary>
        private void SetControlRightsForNonPOInvoices()
        {
            IsApproveActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "1B39775E-1959-4350-B6A3-03DA71F2B2C9").Permission;
            IsAllocateAccountActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "0899BEDA-D04E-474F-B894-27105427E445").Permission;
            IsEditInvoiceActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "6AA60C53-FE07-4504-84BF-4FB66F11F93D").Permission;
            IsCreateMemoActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "8A079A3C-BF31-441F-8E9E-9CDB32AC4078").Permission;
            IsDisputeActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "8AD878BD-FEAC-4ECC-B2F9-67C444AABE9E").Permission;
            IsResolveDisputeActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "D41FCBA2-CEDE-478A-8500-28BED0116AF9").Permission;
            IsChangeRoutingActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "A3ED5C2E-B8E3-4176-A9A6-D622F4F58A06").Permission;
            IsMatchActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "9E8CE38A-ED86-4076-B473-45E11626A213").Permission;
            IsDeleteActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "2710B78A-5CF6-40DC-97E1-33F2F8DB4587").Permission;
            _canApproveAllDepartmentPermission = VMService.ModuleService.GetSecurityKey("Invoicing", "3429D697-0208-46CC-9C30-E3C255BA8654").Permission;
        }

        /// <summary>
        /// Method to fetch all the invoice details after applying the flggs as per the user's preferences.
        /// </summary>
        protected override async Task<ScrollResult<List<EntityNonPOInvoiceForApprovalViewModel>>> GetItems(PagedRequest pagedRequest, CancellationToken token)
        {
            // A null request (design time or after Cleanup) goes straight to the empty result at
            // the end.
            if (_request != null)
            {
                if (pagedRequest != null)
                {
                    // Forces 1000 rows per page whatever size the caller asked for.
                    pagedRequest.PageSize = 1000;
                }

                try
                {
                    // Status is stored as an enum; GetKeyValue gives its key, which is converted
                    // to the integer the service expects.
                    var costApprovalRequest = new GetEntityCostApprovalDetailsRequest()
                    {
                        CoyId = _request.AccountingCompanyId,
                        IsShowAllDepartment = _request.IsShowAllDepartment,
                        pagedRequest = pagedRequest,
                        Status = Convert.ToInt32(EnumsHelper.GetKeyValue(_request.Status)),
                        UserMenuItemType = _request.UserMenuItemType
                    };

                    var data = await VMService.DataService.SSFinanceAPI.GetEntityCostApprovalDetails(costApprovalRequest, token);

                    // A null response or an empty result list falls through to EmptyResult, the
                    // same as a cancelled request.
                    if (data != null && data.Result != null && data.Result.Any())
                    {
                        // Each row is built with the current _createdInInvoiceApproval. Refresh
                        // awaits GetAttributes before the base refresh, so the value is loaded by
                        // the time pages are fetched.
                        var vms = data.Result.Select(x => new EntityNonPOInvoiceForApprovalViewModel(x, NavigationContext, null, _createdInInvoiceApproval)).ToList();
                        return new ScrollResult<List<EntityNonPOInvoiceForApprovalViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                {

                }
            }
            return ScrollResult<List<EntityNonPOInvoiceForApprovalViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The command parameter must be a non-blank string voucher and a company must be known.
        /// Any other parameter, including a non-string, does nothing.
        /// </summary>
        private async void GetLineDetailsList(object voucher)
        {
            string voucherNumber = voucher as string;
            if (!string.IsNullOrWhiteSpace(voucherNumber) && !string.IsNullOrWhiteSpace(_accountingCompanyId))
            {
                await GetLineDetailsListAsync(_accountingCompanyId, voucherNumber);
            }
        }

        /// <summary>
        /// Clears or creates the collection first, so stale lines from a previous voucher never
        /// stay visible while the new lookup runs.
        /// </summary>
        private async Task GetLineDetailsListAsync(string coyId, string voucherNumber)
        {
            if (LineDetailsList == null)
            {
                LineDetailsList = new SpecialisedObservableCollection<Lookup>();
            }

            else
            {
                LineDetailsList.Cleanup();
            }

            // Replaces the shared current cancellation token before calling the service.
            // GetInvoiceDocument and GetClientDetailToNavigatePayroll work with the same token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            List<Lookup> result = null;
            // The busy marker is set on the collection rather than the view model and is removed
            // in finally, even on cancellation.
            LineDetailsList.AddIsBusy();
            try
            {
                if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(voucherNumber))
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(coyId, voucherNumber, token);
                }
                if (result != null && result.Any())
                {
                    LineDetailsList.AddRange(result);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                LineDetailsList.RemoveIsBusy();
            }
        }

        private void EntityUpdated(EntityChangedMessage<EntityNonPOInvoiceForApprovalViewModel> item)
        {
            // The updated row is remembered for reselection only when it carries both a company
            // and a voucher, since SetSelectedItem matches on those two.
            if (item != null && item.Entity != null && item.Entity.Entity != null &&
                !string.IsNullOrEmpty(item.Entity.Entity.AccountingCompanyId) &&
                !string.IsNullOrEmpty(item.Entity.Entity.InvoiceVoucherNumber))
            {
                _setSelectedItem = item.Entity;
            }

            // Uses the base refresh, so only the pages reload. Limits and attributes are not
            // fetched again.
            base.Refresh();

            if (item != null && item.Entity != null)
            {
                base.EntityUpdated(item.Entity);
            }
        }

        /// <summary>
        /// The message value is ignored; any rollback message reloads the invoice pages.
        /// </summary>
        public void RefreshOnRollBack(bool obj)
        {
            base.Refresh();
        }

        private void SetSelectedItemsAfterRefresh(List<EntityApproveInvoiceViewModel> nonApprovedInvoices)
        {
            // An empty or null list leaves the previously stored list in place. The override
            // Refresh runs either way, reloading limits and attributes as well.
            if (nonApprovedInvoices != null && nonApprovedInvoices.Any())
            {
                _nonApprovedInvoicesList = nonApprovedInvoices.Where(i => !string.IsNullOrWhiteSpace(i.InvoiceHeaderId)).ToList();
            }
            Refresh();
        }

        /// <summary>
        /// True only when exactly one row is selected. It is not gated by company state.
        /// </summary>
        public bool CanShowInvoiceDetail()
        {
            return _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.DisplayInvoiceDetail];
        }

        /// <summary>
        /// Opens the invoice dialog for the single selected row. The dialog receives that row's own
        /// company id.
        /// </summary>
        public void ShowInvoiceDetail()
        {
            if (SelectedItemCount == 1)
            {
                EntityNonPOInvoiceForApprovalViewModel selectedPo = SelectedItems.FirstOrDefault();

                var navigationParameters = new Dictionary<string, object>
                {
                    { "AccountingCompanyId", selectedPo.AccountingCompanyId },
                    { "VoucherNo", selectedPo.Entity.InvoiceVoucherNumber },
                    { "InvoiceHeaderId", selectedPo.Entity.InvoiceHeaderId },
                    { "ShowVchat", true }
                };
                VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, navigationParameters);
            }
        }

        /// <summary>
        /// Unlike ShowInvoiceDetail, the company comes from this view's _accountingCompanyId, not
        /// from the item.
        /// </summary>
        private void NavigateToInvoiceDetails(AccountsPayableInvoiceViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                var navigationParameters = new Dictionary<string, object>
                {
                    { "AccountingCompanyId", _accountingCompanyId },
                    { "VoucherNo", selectedItem.Entity.VoucherNumber },
                    { "InvoiceHeaderId", selectedItem.Entity.InvoiceHeaderId },
                    { "ShowVchat", true }
                };
                VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, navigationParameters);
            }
        }

        /// <summary>
        /// A null selection returns early and leaves the previous flags unchanged. With _request
        /// null, nothing is recomputed either.
        /// </summary>
        private void EvaluateContextMenuOptions()
        {
            if (SelectedItems == null)
            {
                return;
            }

            EntityNonPOInvoiceForApprovalViewModel[] selectedInvoices = SelectedItems.ToArray();

            if (_request != null)
            {
                // All returns true on an empty selection, which is why the Approve slot also
                // requires at least one selected row.
                bool eligibleForApprove = true;
                if (eligibleForApprove)
                {
                    eligibleForApprove = selectedInvoices.All(delegate (EntityNonPOInvoiceForApprovalViewModel x)
                    {
                        // A row qualifies only if it is New or Disputed, has a required level and
                        // a journal type, and the matching user limit reaches that level. For
                        // example, a credit note requiring level 3 fails when the credit-note
                        // limit is 2, while an invoice requiring level 2 passes when the invoice
                        // limit is 5.
                        if (x.ApprovalStatus == InvoiceApprovalStatus.New || x.ApprovalStatus == InvoiceApprovalStatus.Disputed)
                        {
                            return (bool)((!x.AuthLevelRequired.HasValue || string.IsNullOrWhiteSpace(x.JournalType)) ? new bool?(false) : ((!(x.JournalType != EnumsHelper.GetKeyValue(JournalType.CreditNote))) ? new bool?(_usersMaxLimitForAuthCreditNote >= x.AuthLevelRequired.Value) : ((!(x.JournalType == EnumsHelper.GetKeyValue(JournalType.CreditNote))) ? new bool?(_usersMaxLimitForAuthInvoice >= x.AuthLevelRequired.Value) : null)));
                        }
                        return false;
                    });
                }

                // Editing, allocating, copying, dispute and resolve-dispute all need exactly one
                // selected row. Edit and allocate further need that row to have no authorisation
                // level or level 0.
                bool areEditableInvoices = selectedInvoices.Length == 1;
                bool canEditOrAllocate = areEditableInvoices && selectedInvoices.Any((EntityNonPOInvoiceForApprovalViewModel x) => !x.InvoiceAuthorisationLevel.HasValue || x.InvoiceAuthorisationLevel == 0);
                bool atleastOneInvoicesSelected = selectedInvoices.Any();
                bool onlyOneInvoicesSelected = selectedInvoices.Length == 1;
                _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.EditInvoiceEntity] = canEditOrAllocate;
                _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.Approve] = atleastOneInvoicesSelected && eligibleForApprove;
                _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.ChangeRouting] = atleastOneInvoicesSelected;
                // Copy to credit note needs a single row whose Attribute equals the loaded
                // _createdInInvoiceApproval and whose journal type is InvoiceNonPo or Invoice.
                _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.CopyToCredit] = areEditableInvoices && selectedInvoices.Any((EntityNonPOInvoiceForApprovalViewModel x) => x.Attribute == Convert.ToInt32(_createdInInvoiceApproval) && (x.JournalType == EnumsHelper.GetKeyValue(JournalType.InvoiceNonPo) || x.JournalType == EnumsHelper.GetKeyValue(JournalType.Invoice)));
                _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.CreateMemo] = onlyOneInvoicesSelected;
                _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.DeleteInvoice] = atleastOneInvoicesSelected;
                // Dispute and ResolveDispute split on the single row's header status, so at most
                // one of the two is available at a time.
                _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.Dispute] = areEditableInvoices && selectedInvoices.Any((EntityNonPOInvoiceForApprovalViewModel x) => x.InvoiceHeaderStatus != InvoiceStatus.Disputed);
                _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.DisplayInvoiceDetail] = onlyOneInvoicesSelected;
                // Matching needs at least two rows; MatchInvoice performs the remaining checks.
                _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.Match] = selectedInvoices.Length > 1;
                _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.ResolveDispute] = areEditableInvoices && selectedInvoices.Any((EntityNonPOInvoiceForApprovalViewModel x) => x.InvoiceHeaderStatus == InvoiceStatus.Disputed);
                _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.AllocateAccount] = canEditOrAllocate;
            }
        }


        /// <summary>
        /// The flags must be recomputed before the CanExecute events are raised, because each
        /// CanExecute reads the array. The download, order, clear-filter, line-detail and export
        /// commands are not re-raised here.
        /// </summary>
        public void RaiseCommandChanged()
        {
            EvaluateContextMenuOptions();
            DisputeCommand.RaiseCanExecuteChanged();
            AuthoriseCommand.RaiseCanExecuteChanged();
            DisplayInvoiceDetailCommand.RaiseCanExecuteChanged();
            CreateInvoiceMemoCommand.RaiseCanExecuteChanged();
            EditInvoiceCommand.RaiseCanExecuteChanged();
            ApproveCommand.RaiseCanExecuteChanged();
            MatchCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
            ChangeRoutingCommand.RaiseCanExecuteChanged();
            AllocateAccountCommand.RaiseCanExecuteChanged();
            CreateCreditNoteCommand.RaiseCanExecuteChanged();
            NavigateToPayrollCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Runs after each page load (OnRefreshComplete) and from OnActionCompleted. A pending row
        /// is matched by voucher and company. The default voucher from the input is matched by
        /// voucher only and tried just once.
        /// </summary>
        public void SetSelectedItem()
        {
            if (_setSelectedItem != null)
            {
                // When the reload produced no rows, _setSelectedItem is kept, so the next
                // completed refresh can still reselect it.
                if (this.Items != null && this.Items.Any())
                {
                    if (_setSelectedItem.Entity != null && !string.IsNullOrEmpty(_setSelectedItem.Entity.InvoiceVoucherNumber))
                    {
                        SelectedItem = this.Items.Where(x => x.InvoiceVoucherNumber == _setSelectedItem.Entity.InvoiceVoucherNumber && x.AccountingCompanyId == _setSelectedItem.Entity.AccountingCompanyId).FirstOrDefault();

                        _setSelectedItem = null;

                        if (SelectedItem != null)
                        {
                            SelectedItem.IsSelected = true;
                        }
                    }
                    // Cleared once rows exist, whether or not a match was found, so a vanished
                    // invoice is not searched for again.
                    _setSelectedItem = null;
                }
            }

            else if (!string.IsNullOrWhiteSpace(_defaultSelectedVoucher))
            {
                SelectedItem = this.Items.Where(x => x.InvoiceVoucherNumber == _defaultSelectedVoucher).FirstOrDefault();
                if (SelectedItem != null)
                {
                    SelectedItem.IsSelected = true;
                }
                _defaultSelectedVoucher = string.Empty;
            }
            // Runs in every case, so the command state always reflects the selection left after
            // the reload.
            RaiseCommandChanged();
        }

        /// <summary>
        /// Acts on the first selected row. CanDispute already limits the selection to one row. The
        /// false flag distinguishes this from Authorise, which opens the same dialog with true.
        /// </summary>
        private void Dispute()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                EntityNonPOInvoiceForApprovalViewModel selectedPo = SelectedItems.FirstOrDefault();
                VMService.ModuleNavigationService.Invoicing.EntityDisputeNonPOInvoiceDialogView(NavigationContext, selectedPo.Entity, false, _entityCompanyName, string.Format("Dispute Invoice - {0} ({1})", selectedPo.InvoiceNumber, selectedPo.AccountingCompanyId), OnActionCompleted);
            }
        }

        /// <summary>
        /// Remembers the first selected row and empties the list. SetSelectedItem then finds no
        /// rows and keeps the row pending. When the base refresh finishes, OnRefreshComplete
        /// reselects it in the reloaded list.
        /// </summary>
        private void OnActionCompleted()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                _setSelectedItem = SelectedItems.FirstOrDefault();
                Items.Clear();
                SetSelectedItem();
            }
            base.Refresh();
        }

        /// <summary>
        /// Runs the base selection handling first, so SelectedItems is current when the flags are
        /// recomputed.
        /// </summary>
        public override void SelectedItemsChanged(ObservableCollection<EntityNonPOInvoiceForApprovalViewModel> selectedItems)
        {
            base.SelectedItemsChanged(selectedItems);
            RaiseCommandChanged();
        }

        private bool CanDispute()
        {
            if (_isCoyActive && SelectedItemCount == 1)
            {
                return _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.Dispute];
            }
            return false;
        }

        /// <summary>
        /// Backs the Resolve Dispute menu item. It opens the dispute dialog with the flag set to
        /// true and a resolve title.
        /// </summary>
        private void Authorise()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                EntityNonPOInvoiceForApprovalViewModel selectedPo = SelectedItems.FirstOrDefault();
                VMService.ModuleNavigationService.Invoicing.EntityDisputeNonPOInvoiceDialogView(NavigationContext, selectedPo.Entity, true, _entityCompanyName, string.Format("Resolve Dispute - {0} ({1})", selectedPo.InvoiceNumber, selectedPo.AccountingCompanyId), OnActionCompleted);
            }
        }

        private bool CanAuthorise()
        {
            return _isCoyActive && _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.ResolveDispute];
        }

        /// <summary>
        /// The selection is copied into a new list, so later selection changes do not alter what
        /// the dialog receives. Open is the status passed for approval.
        /// </summary>
        private void Approve()
        {
            List<EntityNonPOInvoiceForApprovalViewModel> selectedInvoicesForAction = new List<EntityNonPOInvoiceForApprovalViewModel>(SelectedItems);
            VMService.ModuleNavigationService.Invoicing.EntityInvoicingApproveInvoice(NavigationContext, InvoiceStatus.Open, selectedInvoicesForAction, _usersMaxLimitForAuthInvoice, _usersMaxLimitForAuthCreditNote);
        }

        private bool CanApprove()
        {
            return _isCoyActive && SelectedItems != null && SelectedItems.Any() && _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.Approve];
        }

        private bool CanEditInvoice()
        {
            // Unlike the other checks, this also requires the edit right, since the command could
            // otherwise run without the menu item.
            return _isCoyActive && _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.EditInvoiceEntity] && IsEditInvoiceActionVisible;
        }

        private void EditInvoice()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                EntityNonPOInvoiceForApprovalViewModel selectedInvoice = SelectedItems.FirstOrDefault();

                var navigationParameters = new Dictionary<string, object>
                {
                    { "CoyId", selectedInvoice.AccountingCompanyId },
                    { "VoucherNumber", selectedInvoice.InvoiceVoucherNumber },
                    { "InvoiceNumber", selectedInvoice.InvoiceNumber },
                    { "InvoiceApprovalStatus", selectedInvoice.ApprovalStatus },
                    { "IsInvoiceCreatedInInvoiceApproval", selectedInvoice.IsInvoiceCreatedInInvoiceApproval },
                    { "IsCalledForEntitynvoiceManagement", true }
                };
                // Opens the invoice editor for the first selected row with false in the position
                // where CreateCreditNote passes true.
                VMService.ModuleNavigationService.Invoicing.EntityInvoicingNavigateEditInvoice(NavigationContext, selectedInvoice.AccountingCompanyId, selectedInvoice.InvoiceVoucherNumber, selectedInvoice.InvoiceNumber, selectedInvoice.ApprovalStatus, false, selectedInvoice.IsInvoiceCreatedInInvoiceApproval);
            }
        }

        private bool CanCreateCreditNote()
        {
            return _isCoyActive && _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.CopyToCredit];
        }

        /// <summary>
        /// Same navigation as EditInvoice, but with true in that position, for the single row
        /// allowed by the CopyToCredit slot.
        /// </summary>
        private void CreateCreditNote()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                EntityNonPOInvoiceForApprovalViewModel selectedInvoice = SelectedItems.FirstOrDefault();
                VMService.ModuleNavigationService.Invoicing.EntityInvoicingNavigateEditInvoice(NavigationContext, selectedInvoice.AccountingCompanyId, selectedInvoice.InvoiceVoucherNumber, selectedInvoice.InvoiceNumber, selectedInvoice.ApprovalStatus, true, selectedInvoice.IsInvoiceCreatedInInvoiceApproval);
            }
        }

        private bool CanCreateInvoiceMemo()
        {
            return _isCoyActive && _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.CreateMemo];
        }

        /// <summary>
        /// The memo dialog receives a header holding only company, voucher and header id, taken
        /// from the single selected row.
        /// </summary>
        private void CreateInvoiceMemo()
        {
            if (SelectedItemCount == 1)
            {
                EntityInvoiceHeader invoiceDetails = new EntityInvoiceHeader()
                {
                    AccountingCompanyID = SelectedItems.FirstOrDefault().AccountingCompanyId,
                    VoucherNumber = SelectedItems.FirstOrDefault().InvoiceVoucherNumber,
                    InvoiceHeaderId = SelectedItems.FirstOrDefault().InvoiceHeaderId
                };

                VMService.ModuleNavigationService.Common.EntityInvoiceCreateMemoDialog(NavigationContext, invoiceDetails);
            }
        }

        private bool CanAllocateAccount()
        {
            return _isCoyActive && _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.AllocateAccount];
        }

        private void AllocateAccount()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                EntityNonPOInvoiceForApprovalViewModel selectedInvoice = SelectedItems.FirstOrDefault();
                // Passes the NonPo invoice type so the allocation dialog treats the row as a
                // non-PO invoice.
                VMService.ModuleNavigationService.Invoicing.EntityAllocateAccountDialogView(NavigationContext, selectedInvoice.AccountingCompanyId, selectedInvoice.InvoiceVoucherNumber, selectedInvoice.InvoiceNumber, selectedInvoice.ApprovalStatus, AwaitingApprovalInvoiceTypeEnum.NonPo);
            }
        }

        private bool CanMatch()
        {
            return _isCoyActive && _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.Match];
        }

        /// <summary>
        /// The selected invoices must share company, supplier and currency and sum to zero; the
        /// first failed check shows an alert and stops. For example, 150.00 and -150.00 sum to 0
        /// and pass, while 150.00 and -100.00 leave 50.00 and are rejected. Passing sets go to the
        /// approve dialog with WaitingForApproval.
        /// </summary>
        private void MatchInvoice()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                List<EntityNonPOInvoiceForApprovalViewModel> selectedInvoices = new List<EntityNonPOInvoiceForApprovalViewModel>(SelectedItems);
                EntityNonPOInvoiceForApprovalViewModel firstInvoice = selectedInvoices.FirstOrDefault();
                if (!selectedInvoices.All((EntityNonPOInvoiceForApprovalViewModel x) => x.AccountingCompanyId == firstInvoice.AccountingCompanyId))
                {
                    VMService.DialogService.Alert("Selected invoices do not belong to the same accounting company.");
                    return;
                }

                if (!selectedInvoices.All((EntityNonPOInvoiceForApprovalViewModel x) => x.SupplierId == firstInvoice.SupplierId))
                {
                    VMService.DialogService.Alert("Selected invoices do not belong to the same supplier.");
                    return;
                }

                if (!selectedInvoices.All((EntityNonPOInvoiceForApprovalViewModel x) => x.InvoiceCurrency == firstInvoice.InvoiceCurrency))
                {
                    VMService.DialogService.Alert("Selected invoices are not in same currency.");
                    return;
                }

                if (selectedInvoices.Sum((EntityNonPOInvoiceForApprovalViewModel x) => x.InvoiceAmount) != 0.0m)
                {
                    VMService.DialogService.Alert("Total amount of selected invoices is not balanced to 0.");
                    return;
                }

                VMService.ModuleNavigationService.Invoicing.EntityInvoicingApproveInvoice(NavigationContext, InvoiceStatus.WaitingForApproval, selectedInvoices, _usersMaxLimitForAuthInvoice, _usersMaxLimitForAuthCreditNote);
            }
        }

        private bool CanDelete()
        {
            return _isCoyActive && _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.DeleteInvoice];
        }

        /// <summary>
        /// Deletion goes through the approve dialog with the Deleted status. It is allowed only
        /// when every row was created in invoice approval and no more than five are selected, so
        /// six selected rows produce the warning.
        /// </summary>
        private void DeleteInvoice()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                if (SelectedItems.Any((EntityNonPOInvoiceForApprovalViewModel x) => !x.IsInvoiceCreatedInInvoiceApproval))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot perform delete as some of the invoice(s) are not created in invoice management module.");
                }
                else if (SelectedItemCount > 5)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Maximum 5 invoices can be deleted at a time.");
                }
                else
                {
                    List<EntityNonPOInvoiceForApprovalViewModel> selectedInvoicesForAction = new List<EntityNonPOInvoiceForApprovalViewModel>(SelectedItems);
                    VMService.ModuleNavigationService.Invoicing.EntityInvoicingApproveInvoice(NavigationContext, InvoiceStatus.Deleted, selectedInvoicesForAction, _usersMaxLimitForAuthInvoice, _usersMaxLimitForAuthCreditNote);
                }
            }
        }

        /// <summary>
        /// Any row already initially approved blocks the whole batch. Otherwise the underlying
        /// result entities, not the row view models, go to the change-routing view.
        /// </summary>
        private void ChangeRouting()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                if (SelectedItems.Any((EntityNonPOInvoiceForApprovalViewModel x) => x.IsInitiallyApproved))
                {
                    VMService.DialogService.Alert(EvraTo.Framework.Invoicing.Messages.ChangeRoutingApprovedInvoiceFailureMessage(SelectedItemCount));
                    return;
                }           

                List<EntityCostApprovalDetailsResult> selectInvoicesForChangeRouting = SelectedItems.Select((EntityNonPOInvoiceForApprovalViewModel j) => j.Entity).ToList();
                VMService.ModuleNavigationService.Invoicing.EntityInvoicingNavigateChangeRouting(NavigationContext, selectInvoicesForChangeRouting);
            }
        }

        private bool CanChangeRouting()
        {
            return _isCoyActive && _isMenuOptionAvailable[(int)InvoiceManagementActionMenus.ChangeRouting];
        }

        #region ContextMenu
        /// <summary>
        /// Items appear in this fixed order. View is added unconditionally, and every other item
        /// depends on its visibility flag. Each item carries its command, so enabled states follow
        /// that command's CanExecute.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> result = new List<MenuItem>();

            if (IsEditInvoiceActionVisible)
            {
                result.Add(new MenuItem
                {
                    Label = "Edit",
                    Command = EditInvoiceCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                    EllipseSize = 15
                });
            }

            if (IsAllocateAccountActionVisible)
            {
                result.Add(new MenuItem
                {
                    Label = "Allocate Account",
                    Command = AllocateAccountCommand,
                    Icon = new ResourceIcon("AllocateAccountGeometry")
                });
            }

            if (IsApproveActionVisible)
            {
                result.Add(new MenuItem
                {
                    Label = "Approve",
                    Command = ApproveCommand,
                    Icon = new ResourceIcon("AuthorisedGeometry")
                });
            }

            if (IsDisputeActionVisible)
            {
                result.Add(new MenuItem
                {
                    Label = "Dispute",
                    Command = DisputeCommand,
                    Icon = new ResourceIcon("CloseGeometry")
                });
            }

            if (IsResolveDisputeActionVisible)
            {
                result.Add(new MenuItem
                {
                    Label = "Resolve Dispute",
                    Command = AuthoriseCommand,
                    Icon = new ResourceIcon("ResolveDisputeGeometry")
                });
            }

            if (IsChangeRoutingActionVisible)
            {
                result.Add(new MenuItem
                {
                    Label = "Change Routing",
                    Command = ChangeRoutingCommand,
                    Icon = new ResourceIcon("ConvertGeometry")
                });
            }

            if (IsDeleteActionVisible)
            {
                result.Add(new MenuItem
                {
                    Label = "Delete",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry")
                });
            }

            if (IsCopyToCreditNoteActionVisible)
            {
                result.Add(new MenuItem
                {
                    Label = "Copy To Credit Note",
                    Command = CreateCreditNoteCommand,
                    Icon = new ResourceIcon("CopyGeometry")
                });
            }

            result.Add(new MenuItem
            {
                Label = "View",
                Command = DisplayInvoiceDetailCommand,
                Icon = new ResourceIcon("ViewGeometry")
            });

            if (IsCreateMemoActionVisible)
            {
                result.Add(new MenuItem
                {
                    Label = "Create Invoice Memo",
                    Command = CreateInvoiceMemoCommand,
                    Icon = new ResourceIcon("PlusGeometry")
                });
            }

            if (IsNavigateToPayrollActionVisible)
            {
                result.Add(new MenuItem
                {
                    Label = "Navigate To Payroll",
                    Command = NavigateToPayrollCommand,
                    Icon = new ResourceIcon("GrossPayableGeometry")
                });
            }

            return result;
        }
        #endregion
        #region Download Invoice Document
        /// <summary>
        /// Starts the download without awaiting it, so the command returns at once while
        /// GetInvoiceDocument runs.
        /// </summary>
        private void DownloadInvoiceDocument(EntityNonPOInvoiceForApprovalViewModel selectedDocument)
        {
            var _temp = GetInvoiceDocument(selectedDocument);
        }

        /// <summary>
        /// The busy marker is removed in finally before the file is opened. A cancelled or empty
        /// download leaves path blank and nothing is opened.
        /// </summary>
        private async Task GetInvoiceDocument(EntityNonPOInvoiceForApprovalViewModel selectedDocument)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            string path = null;
            try
            {
                var request = new DownloadInvoiceDocumentRequest()
                {
                    EttId = selectedDocument.DocumentEttId,
                    CoyId = selectedDocument.Entity.AccountingCompanyId,
                    InhVoucher = selectedDocument.Entity.InvoiceVoucherNumber
                };

                path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(request, null, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                // Process.Start with a file path opens the downloaded document in its associated
                // application.
                Process.Start(path);
            }
        }
        #endregion
        #region Get Approval Limits
        /// <summary>
        /// On cancellation the field keeps its previous value. The credit-note variant below
        /// differs only in the workflow functionality it requests.
        /// </summary>
        private async Task GetUsersMaxAuthLimitForInvoice(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _usersMaxLimitForAuthInvoice = await VMService.DataService.SSSharedAPI.GetMaxAuthLevelOfUserByWorkFlow(new GetMaxAuthLevelOfUserByWorkRequest()
                {
                    Module = ModuleEnum.Accounts,
                    Functionality = WorkFlowFunctionalityEnum.EntityInvoice
                }, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetUsersMaxAuthLimitsForCreditNote(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _usersMaxLimitForAuthCreditNote = await VMService.DataService.SSSharedAPI.GetMaxAuthLevelOfUserByWorkFlow(new GetMaxAuthLevelOfUserByWorkRequest()
                {
                    Module = ModuleEnum.Accounts,
                    Functionality = WorkFlowFunctionalityEnum.EntityCreditNote
                }, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        /// <summary>
        /// For the DoneByMyDepartment menu type, the company lookup runs too and replaces the
        /// active flag set above. All loads run concurrently, and the base refresh starts only
        /// after all finish, so rows are built with the loaded attribute and limits. A
        /// non-cancellation exception from any load stops the base refresh.
        /// </summary>
        public override async void Refresh()
        {
            CancellationToken token = GetCurrentCancellationToken();

            if (_request.UserMenuItemType == UserMenuItemType.AccountingCompany)
            {
                _isCoyActive = false;
            }
            else
            {
                _isCoyActive = true;
            }

            if (_request.UserMenuItemType == UserMenuItemType.DoneByMyDepartment)
            {
                await Task.WhenAll(
                GetAccCompanyDetails(token, _accountingCompanyId),
                GetAttributes(token),
                GetUsersMaxAuthLimitForInvoice(token),
                GetUsersMaxAuthLimitsForCreditNote(token));
            }
            else
            {
                await Task.WhenAll(
                GetAttributes(token),
                GetUsersMaxAuthLimitForInvoice(token),
                GetUsersMaxAuthLimitsForCreditNote(token));
            }
            base.Refresh();
        }

        /// <summary>
        /// A cancelled or null lookup leaves the company inactive, which disables most actions.
        /// </summary>
        private async Task GetAccCompanyDetails(CancellationToken token, string coyId)
        {
            AccountingCompanyDetail newEntity = null;
            try
            {
                newEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException) { }
            _isCoyActive = newEntity != null && !newEntity.IsInactive;
        }

        /// <summary>
        /// A null or cancelled result keeps the previously loaded attribute value.
        /// </summary>
        private async Task GetAttributes(CancellationToken token)
        {
            List<TableAttribute> result = null;
            try
            {
                result = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(_invoiceHeader, token);
            }
            catch (OperationCanceledException) { }
            if (result != null)
            {
                AttributeManager<InvoiceHeaderAttribute> attributeManager = (result == null) ? null : new AttributeManager<InvoiceHeaderAttribute>(result);
                _createdInInvoiceApproval = attributeManager.GetAttributeValue(InvoiceHeaderAttribute.CreatedInInvoiceApproval);
            }
        }

        /// <summary>
        /// Navigates to the purchasing item only when the row has both an order and a company.
        /// </summary>
        private void NavigateToOrder(EntityNonPOInvoiceForApprovalViewModel selectedInvoiceDetails)
        {
            if (selectedInvoiceDetails != null && selectedInvoiceDetails.Entity != null && !string.IsNullOrEmpty(selectedInvoiceDetails.Entity.Order) && (!string.IsNullOrEmpty(selectedInvoiceDetails.Entity.AccountingCompanyId)))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedInvoiceDetails.Entity.Order, selectedInvoiceDetails.Entity.AccountingCompanyId);
            }
        }

        private bool CanNavigateToPayroll()
        {
            return SelectedItems != null && SelectedItems.Any() && SelectedItems.Count == 1;
        }

        /// <summary>
        /// Uses the header id of the first selected row. A blank id or a null lookup result leaves
        /// the view where it is.
        /// </summary>
        private async void NavigateToPayroll()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                ClientDetailReponse clientDetail = await GetClientDetailToNavigatePayroll(SelectedItems.First().InvoiceHeaderId);
                if (clientDetail != null)
                {
                    var navigationParameter = new Dictionary<string, object>
                    {
                        { "PayRollPeriodStartDate", clientDetail.PayPeriod },
                        { "EarningDeductionItem", new PayrollSummaryResponseViewModel(new PayrollSummaryResponse {ClientId=clientDetail.ClientId, PayId = clientDetail.PayId }, null)},
                        { "Status", clientDetail.PrlStatusId },
                        { "FleetId", string.Empty }
                    };
                    VMService.ModuleNavigationService.GrossPayroll.NavigatePayrollStartView(navigationParameter);
                }
            }
        }

        /// <summary>
        /// A blank header id returns null without calling the service. Cancellation also yields
        /// null, and the busy marker is removed in finally.
        /// </summary>
        private async Task<ClientDetailReponse> GetClientDetailToNavigatePayroll(string invoiceHeaderId)
        {
            if (!string.IsNullOrWhiteSpace(invoiceHeaderId))
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();

                ClientDetailReponse result = null;
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPrlClientDetailsByInhId(invoiceHeaderId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Notifications are suspended while the filters are cleared, so the grid refilters once
        /// rather than once per column.
        /// </summary>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        private bool CanClearFilters(VGridView arg)
        {
            return arg != null;
        }

        private async void ExportNonPOInvoices(VGridView grid)
        {
            // The workbook reads the grid's loaded items, so export waits until nothing is loading
            // and every page is in (or the list is empty); otherwise an information alert is
            // shown.
            if (Items != null && !IsBusy && (IsAllPagesLoaded || !Items.Any()))
            {
                _dataGrid = grid;
                await ExportNonPOInvoiceListAsync();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Please wait for all data to be loaded for Export.");
                return;
            }
        }
        /// <summary>
        /// Builds the workbook in the grid's culture, writes it as xlsx to a memory stream and
        /// rewinds it, so the document service reads from the start. The culture is restored after
        /// the download step. A returned path is reported as success and opened.
        /// </summary>
        private async Task ExportNonPOInvoiceListAsync()
        {
            SetCulture();
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // Hour, minute and second are not zero-padded, so a time such as 9:05:07 appears as
            // 9-5-7.
            var FileName = string.Format("NonPO_Invoice_{0}_{1} {2}-{3}-{4}", _accountingCompanyId, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            FileDialogParameters dialogParameters = new FileDialogParameters(true);
            Stream stream = new MemoryStream();
            Workbook workbook = CreateWorkbook(_dataGrid);
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            response.Identifier = FileName + formatProvider.SupportedExtensions.First();
            AddIsBusy();
            string path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest
            {
                HideDownloadedDocumentOnUI = false
            });
            RemoveIsBusy();
            RestoreCulture();
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully");
                Process.Start(path);
            }
        }

        /// <summary>
        /// Switches the thread culture only when the grid respects its localization language and
        /// that culture differs by name, so RestoreCulture has something to undo only in that case.
        /// </summary>
        private void SetCulture()
        {
            if (_dataGrid != null && _dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo cultureInfo = null;
                cultureInfo = _dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, cultureInfo.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                }
            }
        }

        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Only bound columns are exported, in display order. Undo history is turned off while the
        /// sheet is filled. With column headers shown, the data start offset becomes 1, so data
        /// rows begin below the header row.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;
            IList<GridViewBoundColumnBase> displayedColumns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy((GridViewBoundColumnBase c) => c.DisplayIndex).ToList();
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, displayedColumns);
            SetFormatForColumn(worksheet, displayedColumns);
            int parameterSheetOffset = 0;
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, displayedColumns);
                parameterSheetOffset = 1;
            }
            AddDataRows(workbook, worksheet, parameterSheetOffset, 0, grid.Items, displayedColumns);
            return workbook;
        }

        /// <summary>
        /// COY ID and ACCOUNT columns get the text format, so their values are stored as text
        /// rather than parsed as numbers. Columns hidden in the grid are hidden in the sheet, and
        /// alignments other than Left and Right become Center.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily arialFont = new ThemableFontFamily(new FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(arialFont);
                if (columns[i].Header != null && ((columns[i].Header.ToString() == "COY ID") || (columns[i].Header.ToString() == "ACCOUNT")))
                {
                    worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                }
                worksheet.Columns[i].SetIsWrapped(true);
                // 8 points becomes about 10.67 pixels through PointToPixelConverter.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8.0));
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                TextAlignment textAlignement = columns[i].TextAlignment;
                if (textAlignement == TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (textAlignement == TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }

        /// <summary>
        /// The group-descriptor count is overwritten with 0, so headers always start in column 0
        /// whatever grouping the grid has. They go in row 2 because rows 0–1 hold the merged title.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            numberOfGroupDescriptors = 0;
            int numberOfGroupDescriptorsTemp = numberOfGroupDescriptors;
            worksheet.Rows[2].SetHeight(new RowHeight(PointToPixelConverter(60.0), isCustom: true));
            var style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            style = EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.SetGridHeaderRowStyle(style);
            for (int i = 0; i < columns.Count; i++)
            {
                // A TextBlock header contributes its text; any other header contributes its
                // ToString value.
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[2, numberOfGroupDescriptorsTemp + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[2, numberOfGroupDescriptorsTemp + i].SetValue(columns[i].Header.ToString());
                }
                worksheet.Cells[2, numberOfGroupDescriptorsTemp + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes the title into rows 0–1 merged across all exported columns, then the data. The
        /// title includes the company id and a name taken from the input, else from the first row,
        /// else left empty.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            var dataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            dataRowStyle = EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.SetGridDataRowStyle(dataRowStyle);
            string reportTitle = "Non PO Invoice";
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(20.0);
            if (string.IsNullOrWhiteSpace(_accountingCompanyId))
            {
                worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(string.Format("INVOICE MANAGEMENT ({0})", reportTitle));
            }
            else
            {
                string companyName = (!string.IsNullOrEmpty(_entityCompanyName)) ? (_entityCompanyName) : ((((Items != null) && (Items.Any())) && !string.IsNullOrEmpty(Items.FirstOrDefault().AccountingCompanyName)) ? Items.FirstOrDefault().AccountingCompanyName : string.Empty);
                worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(string.Format("INVOICE MANAGEMENT ({0}) {1} - {2} ", reportTitle, _accountingCompanyId, companyName));
            }
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            var fill = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);
            // Runs items.Count + 3 times so the title and header rows get heights too. The inner
            // loop's i < items.Count guard makes those extra passes set heights only. This runs
            // after AddHeaderRow, so row 2's 30-point height replaces the header's 60 points.
            for (int i = 0; i < items.Count + 3; i++)
            {
                if (i == 2)
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(30.0), isCustom: true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20.0), isCustom: true));
                }
                for (int j = 0; i < items.Count && j < columns.Count; j++)
                {
                    // Dates become short-date text. Decimals are rounded to 2 places with
                    // decimal.Round's default to-even rule, so 2.345 becomes 2.34, and are written
                    // as numbers with a thousands format, e.g. 1234.567 is shown as 1,234.57.
                    object cellValue = columns[j].GetValueForItem(items[i]);
                    if (cellValue != null && cellValue is DateTime)
                    {
                        cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                    }
                    if (cellValue != null && cellValue is decimal)
                    {
                        cellValue = decimal.Round((decimal)cellValue, 2);
                    }
                    // With a header row (startRowIndex 1), item 0 lands in row 3, directly below
                    // the header in row 2. Without headers it lands in row 2.
                    int rowIndex = startRowIndex + i + 2;
                    int columnIndex = startColumnIndex + j;
                    if (cellValue != null && cellValue is decimal)
                    {
                        double numVal = 0.0;
                        numVal = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(numVal);
                    }
                    else
                    {
                        // Every non-decimal value is written with the text format; a null value
                        // stays an empty cell.
                        string pattern = "";
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("@"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue((cellValue == null) ? null : Regex.Replace(cellValue.ToString(), pattern, "", RegexOptions.Compiled));
                    }
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Converts points to pixels at 96/72 pixels per point: 20 points becomes about 26.67
        /// pixels.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// The current selection is remembered for any non-empty company id, but the list reloads
        /// only when the message names this view's company.
        /// </summary>
        private void RefreshOnLinkUnlinkCreditNote(string accCompanyId)
        {
            if (!string.IsNullOrEmpty(accCompanyId))
            {
                _setSelectedItem = SelectedItem != null ? SelectedItem : null;
                if (_accountingCompanyId == accCompanyId)
                {
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Undoes what the constructor set up: clears the menu, drops the cached commands, and
        /// unregisters the four messenger handlers with the same tokens. It also detaches
        /// OnRefreshComplete and nulls _request, so a later GetItems returns an empty result. The
        /// base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            if (_dataGrid != null)
            {
                _dataGrid = null;
            }

            AutoPage = false;
            _refreshCommand = null;
            _downloadInvoiceDocumentCommand = null;
            _displayInvoiceDetailCommand = null;
            _createInvoiceMemoCommand = null;
            _disputeCommand = null;
            _authoriseCommand = null;
            _approveCommand = null;
            _editInvoiceCommand = null;
            _matchCommand = null;
            _deleteCommand = null;
            _changeRoutingCommand = null;
            _allocateAccountCommand = null;
            _createCreditNoteCommand = null;
            _cultureToRestore = null;
            _getLineDetailsCommand = null;
            _orderDetailCommand = null;
            _setSelectedItem = null;
            _exportCommand = null;
            _navigateInvoiceDetailsCommand = null;
            _navigateToPayrollCommand = null;
            _clearFilterCommand = null;
            Messenger.Default.Unregister<EntityChangedMessage<EntityNonPOInvoiceForApprovalViewModel>>(this, EntityUpdated);
            Messenger.Default.Unregister<bool>(this, "RollbackFromAp", RefreshOnRollBack);
            Messenger.Default.Unregister<List<EntityApproveInvoiceViewModel>>(this, "Entity Refresh Selected", SetSelectedItemsAfterRefresh);
            Messenger.Default.Unregister<string>(this, "Linked Unlinked Credit Note", RefreshOnLinkUnlinkCreditNote);
            OnRefreshComplete = null;

            if (_request != null)
            {
                _request = null;
            }

            if (_nonApprovedInvoicesList != null)
            {
                _nonApprovedInvoicesList.Clear();
                _nonApprovedInvoicesList = null;
            }

            if (_selectedMenuItem != null)
            {
                _selectedMenuItem = null;
            }

            if (_lineDetailsList != null)
            {
                _lineDetailsList.Cleanup();
                _lineDetailsList = null;
            }

            base.Cleanup();
        }
    }
}

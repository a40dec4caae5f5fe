/*
 * Backs a list screen of invoices awaiting approval: it pages invoices from the accounts service,
 * shows them in a grid and exposes context-menu commands for editing, approving, disputing,
 * matching, deleting, routing and allocating them. Security keys read in the constructor decide
 * which menu entries exist. EvaluateContextMenuOptions recomputes a per-action availability array
 * from the current selection, and each command's CanExecute combines that array with
 * company-active state, the user's department and the approve-all-department permission. The
 * Refresh override loads the user, the company status and the authorisation roles before the base
 * paged reload. Messenger notifications and dialog callbacks trigger reloads and remember an
 * invoice to reselect when OnRefreshComplete fires, and the grid can be exported to an xlsx
 * workbook.
 */
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO
{
    using Enumerations = EvraTo.Framework.Invoicing.ViewModel.Data.Enumerations;
    using DataServices.Shared.Contracts;
    using DataServices.Shared.Contracts.Accounts;
    using DataServices.Shared.Contracts.Common;
    using DataServices.Shared.DataAttributes;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.Accounts;
    using DataServices.Shared.Enumerations.Common;
    using CefSharp;
    using Common.Messaging;
    using Common.Model;
    using Common.Model.Document;
    using Common.Model.DocumentAPI;
    using Common.Model.Icons;
    using Common.Model.Security;
    using Common.Model.SharedAPI;
    using Common.Module.ViewModelBase;
    using Common.ViewModel;
    using Common.ViewModel.Menu;
    using Contracts.Custom.Accounts;
    using Contracts.Custom.Common;
    using Contracts.Custom.Document;
    using Contracts.Custom.GrossPayroll;
    using Contracts.DtoClasses;
    using Contracts.DtoClasses.ReportLightTypes;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Model;
    using Resource.Controls;
    using Resource.Helpers;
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
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
    using ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.SubViewModels;
    using Worksheet = Telerik.Windows.Documents.Spreadsheet.Model.Worksheet;
    using ClientDetailReponse = EvraTo.Framework.Common.Model.SharedAPI.ClientDetailReponse;
    using CustomQueueRequest = EvraTo.Framework.Common.Model.CustomQueueRequest;
    using DownloadInvoiceDocumentRequest = EvraTo.Framework.Common.Model.DocumentAPI.DownloadInvoiceDocumentRequest;
    using GetMaxAuthLevelOfUserByWorkRequest = EvraTo.Framework.Common.Model.SharedAPI.GetMaxAuthLevelOfUserByWorkRequest;
    using RoleDetailRequest = EvraTo.Framework.Common.Model.Security.RoleDetailRequest;
    using RoleDetailResponse = EvraTo.Framework.Common.Model.Security.RoleDetailResponse;

    /// <summary>
    /// The base class is a paged scroll collection of NonPOInvoiceForApprovalViewModel rows.
    /// GetItems supplies each page, and Items, SelectedItem, SelectedItems and the base Refresh
    /// come from the base class.
    /// </summary>
    public class TreeDetailNonPOViewModel : BaseScrollCollection<NonPOInvoiceForApprovalViewModel>
    {
        /// <summary>
        /// Grid handed in through ExportCommand. SetCulture and CreateWorkbook read it, so it must
        /// be set before an export runs.
        /// </summary>
        private VGridView _dataGrid = null;
        private bool _isShowAllDepartment = false;
        /// <summary>
        /// Invoice to reselect after the next refresh. EntityUpdated, OnActionCompleted and the
        /// credit-note message set it, and SetSelectedItem consumes it once rows exist.
        /// </summary>
        private NonPOInvoiceForApprovalViewModel _setSelectedItem = null;
        /// <summary>
        /// Used only in the export title. ShowVesselName and the dispute dialogs use _vesselName
        /// instead, which the constructor fills from the same input value.
        /// </summary>
        private string _vesselEntityName;
        /// <summary>
        /// Culture replaced by SetCulture during an export. It is non-null only between SetCulture
        /// and RestoreCulture.
        /// </summary>
        private CultureInfo _cultureToRestore;
        private SpecialisedObservableCollection<Lookup> _lineDetailsList;
        /// <summary>
        /// Copied from the request's entity flag in Refresh and passed to the invoice and dispute
        /// dialogs.
        /// </summary>
        private bool _isEntity;
        /// <summary>
        /// Id returned by InitiateReportRequest. A blank value decides between the error alerts and
        /// the queued message.
        /// </summary>
        private string ReportRequestId { get; set; }

        /// <summary>
        /// Account lines for one voucher, filled by GetLineDetailsListAsync. The same collection
        /// instance is reused and emptied between lookups.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> LineDetailsList
        {
            get => _lineDetailsList;
            set => Set(() => LineDetailsList, ref _lineDetailsList, value);
        }

        /// <summary>
        /// True only when no vessel or entity name came in and the list is not for an entity
        /// accounting company, for example a list opened from a menu item without a name.
        /// </summary>
        public bool ShowVesselName
        {
            get
            {
                return string.IsNullOrEmpty(_vesselName) && !_request.IsForEntityAccountingCompany;
            }
        }

        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        public bool IsApproveActionVisible
        {
            get { return _isApproveActionVisible; }
            set { Set(() => IsApproveActionVisible, ref _isApproveActionVisible, value); }
        }

        /// <summary>
        /// The setter pushes the new value into the request only when Set reports a change, so the
        /// next page fetch filters with it. It does not start a reload by itself.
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
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Set only in the second branch of GetItems, which raises its change notification by hand
        /// because this auto-property raises none.
        /// </summary>
        public bool ShowEntityName
        {
            get; set;
        }

        /// <summary>
        /// Example: an entity list without a company id gives ShowEntityName true, so the company
        /// id column shows. A company list that has a vessel name makes both flags false and hides
        /// the column.
        /// </summary>
        public bool ShowCoyId
        {
            get
            {
                return ShowEntityName || ShowVesselName;
            }
        }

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

        public bool IsNormalToMultiTypeChangeActionVisible
        {
            get { return _isNormalToMultiTypeChangeActionVisible; }
            set { Set(() => IsNormalToMultiTypeChangeActionVisible, ref _isNormalToMultiTypeChangeActionVisible, value); }
        }
        public bool ShowVChatOnView
        {
            get => _showVChatOnView;
            set => Set(() => ShowVChatOnView, ref _showVChatOnView, value);
        }
        public AwaitingApprovalInvoiceTypeEnum? AwaitingApprovalInvTypeEnum
        {
            get => _awaitingApprovalInvTypeEnum;
            set => Set(() => AwaitingApprovalInvTypeEnum, ref _awaitingApprovalInvTypeEnum, value);
        }
        /// <summary>
        /// Falls back to the USD key value when the global settings are missing or their group
        /// currency is blank.
        /// </summary>
        public string GroupCurrency
        {
            get
            {
                var usd = EnumsHelper.GetKeyValue(CurrencyConstants.USD);
                return VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency) ? VMService.ModuleService.GlobalSettings.GroupCurrency : usd;
            }
        }
        /// <summary>
        /// Compares against the same USD key value, so it is also true whenever the fallback above
        /// is used.
        /// </summary>
        public bool IsGroupCurrencyUSD
        {
            get
            {
                return GroupCurrency == EnumsHelper.GetKeyValue(CurrencyConstants.USD);
            }
        }

        public bool IsMultiAllocateAccountActionVisible
        {
            get { return _isMultiAllocateAccountActionVisible; }
            set { Set(() => IsMultiAllocateAccountActionVisible, ref _isMultiAllocateAccountActionVisible, value); }
        }

        /// <summary>
        /// Passes the command parameter straight to GetLineDetailsList, which ignores anything that
        /// is not a non-blank string.
        /// </summary>
        public RelayCommand<object> GetLineDetailsCommand => _getLineDetailsCommand ?? (_getLineDetailsCommand = new RelayCommand<object>(GetLineDetailsList));

        /// <summary>
        /// Commands are created lazily on first access and nulled in Cleanup. Each CanExecute
        /// delegate reads _isMenuOptionAvailable, which RaiseCommandChanged recomputes before it
        /// raises CanExecuteChanged.
        /// </summary>
        public RelayCommand DisplayInvoiceDetailCommand
        {
            get { return _displayInvoiceDetailCommand ?? (_displayInvoiceDetailCommand = new RelayCommand(ShowInvoiceDetail, CanShowInvoiceDetail)); }
        }

        public RelayCommand CreateInvoiceMemoCommand
        {
            get { return _createInvoiceMemoCommand ?? (_createInvoiceMemoCommand = new RelayCommand(CreateInvoiceMemo, CanCreateInvoiceMemo)); }
        }

        public RelayCommand DisputeCommand
        {
            get { return _disputeCommand ?? (_disputeCommand = new RelayCommand(Dispute, CanDispute)); }
        }

        public RelayCommand AuthoriseCommand
        {
            get { return _authoriseCommand ?? (_authoriseCommand = new RelayCommand(Authorise, CanAuthorise)); }
        }

        public RelayCommand ApproveCommand
        {
            get { return _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove)); }
        }

        public RelayCommand EditInvoiceCommand
        {
            get { return _editInvoiceCommand ?? (_editInvoiceCommand = new RelayCommand(EditInvoice, CanEditInvoice)); }
        }

        public RelayCommand CreateCreditNoteCommand
        {
            get { return _createCreditNoteCommand ?? (_createCreditNoteCommand = new RelayCommand(CreateCreditNote, CanCreateCreditNote)); }
        }

        public RelayCommand MatchCommand
        {
            get { return _matchCommand ?? (_matchCommand = new RelayCommand(MatchInvoice, CanMatch)); }
        }

        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteInvoice, CanDelete)); }
        }

        /// <summary>
        /// Has no CanExecute, so it is always enabled. The handler checks the row and its entity
        /// for null itself.
        /// </summary>
        public RelayCommand<NonPOInvoiceForApprovalViewModel> DownloadInvoiceDocumentCommand
        {
            get { return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<NonPOInvoiceForApprovalViewModel>(DownloadInvoiceDocument)); }
        }

        public RelayCommand ChangeRoutingCommand
        {
            get { return _changeRoutingCommand ?? (_changeRoutingCommand = new RelayCommand(ChangeRouting, CanChangeRouting)); }
        }

        public RelayCommand AllocateAccountCommand
        {
            get { return _allocateAccountCommand ?? (_allocateAccountCommand = new RelayCommand(AllocateAccount, CanAllocateAccount)); }
        }
        public RelayCommand<NonPOInvoiceForApprovalViewModel> OrderDetailCommand
        {
            get { return _orderDetailCommand ?? (_orderDetailCommand = new RelayCommand<NonPOInvoiceForApprovalViewModel>(NavigateToOrder)); }
        }

        public RelayCommand<AccountsPayableInvoiceViewModel> NavigateInvoiceDetailsCommand => _navigateInvoiceDetailsCommand ?? (_navigateInvoiceDetailsCommand = new RelayCommand<AccountsPayableInvoiceViewModel>(NavigateToInvoiceDetails));

        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshList));

        public RelayCommand NavigateToPayrollCommand => _navigateToPayrollCommand ?? (_navigateToPayrollCommand = new RelayCommand(NavigateToPayroll, CanNavigateToPayroll));

        public RelayCommand NormalToMultiTypeChange => _normalToMultiTypeChange ?? (_normalToMultiTypeChange = new RelayCommand(NormalToMultiInvTypeChange, CanNormalToMultiInvTypeChange));

        public RelayCommand MultiAllocateAccountCommand => _multiAllocateAccountCommand ?? (_multiAllocateAccountCommand = new RelayCommand(MultiAllocateAccount, CanMultiAllocateAccount));
        /// <summary>
        /// Print is added to the context menu only for commitment lists, and CanPrint requires
        /// exactly one selected row.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(PrintCommitmentDetails, CanPrint));
        /// <summary>
        /// The grid view passed as the command parameter becomes the export source through
        /// ExportNonPOInvoices.
        /// </summary>
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(ExportNonPOInvoices));
            }
        }

        /// <summary>
        /// Calls base.Refresh directly and bypasses the override below, so the user department,
        /// company status and authorisation roles are not reloaded.
        /// </summary>
        private void RefreshList()
        {
            base.Refresh();
        }

        #region Constructor
        /// <summary>
        /// Copies the input into a fresh InvoiceForApprovalRequest and loads security rights for
        /// the invoice type. It subscribes to four messenger notifications and hooks
        /// SetSelectedItem to OnRefreshComplete; Cleanup removes exactly these registrations.
        /// </summary>
        public TreeDetailNonPOViewModel(INavigationContext context, TreeDetailNonPOInputParameterViewModel input) : base(context, false)
        {

            // At most one of these three flags is true. A null type leaves all three false, and
            // the export file name then falls back to the NonPO_Invoice prefix.
            _awaitingApprovalInvTypeEnum = input.AwaitingApprovalInvoiceType;
            _isForCommitments = input.AwaitingApprovalInvoiceType.HasValue && input.AwaitingApprovalInvoiceType.Value == AwaitingApprovalInvoiceTypeEnum.Commitments;
            _isForAdvances = input.AwaitingApprovalInvoiceType.HasValue && input.AwaitingApprovalInvoiceType.Value == AwaitingApprovalInvoiceTypeEnum.Advances;
            _isForAgentInvoice = input.AwaitingApprovalInvoiceType.HasValue && input.AwaitingApprovalInvoiceType.Value == AwaitingApprovalInvoiceTypeEnum.AgentInvoices;
            _accountingCompanyId = input.AccountingCompanyId;
            _coyType = input.CoyType;
            // One slot per InvoiceManagementActionMenus value, indexed by the enum cast to int.
            // All slots start false, so every flag-gated command stays disabled until
            // EvaluateContextMenuOptions runs.
            _isMenuOptionAvailable = new bool[Enum.GetValues(typeof(Enumerations.InvoiceManagementActionMenus)).Length];
            _request = new InvoiceForApprovalRequest();
            _request.AccountingCompanyId = input.AccountingCompanyId;
            _request.IsForEntityAccountingCompany = input.IsForEntityAccountingCompany;
            _request.IsShowAgedInvoices = input.ShowAgedInvoices;
            // Show-all-department starts on only when a default voucher is supplied. A blank or
            // whitespace voucher leaves it off.
            _request.IsShowAllDepartment = !string.IsNullOrWhiteSpace(input.DefaultSelectedVoucher);
            _request.AwaitingApprovalInvoiceType = input.AwaitingApprovalInvoiceType == null ? null : input.AwaitingApprovalInvoiceType;
            // VChat is shown only for APL company types, and only when the input also asks for it.
            ShowVChatOnView = _coyType == VesselEntityType.APL && input.ShowVChatOnView;
            // The menu item is forwarded only when all three hold: no accounting company is given,
            // the list is not for an entity, and the item is not the accounting-company menu type.
            // GetItems uses its presence to decide whether to fetch.
            if (string.IsNullOrEmpty(input.AccountingCompanyId) && !input.IsForEntityAccountingCompany && input.MenuItem != null && input.MenuItem.UserMenuItemType != UserMenuItemType.ACCOUNT_PAYABLE_ACCOUNTING_COMPANY)
            {
                _request.MenuItem = input.MenuItem;
            }
            // An empty status list is treated like null and leaves the request's status filter
            // untouched.
            if (input.Status != null && input.Status.Any())
            {
                _request.Status = input.Status;
            }
            _vesselName = input.VesselEntityName;
            _vesselEntityName = input.VesselEntityName;
            _userLimitList = input.UserLimitList;

            // Rights are loaded once for the type. A null type, or any type other than Normal,
            // Commitments or the three crew types, falls to the agent branch, and a null type gets
            // the Agent Invoice export name. The crew types set no ExportFileName.
            if (_request.AwaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.Normal)
            {
                SetControlRightsForNonPOInvoices();
                // With company id ABC this yields "ABC_Non PO Invoice_" followed by the short
                // date, with slashes and backslashes turned into dashes so the value can serve as
                // a file name.
                ExportFileName = string.Format(_accountingCompanyId + "_Non PO Invoice_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
            }
            else if (_request.AwaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.Commitments)
            {
                SetControlRightsForCommitment();
                ExportFileName = string.Format(_accountingCompanyId + "_Commitment_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
            }
            else if (_request.AwaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.CrewAccrual ||
                   _request.AwaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.Payroll ||
                   _request.AwaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.CrewAdvances)
            {
                SetControlRightsForCrewTabInvoices();
            }
            else
            {
                SetControlRightsForAgents();
                if (_request.AwaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.Advances)
                {
                    ExportFileName = string.Format(_accountingCompanyId + "_Advance_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
                }
                else
                {
                    ExportFileName = string.Format(_accountingCompanyId + "_Agent Invoice_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
                }
            }

            // Must follow the SetControlRights calls above, because InitialiseContextMenu builds
            // the menu from the visibility flags they set.
            ContextMenu = InitialiseContextMenu();
            _vesManagementDetailsList = input.VesManagementDetailsList;
            _defaultSelectedVoucher = input.DefaultSelectedVoucher;
            AutoPage = true;
            // The entity-changed message and the three tokens "RollbackFromAp", "Refresh Selected"
            // and "Linked Unlinked Credit Note" each end in a base refresh. The tokens must match
            // the ones used in Cleanup.
            Messenger.Default.Register<EntityChangedMessage<NonPOInvoiceForApprovalViewModel>>(this, EntityUpdated);
            Messenger.Default.Register<bool>(this, "RollbackFromAp", RefreshOnRollBack);
            Messenger.Default.Register<List<ApproveInvoiceViewModel>>(this, "Refresh Selected", SetSelectedItemsAfterRefresh); 
            Messenger.Default.Register<string>(this, "Linked Unlinked Credit Note", RefreshOnLinkUnlinkCreditNote);
            // After each refresh, SetSelectedItem reselects the remembered invoice and
            // re-evaluates every command.
            OnRefreshComplete += SetSelectedItem;
        }

        /// <summary>
        /// Parameterless constructor on a design navigation context. It uses a fixed company id and
        /// rows from Randomizer, and blocks on the randomizer task through Result.
        /// </summary>
        public TreeDetailNonPOViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            _accountingCompanyId = "TQAH";
            _selectedMenuItem = new UserMenuItem();
            var designItems = Randomizer.GetNonPODetailsInvoice(_accountingCompanyId, NavigationContext, null).Result;
            OnSelectedItemsChanged(designItems);
        }

        /// <summary>
        /// Reads the company's inactive flag and sets _isCoyActive to its opposite. A cancelled
        /// call or a null result leaves _isCoyActive unchanged, and that field starts false.
        /// </summary>
        private async Task GetAccCompanyAdditionalInfo(string coyId, CancellationToken token)
        {
            AccountingCompanyDetail result = null;
            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException) { }
            finally { }

            if (result != null)
            {
                _isCoyActive = !result.IsInactive;
            }
        }
        /// <summary>
        /// Used for Advances, agent invoices and any unmatched type. Only the edit key depends on
        /// the type. Match, Copy To Credit Note, Navigate To Payroll and Change To Multi stay at
        /// their default false, so those menu entries never appear for these lists.
        /// </summary>
        private void SetControlRightsForAgents()
        {
            IsEditInvoiceActionVisible = _request.AwaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.Advances ?
                VMService.ModuleService.GetSecurityKey("Invoicing", "1AF00BA2-8BD1-4273-A8B5-560E3FEA791B").Permission
                : VMService.ModuleService.GetSecurityKey("Invoicing", "2CA86560-7E2F-439B-8E38-42ED7B052269").Permission;
            IsAllocateAccountActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "81A18230-1AF4-42AF-AD1F-E361987F2512").Permission;
            IsApproveActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "8AAB2B70-458F-44A7-9847-DBB7D1EC3A28").Permission;
            IsDisputeActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "A5D06C83-3A60-421B-8BD9-E0E615D8DC4F").Permission;
            IsResolveDisputeActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "4771EB46-5642-474F-8A88-00F354AF4E71").Permission;
            IsChangeRoutingActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "4728F472-12E0-4BD7-989E-8A7B1755177F").Permission;
            IsDeleteActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "85F07221-BBC0-4DA4-B92A-C248C1F207EA").Permission;
            IsCreateMemoActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "A28D2982-9644-42C4-983B-0D71C5EC8ADB").Permission;
            _canApproveAllDepartmentPermission = VMService.ModuleService.GetSecurityKey("Invoicing", "14E27551-8282-491D-BCA9-18DB9D6D7E22").Permission;
        }

        /// <summary>
        /// For commitments, each flag reads a CAR-specific key when the company type is CAR and a
        /// different key otherwise. Outside CAR, Approve also needs a user limit list, and Delete
        /// is never granted for CAR.
        /// </summary>
        private void SetControlRightsForCommitment()
        {
            IsEditInvoiceActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "ED3D2953-381E-4E3B-A8C7-9DB033291D9B").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "670E511F-997F-4784-B5F2-A67E5018F59B").Permission;
            IsAllocateAccountActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "DEB17838-CD14-4834-81CB-ED56906E6AD6").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "7646231F-4F2C-47D0-BD63-4D8F7826AB6A").Permission;
            IsApproveActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "0FA78793-D35E-4CAA-96F1-A8F5B69B3B65").Permission
            : _userLimitList != null && VMService.ModuleService.GetSecurityKey("Invoicing", "7C735CDC-6F86-4660-B7BC-F9BAEA4A1CB4").Permission;
            IsDisputeActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "271FAC4A-7897-475C-B7F9-ECE863573F7B").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "C69695AB-8932-43CD-9FCC-E58981DCC48E").Permission;
            IsResolveDisputeActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "A7DAED48-CC09-48C4-B5AA-46CD2BF983E0").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "AE6952C0-794F-4EC7-BE9E-80DA44782663").Permission;
            IsChangeRoutingActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "5C7EB53A-EADF-46BC-9794-59B449D73AD0").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "007010B1-576C-438D-B073-8D31F6990CC0").Permission;
            IsDeleteActionVisible = _coyType != VesselEntityType.CAR && VMService.ModuleService.GetSecurityKey("Invoicing", "4EC03981-D7A4-4DEE-9071-DEC37046A5D6").Permission;
            IsCreateMemoActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "EFDFE5A7-506F-472F-86DA-915B9B26B007").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "A4319248-A869-4839-960B-A657257F79A5").Permission;

            // Not a menu flag. CanApprove uses it to skip the department match.
            _canApproveAllDepartmentPermission = _coyType == VesselEntityType.CAR ? VMService.ModuleService.GetSecurityKey("Invoicing", "86EDF4C1-5E1F-44F3-A96F-CD879AF965B9").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "DAF4A3EC-E951-469D-81ED-C296F3E84AF9").Permission;
        }
        /// <summary>
        /// Same CAR/non-CAR split for Normal invoices. Match, Delete and Change To Multi are never
        /// granted for CAR, Approve outside CAR also needs a user limit list, and multi-allocate is
        /// switched off outright.
        /// </summary>
        private void SetControlRightsForNonPOInvoices()
        {
            IsApproveActionVisible = _coyType == VesselEntityType.CAR ?
                VMService.ModuleService.GetSecurityKey("Invoicing", "1B39775E-1959-4350-B6A3-03DA71F2B2C9").Permission
                : _userLimitList != null && VMService.ModuleService.GetSecurityKey("Invoicing", "438D2ED8-2244-4DF1-9D73-A74163DF7C4D").Permission;
            IsAllocateAccountActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "0899BEDA-D04E-474F-B894-27105427E445").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "9BE8E556-744A-4A26-AE05-79C279A8008D").Permission;
            IsEditInvoiceActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "6AA60C53-FE07-4504-84BF-4FB66F11F93D").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "94BC7B5B-5548-4F60-AAC8-266A9DD09960").Permission;
            IsCreateMemoActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "8A079A3C-BF31-441F-8E9E-9CDB32AC4078").Permission
             : VMService.ModuleService.GetSecurityKey("Invoicing", "AFD7150E-B8EB-4AF9-BB2A-43AF5F03D3EA").Permission;
            IsDisputeActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "8AD878BD-FEAC-4ECC-B2F9-67C444AABE9E").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "D2505CA6-E2FF-425D-9EFD-BEB35F8A1849").Permission;
            IsResolveDisputeActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "D41FCBA2-CEDE-478A-8500-28BED0116AF9").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "97DBB9FC-EC8A-4E17-AD2F-6839C61A6681").Permission;
            IsChangeRoutingActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "A3ED5C2E-B8E3-4176-A9A6-D622F4F58A06").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "16A9C329-9093-4F4C-A670-CC20E93A1191").Permission;
            IsMatchActionVisible = _coyType != VesselEntityType.CAR && VMService.ModuleService.GetSecurityKey("Invoicing", "B308D0BA-6480-4495-8BFE-E0A1F32EB8A7").Permission;
            IsDeleteActionVisible = _coyType != VesselEntityType.CAR && VMService.ModuleService.GetSecurityKey("Invoicing", "7FD752A4-7956-4064-8559-057F4A43C9AD").Permission;
            IsCopyToCreditNoteActionVisible = _coyType == VesselEntityType.CAR ?
            VMService.ModuleService.GetSecurityKey("Invoicing", "64C4C571-E032-4F79-83DC-AB595FFAE840").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "8E1FA21F-1982-4B5C-B42A-938D5F2853AD").Permission;
            _canApproveAllDepartmentPermission = _coyType == VesselEntityType.CAR ? VMService.ModuleService.GetSecurityKey("Invoicing", "3429D697-0208-46CC-9C30-E3C255BA8654").Permission
            : VMService.ModuleService.GetSecurityKey("Invoicing", "CA4EC6B2-C5C8-4FDB-B700-BE26A1021A4B").Permission;
            IsNormalToMultiTypeChangeActionVisible = _coyType != VesselEntityType.CAR && VMService.ModuleService.GetSecurityKey("Invoicing", "4E1B00BC-59CA-413F-99C5-8979BF199AE0").Permission;
            IsMultiAllocateAccountActionVisible = false;
        }
        /// <summary>
        /// Each crew type reads its own approve and allocate keys, and only CrewAccrual can show
        /// Navigate To Payroll. The approve-all-department permission is loaded only for APL
        /// companies; otherwise it stays false and CanApprove demands a department match. The memo
        /// key at the end applies to all three crew types.
        /// </summary>
        private void SetControlRightsForCrewTabInvoices()
        {
            if (_request.AwaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.CrewAccrual)
            {
                IsApproveActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "7724595E-4797-44B6-8ABF-27A68D4C7C80").Permission;
                IsAllocateAccountActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "A9B12470-E78A-4358-939C-2AEB283F677E").Permission;
                IsNavigateToPayrollActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "5FBE75D2-3286-47BD-99C9-77567E7D20D4").Permission;

                if (_coyType == VesselEntityType.APL)
                {
                    _canApproveAllDepartmentPermission = VMService.ModuleService.GetSecurityKey("Invoicing", "CAA89799-6F68-4C8E-BEE4-FC3896C6DD5D").Permission;
                }
            }
            else if (_request.AwaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.Payroll)
            {
                IsApproveActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "E05F0644-2BD9-42B9-B05F-230F6FE8D6FE").Permission;
                IsAllocateAccountActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "6A214DA9-5068-4416-8651-30C114AE9E3C").Permission;
                IsNavigateToPayrollActionVisible = false;

                if (_coyType == VesselEntityType.APL)
                {
                    _canApproveAllDepartmentPermission = VMService.ModuleService.GetSecurityKey("Invoicing", "7A470099-A0ED-45B9-9DE1-97CF3E71D423").Permission;
                }
            }
            else if (_request.AwaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.CrewAdvances)
            {
                IsApproveActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "D6B5BF25-E312-436B-BCD2-3F71481C0AAA").Permission;
                IsAllocateAccountActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "49E1C37B-C80E-4E56-8137-581F6B108734").Permission;
                IsNavigateToPayrollActionVisible = false;

                if (_coyType == VesselEntityType.APL)
                {
                    _canApproveAllDepartmentPermission = VMService.ModuleService.GetSecurityKey("Invoicing", "42D351A2-0968-4CCA-9C1B-102B4289BC77").Permission;
                }
            }

            IsCreateMemoActionVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "37B829FB-3525-4B4D-893E-94E53ED82BF1").Permission;
        }
        #endregion

        /// <summary>
        /// Two fetch paths share one request. The first path covers non-entity lists that have a
        /// menu item or a company id, and builds rows with the vessel management details and the
        /// _authRoles that Refresh loaded. Otherwise the entity-name columns are recomputed, and if
        /// a menu item exists or the list is for an entity, rows are built without those details
        /// and with the entity flag true. No data, a cancellation, or a request that fits neither
        /// path returns the empty result; other exceptions propagate.
        /// </summary>
        protected override async Task<ScrollResult<List<NonPOInvoiceForApprovalViewModel>>> GetItems(PagedRequest pagedRequest,CancellationToken token)
        {
            if (_request != null && (_request.MenuItem != null || !string.IsNullOrWhiteSpace(_request.AccountingCompanyId)) && !_request.IsForEntityAccountingCompany)

            {
                try
                {

                    // The base paged request and the filter request are combined into one core
                    // paged request for the service.
                    var data = await VMService.DataService.AccountsServiceCoreAPI
                                                                    .GetInvoicesForApprovalPaged(new Common.Model.Common.CorePagedRequest<InvoiceForApprovalRequest>(pagedRequest, _request), token);

                    if (data != null && data.Result != null && data.Result.Any())
                    {
                        var cynotec = data.Result.Select(x => new NonPOInvoiceForApprovalViewModel(x, NavigationContext, null, _vesManagementDetailsList, false, _authRoles)).ToList();
                        return new ScrollResult<List<NonPOInvoiceForApprovalViewModel>>(cynotec, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);

                     }
                }
                catch (OperationCanceledException) { }
            }
            else
            {
                // Example: an entity list with a blank company id sets ShowEntityName true. Every
                // other case reaching this branch sets it false.
                if (_request != null && string.IsNullOrWhiteSpace(_request.AccountingCompanyId) && _request.IsForEntityAccountingCompany)
                {
                    ShowEntityName = true;
                }
                else
                {
                    ShowEntityName = false;
                }
                // ShowVesselName and ShowCoyId are computed properties, so they are raised
                // together with ShowEntityName.
                this.RaisePropertyChanged(() => ShowEntityName);
                this.RaisePropertyChanged(() => ShowVesselName);
                this.RaisePropertyChanged(() => ShowCoyId);
                try
                {
                    if (_request.MenuItem != null || _request.IsForEntityAccountingCompany)
                    {
                        var data = await VMService.DataService.AccountsServiceCoreAPI
                                                                        .GetInvoicesForApprovalPaged(new Common.Model.Common.CorePagedRequest<InvoiceForApprovalRequest>(pagedRequest, _request), token);

                        if (data != null && data.Result != null && data.Result.Any())
                        {
                            var cynotec = data.Result.Select(x => new NonPOInvoiceForApprovalViewModel(x, NavigationContext, null, null, true, null)).ToList();
                            return new ScrollResult<List<NonPOInvoiceForApprovalViewModel>>(cynotec, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);

                        }
                    }
                }
                catch (OperationCanceledException) { }
            }

            return ScrollResult<List<NonPOInvoiceForApprovalViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Decides whether the company is active for non-entity lists. The deactivated menu type
        /// means inactive, and any other non-null menu type except the accounting-company one
        /// counts as active without a service call. Otherwise the service is asked, but only when a
        /// company id exists. Entity lists are skipped here because Refresh marks them active
        /// itself.
        /// </summary>
        private async Task CheckCoyIsActiveOrInactive(CancellationToken token)
        {
            var userMenuItem = _request.MenuItem?.UserMenuItemType;
            if (!_request.IsForEntityAccountingCompany)
            {
                if (userMenuItem == UserMenuItemType.ACC_COMPANY_DEACTIVATED)
                {
                    _isCoyActive = false;
                }
                else if (userMenuItem != null && userMenuItem != UserMenuItemType.ACCOUNT_PAYABLE_ACCOUNTING_COMPANY && userMenuItem != UserMenuItemType.ACC_COMPANY_DEACTIVATED)
                {
                    _isCoyActive = true;
                }
                else if (!string.IsNullOrEmpty(_accountingCompanyId))
                {
                    await GetAccCompanyAdditionalInfo(_accountingCompanyId, token);
                }
            }
        }

        /// <summary>
        /// async void command handler. Only a non-blank string voucher, together with a known
        /// company id, starts the lookup.
        /// </summary>
        private async void GetLineDetailsList(object voucher)
        {
            if (voucher is string voucherNumber && !string.IsNullOrWhiteSpace(voucherNumber) && !string.IsNullOrWhiteSpace(_accountingCompanyId))
            {
                await GetLineDetailsListAsync(_accountingCompanyId, voucherNumber);
            }
        }

        /// <summary>
        /// Empties or creates the list first so stale lines never show, then swaps in a fresh
        /// current cancellation token. The list's busy marker stays on until the call ends,
        /// including on cancellation, and a null or empty result leaves the list empty.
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

            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            List<Lookup> result = null;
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
            catch (OperationCanceledException) { }
            finally
            {
                LineDetailsList.RemoveIsBusy();
            }
        }
        private string _exportFileName;
        /// <summary>
        /// Remembers the changed invoice for reselection only when it has both a company id and a
        /// voucher number. It then refreshes through the base rather than the override and passes
        /// the entity on to the base EntityUpdated handler.
        /// </summary>
        private void EntityUpdated(EntityChangedMessage<NonPOInvoiceForApprovalViewModel> item)
        {
            if (item.Entity != null && item.Entity.Entity != null && !string.IsNullOrEmpty(item.Entity.Entity.AccountingCompanyId) && !string.IsNullOrEmpty(item.Entity.Entity.InvoiceVoucherNumber))
            {

                _setSelectedItem = item.Entity;
            }
            base.Refresh();

            base.EntityUpdated(item.Entity);

        }

        /// <summary>
        /// Refreshes through the base, so the user and company state loaded by the override stay as
        /// they were.
        /// </summary>
        public void RefreshOnRollBack(bool obj)
        {
            base.Refresh();

        }

        /// <summary>
        /// Keeps only invoices with a non-blank header id. A null or empty list leaves the
        /// previously stored list in place before the base refresh.
        /// </summary>
        private void SetSelectedItemsAfterRefresh(List<ApproveInvoiceViewModel> nonApprovedInvoices)
        {
            if (nonApprovedInvoices != null && nonApprovedInvoices.Any())
            {
                _nonApprovedInvoicesList = nonApprovedInvoices.Where(i => !string.IsNullOrWhiteSpace(i.InvoiceHeaderId)).ToList();
            }
            base.Refresh();
        }
        /// <summary>
        /// Reads the flag that EvaluateContextMenuOptions sets, which is true only for a single
        /// selection.
        /// </summary>
        public bool CanShowInvoiceDetail()
        {
            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ShowInvoiceDetail];
        }
        /// <summary>
        /// Acts only on exactly one selected row. Payroll lists open the crew invoice dialog, and
        /// every other type opens the common invoice dialog with the entity and VChat flags.
        /// </summary>
        public void ShowInvoiceDetail()
        {
            if (SelectedItemCount == 1)
            {
                var curItem = SelectedItems.FirstOrDefault();
                if (_request.AwaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.Payroll)
                {
                    VMService.ModuleNavigationService.AccountsPayable.NavigateCrewInvoiceDetailDialogView(NavigationContext, curItem.AccountingCompanyId, curItem.Entity.InvoiceVoucherNumber, curItem.Entity.InvoiceHeaderId, IsCreateMemoActionVisible);
                }
                else
                {
                    VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, curItem.AccountingCompanyId, curItem.Entity.InvoiceVoucherNumber, curItem.Entity.InvoiceHeaderId, IsCreateMemoActionVisible, _isEntity, false, ShowVChatOnView, null);
                }
            }
        }
        /// <summary>
        /// Uses the view model's own company id rather than the item's, and fixes the create-memo
        /// flag to true.
        /// </summary>
        private void NavigateToInvoiceDetails(AccountsPayableInvoiceViewModel selectedItem)
        {
            if (selectedItem != null)            {
                VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, _accountingCompanyId, selectedItem.Entity.VoucherNumber, selectedItem.Entity.InvoiceHeaderId, true, _isEntity, null, false);
            }
        }
        /// <summary>
        /// Rebuilds the availability array from the current selection. nonPOCommitCheck matters
        /// only for commitment lists: there, every selected row must have a commitment type other
        /// than the purchase-order live key, or every action gated on the check turns off. Approval
        /// is validated per distinct authorisation level against the user's limit list, and then
        /// requires every row to be NotApproved or Disputed. A null SelectedItems leaves the
        /// previous flags unchanged.
        /// </summary>
        private void EvaluateContextMenuOptions()
        {

            if (SelectedItems == null)
                return;
            var curItemSelected = SelectedItems.ToArray();
            var nonPOCommitCheck = curItemSelected.All(x => _isForCommitments ? x.CommitmentType != EnumsHelper.GetEnumMetadata<AccountsSourceType, EnumValueDataAttribute>(AccountsSourceType.PURCHASE_ORDERS).LiveKeyValue : true);
            if (_request != null)
            {
                // With no limit list, approval stays invalid except for entity lists, which skip
                // the level checks entirely.
                var invoiceApprovalValidated = _request.IsForEntityAccountingCompany || _userLimitList != null;
                if (invoiceApprovalValidated)
                {
                    // Rows flagged as level-0 group invoices take no part in the level check.
                    var invoiceAuthorisationLevel = curItemSelected.Where(x => !x.IsLevel0GroupInvoice).Select(x => x.InvoiceAuthorisationLevel).Distinct().ToList();
                    foreach (var invoiceAuth in invoiceAuthorisationLevel)
                    {
                        // Worked cases with limits {1, 2}: a null level fails because 0 is not in
                        // the list, level 0 fails, level 3 fails because it is absent and every
                        // limit is below it, and level 1 passes. With limits {2}, level 1 passes
                        // because 2 is not below 1.
                        if (_userLimitList != null)
                        {
                            if (invoiceAuth == null)
                            {
                                invoiceApprovalValidated = _userLimitList.Contains(0);
                            }
                            else if (invoiceAuth == 0 && !_userLimitList.Contains(invoiceAuth.Value))
                            {
                                invoiceApprovalValidated = false;
                            }
                            else if (!_userLimitList.Contains(invoiceAuth.Value) && _userLimitList.All(priority => (priority < invoiceAuth.Value)))
                            {
                                invoiceApprovalValidated = false;
                            }
                        }

                        // The first failing level ends the loop, so a later level cannot set the
                        // result back to true.
                        if (!invoiceApprovalValidated)
                        {
                            break;
                        }
                    }
                    if (invoiceApprovalValidated)
                    {
                        invoiceApprovalValidated = curItemSelected.All(x => x.ApprovalStatus == InvoiceApprovalStatus.NotApproved || x.ApprovalStatus == InvoiceApprovalStatus.Disputed) && nonPOCommitCheck;
                    }
                }

                // Single-row rules: Allocate and Edit need a row with a null or zero authorisation
                // level. Change To Multi also needs a source type other than the commercial
                // approval queue key, but it ignores the commitment check.
                var singleItem = curItemSelected.Length == 1;
                var singleItemWithNoInvoiceAuthLevel = (singleItem && curItemSelected.Any(x => x.InvoiceAuthorisationLevel == null || x.InvoiceAuthorisationLevel == 0)) && nonPOCommitCheck;
                var singleItemWithNoInvoiceAuthLevelDiffGrp = singleItem && curItemSelected.Any(x => x.InvoiceAuthorisationLevel == null || x.InvoiceAuthorisationLevel == 0) && curItemSelected.Any(x => x.AstId != EnumsHelper.GetKeyValue(AccountsSourceType.CommercialInvoicesApprovalQueue));
                var atLeastOneItem = curItemSelected.Any();
                _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ActionAllocate] = singleItemWithNoInvoiceAuthLevel;
                _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ApproveMulti] = atLeastOneItem && invoiceApprovalValidated;
                _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ChangeRouting] = atLeastOneItem && nonPOCommitCheck;
                // Credit note needs exactly one row with the INVOICE attribute and an AP or AC
                // journal type.
                _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.CreateCreditNote] = singleItem && curItemSelected.Any(x => x.Attribute == (int)InvoiceAttribute.INVOICE && (x.JournalType == EnumsHelper.GetKeyValue(JournalType.AP) || x.JournalType == EnumsHelper.GetKeyValue(JournalType.AC)));
                _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.CreateInvoiceMemo] = singleItem;
                _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.Delete] = atLeastOneItem && nonPOCommitCheck;
                _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.Dispute] = singleItem && (curItemSelected.Any(x => x.InvoiceHeaderStatus != InvoiceStatus.Disputed)) && nonPOCommitCheck;
                _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.EditInvoice] = singleItemWithNoInvoiceAuthLevel;
                _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.NormalToMultiTypeChange] = singleItemWithNoInvoiceAuthLevelDiffGrp;

                // Entity lists never write Match here, so for them it keeps its initial false.
                if (_request != null && !_request.IsForEntityAccountingCompany)
                {
                    // Match needs two or more rows. The matching rules themselves are checked in
                    // MatchInvoice.
                    _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.Match] = curItemSelected.Length > 1;
                }

                // Authorise drives Resolve Dispute and mirrors Dispute: it needs one row that is
                // already Disputed rather than one that is not.
                _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.Authorise] = singleItem && (curItemSelected.Any(x => x.InvoiceHeaderStatus == InvoiceStatus.Disputed)) && nonPOCommitCheck;
                _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ShowInvoiceDetail] = singleItem;
                // Multi-allocate needs at least one row and no Disputed row. The line and account
                // rules are checked later in ValidateMultiInvoice.
                _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.MultiAllocate] = atLeastOneItem && !curItemSelected.Any(x => x.InvoiceHeaderStatus == InvoiceStatus.Disputed);
            }
        }

        /// <summary>
        /// The flags are recomputed first because each CanExecute reads them when CanExecuteChanged
        /// is raised.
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
            PrintCommand.RaiseCanExecuteChanged();
            NavigateToPayrollCommand.RaiseCanExecuteChanged();
            NormalToMultiTypeChange.RaiseCanExecuteChanged();
            MultiAllocateAccountCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Runs after each refresh and from OnActionCompleted. When rows are loaded, it selects the
        /// row whose voucher number and company id both match the remembered invoice, and clears
        /// the pending value even if no row matches. When no rows are loaded, it keeps the pending
        /// value for the next refresh. Commands are re-evaluated in every case.
        /// </summary>
        public void SetSelectedItem()
        {
            if (_setSelectedItem != null)
            {
                if (Items != null && Items.Any())
                {
                    if (_setSelectedItem.Entity != null && !string.IsNullOrEmpty(_setSelectedItem.Entity.InvoiceVoucherNumber))
                    {
                        SelectedItem = Items.Where(x => x.InvoiceVoucherNumber == _setSelectedItem.Entity.InvoiceVoucherNumber && x.AccountingCompanyId == _setSelectedItem.Entity.AccountingCompanyId).FirstOrDefault();
                        _setSelectedItem = null;
                        if (SelectedItem != null)
                        {
                            SelectedItem.IsSelected = true;
                        }
                    }
                    _setSelectedItem = null;
                }
            }
            RaiseCommandChanged();
        }

        /// <summary>
        /// Uses only the first selected invoice. The title reads, for example, "Dispute Invoice -
        /// INV1 (ABC)", and OnActionCompleted runs when the dialog finishes.
        /// </summary>
        private void Dispute()
        {
            if (SelectedItems != null)
            {
                var invoice = SelectedItems.FirstOrDefault();
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateDisputeInvoice(NavigationContext,
                    invoice.Entity,
                    false,
                    _vesselName,
                    string.Format("Dispute Invoice - {0} ({1})", invoice.InvoiceNumber, invoice.AccountingCompanyId), _isEntity, OnActionCompleted);
            }
        }

        /// <summary>
        /// Clearing Items first makes SetSelectedItem skip matching and keep the remembered
        /// invoice. The OnRefreshComplete handler then reselects it once the base refresh reloads
        /// the rows.
        /// </summary>
        private void OnActionCompleted()
        {
            _setSelectedItem = SelectedItems.FirstOrDefault();
            Items.Clear();

            SetSelectedItem();
            base.Refresh();
        }

        /// <summary>
        /// Every selection change re-runs EvaluateContextMenuOptions and raises CanExecuteChanged
        /// on all the commands.
        /// </summary>
        public override void SelectedItemsChanged(ObservableCollection<NonPOInvoiceForApprovalViewModel> selectedItems)
        {
            base.SelectedItemsChanged(selectedItems);

            RaiseCommandChanged();
        }

        /// <summary>
        /// Dispute needs the flag, an active company, and a first row that has a department name
        /// and a department id equal to the current user's. Commitment lists also need a row that
        /// started as a commitment.
        /// </summary>
        private bool CanDispute()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                var curInvoice = SelectedItems.FirstOrDefault();
                if (curInvoice != null)
                {
                    if (curInvoice.DepartmentName != null)
                    {
                        if (_isForCommitments)
                        {
                            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.Dispute] && curInvoice.DepartmentId == _userDepartmentId && curInvoice.InhStartedAsCommitment && _isCoyActive;
                        }
                        else
                        {
                            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.Dispute] && curInvoice.DepartmentId == _userDepartmentId && _isCoyActive;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Opens the same dispute dialog with the resolve flag set to true and a "Resolve Dispute"
        /// title.
        /// </summary>
        private void Authorise()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                var invoice = SelectedItems.FirstOrDefault();
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateDisputeInvoice(NavigationContext,
                    invoice.Entity,
                    true,
                    _vesselName,
                    string.Format("Resolve Dispute - {0} ({1})", invoice.InvoiceNumber, invoice.AccountingCompanyId), _isEntity, OnActionCompleted);
            }
        }

        private bool CanAuthorise()
        {
            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.Authorise] && _isCoyActive;
        }

        /// <summary>
        /// A selected non-ADM Opex NonPO invoice goes to the single-invoice approval view.
        /// Otherwise all selected rows go to the multi-invoice approval view with the Approved
        /// status and the list's invoice type.
        /// </summary>
        private void Approve()
        {
            if ((SelectedItem != null) && (SelectedItem.Cmt_Id != EnumsHelper.GetKeyValue(CompanyTypeEnum.ADM)) && (SelectedItem.IsOpexNonPO == true))
            {
                var invoice = SelectedItem;
                VMService.ModuleNavigationService.Invoicing.InvoicingApproveInvoiceForNonPO(NavigationContext, InvoiceStatus.Approved, invoice);
            }
            else
            {
                var invoices = new List<NonPOInvoiceForApprovalViewModel>(SelectedItems);
                var additionalParameters = new Dictionary<string, object>()
                {
                     {"Status", InvoiceStatus.Approved},
                     {"Invoices", invoices},
                     { "AwaitingApprovalInvoiceTypeEnum", _awaitingApprovalInvTypeEnum}
                };
                VMService.ModuleNavigationService.Invoicing.InvoicingApproveInvoice(NavigationContext, additionalParameters);
            }
        }

        /// <summary>
        /// When the current item is Opex NonPO and any selected row is non-ADM, exactly one row
        /// must be selected, or the result is false; for example, two such rows give false. In both
        /// branches only the first row is checked: it needs a department name, the ApproveMulti
        /// flag and an active company. Without the approve-all-department permission its department
        /// must also match the user's, and commitment lists also need a row that started as a
        /// commitment.
        /// </summary>
        private bool CanApprove()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                if (SelectedItem.IsOpexNonPO == true && SelectedItems.Any(x => x.Cmt_Id != EnumsHelper.GetKeyValue(CompanyTypeEnum.ADM)))                 {
                    if (SelectedItemCount == 1)
                    {
                        var curInvoice = SelectedItems.FirstOrDefault();

                        if (curInvoice != null)
                        {
                            if (curInvoice.DepartmentName != null)
                            {
                                if (_canApproveAllDepartmentPermission)
                                {
                                    if (_isForCommitments)
                                    {
                                        return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ApproveMulti] && curInvoice.InhStartedAsCommitment && _isCoyActive;
                                    }
                                    else
                                    {
                                        return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ApproveMulti] && _isCoyActive;
                                    }
                                }
                                else
                                {
                                    if (_isForCommitments)
                                    {
                                        return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ApproveMulti] && curInvoice.DepartmentId == _userDepartmentId && curInvoice.InhStartedAsCommitment && _isCoyActive;
                                    }
                                    else
                                    {
                                        return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ApproveMulti] && curInvoice.DepartmentId == _userDepartmentId && _isCoyActive;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    var curInvoice = SelectedItems.FirstOrDefault();
                    if (curInvoice != null)
                    {
                        if (curInvoice.DepartmentName != null)
                        {
                            if (_canApproveAllDepartmentPermission)
                            {
                                if (_isForCommitments)
                                {
                                    return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ApproveMulti] && curInvoice.InhStartedAsCommitment && _isCoyActive;
                                }
                                else
                                {
                                    return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ApproveMulti] && _isCoyActive;
                                }
                            }
                            else
                            {
                                if (_isForCommitments)
                                {
                                    return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ApproveMulti] && curInvoice.DepartmentId == _userDepartmentId && curInvoice.InhStartedAsCommitment && _isCoyActive;
                                }
                                else
                                {
                                    return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ApproveMulti] && curInvoice.DepartmentId == _userDepartmentId && _isCoyActive;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Edit also requires its visibility right, which most CanExecute methods here do not
        /// check.
        /// </summary>
        private bool CanEditInvoice()
        {
            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.EditInvoice] && IsEditInvoiceActionVisible && _isCoyActive;
        }
        /// <summary>
        /// Packs the first row's identifiers into a parameter dictionary and routes by invoice
        /// type: Commitments go to the commitment editor, and Advances and AgentInvoices go to the
        /// agent advances view, with ForAgentInvoices added for agent invoices. Normal goes to the
        /// invoice editor with EttId. Crew types match no case and do nothing, and a null type
        /// navigates only for entity lists, without EttId.
        /// </summary>
        private void EditInvoice()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                var invoice = SelectedItems.FirstOrDefault();
                var parameters = new Dictionary<string, object>() {
                    { "CoyId", invoice.AccountingCompanyId },
                    { "VoucherNumber", invoice.InvoiceVoucherNumber },
                    { "InvoiceNumber",invoice.InvoiceNumber },
                    { "InvoiceApprovalStatus",invoice.ApprovalStatus },
                    {"IsInvoiceCreatedInInvoiceApproval", invoice.IsInvoiceCreatedInInvoiceApproval },
                    {"IsCalledForEntitynvoiceManagement",_request.IsForEntityAccountingCompany},
                    {"EttId",invoice.EttId}
                };
                if (_request.AwaitingApprovalInvoiceType != null)
                {
                    switch (_request.AwaitingApprovalInvoiceType)
                    {
                        case AwaitingApprovalInvoiceTypeEnum.Commitments:
                            VMService.ModuleNavigationService.Invoicing.NavigateAddEditCommitmentsDialogView(NavigationContext, parameters);
                            break;
                        case AwaitingApprovalInvoiceTypeEnum.Advances:
                            VMService.ModuleNavigationService.Invoicing.NavigateToAgentAdvances(NavigationContext, parameters);
                            break;
                        case AwaitingApprovalInvoiceTypeEnum.AgentInvoices:
                            parameters.Add("ForAgentInvoices", true);
                            VMService.ModuleNavigationService.Invoicing.NavigateToAgentAdvances(NavigationContext, parameters);
                            break;
                        case AwaitingApprovalInvoiceTypeEnum.Normal:
                            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEditInvoice(NavigationContext,
                                  invoice.AccountingCompanyId,
                                  invoice.InvoiceVoucherNumber,
                                  invoice.InvoiceNumber,
                                  invoice.ApprovalStatus, false, _request.IsForEntityAccountingCompany, invoice.IsInvoiceCreatedInInvoiceApproval, invoice.EttId);
                            break;
                    }
                }
                else if (_request.IsForEntityAccountingCompany)
                {
                    VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEditInvoice(NavigationContext,
                                  invoice.AccountingCompanyId,
                                  invoice.InvoiceVoucherNumber,
                                  invoice.InvoiceNumber,
                                  invoice.ApprovalStatus, false, _request.IsForEntityAccountingCompany, invoice.IsInvoiceCreatedInInvoiceApproval);


                }
            }
        }
        /// <summary>
        /// A credit note opens the invoice editor for the first row with the credit-note flag set
        /// to true.
        /// </summary>
        private bool CanCreateCreditNote()
        {
            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.CreateCreditNote] && _isCoyActive;
        }
        private void CreateCreditNote()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                var invoice = SelectedItems.FirstOrDefault();
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEditInvoice(NavigationContext,
                      invoice.AccountingCompanyId,
                      invoice.InvoiceVoucherNumber,
                      invoice.InvoiceNumber,
                      invoice.ApprovalStatus, true, _request.IsForEntityAccountingCompany, invoice.IsInvoiceCreatedInInvoiceApproval);
            }
        }

        private bool CanCreateInvoiceMemo()
        {
            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.CreateInvoiceMemo] && _isCoyActive;
        }
        /// <summary>
        /// Builds a minimal header from the single selected row. Payroll memos also carry the GB
        /// journal description.
        /// </summary>
        private void CreateInvoiceMemo()
        {
            if (SelectedItemCount == 1)
            {
                var invoice = new InvoiceHeader
                {
                    AccountingCompanyID = SelectedItems.FirstOrDefault().AccountingCompanyId,
                    VoucherNumber = SelectedItems.FirstOrDefault().InvoiceVoucherNumber,
                    InvoiceHeaderId = SelectedItems.FirstOrDefault().InvoiceHeaderId
                };
                if (_request.AwaitingApprovalInvoiceType != null && _request.AwaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.Payroll)
                {
                    invoice.JournalTypeDescription = EnumsHelper.GetDescription(JournalType.GB);
                }
                VMService.ModuleNavigationService.AccountsPayable.CreateInvoiceMemoDialog(NavigationContext, invoice);
            }
        }
        private bool CanAllocateAccount()
        {
            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ActionAllocate] && _isCoyActive;
        }
        /// <summary>
        /// Does nothing when the list has no invoice type. The company type sent is CAR for entity
        /// lists and APL otherwise.
        /// </summary>
        private void AllocateAccount()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                var invoice = SelectedItems.FirstOrDefault();
                if (_request.AwaitingApprovalInvoiceType != null)
                {
                    VMService.ModuleNavigationService.Invoicing.NavigateAllocateAccount(NavigationContext, invoice.AccountingCompanyId, invoice.InvoiceVoucherNumber, invoice.InvoiceNumber,
                        invoice.ApprovalStatus, _request.IsForEntityAccountingCompany ? VesselEntityType.CAR : VesselEntityType.APL, _request.AwaitingApprovalInvoiceType.Value);
                }
            }
        }

        private bool CanMatch()
        {
            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.Match] && _isCoyActive;
        }

        /// <summary>
        /// Refuses the match unless all rows share the company, supplier and currency and their
        /// amounts total exactly zero, stopping at the first rule that fails. Example: 100 and -100
        /// pass, while 100 and -90 sum to 10 and are refused. A passing set goes to the approval
        /// view with the Matched status.
        /// </summary>
        private void MatchInvoice()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                var invoices = new List<NonPOInvoiceForApprovalViewModel>(SelectedItems);

                var firstInvoice = invoices.FirstOrDefault();

                bool sameAccountingCompany = invoices.All(x => x.AccountingCompanyId == firstInvoice.AccountingCompanyId);
                if (!sameAccountingCompany)
                {
                    VMService.DialogService.Alert("Selected invoices do not belong to the same accounting company.");
                    return;
                }

                bool sameSupplier = invoices.All(x => x.SupplierId == firstInvoice.SupplierId);
                if (!sameSupplier)
                {
                    VMService.DialogService.Alert("Selected invoices do not belong to the same supplier.");
                    return;
                }

                bool sameInvoiceCurrency = invoices.All(x => x.InvoiceCurrency == firstInvoice.InvoiceCurrency);
                if (!sameInvoiceCurrency)
                {
                    VMService.DialogService.Alert("Selected invoices are not in same currency.");
                    return;
                }

                decimal totalInvoiceAmount = invoices.Sum(x => x.InvoiceAmount);
                if (totalInvoiceAmount != 0m)
                {
                    VMService.DialogService.Alert("Total amount of selected invoices is not balanced to 0.");
                    return;
                }

                var additionalParameters = new Dictionary<string, object>()
                {
                     {"Status", InvoiceStatus.Matched},
                     {"Invoices", invoices},
                     { "AwaitingApprovalInvoiceTypeEnum", _awaitingApprovalInvTypeEnum}
                };
                VMService.ModuleNavigationService.Invoicing.InvoicingApproveInvoice(NavigationContext, additionalParameters);
            }
        }
        /// <summary>
        /// For crew accrual lists, deletion is limited to exactly one selected row. Other types
        /// allow any count here; the limit of five is enforced in DeleteInvoice.
        /// </summary>
        private bool CanDelete()
        {
            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.Delete] && _isCoyActive && (AwaitingApprovalInvTypeEnum != AwaitingApprovalInvoiceTypeEnum.CrewAccrual || (SelectedItems !=null && SelectedItems.Count == 1));
        }

        /// <summary>
        /// Outside crew accrual, rows not created in invoice approval can be deleted only with the
        /// extra security permission. More than five rows are then refused, so six selected rows
        /// show the maximum message. The remaining set goes to the approval view with the Delete
        /// status.
        /// </summary>
        private void DeleteInvoice()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                if ((AwaitingApprovalInvTypeEnum != AwaitingApprovalInvoiceTypeEnum.CrewAccrual) && SelectedItems.Any(x => !x.IsInvoiceCreatedInInvoiceApproval) && !VMService.ModuleService.GetSecurityKey("Invoicing", "8BA0E7E1-AF51-4E78-999A-69779A5AB494").Permission)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot perform delete as some of the invoice(s) are not created in invoice management module.");
                    return;
                }
                if (SelectedItemCount > 5)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Maximum 5 invoices can be deleted at a time.");
                    return;
                }
                var invoices = new List<NonPOInvoiceForApprovalViewModel>(SelectedItems);
                var additionalParameters = new Dictionary<string, object>()
                {
                     {"Status", InvoiceStatus.Delete},
                     {"Invoices", invoices},
                     { "AwaitingApprovalInvoiceTypeEnum", _awaitingApprovalInvTypeEnum}
                };
                VMService.ModuleNavigationService.Invoicing.InvoicingApproveInvoice(NavigationContext, additionalParameters);
            }
        }
        /// <summary>
        /// A single row that is already initially approved blocks the whole routing change, and the
        /// message receives the selected count. Otherwise the underlying entities are passed on.
        /// </summary>
        private void ChangeRouting()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                if (SelectedItems.Any(x => x.IsInitiallyApproved))
                {
                    VMService.DialogService.Alert(EvraTo.Framework.Invoicing.Messages.ChangeRoutingApprovedInvoiceFailureMessage(SelectedItemCount));
                    return;
                }
                var invoices = SelectedItems.Select(j => j.Entity).ToList();
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateChangeRouting(NavigationContext, invoices);
            }
        }
        private bool CanChangeRouting()
        {
            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.ChangeRouting] && _isCoyActive;
        }
        /// <summary>
        /// True only for exactly one selected row.
        /// </summary>
        private bool CanPrint()
        {
            return SelectedItems != null && SelectedItems.Any() && SelectedItems.Count == 1;
        }

        /// <summary>
        /// Also requires the visibility right and exactly one selected row.
        /// </summary>
        private bool CanNormalToMultiInvTypeChange()
        {
            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.NormalToMultiTypeChange] && IsNormalToMultiTypeChangeActionVisible && _isCoyActive && SelectedItems.Count == 1;
        }

        /// <summary>
        /// Result of the last consolidation check. A cancelled check leaves the previous value in
        /// place.
        /// </summary>
        private bool _isParentVesselCoy;
        /// <summary>
        /// Asks whether the current item's company is a consolidated parent vessel, holding the
        /// busy indicator until the call ends.
        /// </summary>
        private async Task CheckIsParentVesselConsolidated()
        {
            AddIsBusy();
            try
            {
                _isParentVesselCoy = await VMService.DataService.SSFinanceAPI.CheckIsParentVesselConsolidated(SelectedItem.AccountingCompanyId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
             }
        }

        /// <summary>
        /// async void command handler. Only Normal lists navigate, opening the editor for the first
        /// row with the trailing true flag. A parent company with any other type does nothing, and
        /// a non-parent company gets an error alert.
        /// </summary>
        private async void NormalToMultiInvTypeChange()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                var selectedInvoice = SelectedItems.FirstOrDefault();
                var invoiceTypeEnum = _request.AwaitingApprovalInvoiceType;

                await CheckIsParentVesselConsolidated();
                if (_isParentVesselCoy)
                {
                    switch (invoiceTypeEnum)
                    {
                        case AwaitingApprovalInvoiceTypeEnum.Normal:
                            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEditInvoice(NavigationContext,
                              selectedInvoice.AccountingCompanyId,
                              selectedInvoice.InvoiceVoucherNumber,
                              selectedInvoice.InvoiceNumber,
                              selectedInvoice.ApprovalStatus, false, _request.IsForEntityAccountingCompany, selectedInvoice.IsInvoiceCreatedInInvoiceApproval, selectedInvoice.EttId, true);
                            break;
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Selected Invoice is not of parent coy");
                }
            }
        }
        /// <summary>
        /// Built once in the constructor, so the rights stay fixed for the view's lifetime. The
        /// order here is the menu order. Match and Delete appear only for APL companies, View
        /// always appears, and Print appears only for commitment lists.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            var collection = new List<MenuItem>();
            if (IsEditInvoiceActionVisible)
            {
                collection.Add(new MenuItem() { Label = "Edit", Command = EditInvoiceCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize=15 });
            }

            if (IsAllocateAccountActionVisible)
            {
                collection.Add(new MenuItem() { Label = "Allocate Account", Command = AllocateAccountCommand, Icon = new ResourceIcon("AllocateAccountGeometry") });
            }

            if (IsApproveActionVisible)
            {
                collection.Add(new MenuItem() { Label = "Approve", Command = ApproveCommand, Icon = new ResourceIcon("AuthorisedGeometry") });
            }

            if (IsDisputeActionVisible)
            {
                collection.Add(new MenuItem() { Label = "Dispute", Command = DisputeCommand, Icon = new ResourceIcon("CloseGeometry") });
            }

            if (IsResolveDisputeActionVisible)
            {
                collection.Add(new MenuItem() { Label = "Resolve Dispute", Command = AuthoriseCommand, Icon = new ResourceIcon("ResolveDisputeGeometry") });
            }

            if (IsChangeRoutingActionVisible)
            {
                collection.Add(new MenuItem() { Label = "Change Routing", Command = ChangeRoutingCommand, Icon = new ResourceIcon("ConvertGeometry") });
            }

            if (IsMatchActionVisible && _coyType == VesselEntityType.APL)
            {
                collection.Add(new MenuItem() { Label = "Match", Command = MatchCommand, Icon = new ResourceIcon("CopyGeometry") });
            }

            if (IsDeleteActionVisible && _coyType == VesselEntityType.APL)
            {
                collection.Add(new MenuItem() { Label = "Delete", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry") });
            }

            if (IsCopyToCreditNoteActionVisible)
            {
                collection.Add(new MenuItem() { Label = "Copy To Credit Note", Command = CreateCreditNoteCommand, Icon = new ResourceIcon("CopyGeometry") });
            }
            collection.Add(new MenuItem() { Label = "View", Command = DisplayInvoiceDetailCommand, Icon = new ResourceIcon("ViewGeometry") });

            if (IsCreateMemoActionVisible)
            {
                collection.Add(new MenuItem() { Label = "Create Invoice Memo", Command = CreateInvoiceMemoCommand, Icon = new ResourceIcon("PlusGeometry") });
            }
            if (_isForCommitments)
            {
                collection.Add(new MenuItem() { Label = "Print", Command = PrintCommand, Icon = new ResourceIcon("PrintGeometry") });
            }
            if (IsNavigateToPayrollActionVisible)
            {
                collection.Add(new MenuItem() { Label = "Navigate To Payroll", Command = NavigateToPayrollCommand, Icon = new ResourceIcon("GrossPayableGeometry") });
            }
            if (IsNormalToMultiTypeChangeActionVisible)
            {
                collection.Add(new MenuItem() { Label = "Change To Multi Invoice", Command = NormalToMultiTypeChange, Icon = new ResourceIcon("EditGeometry"), EllipseSize=15 });
            }

            return collection;
        }

        /// <summary>
        /// The returned task is discarded, so the command returns at once while the download
        /// continues.
        /// </summary>
        private void DownloadInvoiceDocument(NonPOInvoiceForApprovalViewModel selectedDocument)
        {
            _ = GetInvoiceDocument(selectedDocument);
        }
        /// <summary>
        /// Swaps in a fresh current cancellation token and downloads the row's document by entity,
        /// company and voucher. The returned path is opened with Process.Start, which hands it to
        /// the shell's default program; a blank path opens nothing.
        /// </summary>
        private async Task GetInvoiceDocument(NonPOInvoiceForApprovalViewModel selectedDocument)
        {
            if (selectedDocument != null && selectedDocument.Entity != null)
            {
                AddIsBusy();
                try
                {
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    var path = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(
                    new DownloadInvoiceDocumentRequest
                    {
                        EttId = selectedDocument.Entity.EttId,
                        CoyId = selectedDocument.Entity.AccountingCompanyId,
                        InhVoucher = selectedDocument.Entity.InvoiceVoucherNumber
                    }, null, cancelToken);
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException) { }
                RemoveIsBusy();

            }
        }

        /// <summary>
        /// Loads the user to get the department id that CanDispute and CanApprove compare against.
        /// A null user or a cancellation keeps the earlier id.
        /// </summary>
        private async Task GetCurrentUser()
        {
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            User user = null;
            AddIsBusy();
            try
            {
                user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            if (user != null)
            {
                _userDepartmentId = user.DepartmentId;
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Loads the user first. For non-entity lists it then checks the company status and loads
        /// authorisation roles in parallel, and both finish before the base refresh. Entity lists
        /// are always treated as active. The method is async void, so callers do not wait for it.
        /// </summary>
        public override async void Refresh()
        {
            await GetCurrentUser();

            // Taken after GetCurrentUser has created a new current token, so both checks below
            // share that token.
            var token = GetCurrentCancellationToken();
            if (_request != null)
            {
                _isEntity = _request.IsForEntityAccountingCompany;
            }
            if (!_isEntity)
            {
                await Task.WhenAll(
                  CheckCoyIsActiveOrInactive(token),
                   GetInvoiceAuthorisationRightsAsync(token)
                );
            }
            else
            {
                _isCoyActive = true;
            }
            base.Refresh();
        }

        /// <summary>
        /// Needs both an order reference and a company id, then opens the purchasing item view.
        /// </summary>
        private void NavigateToOrder(NonPOInvoiceForApprovalViewModel selectedInvoiceDetails)
        {
            if (selectedInvoiceDetails != null && selectedInvoiceDetails.Entity != null && !string.IsNullOrEmpty(selectedInvoiceDetails.Entity.Order) && !string.IsNullOrEmpty(selectedInvoiceDetails.Entity.AccountingCompanyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedInvoiceDetails.Entity.Order, selectedInvoiceDetails.Entity.AccountingCompanyId);
            }
        }

        private void PrintCommitmentDetails()
        {
            _ = PrintCommitmentDetailsAsync();
        }
        public async Task PrintCommitmentDetailsAsync()
        {
            ReportLight reportRequest = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            try
            {
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.ccrpbcmp), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (reportRequest != null)
            {
                reportRequest.ReportFormat = ReportExportTypes.Pdf;
                // Uses Contains rather than equality, so a parameter name with extra text around
                // the marker is still filled.
                foreach (var p in reportRequest.ReportParameters)
                {
                    if (SelectedItems != null && SelectedItems.Any())
                    {
                        var selectedInvoice = SelectedItems.FirstOrDefault();
                        if (p.ParameterName.Contains("@sVoucherNo"))
                        {
                            p.ValueToSet = new List<object> { selectedInvoice != null && !string.IsNullOrWhiteSpace(selectedInvoice.InvoiceVoucherNumber) ? selectedInvoice.InvoiceVoucherNumber : ""};
                        }
                        if (p.ParameterName.Contains("@sCoyId"))
                        {
                            p.ValueToSet = new List<object> { selectedInvoice != null && !string.IsNullOrWhiteSpace(selectedInvoice.AccountingCompanyId) ? selectedInvoice.AccountingCompanyId : "" };
                        }
                    }
                    else
                    {
                        if (p.ParameterName.Contains("@sVoucherNo"))
                        {
                            p.ValueToSet = new List<object> { "" };
                        }
                        if (p.ParameterName.Contains("@sCoyId"))
                        {
                            p.ValueToSet = new List<object> { "" };
                        }
                    }
                }
                AddIsBusy();

                try
                {
                    ReportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                catch (OperationCanceledException) {}
                finally
                {
                    RemoveIsBusy();
                    if (string.IsNullOrWhiteSpace(ReportRequestId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                    }
                }
                if (string.IsNullOrWhiteSpace(ReportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                    SendRequestMessenger(ReportRequestId);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
            }
        }

        /// <summary>
        /// Broadcasts the queued request with this view's navigation id, marked to open the
        /// downloaded file and show the success message.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            var request = new CustomQueueRequest();
            request.RequestId = reportRequestId;
            request.OpenDownloadedFile = true;
            request.ShowFileDownloadedMessage = true;
            request.SuccessMessage = "Report generated successfully.";
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(request, ChangeTypes.Changed, NavigationContext.ID));
        }
        private bool CanNavigateToPayroll()
        {
            return SelectedItems != null && SelectedItems.Any() && SelectedItems.Count == 1;
        }

        /// <summary>
        /// async void. Uses the first row's header id to fetch payroll client details. If details
        /// are found, it opens the payroll start view with the pay period, client and pay ids,
        /// payroll status and an empty fleet id.
        /// </summary>
        private async void NavigateToPayroll()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                var clientDetail = await GetClientDetailToNavigatePayroll(SelectedItems.First().InvoiceHeaderId);
                if (clientDetail != null)
                {
                    var navigationParameter = new Dictionary<string, object>{
                        {"PayRollPeriodStartDate",clientDetail.PayPeriod},{"EarningDeductionItem",new PayrollSummaryResponseViewModel(new PayrollSummaryResponse
                        {
                            ClientId = clientDetail.ClientId,PayId = clientDetail.PayId
                        })},{ "Status",clientDetail.PrlStatusId},{"FleetId",string.Empty}
                    };
                    VMService.ModuleNavigationService.GrossPayroll.NavigatePayrollStartView(navigationParameter);
                }
            }
        }

        /// <summary>
        /// A blank header id returns null without any call, and a cancellation also yields null.
        /// </summary>
        private async Task<ClientDetailReponse> GetClientDetailToNavigatePayroll(string invoiceHeaderId)
        {
            if (!string.IsNullOrWhiteSpace(invoiceHeaderId))
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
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

        private bool CanMultiAllocateAccount()
        {
            return _isMenuOptionAvailable[(int)Enumerations.InvoiceManagementActionMenus.MultiAllocate] && _isCoyActive;
        }

        /// <summary>
        /// Navigation happens only after ValidateMultiInvoice accepts the selection.
        /// </summary>
        private void MultiAllocateAccount()
        {
            if (ValidateMultiInvoice())
            {
                var multipleInvoices = SelectedItems.ToList();
                VMService.ModuleNavigationService.Invoicing.NavigateMultiAllocateAccount(NavigationContext, multipleInvoices);
            }
        }

        /// <summary>
        /// Checks three rules in order, each with its own alert: one company id across all rows,
        /// exactly one line per invoice, and account number "ZP" on every row. Example: a row with
        /// two lines is refused even if the others pass. An empty selection returns false without
        /// an alert.
        /// </summary>
        private bool ValidateMultiInvoice()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                var allInvoiceCompany = SelectedItems.Select(x => x.AccountingCompanyId).Distinct().Count() == 1;
                if (!allInvoiceCompany)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "All selected invoices must belong to the same Coy ID.");
                    return false;
                }

                var multipleInvoiceLines = SelectedItems.Where(x => x.DetailsCount != 1).Any();
                if (multipleInvoiceLines)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Each invoice must have exactly one invoice line.");
                    return false;
                }

                var otherInvoiceAccount = SelectedItems.Where(x => x.AccountNumber != "ZP").Any();
                if (otherInvoiceAccount)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Only ZP account invoices are allowed for allocation.");
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Role names keyed by authorisation priority minus one. Passed into every row built on the
        /// first path of GetItems.
        /// </summary>
        private Dictionary<int?, List<string>> _authRoles;
        /// <summary>
        /// Resets the map before the call, so a failed or empty fetch leaves it empty. Priorities
        /// are shifted down by one, with null staying null, and role names are looked up once for
        /// all distinct role identifiers and grouped per priority. Example: priority 1 with roles A
        /// and B plus priority 2 with role A gives {0: [A, B], 1: [A]}. If the role lookup returns
        /// null, no keys are added.
        /// </summary>
        private async Task GetInvoiceAuthorisationRightsAsync(CancellationToken token)
        {
            List<AuthorizationRightsResponse> authorisationRights = null;
            _authRoles = new Dictionary<int?, List<string>>();
            AddIsBusy();
            try
            {
                authorisationRights = await VMService.DataService.SSSharedAPI
                                                              .GetAuthorizationRights(new GetMaxAuthLevelOfUserByWorkRequest
                                                              {
                                                                  Module = ModuleEnum.Account,
                                                                  Functionality = WorkFlowFunctionalityEnum.Invoicing
                                                              }, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (authorisationRights != null && authorisationRights.Any())
            {
                var roles = await GetRoleDetails(authorisationRights.Where(x => x.RoleIdentifier != null).Select(x => x.RoleIdentifier).Distinct().ToList(), token);

                foreach (var auth in authorisationRights)
                {
                    // This changes the response objects in place before grouping, so every key
                    // uses the shifted value.
                    auth.Priority -= 1;
                }
                foreach (var auth in authorisationRights)
                {
                    // For an existing key, names are appended to its list, so one role listed
                    // twice at the same priority appears twice.
                    if (_authRoles.ContainsKey(auth.Priority))
                    {
                        var authRole = _authRoles.FirstOrDefault(x => x.Key == auth.Priority);
                        if (roles != null)
                        {
                            authRole.Value.AddRange(roles.Where(r => r.roleIdentifier == auth.RoleIdentifier).Select(r => r.roleName));
                        }
                    }
                    else
                    {
                        if (roles != null)
                        {
                            _authRoles.Add(auth.Priority, roles.Where(r => r.roleIdentifier == auth.RoleIdentifier).Select(r => r.roleName).ToList());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null on cancellation, which the caller treats as no roles.
        /// </summary>
        private async Task<List<RoleDetailResponse>> GetRoleDetails(List<string> roleIds, CancellationToken token)
        {
            var request = new RoleDetailRequest
            {
                roleIdentifiers = roleIds
            };
            List<RoleDetailResponse> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VSSSecurityAPI.GetRoleDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return response;
        }

        /// <summary>
        /// Stores the grid for the export helpers and then runs the export.
        /// </summary>
        private async void ExportNonPOInvoices(VGridView grid)
        {
            _dataGrid = grid;
            await ExportNonPOInvoiceListAsync();
        }

        /// <summary>
        /// Switches the culture to match the grid, builds the workbook, and writes it as xlsx to a
        /// memory stream that is rewound before being handed to the document service. The culture
        /// is restored only after that await. File names carry a type prefix and an unpadded time,
        /// so hour 9, minute 5, second 7 gives "9-5-7".
        /// </summary>
        private async Task ExportNonPOInvoiceListAsync()
        {
            SetCulture();

            var formatProvider = new XlsxFormatProvider();
            // The prefix follows the constructor flags. A list that is none of the three uses
            // NonPO_Invoice.
            string FileName = _isForCommitments ? string.Format($"Commitments_{_accountingCompanyId}_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}") :
                              _isForAdvances ? string.Format($"Advances_{_accountingCompanyId}_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}") :
                              _isForAgentInvoice ? string.Format($"AgentInvoices_{_accountingCompanyId}_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}") :
                              string.Format($"NonPO_Invoice_{_accountingCompanyId}_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}");
            var dialogParameters = new FileDialogParameters(true);
            var stream = new MemoryStream();
            var workbook = CreateWorkbook(_dataGrid);
            formatProvider.Export(workbook, stream);
            // Export leaves the stream position at the end of the written data. Rewinding lets the
            // reader start at the first byte.
            stream.Seek(0, SeekOrigin.Begin);
            var response = new ShipSureDocumentDownloadResponse
            {
                ByteStream = stream,
                Identifier = FileName + formatProvider.SupportedExtensions.First()

            };
            AddIsBusy();
            var path = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response,
                             new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            RemoveIsBusy();
            RestoreCulture();
            if (!string.IsNullOrEmpty(path))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully");
                Process.Start(path);
            }
        }

        /// <summary>
        /// Only grids that opt into localization change the culture. The old culture is saved only
        /// when the names differ case-insensitively; otherwise RestoreCulture does nothing.
        /// </summary>
        private void SetCulture()
        {
            // Respect Grid localization only if flag is set this way

            if ((_dataGrid != null) && _dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo desideredCulture = null;

                // Try to get XamlLanguage value (xml:lang or lang attribute)

                desideredCulture = _dataGrid.Language.GetSpecificCulture();

                // If culture is not the same with the current thread one, apply localization

                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, desideredCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = desideredCulture;
                }
            }
        }

        /// <summary>
        /// Clears the saved culture so a second call cannot restore it again.
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Only bound columns are exported, ordered by display index rather than declaration order.
        /// The header row is added only when the grid shows column headers, which moves the data
        /// down one row.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();
            //turn off the history to improve performance
            workbook.History.IsEnabled = false;
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            worksheet = SpreadsheetHelper
                .SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(worksheet, columns);

            var startRowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                startRowIndex = 1;
            }

            this.AddDataRows(workbook, worksheet, startRowIndex, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Every column gets Arial, wrapping and an 8-point size (8 / 0.75 ≈ 10.67 px). COY ID and
        /// ACCOUNT use the text format "@" so their values are not read as numbers. Hidden grid
        /// columns stay in the sheet but are hidden. Left and right alignment carry over, and any
        /// other alignment becomes centred.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {

            var fontFamily = new ThemableFontFamily(new FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(fontFamily);

                if ((columns[i].Header != null) && (columns[i].Header.ToString() == "COY ID" || columns[i].Header.ToString() == "ACCOUNT"))
                {
                    worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                }
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                var cellAlignment = columns[i].TextAlignment;
                if (cellAlignment == TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (cellAlignment == TextAlignment.Right)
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
        /// Headers go into row 2, below the merged title in rows 0 and 1, starting at column 0. A
        /// TextBlock header contributes its Text and any other header its ToString. The 60-point
        /// height set here is overwritten by AddDataRows, which runs afterwards and gives row 2 a
        /// height of 30 points.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            numberOfGroupDescriptors = 0;
            var columnIndex = numberOfGroupDescriptors;
            worksheet.Rows[2].SetHeight(new RowHeight(PointToPixelConverter(60), true));
            var gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[2, columnIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[2, columnIndex + i].SetValue(columns[i].Header.ToString());
                }
                worksheet.Cells[2, columnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            var gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);
            // Label used in the title, which reads, for example, "INVOICE MANAGEMENT (Advances)
            // ABC - Vessel X".
            var requestType = _isForCommitments ? "Commitments" : _isForAdvances ? "Advances" : _isForAgentInvoice ? "Agent Invoices" : "Non PO Invoice";

            // The title spans rows 0 and 1 across every exported column.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(20);
            if (string.IsNullOrWhiteSpace(_accountingCompanyId))
            {
                worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue($"INVOICE MANAGEMENT ({requestType})");
            }
            else
            {
                worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue($"INVOICE MANAGEMENT ({requestType}) {_accountingCompanyId} - {_vesselEntityName} ");
            }
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            IFill fill = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);
            // Sizes items.Count + 3 rows: the two title rows, the header row and the data rows,
            // with row 2 taller; the extra iterations only set heights. Item i goes to row
            // startRowIndex + i + 2, so with headers shown the first item lands in row 3.
            for (int i = 0; i < items.Count + 3; i++)
            {
                if (i == 2)
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }
                if (i >= items.Count)
                {
                    continue;
                }
                for (int j = 0; j < columns.Count; j++)
                {
                    var cellValue = columns[j].GetValueForItem(items[i]);
                    // Dates become short-date text in the current, possibly switched, culture.
                    // Decimals are rounded to two places.
                    if (cellValue != null && cellValue is DateTime)
                    {
                        cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                    }
                    if (cellValue != null && cellValue is decimal)
                    {
                        cellValue = decimal.Round((decimal)cellValue, 2);
                    }

                    var rowIndex = startRowIndex + i + 2;
                    var columnIndex = startColumnIndex + j;
                    if (cellValue != null && cellValue is decimal)
                    {
                        double newvalue = 0.0;

                        newvalue = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(newvalue);
                    }
                    else
                    {
                        // Strips simple lower-case tags such as "<b>" and "</b>", so "<b>Paid</b>"
                        // becomes "Paid". Every non-decimal value is stored as text.
                        string pattern = @"<\/?[a-z]+>";

                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("@"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(cellValue != null ? Regex.Replace(cellValue.ToString(), pattern, "", RegexOptions.Compiled) : null);
                    }

                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Converts points to pixels at 96 DPI, so 20 pt / 0.75 ≈ 26.67 px.
        /// </summary>
        private static double PointToPixelConverter(double point) => point / 0.75;

        /// <summary>
        /// Remembers the current selection for any non-empty company id, but only a matching
        /// company id triggers the base refresh.
        /// </summary>
        private void RefreshOnLinkUnlinkCreditNote(string accCompanyId)
        {
            if (!string.IsNullOrEmpty(accCompanyId))
            {
                _setSelectedItem = SelectedItem != null? SelectedItem : null;
                if (_accountingCompanyId == accCompanyId)
                {
                    base.Refresh();
                }
            }
        }
        /// <summary>
        /// Drops the lazily created commands, so a later access would rebuild them, and clears the
        /// owned lists. It removes the four messenger registrations with their constructor tokens
        /// and detaches every OnRefreshComplete handler before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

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
            _printCommand = null;
            _navigateInvoiceDetailsCommand = null;
            _navigateToPayrollCommand = null;

            if (_vesManagementDetailsList != null)
            {
                _vesManagementDetailsList.Clear();
                _vesManagementDetailsList = null;
            }
            Messenger.Default.Unregister<EntityChangedMessage<NonPOInvoiceForApprovalViewModel>>(this, EntityUpdated);
            Messenger.Default.Unregister<bool>(this, "RollbackFromAp", RefreshOnRollBack);
            Messenger.Default.Unregister<List<ApproveInvoiceViewModel>>(this, "Refresh Selected", SetSelectedItemsAfterRefresh);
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
            if (_userLimitList != null)
            {
                _userLimitList.Clear();
                _userLimitList = null;
            }
            _normalToMultiTypeChange = null;
            _multiAllocateAccountCommand = null;
            base.Cleanup();
        }



        /// <summary>
        /// Feeds ShowVesselName and the dispute dialogs.
        /// </summary>
        private string _vesselName;
        /// <summary>
        /// The single filter request reused for every page fetch. Nulled in Cleanup.
        /// </summary>
        private InvoiceForApprovalRequest _request;
        private string _accountingCompanyId;
        private List<MenuItem> _contextMenu;
        private UserMenuItem _selectedMenuItem;
        private bool _isApproveActionVisible;
        /// <summary>
        /// Authorisation priorities the user may approve. When null, Approve is not granted outside
        /// CAR for Normal and commitment lists, and approval validation fails for non-entity lists.
        /// </summary>
        private List<int> _userLimitList;
        private List<AccountVesselManagementDetail> _vesManagementDetailsList;
        private List<ApproveInvoiceViewModel> _nonApprovedInvoicesList;
        /// <summary>
        /// Indexed by InvoiceManagementActionMenus cast to int. Written only in
        /// EvaluateContextMenuOptions after construction.
        /// </summary>
        private bool[] _isMenuOptionAvailable;
        private string _defaultSelectedVoucher;
        /// <summary>
        /// Company type from the input. CAR and APL select different security keys and menu
        /// entries.
        /// </summary>
        private VesselEntityType _coyType;
        private bool _isAllocateAccountActionVisible;
        private bool _isEditInvoiceActionVisible;
        private bool _isCreateMemoActionVisible;
        private bool _isDisputeActionVisible;
        private bool _isResolveDisputeActionVisible;
        private bool _isChangeRoutingActionVisible;
        private bool _isMatchActionVisible;
        private bool _isDeleteActionVisible;
        private bool _isCopyToCreditNoteActionVisible;
        private bool _isNavigateToPayrollActionVisible;
        private bool _isNormalToMultiTypeChangeActionVisible;
        private bool _isForCommitments;
        private bool _isForAdvances;
        private bool _isForAgentInvoice;

        /// <summary>
        /// Lets CanApprove skip the department match.
        /// </summary>
        private bool _canApproveAllDepartmentPermission;
        /// <summary>
        /// Starts false, so every command gated on it stays disabled until Refresh or the company
        /// check sets it.
        /// </summary>
        private bool _isCoyActive;
        /// <summary>
        /// Department of the current user, set by GetCurrentUser. CanDispute and CanApprove compare
        /// row department ids with it.
        /// </summary>
        private string _userDepartmentId;
        private bool _showVChatOnView = false;
        private AwaitingApprovalInvoiceTypeEnum? _awaitingApprovalInvTypeEnum;
        private bool _isMultiAllocateAccountActionVisible;

        private RelayCommand<object> _getLineDetailsCommand;
        private RelayCommand _displayInvoiceDetailCommand;
        private RelayCommand _createInvoiceMemoCommand;
        private RelayCommand _disputeCommand;
        private RelayCommand _authoriseCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _editInvoiceCommand;
        private RelayCommand _createCreditNoteCommand;
        private RelayCommand _matchCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand<NonPOInvoiceForApprovalViewModel> _downloadInvoiceDocumentCommand;
        private RelayCommand _changeRoutingCommand;
        private RelayCommand _allocateAccountCommand;
        private RelayCommand<NonPOInvoiceForApprovalViewModel> _orderDetailCommand;
        private RelayCommand<AccountsPayableInvoiceViewModel> _navigateInvoiceDetailsCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _navigateToPayrollCommand;
        private RelayCommand _normalToMultiTypeChange;
        private RelayCommand _multiAllocateAccountCommand;
        private RelayCommand _printCommand;
        private RelayCommand<VGridView> _exportCommand;
    }
}

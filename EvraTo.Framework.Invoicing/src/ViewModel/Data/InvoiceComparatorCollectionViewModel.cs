/*
 * Loads invoice comparator records for one vessel and accounting company, wraps each in a detail
 * view model, and runs the row actions on the selected row: authorise, dispute, process, mark
 * part, edit, delete, create memo and view. Refresh builds a request from the filter properties,
 * orders the current user's invoices first and restores the selection from IncId. Dialog actions
 * pass a callback that calls RefreshWithselction with the row's invoice id, so the reload
 * reselects that row. The CanExecute checks read the selected row, IsCoyInactive, the logged-in
 * user's roles and OrderAuthorisationRights, and RaiseCommandChanges re-queries them. Security-key
 * permissions and visibility flags decide which context menu entries exist.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Abstraction;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.Windows;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using System.Windows.Threading;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    public partial class InvoiceComparatorCollectionViewModel : BaseEntityCollection<InvoiceComparatorDetailViewModel>
    {
        #region Fields
        /// <summary>
        /// Role and priority rows that CanAuthorise matches against the user's role ids by
        /// RoleIdentifier and Priority; when null or empty, CanAuthorise can only return true
        /// through the creator-office variance path.
        /// </summary>
        private List<AuthorizationRightsResponse> _orderAuthorisationRights;
        public List<AuthorizationRightsResponse> OrderAuthorisationRights
        {
            get { return _orderAuthorisationRights; }
            set { Set(() => OrderAuthorisationRights, ref _orderAuthorisationRights, value); }
        }

        /// <summary>
        /// Cleanup clears this list and sets the field to null.
        /// </summary>
        private List<AuthorizationRightsResponse> _disputeInvoiceRights;
        public List<AuthorizationRightsResponse> DisputeInvoiceRights
        {
            get { return _disputeInvoiceRights; }
            set { Set(() => DisputeInvoiceRights, ref _disputeInvoiceRights, value); }
        }
        //For managing visibility of authorise and dispute button
        private bool _invoiceAuthoriseVisibility;
        /// <summary>
        /// Read only by InitialiseContextMenu, which adds the Authorise entry when this is true; it
        /// does not enable or disable the command.
        /// </summary>
        public bool InvoiceAuthoriseVisiblity
        {
            get { return _invoiceAuthoriseVisibility; }
            set
            {
                Set(() => InvoiceAuthoriseVisiblity, ref _invoiceAuthoriseVisibility, value);
            }
        }

        private bool _invoiceDisputeVisibility;
        public bool InvoiceDisputeVisibility
        {
            get { return _invoiceDisputeVisibility; }
            set
            {
                Set(() => InvoiceDisputeVisibility, ref _invoiceDisputeVisibility, value);
            }
        }

        /// <summary>
        /// Refresh passes UserId to each detail view model, or null when no user is set;
        /// CanAuthorise and CanDispute read Roles, and a null user or null Roles makes their role
        /// checks fail.
        /// </summary>
        private User _loggedInUser;
        public User LoggedInUser
        {
            get { return _loggedInUser; }
            set
            {
                Set(() => LoggedInUser, ref _loggedInUser, value);
            }
        }

        /// <summary>
        /// to fetch collapsed or expended grid while loading grid 27012021
        /// </summary>
        private bool _isExpandFirstGroup = true;
        /// <summary>
        /// One-shot getter: the first read while the field is true returns true and resets it, and
        /// every later read returns false until Refresh sets the field again, so only the first
        /// group that asks gets expanded.
        /// </summary>
        public bool IsExpandFirstGroup
        {
            get
            {
                if (_isExpandFirstGroup)
                {
                    _isExpandFirstGroup = false;
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Copied into the request's VesselIdentifier on each Refresh.
        /// </summary>
        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }
        /// <summary>
        /// Copied into the request's AccountingCompanyId on each Refresh; the create-memo action
        /// uses the row's company, not this one.
        /// </summary>
        private string _accountingCompanyId;
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set
            {
                Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
            }
        }
        /// <summary>
        /// Plain field with no change notification; while true, every CanExecute except view
        /// returns false, and commands pick up a change only when RaiseCommandChanges runs.
        /// </summary>
        public bool IsCoyInactive = false;
        /// <summary>
        /// The list instance goes straight into the request, and Cleanup clears it in place, which
        /// also empties it for any caller that still holds the same list.
        /// </summary>
        private List<InvoiceComparatorDynamicColumn> _selectedColumns;
        public List<InvoiceComparatorDynamicColumn> SelectedColumns
        {
            get { return _selectedColumns; }
            set
            {
                Set(() => SelectedColumns, ref _selectedColumns, value);
            }
        }
        /// <summary>
        /// Null means no status filter; a value sends a one-element status list, unless
        /// ShowDisputedInvoiceOnly replaces it.
        /// </summary>
        private InvoiceComparatorStatus? _invoiceStatus = null;
        public InvoiceComparatorStatus? InvoiceStatus
        {
            get { return _invoiceStatus; }
            set
            {
                Set(() => InvoiceStatus, ref _invoiceStatus, value);
            }
        }

        /// <summary>
        /// Mirrors the selected entity's part-invoice flag; OnSelectedItemChanged sets it and uses
        /// it to pick the Mark Part menu label.
        /// </summary>
        private bool _isPartInvoice = false;
        public bool IsPartInvoice
        {
            get { return _isPartInvoice; }
            set
            {
                Set(() => IsPartInvoice, ref _isPartInvoice, value);
            }
        }
        /// <summary>
        /// When true, Refresh replaces any InvoiceStatus filter with the three dispute-related
        /// statuses.
        /// </summary>
        private bool _showDisputedInvoiceOnly = false;
        public bool ShowDisputedInvoiceOnly
        {
            get { return _showDisputedInvoiceOnly; }
            set
            {
                Set(() => ShowDisputedInvoiceOnly, ref _showDisputedInvoiceOnly, value);
            }
        }

        /// <summary>
        /// When true, Refresh asks the service for aged invoices only; when false the request flag
        /// is left at its default.
        /// </summary>
        private bool _showAgedInvoiceOnly = false;
        public bool ShowAgedInvoiceOnly
        {
            get { return _showAgedInvoiceOnly; }
            set
            {
                Set(() => ShowAgedInvoiceOnly, ref _showAgedInvoiceOnly, value);
            }
        }                 

        /// <summary>
        /// To navigate to specific invoice comparator details when app is moved from sybmit invoice or other card navigations
        /// </summary>
        public string IncId { get; set; }
        public string DisplayText { get; set; }

        /// <summary>
        /// Recomputed at the start of every Refresh and read by InitialiseContextMenu, so the
        /// Delete entry reflects the value from the most recent Refresh before the menu was built.
        /// </summary>
        private bool _deleteVisibility;
        public bool DeleteVisibility
        {
            get { return _deleteVisibility; }
            set
            {
                this.Set(() => DeleteVisibility, ref _deleteVisibility, value);
            }
        }

        #endregion
        public InvoiceComparatorCollectionViewModel(INavigationContext context)
            : base(context)
        {

        }

        /// <summary>
        /// Parameterless constructor; it passes NavigationContext.DesignContext() to the base
        /// instead of a supplied context.
        /// </summary>
        public InvoiceComparatorCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        { }

        #region Override Methods    
        /// <summary>
        /// Builds the request from the filter fields, awaits the list with the supplied token, adds
        /// the wrapped rows and then sets the selection. An empty or null result leaves the
        /// selection as it was and keeps IncId, so a pending reselection survives an empty load.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {

            // Delete is shown when either of two security keys grants permission.
            DeleteVisibility = VMService.ModuleService.GetSecurityKey("Invoicing", "85341A3D-F8B6-42C9-853D-E189D5A94123").Permission || VMService.ModuleService.GetSecurityKey("Invoicing", "68309987-EDA0-49AF-BBA7-F7D6F8521D30").Permission;
            InvoiceListForComparatorRequest invoiceListRequest = new InvoiceListForComparatorRequest()
            {
                AccountingCompanyId = _accountingCompanyId,
                VesselIdentifier = _vesselId,
                SelectedColumns = _selectedColumns,
            };
            // The status filter is applied first so that the disputed-only branch below can
            // overwrite it.
            if (_invoiceStatus != null)
            {
                invoiceListRequest.SelectedComparatorStatus = new List<InvoiceComparatorStatus>() { _invoiceStatus.Value };
            }
            if (ShowDisputedInvoiceOnly)
            {
                // Example: InvoiceStatus set to Submitted and ShowDisputedInvoiceOnly true sends
                // only DisputedInvoice, ToBeCorrected and CreditChargeAssigned; Submitted is
                // dropped.
                invoiceListRequest.SelectedComparatorStatus = new List<InvoiceComparatorStatus>() { InvoiceComparatorStatus.DisputedInvoice, InvoiceComparatorStatus.ToBeCorrected , InvoiceComparatorStatus.CreditChargeAssigned };
            }
            if (ShowAgedInvoiceOnly)
            {
                invoiceListRequest.IsFetchAgedInvoices = true;
            }
            List<InvoiceComparatorDetail> invoiceList = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceComparatorList(invoiceListRequest, token);

            if (invoiceList != null && invoiceList.Any())
            {
                // Deferred projection: each pass over invoices creates new detail view models from
                // the returned DTOs.
                IEnumerable<InvoiceComparatorDetailViewModel> invoices = invoiceList.Select(x => new InvoiceComparatorDetailViewModel(x, NavigationContext, LoggedInUser?.UserId));

                if (invoices != null && invoices.Any())
                {
                    // OrderByDescending on a bool puts true first and is stable, so server order
                    // holds within each group; rows A(false), B(true), C(false), D(true) come out
                    // as B, D, A, C.
                    AddRange(invoices.OrderByDescending(invoice => invoice.IsCurrentUser)); //27012021 is current user no in descending order
                    // Arms the one-shot IsExpandFirstGroup flag only when at least one loaded row
                    // belongs to the current user.
                    _isExpandFirstGroup = Items.Any(invoice => invoice.IsCurrentUser);
                }

                // With an IncId, the row with that InvoiceId is selected, or no row if none
                // matches; without one, the first row is selected. IncId is then cleared so a
                // later plain refresh does not reselect it.
                SelectedItem = !string.IsNullOrWhiteSpace(IncId) ? Items.FirstOrDefault(x => x.InvoiceId == IncId) : Items.FirstOrDefault();
                IncId = null;
            }

            // Cleared only after the first load finishes, whether or not any rows came back.
            if (IsInitialLoad)
                IsInitialLoad = false;
        }      


        /// <summary>
        /// Re-queries CanExecute on this class's commands so buttons and menu entries follow the
        /// current selection and rights; the base then re-queries its own commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {

            //validate authorise of dispute visibility
            if (AuthoriseCommand != null) { AuthoriseCommand.RaiseCanExecuteChanged(); }
            if (DisputeCommand != null) { DisputeCommand.RaiseCanExecuteChanged(); }
            if (ProcessInvoiceCommand != null) { ProcessInvoiceCommand.RaiseCanExecuteChanged(); }
            if (MarkPartInvoiceCommand != null) { MarkPartInvoiceCommand.RaiseCanExecuteChanged(); }
            if (ViewOrderDetailCommand != null) { ViewOrderDetailCommand.RaiseCanExecuteChanged(); }
            if (EditComparatorCommad != null) { EditComparatorCommad.RaiseCanExecuteChanged(); }
            if (ProcessInvoiceCommand != null) { ProcessInvoiceCommand.RaiseCanExecuteChanged(); }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Builds the entries in a fixed order: Authorise, Dispute, Process, Create Memo, Delete,
        /// View, Mark Part, Edit. Flags and security keys decide whether an entry is added; whether
        /// it is enabled comes from its command's CanExecute.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menuItems = new List<MenuItem>();
            if (InvoiceAuthoriseVisiblity)
            {
                menuItems.Add(new MenuItem()
                {
                    Label = "Authorise",
                    Command = AuthoriseCommand,
                    Icon = new ResourceIcon("AuthorisedGeometry")
                });
            }
            // The Dispute entry depends on a security key, not on InvoiceDisputeVisibility.
            if (VMService.ModuleService.GetSecurityKey("Invoicing", "B62FF15E-96A1-4382-AE55-A7DBED15E3A8").Permission)
            {
                menuItems.Add(new MenuItem()
                {
                    Label = "Dispute",
                    Command = DisputeCommand,
                    Icon = new ResourceIcon("CloseGeometry")
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "7C5A4ED7-910B-4961-8FAF-DB4F3334DBA6").Permission)
            {
                menuItems.Add(new MenuItem()
                {
                    Label = "Process",
                    Command = ProcessInvoiceCommand,
                    Icon = new ResourceIcon("ComponentGeometry")
                });
            }
            if (VMService.ModuleService.GetSecurityKey("Invoicing", "47C85A6F-615D-4719-BD07-4B527865EDC4").Permission)
            {
                // Bound to the inherited AddCommand; ExecuteAdd and CanAdd in this class override
                // the add behaviour.
                menuItems.Add(new MenuItem
                {
                    Label = "Create Memo",
                    Command = AddCommand,
                    Icon = new ResourceIcon("PlusGeometry"),
                    EllipseSize = 17,
                });
            }
            if (DeleteVisibility)
            {
                menuItems.Add(new MenuItem()
                {
                    Label = "Delete",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16
                });
            }

            // View is always added, whatever the user's permissions.
            menuItems.Add(new MenuItem()
            {
                Label = "View",
                Command = ViewOrderDetailCommand,
                Icon = new ResourceIcon("ViewGeometry")
            });
            // OnSelectedItemChanged finds this entry by its command reference and switches its
            // label and icon between Mark Part and Un-Mark Part.
            if (VMService.ModuleService.GetSecurityKey("Invoicing", "991C501F-3B75-401C-AF59-5A2DA3FB9025").Permission)
            {
                menuItems.Add(new MenuItem()
                {
                    Label = "Mark Part",
                    Command = MarkPartInvoiceCommand,
                    Icon = new ResourceIcon("CheckGeometry")
                });
            }
            if (VMService.ModuleService.GetSecurityKey("Invoicing", "DF0DC1BE-83C7-43DE-8A97-7502CD272264").Permission)
            {
                menuItems.Add(new MenuItem()
                {
                    Label = "Edit",
                    Command = EditComparatorCommad,
                    Icon = new ResourceIcon("EditGeometry")
                });
            }

            return menuItems;
        }
        /// <summary>
        /// Sets IsPartInvoice from the selected entity, false when there is no row or no entity,
        /// and then relabels the Mark Part entry. When the user lacks that entry's permission, the
        /// lookup finds nothing and only the flag changes.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null && SelectedItem.Entity?.IsPartInvoice == true)
            {
                IsPartInvoice = true;
            }
            else
            {
                IsPartInvoice = false;
            }
            if (ContextMenu != null && ContextMenu.Any())
            {
                // Matched by command reference, so this works only because MarkPartInvoiceCommand
                // returns the same cached instance each time.
                var menuItem = ContextMenu.Where(menu => menu.Command == MarkPartInvoiceCommand)?.FirstOrDefault();

                if (menuItem != null)
                {
                    if (IsPartInvoice)
                    {
                        menuItem.Label = "Un-Mark Part";
                        menuItem.Icon = new ResourceIcon("CloseGeometry");
                    }
                    else
                    {
                        menuItem.Label = "Mark Part";
                        menuItem.Icon = new ResourceIcon("CheckGeometry");

                    }

                }

            }
            base.OnSelectedItemChanged();
        }
        #region Command
        private RelayCommand _viewOrderDetailCommand;
        /// <summary>
        /// Each command is created on first access and cached in its field until Cleanup sets the
        /// field to null; the next access then creates a new instance.
        /// </summary>
        public RelayCommand ViewOrderDetailCommand => _viewOrderDetailCommand ?? (_viewOrderDetailCommand = new RelayCommand(ViewOrderDetail, CanViewOrderDetail));


        private RelayCommand _authoriseCommand;
        public RelayCommand AuthoriseCommand => _authoriseCommand ?? (_authoriseCommand = new RelayCommand(Authorise, CanAuthorise));


        private RelayCommand _disputeCommand;
        public RelayCommand DisputeCommand => _disputeCommand ?? (_disputeCommand = new RelayCommand(Dispute, CanDispute));

        private RelayCommand _processInvoiceCommand;
        public RelayCommand ProcessInvoiceCommand => _processInvoiceCommand ?? (_processInvoiceCommand = new RelayCommand(ProcessInvoice, CanProcessInvoice));
        private RelayCommand _markPartInvoiceCommand;
        public RelayCommand MarkPartInvoiceCommand => _markPartInvoiceCommand ?? (_markPartInvoiceCommand = new RelayCommand(MarkPartInvoice, CanMarkPartInvoice));

        private RelayCommand _refreshCommand;
        private RelayCommand _editComparatorCommad;
        public RelayCommand EditComparatorCommad { get { return _editComparatorCommad ?? (_editComparatorCommad = new RelayCommand(EditComparator, CanEditComparator)); } }

        #endregion
        /// <summary>
        /// Stores the id for Refresh to reselect after loading, then starts a reload; the dialog
        /// actions pass this in as their after-save callback.
        /// </summary>
        public void RefreshWithselction(string incId)
        {
            IncId = incId;
            Refresh();
        }
        #region Authorise
        /// <summary>
        /// Two paths. A variance-approver row allocated to CreatorOffice needs only the user's
        /// CreatorOffice role. Otherwise the user must hold a rights role other than CreatorOffice
        /// whose priority fits the row's AuthorisationLevel, and the row must pass the same checks
        /// that CanDispute uses.
        /// </summary>
        private bool CanAuthorise()
        {
            if (SelectedItem != null && IsCoyInactive == false)
            {
                if (SelectedItem.IsVarianceApprover == true && SelectedItem.AllocatedUserRole == UserSecurityRole.CreatorOffice)
                {
                    if (_loggedInUser != null && _loggedInUser.Roles != null && _loggedInUser.Roles.Any(x => x.RoleId == EnumsHelper.GetKeyValue(UserSecurityRole.CreatorOffice)))
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else
                {
                    // Starts true so that, when the user, roles or rights are missing, flow
                    // reaches the level checks; each of them then fails its own null and empty
                    // test, and the method returns false.
                    bool isFormBasedAuthorization = true;
                    if (_loggedInUser != null && _loggedInUser.Roles != null && OrderAuthorisationRights != null && OrderAuthorisationRights.Any())
                    {
                        // Requires at least one of the user's role ids to appear among the rights'
                        // RoleIdentifiers, with CreatorOffice entries left out.
                        isFormBasedAuthorization = _loggedInUser != null && _loggedInUser.Roles != null && OrderAuthorisationRights != null && OrderAuthorisationRights.Any()
                          && _loggedInUser.Roles.Select(x => x.RoleId).Where(m => OrderAuthorisationRights.Where(n => n.RoleIdentifier != EnumsHelper.GetKeyValue(UserSecurityRole.CreatorOffice)).Select(y => y.RoleIdentifier).Contains(m)).Any();
                    }
                    if (isFormBasedAuthorization)
                    {
                        if (SelectedItem.AuthorisationLevel == 2 && _loggedInUser != null && _loggedInUser.Roles != null && OrderAuthorisationRights != null && OrderAuthorisationRights.Any() &&
                           _loggedInUser.Roles.Select(x => x.RoleId).Where(m => OrderAuthorisationRights.Where(n => n.Priority == 2).Select(y => y.RoleIdentifier).Contains(m)).Any())
                        {
                            // Row rules shared by every level: not allocated to Master, warning
                            // type Warning or Error, and a journal type that is set and is not PO.
                            return SelectedItem.AllocatedUserRole != UserSecurityRole.Master && (SelectedItem.ComparatorWarningType == WarningPriority.Warning || SelectedItem.ComparatorWarningType == WarningPriority.Error) && SelectedItem.JournalType.HasValue && SelectedItem.JournalType != JournalType.PO;
                        }
                        // Level 1 also accepts rights of priority 2. Example: user role R with
                        // rights [{R, priority 2}] passes at level 1 or 2, fails at level 3, and
                        // fails at any level outside 1 to 5.
                        if (SelectedItem.AuthorisationLevel == 1 && _loggedInUser != null && _loggedInUser.Roles != null && OrderAuthorisationRights != null && OrderAuthorisationRights.Any() &&
                          _loggedInUser.Roles.Select(x => x.RoleId).Where(m => OrderAuthorisationRights.Where(n => n.Priority == 1 || n.Priority == 2).Select(y => y.RoleIdentifier).Contains(m)).Any())
                        {
                            return SelectedItem.AllocatedUserRole != UserSecurityRole.Master && (SelectedItem.ComparatorWarningType == WarningPriority.Warning || SelectedItem.ComparatorWarningType == WarningPriority.Error) && SelectedItem.JournalType.HasValue && SelectedItem.JournalType != JournalType.PO;
                        }
                        if (SelectedItem.AuthorisationLevel == 3 && _loggedInUser != null && _loggedInUser.Roles != null && OrderAuthorisationRights != null && OrderAuthorisationRights.Any() &&
                        _loggedInUser.Roles.Select(x => x.RoleId).Where(m => OrderAuthorisationRights.Where(n => n.Priority == 3).Select(y => y.RoleIdentifier).Contains(m)).Any())
                        {
                            return SelectedItem.AllocatedUserRole != UserSecurityRole.Master && (SelectedItem.ComparatorWarningType == WarningPriority.Warning || SelectedItem.ComparatorWarningType == WarningPriority.Error) && SelectedItem.JournalType.HasValue && SelectedItem.JournalType != JournalType.PO;
                        }
                        if (SelectedItem.AuthorisationLevel == 4 && _loggedInUser != null && _loggedInUser.Roles != null && OrderAuthorisationRights != null && OrderAuthorisationRights.Any() &&
                         _loggedInUser.Roles.Select(x => x.RoleId).Where(m => OrderAuthorisationRights.Where(n => n.Priority == 4).Select(y => y.RoleIdentifier).Contains(m)).Any())
                        {
                            return SelectedItem.AllocatedUserRole != UserSecurityRole.Master && (SelectedItem.ComparatorWarningType == WarningPriority.Warning || SelectedItem.ComparatorWarningType == WarningPriority.Error) && SelectedItem.JournalType.HasValue && SelectedItem.JournalType != JournalType.PO;
                        }
                        if (SelectedItem.AuthorisationLevel == 5 && _loggedInUser != null && _loggedInUser.Roles != null && OrderAuthorisationRights != null && OrderAuthorisationRights.Any() &&
                        _loggedInUser.Roles.Select(x => x.RoleId).Where(m => OrderAuthorisationRights.Where(n => n.Priority == 5).Select(y => y.RoleIdentifier).Contains(m)).Any())
                        {
                            return SelectedItem.AllocatedUserRole != UserSecurityRole.Master && (SelectedItem.ComparatorWarningType == WarningPriority.Warning || SelectedItem.ComparatorWarningType == WarningPriority.Error) && SelectedItem.JournalType.HasValue && SelectedItem.JournalType != JournalType.PO;
                        }
                    }
                    // Reached when the level has no matching priority right or falls outside 1 to
                    // 5.
                    return false;
                }

            }
            return false;
        }

        /// <summary>
        /// Opens the authorise dialog for the selected invoice; the list reloads with it selected after a save.
        /// </summary>
        private void Authorise()
        {
            OpenAuthoriseDispute(true);
        }

        /// <summary>
        /// Shared by Authorise and Dispute; the IsAuthorised flag tells the dialog which action to
        /// run.
        /// </summary>
        private void OpenAuthoriseDispute(bool isAuthorised)
        {
            if (SelectedItem == null)
            {
                return;
            }

            // The id is copied to a local before the callback is built, so the callback reselects
            // the row that was selected when the dialog opened, even if the selection changes
            // later.
            string invoiceId = SelectedItem.InvoiceId;
            Dictionary<string, object> navigationParameter = new Dictionary<string, object>
            {
                { "SelectedInvoiceDetail", SelectedItem.Entity },
                { "IsAuthorised", isAuthorised },
                { "Action", new Action(() => RefreshWithselction(invoiceId)) }
            };
            VMService.DialogService.ShowInContext("Invoicing", "AuthoriseDisputeInvoiceView", navigationParameter, NavigationContext);
        }
        #endregion
        #region Dispute
        /// <summary>
        /// Uses the same creator-office path as CanAuthorise; otherwise it checks only the row's
        /// allocation, warning type and journal type, with no rights or priority check.
        /// </summary>
        private bool CanDispute()
        {
            if (SelectedItem != null && IsCoyInactive == false)
            {
                if (SelectedItem.IsVarianceApprover == true && SelectedItem.AllocatedUserRole == UserSecurityRole.CreatorOffice)
                {
                    if (_loggedInUser != null && _loggedInUser.Roles != null && _loggedInUser.Roles.Any(x => x.RoleId == EnumsHelper.GetKeyValue(UserSecurityRole.CreatorOffice)))
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else
                {
                    //Master role or user with no role cant dispute
                    return SelectedItem.AllocatedUserRole != UserSecurityRole.Master && (SelectedItem.ComparatorWarningType == WarningPriority.Warning || SelectedItem.ComparatorWarningType == WarningPriority.Error) && SelectedItem.JournalType.HasValue && SelectedItem.JournalType != JournalType.PO;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens the dispute dialog for the selected invoice; the list reloads with it selected after a save.
        /// </summary>
        private void Dispute()
        {
            OpenAuthoriseDispute(false);
        }
        #endregion
        #region ViewOrderDetail
        private void ViewOrderDetail()
        {
            // Passes true only when the order status is Closed. The code assumes SelectedItem is
            // set, which CanViewOrderDetail ensures when the command runs.
            bool isPurchaseOrder = SelectedItem.OrderStatus == PurchaseOrderStatus.Closed;
            VMService.ModuleNavigationService.Common.InvoicingViewInvoiceOrderDetail(NavigationContext, SelectedItem.Entity.InvoiceId, isPurchaseOrder);
        }
        private bool CanViewOrderDetail()
        {
            return SelectedItem != null ? true : false;
        }
        #endregion
        #region ProcessInvoice
        private bool CanProcessInvoice()
        {
            // Only rows whose comparator warning type is Success can be processed; Warning and
            // Error rows go through authorise or dispute.
            return SelectedItem != null && !IsCoyInactive && SelectedItem.ComparatorWarningType == WarningPriority.Success ? true : false;
        }

        /// <summary>
        /// Opens the process dialog for the selected invoice; the list reloads with it selected after a save.
        /// </summary>
        private void ProcessInvoice()
        {
            // Checks again at run time, so a call made after the state has changed since the last
            // CanExecute query does nothing.
            if (!CanProcessInvoice())
            {
                return;
            }

            // Captured for the same reason as in OpenAuthoriseDispute: the callback reselects the
            // row that was processed.
            string invoiceId = SelectedItem.InvoiceId;
            Dictionary<string, object> navigationParameter = new Dictionary<string, object>
            {
                { "InvoiceId", invoiceId },
                { "OrderStage", SelectedItem.Entity.OrderStage },
                { "Action", new Action(() => RefreshWithselction(invoiceId)) }
            };
            VMService.DialogService.ShowInContext("Invoicing", "ProcessInvoiceView", navigationParameter, NavigationContext);
        }
        /// <summary>
        /// Asks for confirmation, then deletes the selected row's entity by its
        /// AccountInvoicingServicesId. On success it awaits the alert and reloads; a false result
        /// shows an alert and leaves the list as it is.
        /// </summary>
        protected override async Task ExecuteDelete(InvoiceComparatorDetailViewModel item)
        {
            //delete confirmation
            MessageDialog result = VMService.DialogService.QuestionOnUI(MessageType.Prompt, "Are you sure want to delete this invoice?");

            if (result == MessageDialog.Yes)
            {
                var delResult = await VMService.DataService.AccountsServiceCoreAPI.DeleteInvoiceComparator(_selectedItem.Entity.AccountInvoicingServicesId);
                if (delResult)
                {
                    await VMService.DialogService.AlertOnUI(MessageType.Information, "Selected invoice deleted successfully!");
                    Refresh();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Selected invoice could not deleted.");
                }
            }
        }

        protected override bool CanDelete()
        {
            // Needs a selected row and an active company; InitialiseContextMenu controls whether
            // the Delete entry is shown at all.
            return SelectedItem != null && !IsCoyInactive && true;
        }

        /// <summary>
        /// To add invoice comparator memo
        /// </summary>
        protected override void ExecuteAdd()
        {
            // Uses the selected row's company, order number and stage; CanAdd ensures the first
            // two are not null.
            CreateMemoParameter createMemoParameter = new CreateMemoParameter
            {
                AccountingCompanyId = SelectedItem.AccountingCompanyId,
                OrderNumber = SelectedItem.OrderNumber,
                OrderStage = SelectedItem.OrderStage
            };
            VMService.ModuleNavigationService.Common.NavigateCreateMemo(NavigationContext, createMemoParameter);
        }
        protected override bool CanAdd()
        {
            // Also refuses while the collection is dirty, so no memo is created over unsaved
            // changes.
            return !IsDirty && SelectedItem != null && !IsCoyInactive && SelectedItem.AccountingCompanyId != null && SelectedItem.OrderNumber != null && true;
        }
        #endregion
        #region MarkPartInvoice
        /// <summary>
        /// Only Master-allocated, non-final Warning rows with a non-PO journal qualify, and the
        /// invoice goods and services amount must be below the order's. Nulls count as 0: invoice
        /// 400 and order 1000 gives true, equal amounts give false, invoice null and order 500
        /// gives true, both null gives false.
        /// </summary>
        private bool CanMarkPartInvoice()
        {
            if (SelectedItem != null && IsCoyInactive == false && SelectedItem.IsFinalInvoice == false && SelectedItem.ComparatorWarningType == WarningPriority.Warning && SelectedItem.JournalType.HasValue && SelectedItem.JournalType != JournalType.PO
                && SelectedItem.AllocatedUserRole == UserSecurityRole.Master)
            {
                return SelectedItem.InvoiceGoodsServiceAmount.GetValueOrDefault() < SelectedItem.OrderGoodsServiceAmount.GetValueOrDefault();
            }
            else
                return false;
        }
        private void MarkPartInvoice()
        {
            if (CanMarkPartInvoice())
            {
                // Started without awaiting; MarkPartInvoiceSave handles its own errors and busy
                // state.
                _ = MarkPartInvoiceSave();
            }
        }
        /// <summary>
        /// Flips the selected invoice's part flag on the server under a fresh cancellation token,
        /// shows a message, broadcasts an entity-changed message for its order and reloads. A
        /// cancelled or failed call only releases the busy count.
        /// </summary>
        private async Task MarkPartInvoiceSave()
        {
            UpdateResponse<string> result = null;
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Sends the negation of the entity's current flag: an entity with IsPartInvoice
                // false is sent true.
                result = await VMService.DataService.AccountsServiceCoreAPI.ChangePartInvoiceStatus(new UpdatePartInvoiceReq() { ComparatorInvoiceId = SelectedItem.InvoiceId, IsPartInvoice = !SelectedItem.Entity.IsPartInvoice }, cancelToken);
            }
            catch (OperationCanceledException) { }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice part status could not be changed.");
            }

            // Reached after success, cancellation and failure, so the busy count is always released; a
            // cancelled or failed call leaves result null and skips the messages and refresh.
            RemoveIsBusy();

            if (result != null)
            {
                // The local entity still holds the old flag here, so false means the call has just
                // marked it and the marked message is shown.
                if (!SelectedItem.Entity.IsPartInvoice)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice marked as part invoice successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice un-marked as part invoice successfully.");
                }
                // The sender id is the navigation context's ID, or an empty string when there is
                // no context.
                Messenger.Default.Send<EntityChangedMessage<PurchorderEntity>>(new EntityChangedMessage<PurchorderEntity>(new PurchorderEntity
                {
                    CoyId = SelectedItem.AccountingCompanyId,
                    OrdOrderNo = SelectedItem.OrderNumber
                }, ChangeTypes.Update, NavigationContext != null ? NavigationContext.ID : string.Empty)); //19112021 to refresh purchase order grid when part invoice is marked
                Refresh();
            }
        }
        #endregion


        #region EditModel
        private bool CanEditComparator()
        {
            // Only rows whose comparator status is Submitted can be edited.
            return SelectedItem != null && !IsCoyInactive && SelectedItem.StatusInComparator == InvoiceComparatorStatus.Submitted ? true : false;
        }

        /// <summary>
        /// Opens the comparator editor for the selected invoice; the list reloads with it selected after a save.
        /// </summary>
        private void EditComparator()
        {
            if (SelectedItem == null)
            {
                return;
            }

            string invoiceId = SelectedItem.InvoiceId;
            // isFreightOrder is true when the row's order stage is FreightOrder; the id is
            // captured before the callback for the same reselection reason as above.
            Dictionary<string, object> navigationParameter = new Dictionary<string, object>
            {
                { "isFreightOrder", SelectedItem.Entity.OrderStage == PurchaseOrderStage.FreightOrder },
                { "Action", new Action(() => RefreshWithselction(invoiceId)) },
                { "InvoiceId", invoiceId }
            };
            VMService.DialogService.ShowInContext("Invoicing", "EditComparatorView", navigationParameter, NavigationContext);
        }
        #endregion
        #endregion
        #region Cleanup 
        // Cleanup for memory handling
        public override void Cleanup()
        {
            // Each cached command is set to null; accessing its property afterwards creates a new
            // one.
            if (_authoriseCommand != null) { _authoriseCommand = null; }
            if (_viewOrderDetailCommand != null) { _viewOrderDetailCommand = null; }
            if (_disputeCommand != null) { _disputeCommand = null; }
            if (_processInvoiceCommand != null) { _processInvoiceCommand = null; }
            if (_markPartInvoiceCommand != null) { _markPartInvoiceCommand = null; }
            if (_editComparatorCommad != null) { _editComparatorCommad = null; }
            if (_refreshCommand != null) { _refreshCommand = null; }
            if(_selectedColumns != null)
            {
                _selectedColumns.Clear();
                _selectedColumns = null;
            }
            // Reset through the property, so change notification is raised, unlike the field
            // assignments above.
            if(InvoiceStatus != null)
            {
                InvoiceStatus = null;
            }
            if(OrderAuthorisationRights != null)
            {
                OrderAuthorisationRights.Clear();
                // Goes through the property setter and raises notification; the dispute rights
                // below are cleared through the field and raise none.
                OrderAuthorisationRights = null;
            }
            if(_disputeInvoiceRights != null)
            {
                _disputeInvoiceRights.Clear();
                _disputeInvoiceRights = null;
            }
            // The base cleanup runs last, after this class's state has been released.
            base.Cleanup();
        }
        #endregion

    }
}

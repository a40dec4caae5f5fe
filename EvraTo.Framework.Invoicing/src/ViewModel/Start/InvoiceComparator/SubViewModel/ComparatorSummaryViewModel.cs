/*
 * Shows a per-vessel invoice comparison summary and drives a vessel filter tree when the user
 * drills into a row. Refresh receives the selected tree node, cancels the previous load through
 * the shared cancellation token and starts two loads at once. One load fetches the summary into a
 * child view model. The other fetches authorisation rights and then role details, which become the
 * five role-name lists. Drill-down commands check a count on the clicked row, may set the disputed
 * or aged flags, and select the matching child in the stored tree node. Cleanup releases the
 * child, the tree node, all lists and all cached commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel
{
    /// <summary>
    /// Summary view model for the invoice comparator
    /// </summary>
    public class ComparatorSummaryViewModel : DetailViewModel
    {
        #region Properties

        /// <summary>
        /// GetRoleAuth fills each of the five role lists from one authorisation priority: 1
        /// superintendent, 2 fleet manager, 3 technical director, 4 managing director, 5 CEO.
        /// </summary>
        private List<string> _fleetManagerRole;

        public List<string> FleetManagerRole
        {
            get => _fleetManagerRole;
            // MvvmLight's Set stores the value and raises a change notification only when it
            // differs from the current one; every property below uses the same pattern.
            set => Set(() => FleetManagerRole, ref _fleetManagerRole, value);
        }

        private List<string> _superintendentRole;

        public List<string> SuperintendentRole
        {
            get => _superintendentRole;
            set => Set(() => SuperintendentRole, ref _superintendentRole, value);
        }

        private List<string> _technicalDirectorRole;

        public List<string> TechnicalDirectorRole
        {
            get => _technicalDirectorRole;
            set => Set(() => TechnicalDirectorRole, ref _technicalDirectorRole, value);
        }

        private List<string> _managingDirectorRole;

        public List<string> ManagingDirectorRole
        {
            get => _managingDirectorRole;
            set => Set(() => ManagingDirectorRole, ref _managingDirectorRole, value);
        }

        private List<string> _ceoRole;

        public List<string> CeoRole
        {
            get => _ceoRole;
            set => Set(() => CeoRole, ref _ceoRole, value);
        }

        /// <summary>
        /// Raw results of the two role service calls. The rights are fetched first, and role
        /// details are requested only for the role identifiers found in those rights.
        /// </summary>
        private List<RoleDetailResponse> _roleDetails;
        private List<AuthorizationRightsResponse> _orderAuthorisationRights;
        /// <summary>
        /// A new instance replaces this summary on every successful load, and
        /// CleanComparatorInvoiceSummary cleans the old one up first.
        /// </summary>
        private InvoiceComparatorSummaryViewModel _comparatorInvoiceSummary;

        /// <summary>
        /// Gets or sets the comparator invoice summary
        /// </summary>
        public InvoiceComparatorSummaryViewModel ComparatorInvoiceSummary
        {
            get => _comparatorInvoiceSummary;
            set => Set(() => ComparatorInvoiceSummary, ref _comparatorInvoiceSummary, value);
        }

        /// <summary>
        /// Only ViewVesselInvoicesCommand reads this selection; the other drill-down commands
        /// receive the row as their parameter.
        /// </summary>
        private InvoiceComparatorSummaryItem _selectedComparator;

        /// <summary>
        /// Gets or sets the Selected Comparator
        /// </summary>
        public InvoiceComparatorSummaryItem SelectedComparator
        {
            get => _selectedComparator;
            set => Set(() => SelectedComparator, ref _selectedComparator, value);
        }

        /// <summary>
        /// Refresh works this out from a security permission and the type of the selected tree
        /// entity.
        /// </summary>
        private bool _canShowAuthorisePendingInvoices;

        /// <summary>
        /// Gets or sets whether can show Authorise Pending Invoices check box
        /// </summary>
        public bool CanShowAuthorisePendingInvoices
        {
            get => _canShowAuthorisePendingInvoices;
            set => Set(() => CanShowAuthorisePendingInvoices, ref _canShowAuthorisePendingInvoices, value);
        }

        /// <summary>
        /// The vessel, disputed and aged drill-downs write these two flags. At most one of them is
        /// left true, and the role drill-downs leave both as they are.
        /// </summary>
        private bool _showDisputedInvoiceOnly;

        /// <summary>
        /// Gets or sets the Show Disputed Invoice Only
        /// </summary>
        public bool ShowDisputedInvoiceOnly
        {
            get => _showDisputedInvoiceOnly;
            set => Set(() => ShowDisputedInvoiceOnly, ref _showDisputedInvoiceOnly, value);
        }

        private bool _showAgedInvoiceOnly;

        /// <summary>
        /// Gets or sets the Show Aged Invoice Only
        /// </summary>
        public bool ShowAgedInvoiceOnly
        {
            get => _showAgedInvoiceOnly;
            set => Set(() => ShowAgedInvoiceOnly, ref _showAgedInvoiceOnly, value);
        }

        /// <summary>
        /// Holds the tree node last passed to Refresh. Every drill-down selects a child of this
        /// node, so those commands need Refresh to have run with a VesselFilterItem first.
        /// </summary>
        private VesselFilterItem _selectedTreeItem;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for ComparatorSummaryViewModel
        /// </summary>
        public ComparatorSummaryViewModel(INavigationContext context)
            : base(context)
        {
            // Creates the empty summary before any Refresh can run.
            Initialise();
        }

        /// <summary>
        /// Constructor for design-time data context
        /// </summary>
        public ComparatorSummaryViewModel()
            : base(NavigationContext.DesignContext())
        {
            // Outside the designer this constructor does nothing beyond the base call, so no
            // summary object is created.
            if (IsInDesignMode)
            {
                Initialise();
                // Builds a filter node around a menu item that carries only a display text, so the
                // design-time load has an entity to send.
                _selectedTreeItem = new VesselFilterItem(NavigationContext,
                    null,
                    new UserMenuItem
                    {
                        DisplayText = "Responsibilities"
                    }, false);

                // Follows the same release-then-create token order as Refresh.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // The task is not awaited, so the constructor returns while the summary is still
                // loading.
                var loadInvoiceComparatorSummary = GetInvoiceComparatorSummary(_selectedTreeItem.Entity, token);
            }
        }
        #endregion

        #region Command
        private RelayCommand _viewVesselInvoicesCommand;

        public RelayCommand ViewVesselInvoicesCommand
        {
            // The command is created on first access and then cached; Cleanup nulls the field so
            // the next access builds a new one.
            get { return _viewVesselInvoicesCommand ?? (_viewVesselInvoicesCommand = new RelayCommand(async () =>
            {
                // Needs a selected row with at least one invoice; a row with InvoiceCount 0 does
                // nothing.
                if (SelectedComparator != null && SelectedComparator.InvoiceCount > 0)
                {
                    AddIsBusy();
                    // Awaiting here keeps the busy indicator raised until the child selection
                    // completes.
                    await _selectedTreeItem.SetChildItemSelectedByCoyId(SelectedComparator.Identifier, SelectedComparator.AccountingCompanyId);
                    RemoveIsBusy();
                }
            })); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _viewVesselInvoicesLinkCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> ViewVesselInvoicesLinkCommand
        {
            // Takes the clicked row as its parameter and goes through ShowVesselInvoices, which
            // also clears both filter flags.
            get { return _viewVesselInvoicesLinkCommand ?? (_viewVesselInvoicesLinkCommand = new RelayCommand<InvoiceComparatorSummaryItem>(ShowVesselInvoices)); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _viewDisputedInvoicesCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> ViewDisputedInvoicesCommand
        {
            // The disputed and aged commands differ from the link command only in which count
            // gates them and which flag they set.
            get { return _viewDisputedInvoicesCommand ?? (_viewDisputedInvoicesCommand = new RelayCommand<InvoiceComparatorSummaryItem>(ShowDisputedInvoices)); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _viewAgedInvoicesCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> ViewAgedInvoicesCommand
        {
            get { return _viewAgedInvoicesCommand ?? (_viewAgedInvoicesCommand = new RelayCommand<InvoiceComparatorSummaryItem>(ShowAgedInvoices)); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _navigateVesselCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> NavigateVesselCommand
        {
            // The three navigation commands below pass only the row to their handlers.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand<InvoiceComparatorSummaryItem>(NavigateVessel)); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _navigatePositionListCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> NavigatePositionListCommand
        {
            get { return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<InvoiceComparatorSummaryItem>(NavigatePositionList)); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _navigateAgentDetailsCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> NavigateAgentDetailsCommand
        {
            // The guard lives inside the handler and no CanExecute is supplied, so the command
            // stays enabled and simply does nothing for rows without agents.
            get { return _navigateAgentDetailsCommand ?? (_navigateAgentDetailsCommand = new RelayCommand<InvoiceComparatorSummaryItem>(NavigateAgentDetails)); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _viewSuperintendentInvCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> ViewSuperintendentInvCommand
        {
            // Each role command is gated by its own count on the row and does not change the
            // disputed or aged flags.
            get
            { return _viewSuperintendentInvCommand ?? (_viewSuperintendentInvCommand = new RelayCommand<InvoiceComparatorSummaryItem>(ShowSuperintendentInvoices)); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _viewBuyerInvCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> ViewBuyerInvCommand
        {
            get { return _viewBuyerInvCommand ?? (_viewBuyerInvCommand = new RelayCommand<InvoiceComparatorSummaryItem>(ShowBuyerInvoices)); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _viewVarianceApproverInvCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> ViewVarianceApproverInvCommand
        {
            get
            { return _viewVarianceApproverInvCommand ?? (_viewVarianceApproverInvCommand = new RelayCommand<InvoiceComparatorSummaryItem>(ShowVarianceApproverInvoices)); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _viewFleetManagerInvCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> ViewFleetManagerInvCommand
        {
            get
            { return _viewFleetManagerInvCommand ?? (_viewFleetManagerInvCommand = new RelayCommand<InvoiceComparatorSummaryItem>(ShowFleetManagerInvoices)); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _viewTechnicalDirectorInvCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> ViewTechnicalDirectorInvCommand
        {
            get
            { return _viewTechnicalDirectorInvCommand ?? (_viewTechnicalDirectorInvCommand = new RelayCommand<InvoiceComparatorSummaryItem>(ShowTechnicalDirectorInvoices)); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _viewManagingDirectorInvCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> ViewManagingDirectorInvCommand
        {
            get
            { return _viewManagingDirectorInvCommand ?? (_viewManagingDirectorInvCommand = new RelayCommand<InvoiceComparatorSummaryItem>(ShowManagingDirectorInvoices)); }
        }

        private RelayCommand<InvoiceComparatorSummaryItem> _viewCEOInvCommand;

        public RelayCommand<InvoiceComparatorSummaryItem> ViewCEOInvCommand
        {
            get
            { return _viewCEOInvCommand ?? (_viewCEOInvCommand = new RelayCommand<InvoiceComparatorSummaryItem>(ShowCEOInvoices)); }
        }

        #endregion

        #region private method

        //For Role Chip
        private async Task GetRoleAuth(CancellationToken token)
        {
            // Both fields are read only after this await, so the rights and the role details they
            // need are loaded first.
            await GetRoleForAuthorisation(token);

            // If either result is null or empty, no role list changes and the earlier lists
            // remain.
            if (_orderAuthorisationRights != null && _orderAuthorisationRights.Any() && _roleDetails != null && _roleDetails.Any())
            {
                List<string> roleId = new List<string>();


                // Example: rights (priority 1, role A), (1, B), (2, A) with details A→"Ops",
                // B→"Tech" give SuperintendentRole ["Ops","Tech"] and FleetManagerRole ["Ops"].
                // Names follow the order of _roleDetails, not the order of the rights.
                if (_orderAuthorisationRights.Any(x => x.Priority == 1))
                {
                    roleId = _orderAuthorisationRights.Where(x => x.Priority == 1).Select(x => x.RoleIdentifier).Distinct().ToList();

                    SuperintendentRole = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                    // A list is assigned only when its priority appears, so a priority missing
                    // from new rights leaves its earlier list in place.
                    roleId = null; ;
                }

                if (_orderAuthorisationRights.Any(x => x.Priority == 2))
                {
                    roleId = _orderAuthorisationRights.Where(x => x.Priority == 2).Select(x => x.RoleIdentifier).Distinct().ToList();
                    FleetManagerRole = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                    roleId = null; ;
                }

                if (_orderAuthorisationRights.Any(x => x.Priority == 3))
                {
                    roleId = _orderAuthorisationRights.Where(x => x.Priority == 3).Select(x => x.RoleIdentifier).Distinct().ToList();
                    TechnicalDirectorRole = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                    roleId = null; ;
                }

                if (_orderAuthorisationRights.Any(x => x.Priority == 4))
                {
                    roleId = _orderAuthorisationRights.Where(x => x.Priority == 4).Select(x => x.RoleIdentifier).Distinct().ToList();
                    ManagingDirectorRole = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                    roleId = null; ;
                }

                // Priority 5 is the last priority mapped; rights with any other priority add to no
                // list.
                if (_orderAuthorisationRights.Any(x => x.Priority == 5))
                {
                    roleId = _orderAuthorisationRights.Where(x => x.Priority == 5).Select(x => x.RoleIdentifier).Distinct().ToList();
                    CeoRole = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                    roleId = null;
                }

            }
        }

        //For Role Chip
        private async Task GetRoleForAuthorisation(CancellationToken cancelToken)
        {
            // Each AddIsBusy in this class is paired with a RemoveIsBusy in a finally block or
            // right after the guarded call.
            AddIsBusy();
            // Cancellation is swallowed and leaves _orderAuthorisationRights unchanged. Any other
            // exception leaves this method after the finally block, so the busy count is still
            // released.
            try
            {
                // The rights requested are those for the Invoicing module's SalesLedger
                // functionality.
                _orderAuthorisationRights = await VMService.DataService.SSSharedAPI.GetAuthorizationRights(new Common.Model.SharedAPI.GetMaxAuthLevelOfUserByWorkRequest
                {
                    Module = ModuleEnum.Invoicing,
                    Functionality = EvraTo.DataServices.Shared.Enumerations.Common.WorkFlowFunctionalityEnum.SalesLedger
                }, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Role details are fetched only when at least one right came back.
            if (_orderAuthorisationRights != null && _orderAuthorisationRights.Any())
            {
                await GetRoleDetails(cancelToken);
            }
        }

        //For Role Chip
        private async Task GetRoleDetails(CancellationToken token)
        {
            // Busy is raised before the request is built; the try/finally below covers only the
            // service call.
            AddIsBusy();

            // Null identifiers are dropped and duplicates removed, e.g. rights with roles A, A,
            // null, B send [A, B].
            List<string> roleIds = _orderAuthorisationRights.Where(x => x.RoleIdentifier != null).Select(x => x.RoleIdentifier).Distinct().ToList();

            var request = new RoleDetailRequest
            {
                roleIdentifiers = roleIds
            };

            try
            {
                // Cancellation leaves _roleDetails at its previous value.
                _roleDetails = await VMService.DataService.FENNODEXSecurityAPI.GetRoleDetails(request, token);


            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanNavigateAgentDetails(InvoiceComparatorSummaryItem selectedItem)
        {
            // Agent details need a next position with a non-blank PosId and at least one agent; a
            // null row or null position returns false.
            return selectedItem != null && selectedItem.VesselNextPosition != null &&
                   !string.IsNullOrWhiteSpace(selectedItem.VesselNextPosition.PosId) &&
                   selectedItem.VesselNextPosition.NumberOfAgents > 0;
        }

        private void NavigateAgentDetails(InvoiceComparatorSummaryItem selectedItem)
        {
            if (CanNavigateAgentDetails(selectedItem))
            {
                // The position and vessel ids both come from the row's next position.
                VMService.ModuleNavigationService.Common.NavigateToPortCallAgentsDetails(NavigationContext,
                new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter
                {
                    PosId = selectedItem.VesselNextPosition.PosId,
                    VesselId = selectedItem.VesselNextPosition.VesId
                });
            }
        }

        private void NavigateVessel(InvoiceComparatorSummaryItem selectedVessel)
        {
            // Only the row's Identifier is passed.
            VMService.ModuleNavigationService.Vessel.VesselNavigateItem(selectedVessel.Identifier, false, false);
        }

        private void NavigatePositionList(InvoiceComparatorSummaryItem selectedVessel)
        {
            // Passes the row's Identifier with no further position argument.
            VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(selectedVessel.Identifier, null);
        }

        private void SearchInvoice()
        {
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceSearch();
        }

        private void ShowVesselInvoices(InvoiceComparatorSummaryItem invoiceComparatorSummary)
        {
            // A null row or one with no invoices is ignored.
            if (invoiceComparatorSummary != null && invoiceComparatorSummary.InvoiceCount > 0)
            {
                // Clearing both flags means the drill-down shows all of the vessel's invoices.
                _showAgedInvoiceOnly = false;
                _showDisputedInvoiceOnly = false;
                AddIsBusy();
                // The child is matched on both the row Identifier and its AccountingCompanyId, so
                // the same vessel under different accounting companies is told apart.
                _selectedTreeItem.SetChildItemSelectedByCoyId(invoiceComparatorSummary.Identifier,
                    invoiceComparatorSummary.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        private void ShowDisputedInvoices(InvoiceComparatorSummaryItem invoiceComparatorSummary)
        {
            if (invoiceComparatorSummary != null && invoiceComparatorSummary.DisputedInvoiceCount > 0)
            {
                _showAgedInvoiceOnly = false;
                // Disputed-only is set and aged-only cleared, so the two filters never both end up
                // true here.
                _showDisputedInvoiceOnly = true;
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelectedByCoyId(invoiceComparatorSummary.Identifier,
                    invoiceComparatorSummary.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        private void ShowAgedInvoices(InvoiceComparatorSummaryItem invoiceComparatorSummary)
        {
            if (invoiceComparatorSummary != null && invoiceComparatorSummary.AgedInvoiceCount > 0)
            {
                // Mirror of the disputed case: aged-only on, disputed-only off.
                _showAgedInvoiceOnly = true;
                _showDisputedInvoiceOnly = false;
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelectedByCoyId(invoiceComparatorSummary.Identifier,
                    invoiceComparatorSummary.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        private void ShowBuyerInvoices(InvoiceComparatorSummaryItem invoiceComparatorSummary)
        {
            // Gated by the buyer count; the flags keep whatever the last vessel, disputed or aged
            // drill-down set.
            if (invoiceComparatorSummary != null && invoiceComparatorSummary.BuyerCount > 0)
            {
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelectedByCoyId(invoiceComparatorSummary.Identifier,
                    invoiceComparatorSummary.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        private void ShowVarianceApproverInvoices(InvoiceComparatorSummaryItem invoiceComparatorSummary)
        {
            if (invoiceComparatorSummary != null && invoiceComparatorSummary.VarianceApproverCount > 0)
            {
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelectedByCoyId(invoiceComparatorSummary.Identifier,
                    invoiceComparatorSummary.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        private void ShowSuperintendentInvoices(InvoiceComparatorSummaryItem invoiceComparatorSummary)
        {
            if (invoiceComparatorSummary != null && invoiceComparatorSummary.SuperintendentCount > 0)
            {
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelectedByCoyId(invoiceComparatorSummary.Identifier,
                    invoiceComparatorSummary.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        private void ShowFleetManagerInvoices(InvoiceComparatorSummaryItem invoiceComparatorSummary)
        {
            if (invoiceComparatorSummary != null && invoiceComparatorSummary.FleetManagerCount > 0)
            {
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelectedByCoyId(invoiceComparatorSummary.Identifier,
                    invoiceComparatorSummary.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        private void ShowTechnicalDirectorInvoices(InvoiceComparatorSummaryItem invoiceComparatorSummary)
        {
            if (invoiceComparatorSummary != null && invoiceComparatorSummary.TechnicalDirectorCount > 0)
            {
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelectedByCoyId(invoiceComparatorSummary.Identifier,
                    invoiceComparatorSummary.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        private void ShowManagingDirectorInvoices(InvoiceComparatorSummaryItem invoiceComparatorSummary)
        {
            if (invoiceComparatorSummary != null && invoiceComparatorSummary.ManagingDirectorCount > 0)
            {
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelectedByCoyId(invoiceComparatorSummary.Identifier,
                    invoiceComparatorSummary.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        private void ShowCEOInvoices(InvoiceComparatorSummaryItem invoiceComparatorSummary)
        {
            if (invoiceComparatorSummary != null && invoiceComparatorSummary.CEOCount > 0)
            {
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelectedByCoyId(invoiceComparatorSummary.Identifier,
                    invoiceComparatorSummary.AccountingCompanyId);
                RemoveIsBusy();
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Initialise the model
        /// </summary>
        public override void Initialise()
        {
            // Creates a summary from null data, which stays until a load replaces it or cleanup
            // removes it.
            ComparatorInvoiceSummary = new InvoiceComparatorSummaryViewModel(null, NavigationContext);
        }

        /// <summary>
        /// Refresh the model
        /// </summary>
        public override void Refresh(object parameter)
        {
            // A parameter that is not a VesselFilterItem becomes null, and then nothing is
            // reloaded.
            _selectedTreeItem = parameter as VesselFilterItem;
            if (_selectedTreeItem != null)
            {
                // Releases the previous token before creating a new one, so loads from an earlier
                // Refresh get a token that is no longer current.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // The checkbox needs both the security permission and a selected entity of type
                // FleetInvoicing; a null entity gives false.
                CanShowAuthorisePendingInvoices =
                                    (VMService.ModuleService.GetSecurityKey("Invoicing",
                                        "8BAE1B1A-C5BA-4BBB-9E2F-77E865F9D3BC").Permission &&
                                     _selectedTreeItem.Entity != null && _selectedTreeItem.Entity
                                         .UserMenuItemType ==
                                     UserMenuItemType.FleetInvoicing);

                // Both tasks run at once on the same token and are not awaited, so Refresh returns
                // before either finishes.
                var loadInvoiceComparatorSummary = GetInvoiceComparatorSummary(_selectedTreeItem.Entity, token);
                var taskGetRoleAuth = GetRoleAuth(token);
            }
        }

        /// <summary>
        /// Gets the invoice comparator summary information
        /// </summary>
        /// <param name="userMenuItem">The user menu item</param>
        /// <param name="token">The cancellation token</param>
        /// <returns>Task</returns>
        private async Task GetInvoiceComparatorSummary(UserMenuItem userMenuItem, CancellationToken token)
        {
            // A null entity skips the load and keeps the current summary.
            if (userMenuItem != null)
            {
                // The request sends a new UserMenuItem filled with only these five properties from
                // the selected entity.
                var menuItem = new UserMenuItem
                {
                    Children = userMenuItem.Children,
                    DisplayText = userMenuItem.DisplayText,
                    HasChildren = userMenuItem.HasChildren,
                    Identifier = userMenuItem.Identifier,
                    UserMenuItemType = userMenuItem.UserMenuItemType
                };

                // The old summary is cleaned and set to null before the request, so the property
                // stays null while loading.
                CleanComparatorInvoiceSummary();
                AddIsBusy();

                InvoiceComparatorSummary summary = null;
                try
                {
                    // Cancellation is caught and leaves summary null; any other exception leaves
                    // this method after the finally block.
                    summary = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceComparatorSummary(menuItem, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // This runs after a normal return, after a cancellation and after a failed
                    // call.
                    RemoveIsBusy();
                }

                // After a cancellation or a null result the property stays null, because the old
                // summary was already cleaned above.
                if (summary != null)
                {
                    ComparatorInvoiceSummary = new InvoiceComparatorSummaryViewModel(summary, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Cleanup all property
        /// </summary>
        public override void Cleanup()
        {
            // Child objects are cleaned before the fields are cleared, and base.Cleanup runs last.
            CleanComparatorInvoiceSummary();
            if (SelectedComparator != null) SelectedComparator = null;
            if (_selectedTreeItem != null)
            {
                // The tree node is cleaned here, so a later drill-down needs a new Refresh first.
                _selectedTreeItem.Cleanup();
                _selectedTreeItem = null;
            }

            // Each list is emptied and then dropped. The role lists are written through their
            // fields, so no change notification is raised for them.
            if (_orderAuthorisationRights != null)
            {
                _orderAuthorisationRights.Clear();
                _orderAuthorisationRights = null;
            }

            if (_roleDetails != null)
            {
                _roleDetails.Clear();
                _roleDetails = null;
            }

            if (_fleetManagerRole != null)
            {
                _fleetManagerRole.Clear();
                _fleetManagerRole = null;
            }

            if (_managingDirectorRole != null)
            {
                _managingDirectorRole.Clear();
                _managingDirectorRole = null;
            }

            if (_ceoRole != null)
            {
                _ceoRole.Clear();
                _ceoRole = null;
            }

            if (_superintendentRole != null)
            {
                _superintendentRole.Clear();
                _superintendentRole = null;
            }

            if (_technicalDirectorRole != null)
            {
                _technicalDirectorRole.Clear();
                _technicalDirectorRole = null;
            }

            // Dropping the cached commands makes each getter build a new command on its next
            // access.
            _navigateVesselCommand = null;
            _navigatePositionListCommand = null;
            _viewVesselInvoicesCommand = null;
            _viewVesselInvoicesLinkCommand = null;
            _viewDisputedInvoicesCommand = null;
            _viewAgedInvoicesCommand = null;
            _viewBuyerInvCommand = null;
            _viewVarianceApproverInvCommand = null;
            _viewSuperintendentInvCommand = null;
            _viewFleetManagerInvCommand = null;
            _viewTechnicalDirectorInvCommand = null;
            _viewManagingDirectorInvCommand = null;
            _viewCEOInvCommand = null;

            // Called last so the base class tears down after this class's own state is gone.
            base.Cleanup();
        }

        /// <summary>
        /// Clean comparator invoice summary
        /// </summary>
        private void CleanComparatorInvoiceSummary()
        {
            // Cleans the child view model and then sets the property to null, which raises the
            // change notification.
            if (ComparatorInvoiceSummary != null)
            {
                ComparatorInvoiceSummary.Cleanup();
                ComparatorInvoiceSummary = null;
            }
        }
        #endregion
    }
}

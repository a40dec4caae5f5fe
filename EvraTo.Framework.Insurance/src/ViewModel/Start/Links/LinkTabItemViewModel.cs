/*
 * Backs the LINKS tab of an insurance claim. It gathers the claim's linked orders, hazoccs,
 * processed and unprocessed invoices and defects into five expander view models, and shows their
 * combined total as LinkCount. Initialise creates the expanders. Refresh stores the claim and
 * starts RefreshAsync, which loads the module list and the claim's invoices at the same time, then
 * sets the purchasing and ledger access flags, reloads the other expanders and recounts the links.
 * The link commands and the expander refreshes read the stored claim without a null check, so
 * Refresh must have run with a claim before they are used. String and bool messages sent under
 * this tab's ID reload the hazoccs or defects, and Cleanup removes those registrations and tears
 * down the claim, the expanders and the commands.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
namespace EvraTo.Framework.Insurance.ViewModel.Start.Links
{
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Contracts.Custom.Common;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.LinkHazocc;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Model.SharedAPI;
    using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

    /// <summary>
    /// View model for Link tab item.
    /// </summary>
    public class LinkTabItemViewModel : TabItemViewModel<InsuranceClaimViewModel>
    {
        #region Action
        /// <summary>
        /// OnSelected invokes this each time the tab is selected, before the base selection logic
        /// runs. The constructor fills it from its onSelection argument, and because it is a public
        /// field it can also be replaced or cleared from outside; a null value is simply skipped by
        /// the null-conditional call.
        /// </summary>
        public Action OnSelectedChanged;
        #endregion Action

        #region Fields
        /// <summary>
        /// The module list.
        /// </summary>
        private List<Module> _moduleList;

        /// <summary>
        /// The insurance claim item.
        /// </summary>
        private InsuranceClaimViewModel _insuranceClaimItem;

        /// <summary>
        /// The collapse command.
        /// </summary>
        private RelayCommand _collapseAllCommand;

        /// <summary>
        /// The link Hazoccs command.
        /// </summary>
        private RelayCommand _linkHazOccCommand;

        /// <summary>
        /// The show invoice details command.
        /// </summary>
        private RelayCommand<object> _showInvoiceDetailsCommand;

        /// <summary>
        /// The transaction navigation command.
        /// </summary>
        private RelayCommand<ClaimInvoiceSummaryViewModel> _navigateTransactionCommand;

        /// <summary>
        /// The link Defects command.
        /// </summary>
        private RelayCommand _linkDefectCommand;

        /// <summary>
        /// The link count.
        /// </summary>
        private int _linkCount;

        /// <summary>
        /// The has purchasing access.
        /// </summary>
        private bool _hasPurchasingAccess;

        /// <summary>
        /// The has ledger access.
        /// </summary>
        private bool _hasLedgerAccess;

        /// <summary>
        /// The Hazoccs expander.
        /// </summary>
        private HazoccExpanderViewModel _hazoccExpander;

        /// <summary>
        /// The orders expander.
        /// </summary>
        private RequisitionExpanderViewModel _ordersExpander;

        /// <summary>
        /// The processed invoice expander.
        /// </summary>
        private InvoicesExpanderViewModel _processedInvoiceExpander;

        /// <summary>
        /// The unprocessed invoice expander.
        /// </summary>
        private InvoicesExpanderViewModel _unprocessedInvoiceExpander;

        /// <summary>
        /// The Defect expander.
        /// </summary>
        private DefectExpanderViewModel _defectExpander;
        #endregion Fields

        #region Commands

        /// <summary>
        /// Gets the collapse all command.
        /// </summary>
        public RelayCommand CollapseAllCommand =>
            _collapseAllCommand ?? (_collapseAllCommand = new RelayCommand(
                CollapseAll,
                CanCollapseAll));

        /// <summary>
        /// Gets the link Hazoccs command.
        /// </summary>
        public RelayCommand LinkHazOccCommand => _linkHazOccCommand ?? (_linkHazOccCommand = new RelayCommand(LinkHazOcc));

        /// <summary>
        /// Gets the show invoice details command.
        /// </summary>
        public RelayCommand<object> ShowInvoiceDetailsCommand => _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<object>(ShowInvoiceDetails));

        /// <summary>
        /// Gets the transaction navigation command.
        /// </summary>
        public RelayCommand<ClaimInvoiceSummaryViewModel> NavigateTransactionCommand => _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand<ClaimInvoiceSummaryViewModel>(NavigateToLedger));

        /// <summary>
        /// Gets the link Defects command.
        /// </summary>
        public RelayCommand LinkDefectCommand => _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(LinkDefect));

        #endregion Commands

        #region Properties

        /// <summary>
        /// Gets or sets the link count.
        /// </summary>
        public int LinkCount
        {
            get
            {
                return _linkCount;
            }

            set
            {
                // Set stores the value and raises PropertyChanged only when it differs from the
                // current one. SetLinkCount writes this property several times in a row, so
                // bindings can see each running total, for example 0, then 2, then 4.
                Set(() => LinkCount, ref _linkCount, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has purchasing access.
        /// </summary>
        /// <value>
        ///   <c>True</c> if this instance has purchasing access; otherwise, <c>False</c>.
        /// </value>
        public bool HasPurchasingAccess
        {
            get
            {
                return _hasPurchasingAccess;
            }

            set
            {
                // RefreshOrders copies this into OrdersExpander. The value held when Initialise
                // runs is also passed to the orders expander's constructor, and it stays false
                // until SetModuleAccess sets it.
                Set(() => HasPurchasingAccess, ref _hasPurchasingAccess, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has ledger access.
        /// </summary>
        /// <value>
        ///   <c>True</c> if this instance has ledger access; otherwise, <c>False</c>.
        /// </value>
        public bool HasLedgerAccess
        {
            get
            {
                return _hasLedgerAccess;
            }

            set
            {
                // Only SetModuleAccess sets this, after the module list loads; nothing in this
                // class reads it back, so it is exposed for binding only.
                Set(() => HasLedgerAccess, ref _hasLedgerAccess, value);
            }
        }

        /// <summary>
        /// Gets or sets the Hazocc expander.
        /// </summary>
        public HazoccExpanderViewModel HazoccExpander
        {
            get
            {
                return _hazoccExpander;
            }

            set
            {
                // InitialiseExpanders and Cleanup both assign through this setter, so creating or
                // clearing the expander raises a change notification for the view.
                Set(() => HazoccExpander, ref _hazoccExpander, value);
            }
        }

        /// <summary>
        /// Gets or sets the Orders expander.
        /// </summary>
        public RequisitionExpanderViewModel OrdersExpander
        {
            get
            {
                return _ordersExpander;
            }

            set
            {
                Set(() => OrdersExpander, ref _ordersExpander, value);
            }
        }

        /// <summary>
        /// Gets or sets the processed invoice expander.
        /// </summary>
        public InvoicesExpanderViewModel ProcessedInvoiceExpander
        {
            get
            {
                return _processedInvoiceExpander;
            }

            set
            {
                // Cleanup clears the backing field directly rather than through this setter, so
                // tearing this expander down raises no change notification.
                Set(() => ProcessedInvoiceExpander, ref _processedInvoiceExpander, value);
            }
        }

        /// <summary>
        /// Gets or sets the unprocessed invoice expander.
        /// </summary>
        public InvoicesExpanderViewModel UnprocessedInvoiceExpander
        {
            get
            {
                return _unprocessedInvoiceExpander;
            }

            set
            {
                // Like the processed expander, this is cleared through its field in Cleanup, so no
                // notification is raised then.
                Set(() => UnprocessedInvoiceExpander, ref _unprocessedInvoiceExpander, value);
            }
        }

        /// <summary>
        /// Gets or sets the Defect expander.
        /// </summary>
        public DefectExpanderViewModel DefectExpander
        {
            get
            {
                return _defectExpander;
            }

            set
            {
                Set(() => DefectExpander, ref _defectExpander, value);
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkTabItemViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="onSelection">The selected action.</param>
        public LinkTabItemViewModel(INavigationContext context, Action onSelection)
            : base(context, "LINKS", true)
        {
            // Kept for OnSelected, which invokes it whenever the tab becomes selected.
            OnSelectedChanged = onSelection;
            // The registration is scoped by this tab's ID token, so only string messages sent with
            // that same token reach RefreshHazoccToken. Cleanup removes it using the identical
            // type, token and handler.
            Messenger.Default.Register<string>(this, ID, RefreshHazoccToken);

            // A bool message under the same ID token reloads the defects, but only when its value
            // is true.
            Messenger.Default.Register<bool>(this, ID, RefreshDefectsList);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkTabItemViewModel"/> class.
        /// </summary>
        public LinkTabItemViewModel()
           : base(Common.Services.Default.NavigationContext.DesignContext(), "LINKS", true)
        {
            // This parameterless constructor uses the design navigation context, sets no selection
            // callback and registers no messenger handlers; the design-mode branch does nothing.
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        public override void Initialise()
        {
            // Expanders are created only where their fields are null, so a repeated Initialise
            // keeps the existing expanders and their data. It must run before Refresh, because
            // every refresh step skips expanders that are still null.
            InitialiseExpanders();
        }

        /// <summary>
        /// Called when the tab item is selected.
        /// </summary>
        protected override void OnSelected()
        {
            // The caller's callback runs first, then the base selection handling.
            OnSelectedChanged?.Invoke();
            base.OnSelected();
        }

        /// <summary>
        /// Refresh  function to get the tab details based on the parameter.
        /// </summary>
        public override void Refresh(InsuranceClaimViewModel parameter)
        {
            // A null claim is ignored, and the previously stored claim and expander contents stay
            // in place.
            if (parameter != null)
            {
                _insuranceClaimItem = parameter;
                // The returned task is held only in a local. Refresh therefore returns as soon as
                // RefreshAsync reaches its first await, and the rest of the load completes later;
                // callers cannot wait for it or observe its outcome.
                var task = RefreshAsync();
            }
        }

        /// <summary>
        /// Navigates to ledger.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void NavigateToLedger(ClaimInvoiceSummaryViewModel selectedItem)
        {
            // Navigation needs both the accounting company and the voucher number to be non-blank.
            // JournalType is passed along unchecked.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId) && !string.IsNullOrWhiteSpace(selectedItem.VoucherNo))
            {
                var param = new Dictionary<string, object>()
                {
                    { "accountingCompanyId", selectedItem.AccountingCompanyId }, { "voucherId", selectedItem.VoucherNo }, { "voucherType", selectedItem.JournalType },
                };

                // The second argument joins the voucher number and company ID with no separator;
                // for example, voucher V100 and company C1 give V100C1.
                VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(param, selectedItem.VoucherNo + selectedItem.AccountingCompanyId);
            }
        }

        /// <summary>
        /// Fetch associated invoice details for the selected invoice record.
        /// </summary>
        /// <param name="selectedInvoice">Selected invoice item.</param>
        private void ShowInvoiceDetails(object selectedInvoice)
        {
            // Opens the dialog only for a ClaimInvoiceSummaryViewModel with a non-empty voucher
            // and company, and then only for a processed row whose HasInvoice is true or for any
            // unprocessed row. For example, a processed row with HasInvoice false does nothing,
            // while an unprocessed row opens whatever its HasInvoice. Whitespace-only values pass
            // these IsNullOrEmpty checks, unlike the IsNullOrWhiteSpace checks in
            // NavigateToLedger.
            if (selectedInvoice is ClaimInvoiceSummaryViewModel && (ClaimInvoiceSummaryViewModel)selectedInvoice != null &&
                !string.IsNullOrEmpty(((ClaimInvoiceSummaryViewModel)selectedInvoice).VoucherNo) &&
                !string.IsNullOrEmpty(((ClaimInvoiceSummaryViewModel)selectedInvoice).AccountingCompanyId) &&
                ((((ClaimInvoiceSummaryViewModel)selectedInvoice).HasInvoice &&
                ((ClaimInvoiceSummaryViewModel)selectedInvoice).Category == Convert.ToInt16(EnumsHelper.GetKeyValue(Data.Enumerations.ClaimInvoiceCategory.Processed))) ||
                ((ClaimInvoiceSummaryViewModel)selectedInvoice).Category == Convert.ToInt16(EnumsHelper.GetKeyValue(Data.Enumerations.ClaimInvoiceCategory.Unprocessed))))
            {
                // Only the company ID and voucher number come from the selected row; every other
                // argument is the same on each call.
                VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, ((ClaimInvoiceSummaryViewModel)selectedInvoice).AccountingCompanyId, ((ClaimInvoiceSummaryViewModel)selectedInvoice).VoucherNo, null, true, false, null, false);
            }
        }

        /// <summary>
        /// Refresh async.
        /// </summary>
        /// <returns>Return task.</returns>
        private async Task RefreshAsync()
        {
            // The previous refresh's token is released before a new one is created, so each
            // refresh passes a newly created token to both loaders.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            // The module list and the invoices load concurrently. Both loaders swallow
            // OperationCanceledException, so after a cancellation WhenAll completes normally and
            // the steps below still run with whatever was loaded.
            await Task.WhenAll(
                GetModulesListAsync(token),
                RefreshInvoices(token));

            // The access flags must be set before RefreshExpanders, because RefreshOrders copies
            // _hasPurchasingAccess into the orders expander.
            SetModuleAccess();
            RefreshExpanders();
            // Counting last means the invoice expanders already hold the lists RefreshInvoices
            // gave them. The other expanders are counted with whatever their Refresh calls have
            // filled in by this point.
            SetLinkCount();
        }

        /// <summary>
        /// Load module list.
        /// </summary>
        /// <returns>Get module list based on vessel Id.</returns>
        private async Task GetModulesListAsync(CancellationToken token)
        {
            // AddIsBusy and RemoveIsBusy are paired through try/finally, so the busy state is
            // released even when the call fails or is canceled.
            AddIsBusy();
            try
            {
                // On cancellation the assignment is skipped, and _moduleList keeps its value from
                // the previous refresh, or null on the first one. A null list makes
                // SetModuleAccess deny both modules.
                _moduleList = await VMService.ModuleService.GetModules();
            }
            catch (OperationCanceledException)
            {
                // No action required in this place
            }
            finally
            {
                 RemoveIsBusy();
            }
        }

        /// <summary>
        /// Set Module User Access Permissions.
        /// </summary>
        private void SetModuleAccess()
        {
            // Access is granted only by an exact, case-sensitive match on the module name. A null
            // list, or one without the name, gives false; for example, a list holding only Ledger
            // gives purchasing false and ledger true.
            HasPurchasingAccess = _moduleList != null && _moduleList.Any(module => module.ModuleName == "Purchasing");
            HasLedgerAccess = _moduleList != null && _moduleList.Any(module => module.ModuleName == "Ledger");
        }

        /// <summary>
        /// Refreshs the hazocc token.
        /// </summary>
        /// <param name="hazoccToken">The hazocc token.</param>
        private void RefreshHazoccToken(string hazoccToken)
        {
            // Only the exact, case-sensitive string LinkHazocc reloads the hazoccs. Null, blank or
            // any other string sent under this tab's token is ignored.
            if (!string.IsNullOrWhiteSpace(hazoccToken) && hazoccToken.Equals("LinkHazocc"))
            {
                RefreshHazoccs();
            }
        }

        /// <summary>
        /// Link Hazoccs.
        /// </summary>
        private void LinkHazOcc()
        {
            // Requires Refresh to have stored a claim, since the request reads its Id and VesId.
            // The identifiers of the hazoccs shown now are passed to the dialog, with null instead
            // of an empty list when there are none.
            var linkHazoccParam = new LinkHazoccParameter()
            {
                ParentId = ID,
                LinkHazoccIds = HazoccExpander != null && HazoccExpander.Hazoccs != null && HazoccExpander.Hazoccs.Any() ? HazoccExpander.Hazoccs.Select(x => x.Identifier).ToList() : null,
                Request = new LinkHazzocRequest
                {
                    AssociationType = VesselModuleAssociationType.Insurance,
                    RelatedEntity = VesselModuleAssociationTable.Insurance,
                    SourceEntity = VesselModuleAssociationTable.InsuranceClaims,
                    SourceId = _insuranceClaimItem.Id,
                    VesselId = _insuranceClaimItem.VesId,
                },
                IsFinalSave = true,
            };

            // ParentId carries this tab's ID, the same token the constructor registered the
            // messenger handlers under.
            VMService.ModuleNavigationService.Common.NavigateLinkHazoccDialogView(NavigationContext, linkHazoccParam);
        }

        /// <summary>
        /// Links the Defect.
        /// </summary>
        private void LinkDefect()
        {
            // The parameters are rebuilt on every click, so they reflect the defects shown at that
            // moment.
            VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, GetDefectParameters());
        }

        /// <summary>
        /// Get LinkVesselDefects dialog parameters.
        /// </summary>
        /// <returns>Dialog parameters.</returns>
        private Dictionary<string, object> GetDefectParameters()
        {
            // Built from the claim's Entity, so Refresh must have stored a claim whose Entity is
            // set. The insurance claims table is the source and the defect table is the related
            // entity.
            VesModuleAssociationDetail vesModuleAssociationDetail = new VesModuleAssociationDetail
            {
                SourceId = _insuranceClaimItem.Entity.Id,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InsuranceClaims),
                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Defect),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LinkInsuranceAndDefect),
                VesId = _insuranceClaimItem.Entity.VesId
            };

            // The IDs of the defects shown now are sent, and null is sent instead of an empty list
            // when there are none.
            List<string> defectIds = DefectExpander != null && DefectExpander.Defects != null && DefectExpander.Defects.Any() ? DefectExpander.Defects.Select(x => x.DefectId).ToList() : null;

            // The dialog receives these values by key, so the key strings must stay as written.
            // IsFinalSave true and IsSingleSelect false are the same on every call.
            return new Dictionary<string, object>()
            {
                { "ParentId", ID },
                { "VesselId", _insuranceClaimItem.Entity.VesId },
                { "VesselName", _insuranceClaimItem.Entity.VesName },
                { "DefectIds", defectIds },
                { "IsFinalSave", true },
                { "IsSingleSelect", false },
                { "VesModuleAssociation", vesModuleAssociationDetail },
            };
        }

        /// <summary>
        /// Refreshs the Defects list.
        /// </summary>
        /// <param name="defectToken">The Defect token.</param>
        private void RefreshDefectsList(bool defectToken)
        {
            // A false message is ignored; only true triggers a reload.
            if (defectToken)
            {
                RefreshDefects();
            }
        }

        #region Expanders

        /// <summary>
        /// Whether the collapse command can execute.
        /// </summary>
        /// <returns>True if collapse command can execute; else false.</returns>
        private bool CanCollapseAll()
        {
            // Returns true, so the collapse command is always enabled and its CanExecute never
            // needs re-evaluating.
            return true;
        }

        /// <summary>
        /// Collapse expanders.
        /// </summary>
        private void CollapseAll()
        {
            // Each expander is null-checked, so collapsing works before Initialise and after
            // Cleanup has cleared some of them.
            _ordersExpander?.CollapseExpander();
            _hazoccExpander?.CollapseExpander();
            _processedInvoiceExpander?.CollapseExpander();
            _unprocessedInvoiceExpander?.CollapseExpander();
            _defectExpander?.CollapseExpander();
        }

        /// <summary>
        /// Sets the link count.
        /// </summary>
        private void SetLinkCount()
        {
            // The count is reset first so every refresh recounts from scratch. For example, item
            // counts of 3 orders, 2 hazoccs, 1 processed invoice, 0 unprocessed invoices and 4
            // defects give 0 + 3 - 1 + 2 + 1 + 4 = 9, with the empty unprocessed list skipped.
            LinkCount = 0;

            // -1 is for remove auto generated PO
            if (OrdersExpander != null && OrdersExpander.Orders != null && OrdersExpander.Orders.Any())
            {
                // The subtraction applies only when the orders collection has an item, so a
                // missing or empty orders list adds nothing rather than -1.
                LinkCount = LinkCount + OrdersExpander.Orders.ItemsCount - 1;
            }

            if (HazoccExpander != null && HazoccExpander.Hazoccs != null && HazoccExpander.Hazoccs.Any())
            {
                LinkCount = LinkCount + HazoccExpander.Hazoccs.ItemsCount;
            }

            if (ProcessedInvoiceExpander != null && ProcessedInvoiceExpander.Invoices != null && ProcessedInvoiceExpander.Invoices.Any())
            {
                LinkCount = LinkCount + ProcessedInvoiceExpander.Invoices.ItemsCount;
            }

            if (UnprocessedInvoiceExpander != null && UnprocessedInvoiceExpander.Invoices != null && UnprocessedInvoiceExpander.Invoices.Any())
            {
                LinkCount = LinkCount + UnprocessedInvoiceExpander.Invoices.ItemsCount;
            }

            if (DefectExpander != null && DefectExpander.Defects != null && DefectExpander.Defects.Any())
            {
                LinkCount = LinkCount + DefectExpander.Defects.ItemsCount;
            }
        }

        /// <summary>
        /// Initialises expanders for Orders, Hazoccs, Invoices and Defects.
        /// </summary>
        private void InitialiseExpanders()
        {
            // Each expander is assigned through its property, so the view is notified as it is
            // created.
            if (_ordersExpander == null)
            {
                // HasPurchasingAccess is read at creation time and is false until SetModuleAccess
                // sets it; RefreshOrders later pushes the current value into this expander.
                OrdersExpander = new RequisitionExpanderViewModel(NavigationContext, HasPurchasingAccess) { OnSelectionChanged = RaiseOnSelectionChanged };
            }

            if (_hazoccExpander == null)
            {
                // Only the orders and hazocc expanders are given the RaiseOnSelectionChanged
                // callback; the invoice and defect expanders are created without one.
                HazoccExpander = new HazoccExpanderViewModel(NavigationContext) { OnSelectionChanged = RaiseOnSelectionChanged };
            }

            if (_processedInvoiceExpander == null)
            {
                // Both invoice expanders share one type and differ only by title. RefreshInvoices
                // feeds each one the claim invoices of its own category.
                ProcessedInvoiceExpander = new InvoicesExpanderViewModel(NavigationContext, "Processed Invoices", false);
            }

            if (_unprocessedInvoiceExpander == null)
            {
                UnprocessedInvoiceExpander = new InvoicesExpanderViewModel(NavigationContext, "Unprocessed Invoices", false);
            }

            if (_defectExpander == null)
            {
                DefectExpander = new DefectExpanderViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Raise when selection changed in any expander.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
        }

        /// <summary>
        /// Refreshes expanders.
        /// </summary>
        private void RefreshExpanders()
        {
            // Orders, hazoccs and defects reload from parameters built from the stored claim.
            // Invoices are left out here because RefreshInvoices already filled them during the
            // concurrent load.
            RefreshOrders();
            RefreshHazoccs();
            RefreshDefects();
        }

        /// <summary>
        /// Refresh Hazoccs.
        /// </summary>
        private void RefreshHazoccs()
        {
            // Skips when the expander was never created or has been cleared by Cleanup. Otherwise
            // _insuranceClaimItem must already be set, including when a LinkHazocc message calls
            // this, because the claim is read without a null check.
            if (_hazoccExpander != null)
            {
                var hazoccListRequest = new LinkedHazoccListRequest()
                {
                    VlkAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Insurance),
                    SourceEntity = VesselModuleAssociationTable.InsuranceClaims,
                    SourceId = _insuranceClaimItem.Entity.Id,
                    VesselId = _insuranceClaimItem.Entity.VesId,
                };

                // The claim's start and end dates go along with the request, and the parameters
                // are set before Refresh so the reload uses them.
                HazoccExpander.SetParameters(hazoccListRequest, _insuranceClaimItem.StartDate, _insuranceClaimItem.EndDate);
                HazoccExpander.Refresh();
            }
        }

        /// <summary>
        /// Refreshes orders.
        /// </summary>
        private void RefreshOrders()
        {
            if (_ordersExpander != null)
            {
                // Purchasing access is copied before the parameters and the refresh, so the reload
                // sees the flag from the latest module list.
                OrdersExpander.HasPurchasingAccess = _hasPurchasingAccess;
                OrdersExpander.SetParameters(_insuranceClaimItem.Entity.VesId, _insuranceClaimItem.Entity.Id);
                OrdersExpander.Refresh();
            }
        }

        /// <summary>
        /// Refreshes Invoices.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>Refresh async.</returns>
        private async Task RefreshInvoices(CancellationToken token)
        {
            // Stays null when the claim lacks a company or an auxiliary code, or when the call is
            // canceled. Both invoice expanders are then refreshed with empty lists.
            List<ClaimInvoiceSummary> claimInvoices = null;

            // Select invoice by selected claim's ValueCoy and AuxCode.
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.CoyId) && !string.IsNullOrWhiteSpace(Parameter.NumberAux))
            {
                AddIsBusy();
                try
                {
                    // The token is passed to the service call, and any OperationCanceledException
                    // it raises is swallowed below.
                    claimInvoices = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceListByAuxAndCoy(new Common.Model.Finance.GetInvoiceListByAuxAndCoyRequest()
                    {
                        CoyId = Parameter.CoyId,
                        AuxCode = Parameter.NumberAux
                    }
                        ,token
                    );
                }
                catch (OperationCanceledException)
                {
                    // No action required in this place
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (_processedInvoiceExpander != null)
            {
                var processedInvoices = new List<ClaimInvoiceSummary>();
                // The processed category's key value is converted to a short and compared with
                // each summary's Category. For example, summaries with categories processed,
                // unprocessed and processed put two rows here and one in the unprocessed expander;
                // rows of any other category appear in neither.
                var category = Convert.ToInt16(EnumsHelper.GetKeyValue(Data.Enumerations.ClaimInvoiceCategory.Processed));

                if (claimInvoices != null && claimInvoices.Any(x => x.Category == category))
                {
                    processedInvoices.AddRange(claimInvoices.Where(x => x.Category == category).ToList());
                }

                // Refresh receives an empty list rather than null when nothing matches, which
                // replaces the expander's earlier rows.
                ProcessedInvoiceExpander.Refresh(processedInvoices);
            }

            if (_unprocessedInvoiceExpander != null)
            {
                var unprocessedInvoices = new List<ClaimInvoiceSummary>();
                var category = Convert.ToInt16(EnumsHelper.GetKeyValue(Data.Enumerations.ClaimInvoiceCategory.Unprocessed));

                if (claimInvoices != null && claimInvoices.Any(x => x.Category == category))
                {
                    unprocessedInvoices.AddRange(claimInvoices.Where(x => x.Category == category).ToList());
                }

                UnprocessedInvoiceExpander.Refresh(unprocessedInvoices);
            }
        }

        /// <summary>
        /// Refresh Defects.
        /// </summary>
        private void RefreshDefects()
        {
            if (_defectExpander != null)
            {
                // The request names the insurance-claim-to-defect association, with the claim as
                // source, using the claim's Entity Id and vessel.
                var defectListRequest = new LinkedModuleDetailRequest()
                {
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LinkInsuranceAndDefect),
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InsuranceClaims),
                    RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Defect),
                    SourceId = _insuranceClaimItem.Entity.Id,
                    VesselId = _insuranceClaimItem.Entity.VesId,
                    IsSource = true,
                };

                // The vessel ID is passed again alongside the request, and the parameters are set
                // before Refresh so the reload uses them.
                DefectExpander.SetParameters(defectListRequest, _insuranceClaimItem.Entity.VesId);
                DefectExpander.Refresh();
            }
        }

        #endregion Expanders

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public override void Cleanup()
        {
            // Unregistering with the same type, token and handler as the constructor removes
            // exactly those registrations, so later messages under this ID no longer reach this
            // instance.
            Messenger.Default.Unregister<string>(this, ID, RefreshHazoccToken);
            Messenger.Default.Unregister<bool>(this, ID, RefreshDefectsList);

            if (_insuranceClaimItem != null)
            {
                // The stored claim is cleaned up here too, so the claim passed to Refresh is
                // treated as owned by this tab.
                _insuranceClaimItem.Cleanup();
                _insuranceClaimItem = null;
            }

            if (HazoccExpander != null)
            {
                HazoccExpander.Cleanup();
                // Clearing through the property raises a change notification; the two invoice
                // expanders below are cleared through their fields and raise none.
                HazoccExpander = null;
            }

            if (OrdersExpander != null)
            {
                OrdersExpander.Cleanup();
                OrdersExpander = null;
            }

            if (_processedInvoiceExpander != null)
            {
                _processedInvoiceExpander.Cleanup();
                _processedInvoiceExpander = null;
            }

            if (_unprocessedInvoiceExpander != null)
            {
                _unprocessedInvoiceExpander.Cleanup();
                _unprocessedInvoiceExpander = null;
            }

            if (DefectExpander != null)
            {
                DefectExpander.Cleanup();
                DefectExpander = null;
            }

            // Once the cached commands are dropped, any later access to a command property builds
            // a new RelayCommand through its lazy getter.
            _showInvoiceDetailsCommand = null;
            _linkHazOccCommand = null;
            _collapseAllCommand = null;
            _navigateTransactionCommand = null;
            _linkDefectCommand = null;

            // Base cleanup runs last, after this class has released its own handlers and child
            // view models.
            base.Cleanup();
        }
    }
}

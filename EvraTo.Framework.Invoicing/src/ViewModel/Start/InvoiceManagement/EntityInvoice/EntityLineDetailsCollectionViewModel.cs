/*
 * Backs the editable, paged grid of detail lines for an entity invoice, loading pages by the
 * header's company and voucher and wrapping each line in an AddEditEntityInvoiceDetailsViewModel.
 * The header view model given to the constructor is shared state: its company, currency, chart,
 * rates and text seed new lines, its selection events refresh dependent properties, and delete,
 * cancel and duplicate report amount deltas back through a callback as old and new totals. After
 * all pages load, company extra info, crew supplier data and upload status feed the seafarer
 * recovery, OCR import, recharge and recovery commands, whose dialogs answer through a messenger
 * registration or callbacks. Cleanup detaches the header events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Invoicing.ViewModel.Data;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice
{
    /// <summary>
    /// Rows are AddEditEntityInvoiceDetailsViewModel instances; Items, SelectedItems, IsInEditMode,
    /// IsBusy and the busy, dirty and range add/remove calls used throughout are inherited from the
    /// base collection, and the overrides below hook into its paging, commit, cancel, validate and
    /// delete steps.
    /// </summary>
    public class EntityLineDetailsCollectionViewModel : BaseScrollEditableCollectionViewModel<AddEditEntityInvoiceDetailsViewModel>
    {
        /// <summary>
        /// Parent header, required: the constructor subscribes to its events without a null check,
        /// so a null header throws there. Its company, currencies, chart, voucher, rates and ids
        /// are read at each step rather than copied, so new or generated lines see whatever the
        /// header holds at that moment.
        /// </summary>
        private readonly AddEditEntityInvoiceHeaderViewModel _invoiceHeader;
        /// <summary>
        /// Company extra info loaded after all pages arrive; it supplies the suspense account and
        /// description for seafarer expense lines created in OnSeafarerRecoveryConsumed, which get
        /// a null account while this is still null.
        /// </summary>
        private AccountingCompanyExtraInfoResponse _extraInfoDetail;
        /// <summary>
        /// Copy-credit-note flag given only to lines built from loaded pages; lines created,
        /// duplicated or generated in this class are constructed with false instead.
        /// </summary>
        private bool _isCopyCreditNote;

        /// <summary>
        /// Highest IndRecNo in the collection, seeded in OnAllPagesLoaded and pre-incremented
        /// whenever a line needs a number (commit of an unnumbered new line, seafarer expense
        /// lines, duplicates). Example: loaded lines numbered 1, 2 and 5 give 5, so the next
        /// numbered line gets 6 and the one after it 7.
        /// </summary>
        private int _maxRecordNumber;

        /// <summary>
        /// Receives old and new totals in every currency so the header can apply the difference;
        /// Cleanup sets it to null, which is why each use checks for null first.
        /// </summary>
        private Action<CurrencyValues> _onDetailAmountChanged;
        /// <summary>
        /// Chart id given at construction; Create falls back to it when the header has no ChhId,
        /// and it is the ChartId handed to the replace-account dialog.
        /// </summary>
        private readonly string _chartHeaderId;
        /// <summary>
        /// True from Create until the new line is committed or cancelled; while set,
        /// IsEntityCompanyReadOnly is forced to true so the company cannot change under an unsaved
        /// line.
        /// </summary>
        private bool _isNewBeingAdded;
        /// <summary>
        /// Quick account allocation mode: users cannot add rows, the upload status column is
        /// hidden, and neither the seafarer note nor the crew-supplier flag is shown.
        /// </summary>
        private readonly bool _isQuickAccountAllocation;
        /// <summary>
        /// Target line for a recharge or recovery opened from a line's own action
        /// (RechargeRecovery). When null, dialog results go to the current selection instead;
        /// Recharge and Recovery clear it before opening their dialogs, and SetRechargeParameters
        /// clears it after applying a result.
        /// </summary>
        private AddEditEntityInvoiceDetailsViewModel _rechargeRecoverySelectedItem;
        /// <summary>
        /// Host dialog callback that re-evaluates the dialog's own commands; called from
        /// RaiseCommandChanges and after delete, and set to null in Cleanup.
        /// </summary>
        private Action _raiseDialogCommandChanges;
        /// <summary>
        /// Chart-header recharge accounts per company type, fetched on the first recharge result
        /// and reused for later ones; it stays null if the fetch fails, so the next result tries
        /// again.
        /// </summary>
        private RechargeDetailsFromChartHeaderResponseViewModel _rechargeDetailsFromChartHdr;

        /// <summary>
        ///     The total recovery remaining for the invoice header.
        /// </summary>
        private decimal? _recoveryTotalAmount;

        /// <summary>
        ///     The total amount for invoice details that this line is a recharge line of.
        /// </summary>
        private decimal? _rechargeTotal;

        /// <summary>
        ///     list for crew specific account data
        /// </summary>
        private List<FNAttributeLookupCodeDetails> _crewSpecificAccountType;

        private List<SeafarerRecoveryDetailsForConsumeResponse> _seafarerRecoveryConsumeDetails;
        private bool _isNoteVisible;
        private List<CrewAdministrationSupplierDetails> _crewAdministrationSupplierDetails;
        private bool _isCrewSupplierWithoutRecovery;
        private bool _isShowRcyUploadColumnVisible;
        /// <summary>
        /// Command backing fields, created on first access by the properties below and set to null
        /// in Cleanup. RaiseCommandChanges notifies most of them through these fields, so a command
        /// not yet bound is skipped rather than created.
        /// </summary>
        private RelayCommand<AddEditEntityInvoiceDetailsViewModel> _getAuxiliariesCommand;
        private RelayCommand _rechargeCommand;
        private RelayCommand<AddEditEntityInvoiceDetailsViewModel> _openRechargeRecoveryCommand;
        private RelayCommand _recoveryCommand;
        private RelayCommand _lineDuplicationCommand;
        private RelayCommand _replaceAccountCommand;
        private RelayCommand _replaceAccountForSelectedLinesCommand;
        private RelayCommand<AddEditEntityInvoiceDetailsViewModel> _openSeafarerRecoveryCommand;
        private RelayCommand _importSeafarerRecoveryCommand;
        private RelayCommand<AddEditEntityInvoiceDetailsViewModel> _showRcyUploadStatusDetailCommand;

        /// <summary>
        /// Locks the company choice. Example: a new invoice with no lines and no pending new line
        /// leaves it editable (false); starting a new line, loading an existing invoice, or any row
        /// in Items makes it true. Without a header it is false unless a line is being added.
        /// </summary>
        public bool IsEntityCompanyReadOnly
        {
            get

            {
                if (_isNewBeingAdded)
                {
                    return true;
                }

                return (_invoiceHeader != null)
                       && (!_invoiceHeader.IsNewInvoice || Items.Any());
            }
        }

        /// <summary>
        /// False without a header, for invoices created outside invoice approval, and while a row
        /// is in edit mode; re-raised through RaiseCustomProperties on each command refresh.
        /// </summary>
        public bool CanChangeSupplier
        {
            get
            {
                return (_invoiceHeader != null)
                       && (!_invoiceHeader.IsInvoiceCreatedOutsideInvoiceApproval
                           && !IsInEditMode);
            }
        }

        /// <summary>
        /// Header currency for binding, null without a header; re-raised when the header fires its
        /// currency selection event.
        /// </summary>
        public string HeaderCurrencyId
        {
            get
            {
                if (_invoiceHeader != null)
                {
                    return _invoiceHeader.CurId;
                }

                return null;
            }
        }

        /// <summary>
        /// Company base currency, exposed only once the header has a company id, so an unselected
        /// company shows no currency; re-raised on the company selection event.
        /// </summary>
        public string BaseCurrencyId
        {
            get
            {
                if ((_invoiceHeader != null) && !string.IsNullOrWhiteSpace(_invoiceHeader.CoyId))
                {
                    return _invoiceHeader.CoyCurr;
                }

                return null;
            }
        }

        /// <summary>
        /// Rows may be added only outside quick allocation and once the header has both a currency
        /// and a company id. It is also one condition of CanRecharge, so recharge follows the same
        /// rule.
        /// </summary>
        public bool CanUserAddNewRows
        {
            get
            {
                return (!_isQuickAccountAllocation && (_invoiceHeader != null))
                       && ((_invoiceHeader.CurId != null)
                           && !string.IsNullOrWhiteSpace(_invoiceHeader.CoyId));
            }
        }

        /// <summary>
        ///     Controls the visibility of the add button.
        /// </summary>
        public bool ShowAddButton => CanUserAddNewRows && !IsInEditMode;

        public bool IsQuickAccountAllocation => _isQuickAccountAllocation;

        /// <summary>
        /// Sum of every line's RecoveryTotal, recomputed in SetRecoveryParameters. The colour is
        /// re-raised only when Set reports an actual change.
        /// </summary>
        public decimal? RecoveryTotalAmount
        {
            get => _recoveryTotalAmount;
            set
            {
                if (Set(() => RecoveryTotalAmount, ref _recoveryTotalAmount, value))
                {
                    RaisePropertyChanged(() => RecoveryTotalAmountColor);
                }
            }
        }

        /// <summary>
        ///     Gets the expense recovery color.
        /// </summary>
        public KPI RecoveryTotalAmountColor
        {
            // Only a value below zero is red; null and zero are green. Example: -0.01 gives Red,
            // 0.00 gives Green.
            get
            {
                if (RecoveryTotalAmount.HasValue && (RecoveryTotalAmount.Value < 0))
                {
                    return KPI.Red;
                }

                return KPI.Green;
            }
        }

        /// <summary>
        ///     Gets and sets the sum of all invoice details that have a recharge code.
        /// </summary>
        public decimal? RechargeTotal
        {
            // Re-raises RechargeTotalAmountColor only when Set reports a changed value;
            // SetRechargeParameters is the place that recomputes it.
            get => _rechargeTotal;
            set
            {
                if (Set(() => RechargeTotal, ref _rechargeTotal, value))
                {
                    RaisePropertyChanged(() => RechargeTotalAmountColor);
                }
            }
        }

        /// <summary>
        /// Same rule as the recovery colour: red only below zero. Example: recharge lines of -300
        /// and 100 sum to -200, which is Red.
        /// </summary>
        public KPI RechargeTotalAmountColor
        {
            get
            {
                if (RechargeTotal.HasValue && (RechargeTotal.Value < 0))
                {
                    return KPI.Red;
                }

                return KPI.Green;
            }
        }

        /// <summary>
        /// Starts null and is created on first use by OpenSeafarerRecovery or
        /// OnSeafarerRecoveryConsumed. Entries carry the IndId of their line, so the dialog for a
        /// line is given only that line's entries; a SeafarerRecoveryId already present is not
        /// added twice, and only Cleanup empties the list.
        /// </summary>
        public List<SeafarerRecoveryDetailsForConsumeResponse> SeafarerRecoveryConsumeDetails
        {
            get => _seafarerRecoveryConsumeDetails;
            set => Set(() => SeafarerRecoveryConsumeDetails, ref _seafarerRecoveryConsumeDetails, value);
        }

        /// <summary>
        /// Switched on by OnRefreshCompleted when some line still has seafarer recoveries to
        /// consume.
        /// </summary>
        public bool IsNoteVisible
        {
            get => _isNoteVisible;
            set => Set(() => IsNoteVisible, ref _isNoteVisible, value);
        }

        /// <summary>
        /// Set in OnAllPagesLoaded when the supplier is a crew administration supplier but no line
        /// touches seafarer recoveries.
        /// </summary>
        public bool IsCrewSupplierWithoutRecovery
        {
            get => _isCrewSupplierWithoutRecovery;
            set => Set(() => IsCrewSupplierWithoutRecovery, ref _isCrewSupplierWithoutRecovery, value);
        }

        /// <summary>
        /// Fixed at construction: shown only for existing invoices outside quick allocation, and it
        /// also decides whether OnAllPagesLoaded fetches the upload status icons.
        /// </summary>
        public bool IsShowRcyUploadColumnVisible
        {
            get => _isShowRcyUploadColumnVisible;
            set => Set(() => IsShowRcyUploadColumnVisible, ref _isShowRcyUploadColumnVisible, value);
        }

        /// <summary>
        /// Row-parameter command with no CanExecute; the bound line is passed to
        /// GetDebitAuxiliaryDescriptions.
        /// </summary>
        public RelayCommand<AddEditEntityInvoiceDetailsViewModel> GetAuxiliariesCommand
            => _getAuxiliariesCommand
               ?? (_getAuxiliariesCommand =
                   new RelayCommand<AddEditEntityInvoiceDetailsViewModel>(GetDebitAuxiliaryDescriptions));

        /// <summary>
        /// Context-menu recharge for the current selection, enabled by CanRecharge.
        /// </summary>
        public RelayCommand RechargeCommand
            => _rechargeCommand
               ?? (_rechargeCommand = new RelayCommand(Recharge, CanRecharge));

        /// <summary>
        /// Row-level recharge/recovery editor; the line passed in becomes the target of the dialog
        /// result.
        /// </summary>
        public RelayCommand<AddEditEntityInvoiceDetailsViewModel> OpenRechargeRecoveryCommand
            => _openRechargeRecoveryCommand
               ?? (_openRechargeRecoveryCommand =
                   new RelayCommand<AddEditEntityInvoiceDetailsViewModel>(RechargeRecovery));

        public RelayCommand RecoveryCommand
            => _recoveryCommand
               ?? (_recoveryCommand = new RelayCommand(Recovery, CanRecovery));

        /// <summary>
        /// Enabled while at least one line is selected and nothing is busy or in edit mode.
        /// </summary>
        public RelayCommand LineDuplicationCommand
            => _lineDuplicationCommand
               ?? (_lineDuplicationCommand = new RelayCommand(DuplicateLines, CanDuplicateLine));

        /// <summary>
        /// Applies the single selected line's account to every line after a confirmation.
        /// </summary>
        public RelayCommand ReplaceAccountCommand => _replaceAccountCommand ?? (_replaceAccountCommand =
                                                         new RelayCommand(ReplaceAccount, CanReplaceAccount));

        /// <summary>
        /// Applies an account chosen in a dialog to every selected line.
        /// </summary>
        public RelayCommand ReplaceAccountForSelectedLinesCommand => _replaceAccountForSelectedLinesCommand ??
                                                                     (_replaceAccountForSelectedLinesCommand =
                                                                         new RelayCommand(
                                                                             ReplaceAccountForSelectedLines,
                                                                             CanReplaceAccountForSelectedLines));

        /// <summary>
        /// Opens the seafarer recoveries of the bound line; no CanExecute.
        /// </summary>
        public RelayCommand<AddEditEntityInvoiceDetailsViewModel> OpenSeafarerRecoveryCommand =>
            _openSeafarerRecoveryCommand
            ?? (_openSeafarerRecoveryCommand = new RelayCommand<AddEditEntityInvoiceDetailsViewModel>(
                OpenSeafarerRecovery));

        /// <summary>
        /// Uploads an OCR recovery workbook for the single selected expense line, enabled by
        /// CanImportSeafarerRecovery.
        /// </summary>
        public RelayCommand ImportSeafarerRecoveryCommand => _importSeafarerRecoveryCommand ??
                                                             (_importSeafarerRecoveryCommand =
                                                                 new RelayCommand(
                                                                     ImportSeafarerRecovery, CanImportSeafarerRecovery));

        public RelayCommand<AddEditEntityInvoiceDetailsViewModel> ShowRcyUploadStatusDetailCommand =>
            _showRcyUploadStatusDetailCommand
            ?? (_showRcyUploadStatusDetailCommand =
                new RelayCommand<AddEditEntityInvoiceDetailsViewModel>(ShowRcyUploadStatusDetails));

        /// <summary>
        /// Stores the header and callbacks, hooks the header's company and currency events (Cleanup
        /// unhooks them), registers the refresh handler and decides whether the upload status
        /// column is shown.
        /// </summary>
        public EntityLineDetailsCollectionViewModel(INavigationContext context,
            AddEditEntityInvoiceHeaderViewModel invoiceParent, Action<CurrencyValues> onDetailAmountChanged,
            Action raiseDialogCommandChanges, string chartHeaderId, bool isQuickAccountAllocation, bool isCopyCreditNote,
            List<FNAttributeLookupCodeDetails> crewSpecificAccountType, bool IsNewInvoice) : base(context, true, true)
        {
            AutoPage = true;
            _isQuickAccountAllocation = isQuickAccountAllocation;
            _invoiceHeader = invoiceParent;
            _raiseDialogCommandChanges = raiseDialogCommandChanges;
            _invoiceHeader.OnAccountingCompanySelection += InvoiceHeader_OnAccountingCompanySelection;
            _invoiceHeader.OnCurrencySelection += InvoiceHeader_OnCurrencySelection;
            _isCopyCreditNote = isCopyCreditNote;
            _onDetailAmountChanged = onDetailAmountChanged;
            _chartHeaderId = chartHeaderId;
            // Both totals start at 0.00 rather than null, so the colours read Green and the totals
            // show zero before any recalculation.
            if (!RechargeTotal.HasValue)
            {
                RechargeTotal = 0.00m;
            }

            if (!RecoveryTotalAmount.HasValue)
            {
                RecoveryTotalAmount = 0.00m;
            }

            // Kept by reference, not copied: each line built here receives this same list, and
            // Cleanup clears it, which empties it for any other holder of the list too.
            _crewSpecificAccountType = crewSpecificAccountType;
            IsShowRcyUploadColumnVisible = !isQuickAccountAllocation && !IsNewInvoice;
            // Refresh completion drives the seafarer note; Cleanup removes this handler again.
            OnRefreshComplete += OnRefreshCompleted;
        }

        /// <summary>
        /// Design-time constructor: _invoiceHeader stays null, so only the null-guarded properties
        /// are usable.
        /// </summary>
        public EntityLineDetailsCollectionViewModel() : base(Framework.Common.Services.Default.NavigationContext
            .DesignContext(), false, false)
        {
        }

        /// <summary>
        /// Fetches one page of detail lines for the header's company and voucher. A header without
        /// a company or voucher, such as an invoice with no voucher yet, yields an empty result, as
        /// does a null response or a null result list.
        /// </summary>
        protected override async Task<ScrollResult<List<AddEditEntityInvoiceDetailsViewModel>>>
            GetItems(
                PagedRequest request, CancellationToken token)
        {
            if ((_invoiceHeader != null) && !string.IsNullOrWhiteSpace(_invoiceHeader.CoyId)
                                         && !string.IsNullOrWhiteSpace(_invoiceHeader.InhVoucher))
            {
                var accounts = await VMService.DataService.AccountsServiceCoreAPI
                    .GetEntityInvoiceDetailByCoyAndVoucherPaged(
                        new CorePagedRequest<GetEntityInvoiceDetailByCoyAndVoucherRequest>(request,
                            new GetEntityInvoiceDetailByCoyAndVoucherRequest
                            {
                                AccountingCompanyId = _invoiceHeader.CoyId,
                                VoucherNumber = _invoiceHeader.InhVoucher
                            }), token);

                if ((accounts != null) && (accounts.Result != null))
                {
                    // Loaded lines get the collection's stored amount callback, the header's chart
                    // and base/local currencies, plus the copy-credit-note and quick-allocation
                    // flags.
                    var items = accounts.Result.Select(x => new AddEditEntityInvoiceDetailsViewModel(x, NavigationContext,
                            _onDetailAmountChanged, _invoiceHeader.ChhId, _invoiceHeader.CoyCurr,
                            _invoiceHeader.CoyLocalCurr, _isCopyCreditNote, _isQuickAccountAllocation,
                            _crewSpecificAccountType))
                        .ToList();

                    // Paging numbers are passed through from the response unchanged.
                    return new ScrollResult<List<AddEditEntityInvoiceDetailsViewModel>>(
                        items, accounts.TotalPages, accounts.TotalRecords, accounts.PageSize, accounts.PageNumber);
                }
            }

            return ScrollResult<List<AddEditEntityInvoiceDetailsViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Runs once every page is in: seeds the record counter, starts the company extra-info
        /// load, awaits the crew administration list, sets the crew supplier flag, loads upload
        /// status icons when that column is shown, and only then calls the base.
        /// </summary>
        protected override async void OnAllPagesLoaded()
        {
            if (Items.Any())
            {
                // With no items the counter keeps its current value, 0 on a first load. Example:
                // items numbered 3, 8 and 4 set it to 8.
                _maxRecordNumber = Items.Max(i => i.IndRecNo);
            }

            // Started before the crew list is awaited, so both requests run at the same time; the
            // extra info is read later by OnSeafarerRecoveryConsumed.
            var task = GetEntityAccountingCompanyExtraInfoAsync();

            await GetCrewAdministrationList();

            // All conditions must hold: not quick allocation, a supplier invoicing method set, a
            // non-empty crew supplier list, and no line with available, consumed or attached
            // recoveries. All is true on an empty list, so an invoice with no lines qualifies.
            if (!IsQuickAccountAllocation && (!string.IsNullOrWhiteSpace(_invoiceHeader.SupInvoicingMethodId))
                                          && (_crewAdministrationSupplierDetails != null)
                                          && _crewAdministrationSupplierDetails.Any()
                                          && Items.All(x => !x.IsSeafarerRecoveryAvailable
                                                            && !x.IsSeafarerRecoveryConsumed
                                                            && (!x.IndHasRecoveryLines.HasValue ||
                                                                !x.IndHasRecoveryLines.Value)))
            {
                IsCrewSupplierWithoutRecovery = true;
            }

            if (IsShowRcyUploadColumnVisible)
            {
                await ShowRcyUploadStatusIcon();
            }

            // The base runs last, after the awaited loads have filled their data.
            base.OnAllPagesLoaded();
        }

        /// <summary>
        /// Before the base notifies, each added or removed line resolves its account lookup from
        /// its AccId; commands are re-evaluated afterwards because line count and content affect
        /// them.
        /// </summary>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action,
            List<AddEditEntityInvoiceDetailsViewModel> items)
        {
            foreach (var item in items) item.SetAccountSelectedItemBasedOnAccId();

            base.OnCollectionRangeChanged(action, items);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Commands are re-evaluated before the base handles the selection change.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<AddEditEntityInvoiceDetailsViewModel> items)
        {
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        public override async Task RefreshItems(CancellationToken token)
        {
        }

        /// <summary>
        /// Commits a line. A new line gets the header's current currency, and a record number only
        /// if it has none yet. Example: with the counter at 7 an unnumbered line becomes 8, while
        /// an already numbered line keeps its number. Clearing _isNewBeingAdded releases the
        /// company lock held since Create.
        /// </summary>
        protected override void UpdateItem(AddEditEntityInvoiceDetailsViewModel item)
        {
            if (item.IsNew)
            {
                _isNewBeingAdded = false;
                item.CurId = _invoiceHeader.CurId;
                if (item.IndRecNo == 0)
                {
                    _maxRecordNumber++;
                    item.IndRecNo = _maxRecordNumber;
                }

                // Only new lines are marked dirty at start; existing lines go straight to
                // OnCommit.
                item.SetStartMarkDirty();
            }

            item.OnCommit();
        }

        /// <summary>
        /// A null line fails validation; otherwise the line's own Validate decides, and the old
        /// values are not consulted.
        /// </summary>
        protected override bool ValidateItem(AddEditEntityInvoiceDetailsViewModel item,
            IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        /// <summary>
        /// Builds a blank line from the header: the header's own amount handler, its chart (or the
        /// constructor chart id), company, currencies, currency and rates. No record number is set
        /// here; UpdateItem assigns one on commit. The company lock is raised at once because
        /// _isNewBeingAdded is now true.
        /// </summary>
        public override object Create()
        {
            _isNewBeingAdded = true;

            var newdetail = new AddEditEntityInvoiceDetailsViewModel(NavigationContext,
                _invoiceHeader.OnInvoiceDetailAmountChanged, _invoiceHeader.ChhId ?? _chartHeaderId,
                _invoiceHeader.CoyId, _invoiceHeader.CoyCurr, _invoiceHeader.CoyLocalCurr, _invoiceHeader.CurId,
                null, false, false, _crewSpecificAccountType);

            newdetail.SetCurrencyRates(_invoiceHeader.CurrencyRates);
            newdetail.IndHasRecoveryLines = false;
            if ((Items != null) && Items.Any())
            {
                var maxRecordNumber = Items.Max(x => x.IndRecNo);
                var selectedItem = Items.Where(x => x.IndRecNo == maxRecordNumber).FirstOrDefault();
                newdetail.IndText1 = selectedItem.IndText1;
            }
            else if ((Items != null) && !Items.Any())
            {
                if (_invoiceHeader != null)
                {
                    newdetail.IndText1 = _invoiceHeader.InhText;
                }
            }

            RaisePropertyChanged(() => IsEntityCompanyReadOnly);

            return newdetail;
        }

        /// <summary>
        /// Deletes the selected lines and tells the header to drop their totals. Totals are summed
        /// before removal because the selection is gone afterwards, and Sum skips nulls. Example:
        /// selected lines of 100 and 50 report Old 150 and New 0 in each currency, so the header
        /// subtracts 150.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if ((SelectedItems != null) && SelectedItems.Any())
            {
                var originalAmount = SelectedItems.Sum(dl => dl.IndAmountCurr);
                var baseAmount = SelectedItems.Sum(dl => dl.IndAmountBase);
                var usdAmount = SelectedItems.Sum(dl => dl.IndAmountUsd);
                var euroAmount = SelectedItems.Sum(dl => dl.IndAmountEuro);
                var localAmount = SelectedItems.Sum(dl => dl.IndAmountLocal);

                // Only lines already saved, with an IndId, are recorded on the header entity as
                // deleted; unsaved lines simply leave the grid.
                foreach (var item in SelectedItems)
                    if (!string.IsNullOrWhiteSpace(item.IndId))
                    {
                        _invoiceHeader.Entity.DeletedInvoiceDetails.Add(new DeletedInvoiceDetails
                        { InvoiceDetailId = item.IndId, IsDeleted = true });
                    }

                // Dirty flags of the removed lines are cleared before removal; the collection is
                // then flagged dirty as a whole by AddIsDirty below.
                SelectedItems.ToList().ForEach(x => x.ClearIsDirty());
                RemoveRange(SelectedItems);

                var currencyValues = new CurrencyValues
                {
                    OldOriginalAmount = originalAmount,
                    NewOriginalAmount = 0,
                    OldBaseAmount = baseAmount,
                    NewBaseAmount = 0,
                    OldUsdAmount = usdAmount,
                    NewUsdAmount = 0,
                    OldEuroAmount = euroAmount,
                    NewEuroAmount = 0,
                    OldLocalAmount = localAmount,
                    NewLocalAmount = 0
                };
                if (_onDetailAmountChanged != null)
                {
                    _onDetailAmountChanged(currencyValues);
                }

                // Removing the last line of a new invoice can unlock the company, so the lock is
                // re-raised.
                RaisePropertyChanged(() => IsEntityCompanyReadOnly);
                AddIsDirty();

                if (_raiseDialogCommandChanges != null)
                {
                    _raiseDialogCommandChanges();
                }
            }
        }

        /// <summary>
        /// Delete needs a non-empty selection while idle and not editing, and is refused when any
        /// selected line is a seafarer expense line, has seafarer recoveries available or consumed,
        /// or has them selected.
        /// </summary>
        protected override bool CanDelete()
        {
            return !IsBusy && !IsInEditMode && (SelectedItemCount > 0)
                   && (SelectedItems != null)
                   && !SelectedItems.Any(x => (x.IsSeafarerExpenseLine || x.IsSeafarerRecoveryAvailable ||
                                               x.IsSeafarerRecoveryConsumed) || x.IsSeafarerRecoverySelected);
        }

        /// <summary>
        /// Cancelling an edit reports the reverse move: old is the edited amount and new the amount
        /// before commit. Example: a line edited from 100 to 130 and then cancelled sends Old 130
        /// and New 100, so the header moves back by 30.
        /// </summary>
        protected override void Cancel(AddEditEntityInvoiceDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            _isNewBeingAdded = false;
            if (_onDetailAmountChanged != null)
            {
                CurrencyValues cv = null;
                cv = new CurrencyValues
                {
                    OldOriginalAmount = item.IndAmountCurr,
                    NewOriginalAmount = item.IndAmountCurrBeforeCommit,
                    OldBaseAmount = item.IndAmountBase,
                    NewBaseAmount = item.IndAmountBaseCurrBeforeCommit,
                    OldUsdAmount = item.IndAmountUsd,
                    NewUsdAmount = item.IndAmountUsdBeforeCommit,
                    OldEuroAmount = item.IndAmountEuro,
                    NewEuroAmount = item.IndAmountEuroBeforeCommit,
                    OldLocalAmount = item.IndAmountLocal,
                    NewLocalAmount = item.IndAmountLocalBeforeCommit
                };
                _onDetailAmountChanged(cv);
            }

            // Account and auxiliaries are restored before the lookup is rebuilt below, since that
            // rebuild reads the restored AccId.
            RevertAccount(item, oldValues);

            item.ClearIsDirty();

            // With an account, a fresh lookup selection is built from the AccId and the header
            // chart; with none, the line is cleaned up instead.
            if (item.AccId != null)
                item.AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(
                    new ChartAccountDetailResponse
                    {
                        AccountId = item.AccId,
                        ChartHeaderId = _invoiceHeader.ChhId
                    }, NavigationContext, false);
            else
                item.Cleanup();

            // Cancelling a new line ends the add, so the company lock is re-evaluated.
            RaisePropertyChanged(() => IsEntityCompanyReadOnly);

            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// Menu order: Line Duplication, then Recharge and Recovery only when the Invoicing
        /// security key grants permission, then Remove bound to the base delete command.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            var menuList = new List<MenuItem>();

            menuList.Add(new MenuItem(NavigationContext, "Line Duplication", null,
                new ResourceIcon("CopyGeometry"), LineDuplicationCommand));

            if (VMService.ModuleService
                .GetSecurityKey("Invoicing", "E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission)
            {
                menuList.Add(new MenuItem(
                    NavigationContext, "Recharge", null, new ResourceIcon("RechargeGeometry"), RechargeCommand));
                menuList.Add(new MenuItem(
                    NavigationContext, "Recovery", null, new ResourceIcon("RecoveryGeometry"), RecoveryCommand));
            }

            menuList.Add(new MenuItem(NavigationContext, "Remove", null,
                new ResourceIcon("RemoveGeometry"), DeleteCommand));

            return menuList;
        }

        /// <summary>
        /// Re-evaluates commands and dependent properties after any change to lines or selection.
        /// Most commands are notified only if created, but the two replace-account commands are
        /// read through their properties, which creates them here. The host dialog callback, the
        /// recharge and import commands, ShowAddButton and CanChangeSupplier follow, and the base
        /// runs last.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_lineDuplicationCommand != null)
            {
                _lineDuplicationCommand.RaiseCanExecuteChanged();
            }

            if ((_openRechargeRecoveryCommand != null))
            {
                _openRechargeRecoveryCommand.RaiseCanExecuteChanged();
            }

            if (_recoveryCommand != null)
            {
                _recoveryCommand.RaiseCanExecuteChanged();
            }

            if (_raiseDialogCommandChanges != null)
            {
                _raiseDialogCommandChanges();
            }

            if (ReplaceAccountCommand != null)
            {
                ReplaceAccountCommand.RaiseCanExecuteChanged();
            }

            if (ReplaceAccountForSelectedLinesCommand != null)
            {
                ReplaceAccountForSelectedLinesCommand.RaiseCanExecuteChanged();
            }

            if (_importSeafarerRecoveryCommand != null)
            {
                _importSeafarerRecoveryCommand.RaiseCanExecuteChanged();
            }

            RaiseRechargeCommand();
            RaiseCustomProperties();
            base.RaiseCommandChanges();
        }

        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item(s)?";
        }

        /// <summary>
        /// Public so the add button and supplier flag can be refreshed apart from the full command
        /// pass.
        /// </summary>
        public void RaiseCustomProperties()
        {
            RaisePropertyChanged(() => ShowAddButton);
            RaisePropertyChanged(() => CanChangeSupplier);
        }

        /// <summary>
        /// Notifies recharge and OCR import together, since both depend on busy, edit and selection
        /// state.
        /// </summary>
        public void RaiseRechargeCommand()
        {
            if (_rechargeCommand != null)
            {
                _rechargeCommand.RaiseCanExecuteChanged();
            }

            if (_importSeafarerRecoveryCommand != null)
            {
                _importSeafarerRecoveryCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A header currency change alters both the shown currency and whether rows may be added.
        /// </summary>
        private void InvoiceHeader_OnCurrencySelection(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => HeaderCurrencyId);
            RaisePropertyChanged(() => CanUserAddNewRows);
        }

        /// <summary>
        /// A header company change alters the base currency and whether rows may be added.
        /// </summary>
        private void InvoiceHeader_OnAccountingCompanySelection(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => BaseCurrencyId);
            RaisePropertyChanged(() => CanUserAddNewRows);
        }

        /// <summary>
        /// Loads the auxiliary lookups of the line passed in; nothing happens for a null line or a
        /// line without lookups. After loading, when the line's account is read-only and it is not
        /// a seafarer suspense line, every auxiliary lookup present is locked against both lookup
        /// and search, so the auxiliaries share the account's lock. Suspense lines keep their
        /// auxiliaries open.
        /// </summary>
        private async void GetDebitAuxiliaryDescriptions(AddEditEntityInvoiceDetailsViewModel detailLevelViewModel)
        {
            if ((detailLevelViewModel != null) && (detailLevelViewModel.AuxiliaryLookups != null))
            {
                await detailLevelViewModel.AuxiliaryLookups.GetAuxiliaries();

                if (detailLevelViewModel.IsAccountReadOnly && detailLevelViewModel.IsSeafarerSuspenseSelected == false)
                {
                    // Each lookup may be null for the current account; missing ones are skipped
                    // and the rest are still locked.
                    if (detailLevelViewModel.AuxiliaryLookups.InsuranceClaimsLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.InsuranceClaimsLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.InsuranceClaimsLookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.SeasonalLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.SeasonalLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.SeasonalLookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.NationalityLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.NationalityLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.NationalityLookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.RankLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.RankLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.RankLookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.VesselLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.VesselLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.VesselLookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.General1Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.General1Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.General1Lookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.General3Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.General3Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.General3Lookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.EntityVesselLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.EntityVesselLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.EntityVesselLookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.DepartmentLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.DepartmentLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.DepartmentLookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.EmployeeLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.EmployeeLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.EmployeeLookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.ProjectLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.ProjectLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.ProjectLookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.ExpenseLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.ExpenseLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.ExpenseLookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.Aux7Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.Aux7Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.Aux7Lookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.Aux8Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.Aux8Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.Aux8Lookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.Aux9Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.Aux9Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.Aux9Lookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.Hfmc1Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.Hfmc1Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.Hfmc1Lookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.Hfmc3Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.Hfmc3Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.Hfmc3Lookup.AllowSearch = false;
                    }

                    if (detailLevelViewModel.AuxiliaryLookups.GroupLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.GroupLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.GroupLookup.AllowSearch = false;
                    }
                }
            }
        }

        /// <summary>
        ///     Reverts back the view model to the old account and aux details after edit. Used on cancellation of row edit.
        /// </summary>
        /// <param name="item">Item whose account is to be restored.</param>
        /// <param name="oldValues">Old values retrieved before the edit began.</param>
        private void RevertAccount(AddEditEntityInvoiceDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // The oldValues dictionary must hold an AccId entry, whose value may be null. A
            // non-null id is restored and the lookups reset to their saved auxiliaries, from which
            // six line fields are copied back; a null id clears the account and leaves the
            // auxiliary fields as they are.
            var accId = (string)oldValues["AccId"];

            if (accId != null)
            {
                item.AccId = accId;

                if (item.AuxiliaryLookups != null)
                {
                    item.AuxiliaryLookups.RestoreAuxiliary();
                    var aux = item.AuxiliaryLookups.Entity.Auxiliary;
                    item.IndAuxVessel = aux.VesselManagementId;
                    item.IndAuxGen1 = aux.General1Id;
                    item.IndAuxgen3 = aux.General3Id;
                    item.IndNationality = aux.NationalityId;
                    item.IndRank = aux.CrewRankId;
                    item.IndSeasonal = aux.SeasonalId;
                }
            }
            else
            {
                item.AccId = null;
            }
        }

        /// <summary>
        /// Row-level editor: the line becomes the target of the result. A line with a recharge code
        /// reopens the recharge dialog with its code and type, passing the security key permission
        /// and customer company; otherwise a line with recovery lines opens the recovery dialog
        /// with no text or amount. A line with neither opens nothing but still becomes the target.
        /// </summary>
        private void RechargeRecovery(AddEditEntityInvoiceDetailsViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                _rechargeRecoverySelectedItem = selectedItem;
                if (!string.IsNullOrEmpty(selectedItem.IndRechargeCode))
                {
                    // Registered before the dialog opens and keyed by this navigation context;
                    // SetRechargeParameters unregisters on the first message, so each opening
                    // handles one result.
                    Messenger.Default.Register<Dictionary<string, object>>(this, NavigationContext.ID,
                        SetRechargeParameters);
                    VMService.ModuleNavigationService.Invoicing.EntityAddEditRechargeLinesDialogView(
                        NavigationContext,
                        selectedItem.IndRechargeCode, selectedItem.IndRechargeType,
                        VMService.ModuleService.GetSecurityKey("Invoicing",
                            "E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission,
                        _invoiceHeader.CustomerCmpId);
                }
                else if (selectedItem.IndHasRecoveryLines.HasValue
                         && selectedItem.IndHasRecoveryLines.Value)
                {
                    // The dialog is handed the entity's own list, so it is created first when
                    // missing; SetRecoveryParameters later reads this same list.
                    if (selectedItem.Entity.RecoveryDetails == null)
                    {
                        selectedItem.Entity.RecoveryDetails = new List<RecoveryEditEntityResponse>();
                    }

                    VMService.ModuleNavigationService.Invoicing.EntityAddEditRecoveryLinesDialogView(
                        NavigationContext,
                        selectedItem.IndId, selectedItem.Entity.RecoveryDetails, _invoiceHeader.ChhId,
                        _invoiceHeader.CoyId, _invoiceHeader.CurId, _invoiceHeader.CoyCurr,
                        string.Empty, null, _invoiceHeader.CmpId,
                        SetRecoveryParameters, selectedItem.Entity.IndHasRecoveryLines.HasValue ?
                        selectedItem.Entity.IndHasRecoveryLines.Value : false, _crewSpecificAccountType, selectedItem.Entity);
                }
            }
        }

        /// <summary>
        /// Gives the dialog only this line's recoveries already chosen, matched by IndId, and
        /// whether any were selected; picks come back through OnSeafarerRecoveryConsumed. The line
        /// parameter is dereferenced directly, so it must not be null.
        /// </summary>
        private void OpenSeafarerRecovery(AddEditEntityInvoiceDetailsViewModel selectedItem)
        {
            if (SeafarerRecoveryConsumeDetails == null)
                SeafarerRecoveryConsumeDetails = new List<SeafarerRecoveryDetailsForConsumeResponse>();

            VMService.ModuleNavigationService.Invoicing.NavigateSeafarerRecoveriesDialog(NavigationContext,
                selectedItem.Entity, SeafarerRecoveryConsumeDetails.Where(x => x.IndId == selectedItem.IndId).ToList(),
                OnSeafarerRecoveryConsumed, selectedItem.IsSeafarerRecoverySelected);
        }

        /// <summary>
        /// Allowed for exactly one selected line while idle and not editing, when that line has an
        /// account other than ZP, no recharge code, no recovery lines, is neither consumed nor a
        /// seafarer expense line, and its crew service type matches a service type in the
        /// supplier's crew administration list, which is empty until that list loads.
        /// </summary>
        private bool CanImportSeafarerRecovery()
        {
            if (!IsBusy && !IsInEditMode && (_invoiceHeader != null) && (SelectedItems != null) &&
                SelectedItems.Any() && (SelectedItemCount == 1) && SelectedItems.FirstOrDefault() != null)
            {
                var selectedItem = SelectedItems.FirstOrDefault();
                return (!string.IsNullOrWhiteSpace(selectedItem.AccId) && selectedItem.AccId != "ZP") &&
                       string.IsNullOrWhiteSpace(selectedItem.IndRechargeCode) &&
                       (_crewAdministrationSupplierDetails != null) && _crewAdministrationSupplierDetails.Any(y =>
                           y.SericeTypeId == selectedItem.CrewServiceTypeId) && (!selectedItem.IndHasRecoveryLines.HasValue || !selectedItem.IndHasRecoveryLines.Value) &&
                       !selectedItem.IsSeafarerRecoveryConsumed && !selectedItem.IsSeafarerExpenseLine;
            }

            return false;
        }

        /// <summary>
        /// Starts the import without awaiting it; the async method reports its own errors through
        /// alerts.
        /// </summary>
        private void ImportSeafarerRecovery()
        {
            Task task = ImportSeafarerRecoveryAsync();
        }

        /// <summary>
        /// Reads the chosen file whole, encodes it as Base64 and fills the upload request with file
        /// name, extension, header id, the selected line's id and service type, a fixed attachment
        /// type and, when a user is known, the uploader. A Passed status shows the server message
        /// (or a default) and refreshes the grid; any other status or a null result shows an error.
        /// </summary>
        private async Task ImportSeafarerRecoveryAsync()
        {
            var file = SharedFunctions.ValidateOpenFileDialog();

            try
            {
                OCRRecoveryFileImportRequest oCRRecoveryFileImport = new OCRRecoveryFileImportRequest();

                var bytes = File.ReadAllBytes(file);
                oCRRecoveryFileImport.Base64File = System.Convert.ToBase64String(bytes);

                oCRRecoveryFileImport.FileName = new FileInfo(file).Name;
                oCRRecoveryFileImport.FileType = new FileInfo(file).Extension;
                oCRRecoveryFileImport.InvoiceHeaderId = _invoiceHeader.InhId;
                oCRRecoveryFileImport.InvoiceDetailId = SelectedItems.FirstOrDefault().IndId;
                oCRRecoveryFileImport.ServiceTypeId = SelectedItems.FirstOrDefault().CrewServiceTypeId;
                oCRRecoveryFileImport.AttachmentTypeId = "GLAS00000002";

                var user = await VMService.UserSessionData.GetCurrentUser();
                if (user != null)
                {
                    oCRRecoveryFileImport.UploadedBy = user.UserId;
                }

                // The workbook's A1 cell must match the line's service type before anything is
                // sent; a mismatch alerts and nothing is uploaded.
                if (MatchServiceTypeInExcel(file))
                {
                    var result = await VMService.DataService.DocumentProcessingClient.UploadOcrFile(oCRRecoveryFileImport, GetCurrentCancellationToken());

                    if (result != null && result.Status == OcrDocumentUploadStatus.Passed)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, string.IsNullOrWhiteSpace(result.Message) ? "OCR recovery file imported successfully." : result.Message);
                        Refresh();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, (result != null && !string.IsNullOrWhiteSpace(result.Message)) ? result.Message : "OCR recovery file import failed.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid Service type in cell A1 of given excel!\nIt should match with selected Expense line's Service type.");
                }
            }
            catch (Exception ex)
            {
                // This one HResult is reported with the file-in-use message; any other exception
                // shows its own message.
                if (ex != null && ex.HResult == -2147024864)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error,
                        "Can not import file \r\nbecause it is being used by another process.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the workbook with Spire.Xls and compares cell [1,1] of the first worksheet, the A1
        /// cell named in the error message, to the selected line's service type description with
        /// ordinal, case-sensitive equality. Example: A1 holding Visa against a description of VISA
        /// gives false. A blank path, a missing file, an empty A1 or a load failure all return
        /// false; load failures alert first.
        /// </summary>
        private bool MatchServiceTypeInExcel(string ocrImportFileName)
        {
            if (!string.IsNullOrWhiteSpace(ocrImportFileName) && File.Exists(ocrImportFileName))
            {
                try
                {
                    var excelApp = new Spire.Xls.Workbook();
                    excelApp.LoadFromFile(ocrImportFileName);
                    var excelSheetCrewData = excelApp.Worksheets[0];
                    return excelSheetCrewData != null && !string.IsNullOrWhiteSpace(excelSheetCrewData[1, 1].Value) && SelectedItems.FirstOrDefault().CrewServiceTypeDesc == excelSheetCrewData[1, 1].Value;
                }
                catch (Exception exception)
                {
                    if (exception != null && exception.HResult == -2147024864)
                    {
                        VMService.DialogService.Alert("Can not import file \r\nbecause it is being used by another process.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Import failed");
                    }
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return false;
        }

        /// <summary>
        /// Applies the recoveries picked in the seafarer dialog. Each SeafarerRecoveryId is handled
        /// once, so repeats from an earlier pick are skipped. The matching line, if found by IndId,
        /// is marked as having a selection, has its text, amount and account locked and is flagged
        /// dirty, and the recovery is recorded.
        /// </summary>
        private void OnSeafarerRecoveryConsumed(
            List<SeafarerRecoveryDetailsForConsumeResponse> recoveries)
        {
            if (SeafarerRecoveryConsumeDetails == null)
                SeafarerRecoveryConsumeDetails = new List<SeafarerRecoveryDetailsForConsumeResponse>();

            if (recoveries != null && recoveries.Any())
            {
                foreach (var item in recoveries)
                {
                    if (!SeafarerRecoveryConsumeDetails.Any(x => x.SeafarerRecoveryId == item.SeafarerRecoveryId))
                    {
                        var selectedItem = this.FirstOrDefault(x => x.IndId == item.IndId);
                        if (selectedItem != null)
                        {
                            selectedItem.IsSeafarerRecoverySelected = true;
                            selectedItem.SetTextAmountAccountReadOnly();
                            selectedItem.AddIsDirty();
                            RaiseCommandChanges();
                        }
                        SeafarerRecoveryConsumeDetails.Add(item);

                        // A consuming/recovering action moves the amount onto a new seafarer
                        // expense line. Example: a line of 500 with a recovery of 120 drops to 380
                        // and a new line of 120 is added, so the two still total 500. Null amounts
                        // count as 0 in the subtraction.
                        if (item.SeafarerAction == EnumsHelper.GetKeyValue(OCRSeafarerRecoveryAction.ConsumingOrRecovering))
                        {
                            if (selectedItem != null)
                            {
                                selectedItem.IndAmountCurr = selectedItem.IndAmountCurr.GetValueOrDefault() - item.Amount.GetValueOrDefault();
                            }

                            var invoiceDetailEditEntityResponse = new InvoiceDetailEditEntityResponse();
                            invoiceDetailEditEntityResponse.CoyId = _invoiceHeader.CoyId;
                            // The new line takes the next record number, the header company and
                            // voucher, the recovery's currency and no IndId, so it is treated as a
                            // new line.
                            invoiceDetailEditEntityResponse.IndRecNo = ++_maxRecordNumber;
                            invoiceDetailEditEntityResponse.InhVoucher = _invoiceHeader.InhVoucher;
                            invoiceDetailEditEntityResponse.IndId = null;
                            invoiceDetailEditEntityResponse.IsSeafarerExpenseLine = true;
                            invoiceDetailEditEntityResponse.CurId = item.Currency;
                            // Each present part is followed by a comma and space except the first
                            // name. Example: service type Visa and rank OS with no names give
                            // Visa, OS, and the stored text is the upper-cased VISA, OS, ; if
                            // every part is blank the text is null.
                            var txt = ((!string.IsNullOrWhiteSpace(item.ServiceTypeDesc) ? item.ServiceTypeDesc + ", " : "")
                                + (!string.IsNullOrWhiteSpace(item.CrewRankShortCode) ? item.CrewRankShortCode + ", " : "")
                                + (!string.IsNullOrWhiteSpace(item.SeafarerLastName) ? item.SeafarerLastName + ", " : "")
                                + (!string.IsNullOrWhiteSpace(item.SeafarerFirstName) ? item.SeafarerFirstName : ""));

                            invoiceDetailEditEntityResponse.IndText1 = (!string.IsNullOrWhiteSpace(txt))
                              ? txt.ToUpper() : null;
                            var expenseLine = new AddEditEntityInvoiceDetailsViewModel(invoiceDetailEditEntityResponse
                           , NavigationContext, _onDetailAmountChanged,
                           _invoiceHeader.ChhId, _invoiceHeader.CoyCurr,
                           _invoiceHeader.CoyLocalCurr, false, false, _crewSpecificAccountType);
                            expenseLine.SetStartMarkDirty();

                            // The new line is booked to the company suspense account from the
                            // extra info, and the lookup is searched by that id so its selection
                            // resolves; without extra info the account stays null.
                            expenseLine.IsSeafarerSuspenseSelected = true;
                            expenseLine.AccId = _extraInfoDetail != null ? _extraInfoDetail.SuspenseAccount : null;
                            expenseLine.AccountDescription = _extraInfoDetail != null ? _extraInfoDetail.SuspenseAccountDescription : null;
                            if (expenseLine.AccountLookup != null)
                            {
                                expenseLine.AccountLookup.SearchBySearchText(expenseLine.AccId);
                            }
                            expenseLine.CurId = item.Currency;
                            expenseLine.IndHasRecoveryLines = false;
                            expenseLine.SetCurrencyRates(_invoiceHeader.CurrencyRates);
                            expenseLine.IndAmountCurr = item.Amount;
                            // Locking, the dirty flag and validation are applied after the line is
                            // in the collection.
                            this.Add(expenseLine);

                            expenseLine.SetTextAmountAccountReadOnly();
                            expenseLine.AddIsDirty();
                            expenseLine.Validate();
                            RaiseCommandChanges();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Skipped without a company. Busy is counted for the call; cancellation is swallowed and
        /// leaves _extraInfoDetail unchanged, while other exceptions pass out to the returned task.
        /// </summary>
        private async Task GetEntityAccountingCompanyExtraInfoAsync()
        {
            if ((_invoiceHeader != null) && !string.IsNullOrWhiteSpace(_invoiceHeader.CoyId))
            {
                AddIsBusy();
                try
                {
                    _extraInfoDetail = await VMService.DataService.AccountsServiceCoreAPI
                        .GetEntityAccountingCompanyExtraInfo(_invoiceHeader.CoyId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Same rule as adding rows, plus idle and not in edit mode; no selection is required.
        /// </summary>
        private bool CanRecharge()
        {
            return !IsBusy && !IsInEditMode && CanUserAddNewRows;
        }

        /// <summary>
        /// Refused when exactly one line is selected and it has seafarer recoveries available or is
        /// a seafarer expense line. Otherwise the result is aimed at the selection (target
        /// cleared), the messenger is registered, and the dialog opens pre-filled with the single
        /// selected line's code and type when it has both and is not a recovery line, or empty for
        /// any other selection.
        /// </summary>
        private void Recharge()
        {
            if ((SelectedItems != null) && (SelectedItemCount == 1) && SelectedItems.Any(
                    x => x.IsSeafarerRecoveryAvailable || x.IsSeafarerExpenseLine))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error,
                    "Cannot add recharge or recovery, as selected invoice line/line's have seafarer recoveries to consume/consumed against it.");
            }
            else
            {
                _rechargeRecoverySelectedItem = null;
                Messenger.Default.Register<Dictionary<string, object>>(this, NavigationContext.ID,
                    SetRechargeParameters);
                if ((SelectedItems != null) && (SelectedItems.FirstOrDefault() != null) && (SelectedItemCount == 1) &&
                    !string.IsNullOrEmpty(SelectedItems.FirstOrDefault().IndRechargeCode)
                    && !string.IsNullOrEmpty(SelectedItems.FirstOrDefault().IndRechargeType)
                    && !SelectedItems.FirstOrDefault().IsRecovery)
                {
                    VMService.ModuleNavigationService.Invoicing.EntityAddEditRechargeLinesDialogView(NavigationContext,
                        SelectedItems.FirstOrDefault().IndRechargeCode, SelectedItems.FirstOrDefault().IndRechargeType,
                        true, _invoiceHeader.CustomerCmpId);
                }
                else
                {
                    VMService.ModuleNavigationService.Invoicing.EntityAddEditRechargeLinesDialogView(NavigationContext,
                        string.Empty, string.Empty,
                        true, _invoiceHeader.CustomerCmpId);
                }
            }
        }

        #region ReplaceAccount for selected lines

        /// <summary>
        /// Any non-empty selection while idle and not editing; it is checked again when the dialog
        /// reports back.
        /// </summary>
        private bool CanReplaceAccountForSelectedLines()
        {
            return !IsBusy && !IsInEditMode && SelectedItems != null && SelectedItems.Any();
        }

        /// <summary>
        /// Refused when any selected line is consumed or a seafarer expense line. The dialog gets
        /// the callback plus the header's company, currencies and the constructor chart id, under
        /// the keys shown.
        /// </summary>
        private void ReplaceAccountForSelectedLines()
        {
            if (SelectedItems != null && SelectedItems.Any(x => x.IsSeafarerRecoveryConsumed || x.IsSeafarerExpenseLine))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error,
                    "Cannot replace account code, as selected invoice line/line's have consumed seafarer recoveries against it.");
            }
            else
            {
                Action<object> actionForReplaceAccount = ReplaceSelectedAccountCodes;
                var parameters = new Dictionary<string, object>
                    { { "ActionForReplaceAccount", actionForReplaceAccount },
                        {"CoyId",_invoiceHeader.CoyId },
                        {"BaseCurr",_invoiceHeader.CoyCurr},
                        {"LocalCurr",_invoiceHeader.CoyLocalCurr},
                        {"CurrencyId",_invoiceHeader.CurId},
                        {"ChartId",_chartHeaderId}
                    };
                VMService.ModuleNavigationService.Invoicing
                    .EntityReplaceAccountCodesDialogViewModel(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Dialog callback: runs only for a line view model and only if the command is still
        /// allowed, since the selection may have changed while the dialog was open. Every selected
        /// line takes the chosen line's account, lookup selection and auxiliary fields.
        /// </summary>
        private void ReplaceSelectedAccountCodes(object parameter)
        {
            if (parameter is AddEditEntityInvoiceDetailsViewModel replaceWithItem && CanReplaceAccountForSelectedLines())
            {
                AddIsBusy();
                foreach (var item in SelectedItems)
                {
                    item.AccId = replaceWithItem.AccId;
                    item.AccountLookup.SelectedItem = replaceWithItem.AccountLookup.SelectedItem;
                    item.IndAuxGen1 = replaceWithItem.IndAuxGen1;
                    item.IndAuxgen2 = replaceWithItem.IndAuxgen2;
                    item.IndAuxgen3 = replaceWithItem.IndAuxgen3;
                    item.IndAuxVessel = replaceWithItem.IndAuxVessel;
                    item.IndNationality = replaceWithItem.IndNationality;
                    item.IndRank = replaceWithItem.IndRank;
                    item.IndSeasonal = replaceWithItem.IndSeasonal;
                    item.AuoShortCode = replaceWithItem.AuoShortCode;
                    item.IndVessel = replaceWithItem.IndVessel;
                    item.IndHfmc1 = replaceWithItem.IndHfmc1;
                    item.IndHfmc3 = replaceWithItem.IndHfmc3;
                    // Each value feeds two slots in the auxiliary detail: nationality is Aux7 and
                    // nationality, rank Aux8 and crew rank, seasonal expense and seasonal,
                    // IndAuxVessel group and vessel management, gen1 department and general 1,
                    // gen3 project and general 3; AuoShortCode fills only Aux9 and gen2 only
                    // employee.
                    var auxiliaryDetail = new AuxiliaryDetailViewModel(new AuxiliaryDetail()
                    {
                        Aux7Id = replaceWithItem.IndNationality,
                        Aux8Id = replaceWithItem.IndRank,
                        Aux9Id = replaceWithItem.AuoShortCode,
                        ExpenseId = replaceWithItem.IndSeasonal,
                        GroupId = replaceWithItem.IndAuxVessel,
                        ProjectId = replaceWithItem.IndAuxgen3,
                        EmployeeId = replaceWithItem.IndAuxgen2,
                        DepartmentId = replaceWithItem.IndAuxGen1,
                        VesselManagementId = replaceWithItem.IndAuxVessel,
                        SeasonalId = replaceWithItem.IndSeasonal,
                        NationalityId = replaceWithItem.IndNationality,
                        CrewRankId = replaceWithItem.IndRank,
                        EntityVesselId = replaceWithItem.IndVessel,
                        General1Id = replaceWithItem.IndAuxGen1,
                        General3Id = replaceWithItem.IndAuxgen3,
                        Hfmc1ShortCode = replaceWithItem.IndHfmc1,
                        Hfmc3ShortCode = replaceWithItem.IndHfmc3
                    }, NavigationContext);
                    // The applicable-auxiliary flags are rebuilt from these values for an entity
                    // company.
                    item.AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(auxiliaryDetail, NavigationContext,
                        AccountingCompanyType.Entity);
                }

                RemoveIsBusy();
            }
        }

        #endregion

        #region ReplaceAccount

        /// <summary>
        /// Exactly one selected line and at least two lines in all, so there is another line to
        /// copy to.
        /// </summary>
        private bool CanReplaceAccount()
        {
            return !IsBusy && !IsInEditMode && SelectedItems != null && SelectedItems.Any() && SelectedItems.Count == 1
                   && Items != null && Items.Any() && Items.Count > 1;
        }

        /// <summary>
        /// Asks first; the close handler runs the replacement only on Yes (true), while No or a
        /// null result does nothing.
        /// </summary>
        private void ReplaceAccount()
        {
            var confirmation = new DialogParameters
            {
                Content = "Are you sure you want to replace selected account code to all other lines?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = delegate (bool? returnValue)
                {
                    if (returnValue.Equals(true))
                    {
                        ReplaceAccountExecute();
                    }
                }
            };
            if (CanReplaceAccount())
            {
                VMService.DialogService.Confirm(confirmation);
            }
        }

        /// <summary>
        /// Re-checks the rule, then refuses if any line other than the source, told apart by IndId,
        /// is consumed or a seafarer expense line. Otherwise every line, the source included, takes
        /// the source's account, lookup selection and auxiliaries, with the same two-slot mapping
        /// as ReplaceSelectedAccountCodes.
        /// </summary>
        private void ReplaceAccountExecute()
        {
            if (CanReplaceAccount())
            {
                AddIsBusy();

                var toReplaceWithItem = SelectedItems.FirstOrDefault();
                if (Items != null && toReplaceWithItem != null && Items.Any(x=>x.IndId != toReplaceWithItem.IndId && (x.IsSeafarerRecoveryConsumed || x.IsSeafarerExpenseLine)))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error,
                          "Cannot replace account code, as selected invoice line/line's have consumed seafarer recoveries against it.");
                }
                else
                {
                    foreach (var item in Items)
                    {
                        item.AccId = toReplaceWithItem.AccId;
                        item.AccountLookup.SelectedItem = toReplaceWithItem.AccountLookup.SelectedItem;
                        item.IndAuxGen1 = toReplaceWithItem.IndAuxGen1;
                        item.IndAuxgen2 = toReplaceWithItem.IndAuxgen2;
                        item.IndAuxgen3 = toReplaceWithItem.IndAuxgen3;
                        item.IndAuxVessel = toReplaceWithItem.IndAuxVessel;
                        item.IndNationality = toReplaceWithItem.IndNationality;
                        item.IndRank = toReplaceWithItem.IndRank;
                        item.IndSeasonal = toReplaceWithItem.IndSeasonal;
                        item.AuoShortCode = toReplaceWithItem.AuoShortCode;
                        item.IndVessel = toReplaceWithItem.IndVessel;
                        item.IndHfmc1 = toReplaceWithItem.IndHfmc1;
                        item.IndHfmc3 = toReplaceWithItem.IndHfmc3;
                        var auxiliaryDetail = new AuxiliaryDetailViewModel(new AuxiliaryDetail()
                        {
                            Aux7Id = toReplaceWithItem.IndNationality,
                            Aux8Id = toReplaceWithItem.IndRank,
                            Aux9Id = toReplaceWithItem.AuoShortCode,
                            ExpenseId = toReplaceWithItem.IndSeasonal,
                            GroupId = toReplaceWithItem.IndAuxVessel,
                            ProjectId = toReplaceWithItem.IndAuxgen3,
                            EmployeeId = toReplaceWithItem.IndAuxgen2,
                            DepartmentId = toReplaceWithItem.IndAuxGen1,
                            VesselManagementId = toReplaceWithItem.IndAuxVessel,
                            SeasonalId = toReplaceWithItem.IndSeasonal,
                            NationalityId = toReplaceWithItem.IndNationality,
                            CrewRankId = toReplaceWithItem.IndRank,
                            EntityVesselId = toReplaceWithItem.IndVessel,
                            General1Id = toReplaceWithItem.IndAuxGen1,
                            General3Id = toReplaceWithItem.IndAuxgen3,
                            Hfmc1ShortCode = toReplaceWithItem.IndHfmc1,
                            Hfmc3ShortCode = toReplaceWithItem.IndHfmc3
                        }, NavigationContext);
                        item.AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(auxiliaryDetail, NavigationContext,
                            AccountingCompanyType.Entity);
                    }
                }

                RemoveIsBusy();
            }
        }

        #endregion

        /// <summary>
        ///     Handles the processing of the recharge, which decides whether to add a recharge line or a recovery, based on
        ///     contents of the dictionary that is passed to this function.
        /// </summary>
        /// <param name="recharge">A dictionary that contains recharge code, type and other such information.</param>
        private async void SetRechargeParameters(Dictionary<string, object> recharge)
        {
            // Messenger handler for the recharge dialog result, unregistered first so one
            // registration handles exactly one result. The dictionary must hold
            // RechargeCompanyType, unboxable to CompanyTypeEnum, and RechargeCompanyCode, plus
            // CustomerId where read. Vessel, InterCoGroup and Client map to the matching
            // chart-header recharge account; a type without one alerts and returns, skipping the
            // total and command refresh.
            Messenger.Default.Unregister<Dictionary<string, object>>(this, NavigationContext.ID, SetRechargeParameters);
            if (recharge != null)
            {
                // The chart-header accounts are fetched once and then reused for later results.
                if (_rechargeDetailsFromChartHdr == null)
                {
                    await GetRechargeDetailsFromChartHeader(_invoiceHeader.ChhId);
                }

                var input = recharge;
                // Selection path, used when no row target is set; the selection test passes unless
                // exactly one line is counted as selected while the selection is null or empty.
                if ((input != null) && ((SelectedItems != null) && SelectedItems.Any() && (SelectedItemCount == 1) ||
                                        (SelectedItemCount != 1)) && _rechargeRecoverySelectedItem == null)
                {
                    CompanyTypeEnum? companyType = (CompanyTypeEnum)input["RechargeCompanyType"];
                    // A new blank line is made and becomes the sole selection when the count is
                    // not one or the selected line is a recovery line. Example: with two lines
                    // selected, the recharge goes to a new line rather than to either of them.
                    if ((SelectedItemCount != 1) || SelectedItems.Any(x => x.IsRecovery))
                    {
                        AddEditEntityInvoiceDetailsViewModel item = (AddEditEntityInvoiceDetailsViewModel)Create();
                        item.IndText1 = (string.Empty);
                        item.Validate();
                        Add(item);
                        TypeCastSelectedItems(Items.Where(x => x.Entity == item.Entity).ToList());
                        RaisePropertyChanged(() => Items);
                    }

                    SelectedItems.FirstOrDefault().IndRechargeCode = (string)input["RechargeCompanyCode"];
                    // The type code comes from the RechargeRecoveryType metadata on the enum
                    // value.
                    SelectedItems.FirstOrDefault().IndRechargeType = companyType.HasValue && companyType.HasValue
                        ? companyType.Value.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>().TypeCode
                        : null;
                    SelectedItems.FirstOrDefault().CustomerId = (string)input["CustomerId"];
                    if (companyType == CompanyTypeEnum.Vessel && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId))
                    {
                        SelectedItems.FirstOrDefault().AccountLookup.SelectedItem =
                            new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                            {
                                AccountId = _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId,
                                ChartDescription = _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountName,
                                ChartHeaderId = _invoiceHeader.ChhId,
                                ChartCurrencyType = _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyType.Value,
                                ChartCurrencyId = _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyId
                            }, NavigationContext);
                    }
                    else if (companyType == CompanyTypeEnum.InterCoGroup && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId))
                    {
                        SelectedItems.FirstOrDefault().AccountLookup.SelectedItem =
                            new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                            {
                                AccountId = _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId,
                                ChartDescription = _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountName,
                                ChartHeaderId = _invoiceHeader.ChhId,
                                ChartCurrencyType = _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyType.Value,
                                ChartCurrencyId = _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyId
                            }, NavigationContext);
                    }
                    else if (companyType == CompanyTypeEnum.Client && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId))
                    {
                        SelectedItems.FirstOrDefault().AccountLookup.SelectedItem =
                            new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                            {
                                AccountId = _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId,
                                ChartDescription = _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountName,
                                ChartHeaderId = _invoiceHeader.ChhId,
                                ChartCurrencyType = _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyType.Value,
                                ChartCurrencyId = _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyId
                            }, NavigationContext);
                    }
                    else
                    {
                        // No recharge account for this type: the code, type and customer just set
                        // are cleared before the alert.
                        SelectedItems.FirstOrDefault().IndRechargeCode = null;
                        SelectedItems.FirstOrDefault().IndRechargeType = null;
                        SelectedItems.FirstOrDefault().CustomerId = null;
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} recharge missing in chart header.", EnumsHelper.GetDescription<CompanyTypeEnum>(companyType.Value)));
                        return;
                    }
                }
                else if (_rechargeRecoverySelectedItem != null)
                {
                    // Row-target path: the line whose ID matches the target gets the code, type
                    // and chart account, and the target is cleared on every outcome.
                    CompanyTypeEnum? companyType = (CompanyTypeEnum)input["RechargeCompanyType"];
                    if (companyType == CompanyTypeEnum.Vessel && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId))
                    {
                        Items.Where(x => x.ID == _rechargeRecoverySelectedItem.ID).ToList().ForEach(x =>
                        {
                            x.IndRechargeCode = (string)input["RechargeCompanyCode"];
                            x.IndRechargeType = companyType.HasValue && companyType.HasValue
                                ? companyType.Value.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>().TypeCode
                                : null;
                            x.CustomerId = (string)input["CustomerId"];

                            x.AccountLookup.SelectedItem = null;
                            x.AccountLookup.SelectedItem =
                              new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                              {
                                  AccountId = _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId,
                                  ChartDescription = _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountName,
                                  ChartHeaderId = _invoiceHeader.ChhId,
                                  ChartCurrencyType = _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyType.Value,
                                  ChartCurrencyId = _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyId
                              }, NavigationContext);
                        });
                    }
                    else if (companyType == CompanyTypeEnum.InterCoGroup && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId))
                    {
                        Items.Where(x => x.ID == _rechargeRecoverySelectedItem.ID).ToList().ForEach(x =>
                        {
                            x.IndRechargeCode = (string)input["RechargeCompanyCode"];
                            x.IndRechargeType = companyType.HasValue && companyType.HasValue
                                ? companyType.Value.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>().TypeCode
                                : null;

                            x.AccountLookup.SelectedItem =
                               new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                               {
                                   AccountId = _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId,
                                   ChartDescription = _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountName,
                                   ChartHeaderId = _invoiceHeader.ChhId,
                                   ChartCurrencyType = _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyType.Value,
                                   ChartCurrencyId = _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyId
                               }, NavigationContext);
                        });
                    }
                    else if (companyType == CompanyTypeEnum.Client && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId))
                    {
                        Items.Where(x => x.ID == _rechargeRecoverySelectedItem.ID).ToList().ForEach(x =>
                        {
                            x.IndRechargeCode = (string)input["RechargeCompanyCode"];
                            x.IndRechargeType = companyType.HasValue && companyType.HasValue
                                ? companyType.Value.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>().TypeCode
                                : null;

                            x.AccountLookup.SelectedItem =
                              new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                              {
                                  AccountId = _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId,
                                  ChartDescription = _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountName,
                                  ChartHeaderId = _invoiceHeader.ChhId,
                                  ChartCurrencyType = _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyType.Value,
                                  ChartCurrencyId = _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyId
                              }, NavigationContext);
                        });
                    }
                    else
                    {
                        Items.Where(x => x.ID == _rechargeRecoverySelectedItem.ID).ToList().ForEach(x =>
                        {
                            x.IndRechargeCode = null;
                            x.IndRechargeType = null;
                        });
                        _rechargeRecoverySelectedItem = null;
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} recharge missing in chart header.", EnumsHelper.GetDescription<CompanyTypeEnum>(companyType.Value)));
                        return;
                    }
                    _rechargeRecoverySelectedItem = null;
                }

                // Writing 0 first means a total equal to a previous nonzero one still raises
                // change notifications. Example: recharge lines of 200 and -50 give 150; Sum skips
                // nulls.
                RechargeTotal = 0.00m;
                RechargeTotal = Items.Where(x => x.IndRechargeCode != null).Sum(y => y.IndAmountCurr);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Replaces the current cancellation token with a fresh one for this request. Cancellation
        /// is silent and other errors alert; the cache is set only on a non-null response, so a
        /// failure leaves it null and the next recharge result fetches again. Busy is released on
        /// every path because neither catch rethrows.
        /// </summary>
        private async Task GetRechargeDetailsFromChartHeader(string chhId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            RechargeDetailsFromChartHeaderResponse _rechargeDetailsFromChartHeader = null;

            try
            {
                _rechargeDetailsFromChartHeader = await VMService.DataService.AccountsServiceCoreAPI
                  .GetRechargeDetailsFromChartHdr(chhId, token);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }

            if (_rechargeDetailsFromChartHeader != null)
            {
                _rechargeDetailsFromChartHdr =
                  new RechargeDetailsFromChartHeaderResponseViewModel(_rechargeDetailsFromChartHeader, NavigationContext, false);
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Exactly one selected line while idle and not editing, with neither a recharge code nor a
        /// recharge type, so a line is either recharged or recovered.
        /// </summary>
        private bool CanRecovery()
        {
            return !IsBusy && !IsInEditMode && SelectedItemCount == 1 && SelectedItems.Any() &&
                   string.IsNullOrEmpty(SelectedItems.FirstOrDefault().IndRechargeCode) &&
                   string.IsNullOrEmpty(SelectedItems.FirstOrDefault().IndRechargeType);
        }

        /// <summary>
        /// Same seafarer guard as Recharge. The target is cleared so SetRecoveryParameters works on
        /// the selection; the dialog gets the first selected line's id, recovery list, text, amount
        /// and entity, and that line's amount must have a value because .Value is read.
        /// </summary>
        private void Recovery()
        {
            if ((SelectedItems != null) && (SelectedItemCount == 1) && SelectedItems.Any(
                    x => x.IsSeafarerRecoveryAvailable || x.IsSeafarerExpenseLine))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot add recharge or recovery, as selected invoice line/line's have seafarer recoveries to consume/consumed against it.");
            }
            else
            {
                _rechargeRecoverySelectedItem = null;
                if ((SelectedItems != null) && (SelectedItems.FirstOrDefault() != null))
                {
                    if (SelectedItems.FirstOrDefault().Entity.RecoveryDetails == null)
                    {
                        SelectedItems.FirstOrDefault().Entity.RecoveryDetails = new List<RecoveryEditEntityResponse>();
                    }
                    VMService.ModuleNavigationService.Invoicing.EntityAddEditRecoveryLinesDialogView(NavigationContext,
                        SelectedItems.FirstOrDefault().IndId, SelectedItems.FirstOrDefault().Entity.RecoveryDetails, _invoiceHeader.ChhId,
                        _invoiceHeader.CoyId, _invoiceHeader.CurId, _invoiceHeader.CoyCurr,
                        SelectedItems.FirstOrDefault().IndText1, SelectedItems.FirstOrDefault().IndAmountCurr.Value, _invoiceHeader.CmpId,
                        SetRecoveryParameters, SelectedItems.First().IndHasRecoveryLines.HasValue ? SelectedItems.First().IndHasRecoveryLines.Value : false
                        , _crewSpecificAccountType, SelectedItems.FirstOrDefault().Entity);
                }
            }
        }

        /// <summary>
        /// Recovery dialog callback; the argument holds the ids of recovery lines deleted in the
        /// dialog, and anything that is not a List&lt;string&gt; counts as none. It marks the
        /// collection dirty, updates the target line (or, with no target, the first selected line),
        /// then resums RecoveryTotalAmount over all lines. The target is not cleared here.
        /// </summary>
        private void SetRecoveryParameters(object deletedRecoveryLinesIds)
        {
            AddIsDirty();
            var recoveryIds = new List<string>();

            if (deletedRecoveryLinesIds != null && deletedRecoveryLinesIds is List<string>)
                recoveryIds = (List<string>)deletedRecoveryLinesIds;

            if ((SelectedItems != null) && SelectedItems.Any() && (_rechargeRecoverySelectedItem == null))
            {
                // The flag and RecoveryTotal follow the recovery list; an empty list gives false
                // and 0.0. Example: recovery lines of 40 and 60 give a RecoveryTotal of 100.
                SelectedItems.First().IndHasRecoveryLines = SelectedItems.First().Entity.RecoveryDetails != null &&
                                                            SelectedItems.First().Entity.RecoveryDetails.Any();
                if (SelectedItems.First().Entity.RecoveryDetails != null)
                {
                    SelectedItems.First().RecoveryTotal = SelectedItems.First().Entity.RecoveryDetails.Any() ? SelectedItems.First().Entity.RecoveryDetails.Select(x => x.IndAmountCurr)
                        .Sum() : 0.0m;

                    // Deleted ids are kept on the entity's deleted list, and the first entry with
                    // each id is removed from the recovery list; ids not found there are still
                    // recorded.
                    if (recoveryIds != null && recoveryIds.Any())
                    {
                        if (SelectedItems.FirstOrDefault().Entity.DeletedInvoiceDetailRecoveryIds == null)
                        {
                            SelectedItems.FirstOrDefault().Entity.DeletedInvoiceDetailRecoveryIds = new List<string>();
                        }
                        SelectedItems.FirstOrDefault().Entity.DeletedInvoiceDetailRecoveryIds.AddRange(recoveryIds);

                        foreach (var idrId in recoveryIds)
                        {
                            if (SelectedItems.FirstOrDefault().Entity.RecoveryDetails.Any(x => x.IdrId == idrId))
                            {
                                SelectedItems.FirstOrDefault().Entity.RecoveryDetails.Remove(
                                    SelectedItems.FirstOrDefault().Entity.RecoveryDetails.Where(x => x.IdrId == idrId
                                ).FirstOrDefault());
                            }
                        }
                    }
                }
            }
            else if (_rechargeRecoverySelectedItem != null)
            {
                // Same steps for the row target; here the recovery list must not be null, as it is
                // read directly.
                _rechargeRecoverySelectedItem.IndHasRecoveryLines = _rechargeRecoverySelectedItem.Entity.RecoveryDetails.Any();
                _rechargeRecoverySelectedItem.RecoveryTotal = _rechargeRecoverySelectedItem.Entity.RecoveryDetails.Any() ? _rechargeRecoverySelectedItem.Entity.RecoveryDetails.Select(x => x.IndAmountCurr)
                        .Sum() : 0.0m;

                if (recoveryIds != null && recoveryIds.Any())
                {
                    if (_rechargeRecoverySelectedItem.Entity.DeletedInvoiceDetailRecoveryIds == null)
                    {
                        _rechargeRecoverySelectedItem.Entity.DeletedInvoiceDetailRecoveryIds = new List<string>();
                    }
                    _rechargeRecoverySelectedItem.Entity.DeletedInvoiceDetailRecoveryIds.AddRange(recoveryIds);

                    foreach (var idrId in recoveryIds)
                    {
                        if (_rechargeRecoverySelectedItem.Entity.RecoveryDetails.Any(x => x.IdrId == idrId))
                        {
                            _rechargeRecoverySelectedItem.Entity.RecoveryDetails.Remove(
                                _rechargeRecoverySelectedItem.Entity.RecoveryDetails.Where(x => x.IdrId == idrId
                            ).FirstOrDefault());
                        }
                    }
                }
            }

            if (Items != null && Items.Any())
            {
                // Only recomputed when lines exist. Example: line totals of 100, 25 and 0 give
                // 125; Sum skips nulls.
                RecoveryTotalAmount = Items.Select(x => x.RecoveryTotal).Sum();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        ///     Determines if the duplicate lines command can be executed.
        /// </summary>
        /// <returns>True if the command can be executed, false otherwise.</returns>
        private bool CanDuplicateLine()
        {
            return !IsBusy && !IsInEditMode && (SelectedItemCount > 0);
        }

        /// <summary>
        ///     Duplicate selected lines.
        /// </summary>
        private void DuplicateLines()
        {
            //get number of copies
            var number = 2;

            // Works on the selected lines' entities in selection order. Each copy gets a new
            // entity with account, auxiliaries, company, voucher and descriptive fields, a fresh
            // record number and no IndId, then text, PO type, amounts and currency on the view
            // model. Recharge code, recharge type and recovery details are not among the copied
            // fields, so copies start without them.
            var lineDetailsData = SelectedItems.Select(e => e.Entity)
              .ToList();

            var lineDetailsArray = new InvoiceDetailEditEntityResponse[lineDetailsData.Count];
            lineDetailsData.CopyTo(lineDetailsArray);

            var companyLineDetailsDuplicate = new List<AddEditEntityInvoiceDetailsViewModel>(lineDetailsArray.Length);

            for (var i = 0; i < lineDetailsArray.Length; i++)
            {
                lineDetailsArray[i] = new InvoiceDetailEditEntityResponse();
                lineDetailsArray[i].AccId = lineDetailsData[i].AccId;
                lineDetailsArray[i].IndAuxGen1 = lineDetailsData[i].IndAuxGen1;
                lineDetailsArray[i].IndAuxgen2 = lineDetailsData[i].IndAuxgen2;
                lineDetailsArray[i].IndAuxgen3 = lineDetailsData[i].IndAuxgen3;
                lineDetailsArray[i].IndAuxVessel = lineDetailsData[i].IndAuxVessel;
                lineDetailsArray[i].IndNationality = lineDetailsData[i].IndNationality;
                lineDetailsArray[i].IndRank = lineDetailsData[i].IndRank;
                lineDetailsArray[i].IndSeasonal = lineDetailsData[i].IndSeasonal;
                lineDetailsArray[i].AuoShortCode = lineDetailsData[i].AuoShortCode;
                lineDetailsArray[i].IndVessel = lineDetailsData[i].IndVessel;
                lineDetailsArray[i].IndHfmc1 = lineDetailsData[i].IndHfmc1;
                lineDetailsArray[i].IndHfmc3 = lineDetailsData[i].IndHfmc3;
                lineDetailsArray[i].CoyId = lineDetailsData[i].CoyId;
                // Numbers follow selection order. Example: with the counter at 6, two duplicated
                // lines get 7 and 8.
                lineDetailsArray[i].IndRecNo = ++_maxRecordNumber;
                lineDetailsArray[i].InhVoucher = lineDetailsData[i].InhVoucher;
                lineDetailsArray[i].IndId = null;
                lineDetailsArray[i].AccountDescription = lineDetailsData[i].AccountDescription;
                lineDetailsArray[i].CrewType = lineDetailsData[i].CrewType;
                lineDetailsArray[i].IsIntercompanyFlag = lineDetailsData[i].IsIntercompanyFlag;
                lineDetailsArray[i].CrewServiceTypeDesc = lineDetailsData[i].CrewServiceTypeDesc;

                var newCompanyLine = new AddEditEntityInvoiceDetailsViewModel(lineDetailsArray[i], NavigationContext,
                    _onDetailAmountChanged, _invoiceHeader.ChhId,
                    _invoiceHeader.CoyCurr, _invoiceHeader.CoyLocalCurr, false, false, _crewSpecificAccountType);
                newCompanyLine.IndText1 = lineDetailsData[i].IndText1;
                newCompanyLine.IndPoaccType = lineDetailsData[i].IndPoaccType;
                newCompanyLine.IndAmountBase = lineDetailsData[i].IndAmountBase;
                newCompanyLine.IndAmountCurr = lineDetailsData[i].IndAmountCurr;
                newCompanyLine.IndAmountEuro = lineDetailsData[i].IndAmountEuro;
                newCompanyLine.IndAmountUsd = lineDetailsData[i].IndAmountUsd;
                newCompanyLine.IndAmountLocal = lineDetailsData[i].IndAmountLocal;
                newCompanyLine.CurId = lineDetailsData[i].CurId;
                newCompanyLine.IndHasRecoveryLines = false;
                newCompanyLine.SetCurrencyRates(_invoiceHeader.CurrencyRates);
                companyLineDetailsDuplicate.Add(newCompanyLine);
            }

            // Totals come from the originals and are scaled by number, which is 2. Example:
            // selected lines of 100 and 40 report Old 140 and New 280, so the header adds 140.
            var indOriginalAmount = lineDetailsData.Sum(dl => dl.IndAmountCurr);
            var indBaseAmount = lineDetailsData.Sum(dl => dl.IndAmountBase);
            var indUsdAmount = lineDetailsData.Sum(dl => dl.IndAmountUsd);
            var indEuroAmount = lineDetailsData.Sum(dl => dl.IndAmountEuro);
            var indLocalAmount = lineDetailsData.Sum(dl => dl.IndAmountLocal);

            // AddRange goes through OnCollectionRangeChanged, which resolves each copy's account
            // lookup and refreshes commands.
            AddRange(companyLineDetailsDuplicate);

            var currencyValues = new CurrencyValues
            {
                OldOriginalAmount = indOriginalAmount,
                NewOriginalAmount = indOriginalAmount * number,
                OldBaseAmount = indBaseAmount,
                NewBaseAmount = indBaseAmount * number,
                OldUsdAmount = indUsdAmount,
                NewUsdAmount = indUsdAmount * number,
                OldEuroAmount = indEuroAmount,
                NewEuroAmount = indEuroAmount * number,
                OldLocalAmount = indLocalAmount,
                NewLocalAmount = indLocalAmount * number
            };
            if (_onDetailAmountChanged != null)
            {
                _onDetailAmountChanged(currencyValues);
            }
        }

        /// <summary>
        ///     Shows the note when a line has seafarer recoveries still available to consume.
        /// </summary>
        private void OnRefreshCompleted()
        {
            // The loop does not stop at the first match, and lines without this state do not hide
            // a note already shown; outside quick allocation one qualifying line is enough.
            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    if (item.IsSeafarerRecoveryAvailable && !item.IsSeafarerRecoveryConsumed && !IsQuickAccountAllocation)
                        IsNoteVisible = true;
                }
            }
        }

        /// <summary>
        ///     Gets the list of CrewAdministrationList by CompanyId for validation.
        /// </summary>
        /// <returns></returns>
        private async Task GetCrewAdministrationList()
        {
            // Reset to an empty list first, so a missing company id or a failed call, whose
            // exceptions are all swallowed, leaves an empty list rather than the previous one; a
            // null service result would store null, which each reader checks for.
            _crewAdministrationSupplierDetails = new List<CrewAdministrationSupplierDetails>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_invoiceHeader.CmpId))
                {
                    _crewAdministrationSupplierDetails = await VMService.DataService.ShipsureMaintainerService
                        .GetCrewAdministrationListByCompanyId(_invoiceHeader.CmpId);
                }
            }
            catch (Exception)
            {
            }
        }

        #region OCR Import from Call Off Claims

        /// <summary>
        /// Needs a saved header and a saved line; the line then loads its own upload status for
        /// those two ids.
        /// </summary>
        private async void ShowRcyUploadStatusDetails(AddEditEntityInvoiceDetailsViewModel selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && _invoiceHeader != null && !string.IsNullOrWhiteSpace(_invoiceHeader.InhId) && !string.IsNullOrWhiteSpace(selectedItem.Entity.IndId))
            {
                await selectedItem.RcyUploadStatusByHeaderAndDetailId(_invoiceHeader.InhId, selectedItem.Entity.IndId);
            }
        }

        /// <summary>
        /// Fetches upload status records for the header and shows the icon on each line whose IndId
        /// matches a record's InvoiceDetailId. Cancellation leaves the list null and no icon
        /// changes; lines without a match keep their current flag. Busy is counted only around the
        /// fetch.
        /// </summary>
        public async Task ShowRcyUploadStatusIcon()
        {
            List<OCRRecoveryFileStatusResponse> fileStatusResponses = null;

            AddIsBusy();
            try
            {
                fileStatusResponses = await VMService.DataService.DocumentProcessingClient.GetAttachmentByHeaderId(_invoiceHeader.InhId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (Items != null && Items.Any() && fileStatusResponses != null && fileStatusResponses.Any())
            {
                foreach (var item in Items)
                {
                    if (item != null)
                    {
                        //check record available in fileStatusResponses if yes - show icon else don't
                        if (fileStatusResponses.Any(x => x.InvoiceDetailId == item.IndId))
                            item.ShowRcyFileStatusIcon = true;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Breaks the links to the header and callbacks: callbacks and commands are dropped, the
        /// target line and chart cache are cleaned up, shared lists are emptied (the account-type
        /// list is the caller's own instance), header and refresh handlers are detached, and the
        /// base runs last. The header must still be set, as it is dereferenced here.
        /// </summary>
        public override void Cleanup()
        {
            _onDetailAmountChanged = null;
            _getAuxiliariesCommand = null;
            _rechargeCommand = null;
            _openRechargeRecoveryCommand = null;
            _recoveryCommand = null;
            _lineDuplicationCommand = null;
            _raiseDialogCommandChanges = null;
            _replaceAccountCommand = null;
            _replaceAccountForSelectedLinesCommand = null;
            _importSeafarerRecoveryCommand = null;

            if (_rechargeRecoverySelectedItem != null)
            {
                _rechargeRecoverySelectedItem.Cleanup();
                _rechargeRecoverySelectedItem = null;
            }

            if (_rechargeDetailsFromChartHdr != null)
            {
                _rechargeDetailsFromChartHdr.Cleanup();
                _rechargeDetailsFromChartHdr = null;
            }

            if (_crewSpecificAccountType != null)
            {
                _crewSpecificAccountType.Clear();
                _crewSpecificAccountType = null;
            }

            if (SeafarerRecoveryConsumeDetails != null)
            {
                SeafarerRecoveryConsumeDetails.Clear();
                SeafarerRecoveryConsumeDetails = null;
            }

            _invoiceHeader.OnAccountingCompanySelection -= InvoiceHeader_OnAccountingCompanySelection;
            _invoiceHeader.OnCurrencySelection -= InvoiceHeader_OnCurrencySelection;
            _openSeafarerRecoveryCommand = null;
            _extraInfoDetail = null;
            OnRefreshComplete -= OnRefreshCompleted;
            if (_crewAdministrationSupplierDetails != null)
            {
                _crewAdministrationSupplierDetails.Clear();
                _crewAdministrationSupplierDetails = null;
            }
            _showRcyUploadStatusDetailCommand = null;
            base.Cleanup();
        }
    }
}

/*
 * Drives a data-entry tab that loads, edits, checks and saves inter-company journal vouchers for
 * one accounting company. Refresh fills DataEntry with line view models built from server voucher
 * lines or imported lines, then fetches the company's main inter-company account and currency
 * rates. Save checks attachments, lines, the debit/credit balance and the allowed transaction-date
 * window, then builds a request through GetTransactionLines. Drafts go straight to the finance
 * service; other saves go through PassVoucherForSaving, which hands the request to the navigation
 * service with DisplayAlertAfterSave and ExportData as callbacks. Status fields and the _savingAs
 * flags carry the chosen action across these steps.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselGeneralLedgerConsolidated
{
    /// <summary>
    /// Tab view model for the inter-company data-entry screen. Its LedgerViewModel parameter
    /// supplies the accounting company, the voucher and the CallingView that decides which buttons
    /// and statuses apply.
    /// </summary>
    public class CreateInterCompanyJournalEntryViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Attached property registered under the name "DataGrid". When a grid sets it in XAML,
        /// OnDataGridChanged copies the grid into the static _dataGrid, which the Excel export
        /// reads.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty =
            DependencyProperty.RegisterAttached("DataGrid",
            typeof(VGridView), typeof(CreateInterCompanyJournalEntryViewModel),
            new FrameworkPropertyMetadata(OnDataGridChanged));

        /// <summary>
        /// Header documents picked for the voucher. AddVoucherDocument or the "HeaderDocumentToken"
        /// message fills it. Save checks each file is not in use, PassVoucherForSaving adds the
        /// count, and SaveHeaderDocument uploads the files, then cleans up and nulls the list.
        /// </summary>
        private SpecialisedObservableCollection<LedgerCloudDocumentWrapper> _newVoucherDocList;
        private LedgerViewModel _lastSelected;
        /// <summary>
        /// Account id of the company's main inter-company account, loaded by GetAutoAccount. Both
        /// the line collection and the rows built in GetTransactionLines and TransactionLine use it
        /// as the account on the other company's side.
        /// </summary>
        private string _mainInterCoAccount;
        /// <summary>
        /// Backing field for the line collection. Refresh and SetInterCoTransactionLines replace it
        /// with a new instance rather than editing it in place.
        /// </summary>
        private GeneralLedgerInterCompanyCollectionViewModel _dataEntry;
        /// <summary>
        /// Id returned by the copy-documents request. OnQueueResponseReceived reacts only to queue
        /// responses whose ResponseId equals this value.
        /// </summary>
        private string _correlationId;
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private Action<LedgerCustomEntity> _refreshAfterSave;
        /// <summary>
        /// Parent voucher number taken from the last save result. When _isExport is set, the export
        /// title uses it instead of the parameter's voucher number.
        /// </summary>
        private string _newVoucherNo;
        /// <summary>
        /// Set only by SaveAsDraft. Together with a Draft _currentStatus it sends Save down the
        /// direct draft-save path. PassVoucherForSaving and the alert's Closed handler reset it.
        /// </summary>
        private bool _savingAsDraft = false;
        /// <summary>
        /// Refresh sets this true only when the tab was opened from CreateJournalEntry, and false
        /// for every other calling view.
        /// </summary>
        private bool _isDraftSave = false;
        /// <summary>
        /// Backing field for IsSaveAsDraftVisible. Refresh sets it from the calling view and the
        /// draft-save permission.
        /// </summary>
        private bool _isSaveAsDraftVisible;
        /// <summary>
        /// Set by Approve and Reject. PassVoucherForSaving skips the approval-settings query when
        /// either is set, and uses them to pick the Posted or Rejected status.
        /// </summary>
        private bool _savingAsApproved = false;
        private bool _savingAsRejected = false;
        /// <summary>
        /// Whether the company needs approval, combined with the global approval setting. It only
        /// decides the Save button caption in Refresh.
        /// </summary>
        private bool _isRequireApproval = false;
        private string _saveCommandContent;
        /// <summary>
        /// Status the voucher is being saved with. PassVoucherForSaving computes it, or the draft
        /// path copies it from _currentStatus. DisplayAlertAfterSave reads it for the message and
        /// next CallingView, and ClearNavigationContext reads it to decide whether to close the
        /// tab.
        /// </summary>
        private GLVoucherStatus? _voucherStatus = null;
        /// <summary>
        /// Status of the loaded voucher, taken from the first detail line, or forced by
        /// SaveAsDraft, Approve and Reject. CanSave branches on it, and PassVoucherForSaving maps
        /// it to the new status.
        /// </summary>
        private GLVoucherStatus? _currentStatus = null;
        /// <summary>
        /// Busy-status callback passed in by the creator. This class only stores it and clears it
        /// in Cleanup.
        /// </summary>
        private Action<GeneralLedgerVoucherHeaderViewModel, bool> _isBusyStatusChanged;
        private Action _commandStatusChanges;
        private Action _changeTabsVisibility;
        private bool _isViewOnly;
        private bool _showAddVoucherDocument;
        /// <summary>
        /// Static, so every instance of this view model shares one grid reference. The last grid
        /// that set the attached property is the one exported.
        /// </summary>
        private static VGridView _dataGrid = null;
        /// <summary>
        /// Set by the ExportData callback after a save. It makes the export title and workbook
        /// header use _newVoucherNo.
        /// </summary>
        private bool _isExport = false;
        private CultureInfo _cultureToRestore;
        /// <summary>
        /// Parent company id recorded by DisplayAlertAfterSave and used in the export file name. It
        /// stays null until a save completes in this instance, which leaves that part of the file
        /// name empty.
        /// </summary>
        private string _parentCoyId = null;
        /// <summary>
        /// Journal-type key value, taken from the entity's EntryType or the first detail line's
        /// VoucherJournalType. CanSave and CanSaveAsDraft only allow the JI and IntercoVoucher
        /// types. In summary mode, the IntercoVoucher and ADJ types add the next-day reversing
        /// rows.
        /// </summary>
        private string _voucherType;
        /// <summary>
        /// True while the lines shown came from an import. Refresh then skips clearing the dirty
        /// flags, so the imported lines count as unsaved changes.
        /// </summary>
        private bool _isFromImport;

        #region Properties

        /// <summary>
        /// Voucher context given to the last Refresh. Most methods read the company details and
        /// entity through it.
        /// </summary>
        public LedgerViewModel LastSelected
        {
            get { return this._lastSelected; }
            set { this.Set(ref this._lastSelected, value); }
        }

        public GeneralLedgerInterCompanyCollectionViewModel DataEntry
        {
            get { return this._dataEntry; }
            set
            {
                this.Set(() => this.DataEntry, ref this._dataEntry, value);
            }
        }

        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get { return this._cloudEntityExtensionDetails; }
            set
            {
                this.Set(() => this.CloudEntityExtensionDetails, ref this._cloudEntityExtensionDetails, value);
            }
        }

        public bool IsSaveAsDraftVisible
        {
            get { return this._isSaveAsDraftVisible; }
            set
            {
                this.Set(() => this.IsSaveAsDraftVisible, ref this._isSaveAsDraftVisible, value);
            }
        }

        public string SaveCommandContent
        {
            get { return this._saveCommandContent; }
            set
            {
                this.Set(() => this.SaveCommandContent, ref this._saveCommandContent, value);
            }
        }
        public bool IsViewOnly
        {
            get { return this._isViewOnly; }
            set
            {
                this.Set(() => this.IsViewOnly, ref this._isViewOnly, value);
            }
        }

        public bool ShowAddVoucherDocument
        {
            get { return this._showAddVoucherDocument; }
            set
            {
                this.Set(() => this.ShowAddVoucherDocument, ref this._showAddVoucherDocument, value);
            }
        }

        private string _mainInterCoAccountDesc;
        /// <summary>
        /// GetAutoAccount writes the backing field directly, so setting the value there raises no
        /// property-change notification.
        /// </summary>
        public string MainInterCoAccountDesc
        {
            get { return this._mainInterCoAccountDesc; }
            set
            {
                this.Set(() => this.MainInterCoAccountDesc, ref this._mainInterCoAccountDesc, value);
            }
        }

        #endregion

        #region Command

        private RelayCommand _saveAsDraftCommand;
        public RelayCommand SaveAsDraftCommand
        {
            get
            {
                // Commands are created lazily on first access. The async lambda means the
                // RelayCommand starts the save without waiting for it. CanExecute is only re-read
                // when RaiseCommandChanges runs.
                return this._saveAsDraftCommand ?? (this._saveAsDraftCommand = new RelayCommand(async () => await SaveAsDraft(), CanSaveAsDraft));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // SaveConfirmation checks CanSave again before saving, because the command can run
                // after the state behind CanExecute has changed.
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(async () => await SaveConfirmation(), CanSave));
            }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return this._cancelCommand ?? (this._cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        private RelayCommand _addVoucherDocumentCommand;
        public RelayCommand AddVoucherDocumentCommand
        {
            get
            {
                return this._addVoucherDocumentCommand ?? (this._addVoucherDocumentCommand = new RelayCommand(AddVoucherDocument, CanAddVoucherDocument));
            }
        }

        private RelayCommand _showSummaryCommand;
        public RelayCommand ShowSummaryCommand
        {
            get
            {
                return this._showSummaryCommand ?? (this._showSummaryCommand = new RelayCommand(ShowSummary, CanShowSummary));
            }
        }

        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                // Created without a CanExecute delegate, so export is always enabled.
                return this._exportCommand ?? (this._exportCommand = new RelayCommand(ExportDataEntryList));
            }
        }

        #endregion

        #region Attached Property

        /// <summary>
        /// Standard attached-property setter. Calling it on an element triggers OnDataGridChanged.
        /// </summary>
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        /// <summary>
        /// The "as" cast stores null when the element is not a VGridView. Because _dataGrid is
        /// static, a later grid replaces the one set earlier.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            _dataGrid = obj as VGridView;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="context">The navigation context</param>
        public CreateInterCompanyJournalEntryViewModel(INavigationContext context, Action<GeneralLedgerVoucherHeaderViewModel, bool> isBusyChanged, Action commandStatusChanged, Action<LedgerCustomEntity> refreshAfterSave, Action changeTabsVisibility)
            : base(context, "DATA ENTRY", true, true)
        {
            // Stores the creator's callbacks. Refresh later calls _changeTabsVisibility, and
            // DisplayAlertAfterSave calls _refreshAfterSave for drafts.
            this._commandStatusChanges = commandStatusChanged;
            this._isBusyStatusChanged = isBusyChanged;
            this._refreshAfterSave = refreshAfterSave;
            this._changeTabsVisibility = changeTabsVisibility;

            this._showAddVoucherDocument = false;
            // Receives header-document lists sent under "HeaderDocumentToken", routed to
            // SetDocumentForNewVoucher. Cleanup unregisters this, and must keep doing so.
            Messenger.Default.Register<SpecialisedObservableCollection<LedgerCloudDocumentWrapper>>(this,
                "HeaderDocumentToken", SetDocumentForNewVoucher);

            // Subscribes to queue notifications so the copy-documents result can be reported. The
            // notification service holds this handler until Cleanup removes it, which keeps the
            // instance reachable until then.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += OnQueueResponseReceived;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// async void override, so callers cannot await it and it returns at the first await. Setup
        /// order matters: company info, then the auto account, then the lines, then currency rates
        /// for imports, then RefreshItems. A null parameter skips all of it and only clears dirty
        /// flags and re-raises the commands.
        /// </summary>
        public override async void Refresh(LedgerViewModel parameter)
        {
            bool _isSaveAsDraftPermission = false;
            this._isFromImport = false;
            if (parameter != null)
            {
                this.ShowAddVoucherDocument = false;
                this.LastSelected = parameter;
                // VoucherType gets the readable description shown on screen, while _voucherType
                // keeps the key value the save logic compares against.
                this.LastSelected.VoucherType = this.LastSelected.Entity.EntryType.HasValue ? EnumsHelper.GetDescription(this.LastSelected.Entity.EntryType.Value) : null;
                this._voucherType = this.LastSelected.Entity.EntryType.HasValue ? EnumsHelper.GetKeyValue(this.LastSelected.Entity.EntryType.Value) : null;
                // The draft-save permission is read from the module's security settings using a
                // fixed key.
                _isSaveAsDraftPermission = this.VMService.ModuleService.GetSecurityKey("Ledger", "76DA4AF0-C33D-4075-B1B5-308214BFD26D").Permission;
                if (this.LastSelected.Entity.CallingView == MainGridMenu.CreateJournalEntry)
                {
                    this._isDraftSave = true;
                }
                else
                {
                    this._isDraftSave = false;
                }

                // Save-as-draft is shown only for RetrieveDraftVouchers, IntercoVoucher and
                // IntercoAccruals, and only when the user has the permission. It is hidden for
                // pending, rejected and edit views. Any other view, such as ViewVoucherForUndo,
                // leaves the previous value.
                if (this.LastSelected.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers)
                {
                    this.IsSaveAsDraftVisible = (_isSaveAsDraftPermission) ? false : false;
                }
                else if (this.LastSelected.Entity.CallingView == MainGridMenu.RejectedVoucher)
                {
                    this.IsSaveAsDraftVisible = (_isSaveAsDraftPermission) ? false : false;
                }
                else if (this.LastSelected.Entity.CallingView == MainGridMenu.RetrieveDraftVouchers)
                {
                    this.IsSaveAsDraftVisible = (_isSaveAsDraftPermission) ? true : false;
                }
                else if (this.LastSelected.Entity.CallingView == MainGridMenu.EditVoucher)
                {
                    this.IsSaveAsDraftVisible = (_isSaveAsDraftPermission) ? false : false;
                }
                else if (this.LastSelected.Entity.CallingView == MainGridMenu.IntercoVoucher)
                {
                    this.IsSaveAsDraftVisible = (_isSaveAsDraftPermission) ? true : false;
                }
                else if (this.LastSelected.Entity.CallingView == MainGridMenu.IntercoAccruals)
                {
                    this.IsSaveAsDraftVisible = (_isSaveAsDraftPermission) ? true : false;
                }
                else if (this.LastSelected.Entity.CallingView == MainGridMenu.ViewVoucherForUndo)
                {
                    // View Only for Posted voucher.
                    this.LastSelected.Entity.IsView = true;
                    // IsViewOnly is set only here. Other calling views leave it at its earlier
                    // value.
                    this.IsViewOnly = true;
                }

                // Uses the cached company flag when it has a value, ANDed with the global
                // vessel-ledger approval setting. Otherwise GetIsApprovalRequired asks the server.
                if (this.LastSelected != null && this.LastSelected.Entity != null && this.LastSelected.Entity.AccoutingCompanyDetails != null && this.LastSelected.Entity.AccoutingCompanyDetails.CoyReqApproval.HasValue)
                {
                    this._isRequireApproval = this.LastSelected.Entity.AccoutingCompanyDetails.CoyReqApproval.Value && this.VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable;
                }
                else
                {
                    this._isRequireApproval = await GetIsApprovalRequired();
                }

                // The caption is "Approve and Post" when the voucher is already Posted or
                // Approved, when no approval is needed, or when opened from EditVoucher. Otherwise
                // it is "Submit". For example, a Draft voucher in a company that requires
                // approval, with the setting on, shows "Submit".
                if ((this.LastSelected != null && (this.LastSelected.VoucherStatus == GLVoucherStatus.Posted || this.LastSelected.VoucherStatus == GLVoucherStatus.Approved)) || !this._isRequireApproval || this.LastSelected.Entity.CallingView == MainGridMenu.EditVoucher)
                {
                    this.SaveCommandContent = "Approve and Post";
                }
                else
                {
                    this.SaveCommandContent = "Submit";
                }
               
                // The company details must be refreshed first, because GetAutoAccount takes its
                // CoyId from them.
                await GetAccountCompanyAdditionalInfo(this.LastSelected);
                if (this.LastSelected != null && this.LastSelected.Entity != null && this.LastSelected.Entity.AccoutingCompanyDetails != null)
                {
                    await GetAutoAccount(this.LastSelected.Entity.AccoutingCompanyDetails.CoyId);
                }

                // An existing voucher number means the lines are loaded from the server and
                // DataEntry is rebuilt. With no number, the voucher is new: it shows "New" and
                // offers the add-document button.
                if (this.LastSelected != null && this.LastSelected.Entity != null && !string.IsNullOrWhiteSpace(this.LastSelected.Entity.VoucherNo))
                {
                    this.ShowAddVoucherDocument = false;
                    this._isFromImport = false;
                    var interCoVoucherDetails = await GetInterCoVoucherDetails(this.LastSelected.Entity.VoucherNo, this.LastSelected.AccountingCompanyID);
                    this.SetInterCoTransactionLines(interCoVoucherDetails, false);
                }
                else if (this.LastSelected != null && this.LastSelected.Entity != null)
                {
                    this.ShowAddVoucherDocument = true;
                    this.LastSelected.Entity.VoucherNo = null;
                    this.LastSelected.VoucherNumber = "New";
                }

                // Imported lines are converted with isFromImport true, which keeps their own debit
                // and credit accounts. HasImportLines is cleared afterwards so a later Refresh
                // does not import the same lines again.
                if (this.LastSelected != null && this.LastSelected.Entity != null && this.LastSelected.Entity.HasImportLines && this.LastSelected.Entity.GeneralLedgerIntercoVoucherDetail != null && this.LastSelected.Entity.GeneralLedgerIntercoVoucherDetail.Any())
                {
                    this._isFromImport = true;
                    this.AddIsBusy();
                    try
                    {
                        this.SetInterCoTransactionLines(this.LastSelected.Entity.GeneralLedgerIntercoVoucherDetail, true);

                        List<string> currencyIds = new List<string>();
                        // Lines are grouped by transaction date so that each date needs one rate
                        // request. For example, five lines spread over two dates lead to two
                        // GetCurrencyRateForImport calls.
                        var dataItems = this.DataEntry.GroupBy(x => x.TransactionDate).ToList();
                        foreach (var item in dataItems)
                        {
                            await GetCurrencyRateForImport(item.ToList(), item.Key);
                        }
                        this.LastSelected.Entity.HasImportLines = false;
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                }

                // If nothing was loaded, an empty collection is created so the grid can add lines.
                // It has editing enabled and uses the main inter-company account fetched above.
                if (this.DataEntry == null)
                {
                    this.DataEntry = new GeneralLedgerInterCompanyCollectionViewModel(this.NavigationContext, null, this.LastSelected, this._mainInterCoAccount, this.RefershCurrencyRate, this.RaiseCommandChanges, true);
                }

                if (this.DataEntry != null && this.DataEntry.IsBusy)
                {
                    this.DataEntry.ClearIsBusy();
                }

                // RefreshItems gets a freshly created cancellation token.
                await this.DataEntry.RefreshItems(this.CreateCurrentCancelationToken());
                if (this._changeTabsVisibility != null)
                {
                    this._changeTabsVisibility();
                }
            }

            // A loaded voucher starts out clean, so a status-null voucher keeps Save disabled
            // until the user edits it. Imported lines stay dirty so they can be saved.
            if (this._isFromImport == false)
            {
                this.CleanupIsDirty();
            }
            this.RaiseCommandChanges();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Turns detail rows into line view models and replaces DataEntry with a new collection
        /// that uses the entity's EnableEdit. With a null or empty list nothing changes, and the
        /// current DataEntry is kept.
        /// </summary>
        private void SetInterCoTransactionLines(List<GeneralLedgerIntercoVoucherDetail> interCoVoucherDetails, bool isFromImport)
        {
            // Multiplying by -1 stores negative amounts as positive, for example -250 becomes 250.
            // For server lines the side is still decided from the original sign: Amount above 0
            // fills DebitAccount, and zero or below fills CreditAccount.
            int symCode = -1;
            int recordNo = 1;
            if (interCoVoucherDetails != null && interCoVoucherDetails.Any())
            {
                // The voucher status is read from the first row once any row carries a status. The
                // next block reads the journal type the same way.
                if (interCoVoucherDetails.Any(x => x.GltStatus != null))
                {
                    this._currentStatus = EnumsHelper.GetEnumById<GLVoucherStatus>(interCoVoucherDetails[0].GltStatus);
                }
                if (interCoVoucherDetails.Any(x => x.VoucherJournalType != null))
                {
                    this.LastSelected.VoucherType = EnumsHelper.GetDescription(EnumsHelper.GetEnumById<JournalType>(interCoVoucherDetails[0].VoucherJournalType));
                    this._voucherType = interCoVoucherDetails[0].VoucherJournalType;
                }

                // Each row is first copied into a plain GeneralLedgerInterCoAddEditViewModel. It
                // is then wrapped again below through the constructor that attaches the navigation
                // context, the voucher and the main inter-company account.
                List<InterCompanyVoucherTransactionDetailsViewModel> interCoVoucherDetailsReponse = new List<InterCompanyVoucherTransactionDetailsViewModel>();
                foreach (var interCoVoucher in interCoVoucherDetails)
                {
                    interCoVoucherDetailsReponse.Add(new GeneralLedgerInterCoAddEditViewModel()
                    {
                        IsFromImport = isFromImport,
                        Amount = interCoVoucher.Amount < 0 ? interCoVoucher.Amount * symCode : interCoVoucher.Amount,
                        AmountEuro = interCoVoucher.AmountEuro < 0 ? interCoVoucher.AmountEuro * symCode : interCoVoucher.AmountEuro,
                        AmountLocal = interCoVoucher.AmountLocal < 0 ? interCoVoucher.AmountLocal * symCode : interCoVoucher.AmountLocal,
                        AmountUsd = interCoVoucher.AmountUSD < 0 ? interCoVoucher.AmountUSD * symCode : interCoVoucher.AmountUSD,
                        FuncAmount = interCoVoucher.AmountBase < 0 ? interCoVoucher.AmountBase * symCode : interCoVoucher.AmountBase,
                        BalancingInterCo = interCoVoucher.BalancingIntercoAccountId,
                        BalancingInterCoDesc = interCoVoucher.BalancingIntercoAccountName,
                        DebitAccount = !isFromImport ? (interCoVoucher.Amount > 0) ? new GeneralLedgerVoucherAccount() { AccountId = interCoVoucher.AccountId, AccountDescription = interCoVoucher.AccountName, Auxiliary = new AuxiliaryDetail() } : null : interCoVoucher.DebitAccount,
                        CreditAccount = !isFromImport ? (!(interCoVoucher.Amount > 0)) ? new GeneralLedgerVoucherAccount() { AccountId = interCoVoucher.AccountId, AccountDescription = interCoVoucher.AccountName, Auxiliary = new AuxiliaryDetail() } : null : interCoVoucher.CreditAccount,
                        InterCoAccount = new GeneralLedgerVoucherAccount() { AccountId = interCoVoucher.IntercoAccountId, AccountDescription = interCoVoucher.IntercoAccountName, CurrencyType = interCoVoucher.IntercoAccCurrencyType, Auxiliary=new AuxiliaryDetail() },
                        InterCoAccountCurrency = interCoVoucher.IntercoAccCurrencyId,
                        CurrencyId = interCoVoucher.CurrencyId,
                        InterCoCoyId = interCoVoucher.IntercoCoyId,
                        IntercoCoyName = interCoVoucher.IntercoCoyName,
                        RecordNo = recordNo,
                        Reference = interCoVoucher.Reference,
                        Remarks = interCoVoucher.Remarks,
                        TransactionDate = interCoVoucher.TransactionDate,
                        VoucherJournalType = interCoVoucher.VoucherJournalType,
                        GeiId = interCoVoucher.GeiId,
                        GltId = interCoVoucher.GltId,
                        GltStatus = interCoVoucher.GltStatus,
                        GltVoucher = interCoVoucher.GltVoucher,
                        InterCoGltId = interCoVoucher.InterCoGltId,
                        InterCoChhId = interCoVoucher.InterCoChhId
                    });
                    // Record numbers are 1-based and follow the order of the incoming list.
                    recordNo++;
                }

                List<GeneralLedgerInterCoAddEditViewModel> svm = new List<GeneralLedgerInterCoAddEditViewModel>();
                svm = interCoVoucherDetailsReponse.Select(vd => new GeneralLedgerInterCoAddEditViewModel(this.NavigationContext, vd, this.LastSelected, this._mainInterCoAccount, false)).ToList();
                this.DataEntry = new GeneralLedgerInterCompanyCollectionViewModel(this.NavigationContext, svm, this.LastSelected, this._mainInterCoAccount, this.RefershCurrencyRate, this.RaiseCommandChanges, this.LastSelected.Entity.EnableEdit);
            }
        }

        /// <summary>
        /// Refresh account company additional info
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public async Task GetAccountCompanyAdditionalInfo(LedgerViewModel parameter)
        {
            // Null-safe wrapper that lets the parameter reload its accounting-company details.
            // Refresh calls it before reading CoyId.
            if (parameter != null)
            {
                await parameter.GetAccountCompanyAdditionalInfo(true);
            }
        }

        /// <summary>
        /// Get inter company voucher details
        /// </summary>
        /// <param name="voucherNumber"></param>
        /// <param name="coyId"></param>
        /// <returns></returns>
        private async Task<List<GeneralLedgerIntercoVoucherDetail>> GetInterCoVoucherDetails(string voucherNumber, string coyId)
        {
            // Returns null when the voucher number or company id is blank. The empty catch
            // swallows every exception from the call, so a failed call also returns null, and the
            // caller then keeps the current DataEntry.
            if (!string.IsNullOrWhiteSpace(voucherNumber) && !string.IsNullOrWhiteSpace(coyId))
            {
                List<GeneralLedgerIntercoVoucherDetail> result = null;

                GeneralLedgerVoucherRequest request = new GeneralLedgerVoucherRequest()
                {
                    AccountingCompanyId = coyId,
                    VoucherNumber = voucherNumber,
                };
                // Replaces the view model's current cancellation token with a new one before the
                // request, as the other server calls here also do.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                this.AddIsBusy();
                try
                {
                    result = await this.VMService.DataService.SSFinanceAPI.GetInterCoVoucherDetails(request, token);
                }
                catch
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                return result;
            }

            return null;
        }

        /// <summary>
        /// Get Interco Account
        /// </summary>
        /// <param name="coyId"></param>
        /// <returns></returns>
        private async Task GetAutoAccount(string coyId)
        {
            // Loads the company's automatic accounts. On failure or a null result, the main
            // inter-company account id and description keep their previous values.
            if (!string.IsNullOrWhiteSpace(coyId))
            {
                AccCompanyAutoAccountResponse result = null;
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                this.AddIsBusy();
                try
                {
                    result = await this.VMService.DataService.SSFinanceAPI.GetAccCompanyAutoAccountDetail(coyId, token);
                }
                catch
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                if (result != null)
                {
                    this._mainInterCoAccount = result.InterCompanyAccount;
                    this._mainInterCoAccountDesc = result.InterCompanyAccountDesc;
                }
            }
        }

        /// <summary>
        /// Refresh currency rate
        /// </summary>
        private async void RefershCurrencyRate()
        {
            // async void wrapper handed to the line collection as its currency-refresh callback,
            // so a line change can trigger GetCurrencyRate without awaiting it.
            await GetCurrencyRate();
        }

        /// <summary>
        /// Refresh currency rate
        /// </summary>
        public async Task GetCurrencyRate()
        {
            // Refreshes rates for the selected line only. It asks for the company base and local
            // currencies, the line currency, Euro and US dollars, with duplicates removed. For
            // example, if the line currency key equals the base currency key, it is requested
            // once.
            if (this.DataEntry != null && this.DataEntry.SelectedItem != null)
            {
                List<string> currencyIds = new List<string>();
                var selectedItem = this.DataEntry.SelectedItem;

                if (this.LastSelected != null && this.LastSelected.Entity != null && this.LastSelected.Entity.AccoutingCompanyDetails != null)
                {
                    if (!string.IsNullOrEmpty(this.LastSelected.Entity.AccoutingCompanyDetails.CoyCurr))
                    {
                        currencyIds.Add(this.LastSelected.Entity.AccoutingCompanyDetails.CoyCurr);
                    }

                    if (!string.IsNullOrEmpty(this.LastSelected.Entity.AccoutingCompanyDetails.CoyLocalCurr))
                    {
                        currencyIds.Add(this.LastSelected.Entity.AccoutingCompanyDetails.CoyLocalCurr);
                    }
                }
                if (!string.IsNullOrEmpty(selectedItem.CurrencyId))
                {
                    currencyIds.Add(selectedItem.CurrencyId);
                }

                currencyIds.AddRange(new List<string>() { EnumsHelper.GetKeyValue(CurrencyConstants.Euro), EnumsHelper.GetKeyValue(CurrencyConstants.USDollars) });
                currencyIds = currencyIds.Distinct().ToList();
                if (currencyIds.Any())
                {
                    try
                    {
                        this.ReleaseCurrentCancelationToken();
                        var token = this.CreateCurrentCancelationToken();
                        // Uses the line's transaction date, or the current time when the line has
                        // none.
                        DateTime _dateTime = (selectedItem.TransactionDate.HasValue && selectedItem.TransactionDate.HasValue) ? selectedItem.TransactionDate.Value : DateTime.Now;
                        var result = await this.VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currencyIds, _dateTime, token);
                        if (result != null)
                        {
                            // The line's rate list is created if missing, otherwise emptied, and
                            // then refilled, so old rates never mix with new ones.
                            if (selectedItem.CurrencyRates == null)
                            {
                                selectedItem.CurrencyRates = new List<EvraTo.Contracts.Custom.Accounts.CurrencyHistoryDetail>();
                            }
                            if (selectedItem.CurrencyRates != null && selectedItem.CurrencyRates.Any())
                            {
                                selectedItem.CurrencyRates.Clear();
                            }
                            selectedItem.CurrencyRates.AddRange(result.ToList());
                        }
                    }
                    catch (OperationCanceledException)
                    {

                    }

                    // Runs even when the request was cancelled or returned null, so the amounts
                    // are recalculated with whatever rates the line holds.
                    selectedItem.UpdateFunctionalAmount();
                }
            }
        }

        /// <summary>
        /// Refresh currency rate
        /// </summary>
        public async Task GetCurrencyRateForImport(List<GeneralLedgerInterCoAddEditViewModel> dataItems, DateTime? transDate)
        {
            // Runs only if a passed line has the given date. It builds one set of currencies from
            // the lines' own currencies plus the company base and local currencies, Euro and US
            // dollars, skipping ids already present.
            if (dataItems != null && dataItems.Any(x => x.TransactionDate == transDate))
            {
                var currIds = dataItems.Select(x => x.CurrencyId).Distinct().ToList();
                if (this.LastSelected != null && this.LastSelected.Entity != null && this.LastSelected.Entity.AccoutingCompanyDetails != null)
                {
                    if (!string.IsNullOrEmpty(this.LastSelected.Entity.AccoutingCompanyDetails.CoyCurr))
                    {
                        if (!currIds.Any(x => x == this.LastSelected.Entity.AccoutingCompanyDetails.CoyCurr))
                        {
                            currIds.Add(this.LastSelected.Entity.AccoutingCompanyDetails.CoyCurr);
                        }
                    }

                    if (!string.IsNullOrEmpty(this.LastSelected.Entity.AccoutingCompanyDetails.CoyLocalCurr))
                    {
                        if (!currIds.Any(x => x == this.LastSelected.Entity.AccoutingCompanyDetails.CoyLocalCurr))
                        {
                            currIds.Add(this.LastSelected.Entity.AccoutingCompanyDetails.CoyLocalCurr);
                        }
                    }
                }

                if (!currIds.Any(x => x == EnumsHelper.GetKeyValue(CurrencyConstants.Euro)))
                {
                    currIds.Add(EnumsHelper.GetKeyValue(CurrencyConstants.Euro));
                }

                if (!currIds.Any(x => x == EnumsHelper.GetKeyValue(CurrencyConstants.USDollars)))
                {
                    currIds.Add(EnumsHelper.GetKeyValue(CurrencyConstants.USDollars));
                }

                if (currIds.Any())
                {
                    this.AddIsBusy();

                    try
                    {
                        this.ReleaseCurrentCancelationToken();
                        var token = this.CreateCurrentCancelationToken();
                        DateTime _dateTime = (transDate.HasValue && transDate.HasValue) ? transDate.Value : DateTime.Now;
                        var result = await this.VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currIds, _dateTime, token);
                        if (result != null)
                        {
                            // The returned rates go to every DataEntry line with this date, not
                            // only to the passed list. Each line's rates are replaced and its
                            // functional amount recalculated.
                            foreach (var item in this.DataEntry.Where(x => x.TransactionDate == transDate))
                            {
                                if (item.CurrencyRates == null)
                                {
                                    item.CurrencyRates = new List<EvraTo.Contracts.Custom.Accounts.CurrencyHistoryDetail>();
                                }

                                if (item.CurrencyRates != null && item.CurrencyRates.Any())
                                {
                                    item.CurrencyRates.Clear();
                                }

                                item.CurrencyRates.AddRange(result.ToList());
                                item.UpdateFunctionalAmount();
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                }
            }
        }

        #region Save
        /// <summary>
        /// Determines whether cancel is allowed
        /// </summary>
        /// <returns></returns>
        public bool CanCancel()
        {
            // Cancel is always allowed. Cancel itself still exits when there are no unsaved
            // changes.
            return true;
        }

        /// <summary>
        /// Asks for confirmation only when the navigation context is dirty. With no changes it does
        /// nothing.
        /// </summary>
        public void Cancel()
        {
            // Return if command cannot be executed 
            if (!this.CanCancel() || !this.NavigationContext.IsDirty)
            {
                return;
            }

            this.VMService.DialogService.Confirm("Are you sure you want to cancel the current operation? Unsaved data will be lost.", CancelConfirmed);
        }

        /// <summary>
        /// Confrim Cancel command
        /// </summary>
        /// <param name="isConfirm">Status</param>
        private void CancelConfirmed(bool? isConfirm)
        {
            // Set to saved status only if user confirms it
            if (isConfirm == true)
            {
                // Discards edits only when the collection is not in edit mode. It clears the
                // lines, resets dirty and busy state, and reloads by calling Refresh with the same
                // voucher, which runs without being awaited. The cutoff-date dialog in Save also
                // calls this.
                if (!this.DataEntry.IsInEditMode)
                {
                    this.DataEntry.Cleanup();
                    this.DataEntry.Clear();
                    this.ClearNavigationContext();
                    this.Refresh(this.LastSelected);
                }
            }
        }

        /// <summary>
        /// Default Save button command handling
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            // Save needs an editable entity and a JI or IntercoVoucher type. A new voucher with no
            // status needs unsaved changes, at least one line and no pending new row. Draft,
            // Pending and Rejected vouchers must also not be view-only. Any other status disables
            // Save.
            if (this.Parameter != null && this.Parameter.Entity != null && this.Parameter.Entity.EnableEdit)
            {
                if (!string.IsNullOrEmpty(this._voucherType) && (this._voucherType == EnumsHelper.GetKeyValue(JournalType.JI) || this._voucherType == EnumsHelper.GetKeyValue(JournalType.IntercoVoucher)))
                {
                    if (this._currentStatus == null)
                    {
                        return this.NavigationContext != null && this.NavigationContext.IsDirty && this.DataEntry != null && this.DataEntry.Any() && !this.DataEntry.IsAddnew;
                    }
                    else
                    {
                        if (this._currentStatus != null && this._currentStatus == GLVoucherStatus.Draft)
                        {
                            // The dirty test holds either way, so a draft can be submitted without
                            // changes.
                            return this.NavigationContext != null && (this.NavigationContext.IsDirty || !this.NavigationContext.IsDirty) && this.DataEntry != null && this.DataEntry.Any() && !this.DataEntry.IsAddnew && this.Parameter != null && this.Parameter.Entity != null && !this.Parameter.Entity.IsView;
                        }
                        else if (this._currentStatus != null && (this._currentStatus == GLVoucherStatus.Pending || this._currentStatus == GLVoucherStatus.Rejected))
                        {
                            return this.NavigationContext != null && this.NavigationContext.IsDirty && this.DataEntry != null && this.DataEntry.Any() && !this.DataEntry.IsAddnew && this.Parameter != null && this.Parameter.Entity != null && !this.Parameter.Entity.IsView;
                        }
                        else
                        {
                            return false;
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
                return false;
            }
        }

        /// <summary>
        /// Saves when the save command is allowed
        /// </summary>
        /// <returns></returns>
        private async Task SaveConfirmation()
        {
            // Re-checks CanSave because the command may fire after the state changed.
            if (this.CanSave())
            {
                await Save();
            }
        }
        
        /// <summary>
        /// Save command handling
        /// </summary>
        /// <returns></returns>
        public async Task Save()
        {
            // The whole save is wrapped in one busy count, and the finally block balances it for
            // every early return. The steps run in order: field validation, files in use, busy
            // lines, line validation, zero balance, the transaction-date window, and then the
            // actual save.
            this.AddIsBusy();
            try
            {
                if (this.Validate())
                {
                    string fileInUseError = string.Empty;
                    // Stops at the first header document whose file is open elsewhere, and shows
                    // that error instead of saving.
                    if (this._newVoucherDocList != null && this._newVoucherDocList.Any())
                    {
                        foreach (LedgerCloudDocumentWrapper voucherDocument in this._newVoucherDocList)
                        {
                            if (!string.IsNullOrWhiteSpace(voucherDocument.FileName))
                            {
                                var fileParameters = LedgerCloudDocumentWrapper.GetDialogParameters(true);
                                if (fileParameters != null)
                                {
                                    fileParameters.FileName = voucherDocument.FileName;
                                    fileInUseError = fileParameters.IsFileinUse();
                                    fileParameters = null;
                                    if (!string.IsNullOrEmpty(fileInUseError))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(fileInUseError))
                    {
                        // Saving is refused while any line is still busy, for example during a
                        // background rate lookup.
                        if (this.DataEntry != null && this.DataEntry.Any() && this.DataEntry.Any(x => x.IsBusy))
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Wait while background process is running.");
                        }
                        else if (this.DataEntry != null && this.DataEntry.Any())
                        {
                            if (this.ValidateJournal())
                            {
                                // The base-currency debits and credits must cancel out. For
                                // example, 100 debited against 90 credited leaves a balance of 10
                                // and shows the mismatch error.
                                if (this.DataEntry.Summary.BaseBalance != 0)
                                {
                                    this.VMService.DialogService.AlertOnUI(MessageType.Error, Messages.DebitAndCreditBalanceNotMatchingMessage);
                                    return;
                                }

                                {
                                    // Reloads the company details so the cutoff date and threshold
                                    // settings below are current.
                                    await this.LastSelected.GetAccountCompanyAdditionalInfo(false);
                                }

                                // Do not allow to modify the journal transactions which is more than the days defined in Journal threshold days field
                                #region Validate Transaction Date for Approved Vouchers for Undo
                                {
                                    // For a vessel company (one with management details) and no
                                    // ledger cutoff date, the cutoff is the day before the
                                    // earliest ManageStart if that date has passed. Failing that,
                                    // it is the day before the earliest PurchStart if that has
                                    // passed. If PurchStart exists but is still in the future,
                                    // there is no cutoff. In every other vessel case the cutoff is
                                    // the ledger cutoff's date part. For example, an earliest
                                    // ManageStart on day D in the past gives a cutoff of D-1.
                                    var accCompany = this.LastSelected.Entity.AccoutingCompanyDetails;
                                    DateTime? cutoffDate = null;
                                    if (accCompany.VesselManagementDetail != null && accCompany.VesselManagementDetail.Any()) // For vessel
                                    {
                                        if (!accCompany.CoyGeneralLedgerCutoffDate.HasValue && (accCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart).HasValue && accCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart) <= DateTime.Today))
                                        {
                                            cutoffDate = accCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart).Value.AddDays(-1.0);
                                        }
                                        else if (!accCompany.CoyGeneralLedgerCutoffDate.HasValue && (!(accCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart).HasValue && accCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart) <= DateTime.Today) && accCompany.VesselManagementDetail.Min(x => x.WelnerenPurchStart).HasValue && accCompany.VesselManagementDetail.Min(x => x.WelnerenPurchStart) <= DateTime.Today))
                                        {
                                            cutoffDate = accCompany.VesselManagementDetail.Min(x => x.WelnerenPurchStart).Value.AddDays(-1.0);
                                        }
                                        else if (!accCompany.CoyGeneralLedgerCutoffDate.HasValue && (!(accCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart).HasValue && accCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart) <= DateTime.Today) && (!(accCompany.VesselManagementDetail.Min(x => x.WelnerenPurchStart).HasValue && accCompany.VesselManagementDetail.Min(x => x.WelnerenPurchStart) <= DateTime.Today) && accCompany.VesselManagementDetail.Min(x => x.WelnerenPurchStart).HasValue)))
                                        {
                                            // This is an empty nullable, so no cutoff applies for
                                            // a vessel whose PurchStart is still in the future.
                                            cutoffDate = new DateTime?();
                                        }
                                        else
                                        {
                                            DateTime? ledgerCutoffDate = accCompany.CoyGeneralLedgerCutoffDate;
                                            if (ledgerCutoffDate.HasValue)
                                            {
                                                cutoffDate = new DateTime?((accCompany.CoyGeneralLedgerCutoffDate ?? DateTime.Now).Date);
                                            }
                                        }
                                    }
                                    else // For office
                                    {
                                        // Office companies use the ledger cutoff date exactly as
                                        // stored, and it may be null.
                                        cutoffDate = accCompany.CoyGeneralLedgerCutoffDate;
                                    }

                                    // The allowed end date is the cutoff plus a threshold in days.
                                    // Non-Entities companies use the vessel threshold setting, and
                                    // Entities use the entity threshold.
                                    var allowedThresholdDaysDate = cutoffDate?.AddDays(this.LastSelected.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entities ? this.VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays : this.VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays);
                                    DateTime? allowedDate = null;
                                    if (cutoffDate != null && allowedThresholdDaysDate != null)
                                    {
                                        // The allowed end date is capped at 18 months from today.
                                        // For example, a cutoff of D with a 30-day threshold gives
                                        // D+30, unless today plus 18 months comes first.
                                        var dateFor18Months = DateTime.Now.Date.AddMonths(18);
                                        allowedDate = (dateFor18Months < allowedThresholdDaysDate) ? dateFor18Months : allowedThresholdDaysDate;
                                    }

                                    bool isApprovedTransactionDateValid = true;
                                    // Only new or changed lines are checked. Each must fall after
                                    // the cutoff and no later than the allowed date. With cutoff D
                                    // and allowed date D+30, day D is rejected and D+1 to D+30
                                    // pass. If either date is null, the check is skipped.
                                    if (cutoffDate != null && allowedDate != null)
                                        isApprovedTransactionDateValid = DataEntry.Where(x => x.IsDirty || x.IsNew).ToList().All(x => (x.TransactionDate.Value > cutoffDate && x.TransactionDate.Value <= allowedDate));

                                    if (isApprovedTransactionDateValid == false)
                                    {
                                        // Re-validating the offending lines makes their errors
                                        // show in the grid.
                                        DataEntry.Where(x => x.IsDirty || x.IsNew).ToList().ForEach(x => x.Validate());
                                    }

                                    this.RaisePropertyChanged(()=>this.DataEntry);
                                    if (isApprovedTransactionDateValid)
                                    {
                                        var request = GetTransactionLines(this.DataEntry, this.LastSelected.Entity.AccoutingCompanyDetails, false);
                                        // The draft path applies only to an existing draft saved
                                        // through SaveAsDraft. It posts straight to the finance
                                        // service with Draft status on the header and on every
                                        // line. All other saves go through PassVoucherForSaving.
                                        if (this._currentStatus != null && this._currentStatus == GLVoucherStatus.Draft && this._savingAsDraft)
                                        {
                                            if (request != null)
                                            {
                                                this._voucherStatus = this._currentStatus;
                                                request.Status = EnumsHelper.GetKeyValue(this._voucherStatus.Value);
                                                request.TransactionDetails.ForEach(x => x.GltStatus = EnumsHelper.GetKeyValue(this._voucherStatus.Value));
                                            }
                                            this.ReleaseCurrentCancelationToken();
                                            // The result starts as an empty list, so a cancelled
                                            // call ends in the "cannot be initiated" error.
                                            List<InterCoGLVoucherResponse> result = new List<InterCoGLVoucherResponse>();
                                            try
                                            {
                                                result = await this.VMService.DataService.SSFinanceAPI.SaveIntercoGeneralLedgerVoucher(request, this.CreateCurrentCancelationToken());
                                            }
                                            catch (OperationCanceledException)
                                            {

                                            }

                                            if (result != null && result.Any())
                                            {
                                                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Inter company vouchers saved successfully.");
                                                // The status here is Draft, so clearing the context
                                                // resets dirty and busy state without closing the
                                                // tab. DisplayAlertAfterSave then uploads documents
                                                // and shows the result.
                                                this.ClearNavigationContext();
                                                this.DisplayAlertAfterSave(result, false);
                                            }
                                            else
                                            {
                                                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Voucher save cannot be initiated.");
                                            }
                                        }
                                        else
                                        {
                                            await PassVoucherForSaving(request, this.LastSelected.Entity.AccoutingCompanyDetails);
                                        }
                                    }
                                    else
                                    {
                                        // The first allowed day is one day after the cutoff, for
                                        // example D+1 for a cutoff of D.
                                        DateTime? cutoffDateValue = cutoffDate?.AddDays(1);
                                        if (cutoffDateValue != null || cutoffDate != null) // Display Cutoff or non threshold days Date
                                        {
                                            if (isApprovedTransactionDateValid == false && cutoffDate != null) // Transactions is Dirty or New Status and throshold days Validation
                                            {
                                                // Shows the cutoff date. If the dialog closes with a
                                                // true response, CancelConfirmed runs, which
                                                // discards the edits and reloads the voucher.
                                                EvraTo.Framework.Common.Model.DialogParameters dialogParameters = new EvraTo.Framework.Common.Model.DialogParameters
                                                {
                                                    Content = string.Format(Messages.TransactionDateValidationForApprovedMessage, cutoffDate.Value.ToString(Constants.ApplicationDateFormat)),
                                                    Closed = (response) =>
                                                    {
                                                        if (response != null && response == true)
                                                        {
                                                            this.CancelConfirmed(response);
                                                        }
                                                    }
                                                };
                                                this.VMService.DialogService.Alert(dialogParameters);
                                            }
                                            else
                                            {
                                                this.VMService.DialogService.Alert(string.Format(Messages.TransactionDateValidationMessage, cutoffDateValue.Value.ToString(Constants.ApplicationDateFormat), allowedDate.Value.ToString(Constants.ApplicationDateFormat)));
                                            }
                                        }
                                        return;
                                    }
                                }
                                #endregion Validate Transaction Date for Approved Vouchers for Undo
                            }
                        }
                        else
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Error, Messages.AddAtLeastOneTransactionLineMessage);
                        }
                    }
                    else
                    {
                        this.VMService.DialogService.Alert(fileInUseError);
                    }
                }
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Validates every line instead of stopping at the first failure, so all invalid lines show
        /// their errors. An empty or null collection counts as valid.
        /// </summary>
        private bool ValidateJournal()
        {
            bool result = true;
            if (this.DataEntry != null && this.DataEntry.Any())
            {
                this.DataEntry.ForEach(x =>
                {
                    if (!x.Validate())
                    {
                        result = false;
                    }
                });
            }

            return result;
        }

        #endregion

        #region Save Header Document

        /// <summary>
        /// Event to add vessel document
        /// </summary>
        private void AddVoucherDocument()
        {
            // Makes sure the document list exists, then opens the add-document dialog with it. The
            // allowed-extension lookup is started without being awaited, so it loads while the
            // dialog is open. SaveHeaderDocument reads its result later.
            if (this._newVoucherDocList == null)
            {
                this._newVoucherDocList = new SpecialisedObservableCollection<LedgerCloudDocumentWrapper>();
            }
            var mytask = this.GetAllowedExtension(this.CreateCurrentCancelationToken());
            this.VMService.ModuleNavigationService.Ledger.AddVoucherHeaderDocumentView(this.NavigationContext, this._newVoucherDocList, AccountingCompanyType.Vessel);
        }

        /// <summary>
        /// Determines whether visibility is allowed of Add voucher Deocument buttton or not
        /// </summary>
        /// <returns>Returns true if visible, otherwise false.</returns>
        private bool CanAddVoucherDocument()
        {
            // Documents can only be added once the voucher has at least one line.
            // ShowAddVoucherDocument controls whether the button is shown at all.
            return this.DataEntry != null && this.DataEntry.Any();
        }

        /// <summary>
        /// Get the allowed extension for cloud
        /// </summary>
        /// <param name="token">Token object</param>
        /// <returns>The task.</returns>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                // Loads the allowed file extensions for a fixed document entity code. If the call
                // is cancelled, the previous list is kept.
                this.CloudEntityExtensionDetails = await this.VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000031", null, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Basically this fuction accpts the Vessel Document list and set it to the variable
        /// This collection will be send to the server as request of String variable along with the Other Request 
        /// String and Document List
        /// </summary>
        /// <param name="docList">List of Vessel document passed from the view</param>
        private void SetDocumentForNewVoucher(SpecialisedObservableCollection<LedgerCloudDocumentWrapper> docList)
        {
            // The first message adopts the sent collection itself. Later messages copy its items
            // into the collection already held.
            if (this._newVoucherDocList == null)
            {
                this._newVoucherDocList = docList;
            }
            else
            {
                this._newVoucherDocList.Clear();
                this._newVoucherDocList.AddRange(docList);
            }
        }

        /// <summary>
        /// Save header documents of the voucher and copy them to the inter company vouchers
        /// </summary>
        /// <returns>The task.</returns>
        private async Task SaveHeaderDocument(string accountingCompanyId, string voucherNumber, List<CopyGLVoucherRequest> detailLineVouchers, string voucherType)
        {
            
            // Uploads at most 10 header documents to the parent voucher. With more than 10 it only
            // warns, uploads nothing and keeps the list. The copy step further down runs in either
            // case.
            if (this._newVoucherDocList != null && this._newVoucherDocList.Any())
            {
                if (this._newVoucherDocList.Count <= 10)
                {
                    // Counts the upload outcomes. If all four of four documents succeed, the count
                    // is 4, which equals the list size, so no error is shown.
                    int documentsSavedSuccessfully = 0;
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();
                    this.AddIsBusy();
                    try
                    {
                        foreach (LedgerCloudDocumentWrapper headerDocument in this._newVoucherDocList)
                        {
                            CloudEntityExtensionDetail extDetail = null;
                            // Matches the file's extension, dot included, case-insensitively. For
                            // example "Scan.PDF" gives ".pdf". Without a match, null extension
                            // details are passed to the upload.
                            if (this.CloudEntityExtensionDetails != null && this.CloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower()))
                            {
                                extDetail = this.CloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower());
                            }
                            // Uses the token created just above for this batch.
                            ApiCloudDocumentUploadResponse response = await this.VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew() { CoyId = accountingCompanyId }, voucherNumber, headerDocument.FileName, headerDocument.DocumentDescription, false, extDetail, this.GetCurrentCancellationToken());
                            if (response != null && response.OperationSuccess)
                            {
                                documentsSavedSuccessfully++;
                            }
                            else
                            {
                                documentsSavedSuccessfully--;
                            }
                            extDetail = null;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // ignored
                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    if (this._newVoucherDocList != null && documentsSavedSuccessfully != this._newVoucherDocList.Count)
                    {
                        this.VMService.DialogService.AlertOnUI(
                            MessageType.Error,
                            string.Format("Could not save {0} out of {1} document(s).", this._newVoucherDocList.Count - documentsSavedSuccessfully, this._newVoucherDocList.Count));
                    }

                    // Clean up temp object
                    if (this._newVoucherDocList != null)
                    {
                        // The list is cleaned up and dropped after the attempt, even if some
                        // uploads failed, so a retry needs the documents picked again.
                        this._newVoucherDocList.Cleanup();
                        this._newVoucherDocList = null;
                    }
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Cannot upload more than {0} files.", 10));
                }
            }
            // For JI and IntercoVoucher types with vouchers in other companies, the parent
            // voucher's header documents are queued for copying to those vouchers. The returned
            // correlation id lets OnQueueResponseReceived report the result.
            if ((voucherType == EnumsHelper.GetKeyValue(JournalType.JI) || voucherType == EnumsHelper.GetKeyValue(JournalType.IntercoVoucher)) && detailLineVouchers != null && detailLineVouchers.Any())
            {
                CopyGLVoucherRequest request = new CopyGLVoucherRequest();
                request.CoyId = accountingCompanyId;
                request.VoucherNumber = voucherNumber;
                request.DestinationVouchers = detailLineVouchers;

                this.ReleaseCurrentCancelationToken();
                var tokenCopyDocs = this.CreateCurrentCancelationToken();
                this.AddIsBusy();
                try
                {
                    _correlationId = await this.VMService.DataService.SSFinanceAPI.CopyInterCoGLVoucherDocuments(request, tokenCopyDocs);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (!string.IsNullOrWhiteSpace(_correlationId))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "Copy header document request has been queued for processing.");
                }
            }
        }

        /// <summary>
        /// async void, called directly after a draft save and as a callback from the navigation
        /// service's save. It finds the parent voucher number, collects the other companies'
        /// vouchers for the document copy, updates the entity, uploads documents, broadcasts
        /// "Refresh" and shows the result dialog.
        /// </summary>
        private async void DisplayAlertAfterSave(List<InterCoGLVoucherResponse> result, bool isExport)
        {
            if (result != null && result.Any())
            {
                // The parent voucher number is the number in the result row whose company is the
                // parent company.
                var parentVoucherNo = result.Where(x => x.AccountingCompanyId == this.LastSelected.Entity.AccoutingCompanyDetails.CoyId).Select(x => x.VoucherNumber).FirstOrDefault().ToString();
                var parentCoyId = this.LastSelected.Entity.AccoutingCompanyDetails.CoyId;
                this._parentCoyId = this.LastSelected.Entity.AccoutingCompanyDetails.CoyId;
                var voucherType = _voucherType;
                // Every result row from a company other than the parent becomes a copy target for
                // the header documents.
                List<CopyGLVoucherRequest> copyGLVoucherRequests = new List<CopyGLVoucherRequest>();
                foreach (var voucherData in result)
                {
                    CopyGLVoucherRequest copyGLVoucherRequest = new CopyGLVoucherRequest();
                    if (voucherData.AccountingCompanyId != this.LastSelected.Entity.AccoutingCompanyDetails.CoyId)
                    {
                        copyGLVoucherRequest.CoyId = voucherData.AccountingCompanyId;
                        copyGLVoucherRequest.VoucherNumber = voucherData.VoucherNumber;
                        copyGLVoucherRequests.Add(copyGLVoucherRequest);
                    }
                }

                if (this.LastSelected != null)
                {
                    this._newVoucherNo = parentVoucherNo;
                    // savedData is reassigned to LastSelected.Entity at once, so the VoucherNo and
                    // CallingView changes below are made on the selected entity itself.
                    LedgerCustomEntity savedData = new LedgerCustomEntity();
                    savedData = this.LastSelected.Entity;
                    savedData.VoucherNo = parentVoucherNo;
                    EvraTo.Framework.Common.Model.DialogParameters dialogParameters = new EvraTo.Framework.Common.Model.DialogParameters();
                    // Status decides the message and the next view: Draft goes to
                    // RetrieveDraftVouchers, Pending to RetrievePendingApprovalVouchers, Posted to
                    // EditVoucher, Rejected to RejectedVoucher. Any other status, including
                    // Approved, shows "saved successfully" and goes to EditVoucher.
                    if (this._voucherStatus == GLVoucherStatus.Draft)
                    {
                        dialogParameters.Content = string.Format("Voucher Number {0} saved as draft successfully.", parentVoucherNo);
                        savedData.CallingView = MainGridMenu.RetrieveDraftVouchers;
                    }
                    else if (this._voucherStatus == GLVoucherStatus.Pending)
                    {
                        dialogParameters.Content = string.Format("Voucher Number {0} awaiting for Approval.", parentVoucherNo);
                        savedData.CallingView = MainGridMenu.RetrievePendingApprovalVouchers;
                    }
                    else if (this._voucherStatus == GLVoucherStatus.Posted)
                    {
                        dialogParameters.Content = string.Format("Voucher Number {0} approved successfully.", parentVoucherNo);
                        savedData.CallingView = MainGridMenu.EditVoucher;
                    }
                    else if (this._voucherStatus == GLVoucherStatus.Rejected)
                    {
                        dialogParameters.Content = string.Format("Voucher Number {0} rejected successfully.", parentVoucherNo);
                        savedData.CallingView = MainGridMenu.RejectedVoucher;
                    }
                    else
                    {
                        dialogParameters.Content = string.Format("Voucher Number {0} saved successfully.", parentVoucherNo);
                        savedData.CallingView = MainGridMenu.EditVoucher;
                    }

                    // Documents are uploaded and copied before the refresh broadcast and the
                    // dialog, so the refreshed lists can include them.
                    await SaveHeaderDocument(parentCoyId, parentVoucherNo, copyGLVoucherRequests, voucherType);

                    Messenger.Default.Send(true, "Refresh");
                    dialogParameters.Closed = (returnValue) =>
                    {
                        var extCloseMethis = false;

                        ClearNavigationContext();
                        // The CallingView read here is the value assigned above, because savedData
                        // is the selected entity. The tab closes on dismissal only when the
                        // context is clean, the save was not an export, and the combination
                        // matches. For example, a Rejected save has just set RejectedVoucher and
                        // therefore closes.
                        if (this.LastSelected != null && (this.LastSelected.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers && this._voucherStatus == GLVoucherStatus.Posted || this.LastSelected.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers && this._voucherStatus == GLVoucherStatus.Rejected
                            || this.LastSelected.Entity.CallingView == MainGridMenu.UndoJournalEntry || this.LastSelected.Entity.CallingView == MainGridMenu.RejectedVoucher))
                        {
                            if (this.NavigationContext != null && this.NavigationContext.IsDirty == false)
                            {
                                extCloseMethis = true;

                                if (isExport == false && this.NavigationContext != null)
                                {
                                    this.NavigationContext.Close();
                                }
                            }
                        }
                        // The action flags are reset again when the dialog closes, so a later save
                        // starts from a plain submit.
                        this._savingAsDraft = false;
                        this._savingAsApproved = false;
                        this._savingAsRejected = false;
                    };

                    // A draft goes back to the creator through the refresh callback, which can
                    // reopen it as a draft. Other statuses close the tab right away when it is
                    // clean and this is not an export.
                    if (this._voucherStatus == GLVoucherStatus.Draft)
                    {
                        if (this._refreshAfterSave != null)
                        {
                            this._refreshAfterSave(savedData);
                        }
                    }
                    else
                    {
                        if (isExport == false && this.NavigationContext != null && this.NavigationContext.IsDirty == false)
                        {
                            this.NavigationContext.Close();
                        }
                    }
                    this.VMService.DialogService.Alert(dialogParameters);
                }
            }
        }

        private void OnQueueResponseReceived(object sender, CustomQueueResponse queueResponse)
        {
            // Only the response matching the pending copy request is handled.
            if (queueResponse != null && string.Equals(queueResponse.ResponseId, this._correlationId))
            {
                var message = queueResponse.MessageContent;
                this.RemoveIsBusy();
                if (queueResponse.IsSuccess)
                {
                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        // Takes the 8 characters after the 15-character "Voucher Number " prefix.
                        // For example "Voucher Number AB123456 done" gives "AB123456".
                        int length = "Voucher Number ".Length;
                        string generatedRefNo = message.Substring(length, 8);
                        this.VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("Voucher Number {0} saved successfully.", generatedRefNo));
                    }
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, message);
                }
            }
        }

        #endregion

        /// <summary>
        /// Re-evaluates CanExecute for the commands already created. The line collection calls this
        /// through its callback after edits.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            if (this._saveAsDraftCommand != null)
            {
                this._saveAsDraftCommand.RaiseCanExecuteChanged();
            }

            if (this._cancelCommand != null)
            {
                this._cancelCommand.RaiseCanExecuteChanged();
            }

            if (this._addVoucherDocumentCommand != null)
            {
                this._addVoucherDocumentCommand.RaiseCanExecuteChanged();
            }

            if (this._showSummaryCommand != null)
            {
                this._showSummaryCommand.RaiseCanExecuteChanged();
            }

            if (this._exportCommand != null)
            {
                this._exportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Builds the save or summary request for the parent company. The voucher number comes from
        /// the first line's GltVoucher, so callers must pass at least one line. Save and
        /// ShowSummary both ensure that. With null arguments it returns an empty request.
        /// </summary>
        private IntercoGeneralLedgerVoucherRequest GetTransactionLines(GeneralLedgerInterCompanyCollectionViewModel dataEntry, AccCompanyDetail accoutingCompanyDetails, bool showSummary)
        {
            IntercoGeneralLedgerVoucherRequest request = new IntercoGeneralLedgerVoucherRequest();
            if (dataEntry != null && accoutingCompanyDetails != null)
            {
                request.ParentCoyId = accoutingCompanyDetails.CoyId;
                request.ParentCoyName = accoutingCompanyDetails.CoyName;
                var voucherType = this._voucherType;
                request.VoucherType = voucherType;
                request.VoucherNumber = !string.IsNullOrEmpty(dataEntry[0].GltVoucher) ? dataEntry[0].GltVoucher : null;
                List<GeneralLedgerIntercoVoucherDetail> transactionDetails = new List<GeneralLedgerIntercoVoucherDetail>();
                int recordNo = 1;
                // Summary mode expands every line into four postings: the parent entry, the parent
                // balancing entry, the other company's main inter-company entry and its balancing
                // entry. IntercoVoucher and ADJ types add a reversing ADJ row after each one,
                // giving eight rows per line.
                if (showSummary == true)
                {
                    foreach (var item in dataEntry)
                    {
                        // Parent company
                        var parentCoydetails = new GeneralLedgerIntercoVoucherDetail();
                        {
                            // Parent row: the account code and type come from the debit account
                            // when it has an id, otherwise from the credit account. It takes the
                            // next running record number.
                            parentCoydetails.AccountingCompanyId = accoutingCompanyDetails.CoyId;
                            parentCoydetails.AccountingCompanyName = accoutingCompanyDetails.CoyName;
                            parentCoydetails.VoucherJournalType = voucherType;
                            parentCoydetails.Amount = item.Amount;
                            parentCoydetails.AmountBase = item.FuncAmount;
                            parentCoydetails.TransactionDate = item.TransactionDate;
                            parentCoydetails.DebitAccount = item.DebitAccount;
                            parentCoydetails.CreditAccount = item.CreditAccount;
                            parentCoydetails.Remarks = item.Remarks;
                            parentCoydetails.AccountCode = (item.DebitAccount != null && !string.IsNullOrEmpty(item.DebitAccount.AccountId)) ? item.DebitAccount.AccountId : item.CreditAccount.AccountId;
                            parentCoydetails.TransactionType = (item.DebitAccount != null && !string.IsNullOrEmpty(item.DebitAccount.AccountId)) ? "Debit" : "Credit";
                            parentCoydetails.BaseCurrencyId = accoutingCompanyDetails.CoyCurr;
                            parentCoydetails.RecordNo = recordNo;
                            recordNo = recordNo + 1;
                        }
                        transactionDetails.Add(parentCoydetails);

                        if (voucherType == EnumsHelper.GetKeyValue(JournalType.IntercoVoucher) || voucherType == EnumsHelper.GetKeyValue(JournalType.ADJ))
                        {
                            // Reversing row: same amounts and account, sides swapped, dated the
                            // next day, typed ADJ, with the original row's record number. For
                            // example, a debit to account A of 100 on day D reverses as a credit
                            // to A on D+1.
                            var reverseEntryDetailsForParentCoy = new GeneralLedgerIntercoVoucherDetail();
                            reverseEntryDetailsForParentCoy.AccountingCompanyId = accoutingCompanyDetails.CoyId;
                            reverseEntryDetailsForParentCoy.AccountingCompanyName = accoutingCompanyDetails.CoyName;
                            reverseEntryDetailsForParentCoy.VoucherJournalType = EnumsHelper.GetKeyValue(JournalType.ADJ);
                            reverseEntryDetailsForParentCoy.Amount = item.Amount;
                            reverseEntryDetailsForParentCoy.AmountBase = item.FuncAmount;
                            reverseEntryDetailsForParentCoy.TransactionDate = item.TransactionDate.Value.AddDays(1);
                            bool isReverseJournal = parentCoydetails.DebitAccount != null && !string.IsNullOrEmpty(parentCoydetails.DebitAccount.AccountId);
                            reverseEntryDetailsForParentCoy.DebitAccount = isReverseJournal ? null : parentCoydetails.CreditAccount;
                            reverseEntryDetailsForParentCoy.CreditAccount = isReverseJournal ? parentCoydetails.DebitAccount : null;
                            reverseEntryDetailsForParentCoy.Remarks = parentCoydetails.Remarks;
                            reverseEntryDetailsForParentCoy.AccountCode = (reverseEntryDetailsForParentCoy.DebitAccount != null && !string.IsNullOrEmpty(reverseEntryDetailsForParentCoy.DebitAccount.AccountId)) ? reverseEntryDetailsForParentCoy.DebitAccount.AccountId : reverseEntryDetailsForParentCoy.CreditAccount.AccountId;
                            reverseEntryDetailsForParentCoy.TransactionType = (reverseEntryDetailsForParentCoy.DebitAccount != null && !string.IsNullOrEmpty(reverseEntryDetailsForParentCoy.DebitAccount.AccountId)) ? "Debit" : "Credit";
                            reverseEntryDetailsForParentCoy.BaseCurrencyId = accoutingCompanyDetails.CoyCurr;
                            reverseEntryDetailsForParentCoy.RecordNo = parentCoydetails.RecordNo;
                            transactionDetails.Add(reverseEntryDetailsForParentCoy);
                        }

                        // Parent Company balancing entry
                        var balCoydetails = new GeneralLedgerIntercoVoucherDetail();
                        {
                            balCoydetails.AccountingCompanyId = accoutingCompanyDetails.CoyId;
                            balCoydetails.AccountingCompanyName = accoutingCompanyDetails.CoyName;
                            balCoydetails.VoucherJournalType = voucherType;
                            balCoydetails.Amount = item.Amount;
                            balCoydetails.AmountBase = item.FuncAmount;
                            balCoydetails.TransactionDate = item.TransactionDate;
                            var isBalAcc = (item.DebitAccount != null && !string.IsNullOrEmpty(item.DebitAccount.AccountId));
                            balCoydetails.DebitAccount = isBalAcc ? null : new GeneralLedgerVoucherAccount() { AccountId = item.BalancingInterCo, AccountDescription = item.BalancingInterCoDesc, Auxiliary = new AuxiliaryDetail() };
                            balCoydetails.CreditAccount = isBalAcc ? new GeneralLedgerVoucherAccount() { AccountId = item.BalancingInterCo, AccountDescription = item.BalancingInterCoDesc, Auxiliary = new AuxiliaryDetail() } : null;
                            balCoydetails.Remarks = (balCoydetails.DebitAccount != null && !string.IsNullOrEmpty(balCoydetails.DebitAccount.AccountDescription)) ? balCoydetails.DebitAccount.AccountDescription : balCoydetails.CreditAccount.AccountDescription;
                            balCoydetails.AccountCode = !isBalAcc ? balCoydetails.DebitAccount.AccountId : balCoydetails.CreditAccount.AccountId;
                            balCoydetails.TransactionType = !isBalAcc ? "Debit" : "Credit";
                            balCoydetails.BaseCurrencyId = accoutingCompanyDetails.CoyCurr;
                            balCoydetails.RecordNo = recordNo;
                            recordNo = recordNo + 1;
                        }
                        transactionDetails.Add(balCoydetails);

                        if (voucherType == EnumsHelper.GetKeyValue(JournalType.IntercoVoucher) || voucherType == EnumsHelper.GetKeyValue(JournalType.ADJ))
                        {
                            var reverseEntryDetailsForBalCoy = new GeneralLedgerIntercoVoucherDetail();
                            reverseEntryDetailsForBalCoy.AccountingCompanyId = accoutingCompanyDetails.CoyId;
                            reverseEntryDetailsForBalCoy.AccountingCompanyName = accoutingCompanyDetails.CoyName;
                            reverseEntryDetailsForBalCoy.VoucherJournalType = EnumsHelper.GetKeyValue(JournalType.ADJ);
                            reverseEntryDetailsForBalCoy.Amount = item.Amount;
                            reverseEntryDetailsForBalCoy.AmountBase = item.FuncAmount;
                            reverseEntryDetailsForBalCoy.TransactionDate = item.TransactionDate.Value.AddDays(1);
                            bool isReverseJournal = balCoydetails.DebitAccount != null && !string.IsNullOrEmpty(balCoydetails.DebitAccount.AccountId);
                            reverseEntryDetailsForBalCoy.DebitAccount = isReverseJournal ? null : balCoydetails.CreditAccount;
                            reverseEntryDetailsForBalCoy.CreditAccount = isReverseJournal ? balCoydetails.DebitAccount : null;
                            reverseEntryDetailsForBalCoy.Remarks = (reverseEntryDetailsForBalCoy.DebitAccount != null && !string.IsNullOrEmpty(reverseEntryDetailsForBalCoy.DebitAccount.AccountDescription)) ? reverseEntryDetailsForBalCoy.DebitAccount.AccountDescription : reverseEntryDetailsForBalCoy.CreditAccount.AccountDescription;
                            reverseEntryDetailsForBalCoy.AccountCode = (reverseEntryDetailsForBalCoy.DebitAccount != null && !string.IsNullOrEmpty(reverseEntryDetailsForBalCoy.DebitAccount.AccountId)) ? reverseEntryDetailsForBalCoy.DebitAccount.AccountId : reverseEntryDetailsForBalCoy.CreditAccount.AccountId;
                            reverseEntryDetailsForBalCoy.TransactionType = (reverseEntryDetailsForBalCoy.DebitAccount != null && !string.IsNullOrEmpty(reverseEntryDetailsForBalCoy.DebitAccount.AccountId)) ? "Debit" : "Credit";
                            reverseEntryDetailsForBalCoy.BaseCurrencyId = accoutingCompanyDetails.CoyCurr;
                            reverseEntryDetailsForBalCoy.RecordNo = balCoydetails.RecordNo;
                            transactionDetails.Add(reverseEntryDetailsForBalCoy);
                        }

                        // Vessel Company Interco Account
                        var intCoCoydetails = new GeneralLedgerIntercoVoucherDetail();
                        {
                            // The other company's row is booked under the line's inter-company
                            // company, on the main inter-company account, on the same side as the
                            // parent entry. Its record number is fixed at 1, and the base currency
                            // is still the parent's.
                            intCoCoydetails.AccountingCompanyId = item.InterCoCoyId;
                            intCoCoydetails.AccountingCompanyName = item.IntercoCoyName;
                            intCoCoydetails.VoucherJournalType = voucherType;
                            intCoCoydetails.Amount = item.Amount;
                            intCoCoydetails.AmountBase = item.FuncAmount;
                            intCoCoydetails.TransactionDate = item.TransactionDate;
                            bool isMainedit = item.DebitAccount != null && !string.IsNullOrEmpty(item.DebitAccount.AccountId);
                            intCoCoydetails.DebitAccount = isMainedit ? new GeneralLedgerVoucherAccount() { AccountId = _mainInterCoAccount, AccountDescription = _mainInterCoAccountDesc, Auxiliary = new AuxiliaryDetail() } : null;
                            intCoCoydetails.CreditAccount = isMainedit ? null : new GeneralLedgerVoucherAccount() { AccountId = _mainInterCoAccount, AccountDescription = _mainInterCoAccountDesc, Auxiliary = new AuxiliaryDetail() };
                            intCoCoydetails.Remarks = (intCoCoydetails.DebitAccount != null && !string.IsNullOrEmpty(intCoCoydetails.DebitAccount.AccountDescription)) ? intCoCoydetails.DebitAccount.AccountDescription : intCoCoydetails.CreditAccount.AccountDescription;
                            intCoCoydetails.AccountCode = isMainedit ? intCoCoydetails.DebitAccount.AccountId : intCoCoydetails.CreditAccount.AccountId;
                            intCoCoydetails.TransactionType = isMainedit ? "Debit" : "Credit";
                            intCoCoydetails.BaseCurrencyId = accoutingCompanyDetails.CoyCurr;
                            intCoCoydetails.RecordNo = 1;
                        }
                        transactionDetails.Add(intCoCoydetails);

                        if (voucherType == EnumsHelper.GetKeyValue(JournalType.IntercoVoucher) || voucherType == EnumsHelper.GetKeyValue(JournalType.ADJ))
                        {
                            var reverseEntryDetailsForMainInterCo = new GeneralLedgerIntercoVoucherDetail();
                            reverseEntryDetailsForMainInterCo.AccountingCompanyId = item.InterCoCoyId;
                            reverseEntryDetailsForMainInterCo.AccountingCompanyName = item.IntercoCoyName;
                            reverseEntryDetailsForMainInterCo.VoucherJournalType = EnumsHelper.GetKeyValue(JournalType.ADJ);
                            reverseEntryDetailsForMainInterCo.Amount = item.Amount;
                            reverseEntryDetailsForMainInterCo.AmountBase = item.FuncAmount;
                            reverseEntryDetailsForMainInterCo.TransactionDate = item.TransactionDate.Value.AddDays(1);
                            bool isReverseJournal = intCoCoydetails.DebitAccount != null && !string.IsNullOrEmpty(intCoCoydetails.DebitAccount.AccountId);
                            reverseEntryDetailsForMainInterCo.DebitAccount = isReverseJournal ? null : intCoCoydetails.CreditAccount;
                            reverseEntryDetailsForMainInterCo.CreditAccount = isReverseJournal ? intCoCoydetails.DebitAccount : null;
                            reverseEntryDetailsForMainInterCo.Remarks = (reverseEntryDetailsForMainInterCo.DebitAccount != null && !string.IsNullOrEmpty(reverseEntryDetailsForMainInterCo.DebitAccount.AccountDescription)) ? reverseEntryDetailsForMainInterCo.DebitAccount.AccountDescription : reverseEntryDetailsForMainInterCo.CreditAccount.AccountDescription;
                            reverseEntryDetailsForMainInterCo.AccountCode = (reverseEntryDetailsForMainInterCo.DebitAccount != null && !string.IsNullOrEmpty(reverseEntryDetailsForMainInterCo.DebitAccount.AccountId)) ? reverseEntryDetailsForMainInterCo.DebitAccount.AccountId : reverseEntryDetailsForMainInterCo.CreditAccount.AccountId;
                            reverseEntryDetailsForMainInterCo.TransactionType = (reverseEntryDetailsForMainInterCo.DebitAccount != null && !string.IsNullOrEmpty(reverseEntryDetailsForMainInterCo.DebitAccount.AccountId)) ? "Debit" : "Credit";
                            reverseEntryDetailsForMainInterCo.BaseCurrencyId = accoutingCompanyDetails.CoyCurr;
                            reverseEntryDetailsForMainInterCo.RecordNo = intCoCoydetails.RecordNo;
                            transactionDetails.Add(reverseEntryDetailsForMainInterCo);
                        }

                        // Vessel Company Interco Balancing Entry
                        var intCoBalCoydetails = new GeneralLedgerIntercoVoucherDetail();
                        {
                            // The other company's balancing row posts the line's inter-company
                            // account on the opposite side, with record number fixed at 2.
                            intCoBalCoydetails.AccountingCompanyId = item.InterCoCoyId;
                            intCoBalCoydetails.AccountingCompanyName = item.IntercoCoyName;
                            intCoBalCoydetails.VoucherJournalType = voucherType;
                            intCoBalCoydetails.Amount = item.Amount;
                            intCoBalCoydetails.AmountBase = item.FuncAmount;
                            intCoBalCoydetails.TransactionDate = item.TransactionDate;
                            var isIntCoAcc = (item.DebitAccount != null && !string.IsNullOrEmpty(item.DebitAccount.AccountId));
                            intCoBalCoydetails.DebitAccount = isIntCoAcc ? null : item.InterCoAccount;
                            intCoBalCoydetails.CreditAccount = isIntCoAcc ? item.InterCoAccount : null;
                            intCoBalCoydetails.Remarks = (intCoBalCoydetails.DebitAccount != null && !string.IsNullOrEmpty(intCoBalCoydetails.DebitAccount.AccountDescription)) ? intCoBalCoydetails.DebitAccount.AccountDescription : intCoBalCoydetails.CreditAccount.AccountDescription;
                            intCoBalCoydetails.AccountCode = !isIntCoAcc ? intCoBalCoydetails.DebitAccount.AccountId : intCoBalCoydetails.CreditAccount.AccountId;
                            intCoBalCoydetails.TransactionType = !isIntCoAcc ? "Debit" : "Credit";
                            intCoBalCoydetails.BaseCurrencyId = accoutingCompanyDetails.CoyCurr;
                            intCoBalCoydetails.RecordNo = 2;
                        }
                        transactionDetails.Add(intCoBalCoydetails);

                        if (voucherType == EnumsHelper.GetKeyValue(JournalType.IntercoVoucher) || voucherType == EnumsHelper.GetKeyValue(JournalType.ADJ))
                        {
                            var reverseEntryDetailsForInterCoBal = new GeneralLedgerIntercoVoucherDetail();
                            reverseEntryDetailsForInterCoBal.AccountingCompanyId = item.InterCoCoyId;
                            reverseEntryDetailsForInterCoBal.AccountingCompanyName = item.IntercoCoyName;
                            reverseEntryDetailsForInterCoBal.VoucherJournalType = EnumsHelper.GetKeyValue(JournalType.ADJ);
                            reverseEntryDetailsForInterCoBal.Amount = item.Amount;
                            reverseEntryDetailsForInterCoBal.AmountBase = item.FuncAmount;
                            reverseEntryDetailsForInterCoBal.TransactionDate = item.TransactionDate.Value.AddDays(1);
                            bool isReverseJournal = intCoBalCoydetails.DebitAccount != null && !string.IsNullOrEmpty(intCoBalCoydetails.DebitAccount.AccountId);
                            reverseEntryDetailsForInterCoBal.DebitAccount = isReverseJournal ? null : intCoBalCoydetails.CreditAccount;
                            reverseEntryDetailsForInterCoBal.CreditAccount = isReverseJournal ? intCoBalCoydetails.DebitAccount : null;
                            reverseEntryDetailsForInterCoBal.Remarks = (reverseEntryDetailsForInterCoBal.DebitAccount != null && !string.IsNullOrEmpty(reverseEntryDetailsForInterCoBal.DebitAccount.AccountDescription)) ? reverseEntryDetailsForInterCoBal.DebitAccount.AccountDescription : reverseEntryDetailsForInterCoBal.CreditAccount.AccountDescription;
                            reverseEntryDetailsForInterCoBal.AccountCode = (reverseEntryDetailsForInterCoBal.DebitAccount != null && !string.IsNullOrEmpty(reverseEntryDetailsForInterCoBal.DebitAccount.AccountId)) ? reverseEntryDetailsForInterCoBal.DebitAccount.AccountId : reverseEntryDetailsForInterCoBal.CreditAccount.AccountId;
                            reverseEntryDetailsForInterCoBal.TransactionType = (reverseEntryDetailsForInterCoBal.DebitAccount != null && !string.IsNullOrEmpty(reverseEntryDetailsForInterCoBal.DebitAccount.AccountId)) ? "Debit" : "Credit";
                            reverseEntryDetailsForInterCoBal.BaseCurrencyId = accoutingCompanyDetails.CoyCurr;
                            reverseEntryDetailsForInterCoBal.RecordNo = intCoCoydetails.RecordNo;
                            transactionDetails.Add(reverseEntryDetailsForInterCoBal);
                        }
                    }
                    request.TransactionDetails = transactionDetails;
                }
                else
                {
                    // Save mode sends one row per line, then one row per deleted line that has a
                    // GeiId, marked IsDeleted. Record numbers run on across both groups: three
                    // lines and one deleted saved line give records 1 to 4, the fourth deleted.
                    foreach (var item in dataEntry)
                    {
                        var tr = TransactionLine(item, accoutingCompanyDetails);
                        tr.VoucherJournalType = voucherType;
                        tr.RecordNo = recordNo;

                        recordNo++;
                        transactionDetails.Add(tr);
                    }

                    if (dataEntry.DeletedList != null && dataEntry.DeletedList.Any())
                    {
                        // Deleted lines without a GeiId were never saved, so they are left out.
                        foreach (var item in dataEntry.DeletedList.Where(x => !string.IsNullOrEmpty(x.GeiId)))
                        {
                            var tr = TransactionLine(item, accoutingCompanyDetails);
                            tr.VoucherJournalType = voucherType;
                            tr.RecordNo = recordNo;
                            tr.IsDeleted = true;

                            recordNo++;
                            transactionDetails.Add(tr);
                        }
                    }

                    request.TransactionDetails = transactionDetails;
                }
            }

            return request;
        }

        /// <summary>
        /// Copies a line into a detail row for the parent company. The debit account wins for
        /// AccountCode, AccountId, AccountName and TransactionType whenever it has a value.
        /// Otherwise the credit account is used.
        /// </summary>
        private GeneralLedgerIntercoVoucherDetail TransactionLine(GeneralLedgerInterCoAddEditViewModel item, AccCompanyDetail accoutingCompanyDetails)
        {
            var transaction = new GeneralLedgerIntercoVoucherDetail();
            transaction.DebitAccount = item.DebitAccount;
            transaction.CreditAccount = item.CreditAccount;
            transaction.AccountCode = (item.DebitAccount != null && !string.IsNullOrEmpty(transaction.DebitAccount.AccountId)) ? transaction.DebitAccount.AccountId : transaction.CreditAccount.AccountId;
            transaction.TransactionType = (item.DebitAccount != null && !string.IsNullOrEmpty(transaction.DebitAccount.AccountId)) ? "Debit" : "Credit";
            transaction.AccountingCompanyId = accoutingCompanyDetails.CoyId;
            transaction.AccountingCompanyName = accoutingCompanyDetails.CoyName;
            transaction.BaseCurrencyId = accoutingCompanyDetails.CoyCurr;
            transaction.AccountId = (item.DebitAccount != null && !string.IsNullOrEmpty(item.DebitAccount.AccountId)) ? item.DebitAccount.AccountId : item.CreditAccount.AccountId;
            transaction.AccountName = (item.DebitAccount != null && !string.IsNullOrEmpty(item.DebitAccount.AccountDescription)) ? item.DebitAccount.AccountDescription : item.CreditAccount.AccountDescription;
            transaction.BalancingIntercoAccountId = item.BalancingInterCo;
            transaction.BalancingIntercoAccountName = item.BalancingInterCoDesc;
            // Every row carries the company's main inter-company account loaded by GetAutoAccount.
            transaction.MainIntercoAccountId = _mainInterCoAccount;
            transaction.MainIntercoAccountName = _mainInterCoAccountDesc;
            // The inter-company account id and name become null when the line has none.
            transaction.IntercoAccountId = (item.InterCoAccount != null && !string.IsNullOrEmpty(item.InterCoAccount.AccountId)) ? item.InterCoAccount.AccountId : null;
            transaction.IntercoAccountName = (item.InterCoAccount != null && !string.IsNullOrEmpty(item.InterCoAccount.AccountDescription)) ? item.InterCoAccount.AccountDescription : null;
            transaction.IntercoCoyId = item.InterCoCoyId;
            transaction.IntercoCoyName = item.IntercoCoyName;
            transaction.VoucherJournalType = item.VoucherJournalType;

            transaction.GeiId = item.GeiId;
            transaction.GltId = item.GltId;
            transaction.GltStatus = item.GltStatus;
            transaction.GltVoucher = item.GltVoucher;
            transaction.InterCoGltId = item.InterCoGltId;
            transaction.Amount = item.Amount;
            transaction.AmountBase = item.FuncAmount;
            transaction.AmountEuro = item.AmountEuro;
            transaction.AmountUSD = item.AmountUsd;
            transaction.AmountLocal = item.AmountLocal;
            transaction.Reference = item.Reference;
            transaction.TransactionDate = item.TransactionDate;
            transaction.CurrencyId = item.CurrencyId;
            transaction.Remarks = item.Remarks;

            return transaction;
        }

        private bool CanShowSummary()
        {
            // The summary needs at least one line and no line still being edited.
            return this.DataEntry != null && this.DataEntry.Any() && !this.DataEntry.IsInEditMode;
        }

        /// <summary>
        /// Shows the expanded postings in a dialog. Nothing is saved from here.
        /// </summary>
        private void ShowSummary()
        {
            if (this.DataEntry != null && this.LastSelected != null && this.LastSelected.Entity != null && this.LastSelected.Entity.AccoutingCompanyDetails != null)
            {
                var request = GetTransactionLines(this.DataEntry, this.LastSelected.Entity.AccoutingCompanyDetails, true);
                this.VMService.ModuleNavigationService.Ledger.ShowIntercoVouchersSummaryDailogView(this.NavigationContext, request);
            }
        }

        /// <summary>
        /// Same type and editability rules as Save, but it always needs unsaved changes and ignores
        /// the current status.
        /// </summary>
        private bool CanSaveAsDraft()
        {
            if (this.Parameter != null && this.Parameter.Entity != null && this.Parameter.Entity.EnableEdit)
            {
                if (!string.IsNullOrEmpty(this._voucherType) && (this._voucherType == EnumsHelper.GetKeyValue(JournalType.JI) || this._voucherType == EnumsHelper.GetKeyValue(JournalType.IntercoVoucher)))
                {
                    return this.NavigationContext != null && this.NavigationContext.IsDirty && this.DataEntry != null && this.DataEntry.Any() && !this.DataEntry.IsAddnew;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Validates first, then forces Draft on the voucher and the current status and sets
        /// _savingAsDraft. Save then takes the direct draft path and validates again.
        /// </summary>
        public async Task SaveAsDraft()
        {
            if (this.Validate() && this.ValidateJournal())
            {
                this.LastSelected.VoucherStatus = GLVoucherStatus.Draft;
                this._currentStatus = GLVoucherStatus.Draft;
                this._savingAsDraft = true;
                await Save();
            }
        }

        /// <summary>
        /// Approval is needed only when the global setting is on and the company's CoyReqApproval
        /// is true. A cancelled call or a null result counts as not required.
        /// </summary>
        private async Task<bool> GetIsApprovalRequired()
        {
            AccCompanyDetail result = null;
            this.AddIsBusy();
            try
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                result = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccCompanySettingsById(this.LastSelected.AccountingCompanyID, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null)
            {
                return this.VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable && (result.CoyReqApproval.HasValue && result.CoyReqApproval.Value);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Works out the final status and hands the request to the navigation service. The approval
        /// query is skipped for Approve and Reject, where requiredApproval stays false.
        /// </summary>
        private async Task PassVoucherForSaving(IntercoGeneralLedgerVoucherRequest saveVoucherRequest, AccCompanyDetail accoutingCompanyDetails)
        {
            bool requiredApproval = false;
            int voucherDocumentCount = 0;
            if (!this._savingAsRejected && !this._savingAsApproved)
            {
                try
                {
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();
                    var result = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccCompanySettingsById(this.LastSelected.AccountingCompanyID, token);
                    if (result != null)
                    {
                        requiredApproval = this.VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable && (result.CoyReqApproval.HasValue && result.CoyReqApproval.Value);
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }

            // Checks the balance again, as Save does, before anything is sent.
            if (this.DataEntry.Summary.BaseBalance != 0)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, Messages.DebitAndCreditBalanceNotMatchingMessage);
                return;
            }

            // Attaches at header level
            if (!string.IsNullOrWhiteSpace(saveVoucherRequest.VoucherNumber))
            {
                // For an existing voucher, counts the voucher documents already uploaded under its
                // number. The new documents are added to this count further down.
                List<string> _cloudUploadStatus = new List<string>();
                _cloudUploadStatus.Add(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Document.CloudUploadStatus.SuccessfullyUploaded));
                CloudDocumentDetailsSearchRequest documentRequest = new CloudDocumentDetailsSearchRequest
                {
                    DocumentCategories = new List<string>() { EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.VoucherDocument) },
                    MatchedIdentifiers = new List<string>() { saveVoucherRequest.VoucherNumber },
                    CoyId = saveVoucherRequest.ParentCoyId,
                    CloudUploadStatus = Convert.ToInt16(_cloudUploadStatus.FirstOrDefault()),
                };
                this.ReleaseCurrentCancelationToken();
                var tokenDoc = this.CreateCurrentCancelationToken();
                try
                {
                    voucherDocumentCount = await this.VMService.DataService.SolmeLixDocumentServiceAPI.GetCloudDocumentCount(documentRequest, tokenDoc);
                }
                catch (OperationCanceledException)
                {
                }
            }

            // Status rules: a Draft becomes Pending or Approved depending on approval. A
            // non-Posted voucher needing approval and not being approved becomes Pending. Posted
            // with the approve flag stays Posted. Rejected with the reject flag stays Rejected.
            // The else branch handles a voucher with no current status.
            if (_currentStatus != null && !this._savingAsDraft)
            {
                if (this._currentStatus == GLVoucherStatus.Draft)
                {
                    this._voucherStatus = requiredApproval ? GLVoucherStatus.Pending : GLVoucherStatus.Approved;
                }
                else if ((this._currentStatus != GLVoucherStatus.Posted && !this._savingAsApproved) && requiredApproval)
                {
                    this._voucherStatus = GLVoucherStatus.Pending;
                }
                else if (this._currentStatus == GLVoucherStatus.Posted && this._savingAsApproved)
                {
                    this._voucherStatus = GLVoucherStatus.Posted;
                }
                else if (this._currentStatus == GLVoucherStatus.Rejected && this._savingAsRejected)
                {
                    this._voucherStatus = GLVoucherStatus.Rejected;
                }
                else if (this._currentStatus == GLVoucherStatus.Rejected && !this._savingAsRejected && requiredApproval)
                {
                    this._voucherStatus = GLVoucherStatus.Pending;
                }
            }
            else
            {
                // A new voucher becomes Pending when approval is needed, otherwise Approved.
                this._voucherStatus = requiredApproval ? GLVoucherStatus.Pending : GLVoucherStatus.Approved;
            }

            if (this._newVoucherDocList != null && this._newVoucherDocList.Any())
            {
                voucherDocumentCount += this._newVoucherDocList.Count;
            }

            if (saveVoucherRequest != null)
            {
                // The chosen status is written to the header and to every detail line.
                saveVoucherRequest.Status = EnumsHelper.GetKeyValue(this._voucherStatus.Value);
                saveVoucherRequest.TransactionDetails.ForEach(x => x.GltStatus = EnumsHelper.GetKeyValue(this._voucherStatus.Value));
            }
            // DisplayAlertAfterSave and ExportData go along as callbacks, and the navigation
            // service invokes them after the save.
            this.VMService.ModuleNavigationService.Ledger.SaveInterCoDataEntry(
                this.NavigationContext,
                saveVoucherRequest,
                accoutingCompanyDetails,
                voucherDocumentCount, this._voucherStatus,
                DisplayAlertAfterSave, ExportData);

            // The action flags are cleared once the handoff returns.
            this._savingAsDraft = false;
            this._savingAsApproved = false;
            this._savingAsRejected = false;
        }

        /// <summary>
        /// Approval refuses any unsaved line change, deletion or pending new row. Otherwise it
        /// marks the voucher Posted with the approve flag and runs the normal Save.
        /// </summary>
        public async Task Approve()
        {
            if (this.DataEntry != null && this.DataEntry.Any())
            {
                if ((this.DataEntry.Any(item => item.IsEntityChanged) || this.DataEntry.DeletedList.Any()) || this.DataEntry.IsAddnew) // Transaction changes
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.SaveVoucherChangesMessage);
                    return;
                }
                else
                {
                    this._currentStatus = GLVoucherStatus.Posted;
                    this._savingAsApproved = true;
                    await Save();
                }
            }
        }

        /// <summary>
        /// Same guard as Approve. It then marks the voucher Rejected with the reject flag, so
        /// PassVoucherForSaving keeps the Rejected status.
        /// </summary>
        public async Task Reject()
        {
            if (this.DataEntry != null && this.DataEntry.Any())
            {
                if ((this.DataEntry.Any(item => item.IsEntityChanged) || this.DataEntry.DeletedList.Any()) || this.DataEntry.IsAddnew) // Transaction changes
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.SaveVoucherChangesMessage);
                    return;
                }
                else
                {
                    this._currentStatus = GLVoucherStatus.Rejected;
                    this._savingAsRejected = true;
                    await Save();
                }
            }
        }

        /// <summary>
        /// Marks the lines, their account lookups, the collection, the pending documents and the
        /// navigation context as unchanged. This keeps a freshly loaded voucher from counting as
        /// edited.
        /// </summary>
        private void CleanupIsDirty()
        {
            if (this._dataEntry != null)
            {
                if (this._dataEntry.Any())
                {
                    this._dataEntry.ToList().ForEach(x =>
                    {
                        x.ClearIsDirty();

                        if (x.CreditAccountLookup != null)
                        {
                            x.CreditAccountLookup.ClearIsDirty();
                        }

                        if (x.DebitAccountLookup != null)
                        {
                            x.DebitAccountLookup.ClearIsDirty();
                        }

                        if (x.InterCoAccountLookup != null)
                        {
                            x.InterCoAccountLookup.ClearIsDirty();
                        }
                    });
                }
                this._dataEntry.ClearIsDirty();
            }

            if (this._newVoucherDocList != null)
            {
                if (this._newVoucherDocList.Any())
                {
                    this._newVoucherDocList.ToList().ForEach(x => x.ClearIsDirty());
                }
                this._newVoucherDocList.ClearIsDirty();
            }

            if (this.NavigationContext != null && this.NavigationContext.IsDirty)
            {
                this.NavigationContext.ClearIsDirty();
            }
        }

        /// <summary>
        /// Resets dirty and busy state. It closes the tab only after a non-draft status was chosen
        /// and no draft save is in progress. For example, a Pending submission closes the tab,
        /// while a draft save keeps it open.
        /// </summary>
        private void ClearNavigationContext()
        {
            if (this.NavigationContext != null)
            {
                this.ClearIsDirty();
                this.NavigationContext.ClearIsDirty();
                this.NavigationContext.ClearIsBusy();
                if (this._voucherStatus.HasValue && this._voucherStatus != GLVoucherStatus.Draft && !this._savingAsDraft)
                {
                    this.NavigationContext.Close();
                }
            }
        }

        /// <summary>
        /// Callback from the save flow. It records the export flag and exports at once when the
        /// flag is true.
        /// </summary>
        private void ExportData(bool isExport)
        {
            this._isExport = isExport;
            if (isExport)
            {
                ExportDataEntryList();
            }
        }
        /// <summary>
        /// async void wrapper so the command can start the export.
        /// </summary>
        private async void ExportDataEntryList()
        {
            await this.ExportDataEntryListAsync();
        }

        /// <summary>
        /// Switches to the grid's culture, builds the workbook in memory, hands it to the document
        /// download service, then restores the culture and opens the saved file.
        /// </summary>
        private async Task ExportDataEntryListAsync()
        {
            this.SetCulture();
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            string voucher = string.Empty;
            if (this._isExport)
            {
                voucher = this._newVoucherNo;
            }
            else
            {
                if (this.Parameter != null)
                {
                    voucher = this.Parameter.VoucherNumber;
                }
            }

            // Slashes and backslashes in the short date become dashes, so the date cannot act as a
            // path separator in the file name.
            var fileName = $"InterCompanyVoucher_{this._parentCoyId}_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}";

            Stream stream = new MemoryStream();

            Workbook workbook = CreateWorkbook(_dataGrid);
            formatProvider.Export(workbook, stream);
            // Rewinds the stream so the download service reads the workbook from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            var response = new EvraTo.Contracts.Custom.Document.ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // Adds the format provider's first supported extension to the file name.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            this.AddIsBusy();
            string path = null;
            try
            {
                path = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false});
            }
            finally
            {
                this.RemoveIsBusy();
                this.RestoreCulture();
            }
            if (!string.IsNullOrEmpty(path))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                // Opens the downloaded file with the program the shell links to its extension.
                System.Diagnostics.Process.Start(path);
            }
        }

        private void SetCulture()
        {
            // Needs _dataGrid to be set. It switches the thread culture only when the grid
            // respects its language and the culture differs, and keeps the old one for
            // RestoreCulture.
            if (_dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                culture = _dataGrid.Language.GetSpecificCulture();

                // switch culture
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // store current culture
                    this._cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        private void RestoreCulture()
        {
            // restore default culture
            if (this._cultureToRestore != null)
            {
                // Puts the saved culture back and forgets it, so a second call does nothing.
                Thread.CurrentThread.CurrentCulture = this._cultureToRestore;
                this._cultureToRestore = null;
            }
        }

        /// <summary>
        /// Exports the grid's bound columns in display order into one sheet: column formats first,
        /// then an optional header row, then the data rows.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();

            Worksheet worksheet = workbook.Worksheets.Add();

            // Turning off undo history avoids recording every cell change during the export.
            workbook.History.IsEnabled = false; // performance boost

            IList<GridViewBoundColumnBase> columnsToExport = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            // Removes the first column in display order. On an empty list it removes nothing.
            columnsToExport.Remove(columnsToExport.FirstOrDefault());

            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columnsToExport);

            // set format for column 
            this.SetFormatForColumn(worksheet, columnsToExport);

            int startRowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columnsToExport);
                // Tells AddDataRows that a header row is present, which moves the data one row
                // down.
                startRowIndex = 1; // the first row is the header
            }

            // Exports grid.Items, the items the grid holds.
            this.AddDataRows(workbook, worksheet, startRowIndex, 0, grid.Items, columnsToExport);

            return workbook;
        }

        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            var themableFontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                // Each column gets Arial, wrapping and 8pt text converted to pixels (8 / 0.75 ≈
                // 10.67), and mirrors the grid column's hidden state.
                worksheet.Columns[columnIndex].SetFontFamily(themableFontFamily);
                worksheet.Columns[columnIndex].SetIsWrapped(true);
                worksheet.Columns[columnIndex].SetFontSize(PointToPixelConverter(8.0));

                // hide column in excel if it's hidden in grid
                worksheet.Columns[columnIndex].SetHidden(!columns[columnIndex].IsVisible);

                // Left and Right alignments carry over. Every other alignment, Justify included,
                // becomes centred.
                var alignment = columns[columnIndex].TextAlignment;
                if (alignment == TextAlignment.Left)
                {
                    worksheet.Columns[columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (alignment == TextAlignment.Right)
                {
                    worksheet.Columns[columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }

        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // The group-descriptor count is overwritten with 0, so the headers always start at
            // column 0.
            numberOfGroupDescriptors = 0;
            int startColumnIndex = numberOfGroupDescriptors;
            // Row index 3 is set to 60pt (80 pixels), converted to pixels like the other heights.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));

            CellStyle style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                // Headers sit in row index 2, under the two-row title. A TextBlock header writes
                // its Text, and any other non-null header writes ToString().
                if (columns[columnIndex].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[2, startColumnIndex + columnIndex].SetValue(((System.Windows.Controls.TextBlock)columns[columnIndex].Header).Text);
                }
                else
                {
                    if (columns[columnIndex].Header != null)
                    {
                        worksheet.Cells[2, startColumnIndex + columnIndex].SetValue(columns[columnIndex].Header.ToString());
                    }
                }
                worksheet.Cells[2, startColumnIndex + columnIndex].SetStyleName("GridHeaderRowStyle");
            }
        }

        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Adds the data-row cell style, then writes the title and the rows.
            CellStyle style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridDataRowStyle(style);

            // The title cell spans rows 0 and 1 across all exported columns. It is bold, 16pt,
            // centred, with a white fill.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16.00);
            var coyId = string.Empty;
            // Non-Entities companies show CoyIdShortName, and Entities show CoyAndCoyNameDisplay.
            if (this.Parameter != null && this.Parameter.Entity != null && this.Parameter.Entity.AccoutingCompanyDetails != null && !string.IsNullOrWhiteSpace(this.Parameter.Entity.AccoutingCompanyDetails.CoyCoyType.ToString()) && this.Parameter.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entities)
            {
                coyId = this.Parameter.CoyIdShortName;
            }
            else
            {
                if (this.Parameter != null)
                {
                    coyId = this.Parameter.CoyAndCoyNameDisplay;
                }
            }
            // Title text is "{company} \n{voucher} - {type}", for example "C1 \nV1 - JT". After an
            // export-enabled save, the voucher part is the new voucher number.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(string.Format("{0} \n{1} - {2}", coyId, this._isExport ? this._newVoucherNo : this.Parameter != null ? this.Parameter.VoucherNumber : "", this.Parameter != null ? this.Parameter.VoucherType : ""));
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            var fill = new PatternFill(PatternType.Solid, System.Windows.Media.Colors.White, System.Windows.Media.Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);

            // Sets heights for items.Count + 3 rows: row 2, the header, gets 30pt and the rest
            // 20pt. Cells are written only while rowIndex is below the item count.
            for (int rowIndex = 0; rowIndex < items.Count + 3; rowIndex++)
            {
                if (rowIndex == 2)
                {
                    worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }
                // The rowIndex test stops the cell loop for the extra rows added only for height.
                for (int columnIndex = 0; rowIndex < items.Count && columnIndex < columns.Count; columnIndex++)
                {
                    var item = items[rowIndex];
                    object cellValue = columns[columnIndex].GetValueForItem(item);
                    // Dates are written as short-date text without the time.
                    if (cellValue != null && cellValue is DateTime)
                    {
                        cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                    }

                    // Decimals are rounded to 2 places and written as numbers with a "#,##0.00"
                    // format. For example 1234.567 becomes 1234.57 and shows as "1,234.57".
                    if (cellValue != null && cellValue is decimal)
                    {
                        cellValue = decimal.Round((decimal)cellValue, 2);
                    }

                    // Item rows start two rows below startRowIndex. With a header, startRowIndex
                    // is 1, so item 0 lands on row 3, just under the header on row 2.
                    int currentRowIndex = startRowIndex + rowIndex + 2;
                    int currentColumnIndex = startColumnIndex + columnIndex;

                    if (cellValue != null && cellValue is decimal)
                    {
                        double s = 0.00;
                        s = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[currentRowIndex, currentColumnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[currentRowIndex, currentColumnIndex].SetValue(s);
                    }
                    else
                    {
                        var currencySymbol = "";
                        worksheet.Cells[currentRowIndex, currentColumnIndex].SetValue(cellValue != null ? Regex.Replace(cellValue.ToString(), currencySymbol, "", RegexOptions.Compiled) : null);
                    }
                    worksheet.Cells[currentRowIndex, currentColumnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        private static double PointToPixelConverter(double point)
        {
            // Converts points to pixels at 96 DPI. One point is 1/72 inch and one pixel is 1/96
            // inch, so pixels = points / 0.75, and 60pt becomes 80px.
            return point / 0.75;
        }


        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Unregisters the messenger and queue handlers added in the constructor. Without this,
            // both sources keep calling into and holding this instance.
            Messenger.Default.Unregister<SpecialisedObservableCollection<LedgerCloudDocumentWrapper>>(this,
                "HeaderDocumentToken", SetDocumentForNewVoucher);
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= OnQueueResponseReceived;
            // Cleans up the owned voucher context and line collection and drops references to
            // them.
            if (this._lastSelected != null)
            {
                this._lastSelected.Cleanup();
                this._lastSelected = null;
            }

            if (this._dataEntry != null)
            {
                this._dataEntry.Cleanup();
                this._dataEntry = null;
            }

            if (this._isBusyStatusChanged != null)
            {
                this._isBusyStatusChanged = null;
            }

            // Destroy the relay commands
            this._saveCommand = null;
            // Drops the cached commands, so a later access would create new ones. The static
            // _dataGrid is not cleared here.
            this._saveAsDraftCommand = null;
            this._cancelCommand = null;
            this._addVoucherDocumentCommand = null;
            this._showSummaryCommand = null;
            this._exportCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}

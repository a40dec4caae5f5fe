/*
 * Spreads one invoice line's amount over a chosen date range as month-by-month journal rows, then
 * posts them as consolidated prepayment vouchers with an optional supporting document.
 * RefreshAsync reads the navigation parameters and loads the accounting company, the invoice's
 * auxiliary codes, the HFM details and the allowed file extensions at the same time, then builds
 * the seven auxiliary lookups. Picking a PL account loads the auxiliaries that account needs.
 * ViewCommand validates the dates and fills JournalCollection, and SaveCommand works only after
 * that and only while dates and account are unchanged. Documents chosen in the picker come back
 * through Messenger, are merged into one PDF and previewed, and are uploaded during save before
 * the vouchers are generated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Spire.Pdf;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using System.IO;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;

using MessageType = EvraTo.Framework.Common.Model.MessageType;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PrepaymentConsolidated
{
    public class GenerateConsolidatedPrepaymentVoucherDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Messenger token of the opener, read from the "ParentId" parameter; SaveAsync sends the
        /// company id to it after a successful save.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Set when StartDate, EndDate or the PL account changes and cleared by
        /// GenerateJournalVouchers. Save refuses to post while it is true, so the journal rows
        /// always match the current parameters.
        /// </summary>
        private bool _isPrepaymentParameterModified;
        /// <summary>
        /// Becomes true the first time journal rows are generated and gates SaveCommand through
        /// CanSave; no code in this class sets it back to false.
        /// </summary>
        private bool _isClickedOnView;
        /// <summary>
        /// Switches validation between phases. ViewJournalDetails sets it false, so the account and
        /// date rules apply and the auxiliary rules pass. Save sets it true, so the auxiliary rules
        /// apply and the account and date rules return empty.
        /// </summary>
        private bool _isAuxCodeTobeValidated;
        /// <summary>
        /// Auxiliary codes already on the invoice line, keyed by LookupCode. GetAuxDetail(false)
        /// reads them for the voucher side that posts to the invoice line's own account.
        /// </summary>
        private List<Lookup> _invoiceAuxDetail;
        /// <summary>
        /// Invoice line given by the caller. It supplies amount, currency, posted date, account
        /// code and the identifiers sent with the save request.
        /// </summary>
        private ConsolidatedPrepaymentLineDetailResponse _invoiceLineDetail;
        /// <summary>
        /// Copied from the accounting company; ValidateEndDate requires EndDate to be strictly
        /// later than it.
        /// </summary>
        private DateTime? _generalLedgerCutoffDate;
        private AccountingCompanyPreview _accountingCompany;
        private ChartDetailAccountLookupControlViewModel _accountCodeLookup;
        private DateTime? _startDate;
        private DateTime? _endDate;
        private DateTime? _postedDate;
        private int _numberOfMonths;
        private int _numberOfDays;
        /// <summary>
        /// One row per period built by GenerateJournalVouchers; each row becomes one voucher in
        /// SaveAsync.
        /// </summary>
        private SpecialisedObservableCollection<GeneralLedgerVoucherDetailViewModel> _journalCollection;
        private decimal? _invoiceAmount;
        private string _invoiceCurrency;
        private string _accountId;
        private bool _isAuxDetailVisible;
        public CompanyHFMAuxDetails _companyHFMAuxDetail;
        /// <summary>
        /// Sum of the rows' ActualAmount. SaveAsync posts only when this total, rounded to two
        /// places, equals the invoice amount.
        /// </summary>
        private decimal _monthlyTotal;
        private string _uploadInvoiceFileName;
        /// <summary>
        /// Files accepted from the latest drop. The list is emptied at the start of every drop, so
        /// earlier drops are not sent to the picker again.
        /// </summary>
        private List<Lookup> _draggedFiles;
        /// <summary>
        /// Allowed upload extensions, each with a display name and a maximum size in bytes. Used to
        /// build file-dialog filters and per-type size limits, and to pick the extension detail for
        /// the upload.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        /// <summary>
        /// Flags returned for the selected PL account that say which of the seven auxiliaries it
        /// requires; null when no account is selected or the lookup was cancelled.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;
        #endregion

        #region Public Properties
        public ChartDetailAccountLookupControlViewModel AccountCodeLookup
        {
            get
            {
                return _accountCodeLookup;
            }
            set
            {
                Set(() => AccountCodeLookup, ref _accountCodeLookup, value);
            }
        }

        /// <summary>
        /// Set returns true only on a real change, so assigning the same date again does not force
        /// the journals to be regenerated.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                if (Set(() => StartDate, ref _startDate, value))
                {
                    _isPrepaymentParameterModified = true;
                }
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                if (Set(() => EndDate, ref _endDate, value))
                {
                    _isPrepaymentParameterModified = true;
                }
            }
        }

        /// <summary>
        /// Taken from the invoice line. It is not a prepayment parameter, so changing it does not
        /// set the modified flag, yet generation and end-date validation both depend on it.
        /// </summary>
        public DateTime? PostedDate
        {
            get
            {
                return _postedDate;
            }
            set
            {
                Set(() => PostedDate, ref _postedDate, value);
            }
        }

        /// <summary>
        /// Count of rows produced by the last generation: one per calendar month from StartDate to
        /// EndDate, with months before the posted month folded into the first row.
        /// </summary>
        public int NumberOfMonths
        {
            get
            {
                return _numberOfMonths;
            }
            set
            {
                Set(() => NumberOfMonths, ref _numberOfMonths, value);
            }
        }

        /// <summary>
        /// Inclusive day count of the range, so a start and end on the same day would give 1.
        /// </summary>
        public int NumberOfDays
        {
            get
            {
                return _numberOfDays;
            }
            set
            {
                Set(() => NumberOfDays, ref _numberOfDays, value);
            }
        }

        public SpecialisedObservableCollection<GeneralLedgerVoucherDetailViewModel> JournalCollection
        {
            get
            {
                return _journalCollection;
            }
            set
            {
                Set(() => JournalCollection, ref _journalCollection, value);
            }
        }

        public decimal? InvoiceAmount
        {
            get
            {
                return _invoiceAmount;
            }
            set
            {
                Set(() => InvoiceAmount, ref _invoiceAmount, value);
            }
        }

        public string InvoiceCurrency
        {
            get
            {
                return _invoiceCurrency;
            }
            set
            {
                Set(() => InvoiceCurrency, ref _invoiceCurrency, value);
            }
        }

        public string AccountId
        {
            get
            {
                return _accountId;
            }
            set
            {
                Set(() => AccountId, ref _accountId, value);
            }
        }

        public bool IsAuxDetailVisible
        {
            get
            {
                return _isAuxDetailVisible;
            }
            set
            {
                Set(() => IsAuxDetailVisible, ref _isAuxDetailVisible, value);
            }
        }

        public CompanyHFMAuxDetails CompanyHFMAuxDetail
        {
            get
            {
                return _companyHFMAuxDetail;
            }
            set
            {
                Set(() => CompanyHFMAuxDetail, ref _companyHFMAuxDetail, value);
            }
        }

        public decimal MonthlyTotal
        {
            get
            {
                return _monthlyTotal;
            }

            set
            {
                Set(() => MonthlyTotal, ref _monthlyTotal, value);
            }
        }

        /// <summary>
        /// Read from global settings on every access. The matching validation rule is only
        /// registered if this is true when Initialise runs.
        /// </summary>
        public bool IsInvoiceDocumentMandatory
        {
            get
            {
                return VMService.ModuleService.GlobalSettings.IsInvoiceDocumentMandatory;
            }
        }

        /// <summary>
        /// Any new non-blank value opens the preview dialog. A blank value, such as the one
        /// RejectDocumentAction assigns when the preview is cancelled, skips the preview, so
        /// cancelling cannot reopen it. Every change marks the view model dirty and re-evaluates
        /// the commands.
        /// </summary>
        public string UploadInvoiceFileName
        {
            get
            {
                return _uploadInvoiceFileName;
            }
            set
            {
                if (Set(() => UploadInvoiceFileName, ref _uploadInvoiceFileName, value))
                {
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        OnInvoiceFileNameChanged();
                    }

                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Document id passed in by the caller. A non-blank value lets SaveAsync go on even when no
        /// new document is uploaded.
        /// </summary>
        public string DocumentAttached
        {
            get { return _documentAttached; }
            set { Set(() => DocumentAttached, ref _documentAttached, value); }
        }

        public bool IsUploadDocAccess
        {
            get { return _isUploadDocAccess; }
            set { Set(() => IsUploadDocAccess, ref _isUploadDocAccess, value); }
        }

        public ApplicableAccountAuxiliaries ApplicableAuxFlags
        {
            get
            {
                return _applicableAuxFlags;
            }
            set
            {
                Set(() => ApplicableAuxFlags, ref _applicableAuxFlags, value);
            }
        }
        #endregion
        /// <summary>
        /// The Messenger token contains this instance's ID, and the same ID is passed as ParentId
        /// to the document picker. Only lists sent for this dialog reach MergeDocument. Cleanup
        /// unregisters the same token and handler.
        /// </summary>
        public GenerateConsolidatedPrepaymentVoucherDialogViewModel()
            : base("Generate Voucher", "Generate Voucher", null)
        {
            Messenger.Default.Register<List<Lookup>>(
                this,
                $"{ID}AddNonPODocumentToken",
                MergeDocument);
        }
        /// <summary>
        /// The account lookup's filter is completed later: GetAccountingCompanyDetails adds the
        /// company's ChartHeaderId once the company is known. Validation rules are registered here
        /// once and read the current state each time they run.
        /// </summary>
        protected override void Initialise()
        {
            AccountCodeLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCode_SelectionChanged, "EntityPrepaymentAccountCode")
            {
                Filter = new ChartAccountDetailRequest()
                {
                    ChdPosting = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AccountType.Applicable),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsPOAccountsOnly = true
                }
            };

            AddValidationRules();
        }
        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt;. Missing keys leave the matching fields as
        /// they were. Any other parameter type skips all loading but still refreshes the document
        /// bindings and commands.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                string coyId = null;

                if (parameters.ContainsKey("AccountingCompanyId"))
                {
                    coyId = Convert.ToString(parameters["AccountingCompanyId"]);
                }

                if (parameters.ContainsKey("InvoiceLineDetail"))
                {
                    _invoiceLineDetail = parameters["InvoiceLineDetail"] as ConsolidatedPrepaymentLineDetailResponse;
                }

                if (parameters.ContainsKey("ParentId"))
                {
                    _parentId = Convert.ToString(parameters["ParentId"]);
                }

                if (parameters.ContainsKey("DocumentId"))
                {
                    DocumentAttached = Convert.ToString(parameters["DocumentId"]);
                    // Assigns the backing field rather than the property, so an existing document
                    // does not open the preview or mark the dialog dirty.
                    _uploadInvoiceFileName = _documentAttached;
                }

                // Cancels calls still running from an earlier refresh or account lookup before a
                // new token is issued. GetAuxCodeDetailsAsync and SaveAsync also share this
                // current token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // The four loads run at the same time. Each swallows OperationCanceledException,
                // so WhenAll still completes after a cancellation and the affected fields simply
                // stay as they were.
                await Task.WhenAll(
                    GetAccountingCompanyDetails(coyId, token),
                    GetInvoiceAuxDetailAsync(_invoiceLineDetail?.IndId, token),
                    GetCompanyHFMDetails(coyId, token),
                    GetAllowedExtension(token));

                // Rebuilt on every refresh with the company id so that auxiliary choices are
                // limited to that company.
                InitializeAllAuxCodeLookUp(coyId);

                IsUploadDocAccess = VMService.ModuleService.GetSecurityKey("Ledger", "1F1DD9CA-51BD-491D-92AF-C8C35BEBB4F0").Permission;

                // Amount, currency and posted date are copied to bindable properties only after
                // the loads finish; GenerateJournalVouchers and ValidateEndDate read them from
                // here.
                if (_invoiceLineDetail != null)
                {
                    InvoiceCurrency = _invoiceLineDetail.CurId;
                    InvoiceAmount = _invoiceLineDetail.InvoiceAmount;
                    PostedDate = _invoiceLineDetail.InhDatePost;
                }
            }
            // Raised by hand because RefreshAsync may have set _uploadInvoiceFileName directly,
            // which skips the setter's change notification.
            RaisePropertyChanged(() => IsInvoiceDocumentMandatory);
            RaisePropertyChanged(() => UploadInvoiceFileName);

            RaiseCommandChanges();
        }

      

        /// <summary>
        /// Loads the extension list used by the drop checks, the merge checks and the upload. After
        /// a cancellation the previous list is kept.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("SYST00000001", null, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private RelayCommand _viewCommand;
        /// <summary>
        /// Created on first access and always executable; the checks happen inside
        /// ViewJournalDetails.
        /// </summary>
        public RelayCommand ViewCommand => _viewCommand
            ?? (_viewCommand = new RelayCommand(ViewJournalDetails));

        private RelayCommand _saveCommand;
        /// <summary>
        /// Enabled only after journal rows have been generated once.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand
            ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #region AuxLookups
        /// <summary>
        /// Each of the seven auxiliary lookups below has a matching SelectedItem property.
        /// Selections reach those properties only through RaiseAuxilarySelectionChangeValueChanged,
        /// which drops any auxiliary the account does not use.
        /// </summary>
        private AuxiliaryListLookupControlViewModel _auxClaimsLookup;
        public AuxiliaryListLookupControlViewModel AuxClaimsLookup
        {
            get
            {
                return _auxClaimsLookup;
            }
            set
            {
                Set(() => AuxClaimsLookup, ref _auxClaimsLookup, value);
            }
        }

        private AuxiliaryListLookupControlViewModel _auxSeasonalLookup;
        public AuxiliaryListLookupControlViewModel AuxSeasonalLookup
        {
            get
            {
                return _auxSeasonalLookup;
            }
            set
            {
                Set(() => AuxSeasonalLookup, ref _auxSeasonalLookup, value);
            }
        }

        private AuxiliaryListLookupControlViewModel _auxNationalityLookup;
        public AuxiliaryListLookupControlViewModel AuxNationalityLookup
        {
            get
            {
                return _auxNationalityLookup;
            }
            set
            {
                Set(() => AuxNationalityLookup, ref _auxNationalityLookup, value);
            }
        }

        private AuxiliaryListLookupControlViewModel _auxRankLookup;
        public AuxiliaryListLookupControlViewModel AuxRankLookup
        {
            get
            {
                return _auxRankLookup;
            }
            set
            {
                Set(() => AuxRankLookup, ref _auxRankLookup, value);
            }
        }

        private AuxiliaryListLookupControlViewModel _auxVesselLookup;
        public AuxiliaryListLookupControlViewModel AuxVesselLookup
        {
            get
            {
                return _auxVesselLookup;
            }
            set
            {
                Set(() => AuxVesselLookup, ref _auxVesselLookup, value);
            }
        }

        private AuxiliaryListLookupControlViewModel _auxGeneral1Lookup;
        public AuxiliaryListLookupControlViewModel AuxGeneral1Lookup
        {
            get
            {
                return _auxGeneral1Lookup;
            }
            set
            {
                Set(() => AuxGeneral1Lookup, ref _auxGeneral1Lookup, value);
            }
        }

        private AuxiliaryListLookupControlViewModel _auxGeneral3Lookup;
        public AuxiliaryListLookupControlViewModel AuxGeneral3Lookup
        {
            get
            {
                return _auxGeneral3Lookup;
            }
            set
            {
                Set(() => AuxGeneral3Lookup, ref _auxGeneral3Lookup, value);
            }
        }

        /// <summary>
        /// Selected claims auxiliary. Read by the "Claims aux is mandatory" rule and by
        /// GetAuxDetail(true), which sends its ShortCode.
        /// </summary>
        private AuxiliaryListLookupWrapper _auxClaimsLookupSelectedItem;
        public AuxiliaryListLookupWrapper AuxClaimsLookupSelectedItem
        {
            get
            {
                return _auxClaimsLookupSelectedItem;
            }
            set
            {
                Set(() => AuxClaimsLookupSelectedItem, ref _auxClaimsLookupSelectedItem, value);
            }
        }

        private AuxiliaryListLookupWrapper _auxSeasonalLookupSelectedItem;
        public AuxiliaryListLookupWrapper AuxSeasonalLookupSelectedItem
        {
            get
            {
                return _auxSeasonalLookupSelectedItem;
            }
            set
            {
                Set(() => AuxSeasonalLookupSelectedItem, ref _auxSeasonalLookupSelectedItem, value);
            }
        }

        private AuxiliaryListLookupWrapper _auxNationalityLookupSelectedItem;
        public AuxiliaryListLookupWrapper AuxNationalityLookupSelectedItem
        {
            get
            {
                return _auxNationalityLookupSelectedItem;
            }
            set
            {
                Set(() => AuxNationalityLookupSelectedItem, ref _auxNationalityLookupSelectedItem, value);
            }
        }

        private AuxiliaryListLookupWrapper _auxRankLookupSelectedItem;
        public AuxiliaryListLookupWrapper AuxRankLookupSelectedItem
        {
            get
            {
                return _auxRankLookupSelectedItem;
            }
            set
            {
                Set(() => AuxRankLookupSelectedItem, ref _auxRankLookupSelectedItem, value);
            }
        }

        private AuxiliaryListLookupWrapper _auxVesselLookupSelectedItem;
        public AuxiliaryListLookupWrapper AuxVesselLookupSelectedItem
        {
            get
            {
                return _auxVesselLookupSelectedItem;
            }
            set
            {
                Set(() => AuxVesselLookupSelectedItem, ref _auxVesselLookupSelectedItem, value);
            }
        }

        private AuxiliaryListLookupWrapper _auxGeneral1LookupSelectedItem;
        public AuxiliaryListLookupWrapper AuxGeneral1LookupSelectedItem
        {
            get
            {
                return _auxGeneral1LookupSelectedItem;
            }
            set
            {
                Set(() => AuxGeneral1LookupSelectedItem, ref _auxGeneral1LookupSelectedItem, value);
            }
        }

        private AuxiliaryListLookupWrapper _auxGeneral3LookupSelectedItem;
        public AuxiliaryListLookupWrapper AuxGeneral3LookupSelectedItem
        {
            get
            {
                return _auxGeneral3LookupSelectedItem;
            }
            set
            {
                Set(() => AuxGeneral3LookupSelectedItem, ref _auxGeneral3LookupSelectedItem, value);
            }
        }
        #endregion

        /// <summary>
        /// The commands are created lazily on first binding, so either one may still be null when
        /// this runs.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_viewCommand != null)
            {
                _viewCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }



        #region DocumentAttach
        /// <summary>
        /// Documents currently chosen in the picker: Identifier holds the full path and Description
        /// the file name without extension. MergeDocument merges these into one PDF, and
        /// OpenFileAsync sends them back to the picker.
        /// </summary>
        private string _documentAttached;
        private List<Lookup> _documentPath;
        /// <summary>
        /// Created just before an upload and released after it, or when it reports completion.
        /// </summary>
        private ProgressIndicator _progress;
        private bool _isUploadDocAccess;

        private RelayCommand _openFileCommand;
        public RelayCommand OpenFileCommand => _openFileCommand
                                            ?? (_openFileCommand = new RelayCommand(OpenFile, CanOpenFile));
        /// <summary>
        /// File picking is always allowed; access control is exposed separately through
        /// IsUploadDocAccess.
        /// </summary>
        private bool CanOpenFile()
        {
            return true;
        }

        private void OpenFile()
        {
            OpenFileWithDrag(false);
        }

        private RelayCommand<System.Windows.DragEventArgs> _dropFileCommand;
        public RelayCommand<System.Windows.DragEventArgs> DropFileCommand => _dropFileCommand
            ?? (_dropFileCommand = new RelayCommand<System.Windows.DragEventArgs>(DropFile));

        /// <summary>
        /// Checks every dropped file for in-use state, extension and size, then opens the picker
        /// with the accepted files. Error messages are shown only when no file was accepted;
        /// otherwise the rejected files are dropped silently.
        /// </summary>
        private void DropFile(System.Windows.DragEventArgs drgevent)
        {
            if (_draggedFiles == null)
            {
                _draggedFiles = new List<Lookup>();
            }

            // Clears the previous drop so that only this drop's files are added to the picker
            // list.
            if (_draggedFiles != null && _draggedFiles.Any())
            {
                _draggedFiles.Clear();
            }

            // Marked handled so the drop does not bubble to parent elements.
            drgevent.Handled = true;
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var droppedFiles = (string[])drgevent.Data.GetData(DataFormats.FileDrop);

                string filters = "";

                if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
                {
                    foreach (var cloudEntityExtensionDetail in _cloudEntityExtensionDetails)
                    {
                        // Each entry adds "Name|*ext|", and the trailing pipe is trimmed. For
                        // example, entries ("PDF", ".pdf") and ("Image", ".png") give
                        // "PDF|*.pdf|Image|*.png". DetExtension carries the leading dot, as the
                        // comparison with FileInfo.Extension below shows.
                        filters = filters + cloudEntityExtensionDetail.DetName + "|*" + cloudEntityExtensionDetail.DetExtension + "|";
                    }

                    filters = filters.Trim('|');
                }

                var dialogParameters = new FileDialogParameters(true)
                {
                    Filter = filters,
                    Title = "Open",
                    Multiselect = true
                };

                dialogParameters.FileNames = droppedFiles;

                var errorDropFiles = string.Empty;
                var validDropFiles = new List<string>();

                foreach (var fileName in droppedFiles)
                {
                    var isValid = true;
                    dialogParameters.FileName = fileName;
                    // An empty or blank message means the file can be opened. Any other message is
                    // reported as it is and skips the type and size checks.
                    var fileInUseMessage = dialogParameters.IsFileinUse();

                    // Bytes converted to megabytes. A path that no longer exists counts as 0 MB
                    // and is rejected as a zero-byte file.
                    var fileSizeInMB = File.Exists(fileName) ? new FileInfo(fileName).Length / (1024.0 * 1024.0) : 0;

                    // 10 MB is the default when the extension is not listed. A listed extension
                    // uses its own CteMaxUploadSize, given in bytes, so 5242880 becomes a 5.0 MB
                    // limit.
                    var maxSize = 10.0;

                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileName).Extension.ToLower()))
                    {
                        var extension = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileName).Extension.ToLower());


                        if (extension != null)
                        {
                            maxSize = (extension.CteMaxUploadSize / (1024.0 * 1024.0));
                        }
                    }

                    if (string.IsNullOrWhiteSpace(fileInUseMessage))
                    {
                        // A missing extension, or one the filter does not accept, is rejected. The
                        // size check below still runs, so one file can gather two messages.
                        if (string.IsNullOrEmpty(Path.GetExtension(dialogParameters.FileName)) || !dialogParameters.ValidateSelectedFileForExtension())
                        {
                            errorDropFiles = errorDropFiles + string.Format("Sorry! File {0} is not an acceptable type.", fileName) + Environment.NewLine;
                            isValid = false;
                        }

                        // Too large and zero bytes exclude each other. A file of exactly the limit
                        // passes.
                        if (fileSizeInMB > maxSize)
                        {

                            errorDropFiles = errorDropFiles + string.Format("File {0} is greater than {1} MB!", fileName, Math.Round(maxSize, 2)) + Environment.NewLine;
                            isValid = false;
                        }
                        else if (fileSizeInMB <= 0)
                        {
                            errorDropFiles = errorDropFiles + string.Format("Sorry! Size of file {0} is 0 bytes.", fileName) + Environment.NewLine;
                            isValid = false;
                        }
                    }
                    else
                    {
                        // The in-use message is appended without a newline, unlike the other
                        // messages.
                        errorDropFiles += fileInUseMessage;
                        isValid = false;
                    }
                    if (isValid)
                    {
                        validDropFiles.Add(fileName);
                    }
                }
                if (validDropFiles != null && validDropFiles.Any())
                {
                    if (_draggedFiles == null)
                    {
                        _draggedFiles = new List<Lookup>();
                    }

                    // Accepted paths become picker entries with the full path as Identifier and
                    // the name without extension as Description.
                    _draggedFiles.AddRange(validDropFiles.Select(x => new Lookup()
                    {
                        Identifier = x,
                        Description = System.IO.Path.GetFileNameWithoutExtension(x)
                    }));

                    OpenFileWithDrag(true);
                }
                else if (!string.IsNullOrWhiteSpace(errorDropFiles))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, errorDropFiles);
                }
            }
        }

        private void OpenFileWithDrag(bool isDrag)
        {
            OpenFileAsync(false, isDrag);
        }

        /// <summary>
        /// Opens the non-PO document picker with copies of the documents chosen so far, followed by
        /// the dropped files when isDrop is true. ParentId is this view model's ID, the same ID
        /// that forms the Messenger token MergeDocument listens on. This method returns as soon as
        /// navigation starts.
        /// </summary>
        private void OpenFileAsync(bool isFetchDocument, bool isDrop)
        {
            if (_documentPath == null)
            {
                _documentPath = new List<Lookup>();
            }

            var temppath = new List<Lookup>();

            // New Lookup objects are built, so the picker gets its own instances rather than the
            // ones in _documentPath.
            if (_documentPath != null && _documentPath.Any())
            {
                temppath.AddRange(
                    _documentPath.Select(x => new Lookup()
                    {
                        Identifier = x.Identifier,
                        Description = x.Description
                    }));
            }

            if (isDrop)
            {
                if (_draggedFiles != null && _draggedFiles.Any())
                {
                    temppath.AddRange(
                        _draggedFiles.Select(x => new Lookup()
                        {
                            Identifier = x.Identifier,
                            Description = x.Description
                        }));
                }
            }

            var parameters = new Dictionary<string, object>();
            parameters.Add("Attachments", temppath);
            parameters.Add("ParentId", ID);
            parameters.Add("IsDrop", isDrop);
            parameters.Add("IsOpenPreviousSelectedLocation", true);
            parameters.Add("CloudDocExtensions", _cloudEntityExtensionDetails);
            VMService.ModuleNavigationService.Invoicing.NavigateEntityAddNonPoDocument(NavigationContext, parameters);
        }

        /// <summary>
        /// Shows the new file in a preview that cannot add files. Cancelling it runs
        /// RejectDocumentAction.
        /// </summary>
        private void OnInvoiceFileNameChanged()
        {
            DocumentPreviewRequest request = new DocumentPreviewRequest
            {
                Files = new List<string>() { UploadInvoiceFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = RejectDocumentAction
            };
            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(this.NavigationContext, request);
        }

        /// <summary>
        /// Runs when the preview is cancelled. Clearing the name through the property re-runs
        /// validation and commands without reopening the preview. The document list then falls back
        /// to _oldFilePath only if that path is set and the file still exists; otherwise the list
        /// stays empty.
        /// </summary>
        private void RejectDocumentAction()
        {
            UploadInvoiceFileName = string.Empty;

            if (_documentPath != null && _documentPath.Any())
            {
                _documentPath.Clear();
                if (!string.IsNullOrWhiteSpace(_oldFilePath) && System.IO.File.Exists(_oldFilePath))
                {
                    _documentPath.Add(new Lookup()
                    {
                        Description = System.IO.Path.GetFileNameWithoutExtension(_oldFilePath),
                        Identifier = _oldFilePath
                    });
                }
            }
        }

        /// <summary>
        /// Uploads in three steps: create an invoice document record, upload the file to cloud
        /// storage under the record's IndId, then update the record's cloud status. It then writes
        /// the audit-log entry and deletes the local merged file. Returns the new IndId, or null,
        /// in which case an error alert is shown; SaveAsync treats null as no upload.
        /// </summary>
        private async Task<string> UploadDocument(string invoiceDocumentId, string coyId, string inhVoucher)
        {
            // A default CancellationToken can never be cancelled, so these calls are not stopped
            // by the shared token that RefreshAsync and SaveAsync cancel.
            var token = new CancellationToken();
            string result = null;

            bool response = false;
            CloudEntityExtensionDetail extDetail = null;
            UpdateResponse<InvoiceDocumentDetail> invoiceDocument = null;

            // Last segment of the path, used as the cloud description and audit-log description;
            // for example, C:\Temp\A_MergedEntity.pdf gives A_MergedEntity.pdf.
            var documentDescription = !string.IsNullOrEmpty(_uploadInvoiceFileName) ? _uploadInvoiceFileName.Split('\\').Last() : null;

            try
            {
                AddIsBusy();
                // The record must exist first because the cloud upload and the status update are
                // both keyed by its IndId. Refetch asks the service to return the stored record.
                invoiceDocument = await VMService.DataService.AccountsServiceCoreAPI.SaveInvDocument(
                                    new SaveInvoiceDocumentReq()
                                    {
                                        InvoiceDocumentDetail = new InvoiceDocumentDetail() { IncId = ".", FileSize = 0, CreatedOn = DateTime.Now },
                                        Refetch = true
                                    }, token);
            }
            catch (OperationCanceledException)
            {
                VMService.DialogService.Alert($"Invoice created. Document upload failed!");
            }
            finally
            {
                RemoveIsBusy();
            }

            // Uploads only when the caller passed no document id, a file is staged and the record
            // came back with an IndId. Otherwise result stays null and the failure alert below is
            // shown.
            if (string.IsNullOrEmpty(invoiceDocumentId) && !string.IsNullOrEmpty(_uploadInvoiceFileName) && invoiceDocument != null && invoiceDocument.Result != null && invoiceDocument.Result.IndId != null)
            {
                CreateProgess();

                AddIsBusy();
                try
                {
                    // The extension detail is looked up with the same case-insensitive comparison
                    // as the drop checks; if the file's extension is not listed, extDetail stays
                    // null and FileType is sent as null.
                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_uploadInvoiceFileName).Extension.ToLower()))
                    {
                        extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_uploadInvoiceFileName).Extension.ToLower());
                    }
                    var cloudDocument = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew() { CoyId = coyId, EttId = null }, invoiceDocument.Result.IndId, _uploadInvoiceFileName, documentDescription, false, extDetail, token);

                    // The created record's IndId becomes the result once the upload call has
                    // returned without an exception.
                    result = invoiceDocument.Result.IndId;
                    if (result != null)
                    {
                        CloudStatusForInvoiceDocumentRequest request = new CloudStatusForInvoiceDocumentRequest()
                        {
                            IndId = invoiceDocument.Result.IndId,
                            CloudStatus = 2,
                            FileType = extDetail?.DetExtension,
                        };

                        response = await VMService.DataService.SSFinanceAPI.UpdateCloudStatusForInvoiceDocument(request, token);
                    }
                }
                catch (OperationCanceledException)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error,"Failed to upload the invoice document.");
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null)
                {
                    // A new shared token is created for the audit-log call, which also cancels
                    // anything still running on the previous one.
                    ReleaseCurrentCancelationToken();
                    var sourceToken = CreateCurrentCancelationToken();
                    AddIsBusy();
                    if (inhVoucher != null && coyId != null && documentDescription != null)
                    {
                        try
                        {
                            var success = await VMService.DataService.AccountsServiceCoreAPI.GetDocumentDataForInvoiceAuditLog(
                                new GetDocumentDataForInvoiceAuditLogRequest()
                                {
                                    CoyId = coyId,
                                    InvoiceVoucherId = inhVoucher,
                                    DocumentDescription = documentDescription
                                }, sourceToken);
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
                // Releases the progress indicator whether or not the audit-log step ran.
                CleanupProgess();

                try
                {
                    // The merged PDF is a temporary local copy, so it is deleted after upload; a
                    // failed delete is ignored and does not affect the returned id.
                    if (!string.IsNullOrWhiteSpace(UploadInvoiceFileName) && System.IO.File.Exists(UploadInvoiceFileName))
                    {
                        System.IO.File.Delete(UploadInvoiceFileName);
                    }
                }
                catch (Exception)
                {
                }
            }

            if (result == null)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Failed to upload the invoice document.");
            }
            return result;
        }

        /// <summary>
        /// Created once. Its completion event calls CleanupProgess, which unsubscribes the handler
        /// and releases the instance.
        /// </summary>
        private void CreateProgess()
        {
            if (_progress == null)
            {
                _progress = new ProgressIndicator();
                _progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void CleanupProgess()
        {
            if (_progress != null)
            {
                _progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                _progress = null;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Messenger handler for the list the document picker returns; it is async void because
        /// Messenger expects a void delegate. It replaces the chosen documents, merges them into
        /// one PDF under the user's ApplicationData folder, checks it like a dropped file and
        /// stages it as UploadInvoiceFileName, which opens the preview. An empty or null list only
        /// clears the chosen documents and leaves the staged file alone.
        /// </summary>
        private async void MergeDocument(List<Lookup> selectedItems)
        {
            if (_documentPath == null)
            {
                _documentPath = new List<Lookup>();
            }

            if (_documentPath != null && _documentPath.Any())
            {
                _documentPath.Clear();
            }

            if (selectedItems != null && selectedItems.Any())
            {
                _documentPath.AddRange(selectedItems.Select(x => new Lookup()
                {
                    Identifier = x.Identifier,
                    Description = x.Description
                }).ToList());
            }

            if (_documentPath != null && _documentPath.Any())
            {
                var encryptedFilePath = "";

                AddIsBusy();
                try
                {
                    // Deleting and merging run on a worker thread so the UI stays responsive while
                    // PDFs are combined.
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        var commonAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                        try
                        {
                            // Removes the previously merged file before a new one is written;
                            // delete errors are ignored.
                            if (!string.IsNullOrWhiteSpace(UploadInvoiceFileName) && System.IO.File.Exists(UploadInvoiceFileName))
                            {
                                System.IO.File.Delete(UploadInvoiceFileName);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        var mergeInvoiceFileName = "";
                        if (_documentPath != null && _documentPath.Any())
                        {
                            // Named after the first document, for example "Invoice" becomes
                            // "Invoice_MergedEntity.pdf".
                            mergeInvoiceFileName = _documentPath.FirstOrDefault().Description + "_MergedEntity.pdf";
                        }

                        var filename = GetNextFileName(mergeInvoiceFileName);
                        encryptedFilePath = System.IO.Path.Combine(commonAppDataPath, filename);

                        AddIsBusy();
                        try
                        {
                            try
                            {
                                // Merges the files in list order with Spire.Pdf. A merge or save
                                // failure is swallowed, leaving no output file, and the else
                                // branch below then clears the selection.
                                var outputDocument = PdfDocument.MergeFiles(_documentPath.Select(x => x.Identifier).ToArray());
                                outputDocument.Save(encryptedFilePath, FileFormat.PDF);
                                outputDocument.Close();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    });
                }
                catch (Exception)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (!string.IsNullOrWhiteSpace(encryptedFilePath) && System.IO.File.Exists(encryptedFilePath))
                {
                    string filters = "";

                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
                    {
                        foreach (var cloudEntityExtensionDetail in _cloudEntityExtensionDetails)
                        {
                            filters = filters + cloudEntityExtensionDetail.DetName + "|*" + cloudEntityExtensionDetail.DetExtension + "|";
                        }

                        filters = filters.Trim('|');
                    }

                    var parameters = new FileDialogParameters(true)
                    {
                        Filter = filters,
                        Title = "Open",
                        Multiselect = true
                    };

                    var invalidReason = string.Empty;
                    var validFileNames = new List<string>();
                    var isValid = true;
                    parameters.FileName = encryptedFilePath;
                    var message = parameters.IsFileinUse();

                    // The file exists at this point because the branch checked it, so no zero-size
                    // fallback is needed as in DropFile.
                    var fileSizeInMB = new FileInfo(encryptedFilePath).Length / (1024.0 * 1024.0);

                    var maxSize = 10.0;

                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(encryptedFilePath).Extension.ToLower()))
                    {
                        var extension = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(encryptedFilePath).Extension.ToLower());

                        if (extension != null)
                        {
                            maxSize = (extension.CteMaxUploadSize / (1024.0 * 1024.0));
                        }
                    }

                    if (string.IsNullOrWhiteSpace(message))
                    {
                        if (string.IsNullOrEmpty(Path.GetExtension(parameters.FileName)) || !parameters.ValidateSelectedFileForExtension())
                        {
                            invalidReason = invalidReason + string.Format("Sorry! File {0} is not an acceptable type.", encryptedFilePath) + Environment.NewLine;
                            isValid = false;
                        }


                        if (fileSizeInMB > maxSize)
                        {
                            invalidReason = invalidReason + string.Format("File {0} is greater than {1} MB!", encryptedFilePath, Math.Round(maxSize, 2)) + Environment.NewLine;
                            isValid = false;
                        }
                        else if (fileSizeInMB <= 0)
                        {
                            invalidReason = invalidReason + string.Format("Sorry! Size of file {0} is 0 bytes.", encryptedFilePath) + Environment.NewLine;
                            isValid = false;
                        }
                    }
                    else
                    {
                        invalidReason += message;
                        isValid = false;
                    }

                    // Cleared first so that staging the same path again still counts as a change
                    // in the setter and reopens the preview. It also stays cleared when the merged
                    // file fails a check.
                    UploadInvoiceFileName = null;

                    if (!string.IsNullOrWhiteSpace(invalidReason))
                    {
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, invalidReason);
                    }
                    
                    if (isValid)
                    {
                        // Only a file that passed every check is staged, and its preview opens
                        // from the setter.
                        UploadInvoiceFileName = encryptedFilePath;
                    }
                }
                else
                {
                    // No merged file was produced, so nothing is staged and the chosen documents
                    // are discarded.
                    UploadInvoiceFileName = null;
                    if (_documentPath != null && _documentPath.Any())
                    {
                        _documentPath.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the next name.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns></returns>
        private string GetNextFileName(string fileName)
        {
            // Appends a counter before the extension until the name is not taken: with "A.pdf"
            // existing this returns "A(1).pdf", and if that exists too, "A(2).pdf". File.Exists
            // resolves a bare name against the current directory. Callers here always pass a name
            // ending in ".pdf".
            var dotExtenion = System.IO.Path.GetExtension(fileName);
            var count = 0;
            while (System.IO.File.Exists(fileName))
            {
                if (count == 0)
                {
                    fileName = fileName.Replace(dotExtenion, "(" + ++count + ")" + dotExtenion);
                }
                else
                {
                    fileName = fileName.Replace("(" + count + ")" + dotExtenion, "(" + ++count + ")" + dotExtenion);
                }
            }

            return fileName;
        }

        #endregion


        /// <summary>
        /// Fallback path that RejectDocumentAction restores into the document list when it points
        /// to an existing file.
        /// </summary>
        private string _oldFilePath;

        #region PrivateMethods

        /// <summary>
        /// Every lookup uses the same callback, which checks the selection against the account's
        /// auxiliary flags before keeping it.
        /// </summary>
        private void InitializeAllAuxCodeLookUp(string coyId)
        {
            AuxClaimsLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Claims, coyId, RaiseAuxilarySelectionChangeValueChanged);
            AuxSeasonalLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Seasonal, coyId, RaiseAuxilarySelectionChangeValueChanged);
            AuxNationalityLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Nationality, coyId, RaiseAuxilarySelectionChangeValueChanged);
            AuxRankLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Rank, coyId, RaiseAuxilarySelectionChangeValueChanged);
            AuxVesselLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Vessel, coyId, RaiseAuxilarySelectionChangeValueChanged);
            AuxGeneral1Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.General1, coyId, RaiseAuxilarySelectionChangeValueChanged);
            AuxGeneral3Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.General3, coyId, RaiseAuxilarySelectionChangeValueChanged);
        }

        /// <summary>
        /// Keeps a selection only if the current account's flag for that auxiliary is true; a null
        /// flag or a missing flags object counts as false and clears the selection. This way the
        /// mandatory-aux rules and GetAuxDetail only see auxiliaries the account uses. Commands are
        /// refreshed after every change.
        /// </summary>
        private void RaiseAuxilarySelectionChangeValueChanged(Auxiliary auxType, AuxiliaryListLookupWrapper param)
        {
            switch (auxType)
            {
                case Auxiliary.Claims:
                    if (ApplicableAuxFlags != null && (ApplicableAuxFlags.AuxClaims ?? false))
                    {
                        AuxClaimsLookupSelectedItem = param;
                    }
                    else
                    {
                        AuxClaimsLookupSelectedItem = null;
                    }

                    break;
                case Auxiliary.Seasonal:
                    if (ApplicableAuxFlags != null && (ApplicableAuxFlags.AuxSeasonal ?? false))
                    {
                        AuxSeasonalLookupSelectedItem = param;
                    }
                    else
                    {
                        AuxSeasonalLookupSelectedItem = null;
                    }

                    break;
                case Auxiliary.Nationality:
                    if (ApplicableAuxFlags != null && (ApplicableAuxFlags.AuxNationality ?? false))
                    {
                        AuxNationalityLookupSelectedItem = param;
                    }
                    else
                    {
                        AuxNationalityLookupSelectedItem = null;
                    }

                    break;
                case Auxiliary.Rank:
                    if (ApplicableAuxFlags != null && (ApplicableAuxFlags.AuxRank ?? false))
                    {
                        AuxRankLookupSelectedItem = param;
                    }
                    else
                    {
                        AuxRankLookupSelectedItem = null;
                    }

                    break;
                case Auxiliary.Vessel:
                    if (ApplicableAuxFlags != null && (ApplicableAuxFlags.AuxVessel ?? false))
                    {
                        AuxVesselLookupSelectedItem = param;
                    }
                    else
                    {
                        AuxVesselLookupSelectedItem = null;
                    }

                    break;
                case Auxiliary.General1:
                    if (ApplicableAuxFlags != null && (ApplicableAuxFlags.AuxGeneral1 ?? false))
                    {
                        AuxGeneral1LookupSelectedItem = param;
                    }
                    else
                    {
                        AuxGeneral1LookupSelectedItem = null;
                    }

                    break;
                case Auxiliary.General3:
                    if (ApplicableAuxFlags != null && (ApplicableAuxFlags.AuxGeneral3 ?? false))
                    {
                        AuxGeneral3LookupSelectedItem = param;
                    }
                    else
                    {
                        AuxGeneral3LookupSelectedItem = null;
                    }

                    break;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the account's auxiliary flags and shows the auxiliary panel if any of the seven
        /// flags is true. With a blank account or no loaded company the flags become null and the
        /// panel is hidden. If the call is cancelled, the previous flags stay in place.
        /// </summary>
        private async Task GetAuxCodeDetailsAsync(string accountId)
        {
            if (!string.IsNullOrWhiteSpace(accountId) && _accountingCompany != null && !string.IsNullOrWhiteSpace(_accountingCompany.AccountingCompanyId))
            {
                AddIsBusy();
                // Uses the shared token, so choosing an account cancels refresh loads that are
                // still running, and a later choice cancels an earlier lookup.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AuxiliarySearchRequest request = new AuxiliarySearchRequest()
                {
                    AccountingCompanyId = _accountingCompany.AccountingCompanyId,
                    AccountId = accountId
                };

                try
                {
                    ApplicableAuxFlags = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                ApplicableAuxFlags = null;
            }
            // For example, flags with only AuxVessel true show the panel, while all flags false or
            // null hide it.
            IsAuxDetailVisible = ApplicableAuxFlags != null && (
                (ApplicableAuxFlags.AuxClaims ?? false) ||
                (ApplicableAuxFlags.AuxSeasonal ?? false) ||
                (ApplicableAuxFlags.AuxNationality ?? false) ||
                (ApplicableAuxFlags.AuxRank ?? false) ||
                (ApplicableAuxFlags.AuxVessel ?? false) ||
                (ApplicableAuxFlags.AuxGeneral1 ?? false) ||
                (ApplicableAuxFlags.AuxGeneral3 ?? false));
            RaiseCommandChanges();
        }

        private void AddValidationRules()
        {
            // Null and empty both count as "no error" for the rules below.
            string nullValidationMessage = null;

            if (IsInvoiceDocumentMandatory)
            {
                AddPropertyValidation(() => UploadInvoiceFileName, () =>
                {
                    return string.IsNullOrWhiteSpace(UploadInvoiceFileName) ? "Document is missing." : null;
                });
            }

            // The || is evaluated before ?:, so the rule passes during Save or whenever an account
            // is chosen, and reports a blank account only during View.
            AddPropertyValidation(() => AccountId, () => _isAuxCodeTobeValidated || !string.IsNullOrWhiteSpace(AccountId) ? string.Empty : "PL account code cannot be blank.");
            AddPropertyValidation(() => StartDate, ValidateStartDate);
            AddPropertyValidation(() => EndDate, ValidateEndDate);
            AddPropertyValidation(() => AuxClaimsLookupSelectedItem, () =>
            {
                // Applies only during Save with flags loaded, and only to auxiliaries the account
                // marks as required.
                if (CanValidateAuxCode() && ApplicableAuxFlags.AuxClaims.HasValue && ApplicableAuxFlags.AuxClaims.Value && AuxClaimsLookupSelectedItem == null)
                {
                    return "Claims aux is mandatory.";
                }

                return nullValidationMessage;
            });

            AddPropertyValidation(() => AuxSeasonalLookupSelectedItem, () =>
            {
                if (CanValidateAuxCode() && ApplicableAuxFlags.AuxSeasonal.HasValue && ApplicableAuxFlags.AuxSeasonal.Value && AuxSeasonalLookupSelectedItem == null)
                {
                    return "Seasonal aux is mandatory.";
                }

                return nullValidationMessage;
            });

            AddPropertyValidation(() => AuxNationalityLookupSelectedItem, () =>
            {
                if (CanValidateAuxCode() && ApplicableAuxFlags.AuxNationality.HasValue && ApplicableAuxFlags.AuxNationality.Value && AuxNationalityLookupSelectedItem == null)
                {
                    return "Nationality aux is mandatory.";
                }

                return nullValidationMessage;
            });

            AddPropertyValidation(() => AuxRankLookupSelectedItem, () =>
            {
                if (CanValidateAuxCode() && ApplicableAuxFlags.AuxRank.HasValue && ApplicableAuxFlags.AuxRank.Value && AuxRankLookupSelectedItem == null)
                {
                    return "Rank aux is mandatory.";
                }

                return nullValidationMessage;
            });

            AddPropertyValidation(() => AuxVesselLookupSelectedItem, () =>
            {
                if (CanValidateAuxCode() && ApplicableAuxFlags.AuxVessel.HasValue && ApplicableAuxFlags.AuxVessel.Value && AuxVesselLookupSelectedItem == null)
                {
                    return "Vessel aux is mandatory.";
                }

                return nullValidationMessage;
            });

            AddPropertyValidation(() => AuxGeneral1LookupSelectedItem, () =>
            {
                if (CanValidateAuxCode() && ApplicableAuxFlags.AuxGeneral1.HasValue && ApplicableAuxFlags.AuxGeneral1.Value && AuxGeneral1LookupSelectedItem == null)
                {
                    return "General 1 aux is mandatory.";
                }

                return nullValidationMessage;
            });

            AddPropertyValidation(() => AuxGeneral3LookupSelectedItem, () =>
            {
                if (CanValidateAuxCode() && ApplicableAuxFlags.AuxGeneral3.HasValue && ApplicableAuxFlags.AuxGeneral3.Value && AuxGeneral3LookupSelectedItem == null)
                {
                    return "General 3 aux is mandatory.";
                }

                return nullValidationMessage;
            });
        }

        /// <summary>
        /// The flags must be non-null because the rules dereference them after this check.
        /// </summary>
        private bool CanValidateAuxCode()
        {
            return _isAuxCodeTobeValidated && ApplicableAuxFlags != null;
        }

        /// <summary>
        /// Checked only during View. A start date on or after the end date fails, so a range always
        /// spans at least two days.
        /// </summary>
        private string ValidateStartDate()
        {
            string message = string.Empty;
            if (!_isAuxCodeTobeValidated)
            {
                if (!StartDate.HasValue)
                {
                    message = "Start date cannot be blank.";
                }
                else if (StartDate.HasValue && EndDate.HasValue && StartDate.Value.Date >= EndDate.Value.Date)
                {
                    message = "Start date should be less than end date.";
                }
            }

            return message;
        }

        /// <summary>
        /// Checked only during View, and the first failing rule wins. An end date equal to the
        /// posted date passes, while one equal to the cutoff date fails.
        /// </summary>
        private string ValidateEndDate()
        {
            string message = string.Empty;
            if (!_isAuxCodeTobeValidated)
            {
                if (!EndDate.HasValue)
                {
                    message = "End date cannot be blank.";
                }
                else if (StartDate.HasValue && EndDate.HasValue && StartDate.Value.Date >= EndDate.Value.Date)
                {
                    message = "End date should be greater than start date.";
                }
                else if (EndDate.HasValue && PostedDate.HasValue && EndDate.Value.Date < PostedDate.Value.Date)
                {
                    message = "End date should be greater than or equal to invoice posted date.";
                }
                else if (EndDate.HasValue && _generalLedgerCutoffDate.HasValue && EndDate.Value.Date <= _generalLedgerCutoffDate.Value.Date)
                {
                    message = "End date should be greater than general ledger cutoff date.";
                }
            }

            return message;
        }

        /// <summary>
        /// Runs the View-phase validation. A start date more than one year before today needs a Yes
        /// in the confirmation dialog before the rows are built. Commands are refreshed even when
        /// validation fails.
        /// </summary>
        private void ViewJournalDetails()
        {
            _isAuxCodeTobeValidated = false;
            if (Validate())
            {
                if (StartDate.HasValue && StartDate.Value.Date < DateTime.Now.Date.AddYears(-1))
                {
                    DialogParameters parameter = new DialogParameters
                    {
                        Content = "Start date is more than one year old. Do you want to continue?",
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = (value) =>
                        {
                            if (Equals(value, true))
                            {
                                GenerateJournalVouchers();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(parameter);
                }
                else
                {
                    GenerateJournalVouchers();
                }
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Builds one row per calendar month from StartDate to EndDate. Each row's amount is the
        /// rounded share of the invoice for the days covered so far minus what earlier rows already
        /// hold, so rounding never accumulates and the rows add up to the rounded invoice amount.
        /// Example: range from day 21 of a 31-day month to day 10 of the next month with amount
        /// 1000 gives 21 days; row 1 covers 11 days and gets round(11/21 × 1000, 2) = 523.81; row 2
        /// gets 1000 − 523.81 = 476.19.
        /// </summary>
        private void GenerateJournalVouchers()
        {
            Action callBackAction = CalculateMonthlyTotal;

            // The +1 makes the count inclusive. Convert.ToInt16 throws OverflowException for
            // ranges longer than 32767 days.
            NumberOfDays = Convert.ToInt16((EndDate.Value.Date - StartDate.Value.Date).TotalDays) + 1;
            NumberOfMonths = 0;
            if (JournalCollection == null)
            {
                JournalCollection = new SpecialisedObservableCollection<GeneralLedgerVoucherDetailViewModel>(NavigationContext);
            }
            // Old rows are cleaned up before removal so their resources are released before the
            // new set is built.
            if (JournalCollection != null && JournalCollection.Any())
            {
                JournalCollection.CleanupItems();
                JournalCollection.Clear();
            }

            DateTime incStartDate = StartDate.Value;
            decimal costUpdatedValue = 0;
            double incDaysTempVal = 0;
            double incDaysVal = 0;

            while (incStartDate.Date <= EndDate.Value.Date)
            {
                GeneralLedgerVoucherDetailViewModel journal = new GeneralLedgerVoucherDetailViewModel(NavigationContext, callBackAction);


                // Every row is dated at its month's last day; the last row keeps that date even
                // when EndDate falls earlier in the month.
                DateTime DE = new DateTime(incStartDate.Year, incStartDate.Month, DateTime.DaysInMonth(incStartDate.Year, incStartDate.Month));

                // Periods ending before the invoice was posted are folded into the posted month.
                // The first row is dated at the posted month's end and counts every day from
                // StartDate up to that date. Validation keeps EndDate on or after the posted date,
                // so later months need no adjustment.
                if (PostedDate.HasValue && DE.Date < PostedDate.Value.Date)
                {
                    DateTime PD = PostedDate.Value.Date;
                    DE = new DateTime(PD.Year, PD.Month, DateTime.DaysInMonth(PD.Year, PD.Month));
                }

                journal.TransactionDate = DE;

                // Days are counted only up to EndDate, so the last row covers a partial month.
                DateTime addDateValue = (journal.TransactionDate.Value.Date < EndDate.Value.Date ? journal.TransactionDate.Value.Date : EndDate.Value.Date);

                incDaysTempVal = (addDateValue.Date - incStartDate.Date).TotalDays + 1;
                incDaysVal += incDaysTempVal;

                // A null invoice amount counts as 0, which gives rows of 0.
                decimal tempVal = Math.Round(Convert.ToDecimal(incDaysVal / NumberOfDays) * InvoiceAmount.GetValueOrDefault(), 2) - costUpdatedValue;
                journal.ActualAmount = tempVal;
                costUpdatedValue += tempVal;

                journal.CumulativeAmount = costUpdatedValue;

                journal.Remarks = "Prepayment " + (_invoiceLineDetail != null ? $"{_invoiceLineDetail.SupplierName} {_invoiceLineDetail.ReferenceNumber}" : "");

                // The next row starts the day after this row's date, which also skips any months
                // already folded into it.
                incStartDate = journal.TransactionDate.Value.Date.AddDays(1);
                NumberOfMonths++;

                JournalCollection.Add(journal);
            }
            // Called directly once here; the same method is passed to each row as its callback.
            CalculateMonthlyTotal();
            // The rows now match the parameters and Save is enabled.
            _isPrepaymentParameterModified = false;
            _isClickedOnView = true;
            RaiseCommandChanges();
        }
        /// <summary>
        /// Also the callback handed to every row, so the total is recomputed through it. The
        /// explicit notification repeats the one that Set raises.
        /// </summary>
        public void CalculateMonthlyTotal()
        {
            MonthlyTotal = JournalCollection.Sum(x => x.ActualAmount ?? 0);
            RaisePropertyChanged(() => MonthlyTotal);
        }

        private bool CanSave()
        {
            return _isClickedOnView;
        }

        /// <summary>
        /// Switches validation to the Save phase, then checks in order: changed parameters,
        /// currency match, then all validation rules. SaveAsync is started without being awaited,
        /// and its task is kept only in a local.
        /// </summary>
        private void Save()
        {
            _isAuxCodeTobeValidated = true;
            if (_isPrepaymentParameterModified)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Prepayment parameter(s) are changed, please generate journal(s) again.");
            }
            else if (IsCurrencyValid() && this.Validate())
            {
                var cost = SaveAsync();
            }
        }

        /// <summary>
        /// Posts only when the rounded row total equals the invoice amount; for example, rows
        /// adjusted to total 999.99 against an invoice of 1000 produce the warning and nothing is
        /// saved.
        /// </summary>
        private async Task SaveAsync()
        {
            if (decimal.Round(MonthlyTotal, 2) == _invoiceLineDetail.InvoiceAmount)
            {
                ConsolidatedPrepaymentVoucherDetailReq prepayment = new ConsolidatedPrepaymentVoucherDetailReq();
                if (_accountingCompany != null)
                {
                    prepayment.AccountingCompanyId = _accountingCompany.AccountingCompanyId;
                }
                if (_invoiceLineDetail != null)
                {
                    prepayment.VoucherNumber = _invoiceLineDetail.VoucherNumber;
                    prepayment.IndId = _invoiceLineDetail.IndId;
                    prepayment.FipId = _invoiceLineDetail.FipId;
                    // Fallbacks to the current time apply only if a date is unset; validation
                    // normally guarantees StartDate and EndDate.
                    prepayment.StartDate = StartDate ?? DateTime.Now;
                    prepayment.EndDate = EndDate ?? DateTime.Now;
                    prepayment.PostedDate = PostedDate ?? DateTime.Now;
                    prepayment.refetchAfterSave = true;
                    prepayment.AstId = _invoiceLineDetail.AstId;
                    // A line without its own company id is posted under the accounting company.
                    prepayment.LineCoyId = _invoiceLineDetail.LineCoyId ?? _accountingCompany.AccountingCompanyId;

                }
                if (JournalCollection != null && JournalCollection.Any() && _invoiceLineDetail != null)
                {
                    string debitAccId;
                    string creditAccId;
                    AuxiliaryDetail debitAuxDetail;
                    AuxiliaryDetail creditAuxDetail;

                    // A negative invoice amount reverses the entry direction. The invoice line's
                    // account is debited with the invoice's own auxiliaries, and the chosen PL
                    // account is credited with the auxiliaries picked in the lookups. For a
                    // positive amount the PL account is debited and the invoice line's account
                    // credited.
                    if (_invoiceLineDetail.InvoiceAmount < 0)
                    {
                        debitAccId = _invoiceLineDetail.AccountCode;

                        creditAccId = AccountId;

                        creditAuxDetail = GetAuxDetail(true);
                        debitAuxDetail = GetAuxDetail(false);
                    }
                    else
                    {
                        creditAccId = _invoiceLineDetail.AccountCode;

                        debitAccId = AccountId;

                        creditAuxDetail = GetAuxDetail(false);
                        debitAuxDetail = GetAuxDetail(true);
                    }

                    // Every row becomes one voucher with the same accounts, auxiliaries, currency
                    // and link to the invoice voucher number.
                    prepayment.GeneratedVouchers = new List<GeneralLedgerVoucherDetail>();
                    foreach (var journal in JournalCollection)
                    {
                        GeneralLedgerVoucherDetail voucher = new GeneralLedgerVoucherDetail();
                        voucher.TransactionDate = journal.TransactionDate;
                        voucher.Amount = journal.Amount;
                        voucher.Remarks = journal.Remarks;
                        voucher.DebitAccount = new GeneralLedgerVoucherAccount()
                        {
                            AccountId = debitAccId,
                            Auxiliary = debitAuxDetail
                        };
                        voucher.CreditAccount = new GeneralLedgerVoucherAccount()
                        {
                            AccountId = creditAccId,
                            Auxiliary = creditAuxDetail
                        };
                        voucher.CurrencyId = InvoiceCurrency;
                        voucher.LinkVoucher = _invoiceLineDetail.VoucherNumber;
                        prepayment.GeneratedVouchers.Add(voucher);
                    }
                }

                if (prepayment != null)
                {
                    UpdateResponse<ConsolidatedPrepaymentVoucherDetailRes> response = null;
                    string docUploaded = null;
                    // Uploads the staged file only when the invoice line has no document yet.
                    if (string.IsNullOrWhiteSpace(_invoiceLineDetail.DocumentIdentifier) &&
                          !string.IsNullOrWhiteSpace(_uploadInvoiceFileName))
                    {
                        docUploaded = await UploadDocument(_invoiceLineDetail.DocumentIdentifier, _invoiceLineDetail.CoyId, _invoiceLineDetail.VoucherNumber);
                    }
                    // Stops when there is neither a new upload nor an existing attachment. A
                    // failed upload has already shown its own alert; when nothing was staged, this
                    // return is silent.
                    if (docUploaded == null && string.IsNullOrWhiteSpace(DocumentAttached))
                    {
                        return;
                    }
                    // Null when an existing attachment is used instead of a new upload.
                    prepayment.InhIndid = docUploaded;

                    AddIsBusy();
                    // Cancels any shared-token call still running and issues a fresh token for
                    // voucher generation.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    try
                    {
                        response = await VMService.DataService.SSFinanceAPI.GenerateConsolidatedPrepaymentVouchers(prepayment, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // Null means the call was cancelled or the service returned nothing, and this
                    // is reported as a generation failure.
                    if (response != null)
                    {
                        string requestId = null;
                        // The document-link request is made only when vouchers were returned; a
                        // non-blank request id means it was started.
                        if (response.Result != null && response.Result.VoucherNumList != null && response.Result.VoucherNumList.Any())
                        {
                            try
                            {
                                AddIsBusy();
                                requestId = await VMService.DataService.SSFinanceAPI.CopyConsolidatedPrepaymentVoucherDocProcess(new ConsolidatedPrepaymentVoucherDetailReq()
                                {
                                    AccountingCompanyId = _accountingCompany != null ? _accountingCompany.AccountingCompanyId : null,
                                    LineCoyId = _invoiceLineDetail != null ? _invoiceLineDetail.LineCoyId : null,
                                    AstId = _invoiceLineDetail != null ? _invoiceLineDetail.AstId : null,
                                    VoucherNumber = _invoiceLineDetail != null ? _invoiceLineDetail.VoucherNumber : null,
                                    VoucherNumList = response.Result.VoucherNumList
                                },token);

                            }

                            catch (OperationCanceledException)
                            {
                            }
                            finally
                            {
                                RemoveIsBusy();
                            }
                        }
                        if (!string.IsNullOrWhiteSpace(requestId))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, "Auto link document upload request for the generated voucher(s) has been initiated.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to initiate auto link document upload request for the generated voucher(s).");
                        }
                        // The vouchers already exist at this point, so the success message and
                        // close follow whatever the link request's outcome was.
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Prepayment voucher generated successfully.");
                        CloseAfterSave();
                        // Notifies the opener on its own token and any listener on the fixed
                        // token, both with the company id or an empty string.
                        Messenger.Default.Send<string>(_accountingCompany != null ? _accountingCompany.AccountingCompanyId : string.Empty, _parentId);
                        Messenger.Default.Send<string>(_accountingCompany != null ? _accountingCompany.AccountingCompanyId : string.Empty, "GenerateConsolidatedPrepaymentVoucherToken");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Could not generate Prepayment voucher.");
                    }
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Total Invoice amount does not match the monthly distributed amount.");
                return;
            }
        }

        /// <summary>
        /// Builds the auxiliary detail for one voucher side. With true it reads the lookup
        /// selections, only for auxiliaries the account requires; with false it maps the invoice's
        /// auxiliary list by matching LookupCode to each auxiliary's description. Returns null when
        /// no flags are loaded or the invoice has no auxiliaries. Note that claims go to ClaimsId
        /// from lookups but to ClaimsShortCode from the invoice, and that nationality and rank use
        /// Identifier rather than ShortCode.
        /// </summary>
        private AuxiliaryDetail GetAuxDetail(bool isgetFromLookups)
        {
            AuxiliaryDetail auxDetail = null;
            if (isgetFromLookups)
            {
                if (ApplicableAuxFlags != null)
                {
                    auxDetail = new AuxiliaryDetail();
                    if (ApplicableAuxFlags.AuxClaims.HasValue && ApplicableAuxFlags.AuxClaims.Value && AuxClaimsLookupSelectedItem != null && AuxClaimsLookupSelectedItem.Entity != null)
                    {
                        auxDetail.ClaimsId = AuxClaimsLookupSelectedItem.Entity.ShortCode;
                    }

                    if (ApplicableAuxFlags.AuxSeasonal.HasValue && ApplicableAuxFlags.AuxSeasonal.Value && AuxSeasonalLookupSelectedItem != null && AuxSeasonalLookupSelectedItem.Entity != null)
                    {
                        auxDetail.SeasonalId = AuxSeasonalLookupSelectedItem.Entity.ShortCode;
                    }

                    if (ApplicableAuxFlags.AuxNationality.HasValue && ApplicableAuxFlags.AuxNationality.Value && AuxNationalityLookupSelectedItem != null && AuxNationalityLookupSelectedItem.Entity != null)
                    {
                        auxDetail.NationalityId = AuxNationalityLookupSelectedItem.Entity.Identifier;
                    }

                    if (ApplicableAuxFlags.AuxRank.HasValue && ApplicableAuxFlags.AuxRank.Value && AuxRankLookupSelectedItem != null && AuxRankLookupSelectedItem.Entity != null)
                    {
                        auxDetail.CrewRankId = AuxRankLookupSelectedItem.Entity.Identifier;
                    }

                    if (ApplicableAuxFlags.AuxVessel.HasValue && ApplicableAuxFlags.AuxVessel.Value && AuxVesselLookupSelectedItem != null && AuxVesselLookupSelectedItem.Entity != null)
                    {
                        auxDetail.VesselManagementId = AuxVesselLookupSelectedItem.Entity.ShortCode;
                    }

                    if (ApplicableAuxFlags.AuxGeneral1.HasValue && ApplicableAuxFlags.AuxGeneral1.Value && AuxGeneral1LookupSelectedItem != null && AuxGeneral1LookupSelectedItem.Entity != null)
                    {
                        auxDetail.General1Id = AuxGeneral1LookupSelectedItem.Entity.ShortCode;
                    }

                    if (ApplicableAuxFlags.AuxGeneral3.HasValue && ApplicableAuxFlags.AuxGeneral3.Value && AuxGeneral3LookupSelectedItem != null && AuxGeneral3LookupSelectedItem.Entity != null)
                    {
                        auxDetail.General3Id = AuxGeneral3LookupSelectedItem.Entity.ShortCode;
                    }
                }
            }
            else
            {
                if (_invoiceAuxDetail != null && _invoiceAuxDetail.Any())
                {
                    auxDetail = new AuxiliaryDetail();
                    _invoiceAuxDetail.ForEach(x =>
                    {
                        if (!string.IsNullOrWhiteSpace(x.LookupCode))
                        {
                            if (x.LookupCode.Equals(Auxiliary.Claims.GetDescription().ToString()))
                            {
                                auxDetail.ClaimsShortCode = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.Seasonal.GetDescription().ToString()))
                            {
                                auxDetail.SeasonalId = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.Nationality.GetDescription().ToString()))
                            {
                                auxDetail.NationalityId = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.Rank.GetDescription().ToString()))
                            {
                                auxDetail.CrewRankId = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.Vessel.GetDescription().ToString()))
                            {
                                auxDetail.VesselManagementId = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.General1.GetDescription().ToString()))
                            {
                                auxDetail.General1Id = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.General3.GetDescription().ToString()))
                            {
                                auxDetail.General3Id = x.Identifier;
                            }
                        }
                    });
                }
            }

            return auxDetail;
        }

        /// <summary>
        /// Any account change, including clearing it, marks the parameters modified and drops all
        /// auxiliary selections before the new account's flags are loaded. The load is started
        /// without awaiting it.
        /// </summary>
        private void AccountCode_SelectionChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            _isPrepaymentParameterModified = true;

            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountId))
            {
                AccountId = selectedItem.AccountId;
            }
            else
            {
                AccountId = null;
            }
            CleanUpLookupSelectedItems();
            RaiseCommandChanges();

            var getAuxInfo = GetAuxCodeDetailsAsync(AccountId);
        }

        /// <summary>
        /// An account in base currency needs an invoice in the company's base currency, and a
        /// fixed-currency account needs an invoice in that same currency. Other currency types, or
        /// missing account, currency or company data, pass. A mismatch shows an error naming the
        /// account.
        /// </summary>
        private bool IsCurrencyValid()
        {
            if (AccountCodeLookup != null && AccountCodeLookup.SelectedItem != null && AccountCodeLookup.SelectedItem.ChartCurrencyType != null && _invoiceLineDetail != null && !string.IsNullOrWhiteSpace(_invoiceLineDetail.CurId))
            {
                var selectedAccount = AccountCodeLookup.SelectedItem;
                if ((selectedAccount.ChartCurrencyType == ChartDetailCurrencyType.BaseCcy && _accountingCompany != null && _accountingCompany.BaseCurrency != _invoiceLineDetail.CurId) || (selectedAccount.ChartCurrencyType == ChartDetailCurrencyType.FixedCcy && selectedAccount.ChartCurrencyId != _invoiceLineDetail.CurId))
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, string.Format("Selected PL account is invalid due to invoice currency and account currency mismatch: {0}.", AccountId));
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Service Calls
        /// <summary>
        /// Sets the cutoff date used by end-date validation and limits the account lookup to the
        /// company's chart. Skipped when no company id was passed.
        /// </summary>
        private async Task GetAccountingCompanyDetails(string coyId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(coyId))
            {
                AddIsBusy();
                try
                {
                    _accountingCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(
                        new GetAccountingCompanyByCoyIdRequest()
                        {
                            AccountingCompanyId = coyId,
                            IsCalledFromAP = true
                        }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (_accountingCompany != null)
                {
                    _generalLedgerCutoffDate = _accountingCompany.GeneralLedgerCutOffDate;
                    if (AccountCodeLookup != null && AccountCodeLookup.Filter != null)
                    {
                        AccountCodeLookup.Filter.ChartHeaderId = _accountingCompany.ChartHeaderId;
                    }
                }
            }
        }

        /// <summary>
        /// Skipped when the invoice line has no IndId, which leaves _invoiceAuxDetail null so
        /// GetAuxDetail(false) returns null.
        /// </summary>
        private async Task GetInvoiceAuxDetailAsync(string indId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(indId))
            {
                AddIsBusy();
                try
                {
                    _invoiceAuxDetail = await VMService.DataService.AccountsServiceCoreAPI.GetVesselAuxDetailByIndId(indId, token);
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
        /// Runs even when the company id is null, since the request sends only the company id.
        /// </summary>
        private async Task GetCompanyHFMDetails(string coyid, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                GetCompanyHFMAuxDetailsRequest request = new GetCompanyHFMAuxDetailsRequest()
                {
                    CmpId = null,
                    CmpCoyId = coyid
                };

                CompanyHFMAuxDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyHFMAuxDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        /// <summary>
        /// The unregister call must use the same token string and handler as the constructor;
        /// otherwise Messenger would keep delivering lists to this instance.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<Lookup>>(
               this,
               $"{ID}AddNonPODocumentToken",
               MergeDocument);

            if (_accountCodeLookup != null)
            {
                _accountCodeLookup.Cleanup();
                _accountCodeLookup = null;
            }
            if (_journalCollection != null)
            {
                _journalCollection.Cleanup();
                _journalCollection = null;
            }
            if (_invoiceLineDetail != null)
            {
                _invoiceLineDetail = null;
            }
            if (_accountingCompany != null)
            {
                _accountingCompany = null;
            }
            if (_companyHFMAuxDetail != null)
            {
                _companyHFMAuxDetail = null;
            }
            _applicableAuxFlags = null;
            _viewCommand = null;
            _saveCommand = null;
            _dropFileCommand = null;
            _openFileCommand = null;
            _documentPath = null;
            _cloudEntityExtensionDetails = null;
            _draggedFiles = null;
            _isUploadDocAccess = false;
            CleanupAux();
            base.Cleanup();
        }

        /// <summary>
        /// Cleans up and releases all seven auxiliary lookups, then clears their selections.
        /// </summary>
        private void CleanupAux()
        {
            if (_auxClaimsLookup != null)
            {
                _auxClaimsLookup.Cleanup();
                _auxClaimsLookup = null;
            }
            if (_auxSeasonalLookup != null)
            {
                _auxSeasonalLookup.Cleanup();
                _auxSeasonalLookup = null;
            }
            if (_auxNationalityLookup != null)
            {
                _auxNationalityLookup.Cleanup();
                _auxNationalityLookup = null;
            }
            if (_auxRankLookup != null)
            {
                _auxRankLookup.Cleanup();
                _auxRankLookup = null;
            }
            if (_auxVesselLookup != null)
            {
                _auxVesselLookup.Cleanup();
                _auxVesselLookup = null;
            }
            if (_auxGeneral1Lookup != null)
            {
                _auxGeneral1Lookup.Cleanup();
                _auxGeneral1Lookup = null;
            }
            if (_auxGeneral3Lookup != null)
            {
                _auxGeneral3Lookup.Cleanup();
                _auxGeneral3Lookup = null;
            }

            CleanUpLookupSelectedItems();
        }

        /// <summary>
        /// Setting each selection through its property raises change notifications, so bound
        /// controls clear too. AccountCode_SelectionChanged also uses this to drop selections that
        /// belonged to the previous account.
        /// </summary>
        private void CleanUpLookupSelectedItems()
        {
            if (AuxClaimsLookupSelectedItem != null)
            {
                AuxClaimsLookupSelectedItem.Cleanup();
                AuxClaimsLookupSelectedItem = null;
            }
            if (AuxSeasonalLookupSelectedItem != null)
            {
                AuxSeasonalLookupSelectedItem.Cleanup();
                AuxSeasonalLookupSelectedItem = null;
            }
            if (AuxNationalityLookupSelectedItem != null)
            {
                AuxNationalityLookupSelectedItem.Cleanup();
                AuxNationalityLookupSelectedItem = null;
            }
            if (AuxRankLookupSelectedItem != null)
            {
                AuxRankLookupSelectedItem.Cleanup();
                AuxRankLookupSelectedItem = null;
            }
            if (AuxVesselLookupSelectedItem != null)
            {
                AuxVesselLookupSelectedItem.Cleanup();
                AuxVesselLookupSelectedItem = null;
            }
            if (AuxGeneral1LookupSelectedItem != null)
            {
                AuxGeneral1LookupSelectedItem.Cleanup();
                AuxGeneral1LookupSelectedItem = null;
            }
            if (AuxGeneral3LookupSelectedItem != null)
            {
                AuxGeneral3LookupSelectedItem.Cleanup();
                AuxGeneral3LookupSelectedItem = null;
            }
        }
    }
}

/*
 * Drives a dialog that spreads one invoice line's prepaid amount over monthly general-ledger
 * journals and posts them as vouchers. RefreshAsync receives the company, the invoice line, a
 * parent token and a document id. It then loads company, auxiliary, HFM and upload-extension data
 * in parallel and builds one of two sets of auxiliary lookups, chosen by company type. ViewCommand
 * validates the PL account and dates and fills JournalCollection. SaveCommand is enabled only
 * after that; it validates the auxiliary selections, optionally uploads a merged PDF, updates the
 * invoice header and sends the vouchers. Files arrive through a messenger callback that merges
 * them into one PDF and opens a preview, and the flags _isAuxCodeTobeValidated and
 * _isPrepaymentParameterModified tie the two commands together.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Spire.Pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Prepayment
{
    /// <summary>
    /// State lives in the fields below. It is filled by RefreshAsync, the lookup callbacks and the
    /// document messenger callback, then read by GenerateJournalVouchers and SaveAsync.
    /// </summary>
    public class GenerateEntPrepaymentVoucherDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Messenger token handed in through RefreshAsync. After a successful save, SaveAsync sends
        /// the accounting company id on it so the opener can react.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Set whenever StartDate, EndDate or the PL account changes and cleared by
        /// GenerateJournalVouchers. Save refuses to run while it is set, so the vouchers sent
        /// always match the journals on screen.
        /// </summary>
        private bool _isPrepaymentParameterModified;
        /// <summary>
        /// Becomes true once GenerateJournalVouchers has run. CanSave returns it, so SaveCommand
        /// stays disabled until journals have been generated at least once.
        /// </summary>
        private bool _isClickedOnView;
        /// <summary>
        /// Switches the validation rules between two modes. False, set by ViewJournalDetails,
        /// checks the PL account and dates; true, set by Save, checks the mandatory auxiliary
        /// selections instead.
        /// </summary>
        private bool _isAuxCodeTobeValidated;
        /// <summary>
        /// Auxiliary codes attached to the invoice line, loaded by GetInvoiceAuxDetailAsync.
        /// GetAuxDetail(false) turns them into the aux detail for the invoice-side account of every
        /// voucher.
        /// </summary>
        private List<Lookup> _invoiceAuxDetail;
        /// <summary>
        /// Invoice line from RefreshAsync. It supplies currency, amount, posting date, account
        /// code, voucher number and document identifier to generation and saving.
        /// </summary>
        private EntityPrepaymentLineDetailResponse _invoiceLineDetail;
        /// <summary>
        /// Copied from the accounting company in GetAccountingCompanyDetails. ValidateEndDate
        /// rejects an end date on or before it.
        /// </summary>
        private DateTime? _generalLedgerCutoffDate;
        /// <summary>
        /// Loaded company; its id goes into the save request and the post-save messages, and
        /// GetAuxCodeDetailsAsync needs it before asking for auxiliary flags.
        /// </summary>
        private AccountingCompanyPreview _accountingCompany;
        private ChartDetailAccountLookupControlViewModel _accountCodeLookup;
        private DateTime? _startDate;
        private DateTime? _endDate;
        /// <summary>
        /// Invoice posting date. It bounds EndDate in ValidateEndDate and pushes early journal
        /// dates forward in GenerateJournalVouchers.
        /// </summary>
        private DateTime? _postedDate;
        /// <summary>
        /// Both counters are recomputed on every generation: days across the whole period, months
        /// as the number of journals produced.
        /// </summary>
        private int _numberOfMonths;
        private int _numberOfDays;
        private SpecialisedObservableCollection<GeneralLedgerVoucherDetailViewModel> _journalCollection;
        private decimal? _invoiceAmount;
        private string _invoiceCurrency;
        /// <summary>
        /// Selected PL account id. SaveAsync uses it as the prepayment-side account, paired with
        /// the lookup aux selections.
        /// </summary>
        private string _accountId;
        private bool _isAuxDetailVisible;
        public CompanyHFMAuxDetails _companyHFMAuxDetail;
        /// <summary>
        /// Path of the merged PDF to upload, or the DocumentId value when RefreshAsync received
        /// one. Writes through the property open the preview; RefreshAsync writes the field
        /// directly to avoid that.
        /// </summary>
        private string _uploadInvoiceFileName;
        /// <summary>
        /// Valid files from the latest drop. It is cleared at the start of every DropFile and
        /// appended to the attachment list only when OpenFileAsync is called with isDrop true.
        /// </summary>
        private List<Lookup> _draggedFiles;
        /// <summary>
        /// Allowed upload extensions with their display names and byte size limits, fetched in
        /// RefreshAsync. They drive the dialog filter, the size checks and the extension detail
        /// sent with the upload.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        /// <summary>
        /// Read by RejectDocumentAction to restore a single earlier file when a preview is
        /// cancelled.
        /// </summary>
        private string _oldFilePath;
        /// <summary>
        /// Current source files for the merged PDF. Each MergeDocument call replaces it, and it is
        /// passed back as the preselected attachments when the document dialog reopens.
        /// </summary>
        private List<Lookup> _documentPath;
        /// <summary>
        /// Held only while a cloud upload is in progress; see CreateProgess and CleanupProgess.
        /// </summary>
        private ProgressIndicator _progress;
        private string _documentAttached;
        private bool _isUploadDocAccess;
        /// <summary>
        /// Accounting company type key. RefreshAsync compares it with the Vessel key to choose
        /// which auxiliary lookups to build and which security key grants upload access.
        /// </summary>
        private string _coyType;
        /// <summary>
        /// Auxiliaries that the selected PL account requires. It stays null until an account is
        /// chosen and the server answers, and null disables every aux rule.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;
        /// <summary>
        /// InitializeAllEntityAuxCodeLookUp creates eleven of these lookups and
        /// InitializeAllVesselAuxCodeLookUp the other seven. RefreshAsync calls only one of the
        /// two, so the other group stays null.
        /// </summary>
        private AuxiliaryListLookupControlViewModel _entityVesselLookup;
        private AuxiliaryListLookupControlViewModel _expenseAuxLookup;
        private AuxiliaryListLookupControlViewModel _aux7Lookup;
        private AuxiliaryListLookupControlViewModel _aux8Lookup;
        private AuxiliaryListLookupControlViewModel _groupLookup;
        private AuxiliaryListLookupControlViewModel _departmentLookup;
        private AuxiliaryListLookupControlViewModel _projectLookup;
        private AuxiliaryListLookupControlViewModel _employeeLookup;
        private AuxiliaryListLookupControlViewModel _aux9Lookup;
        private AuxiliaryListLookupControlViewModel _hfmC1Lookup;
        private AuxiliaryListLookupControlViewModel _hfmC3Lookup;
        private AuxiliaryListLookupControlViewModel _insuranceClaimAuxLookup;
        private AuxiliaryListLookupControlViewModel _seasonalAuxLookup;
        private AuxiliaryListLookupControlViewModel _nationalityAuxLookup;
        private AuxiliaryListLookupControlViewModel _rankAuxLookup;
        private AuxiliaryListLookupControlViewModel _vesselAuxLookup;
        private AuxiliaryListLookupControlViewModel _general1AuxLookup;
        private AuxiliaryListLookupControlViewModel _general3AuxLookup;
        /// <summary>
        /// Selections reported by the lookup callbacks. RaiseAuxilarySelectionChangeValueChanged
        /// keeps each one only while ApplicableAuxFlags marks its auxiliary as applicable.
        /// </summary>
        private AuxiliaryListLookupWrapper _entityVesselLookupSelectedItem;
        private AuxiliaryListLookupWrapper _expenseAuxLookupSelectedItem;
        private AuxiliaryListLookupWrapper _aux7LookupSelectedItem;
        private AuxiliaryListLookupWrapper _aux8LookupSelectedItem;
        private AuxiliaryListLookupWrapper _groupLookupSelectedItem;
        private AuxiliaryListLookupWrapper _departmentLookupSelectedItem;
        private AuxiliaryListLookupWrapper _projectLookupSelectedItem;
        private AuxiliaryListLookupWrapper _employeeLookupSelectedItem;
        private AuxiliaryListLookupWrapper _aux9LookupSelectedItem;
        private AuxiliaryListLookupWrapper _hfmC1LookupSelectedItem;
        private AuxiliaryListLookupWrapper _hfmC3LookupSelectedItem;
        private AuxiliaryListLookupWrapper _insuranceClaimAuxLookupSelectedItem;
        private AuxiliaryListLookupWrapper _seasonalAuxLookupSelectedItem;
        private AuxiliaryListLookupWrapper _nationalityAuxLookupSelectedItem;
        private AuxiliaryListLookupWrapper _rankAuxLookupSelectedItem;
        private AuxiliaryListLookupWrapper _vesselAuxLookupSelectedItem;
        private AuxiliaryListLookupWrapper _general1AuxLookupSelectedItem;
        private AuxiliaryListLookupWrapper _general3AuxLookupSelectedItem;
        /// <summary>
        /// Commands are created lazily on first access and nulled in Cleanup.
        /// </summary>
        private RelayCommand _viewCommand;
        private RelayCommand _saveCommand;
        private RelayCommand<DragEventArgs> _dropFileCommand;
        private RelayCommand _openFileCommand;
        #endregion

        #region property
        /// <summary>
        /// Account picker created in Initialise. Its selection callback,
        /// AccountCode_SelectionChanged, is what loads auxiliary flags and clears old aux
        /// selections.
        /// </summary>
        public ChartDetailAccountLookupControlViewModel AccountCodeLookup
        {
            get { return _accountCodeLookup; }

            set { this.Set(() => AccountCodeLookup, ref _accountCodeLookup, value); }
        }

        /// <summary>
        /// Set returns true only when the value really changes, so re-entering the same date does
        /// not mark the generated journals as stale.
        /// </summary>
        public DateTime? StartDate
        {
            get { return _startDate; }

            set
            {
                if (this.Set(() => StartDate, ref _startDate, value))
                {
                    _isPrepaymentParameterModified = true;
                }
            }
        }

        public DateTime? EndDate
        {
            get { return _endDate; }

            // Same rule as StartDate: only a real change forces journals to be regenerated before
            // saving.
            set
            {
                if (this.Set(() => EndDate, ref _endDate, value))
                {
                    _isPrepaymentParameterModified = true;
                }
            }
        }

        public DateTime? PostedDate
        {
            get { return _postedDate; }
            set { this.Set(() => PostedDate, ref _postedDate, value); }
        }

        public int NumberOfMonths
        {
            get { return _numberOfMonths; }
            set { this.Set(() => NumberOfMonths, ref _numberOfMonths, value); }
        }

        public int NumberOfDays
        {
            get { return _numberOfDays; }
            set { this.Set(() => NumberOfDays, ref _numberOfDays, value); }
        }

        /// <summary>
        /// Rows shown after View. GenerateJournalVouchers creates the collection on first use and
        /// empties it before each regeneration; SaveAsync turns each row into one voucher.
        /// </summary>
        public SpecialisedObservableCollection<GeneralLedgerVoucherDetailViewModel> JournalCollection
        {
            get { return _journalCollection; }
            set { this.Set(() => JournalCollection, ref _journalCollection, value); }
        }

        public decimal? InvoiceAmount
        {
            get { return _invoiceAmount; }
            set { this.Set(() => InvoiceAmount, ref _invoiceAmount, value); }
        }

        public string InvoiceCurrency
        {
            get { return _invoiceCurrency; }
            set { this.Set(() => InvoiceCurrency, ref _invoiceCurrency, value); }
        }

        public string AccountId
        {
            get { return _accountId; }
            set { this.Set(() => AccountId, ref _accountId, value); }
        }

        /// <summary>
        /// True when the chosen account requires at least one auxiliary; computed at the end of
        /// GetAuxCodeDetailsAsync.
        /// </summary>
        public bool IsAuxDetailVisible
        {
            get { return _isAuxDetailVisible; }
            set { this.Set(() => IsAuxDetailVisible, ref _isAuxDetailVisible, value); }
        }

        public CompanyHFMAuxDetails CompanyHFMAuxDetail
        {
            get { return _companyHFMAuxDetail; }
            set { this.Set(() => CompanyHFMAuxDetail, ref _companyHFMAuxDetail, value); }
        }

        /// <summary>
        /// Read from global settings on every access. AddValidationRules reads it only once, so the
        /// document rule exists only if the setting was on when Initialise ran.
        /// </summary>
        public bool IsInvoiceDocumentMandatory
        {
            get
            {
                return VMService.ModuleService.GlobalSettings.IsInvoiceDocumentMandatory;
            }
        }

        public string UploadInvoiceFileName
        {
            get { return _uploadInvoiceFileName; }

            // Any real change marks the form dirty and refreshes command states, whether the value
            // becomes a path or blank.
            set
            {
                if (this.Set(() => UploadInvoiceFileName, ref _uploadInvoiceFileName, value))
                {
                    // Only a non-blank path opens the preview; clearing the name opens nothing.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        OnInvoiceFileNameChanged();
                    }

                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public string DocumentAttached
        {
            get { return _documentAttached; }
            set { this.Set(() => DocumentAttached, ref _documentAttached, value); }
        }

        /// <summary>
        /// Set in RefreshAsync from one of two Ledger security keys, depending on company type.
        /// </summary>
        public bool IsUploadDocAccess
        {
            get { return _isUploadDocAccess; }
            set { this.Set(() => IsUploadDocAccess, ref _isUploadDocAccess, value); }
        }

        /// <summary>
        /// Replaced on each account change by GetAuxCodeDetailsAsync; every aux validation rule and
        /// GetAuxDetail(true) read it.
        /// </summary>
        public ApplicableAccountAuxiliaries ApplicableAuxFlags
        {
            get { return _applicableAuxFlags; }
            set { this.Set(() => ApplicableAuxFlags, ref _applicableAuxFlags, value); }
        }

        public AuxiliaryListLookupControlViewModel EntityVesselLookup
        {
            get { return _entityVesselLookup; }
            set { this.Set(() => EntityVesselLookup, ref _entityVesselLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel ExpenseAuxLookup
        {
            get { return _expenseAuxLookup; }
            set { this.Set(() => ExpenseAuxLookup, ref _expenseAuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel Aux7Lookup
        {
            get { return _aux7Lookup; }
            set { this.Set(() => Aux7Lookup, ref _aux7Lookup, value); }
        }

        public AuxiliaryListLookupControlViewModel Aux8Lookup
        {
            get { return _aux8Lookup; }
            set { this.Set(() => Aux8Lookup, ref _aux8Lookup, value); }
        }

        public AuxiliaryListLookupControlViewModel GroupLookup
        {
            get { return _groupLookup; }
            set { this.Set(() => GroupLookup, ref _groupLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel DepartmentLookup
        {
            get { return _departmentLookup; }
            set { this.Set(() => DepartmentLookup, ref _departmentLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel ProjectLookup
        {
            get { return _projectLookup; }
            set { this.Set(() => ProjectLookup, ref _projectLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel EmployeeLookup
        {
            get { return _employeeLookup; }
            set { this.Set(() => EmployeeLookup, ref _employeeLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel Aux9Lookup
        {
            get { return _aux9Lookup; }
            set { this.Set(() => Aux9Lookup, ref _aux9Lookup, value); }
        }

        public AuxiliaryListLookupControlViewModel HfmC1Lookup
        {
            get { return _hfmC1Lookup; }
            set { this.Set(() => HfmC1Lookup, ref _hfmC1Lookup, value); }
        }

        public AuxiliaryListLookupControlViewModel HfmC3Lookup
        {
            get { return _hfmC3Lookup; }
            set { this.Set(() => HfmC3Lookup, ref _hfmC3Lookup, value); }
        }

        public AuxiliaryListLookupControlViewModel InsuranceClaimAuxLookup
        {
            get { return _insuranceClaimAuxLookup; }
            set { this.Set(() => InsuranceClaimAuxLookup, ref _insuranceClaimAuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel SeasonalAuxLookup
        {
            get { return _seasonalAuxLookup; }
            set { this.Set(() => SeasonalAuxLookup, ref _seasonalAuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel NationalityAuxLookup
        {
            get { return _nationalityAuxLookup; }
            set { this.Set(() => NationalityAuxLookup, ref _nationalityAuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel RankAuxLookup
        {
            get { return _rankAuxLookup; }
            set { this.Set(() => RankAuxLookup, ref _rankAuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel VesselAuxLookup
        {
            get { return _vesselAuxLookup; }
            set { this.Set(() => VesselAuxLookup, ref _vesselAuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel General1AuxLookup
        {
            get { return _general1AuxLookup; }
            set { this.Set(() => General1AuxLookup, ref _general1AuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel General3AuxLookup
        {
            get { return _general3AuxLookup; }
            set { this.Set(() => General3AuxLookup, ref _general3AuxLookup, value); }
        }

        public AuxiliaryListLookupWrapper EntityVesselLookupSelectedItem
        {
            get { return _entityVesselLookupSelectedItem; }
            set { this.Set(() => EntityVesselLookupSelectedItem, ref _entityVesselLookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper ExpenseAuxLookupSelectedItem
        {
            get { return _expenseAuxLookupSelectedItem; }
            set { this.Set(() => ExpenseAuxLookupSelectedItem, ref _expenseAuxLookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper Aux7LookupSelectedItem
        {
            get { return _aux7LookupSelectedItem; }
            set { this.Set(() => Aux7LookupSelectedItem, ref _aux7LookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper Aux8LookupSelectedItem
        {
            get { return _aux8LookupSelectedItem; }
            set { this.Set(() => Aux8LookupSelectedItem, ref _aux8LookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper GroupLookupSelectedItem
        {
            get { return _groupLookupSelectedItem; }
            set { this.Set(() => GroupLookupSelectedItem, ref _groupLookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper DepartmentLookupSelectedItem
        {
            get { return _departmentLookupSelectedItem; }
            set { this.Set(() => DepartmentLookupSelectedItem, ref _departmentLookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper ProjectLookupSelectedItem
        {
            get { return _projectLookupSelectedItem; }
            set { this.Set(() => ProjectLookupSelectedItem, ref _projectLookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper EmployeeLookupSelectedItem
        {
            get { return _employeeLookupSelectedItem; }
            set { this.Set(() => EmployeeLookupSelectedItem, ref _employeeLookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper Aux9LookupSelectedItem
        {
            get { return _aux9LookupSelectedItem; }
            set { this.Set(() => Aux9LookupSelectedItem, ref _aux9LookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper HfmC1LookupSelectedItem
        {
            get { return _hfmC1LookupSelectedItem; }
            set { this.Set(() => HfmC1LookupSelectedItem, ref _hfmC1LookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper HfmC3LookupSelectedItem
        {
            get { return _hfmC3LookupSelectedItem; }
            set { this.Set(() => HfmC3LookupSelectedItem, ref _hfmC3LookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper InsuranceClaimAuxLookupSelectedItem
        {
            get { return _insuranceClaimAuxLookupSelectedItem; }
            set { this.Set(() => InsuranceClaimAuxLookupSelectedItem, ref _insuranceClaimAuxLookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper SeasonalAuxLookupSelectedItem
        {
            get { return _seasonalAuxLookupSelectedItem; }
            set { this.Set(() => SeasonalAuxLookupSelectedItem, ref _seasonalAuxLookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper NationalityAuxLookupSelectedItem
        {
            get { return _nationalityAuxLookupSelectedItem; }
            set { this.Set(() => NationalityAuxLookupSelectedItem, ref _nationalityAuxLookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper RankAuxLookupSelectedItem
        {
            get { return _rankAuxLookupSelectedItem; }
            set { this.Set(() => RankAuxLookupSelectedItem, ref _rankAuxLookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper VesselAuxLookupSelectedItem
        {
            get { return _vesselAuxLookupSelectedItem; }
            set { this.Set(() => VesselAuxLookupSelectedItem, ref _vesselAuxLookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper General1AuxLookupSelectedItem
        {
            get { return _general1AuxLookupSelectedItem; }
            set { this.Set(() => General1AuxLookupSelectedItem, ref _general1AuxLookupSelectedItem, value); }
        }

        public AuxiliaryListLookupWrapper General3AuxLookupSelectedItem
        {
            get { return _general3AuxLookupSelectedItem; }
            set { this.Set(() => General3AuxLookupSelectedItem, ref _general3AuxLookupSelectedItem, value); }
        }

        #endregion

        #region Command

        /// <summary>
        /// No can-execute predicate, so View is always enabled; validation happens inside
        /// ViewJournalDetails.
        /// </summary>
        public RelayCommand ViewCommand
        {
            get
            {
                return _viewCommand ?? (_viewCommand = new RelayCommand(ViewJournalDetails));
            }
        }

        /// <summary>
        /// Save is enabled only after journals have been generated at least once (see CanSave).
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Bound to drop events on the dialog; DropFile performs all validation.
        /// </summary>
        public RelayCommand<DragEventArgs> DropFileCommand
        {
            get
            {
                return _dropFileCommand ?? (_dropFileCommand = new RelayCommand<DragEventArgs>(DropFile));
            }
        }

        public RelayCommand OpenFileCommand
        {
            get
            {
                return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile, CanOpenFile));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Subscribes MergeDocument to file lists sent on a token built from this instance's ID, so
        /// only this dialog receives its own selections. Cleanup removes the subscription with the
        /// same token.
        /// </summary>
        public GenerateEntPrepaymentVoucherDialogViewModel() : base("Generate Voucher", "Generate Voucher")
        {
            Messenger.Default.Register<List<Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates the PL account lookup and registers the validation rules. It must run before
        /// RefreshAsync, which writes ChartHeaderId into the lookup filter created here.
        /// </summary>
        protected override void Initialise()
        {
            AccountCodeLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCode_SelectionChanged, "EntityPrepaymentAccountCode");
            // Limits the lookup to active, non-paying accounts with the control-account posting
            // key and the PO flag. The chart header is added later, once the company is known.
            AccountCodeLookup.Filter = new Contracts.Custom.Accounts.ChartAccountDetailRequest() { ChdPosting = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AccountType.ControlAccount), IsPayingAccount = false, FetchOnlyActiveAccounts = true, IsPOAccountsOnly = true };
            AddValidationRules();
        }

        /// <summary>
        /// Reads the caller's parameters, loads company-related data, then builds the lookups and
        /// upload permission that depend on company type. When parameter is not a dictionary, only
        /// the final property and command notifications run.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            Dictionary<string, object> formValues = parameter as Dictionary<string, object>;
            if (formValues != null)
            {
                string coyId = null;
                if (formValues.ContainsKey("AccountingCompanyId"))
                {
                    coyId = Convert.ToString(formValues["AccountingCompanyId"]);
                }

                if (formValues.ContainsKey("InvoiceLineDetail"))
                {
                    // The as-cast leaves the field null if the value has another type; generation
                    // then uses no supplier remarks, and the aux and amount copies below are
                    // skipped.
                    _invoiceLineDetail = formValues["InvoiceLineDetail"] as EntityPrepaymentLineDetailResponse;
                }

                if (formValues.ContainsKey("ParentId"))
                {
                    _parentId = Convert.ToString(formValues["ParentId"]);
                }

                if (formValues.ContainsKey("DocumentId"))
                {
                    DocumentAttached = Convert.ToString(formValues["DocumentId"]);
                    // Writes the field directly and bypasses the setter, so an existing document
                    // id neither opens the preview nor marks the form dirty.
                    _uploadInvoiceFileName = _documentAttached;
                }

                // A fresh token is shared by all four loads below.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // The four loads run in parallel. All must finish before continuing because
                // GetAccountingCompanyDetails sets _coyType, which decides the branch below.
                // ConfigureAwait(true) resumes on the original context, where the lookups are
                // created.
                await Task.WhenAll(
                    GetAccountingCompanyDetails(coyId, token),
                    GetInvoiceAuxDetailAsync(_invoiceLineDetail?.IndId, token),
                    GetCompanyHFMDetails(coyId, token),
                    GetAllowedExtension(token)
                ).ConfigureAwait(true);

                // A null coyId or any company type other than Vessel falls through to the else
                // branch.
                if (coyId != null && _coyType != null && _coyType == EnumsHelper.GetKeyValue(AccountingCompanyType.Vessel))
                {
                    // Initialize all entity aux code lookup
                    InitializeAllEntityAuxCodeLookUp(coyId);
                }
                else
                {
                    // Initialize all vessel aux code lookup
                    InitializeAllVesselAuxCodeLookUp(coyId);
                }

                // Upload permission comes from one of two Ledger security keys, chosen by the same
                // company type test.
                IsUploadDocAccess = _coyType == EnumsHelper.GetKeyValue(AccountingCompanyType.Vessel) ?
                    VMService.ModuleService.GetSecurityKey("Ledger", "F3722E32-3605-45ED-952A-594245087D6C").Permission :
                    VMService.ModuleService.GetSecurityKey("Ledger", "4C14B4AC-0D5C-4191-9932-E15CF518762E").Permission;

                // Copied into bindable properties; PostedDate then feeds ValidateEndDate and
                // GenerateJournalVouchers.
                if (_invoiceLineDetail != null)
                {
                    InvoiceCurrency = _invoiceLineDetail.CurId;
                    InvoiceAmount = _invoiceLineDetail.InvoiceAmount;
                    PostedDate = _invoiceLineDetail.InhDatePost;
                }
            }

            // Raised explicitly because _uploadInvoiceFileName may have been written directly
            // above without notification.
            RaisePropertyChanged(() => IsInvoiceDocumentMandatory);
            RaisePropertyChanged(() => UploadInvoiceFileName);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Re-evaluates can-execute for View and Save before the base call; the open and drop
        /// commands are not re-evaluated here.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _viewCommand?.RaiseCanExecuteChanged();
            _saveCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the allowed extensions and their size limits. On cancellation the field keeps its
        /// previous value, and the finally block always balances the busy count.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The system identifier passed here is fixed and does not depend on the company.
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("SYST00000001", null, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                // This will be received when the busy indicator did not receive IsBusy=false signal due to cancellation.
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanOpenFile()
        {
            return true;
        }

        /// <summary>
        /// Opens the document dialog without dropped files, so only files already in _documentPath
        /// are preselected.
        /// </summary>
        private void OpenFile()
        {
            OpenFileWithDrag(false);
        }

        /// <summary>
        /// Checks files dropped on the dialog against the allowed extensions and size limits. When
        /// at least one passes, it opens the document dialog with those files added; failing files
        /// are skipped and their reasons collected in invalidReason.
        /// </summary>
        private void DropFile(DragEventArgs drgevent)
        {
            // The list is created on first use and emptied on every later drop, so earlier drops
            // never carry over.
            if (_draggedFiles == null)
            {
                _draggedFiles = new List<Lookup>();
            }
            if (_draggedFiles != null && _draggedFiles.Any())
            {
                _draggedFiles.Clear();
            }

            // Marks the routed drag event handled so parent elements do not process it again.
            drgevent.Handled = true;
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                String[] files = (String[])drgevent.Data.GetData(DataFormats.FileDrop);

                // Get File extension filter 
                string attachmentUploadFilefilter = "";
                // Builds a dialog filter of name and pattern pairs. For example, entries ("PDF",
                // ".pdf") and ("Image", ".png") give "PDF|*.pdf|Image|*.png|", then the trailing
                // bar is trimmed. With no extensions the filter stays empty.
                if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
                {
                    foreach (var item in _cloudEntityExtensionDetails)
                    {
                        attachmentUploadFilefilter += item.DetName + "|*" + item.DetExtension + "|";
                    }
                    attachmentUploadFilefilter = attachmentUploadFilefilter.Trim('|');
                }

                // The parameters object is used here only to run its in-use and extension checks
                // against each dropped path.
                FileDialogParameters parameters = new FileDialogParameters(true) { Filter = attachmentUploadFilefilter, Title = "Open", Multiselect = true };
                parameters.FileNames = files;

                // Validate the dropped files.
                string invalidReason = string.Empty;
                List<string> validFileNames = new List<string>();

                foreach (string file in files)
                {
                    bool isValid = true;
                    parameters.FileName = file;
                    string fileValidateMessage = parameters.IsFileinUse();
                    // Dividing bytes by 1048576 gives megabytes, for example 5242880 bytes gives
                    // 5.0. A missing file counts as 0 and so fails the zero-size check below.
                    var size = File.Exists(file) ? (new FileInfo(file).Length) / 1048576.0 : 0;
                    // The limit defaults to 10 MB unless a matching extension entry supplies its
                    // own byte limit, converted the same way.
                    var maxSize = 10.0;

                    // FileInfo.Extension includes the leading dot and both sides are lower-cased,
                    // so ".PDF" matches an entry stored as ".pdf"; entries stored without the dot
                    // never match.
                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(file).Extension.ToLower()))
                    {
                        var extension = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(file).Extension.ToLower());
                        if (extension != null)
                        {
                            maxSize = extension.CteMaxUploadSize / 1048576.0;
                        }
                    }

                    // A file reported as in use skips the type and size checks, and its message is
                    // appended instead.
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        if (string.IsNullOrEmpty(Path.GetExtension(parameters.FileName)) || !parameters.ValidateSelectedFileForExtension())
                        {
                            invalidReason = (invalidReason + $"Sorry! File {file} is not an acceptable type.") + Environment.NewLine;
                            isValid = false;
                        }

                        // Type and size failures are recorded separately, so one file can add two
                        // reasons.
                        if (size > maxSize)
                        {
                            invalidReason = (invalidReason + $"File {file} is greater than {Math.Round(maxSize, 2)} MB!") + Environment.NewLine;
                            isValid = false;
                        }
                        else if (size <= 0)
                        {
                            invalidReason = (invalidReason + $"Sorry! Size of file {file} is 0 bytes.") + Environment.NewLine;
                            isValid = false;
                        }
                    }
                    else
                    {
                        invalidReason += fileValidateMessage;
                        isValid = false;
                    }

                    if (isValid)
                    {
                        validFileNames.Add(file);
                    }
                }

                // Only files that passed every check are added. Each becomes a Lookup with the
                // full path as Identifier and the file name without extension as Description.
                if (validFileNames != null && validFileNames.Any())
                {
                    if (_draggedFiles == null)
                    {
                        _draggedFiles = new List<Lookup>();
                    }
                    _draggedFiles.AddRange(validFileNames.Select(x => new Lookup() { Identifier = x, Description = Path.GetFileNameWithoutExtension(x) }));
                    OpenFileWithDrag(true);
                }
            }
        }

        /// <summary>
        /// Both the open and drop paths end here, and the first argument passed to OpenFileAsync is
        /// always false.
        /// </summary>
        private void OpenFileWithDrag(bool isDrag)
        {
            OpenFileAsync(false, isDrag);
        }

        /// <summary>
        /// Opens the non-PO document dialog with the current attachments preselected. It runs
        /// synchronously and returns as soon as the navigation is requested.
        /// </summary>
        private void OpenFileAsync(bool isFetchDocument, bool isDrop)
        {
            if (_documentPath == null)
            {
                _documentPath = new List<Lookup>();
            }

            List<Lookup> selectedItems = new List<Lookup>();

            if (_documentPath != null && _documentPath.Any())
            {
                // New Lookup objects are passed, so edits made by the dialog do not touch the
                // entries in _documentPath.
                selectedItems.AddRange(_documentPath.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }));
            }

            // Dropped files are appended after the existing ones, and only on the drop path.
            if (isDrop && _draggedFiles != null && _draggedFiles.Any())
            {
                selectedItems.AddRange(_draggedFiles.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }));
            }
            // ParentId is this instance's ID, the same value that forms the token MergeDocument is
            // registered on.
            var parameters = new Dictionary<string, object>
            {
                { "Attachments", selectedItems },
                { "ParentId", ID },
                { "IsDrop", isDrop },
                { "IsOpenPreviousSelectedLocation", true},
                { "CloudDocExtensions", _cloudEntityExtensionDetails }
            };
            VMService.ModuleNavigationService.Invoicing.NavigateEntityAddNonPoDocument(NavigationContext, parameters);
        }

        private void OnInvoiceFileNameChanged()
        {
            // Shows only the given file, with adding disabled; cancelling the preview runs
            // RejectDocumentAction.
            DocumentPreviewRequest previewRequest = new DocumentPreviewRequest()
            {
                Files = new List<string>() { UploadInvoiceFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = RejectDocumentAction
            };
            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, previewRequest);
        }

        /// <summary>
        /// Undoes a rejected preview. The upload name is cleared through the setter, which marks
        /// the form dirty but opens no preview. The merge sources are then reduced to _oldFilePath
        /// if that file still exists, and emptied otherwise.
        /// </summary>
        private void RejectDocumentAction()
        {
            UploadInvoiceFileName = string.Empty;

            // check for OldValue and re-init previously uploaded files.
            if (_documentPath != null && _documentPath.Any())
            {
                _documentPath.Clear();

                if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                {
                    _documentPath.Add(new Lookup()
                    {
                        Description = Path.GetFileNameWithoutExtension(_oldFilePath),
                        Identifier = _oldFilePath
                    });
                }
            }
        }

        /// <summary>
        /// Makes sure an invoice document record exists, uploads the file to cloud storage against
        /// it, updates its cloud status and writes an audit entry. It returns the document id only
        /// when both the upload and the status update succeed, and null otherwise; the outer catch
        /// swallows every exception, so callers only see the null.
        /// </summary>
        private async Task<string> UploadDocument(string invoiceDocumentId, string coyId, string inhVoucher)
        {
            CancellationToken token = CreateCurrentCancelationToken();
            string finalDocumentId = invoiceDocumentId;
            // Keeps the last backslash-separated segment; for example
            // "C:\Data\Inv_MergedEntity.pdf" gives "Inv_MergedEntity.pdf". A blank file name gives
            // null, which later skips the audit call.
            string documentDescription = !string.IsNullOrEmpty(_uploadInvoiceFileName) ? _uploadInvoiceFileName.Split('\\').Last() : null;
            CloudEntityExtensionDetail extDetail = null;
            bool overallSuccess = false;

            try
            {
                // No Document Id Exists, We create a new one
                if (string.IsNullOrWhiteSpace(finalDocumentId))
                {
                    // A new record is saved with zero file size and the current time, and the id
                    // the server returns is used for the upload.
                    UpdateResponse<InvoiceDocumentDetail> newInvoiceDocumentRecord = null;
                    AddIsBusy();
                    try
                    {
                        newInvoiceDocumentRecord = await VMService.DataService.AccountsServiceCoreAPI.SaveInvDocument(new SaveInvoiceDocumentReq()
                        {
                            InvoiceDocumentDetail = new InvoiceDocumentDetail()
                            {
                                IncId = ".",
                                FileSize = 0,
                                CreatedOn = DateTime.Now
                            },
                            Refetch = true,
                        }, token).ConfigureAwait(true);

                        // Without a returned id the method shows an alert and returns null
                        // immediately.
                        if (newInvoiceDocumentRecord != null && newInvoiceDocumentRecord.Result != null && newInvoiceDocumentRecord.Result.IndId != null)
                        {
                            finalDocumentId = newInvoiceDocumentRecord.Result.IndId;
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice created. Document upload failed!");
                            return null;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // After cancellation finalDocumentId is still blank, so the next block
                        // shows its own failure alert as well.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice created. Document upload failed!");
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                // Uploading needs both a document id and a local file name; otherwise the failure
                // alert is shown and overallSuccess stays false.
                if (!string.IsNullOrWhiteSpace(finalDocumentId) && !string.IsNullOrWhiteSpace(_uploadInvoiceFileName))
                {
                    CreateProgess();
                    AddIsBusy();
                    try
                    {
                        // The matching extension entry, if any, is sent with the upload, and its
                        // extension is recorded as the file type in the status update.
                        if (_cloudEntityExtensionDetails != null)
                        {
                            extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.Equals(new FileInfo(_uploadInvoiceFileName).Extension, StringComparison.OrdinalIgnoreCase));
                        }
                        else
                {
                            extDetail = null;
                        }
                        var cloudDocumentUploadResponse = await this.VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew()
                        {
                            CoyId = coyId,
                            EttId = null,
                        },
                        finalDocumentId, _uploadInvoiceFileName, documentDescription, false, extDetail, token).ConfigureAwait(true);
                        // Only a non-null upload response leads to the status update, and success
                        // depends on that update returning true.
                        if (cloudDocumentUploadResponse != null)
                    {
                            var statusUpdateRequest = new CloudStatusForInvoiceDocumentRequest()
                        {
                            IndId = finalDocumentId,
                                CloudStatus = 2,
                                FileType = extDetail?.DetExtension,
                            };
                            bool statusUpdateResult = await this.VMService.DataService.SSFinanceAPI.UpdateCloudStatusForInvoiceDocument(statusUpdateRequest, token).ConfigureAwait(true);
                            if (statusUpdateResult)
                        {
                                overallSuccess = true;
                            }
                            else
                            {
                                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to upload the invoice document.");
                            }
                        }
                        else
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to upload the invoice document.");
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to upload the invoice document.");
                    }
                    finally
                    {
                        RemoveIsBusy();
                        CleanupProgess();
                    }
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to upload the invoice document.");
                }

                // The audit call runs only after a full success, with company, voucher and
                // description all known; its result is not used.
                if (overallSuccess && !string.IsNullOrWhiteSpace(finalDocumentId) && coyId != null && inhVoucher != null && documentDescription != null)
                {
                    AddIsBusy();
                    try
                    {
                        await VMService.DataService.AccountsServiceCoreAPI.GetDocumentDataForInvoiceAuditLog(new GetDocumentDataForInvoiceAuditLogRequest { CoyId = coyId, InvoiceVoucherId = inhVoucher, DocumentDescription = documentDescription }, token).ConfigureAwait(true);
                    }
                    catch (OperationCanceledException)
                {
                        // This will be received when the busy indicator did not receive IsBusy=false signal due to cancellation.
                }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
            catch (Exception)
            {
            }
            return overallSuccess ? finalDocumentId : null;
        }

        /// <summary>
        /// Creates the indicator once and subscribes to its completion; a second call while one
        /// exists does nothing.
        /// </summary>
        private void CreateProgess()
        {
            if (_progress == null)
            {
                _progress = new ProgressIndicator();
                _progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Unsubscribes before dropping the reference, so the indicator keeps no handler pointing
        /// back here. A second call finds the field null and does nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (_progress != null)
            {
                _progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                _progress = null;
            }
        }

        /// <summary>
        /// Completion and the upload's finally block both end in CleanupProgess; whichever runs
        /// second finds nothing to do.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Receives the selected files, merges them into one PDF in the application data folder and
        /// checks the result before making it the upload file. It is async void because it is a
        /// messenger callback; failures inside the merge are swallowed and show up only as a
        /// missing output file.
        /// </summary>
        private async void MergeDocument(List<Lookup> selectedItems)
        {
            if (_documentPath == null)
            {
                _documentPath = new List<Lookup>();
            }
            if (_documentPath.Any())
            {
                _documentPath.Clear();
            }
            // A null or empty selection leaves _documentPath empty, and nothing else happens.
            if (selectedItems != null && selectedItems.Any())
            {
                _documentPath.AddRange(selectedItems.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }).ToList());
            }

            if (_documentPath != null && _documentPath.Any())
            {
                string encryptedFilePath = "";
                AddIsBusy();
                try
                {
                    // The old output is deleted and the merge done on a worker thread, so the UI
                    // is not blocked while PDFs are read and written.
                    await Task.Run(() =>
                    {
                        var folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        try
                        {
                            // Removes the previous merged file before writing a new one; a failed
                            // delete is ignored.
                            if (!string.IsNullOrWhiteSpace(UploadInvoiceFileName) && File.Exists(UploadInvoiceFileName))
                            {
                                File.Delete(UploadInvoiceFileName);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        var outputFileName = "";
                        if (_documentPath != null && _documentPath.Any())
                        {
                            // The output is named after the first source; for example, a first
                            // entry described "Inv" gives "Inv_MergedEntity.pdf".
                            outputFileName = _documentPath.FirstOrDefault().Description + "_MergedEntity.pdf";
                        }

                        // GetNextFileName only changes the name; Path.Combine then places it in
                        // the roaming application data folder.
                        string fileName = GetNextFileName(outputFileName);
                        encryptedFilePath = Path.Combine(folder, fileName);

                        AddIsBusy();
                        try
                        {
                            try
                            {
                                // Spire.Pdf merges the files in list order and saves the result as
                                // a PDF. If this throws, the error is ignored and the
                                // file-existence check below decides the outcome.
                                PdfDocumentBase doc1 = PdfDocument.MergeFiles(_documentPath.Select(x => x.Identifier).ToArray());
                                doc1.Save(encryptedFilePath, FileFormat.PDF);
                                doc1.Close();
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
                // The merged file goes through the same in-use, type and size checks as dropped
                // files.
                if (!string.IsNullOrWhiteSpace(encryptedFilePath) && File.Exists(encryptedFilePath))
                {
                    string attachmentUploadFilefilter = "";
                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
                    {
                        foreach (var item in _cloudEntityExtensionDetails)
                        {
                            attachmentUploadFilefilter += item.DetName + "|*" + item.DetExtension + "|";
                        }
                        attachmentUploadFilefilter = attachmentUploadFilefilter.Trim('|');
                    }

                    FileDialogParameters parameters = new FileDialogParameters(true) { Filter = attachmentUploadFilefilter, Title = "Open", Multiselect = true };
                    string invalidReason = string.Empty;
                    List<string> validFileNames = new List<string>();
                    bool isValid = true;
                    parameters.FileName = encryptedFilePath;
                    string fileValidateMessage = parameters.IsFileinUse();
                    // No existence fallback is needed here, since the enclosing check has just
                    // confirmed the file exists.
                    var size = (new FileInfo(encryptedFilePath).Length) / 1048576.0;
                    var maxSize = 10.0;

                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(encryptedFilePath).Extension.ToLower()))
                    {
                        var extension = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(encryptedFilePath).Extension.ToLower());
                        if (extension != null)
                        {
                            maxSize = extension.CteMaxUploadSize / 1048576.0;
                        }
                    }

                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        if (string.IsNullOrEmpty(Path.GetExtension(parameters.FileName)) || !parameters.ValidateSelectedFileForExtension())
                        {
                            invalidReason = (invalidReason + $"Sorry! File {encryptedFilePath} is not an acceptable type.") + Environment.NewLine;
                            isValid = false;
                        }

                        if (size > maxSize)
                        {
                            invalidReason = (invalidReason + $"File {encryptedFilePath} is greater than {Math.Round(maxSize, 2)} MB!") + Environment.NewLine;
                            isValid = false;
                        }
                        else if (size <= 0)
                        {
                            invalidReason = (invalidReason + $"Sorry! Size of file {encryptedFilePath} is 0 bytes.") + Environment.NewLine;
                            isValid = false;
                        }
                    }
                    else
                    {
                        invalidReason += fileValidateMessage;
                        isValid = false;
                    }

                    // Cleared first, so setting the path again counts as a change for Set even
                    // when it equals the previous value. That makes the preview reopen on every
                    // successful merge.
                    UploadInvoiceFileName = null;
                    // Unlike DropFile, the collected reasons are shown to the user.
                    if (!string.IsNullOrWhiteSpace(invalidReason))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, invalidReason);
                    }
                    if (isValid)
                    {
                        // Assigning a non-blank path here opens the preview through
                        // OnInvoiceFileNameChanged.
                        UploadInvoiceFileName = encryptedFilePath;
                    }
                }
                else
                {
                    // No merged file exists, so both the upload name and the source list are
                    // reset.
                    UploadInvoiceFileName = null;
                    if (_documentPath != null && _documentPath.Any())
                    {
                        _documentPath.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Inserts or increments a bracketed counter before the extension until File.Exists reports
        /// no file with that name. For example "A.pdf" becomes "A(1).pdf", then "A(2).pdf". The
        /// check uses the name exactly as it is passed in.
        /// </summary>
        private string GetNextFileName(String fileName)
        {
            string extension = Path.GetExtension(fileName);
            int i = 0;

            while (File.Exists(fileName))
            {
                if (i == 0)
                    fileName = fileName.Replace(extension, "(" + ++i + ")" + extension);
                else
                    fileName = fileName.Replace("(" + i + ")" + extension, "(" + ++i + ")" + extension);
            }

            return fileName;
        }

        /// <summary>
        /// Builds the lookups used when the company type is Vessel; every lookup reports selections
        /// through RaiseAuxilarySelectionChangeValueChanged.
        /// </summary>
        private void InitializeAllEntityAuxCodeLookUp(string coyId)
        {
            EntityVesselLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Vessel, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            ExpenseAuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Expense, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            Aux7Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Aux7, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            Aux8Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Aux8, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            GroupLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Group, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            DepartmentLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Department, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            ProjectLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Project, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            EmployeeLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Employee, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            Aux9Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Aux9, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            HfmC1Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.HFMC1, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            HfmC3Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.HFMC3, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
        }

        /// <summary>
        /// Builds the lookups used for every other company type, with the same selection callback.
        /// </summary>
        private void InitializeAllVesselAuxCodeLookUp(string coyId)
        {
            InsuranceClaimAuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.claims, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            SeasonalAuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Seasonal, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            NationalityAuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Nationality, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            RankAuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Rank, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            VesselAuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Vesselmgmt, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            General1AuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.General1, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
            General3AuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.General3, coyId, RaiseAuxilarySelectionChangeValueChanged, false);
        }

        /// <summary>
        /// Stores a lookup's selection in the matching property, but only while the current
        /// account's flags mark that auxiliary as applicable; otherwise the property is cleared.
        /// When ApplicableAuxFlags is null every case clears, because a null-conditional read
        /// compared with true is false.
        /// </summary>
        private void RaiseAuxilarySelectionChangeValueChanged(Auxiliary auxType, AuxiliaryListLookupWrapper param)
        {
            switch (auxType)
            {
                case Auxiliary.Vessel:
                    if (ApplicableAuxFlags?.Vessel == true)
                    {
                        EntityVesselLookupSelectedItem = param;
                    }
                    else
                    {
                        EntityVesselLookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.Expense:
                    if (ApplicableAuxFlags?.Expense == true)
                    {
                        ExpenseAuxLookupSelectedItem = param;
                    }
                    else
                    {
                        ExpenseAuxLookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.Aux7:
                    if (ApplicableAuxFlags?.Aux7 == true)
                    {
                        Aux7LookupSelectedItem = param;
                    }
                    else
                    {
                        Aux7LookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.Aux8:
                    if (ApplicableAuxFlags?.Aux8 == true)
                    {
                        Aux8LookupSelectedItem = param;
                    }
                    else
                    {
                        Aux8LookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.Aux9:
                    if (ApplicableAuxFlags?.Aux9 == true)
                    {
                        Aux9LookupSelectedItem = param;
                    }
                    else
                    {
                        Aux9LookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.Group:
                    if (ApplicableAuxFlags?.Group == true)
                    {
                        GroupLookupSelectedItem = param;
                    }
                    else
                    {
                        GroupLookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.Department:
                    if (ApplicableAuxFlags?.Department == true)
                    {
                        DepartmentLookupSelectedItem = param;
                    }
                    else
                    {
                        DepartmentLookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.Project:
                    if (ApplicableAuxFlags?.Project == true)
                    {
                        ProjectLookupSelectedItem = param;
                    }
                    else
                    {
                        ProjectLookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.Employee:
                    if (ApplicableAuxFlags?.Employee == true)
                    {
                        EmployeeLookupSelectedItem = param;
                    }
                    else
                    {
                        EmployeeLookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.HFMC1:
                    if (ApplicableAuxFlags?.Hfmc1 == true)
                    {
                        HfmC1LookupSelectedItem = param;
                    }
                    else
                    {
                        HfmC1LookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.HFMC3:
                    if (ApplicableAuxFlags?.Hfmc3 == true)
                    {
                        HfmC3LookupSelectedItem = param;
                    }
                    else
                    {
                        HfmC3LookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.claims:
                    if (ApplicableAuxFlags?.AuxClaims == true)
                    {
                        InsuranceClaimAuxLookupSelectedItem = param;
                    }
                    else
                    {
                        InsuranceClaimAuxLookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.Seasonal:
                    if (ApplicableAuxFlags?.AuxSeasonal == true)
                    {
                        SeasonalAuxLookupSelectedItem = param;
                    }
                    else
                    {
                        SeasonalAuxLookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.Nationality:
                    if (ApplicableAuxFlags?.AuxNationality == true)
                    {
                        NationalityAuxLookupSelectedItem = param;
                    }
                    else
                    {
                        NationalityAuxLookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.Rank:
                    if (ApplicableAuxFlags?.AuxRank == true)
                    {
                        RankAuxLookupSelectedItem = param;
                    }
                    else
                    {
                        RankAuxLookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.Vesselmgmt:
                    if (ApplicableAuxFlags?.AuxVessel == true)
                    {
                        VesselAuxLookupSelectedItem = param;
                    }
                    else
                    {
                        VesselAuxLookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.General1:
                    if (ApplicableAuxFlags?.AuxGeneral1 == true)
                    {
                        General1AuxLookupSelectedItem = param;
                    }
                    else
                    {
                        General1AuxLookupSelectedItem = null;
                    }
                    break;
                case Auxiliary.General3:
                    if (ApplicableAuxFlags?.AuxGeneral3 == true)
                    {
                        General3AuxLookupSelectedItem = param;
                    }
                    else
                    {
                        General3AuxLookupSelectedItem = null;
                    }
                    break;
                // Auxiliary kinds without a property here are ignored, though command states are
                // still refreshed.
                default:
                    break;
            }

            // Refreshes commands so Save reacts to the new selection.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Asks the server which auxiliaries the account requires, preselects the company's default
        /// HFM C1 and C3 values when they are required, and shows the aux panel if any flag is set.
        /// Without an account or a loaded company, the flags are reset to null, which hides the
        /// panel and disables every aux rule.
        /// </summary>
        private async Task GetAuxCodeDetailsAsync(string accountId)
        {
            if (!string.IsNullOrWhiteSpace(accountId) && _accountingCompany != null && !string.IsNullOrWhiteSpace(_accountingCompany.AccountingCompanyId))
            {
                AddIsBusy();
                // The shared cancellation token is replaced before the request, the same pair of
                // calls RefreshAsync and SaveAsync use.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                AuxiliarySearchRequest request = new AuxiliarySearchRequest()
                {
                    AccountingCompanyId = _accountingCompany.AccountingCompanyId,
                    AccountId = accountId
                };
                try
                {
                    // On cancellation the flags keep their previous value.
                    ApplicableAuxFlags = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(request, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                    // This will be received when the busy indicator did not receive IsBusy=false signal due to cancellation.
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The defaults are assigned to the lookup control's SelectedItem, not directly to
                // HfmC1LookupSelectedItem or HfmC3LookupSelectedItem.
                if (CompanyHFMAuxDetail != null && ApplicableAuxFlags != null && ApplicableAuxFlags.Hfmc1 != null && ApplicableAuxFlags.Hfmc1 == true)
                    HfmC1Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { Description = CompanyHFMAuxDetail.Hfmc1Desc, Identifier = CompanyHFMAuxDetail.DefaultHfmc1, ShortCode = CompanyHFMAuxDetail.Hfmc1ShortCode }, Auxiliary.HFMC1);

                if (CompanyHFMAuxDetail != null && ApplicableAuxFlags != null && ApplicableAuxFlags.Hfmc3 != null && ApplicableAuxFlags.Hfmc3 == true)
                    HfmC3Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { Description = CompanyHFMAuxDetail.Hfmc3Desc, Identifier = CompanyHFMAuxDetail.DefaultHfmc3, ShortCode = CompanyHFMAuxDetail.Hfmc3ShortCode }, Auxiliary.HFMC3);
            }
            else
            {
                ApplicableAuxFlags = null;
            }
            // Visible when at least one of the eighteen flags is true; null flags give false.
            IsAuxDetailVisible = ApplicableAuxFlags != null && (ApplicableAuxFlags.Vessel == true || ApplicableAuxFlags.Department == true || ApplicableAuxFlags.Expense == true || ApplicableAuxFlags.Group == true || ApplicableAuxFlags.Project == true || ApplicableAuxFlags.Aux7 == true || ApplicableAuxFlags.Aux8 == true || ApplicableAuxFlags.Employee == true || ApplicableAuxFlags.Aux9 == true || ApplicableAuxFlags.Hfmc1 == true || ApplicableAuxFlags.Hfmc3 == true || ApplicableAuxFlags.AuxClaims == true || ApplicableAuxFlags.AuxSeasonal == true || ApplicableAuxFlags.AuxNationality == true || ApplicableAuxFlags.AuxRank == true || ApplicableAuxFlags.AuxVessel == true || ApplicableAuxFlags.AuxGeneral1 == true || ApplicableAuxFlags.AuxGeneral3 == true);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Registers the property rules that Validate checks. The account and date rules apply only
        /// in View mode and the aux rules only in Save mode, chosen by _isAuxCodeTobeValidated; the
        /// document rule, if registered, applies in both.
        /// </summary>
        private void AddValidationRules()
        {
            string nullValidationMessage = null;
            if (IsInvoiceDocumentMandatory)
            {
                AddPropertyValidation(() => UploadInvoiceFileName, () => string.IsNullOrWhiteSpace(UploadInvoiceFileName) ? "Document is missing." : null);
            }
            // Fails only in View mode; for example, pressing View with no account selected gives
            // "PL account code cannot be blank.".
            AddPropertyValidation(() => AccountId, () => !_isAuxCodeTobeValidated && string.IsNullOrWhiteSpace(AccountId) ? "PL account code cannot be blank." : string.Empty);
            AddPropertyValidation(() => StartDate, ValidateStartDate);
            AddPropertyValidation(() => EndDate, ValidateEndDate);
            // Each aux rule fails only when Save mode is on, flags are loaded, the auxiliary is
            // required and nothing is selected. For example, a required Department with no
            // selection gives "Department aux is mandatory.".
            AddPropertyValidation(() => EntityVesselLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.Vessel == true && EntityVesselLookupSelectedItem == null ? "Vessel aux is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => ExpenseAuxLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.Expense == true && ExpenseAuxLookupSelectedItem == null ? "Expense aux is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => Aux7LookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.Aux7 == true && Aux7LookupSelectedItem == null ? "Aux 7 is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => Aux8LookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.Aux8 == true && Aux8LookupSelectedItem == null ? "Aux 8 is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => GroupLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.Group == true && GroupLookupSelectedItem == null ? "Group aux is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => DepartmentLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.Department == true && DepartmentLookupSelectedItem == null ? "Department aux is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => ProjectLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.Project == true && ProjectLookupSelectedItem == null ? "Project aux is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => EmployeeLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.Employee == true && EmployeeLookupSelectedItem == null ? "Employee aux is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => Aux9LookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.Aux9 == true && Aux9LookupSelectedItem == null ? "Aux 9 is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => HfmC1LookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.Hfmc1 == true && HfmC1LookupSelectedItem == null ? "HFM C1 aux is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => HfmC3LookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.Hfmc3 == true && HfmC3LookupSelectedItem == null ? "HFM C3 aux is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => InsuranceClaimAuxLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.AuxClaims == true && InsuranceClaimAuxLookupSelectedItem == null ? "Insurance claim is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => SeasonalAuxLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.AuxSeasonal == true && SeasonalAuxLookupSelectedItem == null ? "Seasonal aux is missing." : nullValidationMessage);
            AddPropertyValidation(() => NationalityAuxLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.AuxNationality == true && NationalityAuxLookupSelectedItem == null ? "Nationality is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => RankAuxLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.AuxRank == true && RankAuxLookupSelectedItem == null ? "Rank is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => VesselAuxLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.AuxVessel == true && VesselAuxLookupSelectedItem == null ? "Vessel aux is mandatory." : nullValidationMessage);
            AddPropertyValidation(() => General1AuxLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.AuxGeneral1 == true && General1AuxLookupSelectedItem == null ? "General 1 aux is missing." : nullValidationMessage);
            AddPropertyValidation(() => General3AuxLookupSelectedItem, () => CanValidateAuxCode() && ApplicableAuxFlags.AuxGeneral3 == true && General3AuxLookupSelectedItem == null ? "General 3 aux is missing." : nullValidationMessage);
        }

        /// <summary>
        /// Aux rules are skipped while generating journals and whenever no account flags are
        /// loaded.
        /// </summary>
        private bool CanValidateAuxCode()
        {
            return _isAuxCodeTobeValidated && ApplicableAuxFlags != null;
        }

        /// <summary>
        /// Date rules run only in View mode. A start on the same day as the end fails, because the
        /// comparison is &gt;= on dates.
        /// </summary>
        private string ValidateStartDate()
        {
            string nullValidationMessage = string.Empty;

            if (_isAuxCodeTobeValidated)
            {
                return nullValidationMessage;
            }

            if (!StartDate.HasValue)
            {
                return "Start date cannot be blank.";
            }

            if (StartDate.HasValue && EndDate.HasValue && StartDate.Value.Date >= EndDate.Value.Date)
            {
                return "Start date should be less than end date.";
            }

            return nullValidationMessage;
        }

        /// <summary>
        /// Checks run in order and the first failure is returned: blank, not after start, before
        /// the posting date, then on or before the ledger cutoff. An end equal to the posting date
        /// passes, but an end equal to the cutoff fails.
        /// </summary>
        private string ValidateEndDate()
        {
            string nullValidationMessage = string.Empty;

            if (_isAuxCodeTobeValidated)
            {
                return nullValidationMessage;
            }

            if (!EndDate.HasValue)
            {
                return "End date cannot be blank.";
            }

            if (StartDate.HasValue && EndDate.HasValue && StartDate.Value.Date >= EndDate.Value.Date)
            {
                return "End date should be greater than start date.";
            }

            if (EndDate.HasValue && PostedDate.HasValue && EndDate.Value.Date < PostedDate.Value.Date)
            {
                return "End date should be greater than or equal to invoice posted date.";
            }

            if (EndDate.HasValue && _generalLedgerCutoffDate != null && EndDate.Value.Date <= _generalLedgerCutoffDate.Value.Date)
            {
                return "End date should be greater than general ledger cutoff date.";
            }

            return nullValidationMessage;
        }

        /// <summary>
        /// Validates in View mode and generates journals, first asking for confirmation when the
        /// start date is more than a year before today. Answering No leaves the existing journals
        /// and flags unchanged.
        /// </summary>
        private void ViewJournalDetails()
        {
            _isAuxCodeTobeValidated = false;
            if (this.Validate())
            {
                // Compares dates only: a start exactly one year before today does not prompt, and
                // one day earlier does.
                if (StartDate.HasValue && StartDate.Value.Date < DateTime.Now.Date.AddYears(-1))
                {
                    DialogParameters dialogParameters = new DialogParameters()
                    {
                        Content = "Start date is more than one year old. Do you want to continue?",
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = (bool? value) =>
                        {
                            if (object.Equals(value, true))
                            {
                                GenerateJournalVouchers();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    GenerateJournalVouchers();
                }
            }
            // Runs even when validation fails, so command states always reflect the latest flags.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Splits InvoiceAmount over the days from StartDate to EndDate, one journal per calendar
        /// month, each journal dated the last day of its month.
        /// </summary>
        private void GenerateJournalVouchers()
        {
            // StartDate and EndDate are read with .Value. This relies on ViewJournalDetails
            // having validated the dates. PostedDate, set by RefreshAsync from the invoice line,
            // is only applied when the line has one.
            DateTime transactionStartDate = StartDate.Value;
            decimal cumulativeAmount = default(decimal);
            double totalActualDays = 0;
            double remainingDays = 0;

            // Both ends are inclusive. With StartDate on the 15th of a 31-day month M1, a 28-day
            // M2 and EndDate on the 14th of M3, this gives 17 + 28 + 14 = 59 days.
            NumberOfDays = Convert.ToInt16((EndDate.Value.Date - StartDate.Value.Date).TotalDays) + 1;
            NumberOfMonths = 0;
            if (JournalCollection == null)
            {
                JournalCollection = new SpecialisedObservableCollection<GeneralLedgerVoucherDetailViewModel>(NavigationContext);
            }
            // Earlier journals are cleaned up and removed, so regeneration always starts from an
            // empty list.
            if (JournalCollection != null && JournalCollection.Any())
            {
                JournalCollection.CleanupItems();
                JournalCollection.Clear();
            }
            // Each pass produces one journal; the loop ends once the next period would start after
            // EndDate.
            while (transactionStartDate.Date <= EndDate.Value.Date)
            {
                GeneralLedgerVoucherDetailViewModel journal = new GeneralLedgerVoucherDetailViewModel(NavigationContext);
                DateTime lastDayOfMonth = new DateTime(transactionStartDate.Year, transactionStartDate.Month, DateTime.DaysInMonth(transactionStartDate.Year, transactionStartDate.Month));
                // Months ending before the posting month are folded into it. Starting on the 15th
                // of M1 with a posting date in M3, the first journal is dated the last day of M3
                // and covers M1 through M3.
                if (PostedDate.HasValue && lastDayOfMonth.Date < PostedDate.Value.Date)
                {
                    lastDayOfMonth = new DateTime(PostedDate.Value.Date.Year, PostedDate.Value.Date.Month, DateTime.DaysInMonth(PostedDate.Value.Date.Year, PostedDate.Value.Date.Month));
                }
                journal.TransactionDate = lastDayOfMonth;
                // The final journal counts days only up to EndDate, but it is still dated the last
                // day of its month.
                DateTime endDateOfMonth = journal.TransactionDate.Value.Date < EndDate.Value.Date ? journal.TransactionDate.Value.Date : EndDate.Value.Date;
                totalActualDays = (endDateOfMonth.Date - transactionStartDate.Date).TotalDays + 1;
                remainingDays += totalActualDays;

                // Each amount is the rounded cumulative share minus what was already assigned, so
                // rounding never drifts and the total equals the rounded invoice amount. For 1000
                // over the 59 days above: 17/59 gives 288.14; 45/59 gives 762.71, so 474.57; 59/59
                // gives 1000.00, so 237.29.
                decimal remainingAmount = Math.Round((Convert.ToDecimal(remainingDays / NumberOfDays) * InvoiceAmount.GetValueOrDefault()), 2) - cumulativeAmount;
                journal.Amount = remainingAmount;
                cumulativeAmount += remainingAmount;
                journal.CumulativeAmount = cumulativeAmount;
                // Without an invoice line the remark is just "Prepayment ".
                journal.Remarks = "Prepayment " + (_invoiceLineDetail != null ? _invoiceLineDetail.SupplierName + " " + _invoiceLineDetail.ReferenceNumber : "");
                // The next period starts the day after this journal's date.
                transactionStartDate = journal.TransactionDate.Value.Date.AddDays(1);
                NumberOfMonths++;
                JournalCollection.Add(journal);
            }
            // Marks the journals as current for Save and enables SaveCommand through CanSave.
            _isPrepaymentParameterModified = false;
            _isClickedOnView = true;
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            return _isClickedOnView;
        }

        /// <summary>
        /// Switches validation to Save mode, then refuses to continue if parameters changed since
        /// the last generation. Otherwise it checks currency compatibility and the aux and document
        /// rules before starting SaveAsync.
        /// </summary>
        private void Save()
        {
            _isAuxCodeTobeValidated = true;
            // Save mode stays on after this return, so aux errors stay visible until View is
            // pressed again.
            if (_isPrepaymentParameterModified)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Prepayment parameter(s) are changed, please generate journal(s) again.");
            }
            else if (IsCurrencyValid() && this.Validate())
            {
                // The task is stored but not awaited; SaveAsync reports its own outcome through
                // dialogs.
                var saveResult = SaveAsync();
            }
        }

        /// <summary>
        /// Builds the prepayment request from the invoice line and the generated journals. If the
        /// invoice has no document, it gives the header one, then asks the server to create the
        /// vouchers and to copy the document onto them. On success it closes the dialog and
        /// notifies the parent token and a fixed token.
        /// </summary>
        private async Task SaveAsync()
        {
            var prepayment = new EntPrepaymentVoucherDetail();
            if (_accountingCompany != null)
            {
                prepayment.AccountingCompanyId = _accountingCompany.AccountingCompanyId;
            }
            if (_invoiceLineDetail != null)
            {
                prepayment.VoucherNumber = _invoiceLineDetail.VoucherNumber;
                prepayment.IndId = _invoiceLineDetail.IndId;
                prepayment.FipId = _invoiceLineDetail.FipId;
                // Dates fall back to the current time when unset.
                prepayment.StartDate = StartDate ?? DateTime.Now;
                prepayment.EndDate = EndDate ?? DateTime.Now;
                prepayment.PostedDate = PostedDate ?? DateTime.Now;
                prepayment.AstId = _invoiceLineDetail.AstId;
            }
            if (JournalCollection != null && JournalCollection.Any() && _invoiceLineDetail != null)
            {
                // Only the sign of the invoice amount matters here; the journal amounts were
                // already computed from InvoiceAmount.
                decimal invoiceAmount = _invoiceLineDetail.InvoiceAmount ?? default(decimal);
                string debitAccId, creditAccId;
                AuxiliaryDetail debitAuxDetail;
                AuxiliaryDetail creditAuxDetail;
                // A negative invoice amount swaps the sides: the invoice line's account is debited
                // and the selected PL account credited. The lookup aux detail always goes with the
                // selected account, and the invoice's aux codes with the invoice account.
                if (invoiceAmount < default(decimal))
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

                // Every voucher shares the same accounts, aux details and currency and links back
                // to the invoice voucher number; only date, amount and remarks differ.
                prepayment.GeneratedVouchers = new List<GeneralLedgerVoucherDetail>();
                // Fill the list using journal collection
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
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                UpdateResponse<EntPrepaymentVoucherDetail> response = null;
                bool shouldGeneratePrepaymentVouchers = false;
                // An upload is attempted only when the invoice line has no document yet.
                if (string.IsNullOrWhiteSpace(_invoiceLineDetail.DocumentIdentifier))
                {
                    string docUploaded = null;
                    if (!string.IsNullOrWhiteSpace(_uploadInvoiceFileName))
                    {
                        AddIsBusy();
                        try
                        {
                            // The identifier passed here is blank in this branch, so
                            // UploadDocument always creates a new document record first.
                            docUploaded = await UploadDocument(_invoiceLineDetail.DocumentIdentifier, _invoiceLineDetail.CoyId, _invoiceLineDetail.VoucherNumber);
                        }
                        catch (OperationCanceledException)
                        {
                            // This will be received when the busy indicator did not receive IsBusy=false signal due to cancellation.
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    }
                    // The header is updated even when no upload happened or the upload failed; in
                    // that case InhIndId is null.
                    InvoiceHdrReq updateInvoiceHdrReq = new InvoiceHdrReq()
                    {
                        AccountingCompanyId = _invoiceLineDetail.CoyId,
                        VoucherNumber = _invoiceLineDetail.VoucherNumber,
                        InhIndId = docUploaded ?? null,
                    };
                    bool invoiceHdrUpdated = false;
                    AddIsBusy();
                    try
                    {
                        invoiceHdrUpdated = await VMService.DataService.AccountsServiceCoreAPI.UpdateInvoiceHdrDocumentId(updateInvoiceHdrReq, token).ConfigureAwait(true);
                    }
                    catch (OperationCanceledException)
                    {
                        // This will be received when the busy indicator did not receive IsBusy=false signal due to cancellation.
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // Vouchers are generated only after the header update succeeds.
                    if (invoiceHdrUpdated)
                    {
                        shouldGeneratePrepaymentVouchers = true;
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to upload the invoice document.");
                    }
                }
                else
                {
                    shouldGeneratePrepaymentVouchers = true;
                }
                if (shouldGeneratePrepaymentVouchers)
                {
                    // Asks the server to return the saved result, whose VoucherNumList is read
                    // below.
                    prepayment.RefreshAfterSave = true;
                    AddIsBusy();
                    try
                    {
                        response = await VMService.DataService.AccountsServiceCoreAPI.GenerateEntPrepaymentVouchers(prepayment, token).ConfigureAwait(true);
                    }
                    catch (OperationCanceledException)
                    {
                        // This will be received when the busy indicator did not receive IsBusy=false signal due to cancellation.
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // A null response, including one caused by cancellation, is treated as
                    // failure.
                    if (response != null)
                    {
                        string requestId = null;
                        // Copying the document onto the new vouchers is requested only when the
                        // server returned voucher numbers. Otherwise requestId stays null, and the
                        // failure alert below is shown before the success message.
                        if (response.Result != null && response.Result.VoucherNumList != null && response.Result.VoucherNumList.Any())
                        {
                            try
                            {
                                AddIsBusy();
                                requestId = await VMService.DataService.AccountsServiceCoreAPI.CopyEntityPrepaymentVoucherDocProcess(new EntPrepaymentVoucherDetail()
                                {
                                    AccountingCompanyId = _accountingCompany?.AccountingCompanyId,
                                    VoucherNumber = _invoiceLineDetail?.VoucherNumber,
                                    AstId = _invoiceLineDetail?.AstId,
                                    VoucherNumList = response.Result.VoucherNumList
                                }, token);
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
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Auto link document upload request for the generated voucher(s) has been initiated.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to initiate auto link document upload request for the generated voucher(s).");
                        }
                        // The success message and closing follow any non-null response, whatever
                        // happened to the document copy request.
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Prepayment voucher generated successfully.");
                        CloseAfterSave();
                        // The first message goes to the caller's token from RefreshAsync, the
                        // second to a fixed token; both carry the company id, or an empty string
                        // when no company was loaded.
                        Messenger.Default.Send(_accountingCompany == null ? string.Empty : _accountingCompany.AccountingCompanyId, _parentId);
                        Messenger.Default.Send(_accountingCompany == null ? string.Empty : _accountingCompany.AccountingCompanyId, "GenerateEntityPrepaymentVoucherToken");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Could not generate Prepayment voucher.");
                    }
                }
            }
        }

        /// <summary>
        /// Builds the auxiliary detail for one side of the vouchers. With true, values come from
        /// the lookup selections allowed by ApplicableAuxFlags, and null is returned when no flags
        /// are loaded. With false, values come from the invoice's aux list, and null is returned
        /// when that list is empty.
        /// </summary>
        private AuxiliaryDetail GetAuxDetail(bool isgetFromLookups)
        {
            #region aux detail

            AuxiliaryDetail auxDetail = null;

            if (isgetFromLookups)
            {
                if (ApplicableAuxFlags != null)
                {
                    auxDetail = new AuxiliaryDetail();
                    // Most auxiliaries send the selection's ShortCode, but nationality and rank
                    // send its Identifier.
                    if (ApplicableAuxFlags.Vessel == true && EntityVesselLookupSelectedItem != null && EntityVesselLookupSelectedItem.Entity != null)
                    {
                        auxDetail.EntityVesselId = EntityVesselLookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.Department == true && DepartmentLookupSelectedItem != null && DepartmentLookupSelectedItem.Entity != null)
                    {
                        auxDetail.DepartmentId = DepartmentLookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.Employee == true && EmployeeLookupSelectedItem != null && EmployeeLookupSelectedItem.Entity != null)
                    {
                        auxDetail.EmployeeId = EmployeeLookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.Project == true && ProjectLookupSelectedItem != null && ProjectLookupSelectedItem.Entity != null)
                    {
                        auxDetail.ProjectId = ProjectLookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.Group == true && GroupLookupSelectedItem != null && GroupLookupSelectedItem.Entity != null)
                    {
                        auxDetail.GroupId = GroupLookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.Expense == true && ExpenseAuxLookupSelectedItem != null && ExpenseAuxLookupSelectedItem.Entity != null)
                    {
                        auxDetail.ExpenseId = ExpenseAuxLookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.Aux7 == true && Aux7LookupSelectedItem != null && Aux7LookupSelectedItem.Entity != null)
                    {
                        auxDetail.Aux7Id = Aux7LookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.Aux8 == true && Aux8LookupSelectedItem != null && Aux8LookupSelectedItem.Entity != null)
                    {
                        auxDetail.Aux8Id = Aux8LookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.Aux9 == true && Aux9LookupSelectedItem != null && Aux9LookupSelectedItem.Entity != null)
                    {
                        auxDetail.Aux9Id = Aux9LookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.Hfmc1 == true && HfmC1LookupSelectedItem != null && HfmC1LookupSelectedItem.Entity != null)
                    {
                        auxDetail.Hfmc1ShortCode = HfmC1LookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.Hfmc3 == true && HfmC3LookupSelectedItem != null && HfmC3LookupSelectedItem.Entity != null)
                    {
                        auxDetail.Hfmc3ShortCode = HfmC3LookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.AuxClaims == true && InsuranceClaimAuxLookupSelectedItem != null && InsuranceClaimAuxLookupSelectedItem.Entity != null)
                    {
                        auxDetail.ClaimsId = InsuranceClaimAuxLookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.AuxSeasonal == true && SeasonalAuxLookupSelectedItem != null && SeasonalAuxLookupSelectedItem.Entity != null)
                    {
                        auxDetail.SeasonalId = SeasonalAuxLookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.AuxNationality == true && NationalityAuxLookupSelectedItem != null && NationalityAuxLookupSelectedItem.Entity != null)
                    {
                        auxDetail.NationalityId = NationalityAuxLookupSelectedItem.Entity.Identifier;
                    }
                    if (ApplicableAuxFlags.AuxRank == true && RankAuxLookupSelectedItem != null && RankAuxLookupSelectedItem.Entity != null)
                    {
                        auxDetail.CrewRankId = RankAuxLookupSelectedItem.Entity.Identifier;
                    }
                    if (ApplicableAuxFlags.AuxVessel == true && VesselAuxLookupSelectedItem != null && VesselAuxLookupSelectedItem.Entity != null)
                    {
                        auxDetail.VesselManagementId = VesselAuxLookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.AuxGeneral1 == true && General1AuxLookupSelectedItem != null && General1AuxLookupSelectedItem.Entity != null)
                    {
                        auxDetail.General1Id = General1AuxLookupSelectedItem.Entity.ShortCode;
                    }
                    if (ApplicableAuxFlags.AuxGeneral3 == true && General3AuxLookupSelectedItem != null && General3AuxLookupSelectedItem.Entity != null)
                    {
                        auxDetail.General3Id = General3AuxLookupSelectedItem.Entity.ShortCode;
                    }
                }
            }
            else
            {
                if (_invoiceAuxDetail != null && _invoiceAuxDetail.Any())
                {
                    auxDetail = new AuxiliaryDetail();
                    // Each entry is matched by comparing its LookupCode with the enum description,
                    // and the first match sets one field. Entries with no code or no match are
                    // skipped, and a later entry with the same code overwrites an earlier one.
                    _invoiceAuxDetail.ForEach(x =>
                    {
                        if (!string.IsNullOrWhiteSpace(x.LookupCode))
                        {
                            if (x.LookupCode.Equals(Auxiliary.Vessel.GetDescription().ToString()))
                            {
                                auxDetail.EntityVesselId = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.Department.GetDescription().ToString()))
                            {
                                auxDetail.DepartmentId = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.Employee.GetDescription().ToString()))
                            {
                                auxDetail.EmployeeId = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.Project.GetDescription().ToString()))
                            {
                                auxDetail.ProjectId = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.Group.GetDescription().ToString()))
                            {
                                auxDetail.GroupId = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.Expense.GetDescription().ToString()))
                            {
                                auxDetail.ExpenseId = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.Aux7.GetDescription().ToString()))
                            {
                                auxDetail.Aux7Id = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.Aux8.GetDescription().ToString()))
                            {
                                auxDetail.Aux8Id = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.Aux9.GetDescription().ToString()))
                            {
                                auxDetail.Aux9Id = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.HFMC1.GetDescription().ToString()))
                            {
                                auxDetail.Hfmc1ShortCode = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.HFMC3.GetDescription().ToString()))
                            {
                                auxDetail.Hfmc3ShortCode = x.Identifier;
                            }
                            else if (x.LookupCode.Equals(Auxiliary.claims.GetDescription().ToString()))
                            {
                                auxDetail.ClaimsId = x.Identifier;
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
                            else if (x.LookupCode.Equals(Auxiliary.Vesselmgmt.GetDescription().ToString()))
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
            #endregion
            return auxDetail;
        }

        /// <summary>
        /// Handles a new PL account: marks generated journals stale, clears every aux selection so
        /// none from the previous account remain, then loads the new account's flags.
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

            // The task is discarded, so flags and panel visibility update whenever it completes.
            _ = GetAuxCodeDetailsAsync(AccountId);
        }

        /// <summary>
        /// Blocks saving when the PL account's currency type conflicts with the invoice currency.
        /// Local accounts need the company base currency to equal the invoice currency; Single
        /// accounts need their own currency to equal it, so a Single USD account against an EUR
        /// invoice fails. Other types, or missing data, pass.
        /// </summary>
        private bool IsCurrencyValid()
        {
            if (AccountCodeLookup?.SelectedItem != null && AccountCodeLookup.SelectedItem.ChartCurrencyType != null && _invoiceLineDetail != null && !string.IsNullOrWhiteSpace(_invoiceLineDetail.CurId))
            {
                var selectedAccount = AccountCodeLookup.SelectedItem;
                // && binds tighter than ||, so each currency type is tested with its own pair of
                // conditions.
                if (selectedAccount.ChartCurrencyType == ChartDetailCurrencyType.Local && _accountingCompany != null && _accountingCompany.BaseCurrency != _invoiceLineDetail.CurId ||
                selectedAccount.ChartCurrencyType == ChartDetailCurrencyType.Single && selectedAccount.ChartCurrencyId != _invoiceLineDetail.CurId)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Selected PL account is invalid due to invoice currency and account currency mismatch: {AccountId}.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Loads the accounting company and copies out its cutoff date, chart header and type. A
        /// blank coyId or a cancelled call leaves these fields unset, so RefreshAsync then takes
        /// the non-Vessel branch.
        /// </summary>
        private async Task GetAccountingCompanyDetails(string coyId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(coyId))
            {
                AddIsBusy();
                try
                {
                    _accountingCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(new GetAccountingCompanyByCoyIdRequest { AccountingCompanyId = coyId, IsCalledFromAP = true }, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                    // This will be received when the busy indicator did not receive IsBusy=false signal due to cancellation.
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
                        // The account lookup is then limited to the company's chart; this relies
                        // on Initialise having created the lookup and its filter.
                        AccountCodeLookup.Filter.ChartHeaderId = _accountingCompany.ChartHeaderId;
                    }
                    _coyType = _accountingCompany.AccountingCompanyType;
                }
            }
        }

        /// <summary>
        /// Loads the invoice's auxiliary codes. It is skipped for a blank id, which leaves
        /// _invoiceAuxDetail null, so GetAuxDetail(false) returns null.
        /// </summary>
        private async Task GetInvoiceAuxDetailAsync(string indId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(indId))
            {
                AddIsBusy();
                try
                {
                    _invoiceAuxDetail = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuxDetailByIndId(indId, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                    // This will be received when the busy indicator did not receive IsBusy=false signal due to cancellation.
                }
                finally
            {
                RemoveIsBusy();
            }
        }
        }

        /// <summary>
        /// Loads the company's HFM defaults by company id only. It runs even when coyid is null;
        /// GetAuxCodeDetailsAsync later reads the result.
        /// </summary>
        private async Task GetCompanyHFMDetails(string coyid, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                var purchaseOrderAuditHistoryRequest = new GetCompanyHFMAuxDetailsRequest
                {
                    CmpId = null,
                    CmpCoyId = coyid,
                };
                CompanyHFMAuxDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyHFMAuxDetails(purchaseOrderAuditHistoryRequest, token).ConfigureAwait(true);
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
        /// Releases everything the dialog holds. It unsubscribes the messenger callback with the
        /// token from the constructor, cleans child view models, drops data and commands, then the
        /// aux lookups and selections, and finally the base state.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);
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
            // Nulled command fields would be recreated by the lazy getters if they were read
            // again.
            _viewCommand = null;
            _saveCommand = null;
            _dropFileCommand = null;
            _openFileCommand = null;
            _documentPath = null;
            _cloudEntityExtensionDetails = null;
            _draggedFiles = null;
            // Written to the field directly, so no property change is raised during teardown.
            _isUploadDocAccess = false;
            CleanupAux();
            base.Cleanup();
        }
        /// <summary>
        /// Cleans and releases each aux lookup that exists; lookups that were never created are
        /// skipped by their null checks.
        /// </summary>
        private void CleanupAux()
        {
            if (_entityVesselLookup != null)
            {
                _entityVesselLookup.Cleanup();
                _entityVesselLookup = null;
            }
            if (_expenseAuxLookup != null)
            {
                _expenseAuxLookup.Cleanup();
                _expenseAuxLookup = null;
            }
            if (_aux7Lookup != null)
            {
                _aux7Lookup.Cleanup();
                _aux7Lookup = null;
            }
            if (_aux8Lookup != null)
            {
                _aux8Lookup.Cleanup();
                _aux8Lookup = null;
            }
            if (_groupLookup != null)
            {
                _groupLookup.Cleanup();
                _groupLookup = null;
            }
            if (_departmentLookup != null)
            {
                _departmentLookup.Cleanup();
                _departmentLookup = null;
            }
            if (_projectLookup != null)
            {
                _projectLookup.Cleanup();
                _projectLookup = null;
            }
            if (_employeeLookup != null)
            {
                _employeeLookup.Cleanup();
                _employeeLookup = null;
            }
            if (_aux9Lookup != null)
            {
                _aux9Lookup.Cleanup();
                _aux9Lookup = null;
            }
            if (_hfmC1Lookup != null)
            {
                _hfmC1Lookup.Cleanup();
                _hfmC1Lookup = null;
            }
            if (_hfmC3Lookup != null)
            {
                _hfmC3Lookup.Cleanup();
                _hfmC3Lookup = null;
            }
            if (_insuranceClaimAuxLookup != null)
            {
                _insuranceClaimAuxLookup.Cleanup();
                _insuranceClaimAuxLookup = null;
            }
            if (_seasonalAuxLookup != null)
            {
                _seasonalAuxLookup.Cleanup();
                _seasonalAuxLookup = null;
            }
            if (_nationalityAuxLookup != null)
            {
                _nationalityAuxLookup.Cleanup();
                _nationalityAuxLookup = null;
            }
            if (_rankAuxLookup != null)
            {
                _rankAuxLookup.Cleanup();
                _rankAuxLookup = null;
            }
            if (_vesselAuxLookup != null)
            {
                _vesselAuxLookup.Cleanup();
                _vesselAuxLookup = null;
            }
            if (_general1AuxLookup != null)
            {
                _general1AuxLookup.Cleanup();
                _general1AuxLookup = null;
            }
            if (_general3AuxLookup != null)
            {
                _general3AuxLookup.Cleanup();
                _general3AuxLookup = null;
            }
            // Selected values are cleared last, after their lookups.
            CleanUpLookupSelectedItems();
        }
        /// <summary>
        /// Cleans and clears all eighteen selected aux values through their properties, so bindings
        /// and validation see null. Called on every account change as well as during dialog
        /// cleanup.
        /// </summary>
        private void CleanUpLookupSelectedItems()
        {
            if (ProjectLookupSelectedItem != null)
            {
                this.ProjectLookupSelectedItem.Cleanup();
                this.ProjectLookupSelectedItem = null;
            }
            if (EmployeeLookupSelectedItem != null)
            {
                this.EmployeeLookupSelectedItem.Cleanup();
                this.EmployeeLookupSelectedItem = null;
            }
            if (ExpenseAuxLookupSelectedItem != null)
            {
                this.ExpenseAuxLookupSelectedItem.Cleanup();
                this.ExpenseAuxLookupSelectedItem = null;
            }
            if (DepartmentLookupSelectedItem != null)
            {
                this.DepartmentLookupSelectedItem.Cleanup();
                this.DepartmentLookupSelectedItem = null;
            }
            if (EntityVesselLookupSelectedItem != null)
            {
                this.EntityVesselLookupSelectedItem.Cleanup();
                this.EntityVesselLookupSelectedItem = null;
            }
            if (Aux7LookupSelectedItem != null)
            {
                this.Aux7LookupSelectedItem.Cleanup();
                this.Aux7LookupSelectedItem = null;
            }
            if (Aux8LookupSelectedItem != null)
            {
                this.Aux8LookupSelectedItem.Cleanup();
                this.Aux8LookupSelectedItem = null;
            }
            if (Aux9LookupSelectedItem != null)
            {
                this.Aux9LookupSelectedItem.Cleanup();
                this.Aux9LookupSelectedItem = null;
            }
            if (GroupLookupSelectedItem != null)
            {
                this.GroupLookupSelectedItem.Cleanup();
                this.GroupLookupSelectedItem = null;
            }
            if (HfmC1LookupSelectedItem != null)
            {
                this.HfmC1LookupSelectedItem.Cleanup();
                this.HfmC1LookupSelectedItem = null;
            }
            if (HfmC3LookupSelectedItem != null)
            {
                this.HfmC3LookupSelectedItem.Cleanup();
                this.HfmC3LookupSelectedItem = null;
            }
            if (InsuranceClaimAuxLookupSelectedItem != null)
            {
                this.InsuranceClaimAuxLookupSelectedItem.Cleanup();
                this.InsuranceClaimAuxLookupSelectedItem = null;
            }
            if (SeasonalAuxLookupSelectedItem != null)
            {
                this.SeasonalAuxLookupSelectedItem.Cleanup();
                this.SeasonalAuxLookupSelectedItem = null;
            }
            if (NationalityAuxLookupSelectedItem != null)
            {
                this.NationalityAuxLookupSelectedItem.Cleanup();
                this.NationalityAuxLookupSelectedItem = null;
            }
            if (RankAuxLookupSelectedItem != null)
            {
                this.RankAuxLookupSelectedItem.Cleanup();
                this.RankAuxLookupSelectedItem = null;
            }
            if (VesselAuxLookupSelectedItem != null)
            {
                this.VesselAuxLookupSelectedItem.Cleanup();
                this.VesselAuxLookupSelectedItem = null;
            }
            if (General1AuxLookupSelectedItem != null)
            {
                this.General1AuxLookupSelectedItem.Cleanup();
                this.General1AuxLookupSelectedItem = null;
            }
            if (General3AuxLookupSelectedItem != null)
            {
                this.General3AuxLookupSelectedItem.Cleanup();
                this.General3AuxLookupSelectedItem = null;
            }
        }
        #endregion
    }
}

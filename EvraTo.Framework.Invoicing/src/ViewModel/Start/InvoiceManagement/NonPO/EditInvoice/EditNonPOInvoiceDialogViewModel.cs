/*
 * View-model state for the "Register Vessel Invoice / Credit Note" dialog, one part of a partial
 * class: it holds the backing fields, bindable properties and lazily built commands that the
 * dialog's view binds to. Most property setters use MvvmLight's Set, which raises PropertyChanged
 * and returns true only when the value actually changes, and only then pass the new value to
 * handlers such as VesselChanged, SupplierChanged or EntityChanged, mark the form dirty and
 * refresh commands. The constructor fills sample header data only in design mode, then, in every
 * mode, creates the invoice lookup request, reads a currency restriction setting and subscribes
 * MergeDocument to document-list messages addressed to this instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using AccCompanyDetail = EvraTo.Contracts.Custom.Accounts.AccCompanyDetail;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public partial class EditNonPOInvoiceDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        private Action _refreshParent;

        /// <summary>
        /// Document lists and the previous file path kept between document operations; the odd
        /// field names are used as they stand.
        /// </summary>
        private List<Lookup> _documentPath;
        private List<Lookup> _draggedFiles;
        private string _oldFilePath;
        private bool _isDocumentDecisiionMade;

        /// <summary>
        /// Backing field for ProjectCode; it is only written through the property, so every change
        /// goes through the dirty and command-refresh logic.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.Marine.ProjectLookupSearchResponseViewModel _projectCode;

        private string _existingCurrency;

        private string _accountingCompanyId;
        private InvoiceApprovalStatus _groupApprovalStatus;

        private string _voucherNumber;

        bool _isAgent;
        #endregion


        #region Property

        /// <summary>
        /// Sets and gets the _projectCode.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Marine.ProjectLookupSearchResponseViewModel ProjectCode
        {
            get { return _projectCode; }
            set
            {
                // Set returns false when the new value equals the current one, so assigning the
                // same project again neither marks the form dirty nor refreshes commands.
                if (Set(() => ProjectCode, ref _projectCode, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Sets and gets the _isAgent.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsAgent
        {
            get { return _isAgent; }
            set { Set(() => IsAgent, ref _isAgent, value); }
        }


        /// <summary>
        /// Lookup control for choosing a vessel; in design mode it is built with
        /// VesselLookupControl_SelectedItemChanged as its selection callback.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel _vesselLookupControl;
        public EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
        }

        private BaseScrollItem<EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.VesselLookupWrapper> _selectedVessel;
        public BaseScrollItem<EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.VesselLookupWrapper> SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // VesselChanged runs only on a real change and receives the new item as is, so it
                // also runs with null when the selection is cleared.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    VesselChanged(value);
                }
            }
        }

        public EvraTo.Framework.Common.Module.ViewModel.Lookups.AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        public EvraTo.Framework.Common.Module.ViewModel.Lookups.AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            // This Set overload takes the property name from the calling member, so no lambda is
            // needed here.
            set { Set(ref _accountingCompanyLookup, value); }
        }

        AccountingCompanyPreviewViewModel _selectedAccountingCompany;
        public AccountingCompanyPreviewViewModel SelectedAccountingCompany
        {
            get { return _selectedAccountingCompany; }
            set
            {
                // EntityChanged receives the newly chosen accounting company, including null if
                // the selection is cleared.
                if (Set(ref _selectedAccountingCompany, value))
                {
                    EntityChanged(value);
                }
            }
        }
        /// <summary>
        /// Readonly and assigned in the constructor after the design-mode block, so it exists both
        /// at design time and at run time.
        /// </summary>
        private readonly InvoiceLookupRequestViewModel _invoiceLookupRequest;

        private EditInvoiceHeaderViewModel _invoiceHeader;
        public EditInvoiceHeaderViewModel InvoiceHeader
        {
            get
            {
                return _invoiceHeader;
            }
            set
            {
                Set(() => InvoiceHeader, ref _invoiceHeader, value);
            }
        }

        private InvoiceDetailsControlViewModel _invoiceDetailsControlViewModel;
        public InvoiceDetailsControlViewModel InvoiceDetailsControlViewModel
        {
            get { return _invoiceDetailsControlViewModel; }
            // The setter is private, so only this class can replace the details control, while
            // bindings still see the change through PropertyChanged.
            private set { Set(() => InvoiceDetailsControlViewModel, ref _invoiceDetailsControlViewModel, value); }
        }

        private EvraTo.Framework.Common.Module.ViewModel.Lookups.CompanyLookupControlViewModel _supplierLookup;
        public EvraTo.Framework.Common.Module.ViewModel.Lookups.CompanyLookupControlViewModel SupplierLookup
        {
            get { return _supplierLookup; }
            set { Set(ref _supplierLookup, value); }
        }

        private BaseScrollItem<CompanySearchResponse> _supplierLookupSelectedItem;
        public BaseScrollItem<CompanySearchResponse> SupplierLookupSelectedItem
        {
            get { return _supplierLookupSelectedItem; }
            set
            {
                // SupplierChanged runs only when the selected supplier row actually differs from
                // the previous one.
                if (Set(() => SupplierLookupSelectedItem, ref _supplierLookupSelectedItem, value))
                {
                    SupplierChanged(value);
                }
            }
        }

        List<string> _currencyList;
        public List<string> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        List<Lookup> _departmentList;
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }


        EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedDepartment;
        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                // OnDepartmentListSelectionChanged runs before the dirty flag and the command
                // refresh, so command states are recomputed after the handler has updated its
                // state.
                if (Set(ref _selectedDepartment, value))
                {
                    OnDepartmentListSelectionChanged(value);
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        private bool _canViewDocument;
        public bool CanViewDocument
        {
            get { return _canViewDocument; }
            set { Set(() => CanViewDocument, ref _canViewDocument, value); }
        }


        private bool _isCopyToCreditNote;

        private string _invoiceOldFileName;
        private string _uploadInvoiceFileName;
        public string UploadInvoiceFileName
        {
            get
            {
                // Falls back to the stored old file name when no new upload name is set; for
                // example, an upload name of "  " with an old name "inv.pdf" yields "inv.pdf".
                return string.IsNullOrWhiteSpace(_uploadInvoiceFileName) ? _invoiceOldFileName : _uploadInvoiceFileName;
            }

            set
            {
                // Set compares against the raw upload field, not the getter's fallback, so setting
                // the old file name explicitly still counts as a change.
                if (Set(() => UploadInvoiceFileName, ref _uploadInvoiceFileName, value))
                {
                    // Clearing the name skips OnInvoiceFileNameChanged but still marks the form
                    // dirty and refreshes commands.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        OnInvoiceFileNameChanged();
                    }

                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        bool _isCreditNote;
        public bool IsCreditNote
        {
            get { return _isCreditNote; }
            set
            {
                if (Set(() => IsCreditNote, ref _isCreditNote, value))
                {
                    // The journal type follows the credit-note flag only when a header exists;
                    // true maps to the Miscades key and false to the SupplierInvoice key.
                    if (InvoiceHeader != null)
                    {
                        if (value)
                            InvoiceHeader.InhJournalType =
                                EnumsHelper.GetKeyValue(JournalType.Miscades);

                        else InvoiceHeader.InhJournalType =
                            EnumsHelper.GetKeyValue(JournalType.SupplierInvoice);
                    }
                    // CreditNoteCode is computed from _isCreditNote and has no setter, so its
                    // change must be announced here by hand.
                    RaisePropertyChanged(() => CreditNoteCode);

                }
            }
        }

        public string CreditNoteCode
        {
            get
            {
                // Returns "Cr" for a credit note and an empty string otherwise, for display next
                // to the invoice fields.
                return _isCreditNote ? "Cr" : string.Empty;
            }
        }

        EvraTo.Framework.Common.ViewModel.ProgressIndicator _progress;

        private int _originalRecordsCount;
        private bool _isForEntityAccountingCompany;

        private bool _allowRecharge;
        private bool _allowRecovery;

        /// <summary>
        /// Sets and gets the IsForEntityAccountingCompany.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsForEntityAccountingCompany
        {
            get { return _isForEntityAccountingCompany; }
            set { Set(() => IsForEntityAccountingCompany, ref _isForEntityAccountingCompany, value); }
        }

        public bool AllowRecharge
        {
            get { return _allowRecharge; }
            set { Set(() => AllowRecharge, ref _allowRecharge, value); }
        }

        public bool AllowRecovery
        {
            get { return _allowRecovery; }
            set { Set(() => AllowRecovery, ref _allowRecovery, value); }
        }

        /// <summary>
        /// Starts as true; the design-mode branch of the constructor switches it to false.
        /// </summary>
        private bool _isInvoiceCreatedInInvoiceApprovalEnabled = true;
        public bool IsInvoiceCreatedInInvoiceApprovalEnabled
        {
            get { return _isInvoiceCreatedInInvoiceApprovalEnabled; }
            set { Set(() => IsInvoiceCreatedInInvoiceApprovalEnabled, ref _isInvoiceCreatedInInvoiceApprovalEnabled, value); }
        }

        string _orderNumber;
        public string OrderNumber
        {
            get { return _orderNumber; }
            set
            {
                // Unlike the other edited fields, a new order number marks the form dirty without
                // calling RaiseCommandChanges.
                if (Set(() => OrderNumber, ref _orderNumber, value))
                {
                    AddIsDirty();
                    // OnPurchaseOrderChanged is skipped only for null; an empty string still
                    // triggers it.
                    if (value != null)
                    {
                        OnPurchaseOrderChanged();
                    }
                }
            }
        }

        bool _isPOOrderNumberFieldVisible;
        public bool IsPOOrderNumberFieldVisible
        {
            get { return _isPOOrderNumberFieldVisible; }
            set { Set(() => IsPOOrderNumberFieldVisible, ref _isPOOrderNumberFieldVisible, value); }
        }

        private MarineProjectLookupControlViewModel _projectCodeLookupControl;
        public MarineProjectLookupControlViewModel ProjectCodeLookupControl
        {
            get { return _projectCodeLookupControl; }
            set { Set(() => ProjectCodeLookupControl, ref _projectCodeLookupControl, value); }
        }

        private DateTime _selectableInvoiceEndDate;
        public DateTime SelectableInvoiceEndDate
        {
            get { return _selectableInvoiceEndDate; }
            set { Set(() => SelectableInvoiceEndDate, ref _selectableInvoiceEndDate, value); }
        }

        /// <summary>
        /// Declared readonly with null here and assigned once in the constructor from the module's
        /// global settings.
        /// </summary>
        readonly string _eGroupINVCurrRestriction = null;

        #endregion

        bool _addValidationRules;

        bool _isNavigatedWithAccountingCompanyId;

        bool _isGenerateCashInvoice;
        public bool IsGenerateCashInvoice
        {
            get { return _isGenerateCashInvoice; }
            set { Set(() => IsGenerateCashInvoice, ref _isGenerateCashInvoice, value); }
        }

        AccCompanyDetail _accountingCompanyDetails;

        private VesselCashAccountResponseViewModel _selecetdVcaLine;

        bool _isToolBarDisable;
        public bool IsToolBarDisable
        {
            get { return _isToolBarDisable; }
            set { Set(() => IsToolBarDisable, ref _isToolBarDisable, value); }
        }

        public EditNonPOInvoiceDialogViewModel()
            : base("Register Vessel Invoice / Credit Note", null, null)
        {
            // Sample amounts used only by the design-mode header below.
            const int totalCurr = 70;
            const int recharge = 110;

            // Designer-only branch that builds a filled header and flags so the view shows sample
            // content; it is skipped at run time.
            if (IsInDesignMode)
            {
                // IsMultiInvoiceNonPo still has its default of false at this point, since nothing
                // has set it yet.
                InvoiceHeader = new EditInvoiceHeaderViewModel(NavigationContext, null, AccountingCompanyType.Agent, null, AwaitingApprovalInvoiceTypeEnum.None,IsMultiInvoiceNonPo)
                {
                    CoyId = "TQAH",
                    InhVoucher = "971778GL",
                    InhDateSupPay = new DateTime(2016, 06, 25),
                    InhVessel = "Silver",
                    Company = new AccountCompanyDetail { CmpName = "Sample Marine Insurance" },
                    InhDateSupInv = new DateTime(2016, 02, 10),
                    InhSupInv = "I99797",
                    InhDateRec = new DateTime(2016, 04, 22),
                    InhText = "Sample Marine Insurance",
                    InhTotalCurr = totalCurr,
                    CurId = "EUR"
                };

                IsInvoiceCreatedInInvoiceApprovalEnabled = false;

                // Writes the backing field directly, so no PropertyChanged is raised for
                // IsForEntityAccountingCompany.
                _isForEntityAccountingCompany = true;

                // Set after InvoiceHeader exists, so the IsCreditNote setter also switches the
                // header's journal type to the Miscades key.
                IsCreditNote = true;
                IsExpanded = true;

                VesselLookupControl =
                    new VesselLookupControlViewModel(NavigationContext,
                        VesselLookupControl_SelectedItemChanged, false, false, false, isAgent: true);
                // The base total is set to the same 70 as the currency total, and Recharge to 110.
                InvoiceHeader.InhTotalBase = totalCurr;
                InvoiceHeader.Recharge = recharge;
            }

            this._invoiceLookupRequest = new InvoiceLookupRequestViewModel(this.NavigationContext);
            // Runs in every mode and reads the setting once; the value does not change for the
            // life of this instance.
            this._eGroupINVCurrRestriction = VMService.ModuleService.GlobalSettings.EGroupINVCurrRestriction;

            // Only List of Lookup messages sent with the token ID + "AddNonPODocumentToken" reach
            // MergeDocument, so senders must use this instance's ID to add documents to it.
            Messenger.Default.Register<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);
        }

        #region Commands

        private RelayCommand _viewDocumentCommand;
        /// <summary>
        /// Gets the ViewDocumentCommand.
        /// </summary>
        public RelayCommand ViewDocumentCommand
        {
            get
            {
                // Created on first access and then cached, so bindings always get the same
                // instance; CanDownloadDocument decides whether it is enabled.
                return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand(
                    DownloadDocument, CanDownloadDocument));
            }
        }

        private RelayCommand<string> _invoiceTypeToggleCommand;
        /// <summary>
        /// Gets the Command.
        /// </summary>
        public RelayCommand<string> InvoiceTypeToggleCommand
        {
            get
            {
                // No CanExecute is given, so the toggle is always enabled and the view's string
                // parameter goes straight to InvoiceTypeToggled.
                return _invoiceTypeToggleCommand ?? (_invoiceTypeToggleCommand = new RelayCommand<string>(
                    InvoiceTypeToggled));
            }
        }

        private RelayCommand _openFileCommand;
        /// <summary>
        /// Gets the Command.
        /// </summary>
        public RelayCommand OpenFileCommand
        {
            get
            {
                // OpenFile runs only while CanOpenFile returns true.
                return _openFileCommand ?? (_openFileCommand = new RelayCommand(
                    OpenFile, CanOpenFile));
            }
        }

        private RelayCommand _saveCommand;
        /// <summary>
        /// Gets the SaveCommand
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Save is gated by CanSave, evaluated each time the command's executable state is
                // queried.
                return _saveCommand ?? (_saveCommand = new RelayCommand(
                                       Save, CanSave));
            }
        }

        private RelayCommand _displayBankDetailCommand;
        /// <summary>
        /// Gets the DisplayBankDetailCommand.
        /// </summary>
        public RelayCommand DisplayBankDetailCommand
        {
            get
            {
                return _displayBankDetailCommand ?? (_displayBankDetailCommand = new RelayCommand(
                    ShowBankDetail, CanShowBankDetail));
            }
        }

        private RelayCommand<DragEventArgs> _dropFileCommand;

        /// <summary>
        /// Gets the DropFileCommand.
        /// </summary>
        public RelayCommand<DragEventArgs> DropFileCommand
        {
            get
            {
                // The view's DragEventArgs is passed to both CanDropFile and DropFile, so both see
                // the same dropped data.
                return _dropFileCommand ?? (_dropFileCommand = new RelayCommand<DragEventArgs>(
                                      DropFile, CanDropFile));
            }
        }

        private RelayCommand _viewCashAccountDocumentCommand;
        /// <summary>
        /// Gets the ViewCashAccountDocumentCommand.
        /// </summary>
        public RelayCommand ViewCashAccountDocumentCommand
        {
            get
            {
                // Opens the document view popup only when CanViewCashAccountDocument allows it.
                return _viewCashAccountDocumentCommand ?? (_viewCashAccountDocumentCommand = new RelayCommand(
                    OpenDocumentViewPopup, CanViewCashAccountDocument));
            }
        }

        private RelayCommand _viewVCACommand;
        /// <summary>
        /// Gets the ViewVCACommand.
        /// </summary>
        public RelayCommand ViewVCACommand
        {
            get
            {
                // Built without a CanExecute delegate, so ViewVCA is always enabled.
                return _viewVCACommand ?? (_viewVCACommand = new RelayCommand(
                    ViewVCA));
            }
        }

        private RelayCommand _downloadVCADocumentCommand;
        /// <summary>
        /// Gets the DownloadVCADocumentCommand.
        /// </summary>
        public RelayCommand DownloadVCADocumentCommand
        {
            get
            {
                return _downloadVCADocumentCommand ?? (_downloadVCADocumentCommand = new RelayCommand(
                    DownloadVCADocument, CanDownloadVCADocument));
            }
        }

        #endregion

        /// <summary>
        /// Year and supplier reference of the selected cash-account invoice.
        /// </summary>
        private string _cashAccountInvoiceYear;
        private string _cashAccountSupRef;


        bool _isProjectCodeHidden;
        public bool IsProjectCodeHidden
        {
            get { return _isProjectCodeHidden; }
            set { Set(() => IsProjectCodeHidden, ref _isProjectCodeHidden, value); }
        }

        bool _isInvAmtReadOnly;
        public bool IsInvAmtReadOnly
        {
            get { return _isInvAmtReadOnly; }
            set { Set(() => IsInvAmtReadOnly, ref _isInvAmtReadOnly, value); }
        }

        bool _isDescReadOnly;
        public bool IsDescReadOnly
        {
            get { return _isDescReadOnly; }
            set { Set(() => IsDescReadOnly, ref _isDescReadOnly, value); }
        }

        #region "Support img Doc"

        /// <summary>
        /// Cloud document details and the entity ID used for supporting image documents, together
        /// with the logged-in user name.
        /// </summary>
        private List<EvraTo.Framework.Common.Model.DocumentAPI.CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private EvraTo.Framework.Common.Model.DocumentAPI.CloudDocumentDetailsSearchResponse _cloudSearchRes;
        private string _docEttId;
        string _loggedInUser;
        #endregion

        /// <summary>
        /// Public field initialized to an empty list, so it is non-null after construction.
        /// </summary>
        public List<Lookup> vcaDocuments = new List<Lookup>();

        /// <summary>
        /// Primary accounting contact user ID and display name, plus the vessel's extension day
        /// count.
        /// </summary>
        private string _priAccContactUser;
        private string _priAccContactUserName;
        private int _vesselExtensionDays;

        private bool _isObcaDocumentAvailable;
        private bool _isMultiInvoiceNonPo;
        private bool _isNormalToMultiTypeChangeNonPo;

        public bool IsMultiInvoiceNonPo
        {
            get { return _isMultiInvoiceNonPo; }
            set { Set(() => IsMultiInvoiceNonPo, ref _isMultiInvoiceNonPo, value); }
        }

        /// <summary>
        /// Flags whether a normal non-PO invoice is being changed to the multi-invoice type; no
        /// logic here depends on it.
        /// </summary>
        public bool IsNormalToMultiTypeChangeNonPo
        {
            get { return _isNormalToMultiTypeChangeNonPo; }
            set { Set(() => IsNormalToMultiTypeChangeNonPo, ref _isNormalToMultiTypeChangeNonPo, value); }
        }

        /// <summary>
        /// Lookup control for choosing a parent accounting company.
        /// </summary>
        ParentAccountingCompanyLookupControlViewModel _parentVesselLookup;
        public ParentAccountingCompanyLookupControlViewModel ParentVesselLookup
        {
            get { return _parentVesselLookup; }
            set { Set(() => ParentVesselLookup, ref _parentVesselLookup, value); }
        }

        BaseScrollItem<ParentAccountingCompanyLookupWrapper> _selectedParent;
        public BaseScrollItem<ParentAccountingCompanyLookupWrapper> SelectedParent
        {
            get { return _selectedParent; }
            set
            {
                // ParentVesselChanged receives the new parent selection only when it differs from
                // the previous one.
                if (Set(() => SelectedParent, ref _selectedParent, value))
                {
                    ParentVesselChanged(value);
                }
            }
        }


        /// <summary>
        /// Bound flag for whether the customer lookup is shown; nothing here changes it.
        /// </summary>
        bool _customerLookupVisibility;
        public bool CustomerLookupVisibility
        {
            get { return _customerLookupVisibility; }
            set { Set(() => CustomerLookupVisibility, ref _customerLookupVisibility, value); }
        }

        /// <summary>
        /// Flag held for supplier handling; it is neither read nor written anywhere in this part of
        /// the class.
        /// </summary>
        bool _clientBasedSupplier;
    }
}

/*
 * Backs the dialog that creates or edits a commitment, which is an invoice header of commitment
 * type with a supplier, an accounting company taken from the vessel, a department, an account
 * type, detail lines and an attached document. Refresh(object) chooses add or edit from its
 * parameter dictionary, builds or loads an EditInvoiceHeaderViewModel, and then wires up the
 * detail grid, validation rules, selections and currency rates. Selection setters push their
 * values into InvoiceHeader and start async lookups, and header or detail changes re-evaluate the
 * command states. Files picked or dropped go through a separate add-document view and come back
 * through the messenger into MergeDocument, which merges them into one PDF and opens a preview;
 * the PDF is uploaded after SaveCommitment succeeds. Many async steps share one current
 * cancellation token, which several of them replace before calling a service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using System.ComponentModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice;
using EvraTo.Framework.Common.Messaging;
using System.Windows;
using EvraTo.Framework.Common.Module;
using System.IO;
using System.Threading;
using EvraTo.Framework.Common.Model.DocumentAPI;
using System.Diagnostics;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Model.GlobalSettings;
using EvraTo.Framework.Common.Model.Accounts;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Commitments
{
    /// <summary>
    /// Provides the view model for adding and editing a commitment.
    /// </summary>
    public class AddEditCommitmentsDialogViewModel : BaseNavigationViewModel
    {
        #region Fields


        /// <summary>
        /// Files queued for merging. Each Lookup carries a full path in Identifier and a display
        /// name in Description. MergeDocument replaces the contents with the list returned from the
        /// add-document view, and OpenFileAsync sends them back there. The list is cleared after
        /// "add another", on a rejected preview, after a failed merge and in Cleanup.
        /// </summary>
        private List<Lookup> _documentPath;
        /// <summary>
        /// Valid files from the latest drop. DropFile rebuilds this list on each drop, and
        /// OpenFileAsync adds it to the outgoing list only when isDrop is set.
        /// </summary>
        private List<Lookup> _draggedFiles;
        /// <summary>
        /// Local path of the existing document downloaded by GetDocumentPathToMerge. When set, it
        /// joins the merge list, RejectDocumentAction keeps it, and UploadDocument deletes it after
        /// an upload.
        /// </summary>
        private string _oldFilePath;
        /// <summary>
        /// Set once the user answers the append question, so OpenFileWithDrag asks at most once
        /// until a successful "add another" resets it.
        /// </summary>
        private bool _isDocumentDecisiionMade = false;
        /// <summary>
        /// Read-only and assigned only here, so every header built in this class receives null from
        /// it, and so does the intergroup default currency in GetCurrencyListByCompany.
        /// </summary>
        private readonly string _eGroupINVCurrRestriction = null;

        private VesselLookupControlViewModel _vesselLookupControl;
        private BaseScrollItem<VesselLookupWrapper> _selectedVessel;

        private CompanyLookupControlViewModel _supplierLookup;
        private BaseScrollItem<CompanySearchResponse> _supplierLookupSelectedItem;

        private EditInvoiceHeaderViewModel _invoiceHeader;

        private List<Lookup> _departmentList;
        private Lookup _selectedDepartment;

        private InvoiceDetailsControlViewModel _invoiceDetailsControlViewModel;

        private List<AccSourceTypeResponse> _accountTypeList;
        private AccSourceTypeResponse _selectedAccountType;
        private bool _canViewDocument;
        private bool _isSaveAsDraftVisible;
        /// <summary>
        /// _commitmentOldFileName holds the stored document id (InhIndid) of a loaded commitment,
        /// while _uploadCommitmentFileName holds the local path of a newly merged file; the
        /// UploadCommitmentFileName getter prefers the second.
        /// </summary>
        private string _commitmentOldFileName;
        private string _uploadCommitmentFileName;

        private DateTime _selectableCommitmentEndDate;

        private List<string> _currencyList;

        private bool _isForEntityAccountingCompany;

        private bool _isSupplierLookupEditable;
        /// <summary>
        /// Currency of the loaded commitment, captured in Refresh() before the supplier is set, so
        /// GetCurrencyListByCompany can reselect it after the supplier's currency list is reloaded.
        /// </summary>
        private string _existingCurrency;
        /// <summary>
        /// Mode of the current save. The document rule in AddValidationRules reads it, so a draft
        /// passes without a document.
        /// </summary>
        private bool _isSaveAsDraft;
        private string _accountingCompanyId;
        private InvoiceApprovalStatus _groupApprovalStatus;
        private string _voucherNumber;
        private int _originalRecordsCount;
        private ProgressIndicator _progress;
        /// <summary>
        /// Set after an "add another" reset has removed the validation rules. SaveAsDraft adds the
        /// rules again on the next save and clears the flag.
        /// </summary>
        private bool _addValidationRules;
        /// <summary>
        /// _loggedInUser and _priAccContactUser are compared in VesselChanged to decide whether the
        /// released-vessel block applies. _priAccContactUserName is used only in the alert text.
        /// </summary>
        private string _loggedInUser = null;
        private string _priAccContactUser = null;
        private string _priAccContactUserName = null;
        /// <summary>
        /// Grace days after a vessel's management end date. GetGlobalSettingsAsync fills it, and it
        /// is 0 until then.
        /// </summary>
        private int _vesselExtensionDays = 0;

        /// <summary>
        /// Provides a command to view the document
        /// </summary>
        private RelayCommand _viewDocumentCommand;

        /// <summary>
        /// Provides a command to open a file
        /// </summary>
        private RelayCommand _openFileCommand;

        /// <summary>
        /// Provides a command to save as draft
        /// </summary>
        private RelayCommand<bool> _saveAsDraftCommand;

        /// <summary>
        /// Provides a command to show bank detail
        /// </summary>
        private RelayCommand _displayBankDetailCommand;

        /// <summary>
        /// Provides a command to drop dragged files
        /// </summary>
        private RelayCommand<DragEventArgs> _dropFileCommand;

        /// <summary>
        /// Allowed upload extensions loaded by GetAllowedExtension. Each entry supplies a name for
        /// the file-dialog filter, an extension with its leading dot (compared against
        /// FileInfo.Extension) and a maximum size in bytes.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private CloudDocumentDetailsSearchResponse _cloudSearchRes;
        /// <summary>
        /// Document entity id supplied under "EttId" when editing. It stays null otherwise and is
        /// passed to both document downloads and nowhere else.
        /// </summary>
        private string _docEttId;
        #endregion

        #region Properties

        public VesselLookupControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
        }

        public BaseScrollItem<VesselLookupWrapper> SelectedVessel
        {
            get { return _selectedVessel; }
            // VesselChanged runs only when the selection really changes, so assigning the same
            // item again does not refetch the accounting company.
            set { if (Set(() => SelectedVessel, ref _selectedVessel, value)) { VesselChanged(value); } }
        }

        public CompanyLookupControlViewModel SupplierLookup
        {
            get { return _supplierLookup; }
            set { Set(() => SupplierLookup, ref _supplierLookup, value); }
        }

        public BaseScrollItem<CompanySearchResponse> SupplierLookupSelectedItem
        {
            get { return _supplierLookupSelectedItem; }
            // SupplierChanged runs only on a real change. Several places write
            // _supplierLookupSelectedItem directly to show a supplier without running it.
            set { if (Set(() => SupplierLookupSelectedItem, ref _supplierLookupSelectedItem, value)) { SupplierChanged(value); } }
        }

        /// <summary>
        /// Gets or sets the edit invoice header.
        /// </summary>
        /// <value>The invoice header.</value>
        public EditInvoiceHeaderViewModel InvoiceHeader
        {
            get { return _invoiceHeader; }
            set { Set(() => InvoiceHeader, ref _invoiceHeader, value); }
        }

        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                if (Set(ref _selectedDepartment, value))
                {
                    // Pushes the department into InvoiceHeader before the command states are
                    // re-evaluated.
                    OnDepartmentListSelectionChanged(value);
                    RaiseCommandChanges();
                }
            }
        }

        public InvoiceDetailsControlViewModel InvoiceDetailsControlViewModel
        {
            get { return _invoiceDetailsControlViewModel; }
            private set { Set(() => InvoiceDetailsControlViewModel, ref _invoiceDetailsControlViewModel, value); }
        }

        public List<AccSourceTypeResponse> AccountTypeList
        {
            get { return _accountTypeList; }
            set { Set(() => AccountTypeList, ref _accountTypeList, value); }
        }

        public AccSourceTypeResponse SelectedAccountType
        {
            get { return _selectedAccountType; }
            set
            {
                if (Set(() => SelectedAccountType, ref _selectedAccountType, value))
                {
                    // Acts only when both the header and the new selection exist; clearing the
                    // selection leaves the header's AstId and supplier as they were.
                    if (InvoiceHeader != null && _selectedAccountType != null)
                    {
                        InvoiceHeader.AstId = _selectedAccountType.AstId;
                        // An AstAccType of 1 is the only value that keeps the supplier lookup
                        // editable. Any other value locks it, and the supplier rule in
                        // AddValidationRules then always passes.
                        IsSupplierLookupEditable = _selectedAccountType.AstAccType == 1;

                        // For a new commitment with a locked supplier, the lookup shows a fixed
                        // company id and name, credit days become 30 and the header text is
                        // cleared. An existing commitment keeps its stored supplier.
                        if (InvoiceHeader.IsNew && !IsSupplierLookupEditable)
                        {
                            var supplier = new CompanySearchResponse();
                            supplier.CompanyId = "LIMA00000000";
                            supplier.CompanyName = "EVRATO COMMITMENTS";

                            if (SupplierLookup != null)
                            {
                                SupplierLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(supplier);
                                // Writing the backing field skips the SupplierLookupSelectedItem
                                // setter, so SupplierChanged does not run here and the header's
                                // CmpId and Company are not replaced.
                                _supplierLookupSelectedItem = SupplierLookup.SelectedItem;
                            }

                            InvoiceHeader.CreditDays = 30;
                            InvoiceHeader.InhText = string.Empty;
                        }
                        else if (InvoiceHeader.IsNew)
                        {
                            if (SupplierLookup != null)
                            {
                                SupplierLookup.SelectedItem = null;
                            }
                            // Going through the property runs SupplierChanged(null) when a
                            // supplier was set, which clears CmpId and Company on the header so a
                            // previously fixed supplier does not remain.
                            SupplierLookupSelectedItem = null;
                        }
                    }

                    RaiseCommandChanges();
                }
            }
        }

        public bool CanViewDocument
        {
            get { return _canViewDocument; }
            set { Set(() => CanViewDocument, ref _canViewDocument, value); }
        }

        public bool IsSaveAsDraftVisible
        {
            get { return _isSaveAsDraftVisible; }
            set { Set(() => IsSaveAsDraftVisible, ref _isSaveAsDraftVisible, value); }
        }

        public string UploadCommitmentFileName
        {
            // Falls back to the stored document id of a loaded commitment when no new file has
            // been merged. This way the view, the document rule and the append check in
            // OpenFileWithDrag all see the existing document as present.
            get { return !string.IsNullOrWhiteSpace(_uploadCommitmentFileName) ? _uploadCommitmentFileName : _commitmentOldFileName; }
            set
            {
                if (Set(() => UploadCommitmentFileName, ref _uploadCommitmentFileName, value))
                {
                    // A non-blank value opens the preview through OnUploadFileNameChanged.
                    // Clearing the name, as MergeDocument and RejectDocumentAction do, only marks
                    // the form dirty and refreshes commands.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        OnUploadFileNameChanged();
                    }

                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public DateTime SelectableCommitmentEndDate
        {
            get { return _selectableCommitmentEndDate; }
            set { Set(() => SelectableCommitmentEndDate, ref _selectableCommitmentEndDate, value); }
        }

        public List<string> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        public bool IsInvoiceDocumentMandatory
        {
            get
            {
                // Read from the module's global settings on each access. AddValidationRules checks
                // it once, when the rules are added.
                return VMService.ModuleService.GlobalSettings.IsInvoiceDocumentMandatory;
            }
        }

        public bool IsForEntityAccountingCompany
        {
            get { return _isForEntityAccountingCompany; }
            set { Set(() => IsForEntityAccountingCompany, ref _isForEntityAccountingCompany, value); }
        }

        public bool IsSupplierLookupEditable
        {
            get { return _isSupplierLookupEditable; }
            set { Set(() => IsSupplierLookupEditable, ref _isSupplierLookupEditable, value); }
        }

        public RelayCommand ViewDocumentCommand
        {
            get
            {
                // Commands are created on first access, and RaiseInvoiceCommandChanges and
                // RaiseCommandChanges raise only those already created. Viewing is enabled only
                // while the header has a stored document id.
                return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand(DownloadDocument, CanDownloadDocument));
            }
        }

        /// <summary>
        /// To open file 
        /// </summary>
        public RelayCommand OpenFileCommand
        {
            get
            {
                return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile));
            }
        }

        /// <summary>
        /// Command to save as draft
        /// </summary>
        public RelayCommand<bool> SaveAsDraftCommand
        {
            get
            {
                // The bool parameter separates draft (true) from full save (false), and
                // CanSaveAsDraft applies a different enablement rule to each.
                return _saveAsDraftCommand ?? (_saveAsDraftCommand = new RelayCommand<bool>(SaveAsDraft, CanSaveAsDraft));
            }
        }

        /// <summary>
        /// Command to display bank detail
        /// </summary>
        public RelayCommand DisplayBankDetailCommand
        {
            get
            {
                return _displayBankDetailCommand ?? (_displayBankDetailCommand = new RelayCommand(ShowBankDetail, CanShowBankDetail));
            }
        }

        /// <summary>
        /// Command to drop dragged files
        /// </summary>
        public RelayCommand<DragEventArgs> DropFileCommand
        {
            get
            {
                return _dropFileCommand ?? (_dropFileCommand = new RelayCommand<DragEventArgs>(DropFile));
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditCommitmentsDialogViewModel"/> class.
        /// </summary>
        public AddEditCommitmentsDialogViewModel() : base("Commitments")
        {
            // Sample total used only by the design-time header below.
            int InvoiceAmount = 70;
            // In the designer a fixed sample header and an empty detail grid are built. At run
            // time both stay null until Refresh(object) runs.
            if (IsInDesignMode)
            {
                this.InvoiceHeader = new EditInvoiceHeaderViewModel(this.NavigationContext, null, AccountingCompanyType.GroupAccounting, null, AwaitingApprovalInvoiceTypeEnum.Commitment, false)
                {
                    CoyId = "TQAH",
                    InhVoucher = "971778GL",
                    InhDateSupPay = new DateTime(2016, 6, 25),
                    InhVessel = "Silver",
                    Company = new AccountCompanyDetail { CmpName = "Sample Marine Underwriters" },
                    InhDateSupInv = new DateTime(2016, 2, 10),
                    InhSupInv = "I99797",
                    InhDateRec = new DateTime(2016, 4, 22),
                    InhText = "Sample Marine Underwriters",
                    InhTotalCurr = InvoiceAmount,
                    CurId = "EUR"
                };

                InvoiceDetailsControlViewModel = new InvoiceDetailsControlViewModel();
            }

            // The token combines this view model's ID with a fixed suffix. OpenFileAsync sends the
            // same ID as "ParentId" to the add-document view, and Cleanup unregisters with the
            // same token.
            Messenger.Default.Register<List<Lookup>>(this, this.ID + "AddNonPODocumentToken", MergeDocument);
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>

        protected override async void Refresh(object parameter)
        {
            // Allowed extensions and the vessel grace days load first, in parallel, so the file
            // checks and the released-vessel check have their data before any selection is made.
            await Task.WhenAll(GetAllowedExtension(), GetGlobalSettingsAsync());
            Type paramType = parameter.GetType();
            Dictionary<string, object> objParameter = new Dictionary<string, object>();
            if (parameter != null)
            {
                // The parameter arrives either as a non-generic object whose ToString is JSON,
                // which is deserialized, or as a ready Dictionary<string, object>. Both end up in
                // objParameter.
                if (!paramType.IsGenericType)
                {
                    objParameter = SharedFunctions.ConvertJsonToObject<Dictionary<string, object>>(parameter.ToString());
                }
                else
                {
                    objParameter = parameter as Dictionary<string, object>;
                }
            }
            IsSupplierLookupEditable = true;
            // A "Title" key means add. Otherwise the dictionary must carry CoyId, InvoiceNumber,
            // IsCalledForEntitynvoiceManagement, InvoiceApprovalStatus and VoucherNumber, with
            // EttId optional. A missing required key or a value of another type makes the indexer
            // or cast throw.
            if (objParameter != null && objParameter.ContainsKey("Title"))
            {
                this.IsForEntityAccountingCompany = (bool)objParameter["IsCalledForEntitynvoiceManagement"];
                // The new header gets RaiseCommandChanges as a callback and this dialog's
                // accounting-company type, and the handler subscription keeps command states in
                // step with header edits.
                this.InvoiceHeader = new EditInvoiceHeaderViewModel(this.NavigationContext, RaiseCommandChanges, this.IsForEntityAccountingCompany ? AccountingCompanyType.EntityAccounting : AccountingCompanyType.GroupAccounting, _eGroupINVCurrRestriction, AwaitingApprovalInvoiceTypeEnum.Commitment, false);
                this.InvoiceHeader.PropertyChanged += InvoiceHeader_PropertyChanged;
                //Add New Commitment
                Title = (string)objParameter["Title"];
                IsSaveAsDraftVisible = true;
                this.InitialiseLookups();
                // Only the add path loads the lists through GetDepartmentAndAccountList, which
                // also drops one fixed account type for group accounting. The edit path loads them
                // through Refresh().
                await this.GetDepartmentAndAccountList();

            }
            else
            {
                //Edit an existing Commitment
                _accountingCompanyId = (string)objParameter["CoyId"];
                string docNumber = (string)objParameter["InvoiceNumber"];
                this.IsForEntityAccountingCompany = (bool)objParameter["IsCalledForEntitynvoiceManagement"];
                this._groupApprovalStatus = (InvoiceApprovalStatus)objParameter["InvoiceApprovalStatus"];
                this._voucherNumber = (string)objParameter["VoucherNumber"];
                if(objParameter.ContainsKey("EttId"))
                {
                    _docEttId = (string)objParameter["EttId"];

                }
                if (!string.IsNullOrWhiteSpace(_accountingCompanyId))
                {
                    // The title shows the document number and company, for example "Edit
                    // Commitment - INV1 (ABC)". With a blank company id the title is left
                    // unchanged.
                    Title = string.Format(@"Edit Commitment - {0} ({1})", docNumber, _accountingCompanyId);
                }

                this.InitialiseLookups();
                // Refresh() loads the header, departments and account types together, then fills
                // the vessel and supplier lookups from the loaded header.
                await this.Refresh();
                docNumber = null;
            }
            // The detail grid is created on both paths. The rest of the setup runs only when a
            // header exists, so a failed or cancelled load leaves a dialog with no header and no
            // validation rules.
            this.InvoiceDetailsControlViewModel = new InvoiceDetailsControlViewModel(false, IsForEntityAccountingCompany, true, false);
            if (this.InvoiceHeader != null)
            {
                SetSelectableEndDateForInvoice();

                //Loading invoice detail grid
                InvoiceDetailsControlViewModel.InvoiceDetails = _invoiceHeader.InvoiceDetails;
                InvoiceDetailsControlViewModel.IsEntityAndQuickAccountAllocation = IsForEntityAccountingCompany;

                // Rules are added after InitialiseLookups because the vessel and supplier rules
                // are registered only when their lookup controls exist. Entity accounting creates
                // neither control, so it gets neither rule.
                AddValidationRules();

                if (!string.IsNullOrWhiteSpace(this.InvoiceHeader.AstId))
                {
                    // Selecting through the property runs the SelectedAccountType setter, which
                    // sets AstId and supplier editability for the loaded header.
                    this.SelectedAccountType = this.AccountTypeList.Where(x => (x.AstId == this.InvoiceHeader.AstId)).FirstOrDefault();
                }

                if (!string.IsNullOrEmpty(InvoiceHeader.DepId))
                {
                    if (this.DepartmentList != null && this.DepartmentList.Any())
                    {
                        // The department is written to the field and not the property, so
                        // OnDepartmentListSelectionChanged does not rewrite the loaded header's
                        // department. The RaisePropertyChanged that follows updates the view.
                        _selectedDepartment = this.DepartmentList.Where(x => x.Identifier == this.InvoiceHeader.DepId).FirstOrDefault();
                    }
                }

                RaisePropertyChanged(() => SelectedDepartment);
                // Rates are awaited before the view flag is set and the start mark is taken.
                await this.InvoiceHeader.GetCurrencyRates();

                if (InvoiceHeader != null && InvoiceHeader.IsNew)
                {
                    // A new commitment has no stored document to view.
                    this.CanViewDocument = false;
                }
                else this.CanViewDocument = true;

                // The start mark is taken last, after every selection above has pushed its values
                // into the header, and base.Refresh runs only after it.
                this.InvoiceHeader.SetStartMarkDirty();
                base.Refresh(parameter);
            }
        }
        /// <summary>
        /// this method register the new uploaded file for merge upload.
        /// </summary>
        /// <param name="selectedItems"></param>
        private async void MergeDocument(List<Lookup> selectedItems)
        {
            // Receives the files chosen in the add-document view. The previous merge list is
            // replaced rather than extended, so the incoming list must already hold any earlier
            // files; OpenFileAsync sends them to that view for this purpose.
            if (_documentPath == null)
            {
                _documentPath = new List<Lookup>();
            }
            if (_documentPath.Any())
            {
                _documentPath.Clear();
            }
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
                    await Task.Run(() =>
                    {
                        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        try
                        {
                            // The previous merged file is removed before a new one is built, and a
                            // failure while deleting is ignored.
                            if (!string.IsNullOrWhiteSpace(UploadCommitmentFileName))
                            {
                                if (File.Exists(UploadCommitmentFileName))
                                    File.Delete(UploadCommitmentFileName);
                            }
                        }
                        catch (Exception)
                        {

                        }
                        string mergeNewFileName = "";
                        if (_documentPath != null)
                        {
                            if (_documentPath.Any())
                            {
                                // The output name is the first file's description plus a fixed
                                // suffix. For example, a first entry "Quote" gives
                                // "Quote_MergedVesselCmt.pdf" in the roaming application-data
                                // folder.
                                mergeNewFileName = _documentPath.FirstOrDefault().Description + "_MergedVesselCmt.pdf";
                            }
                        }

                        // GetNextFileName adds a counter before the extension while a file with
                        // the name exists.
                        string encryptedFileName = GetNextFileName(mergeNewFileName);
                        encryptedFilePath = Path.Combine(folderPath, encryptedFileName);
                        // This inner busy count pairs with the RemoveIsBusy in its finally. The
                        // outer pair covers the whole background task, so the dialog stays busy,
                        // and CanClose stays false, until the merge ends.
                        AddIsBusy();
                        try
                        {
                            // Spire.Pdf merges every Identifier path, in list order, into one
                            // document. If an exception occurs nothing is saved, and the
                            // File.Exists check below then takes the branch that clears the upload
                            // and the merge list.
                            Spire.Pdf.PdfDocumentBase doc = Spire.Pdf.PdfDocument.MergeFiles(_documentPath.Select(x => x.Identifier).ToArray());
                            //Set the file name and location for merged PDF document
                            doc.Save(encryptedFilePath, Spire.Pdf.FileFormat.PDF);

                            //Release the resources taken up by the document
                            doc.Close();
                            doc.Dispose();

                        }
                        catch (Exception ex)
                        {

                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    });
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (!string.IsNullOrWhiteSpace(encryptedFilePath) && File.Exists(encryptedFilePath))
                {
                    string attachmentUploadFilefilter = "";
                    // Builds the same file-dialog filter as SaveAsDraft and DropFile. Entries
                    // ("PDF", ".pdf") and ("Word", ".docx") give "PDF|*.pdf|Word|*.docx" once the
                    // trailing bar is trimmed.
                    if (_cloudEntityExtensionDetails != null)
                    {
                        if (_cloudEntityExtensionDetails.Any())
                        {
                            foreach (CloudEntityExtensionDetail item in _cloudEntityExtensionDetails)
                            {
                                attachmentUploadFilefilter = attachmentUploadFilefilter + item.DetName + "|*" + item.DetExtension + "|";
                            }
                            attachmentUploadFilefilter = attachmentUploadFilefilter.Trim('|');
                        }
                    }
                    FileDialogParameters docParams = new FileDialogParameters(true) { Filter = attachmentUploadFilefilter, Title = "Open", Multiselect = true };
                    string invalidReason = string.Empty;
                    List<string> validFileNames = new List<string>();
                    bool isValid = true;
                    docParams.FileName = encryptedFilePath;
                    string fileValidateMessage = docParams.IsFileinUse();
                    // Size in MB, so 3,145,728 bytes gives 3.0. The limit defaults to 10 MB and is
                    // replaced by the matching extension's CteMaxUploadSize, which is in bytes, so
                    // 5,242,880 gives a 5 MB limit.
                    double size = new FileInfo(encryptedFilePath).Length / (1024.0 * 1024);
                    double maxSize = 10;
                    if (_cloudEntityExtensionDetails != null)
                    {
                        if (_cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(encryptedFilePath).Extension.ToLower()))
                        {
                            var extension = _cloudEntityExtensionDetails.Where(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(encryptedFilePath).Extension.ToLower()).FirstOrDefault();
                            if (extension != null)
                            {
                                maxSize = extension.CteMaxUploadSize / (1024.0 * 1024);
                            }
                        }
                    }
                    // A file reported as in use skips the other checks and shows only that
                    // message. Otherwise the type check and the size check can each add a line,
                    // and "too large" and "zero bytes" exclude each other.
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        if ((string.IsNullOrEmpty(Path.GetExtension(docParams.FileName)) || !docParams.ValidateSelectedFileForExtension()))
                        {
                            invalidReason = invalidReason + string.Format("Sorry! File {0} is not an acceptable type.", encryptedFilePath) + Environment.NewLine;
                            isValid = false;
                        }
                        if (size > maxSize)
                        {
                            invalidReason = invalidReason + string.Format("File {0} is greater than {1} MB!", encryptedFilePath, Math.Round(maxSize, 2)) + Environment.NewLine;
                            isValid = false;
                        }
                        else if (size <= 0)
                        {
                            invalidReason = invalidReason + string.Format("Sorry! Size of file {0} is 0 bytes.", encryptedFilePath) + Environment.NewLine;
                            isValid = false;
                        }
                    }
                    else
                    {
                        invalidReason += fileValidateMessage;
                        isValid = false;
                    }


                    // Clearing first makes the later assignment a real change even when the merged
                    // path equals the previous one, so the setter opens the preview again. An
                    // invalid file leaves the name null.
                    UploadCommitmentFileName = null;


                    if (!string.IsNullOrWhiteSpace(invalidReason))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, invalidReason);
                    }

                    if (isValid)
                    {
                        UploadCommitmentFileName = encryptedFilePath;
                    }
                }
                else
                {
                    // When no merged file exists, the upload name and the merge list are reset, so
                    // the next pick starts from an empty list.
                    UploadCommitmentFileName = null;
                    if (_documentPath != null)
                    {
                        if (_documentPath.Any())
                        {
                            _documentPath.Clear();
                        }
                    }
                }
            }
        }


        private string GetNextFileName(string fileName)
        {
            // "a.pdf" becomes "a(1).pdf" if taken, and then "(1)" is swapped for "(2)", and so on.
            // A name that is not taken is returned unchanged.
            string extension = System.IO.Path.GetExtension(fileName);
            int index = 0;
            while (System.IO.File.Exists(fileName))
            {
                if (index == 0)
                    fileName = fileName.Replace(extension, "(" + ++index + ")" + extension);
                else
                    fileName = fileName.Replace("(" + index + ")" + extension, "(" + ++index + ")" + extension);
            }
            return fileName;
        }

        private void SetJournalType()
        {
            // A journal type is assigned only to new headers whose account type falls in one of
            // three groups; other types keep InhJournalType. A negative total then switches ageing
            // and exchange headers to AP invoices, whether new or existing. For example, a new
            // Exchange header with a total of -50 first gets GE journals and then AP invoices.
            if (InvoiceHeader != null && !string.IsNullOrWhiteSpace(InvoiceHeader.AstId))
            {
                if (InvoiceHeader.IsNew)
                {
                    if (InvoiceHeader.AstId == AccountsSourceType.VesselManagementAccountReceivableInvoice.GetKeyValue())
                    {
                        InvoiceHeader.InhJournalType = JournalType.ARInvoiceAdhocCharges.GetKeyValue();
                    }
                    else if (InvoiceHeader.AstId == AccountsSourceType.VesselManagementAccountPayableInvoice.GetKeyValue() || InvoiceHeader.AstId == AccountsSourceType.HsqeAccountPayableInvoice.GetKeyValue())
                    {
                        InvoiceHeader.InhJournalType = JournalType.APCNAdhocCharges.GetKeyValue();
                    }
                    else if (InvoiceHeader.AstId == AccountsSourceType.Ageing.GetKeyValue() || InvoiceHeader.AstId == AccountsSourceType.Exchange.GetKeyValue())
                    {
                        InvoiceHeader.InhJournalType = JournalType.GEJournals.GetKeyValue();
                    }
                }
                if (InvoiceHeader.InhTotalCurr != null && InvoiceHeader.InhTotalCurr < 0)
                {
                    if (InvoiceHeader.AstId == AccountsSourceType.Ageing.GetKeyValue() || InvoiceHeader.AstId == AccountsSourceType.Exchange.GetKeyValue())
                    {
                        InvoiceHeader.InhJournalType = JournalType.APInvoices.GetKeyValue();
                    }
                }
            }
        }
        public async Task Refresh()
        {
            // Replaces the shared token and loads departments, account types and the invoice in
            // parallel; a cancellation keeps whatever finished. The lookups are filled only when
            // _accountingCompanyId is set, which happens only on the edit path.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();

            try
            {
                await Task.WhenAll(GetDepartmentList(token), GetAccountTypeList(token), GetInvoice(token));
            }
            catch (OperationCanceledException)
            {
            }
            string matchingInvoiceId = null;
            if (_accountingCompanyId != null)
            {
                AccCompanyDetail accountinCompany = null;
                // The company call gets its own new token after the parallel loads.
                ReleaseCurrentCancelationToken();
                token = CreateCurrentCancelationToken();
                try
                {

                    accountinCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(_accountingCompanyId, token);
                }
                catch (OperationCanceledException)
                {
                }

                // The vessel lookup shows the management entry whose aux code matches the header's
                // InhVessel, or the company's first entry if none matches. The item is assigned to
                // the lookup control.
                if (accountinCompany != null && accountinCompany.VesselManagementDetail.Any() && InvoiceHeader != null)
                {
                    AccountVesselManagementDetail vesManagement = accountinCompany.VesselManagementDetail.Where(x => x.WelnerenAuxcode == InvoiceHeader.InhVessel).FirstOrDefault();

                    if (vesManagement == null)
                    {
                        vesManagement = accountinCompany.VesselManagementDetail.FirstOrDefault();
                    }
                    string vesName = vesManagement.WelnerenVesselName;
                    if (VesselLookupControl != null)
                    {
                        VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>
                        {
                            Entity = new VesselLookupWrapper(new ManagementVesselDetail
                            {
                                AccountingCompanyId = this._accountingCompanyId,
                                VesselId = vesManagement.VesId,
                                VesselName = vesName
                            })
                        };
                    }
                }
                if (this.InvoiceHeader != null)
                {
                    AccountsPayableInvoice matchingInvoice = null;
                    if (!string.IsNullOrEmpty(matchingInvoiceId))
                    {
                        matchingInvoice = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceHeaderByInvoiceId(matchingInvoiceId, token);
                    }
                    // Saved before the supplier is shown, because GetCurrencyListByCompany
                    // restores this currency for an existing commitment.
                    _existingCurrency = InvoiceHeader.CurId;
                    CompanySearchResponse selectedSupplier = new CompanySearchResponse();
                    selectedSupplier.CompanyId = InvoiceHeader.CmpId;
                    selectedSupplier.CompanyName = InvoiceHeader.Company.CmpName;

                    if (SupplierLookup != null)
                    {
                        SupplierLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(selectedSupplier);
                        // The field is written directly, so SupplierChanged does not run here and
                        // the loaded header keeps its saved company and credit days.
                        _supplierLookupSelectedItem = SupplierLookup.SelectedItem;

                    }


                    // The stored document id becomes the fallback file name. Raising the property
                    // updates the view and the document rule without opening a preview.
                    _commitmentOldFileName = this.InvoiceHeader.Entity.InhIndid;
                    RaisePropertyChanged(() => UploadCommitmentFileName);
                }

            }
            RemoveIsBusy();

        }

        /// <summary>
        /// Gets the invoice with inhvoucher and company id.
        /// </summary>
        private async Task GetInvoice(CancellationToken token)
        {
            // fetch an invoice 
            if (_accountingCompanyId != null && _voucherNumber != null)
            {

                // Fetches only when both company and voucher are known. The header is set to null
                // before the result is checked, so a failed fetch leaves no header, and
                // Refresh(object) then skips the rest of its setup.
                InvoiceHeaderEntityDetail result = null;

                try
                {
                    result = await this.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceByCoyAndVoucher(_accountingCompanyId, _voucherNumber, token);
                }
                catch (OperationCanceledException)
                {
                }
                this.InvoiceHeader = null;
                if (result != null)
                {
                    this.InvoiceHeader = new EditInvoiceHeaderViewModel(result, NavigationContext, false, RaiseCommandChanges, this.IsForEntityAccountingCompany ? AccountingCompanyType.EntityAccounting : AccountingCompanyType.GroupAccounting, false, _eGroupINVCurrRestriction, AwaitingApprovalInvoiceTypeEnum.Commitment, false);
                    _originalRecordsCount = InvoiceHeader.InvoiceDetails.Count;
                    // Save as draft stays visible unless the record was already saved as a full
                    // commitment, meaning InhStartedAsCommitment is true.
                    this.IsSaveAsDraftVisible = !InvoiceHeader.InhStartedAsCommitment.HasValue || !InvoiceHeader.InhStartedAsCommitment.Value;
                }
                result = null;
            }

            if (InvoiceHeader != null)
            {
                RaiseInvoiceCommandChanges();
                // The header and each detail line present at load forward their changes to
                // RaiseCommandChanges.
                this.InvoiceHeader.PropertyChanged += new PropertyChangedEventHandler(InvoiceHeader_PropertyChanged);
                this.InvoiceHeader.InvoiceDetails.ToList().ForEach(id => id.PropertyChanged += new PropertyChangedEventHandler(InvoiceHeader_PropertyChanged));
            }
        }

        /// <summary>
        /// Initialises the lookups.
        /// </summary>
        private void InitialiseLookups()
        {
            // Entity accounting gets no supplier or vessel lookup. Code that checks for these
            // controls, such as the validation rules and the supplier defaults, skips them for it.
            if (_isForEntityAccountingCompany)
            {


            }

            else
            {
                // Group accounting searches suppliers and yard-expense companies, with credit data
                // and only activated accounting companies. Selection callbacks route into the
                // SupplierLookupSelectedItem and SelectedVessel setters.
                CompanyLookupParameters parameters = new CompanyLookupParameters()
                {
                    CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Supplier, CompanyTypeEnum.Yardexpense },
                    ShowCredit = true,
                    FetchOnlyActivatedAccountingCompanies = true,
                    FetchActiveCompServType = true
                };

                SupplierLookup = new CompanyLookupControlViewModel(NavigationContext, parameters, SupplierLookup_SelectedItemChanged, false);
                VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControl_SelectedItemChanged, false, false, false, true, true);
            }
        }

        private void SetSelectableEndDateForInvoice()
        {
            // The latest selectable end date is the earlier of 18 months ahead and the transaction
            // threshold for entity or vessel accounting. With 90 threshold days the date is 90
            // days ahead; with 700 days the 18-month date is earlier and wins.
            DateTime selectableEndDate = DateTime.Now.AddMonths(18);

            int accountTransactionThresholdDays = IsForEntityAccountingCompany ? VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays : VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays;
            DateTime thresholdDate = DateTime.Now.AddDays(accountTransactionThresholdDays);

            SelectableCommitmentEndDate = selectableEndDate <= thresholdDate ? selectableEndDate : thresholdDate;

        }

        private void AddValidationRules()
        {
            // Each rule returns null or empty when valid and a message otherwise. The document
            // rule also passes while saving as draft, and the supplier rule passes whenever the
            // account type has locked the supplier lookup.
            if (this.IsInvoiceDocumentMandatory)
            {
                this.AddPropertyValidation(() => UploadCommitmentFileName, () =>
                    !string.IsNullOrWhiteSpace(UploadCommitmentFileName) || _isSaveAsDraft ? null : "Document is missing.");
            }
            if (VesselLookupControl != null)
            {
                this.AddPropertyValidation(() => SelectedVessel,
                    () => SelectedVessel != null ? string.Empty : "Accounting company is missing.");
            }
            if (this.SupplierLookup != null)
            {
                this.AddPropertyValidation(() => SupplierLookupSelectedItem,
                    () => SupplierLookupSelectedItem != null || !this.IsSupplierLookupEditable ? string.Empty : "Supplier is missing.");
            }
            this.AddPropertyValidation(() => SelectedDepartment,
                () => SelectedDepartment != null ? null : "Department is missing.");
            this.AddPropertyValidation(() => SelectedAccountType,
                () => SelectedAccountType != null ? null : "Type is missing.");
        }

        private void ClearValidationRules()
        {
            // Removes all five rules. SaveAsDraft adds them again when _addValidationRules is set.
            this.RemovePropertyValidation(() => UploadCommitmentFileName);
            this.RemovePropertyValidation(() => SelectedVessel);
            this.RemovePropertyValidation(() => SupplierLookupSelectedItem);
            this.RemovePropertyValidation(() => SelectedDepartment);
            this.RemovePropertyValidation(() => SelectedAccountType);
        }

        private void RaiseInvoiceCommandChanges()
        {
            // Only commands already created are raised, so this never creates one.
            if (_openFileCommand != null)
            {
                this.OpenFileCommand.RaiseCanExecuteChanged();
            }
            if (_viewDocumentCommand != null)
            {
                this.ViewDocumentCommand.RaiseCanExecuteChanged();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Refreshes draft, save and bank-detail enablement, and asks the detail collection to
            // raise its computed properties. Selection setters, the header callback and every
            // subscribed change call this.
            if (_saveAsDraftCommand != null)
            {
                _saveAsDraftCommand.RaiseCanExecuteChanged();
            }
            if (_displayBankDetailCommand!=null)
            {
                _displayBankDetailCommand.RaiseCanExecuteChanged();
            }
            if (InvoiceHeader != null && InvoiceHeader.InvoiceDetails != null)
            {
                InvoiceHeader.InvoiceDetails.RaiseCustomProperties();
            }
        }



        #region Event Handler

        private void InvoiceHeader_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            // Routes the lookup's selection through the SelectedVessel setter so VesselChanged
            // runs.
            this.SelectedVessel = selectedVessel;
        }

        /// <summary>
        /// Handles a vessel selection: warns when the vessel has left management beyond the extension days and loads the accounting company.
        /// </summary>
        /// <param name="selectedVessel"></param>
        private async void VesselChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            if (selectedVessel != null)
            {

                // For a vessel whose management ended before today, the current user and the
                // vessel's accounting contact are loaded in parallel. Anyone other than that
                // contact is stopped once the end date plus the grace days has passed. With 30
                // grace days, an end date 40 days ago shows the alert and closes the dialog when
                // the alert is dismissed, while an end date 20 days ago passes.
                if (selectedVessel.Entity != null && selectedVessel.Entity.ManagementEndDate < DateTime.Now.Date)
                {
                    //Released vessel end of management check
                    await Task.WhenAll(GetCurrentUser(), GetVesselResponsibility(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.VesselId));
                    if (_loggedInUser != _priAccContactUser)
                    {
                        if (selectedVessel.Entity.ManagementEndDate.Value.AddDays(_vesselExtensionDays) < DateTime.Now.Date)
                        {
                            // The contact's name is fetched only for the message; without a
                            // contact the message names no one.
                            if (!string.IsNullOrWhiteSpace(_priAccContactUser))
                            { await GetUserDetailsAsync(_priAccContactUser); }
                            VMService.DialogService.Alert(new DialogParameters
                            {
                                Content = string.Format(@"The vessel has left management past {0} days. Please contact VFC{1} for invoice processing.", _vesselExtensionDays, string.IsNullOrEmpty(_priAccContactUserName) ? "" : " " + _priAccContactUserName),
                                OkButtonContent = "OK",
                                Closed = (response =>
                                {
                                    CloseAfterSave();
                                })
                            });
                        }
                    }
                }
                // The company is fetched only when the vessel belongs to a different accounting
                // company than the one the header holds.
                if (this.InvoiceHeader.Acccompany == null || this.InvoiceHeader.Acccompany.CoyId != selectedVessel.Entity.AccountingCompanyId)
                {
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    AccCompanyDetail accountingCompany = null;

                    try
                    {
                        //Store selected accounting company's details 
                        accountingCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(selectedVessel.Entity.AccountingCompanyId, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    if (accountingCompany != null && accountingCompany.VesselManagementDetail.Any())
                    {
                        // A company without ChhId is rejected. The error is shown and
                        // SelectedVessel is cleared, which enters VesselChanged again with null
                        // and clears the header's company.
                        if (!String.IsNullOrWhiteSpace(accountingCompany.ChhId))
                        {
                            // The management entry for the chosen vessel supplies the header's
                            // vessel aux code; if none matches, the company's first entry is used.
                            AccountVesselManagementDetail vesManagement = accountingCompany.VesselManagementDetail.Where(x => x.VesId == selectedVessel.Entity.VesselId).FirstOrDefault();

                            if (vesManagement == null)
                            {
                                vesManagement = accountingCompany.VesselManagementDetail.FirstOrDefault();
                            }
                            InvoiceHeader.Acccompany = accountingCompany;
                            InvoiceHeader.InhVessel = vesManagement.WelnerenAuxcode;
                            InvoiceHeader.CoyId = accountingCompany.CoyId;
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Selected accounting company does not have chart of accounts mapped.");
                            SelectedVessel = null;
                            InvoiceHeader.Acccompany = null;
                            InvoiceHeader.CoyId = null;
                        }
                    }
                }
            }
            else
            {
                // Clearing the vessel also clears the header's accounting company and CoyId.
                if (InvoiceHeader != null)
                {
                    InvoiceHeader.Acccompany = null;
                    InvoiceHeader.CoyId = null;
                }

            }
        }
        private async Task GetCurrentUser()
        {
            this.ReleaseCurrentCancelationToken();
            this.AddIsBusy();

            try
            {
                // Only the user id is kept, and it is null when no session user comes back.
                var loggedInUser = await VMService.UserSessionData.GetCurrentUser();
                _loggedInUser = loggedInUser != null ? loggedInUser.UserId : null;
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

        }
        private async Task GetVesselResponsibility(string accountingCompanyId, string vesselId)
        {
            // Asks for the vessel's accounting-contact responsibility, and the first returned user
            // id becomes the primary contact. When nothing comes back, the field keeps its
            // previous value.
            VesselResponsibilityRequest request = new VesselResponsibilityRequest();
            request.CoyId = accountingCompanyId;
            request.VesselId = vesselId;
            request.VesselRespTypeId = VesselResponsibilityType.AccountingContact.GetKeyValue();

            List<VesselResponsibilityResponse> result = new List<VesselResponsibilityResponse>();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                result = await VMService.DataService.VesselServiceOMNI.GetVesselReponsibility2(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                _priAccContactUser = result.Select(x => x.UserId).FirstOrDefault();
            }
        }
        private async Task GetGlobalSettingsAsync()
        {
            GlobalSettings result = new GlobalSettings();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                result = await VMService.DataService.GlobalSettingAPI.GetGlobalSetting(token);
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
                // Reads the grace-day setting from the returned dictionary; Convert.ToInt32
                // accepts a string or a number and turns null into 0.
                _vesselExtensionDays = Convert.ToInt32(result.GblSettings["GBL_FN_VesselInvoiceExtensionDays"]);
            }
        }
        private async Task GetUserDetailsAsync(string userId)
        {
            UserDetailRequest request = new UserDetailRequest() { userIds = new List<string>() { userId } };
            List<UserDetailResponse> response = null;
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSSharedAPI.GetUserDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Takes the name for the requested id; if none matches, the earlier name stays.
                var sortedResponse = response.Where(r => r.userId == userId).FirstOrDefault();
                if (sortedResponse != null)
                {
                    _priAccContactUserName = sortedResponse.userName;
                }
            }
        }

        private void SupplierLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // Routes the lookup's selection through the SupplierLookupSelectedItem setter so
            // SupplierChanged runs.
            this.SupplierLookupSelectedItem = selectedItem;
        }

        private async void SupplierChanged(BaseScrollItem<CompanySearchResponse> selectedSupplier)
        {
            // The currency list is cleared first, so it is empty while a new supplier's list loads
            // and stays empty when the supplier is cleared.
            this.CurrencyList = null;

            if (selectedSupplier != null && selectedSupplier.Entity != null && !string.IsNullOrEmpty(selectedSupplier.Entity.CompanyId))
            {
                AddIsBusy();

                try
                {
                    // The order matters: SetIsEGroupCompany sets IsSupplierEgroupCompany, and
                    // GetCurrencyListByCompany reads it afterwards.
                    await this.SetIsEGroupCompany(selectedSupplier.Entity.CompanyId);
                    await this.GetCurrencyListByCompany(selectedSupplier.Entity.CompanyId);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (this.InvoiceHeader != null)
                {
                    // The header text takes the supplier name only for a new commitment with an
                    // editable supplier.
                    if (this.IsSupplierLookupEditable && this.InvoiceHeader.IsNew)
                    {
                        InvoiceHeader.InhText = selectedSupplier.Entity.CompanyName;
                    }

                    // Company, CmpId and, for editable suppliers, credit days are copied only once
                    // the navigation context is dirty.
                    if (this.NavigationContext.IsDirty)
                    {
                        if (IsSupplierLookupEditable)
                        {
                            InvoiceHeader.CreditDays = selectedSupplier.Entity.CreditDays;
                        }
                        InvoiceHeader.Company = new AccountCompanyDetail { CmpId = selectedSupplier.Entity.CompanyId, CmpName = selectedSupplier.Entity.CompanyName, CmpCoyId = selectedSupplier.Entity.AccountingCompanyId };
                        InvoiceHeader.CmpId = selectedSupplier.Entity.CompanyId;
                    }
                }
            }
            else
            {
                if (this.InvoiceHeader != null)
                {
                    InvoiceHeader.CmpId = null;
                    InvoiceHeader.Company = null;
                }
            }
        }

        private async Task SetIsEGroupCompany(string companyId)
        {
            var companyServices = await this.GetCompanyServicesByCompanyId(companyId);

            if (companyServices != null)
            {
                // The supplier counts as intergroup when any of its company services has the
                // Intergroup type. CmpId is also written here.
                this.InvoiceHeader.IsSupplierEgroupCompany = companyServices.Any(cs => cs.CmtId == CompanyTypeEnum.Intergroup.GetKeyValue()); ;

                this.InvoiceHeader.CmpId = companyId;
            }
        }

        private async Task<List<CompanyService>> GetCompanyServicesByCompanyId(string companyId)
        {
            // Replaces the shared token. A cancellation returns null, and SetIsEGroupCompany then
            // changes nothing.
            this.ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();
            List<CompanyService> companyServices = null;

            try
            {
                companyServices = await VMService.DataService.ShipsureMaintainerService.GetCompanyServices(companyId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            return companyServices;
        }

        private async Task GetCurrencyListByCompany(string companyId)
        {
            this.ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Reads the currently selected supplier rather than the companyId argument.
                if (SupplierLookupSelectedItem != null)
                {
                    string defaultInterGroupCurrency = null;
                    List<string> supplierIds = new List<string>() { SupplierLookupSelectedItem.Entity.CompanyId };

                    var supplierCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(supplierIds, cancelToken);

                    if (supplierCurrencyList != null && supplierCurrencyList.Any())
                    {
                        // If the header's current currency is missing from the supplier's list, it
                        // is appended so it stays selectable.
                        var invoiceCurrencyFound = supplierCurrencyList.Any(ac => ac.CurId == InvoiceHeader.CurId);

                        if (!invoiceCurrencyFound)
                        {
                            if (InvoiceHeader != null && !string.IsNullOrEmpty(InvoiceHeader.CurId))
                            {
                                supplierCurrencyList.Add(new CmpCurrDetail { CurId = InvoiceHeader.CurId });
                            }
                        }

                        // Entries are ordered by CmcDefault, descending, so a default-flagged
                        // currency comes first; the same list goes to the header.
                        this.CurrencyList = supplierCurrencyList.OrderByDescending(x => x.CmcDefault).Select(x => x.CurId).ToList();
                        InvoiceHeader.AvailableCurrencies = this.CurrencyList;

                        if (InvoiceHeader.IsSupplierEgroupCompany && InvoiceHeader.Acccompany != null && InvoiceHeader.Acccompany.CoyCoyType == AccountingCompanyType.EntityAccounting)
                        {

                            defaultInterGroupCurrency = _eGroupINVCurrRestriction;
                        }

                        //Edit Old Commtment
                        if (InvoiceHeader != null && !this.InvoiceHeader.IsNew)
                        {
                            //Force select  previously saved currency if found so that total do not change
                            this.InvoiceHeader.CurId = this.CurrencyList.Where(x => x == this._existingCurrency).FirstOrDefault();
                        }

                        // An existing commitment is first forced back to its saved currency, or to
                        // null if the list lacks it. A null currency then takes the first entry,
                        // or the intergroup default when one is set. For example, with USD as
                        // default plus EUR: a saved EUR stays EUR, and a new commitment without a
                        // currency gets USD.
                        if (InvoiceHeader != null && this.InvoiceHeader.CurId == null)
                        {
                            if (defaultInterGroupCurrency == null)
                            {
                                this.InvoiceHeader.CurId = this.CurrencyList.FirstOrDefault();
                            }
                            else
                            {
                                this.InvoiceHeader.CurId = this.CurrencyList.Where(x => x == defaultInterGroupCurrency).FirstOrDefault();
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException) {; }
        }

        private void OnDepartmentListSelectionChanged(Lookup selectedValue)
        {
            // Mirrors the selection into DepId and a new Department holding the id and name; null
            // clears both.
            if (selectedValue != null)
            {
                InvoiceHeader.DepId = selectedValue.Identifier;
                InvoiceHeader.Department = new DepartmentEntityDetail { DepId = selectedValue.Identifier };
                InvoiceHeader.Department.DepName = selectedValue.Description;
            }
            else
            {
                InvoiceHeader.DepId = null;
                InvoiceHeader.Department = null;
            }
        }

        public async Task GetDepartmentAndAccountList()
        {
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            this.AddIsBusy();

            try
            {
                // Both lists load in parallel on the shared token. The finally block removes the
                // account type with the fixed id for group accounting, even after a cancellation.
                await Task.WhenAll(GetDepartmentList(token), GetAccountTypeList(token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
                if (AccountTypeList != null && !IsForEntityAccountingCompany)
                {
                    AccountTypeList.RemoveAll(x => x.AstId == "GLAS00000008");
                }
            }
        }


        public async Task GetDepartmentList(CancellationToken token)
        {
            // Departments are filtered to those valid for AP invoices.
            DepartmentList = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DataServices.Shared.Contracts.Purchasing.DepartmentFilter { IsValidAPInvoice = true }, false, token);
        }

        public async Task GetAccountTypeList(CancellationToken token)
        {
            // The argument is true for group accounting.
            AccountTypeList = await VMService.DataService.AccountsServiceCoreAPI.GetAccSourceTypes(!IsForEntityAccountingCompany, token);
        }

        private void SetSelectableEndDate()
        {
            // Same rule as SetSelectableEndDateForInvoice, but always with the vessel threshold.
            var selectableEndDate = DateTime.Now.AddMonths(18);

            int vesselTransactionThresholdDays = VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays;
            DateTime vesselThresholdDate = DateTime.Now.AddDays(vesselTransactionThresholdDays);

            SelectableCommitmentEndDate = selectableEndDate <= vesselThresholdDate ? selectableEndDate : vesselThresholdDate;
        }

        private bool CanDownloadDocument()
        {
            return InvoiceHeader != null && !string.IsNullOrEmpty(InvoiceHeader.InhIndid);
        }
        private void DownloadDocument()
        {
            // The download is started without awaiting it; GetInvoiceDocument handles its own busy
            // state.
            var task = GetInvoiceDocument(_docEttId);
        }

        private async Task GetInvoiceDocument(string doctEttId)
        {
            AddIsBusy();

            try
            {
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                string path = string.Empty;
                // Downloads the stored document by entity id, company and voucher, and opens a
                // non-empty path with the shell's default program through Process.Start.
                path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest { EttId = doctEttId, CoyId = InvoiceHeader.CoyId, InhVoucher = InvoiceHeader.InhVoucher }, null, cancelToken);

                if (!string.IsNullOrWhiteSpace(path))
                {
                    System.Diagnostics.Process.Start(path);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally { RemoveIsBusy(); }
        }

        private void OpenFile()
        {
            // The open-file command uses the non-drag path.
            OpenFileWithDrag(false);
        }

        private void OpenFileWithDrag(bool isDrag)
        {
            // The append question is asked only when the existing document is showing (the upload
            // name equals the stored id, so nothing new is merged), it has not been downloaded,
            // and the user has not answered before. "Yes" downloads and includes it, while "No" or
            // dismissing continues without it. Either answer is remembered.
            if (this.InvoiceHeader != null && !string.IsNullOrWhiteSpace(this.InvoiceHeader.InhIndid) &&
                string.Equals(this.UploadCommitmentFileName, this.InvoiceHeader.InhIndid) && string.IsNullOrWhiteSpace(_oldFilePath) && !_isDocumentDecisiionMade)
            {
                var dialog = new DialogParameters()
                {
                    Content = "Do you want to append to the existing document?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = new Action<bool?>(value =>
                    {
                        var openTask = OpenFileAsync(value.GetValueOrDefault(), isDrag);
                        _isDocumentDecisiionMade = true;
                    })
                };

                VMService.DialogService.Confirm(dialog);
            }
            else
            {
                var task = OpenFileAsync(false, isDrag);
            }
        }

        private async Task OpenFileAsync(bool isFetchDocument, bool isDrop)
        {
            if (_documentPath == null)
            {
                _documentPath = new List<Lookup>();
            }
            if ((isFetchDocument))
            {
                // When appending, the existing document is downloaded, and if the local copy
                // exists it is added to the merge list.
                await GetDocumentPathToMerge(UploadCommitmentFileName);
                if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                {
                    if (_documentPath == null)
                    {
                        _documentPath = new List<Lookup>();
                    }
                    _documentPath.Add(new Lookup { Description = Path.GetFileNameWithoutExtension(_oldFilePath), Identifier = _oldFilePath });

                }
            }

            // The outgoing list copies the merge list and, for a drop, the dropped files. The view
            // also gets ParentId and the extension list, and the chosen files come back through
            // MergeDocument.
            List<Lookup> filesToUpload = new List<Lookup>();
            if (_documentPath != null && _documentPath.Any())
            {
                filesToUpload.AddRange(_documentPath.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }).ToList());

            }

            if (isDrop && _draggedFiles != null && _draggedFiles.Any())
            {
                filesToUpload.AddRange(_draggedFiles.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }).ToList());
            }

            Dictionary<string, object> keyValuePairs = new Dictionary<string, object>();
            keyValuePairs.Add("Attachments", filesToUpload);
            keyValuePairs.Add("ParentId", this.ID);
            keyValuePairs.Add("IsDrop", isDrop);
            keyValuePairs.Add("IsOpenPreviousSelectedLocation", false);
            keyValuePairs.Add("CloudDocExtensions", _cloudEntityExtensionDetails);
            this.VMService.ModuleNavigationService.Invoicing.NavigateEntityAddNonPoDocument(this.NavigationContext, keyValuePairs);
        }

        private async Task GetDocumentPathToMerge(string uploadInvoiceFileName)
        {
            // Runs only when there is a document name, a company and a voucher. The copy is
            // written as "<stored id>.pdf" in roaming application data and hidden from the
            // download UI. The returned path becomes _oldFilePath, or null when none comes back.
            if (!string.IsNullOrEmpty(uploadInvoiceFileName) && !string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(InvoiceHeader.InhVoucher))
            {
                AddIsBusy();

                try
                {
                    string path = string.Empty;
                    var customQueueRequest = new CustomQueueRequest
                    {
                        HideDownloadedDocumentOnUI = true,
                        FilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _commitmentOldFileName + ".pdf"),
                    };
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest { EttId = _docEttId, CoyId = _accountingCompanyId, InhVoucher = InvoiceHeader.InhVoucher }, customQueueRequest, GetCurrentCancellationToken());
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        _oldFilePath = path;

                    }
                    else
                    {
                        _oldFilePath = null;
                    }
                }
                catch (OperationCanceledException)
                {
                }
                RemoveIsBusy();
            }
        }

        private void OnUploadFileNameChanged()
        {
            // The preview shows only the merged file and allows no additions; cancelling it runs
            // RejectDocumentAction.
            var data = new DocumentPreviewRequest
            {
                Files = new List<string> { UploadCommitmentFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = RejectDocumentAction
            };
            this.VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(this.NavigationContext, data);
        }

        private bool CanSaveAsDraft(bool saveAsDraft)
        {
            // A draft needs unsaved changes. A full save is also allowed without changes for an
            // existing record not yet started as a commitment, so a saved draft can be turned into
            // a commitment as it is.
            if (saveAsDraft)
            {
                return NavigationContext != null && NavigationContext.IsDirty;
            }
            else
            {
                if (InvoiceHeader != null && !InvoiceHeader.IsNew && !(InvoiceHeader.InhStartedAsCommitment.HasValue && InvoiceHeader.InhStartedAsCommitment.Value))
                {
                    return true;
                }
                else
                    return NavigationContext != null && NavigationContext.IsDirty;
            }

        }

        private async void SaveAsDraft(bool isSaveAsDraft)
        {
            string fileInUseError = string.Empty;
            // The in-use check applies only to a newly merged file, read from the field and not
            // from the fallback id.
            if (!string.IsNullOrWhiteSpace(_uploadCommitmentFileName))
            {
                string attachmentUploadFilefilter = "";
                if (_cloudEntityExtensionDetails != null)
                {
                    if (_cloudEntityExtensionDetails.Any())
                    {
                        foreach (CloudEntityExtensionDetail item in _cloudEntityExtensionDetails)
                        {
                            attachmentUploadFilefilter = attachmentUploadFilefilter + item.DetName + "|*" + item.DetExtension + "|";
                        }
                        attachmentUploadFilefilter = attachmentUploadFilefilter.Trim('|');
                    }
                }
                FileDialogParameters fileParameters = new FileDialogParameters(true) { Filter = attachmentUploadFilefilter, Title = "Open", Multiselect = false};
                if(fileParameters != null)
                {
                    fileParameters.FileName = _uploadCommitmentFileName;
                    fileInUseError = fileParameters.IsFileinUse();
                    fileParameters = null;
                }
            }
            if (string.IsNullOrEmpty(fileInUseError))
            {
                // The mode is stored before validation because the document rule reads
                // _isSaveAsDraft. SetJournalType runs before validation and saving.
                this._isSaveAsDraft = isSaveAsDraft;
                SetJournalType();

                if (_addValidationRules)
                {
                    AddValidationRules();
                    _addValidationRules = false;
                }

                if (InvoiceHeader != null)
                {
                    InvoiceHeader.IsSaveAsDraft = this._isSaveAsDraft;

                    // A detail row still in edit mode blocks the save.
                    if (InvoiceHeader.InvoiceDetails.IsInEditMode)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Commit detail row before save.");
                        return;
                    }

                    // The single & evaluates both sides, so header and dialog rules report their
                    // errors together.
                    if (InvoiceHeader.Validate() & Validate())
                    {
                        if (InvoiceHeader.InvoiceDetails.Any())
                        {
                            // A duplicate supplier invoice number stops the save, puts the message
                            // on the header and clears the number. Otherwise any earlier message
                            // is cleared and the save proceeds.
                            string duplicateInvoiceNumberErrorMessage = await ValidateForDuplicateInvoiceNumber();

                            if (!string.IsNullOrWhiteSpace(duplicateInvoiceNumberErrorMessage))
                            {
                                InvoiceHeader.DuplicateInvoiceMessage = duplicateInvoiceNumberErrorMessage;
                                //empty supplier invoice number
                                InvoiceHeader.InhSupInv = null;
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(InvoiceHeader.DuplicateInvoiceMessage))
                                {
                                    InvoiceHeader.DuplicateInvoiceMessage = null;
                                }
                                await SaveCommitment();
                            }
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Commitment detail line(s) is missing.");
                        }
                    }
                }
            }
            else
            {
                VMService.DialogService.Alert(fileInUseError);
            }
        }

        private async Task SaveCommitment()
        {
            // A full save marks the record as started as a commitment. A draft marks it false,
            // which keeps the no-change full save in CanSaveAsDraft available.
            InvoiceHeader.InhStartedAsCommitment = !_isSaveAsDraft;
            // The entity is edited in place, with the supplier invoice number and text trimmed
            // before sending.
            var saveAccountInvoice = InvoiceHeader.Entity;

            if (saveAccountInvoice.InhSupInv != null)
            {
                saveAccountInvoice.InhSupInv = saveAccountInvoice.InhSupInv.Trim();
            }

            if (saveAccountInvoice.InhText != null)
            {
                saveAccountInvoice.InhText = saveAccountInvoice.InhText.Trim();
            }

            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            this.AddIsBusy();

            PostingResult saveResult = null;
            // The flag is true only if the service returns an entry for the header's company with
            // rate applicability set; any failure there gives an empty list and false.
            var accCompRateApplicable = await this.IsAccountingCompanyRateApplicable(new List<string>() { InvoiceHeader.CoyId }, token);
            bool isAccRateApplicable = accCompRateApplicable != null && accCompRateApplicable.Any(x => x.IsAccCompanyRateApplicable == true && x.CoyId == InvoiceHeader.CoyId);

            try
            {
                // IsNewDocumentAttached reads the backing field, so a loaded commitment's stored
                // id alone does not count as a new attachment.
                var saveInvoiceReq = new SaveInvoiceReq() { EditedInvoice = saveAccountInvoice, IsNewDocumentAttached = !string.IsNullOrWhiteSpace(_uploadCommitmentFileName), IsApplicableForAccCompanyRate = isAccRateApplicable };
                saveResult = await this.VMService.DataService.AccountsServiceCoreAPI.SaveInvoice(saveInvoiceReq, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Success means a non-null, empty ValidationErrors list. A non-empty list is shown
            // joined by spaces, and a null result or null list shows nothing.
            if (saveResult != null && saveResult.ValidationErrors != null && !saveResult.ValidationErrors.Any())
            {
                if (!string.IsNullOrWhiteSpace(saveResult.InvoiceDocumentId) && !string.IsNullOrWhiteSpace(_uploadCommitmentFileName))
                {
                    // UploadDocument is async void and not awaited, so it runs while the dialogs
                    // below are shown.
                    UploadDocument(saveResult.InvoiceDocumentId, saveAccountInvoice.CoyId, saveResult.VoucherNumber);
                }

                // The reference is the supplier invoice number in quotes, such as 'I99797', or
                // empty.
                string referenceNumber = string.IsNullOrEmpty(this.InvoiceHeader.InhSupInv) ?string.Empty: string.Format("'{0}'", this.InvoiceHeader.InhSupInv);

                if (InvoiceHeader != null && this.InvoiceHeader.IsNew)
                {

                    DialogParameters dialogParameters = new DialogParameters()
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = string.Format("Commitment {0} created successfully. \nCoyId : {1} \nVoucher number : {2} \n\nDo you want to add another commitment?", referenceNumber, InvoiceHeader.CoyId, saveResult.VoucherNumber),

                        Closed = new Action<bool?>(response =>
                        {
                            // "Yes" resets the dialog for another commitment and keeps department
                            // and account type. The selected vessel field is dropped only for
                            // group accounting.
                            if (response.HasValue && response.Value)
                            {
                                if (!this.IsForEntityAccountingCompany)
                                {
                                    if (_selectedVessel != null)
                                    { _selectedVessel.Cleanup(); _selectedVessel = null; }
                                }
                                if (_documentPath != null)
                                {
                                    if (_documentPath.Any())
                                    {
                                        _documentPath.Clear();
                                    }
                                }
                                _oldFilePath = null;
                                _isDocumentDecisiionMade = false;
                                // The old header is unsubscribed and cleaned up before the new
                                // header is created and subscribed.
                                CleanupInvoice();


                                InvoiceHeader = new EditInvoiceHeaderViewModel(this.NavigationContext, RaiseCommandChanges, this.IsForEntityAccountingCompany ? AccountingCompanyType.EntityAccounting : AccountingCompanyType.GroupAccounting, _eGroupINVCurrRestriction, AwaitingApprovalInvoiceTypeEnum.Commitment, false);
                                this.InvoiceHeader.PropertyChanged += InvoiceHeader_PropertyChanged;
                                this.InvoiceHeader.InvoiceDetails.ToList().ForEach(id => id.PropertyChanged += InvoiceHeader_PropertyChanged);
                                // The department carries over by writing its id into the new
                                // entity. SelectedDepartment keeps its value, so its setter does
                                // not run.
                                this.InvoiceHeader.Entity.DepId = SelectedDepartment.Identifier;
                                this.SupplierLookupSelectedItem = null;
                                this.UploadCommitmentFileName = null;
                                // The account type is set to null and then selected again, so its
                                // setter runs against the new header: it sets AstId and, for a
                                // locked supplier, reapplies the fixed supplier and 30 credit
                                // days. Without the null step, Set would see the same object and
                                // do nothing.
                                string accountType = SelectedAccountType.AstId;
                                SelectedAccountType = null;
                                InvoiceDetailsControlViewModel.InvoiceDetails = _invoiceHeader.InvoiceDetails;
                                if (AccountTypeList != null && AccountTypeList.Any())
                                {
                                    this.SelectedAccountType = AccountTypeList.Where(x => x.AstId == accountType).FirstOrDefault();
                                }
                                // The start mark is taken on the fresh header, and the rules are
                                // removed here and added again on the next save through the flag.
                                this.InvoiceHeader.SetStartMarkDirty();
                                ClearValidationRules();
                                _addValidationRules = true;
                            }
                            else
                            {
                                // "No" notifies the parent and closes the dialog.
                                this.SendSaveResult(saveResult);
                                this.CloseAfterSave();
                            }
                        })
                    };

                    this.VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    // An existing commitment is confirmed, the parent is notified and the dialog
                    // closes, with no "add another" option.
                    this.VMService.DialogService.Alert(string.Format("Commitment {0} updated successfully. \nCoyId : {1} \nVoucher number : {2}", referenceNumber, InvoiceHeader.CoyId, saveResult.VoucherNumber));
                    SendSaveResult(saveResult);
                    this.CloseAfterSave();
                }
            }
            else if (saveResult != null && saveResult.ValidationErrors != null)
            {
                string errorsToDisplay = string.Join(" ", saveResult.ValidationErrors);
                this.VMService.DialogService.AlertOnUI(MessageType.Error, errorsToDisplay);
            }
        }

        /// <summary>
        /// Upload invoice document
        /// </summary>
        /// <param name="invoiceDocumentId"></param>
        /// <param name="coyId"></param>
        /// <param name="inhVoucher"></param>
        private async void UploadDocument(string invoiceDocumentId, string coyId, string inhVoucher)
        {
            bool result = false;
            bool response = false;
            CloudEntityExtensionDetail extDetail = null;

            // The description is the text after the last backslash, so
            // "C:\Temp\Quote_MergedVesselCmt.pdf" gives "Quote_MergedVesselCmt.pdf".
            string documentDescription = _uploadCommitmentFileName.Split('\\').Last();

            // Looks for a cloud document already matched to this invoice document in the
            // Commitment category; if one is found, its identifier goes to the upload as EttId.
            CloudDocumentDetailsSearchRequest cloudRequest = new CloudDocumentDetailsSearchRequest()
            {
                MatchedIdentifiers = new List<string> { invoiceDocumentId },
                DocumentCategories = new List<string> { DocumentCategory.Commitment.GetKeyValue() }
            };

            if (!string.IsNullOrEmpty(invoiceDocumentId) && !string.IsNullOrEmpty(_uploadCommitmentFileName))
            {
                CreateProgess();
                // A default CancellationToken can never be cancelled, so these calls do not depend
                // on the dialog's shared token, which other steps replace.
                CancellationToken cancellationToken = new CancellationToken();
                try
                {
                    // Picks the extension details that match the file's extension and passes them
                    // to the upload and the status update.
                    if (_cloudEntityExtensionDetails != null)
                    {
                        if (_cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_uploadCommitmentFileName).Extension.ToLower()))
                        {
                            extDetail = _cloudEntityExtensionDetails.Where(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_uploadCommitmentFileName).Extension.ToLower()).FirstOrDefault();
                        }
                    }
                    _cloudSearchRes = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearchFirst(cloudRequest, cancellationToken);
                   var cloudDocument = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew() { CoyId = coyId, EttId = _cloudSearchRes != null ? _cloudSearchRes.CloudDocumentIdentifier : null }, invoiceDocumentId, _uploadCommitmentFileName, documentDescription, false, extDetail, cancellationToken);
                    result = cloudDocument != null && cloudDocument.OperationSuccess;
                    if (result)
                    {
                        // After a successful upload, the invoice document's cloud status is set to
                        // Completed, with the file type taken from the extension details.
                        CloudStatusForInvoiceDocumentRequest request = new CloudStatusForInvoiceDocumentRequest()
                        {
                            IndId = invoiceDocumentId,
                            CloudStatus = (int)MigrationStatus.Completed,
                            FileType = extDetail.DetExtension
                        };
                        response = await VMService.DataService.SSFinanceAPI.UpdateCloudStatusForInvoiceDocument(request, cancellationToken);
                    }
                }
                catch (OperationCanceledException)
                {
                    VMService.DialogService.Alert("Failed to upload the commitment document.");
                }

                // The audit-log call runs only after a successful upload and when voucher, company
                // and description are all known; its result is not used.
                if (result)
                {
                    if (inhVoucher != null && coyId != null && documentDescription != null)
                    {
                        try
                        {

                            bool success = await VMService.DataService.AccountsServiceCoreAPI.GetDocumentDataForInvoiceAuditLog(new GetDocumentDataForInvoiceAuditLogRequest { CoyId = coyId, InvoiceVoucherId = inhVoucher, DocumentDescription = documentDescription }, cancellationToken);

                        }
                        catch (OperationCanceledException)
                        {
                        }
                    }
                }

                // The progress indicator is released, then the local merged file and the
                // downloaded copy are deleted whatever the result, and delete errors are ignored.
                CleanupProgess();

                try
                {
                    if (!string.IsNullOrWhiteSpace(UploadCommitmentFileName))
                    {
                        if (File.Exists(UploadCommitmentFileName))
                            File.Delete(UploadCommitmentFileName);
                    }
                    if (!string.IsNullOrWhiteSpace(_oldFilePath))
                    {
                        if (File.Exists(_oldFilePath))
                            File.Delete(_oldFilePath);
                    }
                }
                catch (Exception)
                {

                }
            }

            // Every unsuccessful path, including a missing document id or file name, ends with the
            // failure alert.
            if (!result)
            {
                VMService.DialogService.Alert("Failed to upload the commitment document.");
            }
        }

        private async Task GetAllowedExtension()
        {
            AddIsBusy();
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                // Loads the allowed extensions for a fixed system id; a cancellation keeps the
                // previous list.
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

        private void SendSaveResult(PostingResult saveResult)
        {
            IMessenger messenger = Messenger.Default;
            // Builds a summary of the saved commitment and sends it as an Update message on the
            // parent navigation context's ID.
            NonPOInvoiceForApprovalViewModel invoice = new NonPOInvoiceForApprovalViewModel(new InvoiceForApproval() { InvoiceVoucherNumber = saveResult.VoucherNumber, AccountingCompanyId = this.InvoiceHeader.CoyId, DepartmentName = this.InvoiceHeader.DepId }, this.NavigationContext.ParentNavigationContext, null, null, this.IsForEntityAccountingCompany);
            messenger.Send(new EntityChangedMessage<NonPOInvoiceForApprovalViewModel>(invoice, ChangeTypes.Update, this.NavigationContext != null ? this.NavigationContext.ParentNavigationContext.ID : string.Empty));
        }

        /// <summary>
        /// Creates the progess.
        /// </summary>
        private void CreateProgess()
        {
            // A single indicator is created on first use, and its completion event releases it
            // through CleanupProgess.
            if (_progress == null)
            {
                _progress = new ProgressIndicator();
                _progress.ProgressComplete += this.ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            this.CleanupProgess();
        }

        public async Task<string> ValidateForDuplicateInvoiceNumber()
        {
            string duplicateInvoiceNumberErrorMessage = null;

            // Checked only when a supplier invoice number is entered. The header's own id,
            // company, supplier and number are sent, and a null result means no message was
            // returned or the call was cancelled.
            if (InvoiceHeader != null && !string.IsNullOrWhiteSpace(InvoiceHeader.InhSupInv))
            {
                string invoiceHeaderId = InvoiceHeader.InhId;
                this.ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                this.AddIsBusy();

                try
                {
                    duplicateInvoiceNumberErrorMessage = await VMService.DataService.AccountsServiceCoreAPI.CheckDuplicateInvoiceNumber(new CheckDuplicateInvoiceNumberRequest()
                    {
                        InvoiceHeaderId = invoiceHeaderId,
                        AccountingCompanyId = InvoiceHeader.CoyId,
                        SupplierId = InvoiceHeader.CmpId,
                        InvoiceNumber = InvoiceHeader.InhSupInv

                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            return duplicateInvoiceNumberErrorMessage;
        }


        /// <summary>
        /// Determines whether this instance [can show bank detail].
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance [can show bank detail]; otherwise, <c>false</c>.
        /// </returns>
        public bool CanShowBankDetail()
        {
            // Enabled only while a supplier with a company id is selected.
            return SupplierLookupSelectedItem != null && SupplierLookupSelectedItem.Entity != null && SupplierLookupSelectedItem.Entity.CompanyId != null;
        }

        /// <summary>
        /// Shows the bank detail.
        /// </summary>
        public void ShowBankDetail()
        {
            // Opens the bank details of the selected supplier.
            this.VMService.ModuleNavigationService.Common.NavigateBankDetailView(this.NavigationContext, SupplierLookupSelectedItem.Entity.CompanyId, SupplierLookupSelectedItem.Entity.CompanyName);
        }

        /// <summary>
        /// Validates the dropped files and opens them for upload.
        /// </summary>
        /// <param name="dragEvent"></param>
        private void DropFile(DragEventArgs dragEvent)
        {
            // Each drop starts with an empty dragged list. The event is marked handled, and only
            // file drops are processed.
            if (_draggedFiles == null)
            {
                _draggedFiles = new List<Lookup>();
            }
            if (_draggedFiles != null && _draggedFiles.Any())
            {
                _draggedFiles.Clear();
            }
            dragEvent.Handled = true;
            if (dragEvent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileNames = (string[])dragEvent.Data.GetData(DataFormats.FileDrop);
              
                string attachmentUploadFilefilter = "";
                if (_cloudEntityExtensionDetails != null)
                {
                    if (_cloudEntityExtensionDetails.Any())
                    {
                        foreach (CloudEntityExtensionDetail item in _cloudEntityExtensionDetails)
                        {
                            attachmentUploadFilefilter = attachmentUploadFilefilter + item.DetName + "|*" + item.DetExtension + "|";
                        }
                        attachmentUploadFilefilter = attachmentUploadFilefilter.Trim('|');
                    }
                }


                FileDialogParameters docParams = new FileDialogParameters(true)
                {
                    Filter = attachmentUploadFilefilter,
                    Title = "Open",
                    Multiselect = true
                };
                docParams.FileNames = fileNames;
                string invalidReason = string.Empty;
                List<string> validFileNames = new List<string>();

                foreach (var fileName in fileNames)
                {
                    bool isValid = true;
                    docParams.FileName = fileName;
                    string fileValidateMessage = docParams.IsFileinUse();
                    // A missing file gets size 0 and reports "0 bytes" unless the in-use check
                    // already failed. The limit and the MB arithmetic are the same as in
                    // MergeDocument.
                    double size = File.Exists(fileName) ? new FileInfo(fileName).Length / (1024.0 * 1024) : 0;
                    double maxSize = 10;
                    if(_cloudEntityExtensionDetails!=null)
                    {
                        if(_cloudEntityExtensionDetails.Any(x=> x.DetExtension!=null && x.DetExtension.ToLower() == new FileInfo(fileName).Extension.ToLower()))
                        {
                            var extension= _cloudEntityExtensionDetails.Where(x=> x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileName).Extension.ToLower()).FirstOrDefault();
                            if(extension!=null)
                            {
                                maxSize = extension.CteMaxUploadSize/(1024.0 * 1024);
                            }
                        }
                    }
                    // Checks run in the same order as in MergeDocument. All invalid files are
                    // listed in one alert, and the valid ones still proceed.
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        if ((string.IsNullOrEmpty(Path.GetExtension(docParams.FileName)) || !docParams.ValidateSelectedFileForExtension()))
                        {
                            invalidReason = invalidReason + string.Format("Sorry! File {0} is not an acceptable type.", fileName) + Environment.NewLine;
                            isValid = false;
                        }
                        if (size > maxSize)
                        {
                            invalidReason = invalidReason + string.Format("File {0} is greater than {1} MB!", fileName, Math.Round(maxSize,2)) + Environment.NewLine;
                            isValid = false;
                        }
                        else if (size <= 0)
                        {
                            invalidReason = invalidReason + string.Format("Sorry! Size of file {0} is 0 bytes.", fileName) + Environment.NewLine;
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
                        validFileNames.Add(fileName);
                    }
                }

                if (!string.IsNullOrWhiteSpace(invalidReason))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, invalidReason);
                }

                // Valid files go to the dragged list and on to the add-document view; if none is
                // valid, nothing opens.
                if (validFileNames != null && validFileNames.Any())
                {
                    if (_draggedFiles == null)
                    {
                        _draggedFiles = new List<Lookup>();
                    }
                    _draggedFiles.AddRange(validFileNames.Select(x => new Lookup { Identifier = x, Description = Path.GetFileNameWithoutExtension(x) }).ToList());
                    OpenFileWithDrag(true);
                }
            }
        }
        private void RejectDocumentAction()
        {
            // On a cancelled preview the upload name is emptied, so the getter falls back to the
            // stored id. A non-empty merge list is reduced to the downloaded existing document, if
            // it is still on disk, so a later pick can append to it again.
            this.UploadCommitmentFileName = string.Empty;
            if (_documentPath != null)
            {
                if (_documentPath.Any())
                {
                    _documentPath.Clear();
                    if (!string.IsNullOrWhiteSpace(_oldFilePath))
                    {
                        if (File.Exists(_oldFilePath))
                        {
                            _documentPath.Add(new Lookup { Description = Path.GetFileNameWithoutExtension(_oldFilePath), Identifier = _oldFilePath });
                        }
                    }
                }
            }

        }
        #endregion

        #region Misc
        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can close; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanClose()
        {
            // The dialog cannot close while any busy count is held.
            return !this.IsBusy;
        }
        private async Task<List<AccCompanyApplicableRateRes>> IsAccountingCompanyRateApplicable(List<string> coyIds, CancellationToken cancellationToken)
        {
            List<AccCompanyApplicableRateRes> result = null;
            try
            {
                // Ids are de-duplicated before the call; empty input or any exception gives an
                // empty list, never null.
                if (coyIds != null && coyIds.Any())
                {
                    coyIds = coyIds.Distinct().ToList();

                    result = await VMService.DataService.AccountsServiceCoreAPI.IsAccountingCompanyRateApplicable(coyIds, cancellationToken);
                }
            }
            catch (Exception)
            {
            }
            return result ?? new List<AccCompanyApplicableRateRes>();
        }

        public override void Cleanup()
        {
            // Unregisters with the same token MergeDocument was registered with, then releases
            // lists, lookups, the header, the grid, the progress indicator and the commands, and
            // clears the dirty state before base.Cleanup.
            Messenger.Default.Unregister<List<Lookup>>(this, this.ID + "AddNonPODocumentToken", MergeDocument);
            if (_documentPath != null)
            {
                if (_documentPath.Any())
                {
                    _documentPath.Clear();
                }
                _documentPath = null;
            }
            if(_draggedFiles!=null)
            {
                if(_draggedFiles.Any())
                {
                    _draggedFiles.Clear();
                }
                _draggedFiles = null;
            }
            if (VesselLookupControl != null)
            {
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }
            if(_selectedVessel !=null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }
            if (SupplierLookup != null)
            {
                SupplierLookup.Cleanup();
                SupplierLookup = null;
            }
            if (CurrencyList != null)
            {
                CurrencyList.Clear(); CurrencyList = null;
            }
            if (DepartmentList != null)
            {
                DepartmentList.Clear(); DepartmentList = null;
            }
            CleanupInvoice();
            if (_supplierLookupSelectedItem != null)
            {
                _supplierLookupSelectedItem.Cleanup();
                _supplierLookupSelectedItem = null;
            }
            if (_invoiceDetailsControlViewModel != null)
            {
                _invoiceDetailsControlViewModel.Cleanup();
                _invoiceDetailsControlViewModel = null;
            }
            if (_accountTypeList != null)
            {
                _accountTypeList.Clear();
                _accountTypeList = null;
            }

            CleanupProgess();

            _viewDocumentCommand = null;
            _openFileCommand = null;
            _saveAsDraftCommand = null;
            _displayBankDetailCommand = null;
            _dropFileCommand = null;
            _selectedAccountType = null;
            _selectedDepartment = null;
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            _cloudSearchRes = null;
            this.ClearIsDirty();
            base.Cleanup();
        }

        private void CleanupInvoice()
        {
            if (InvoiceHeader != null)
            {
                // Handlers are detached from the detail lines and the header before the header's
                // own Cleanup, and the property is then set to null.
                this.InvoiceHeader.InvoiceDetails.ToList().ForEach(id => id.PropertyChanged -= InvoiceHeader_PropertyChanged);
                this.InvoiceHeader.PropertyChanged -= InvoiceHeader_PropertyChanged;
                InvoiceHeader.Cleanup();
                InvoiceHeader = null;
            }
        }

        private void CleanupProgess()
        {
            if (_progress != null)
            {
                // Unsubscribes from completion before dropping the indicator, so a later
                // completion event does not reach this view model.
                _progress.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                _progress = null;
            }
        }

        #endregion
    }
}

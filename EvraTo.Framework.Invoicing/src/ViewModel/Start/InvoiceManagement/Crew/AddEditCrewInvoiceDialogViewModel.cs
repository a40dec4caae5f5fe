/*
 * Loads an existing vessel invoice or credit note for editing in a dialog, and tracks a PDF file
 * to attach to it. Navigation passes a dictionary with the accounting company id, invoice number,
 * voucher number and approval type. Refresh(object) stores these, then the private Refresh loads
 * the department list and the invoice in parallel, and afterwards looks up the accounting company
 * to fill the supplier name, customer name and credit-note flag. The invoice header and each of
 * its detail rows report property changes back here, so the save command's availability is checked
 * again. A PDF can be chosen through an open-file dialog or by drag and drop, with the same 10 MB
 * limit and empty-file check on both paths. Cleanup removes those change handlers before it
 * releases the header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Crew
{
    public class AddEditCrewInvoiceDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        private List<Lookup> _departmentList;

        /// <summary>
        /// Set from the "CoyId" navigation entry. While it is null, GetInvoice and the accounting
        /// company lookup do nothing.
        /// </summary>
        private string _accountingCompanyId = null;

        /// <summary>
        /// Read once in the constructor from the global module settings, then passed into each
        /// EditInvoiceHeaderViewModel that GetInvoice creates.
        /// </summary>
        private readonly string _eGroupINVCurrRestriction = null;

        private EditInvoiceHeaderViewModel _invoiceHeader;

        /// <summary>
        /// Replaced with a new instance on every Refresh(object) call, whether or not an invoice
        /// was loaded.
        /// </summary>
        private InvoiceDetailsControlViewModel _invoiceDetailsControlViewModel = null;

        private string _uploadInvoiceFileName;

        /// <summary>
        /// Holds the file reference already stored on the loaded invoice (its InhIndid).
        /// UploadInvoiceFileName shows it when no new file has been chosen.
        /// </summary>
        private string _invoiceOldFileName;
        #endregion
        #region Public Properties
        /// <summary>
        /// Get/Set List of department
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set
            {
                Set(() => this.DepartmentList, ref _departmentList, value);
            }
        }

        /// <summary>
        /// Get/Set Invoice header
        /// </summary>
        public EditInvoiceHeaderViewModel InvoiceHeader
        {
            get { return _invoiceHeader; }
            set
            {
                Set(() => this.InvoiceHeader, ref _invoiceHeader, value);
            }
        }

        /// <summary>
        /// Get invoice details control view model
        /// </summary>
        public InvoiceDetailsControlViewModel InvoiceDetailsControlViewModel
        {
            get { return _invoiceDetailsControlViewModel; }
            private set
            {
                Set(() => this.InvoiceDetailsControlViewModel, ref _invoiceDetailsControlViewModel, value);
            }
        }

        /// <summary>
        /// Get/set Name of the file that will be uploaded
        /// </summary>
        public string UploadInvoiceFileName
        {
            // Falls back to the stored file name whenever the new name is null, empty or
            // whitespace, so clearing the upload shows the existing file again.
            get { return !string.IsNullOrWhiteSpace(_uploadInvoiceFileName) ? _uploadInvoiceFileName : _invoiceOldFileName; }
            set
            {
                // Set returns true only when the value really changes, so the view model is marked
                // dirty and command availability is refreshed only on a real change.
                if (Set(() => this.UploadInvoiceFileName, ref _uploadInvoiceFileName, value))
                {
                    this.AddIsDirty();

                    RaiseCommandChanges();
                }
            }
        }

        private string _supplierName;
        /// <summary>
        /// Get/set supplier name
        /// </summary>
        public string SupplierName
        {
            get { return _supplierName; }
            set
            {
                Set(() => this.SupplierName, ref _supplierName, value);
            }
        }

        private string _customerName;
        /// <summary>
        /// Get/set customer name
        /// </summary>
        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                Set(() => this.CustomerName, ref _customerName, value);
            }
        }

        private bool _isCreditNote;
        /// <summary>
        /// Get/set flag to know if invoice is credit note
        /// </summary>
        public bool IsCreditNote
        {
            get { return _isCreditNote; }
            set
            {
                Set(() => this.IsCreditNote, ref _isCreditNote, value);
            }
        }

        /// <summary>
        /// Get invoice credit code
        /// </summary>
        public string CreditNoteCode
        {
            // Computed from the backing field on each read. It has no setter and raises no change
            // notification of its own.
            get { return _isCreditNote ? "Cr" : string.Empty; }
        }

        /// <summary>
        /// Taken from the "AwaitingInvoiceApprovalType" navigation entry and passed on to the
        /// header view model.
        /// </summary>
        private AwaitingApprovalInvoiceTypeEnum _awaitingApprovalInvoiceType;

        private string _voucherNumber;

        #endregion

        #region Commands
        /// <summary>
        /// Command to save invoice.
        /// </summary>
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read. Until then _saveCommand is null, and RaiseCommandChanges
                // skips it.
                return _saveCommand ?? (_saveCommand = new RelayCommand(this.SaveInvoice, this.CanSaveInvoice));
            }
        }


        /// <summary>
        /// Command to drop PDF file
        /// </summary>
        private RelayCommand<DragEventArgs> _dropFileCommand;
        public RelayCommand<DragEventArgs> DropFileCommand
        {
            get { return _dropFileCommand ?? (_dropFileCommand = new RelayCommand<DragEventArgs>(DropFile)); }
        }

        /// <summary>
        /// Command to open PDF file.
        /// </summary>
        private RelayCommand _openFileCommand;
        public RelayCommand OpenFileCommand
        {
            get
            {
                return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile));
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Reads the currency restriction setting once, so every later header creation uses the
        /// same value.
        /// </summary>
        public AddEditCrewInvoiceDialogViewModel() : base("Register Vessel Invoice / Credit Note", null, null)
        {
            _eGroupINVCurrRestriction = this.VMService.ModuleService.GlobalSettings.EGroupINVCurrRestriction;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// OnNavigated method
        /// </summary>
        /// <param name="parameter">parameter to use on refresh</param>
        protected async override void Refresh(object parameter)
        {
            // Loading runs only when the parameter is exactly a Dictionary<string, object>. Any
            // other parameter skips the fetch but still builds the details control. Inside this
            // block, a missing key throws KeyNotFoundException, and a value of the wrong type
            // fails its cast.
            if (parameter != null && parameter.GetType().Equals(typeof(Dictionary<string, object>)))
            {
                Dictionary<string, object> input = parameter as Dictionary<string, object>;
                _accountingCompanyId = (string)input["CoyId"];
                string invoiceNumber = (string)input["InvoiceNumber"];
                _voucherNumber = (string)input["VoucherNumber"];
                _awaitingApprovalInvoiceType = (AwaitingApprovalInvoiceTypeEnum)input["AwaitingInvoiceApprovalType"];
                this.Title = string.Format("Edit Invoice / Credit Note - {0} ({1})", invoiceNumber, _accountingCompanyId);
                // Awaited, so InvoiceHeader is already loaded (or null) before the details control
                // is connected to it below.
                await Refresh();
            }

            InvoiceDetailsControlViewModel = new InvoiceDetailsControlViewModel(false, false, true, false);
            if (this.InvoiceHeader != null)
            {
                // The details control gets the header's own detail collection, so both show the
                // same rows.
                this.InvoiceDetailsControlViewModel.InvoiceDetails = _invoiceHeader.InvoiceDetails;
                // Currency rates are fetched only after the header exists and its details are
                // linked.
                await this.InvoiceHeader.GetCurrencyRates();
            }

            if (this.InvoiceHeader != null)
            {
                // Called last, after the header's data and currency rates are in place.
                this.InvoiceHeader.SetStartMarkDirty();
            }
            // The base refresh runs only after all of this dialog's own loading has finished.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Refrsh Data
        /// </summary>
        private async Task Refresh()
        {
            CancellationToken token = GetCurrentCancellationToken();
            this.AddIsBusy();
            try
            {
                // Both fetches run at the same time with the same token. A cancellation is
                // swallowed, and whatever either fetch had already stored is kept.
                await Task.WhenAll(
                    GetDepartmentList(token),
                    GetInvoice(token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs even on cancellation or failure, so the busy state is always ended for this
                // call.
                this.RemoveIsBusy();
            }

            if (this.InvoiceHeader != null)
            {
                // The supplier name becomes an empty string when the header has no company.
                SupplierName = this.InvoiceHeader.Company != null ? this.InvoiceHeader.Company.CmpName : string.Empty;
            }
            if (_accountingCompanyId != null)
            {
                AccCompanyDetail accountingCompany = null;

                // The token is released and replaced first, so the company lookup runs under a new
                // token rather than the one used for the parallel fetch.
                ReleaseCurrentCancelationToken();
                token = CreateCurrentCancelationToken();
                try
                {
                    accountingCompany = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(_accountingCompanyId, token);
                }
                catch (OperationCanceledException)
                {
                }

                // At least one vessel management entry is required. Without one, the header's
                // company, the customer name, the old file name and the credit-note flag are all
                // left unset.
                if (accountingCompany != null && accountingCompany.VesselManagementDetail.Any())
                {
                    if (this.InvoiceHeader != null)
                    {
                        // Uses the entry whose auxiliary code matches the header's InhVessel,
                        // otherwise the first entry. For example, if no code matches, the first
                        // vessel's name appears in CustomerName.
                        var vesManagement = accountingCompany.VesselManagementDetail.Where(x => x.WelnerenAuxcode == this.InvoiceHeader.InhVessel).FirstOrDefault()
                                                ?? accountingCompany.VesselManagementDetail.FirstOrDefault();
                        this.InvoiceHeader.Acccompany = accountingCompany;
                        this.InvoiceHeader.CoyId = accountingCompany.CoyId;
                        string vesName = vesManagement.WelnerenVesselName;
                        // Company id "ABC" with vessel "Star" gives "ABC - Star".
                        CustomerName = string.Format("{0} - {1}", accountingCompany.CoyId, vesName);
                        _invoiceOldFileName = this.InvoiceHeader.Entity.InhIndid;
                        // A negative total in the invoice currency marks a credit note. For
                        // example, -250 gives true, while 0 or 250 gives false.
                        IsCreditNote = this.InvoiceHeader.InhTotalCurr < 0;
                        // Raised explicitly, so listeners are notified even when Set saw no
                        // change.
                        this.RaisePropertyChanged(() => IsCreditNote);
                    }
                }
            }
        }

        /// <summary>
        /// RaiseCommandChanges
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // _saveCommand stays null until SaveCommand is first read, and then there is nothing
            // to notify.
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();   
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Drop file
        /// </summary>
        private void DropFile(DragEventArgs drgevent)
        {
            // Marked handled first, so the drop event stops routing whatever the outcome.
            drgevent.Handled = true;
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])drgevent.Data.GetData(DataFormats.FileDrop);

                System.IO.FileInfo droppedFile = new System.IO.FileInfo(files[0]);
                double fileSize = droppedFile.Exists ? droppedFile.Length : 0;
                // Converts bytes to megabytes. For example, 5,242,880 bytes gives 5.0. Exactly
                // 10,485,760 bytes gives 10.0, which is still accepted because only values above
                // 10 are rejected.
                fileSize = fileSize / (1024 * 1024);

                // The file-count check comes after the first file's size is read; a first path
                // that is not an existing file counts as 0 bytes.
                if (files.Count() > 1)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot add more than one file");
                }
                else if (fileSize > 10)
                {
                    this.VMService.DialogService.Alert("Select file with size less than 10 MB.");
                }
                else if (fileSize <= 0)
                {
                    this.VMService.DialogService.Alert("Cannot upload 0 byte file.");
                }
                else
                {
                    // The extension check ignores case, so ".PDF" also passes. The earlier count
                    // check already ensures there is a single file.
                    if (string.Compare(System.IO.Path.GetExtension(files[0]), ".pdf", true) == 0 && files.Length == 1)
                    {
                        // Setting null first makes the assignment below count as a change even
                        // when the same path is dropped again, so the dirty marking and command
                        // refresh in the setter still run.
                        UploadInvoiceFileName = null;
                        this.RaisePropertyChanged(() => UploadInvoiceFileName);
                        drgevent.Effects = DragDropEffects.Move;
                        UploadInvoiceFileName = files[0];
                        this.RaisePropertyChanged(() => UploadInvoiceFileName);
                    }
                    else
                    {
                        this.VMService.DialogService.Alert("Cannot select file. Extension not valid.");
                    }
                }
            }
        }

        /// <summary>
        /// GetDepartmentList
        /// </summary>
        public async Task GetDepartmentList(CancellationToken token)
        {
            // The list is fetched only while it is null, so later refreshes reuse it. Cleanup sets
            // it back to null.
            if (DepartmentList == null)
            {
                try
                {
                    // The filter asks only for departments flagged IsValidAPInvoice.
                    this.DepartmentList = await this.VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter() { IsValidAPInvoice = true }, false, token);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// Get Invoice
        /// </summary>
        private async Task GetInvoice(CancellationToken token)
        {
            // Cleared first, so a failed, skipped or cancelled lookup leaves no header behind.
            this.InvoiceHeader = null;
            if (_accountingCompanyId != null && _voucherNumber != null)
            {
                try
                {
                    var result = await this.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceByCoyAndVoucher(_accountingCompanyId, _voucherNumber, token);
                    if (result != null)
                    {
                        // RaiseCommandChanges is passed as a callback, so the header can ask this
                        // dialog to refresh its commands.
                        this.InvoiceHeader = new EditInvoiceHeaderViewModel(result, this.NavigationContext, false, this.RaiseCommandChanges, AccountingCompanyType.Vessel, false, _eGroupINVCurrRestriction, _awaitingApprovalInvoiceType, false);
                    }
                }
                catch (OperationCanceledException)
                {}

                if (this.InvoiceHeader != null)
                {
                    // Refreshes the open-file command's availability now that an invoice exists.
                    RaiseInvoiceCommandChanges();
                    this.InvoiceHeader.PropertyChanged += this.InvoiceHeader_PropertyChanged;
                    // Only the detail rows present at this point are subscribed. ToList takes a
                    // snapshot of the collection before the handlers are attached.
                    this.InvoiceHeader.InvoiceDetails.ToList().ForEach(id => id.PropertyChanged += this.InvoiceHeader_PropertyChanged);
                }
            }
        }

        private void InvoiceHeader_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raise Invoice Command Changes
        /// </summary>
        private void RaiseInvoiceCommandChanges()
        {
            if (this._openFileCommand != null)
            {
                this._openFileCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Open file
        /// </summary>
        private void OpenFile()
        {
            FileDialogParameters data = new FileDialogParameters(true) { Filter = "Pdf Files (*.pdf)|*.pdf", Title = "Open", Multiselect = false };
            // The dialog service calls ConfirmUpload with the dialog result and the same
            // parameters object.
            this.VMService.DialogService.OpenFileDialog(data, this.ConfirmUpload);
        }

        /// <summary>
        /// Confirm if selection was successful
        /// </summary>
        private void ConfirmUpload(bool? confirm, FileDialogParameters parameters)
        {
            // Only an explicit true continues. A cancelled dialog (false or null) changes nothing.
            if (confirm == true)
            {
                if (parameters.ValidateSelectedFileForExtension() && parameters.ValidateSelectedFilesForExtension())
                {
                    // The length is read with no existence check here, unlike in DropFile. It is
                    // then converted to megabytes the same way.
                    double fileSize = new System.IO.FileInfo(parameters.FileName).Length;
                    fileSize = fileSize / (1024 * 1024);
                    if (fileSize > 10)
                    {
                        this.VMService.DialogService.Alert("Select file with size less than 10 MB.");
                    }
                    else if (fileSize <= 0)
                    {
                        this.VMService.DialogService.Alert("Cannot upload 0 byte file.");
                    }
                    else
                    {
                        // Goes through the property setter, so the view model is marked dirty and
                        // the save command is refreshed.
                        UploadInvoiceFileName = parameters.FileName;
                    }
                }
                else
                {
                    this.VMService.DialogService.Alert("Cannot select file. Extension not valid.");
                }
            }
        }

        public override bool CanClose()
        {
            // Closing is blocked while a load is in progress.
            return !this.IsBusy;
        }

        /// <summary>
        /// Can Save Invoice method
        /// </summary>
        private bool CanSaveInvoice()
        {
            // Save is enabled only when a navigation context exists and reports unsaved changes.
            return NavigationContext != null && this.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Save Invoice method
        /// </summary>
        private void SaveInvoice()
        {
        }
        #endregion

        #region IDispose

        /// <summary>
        /// Releases the resources held by the view model
        /// </summary>
        public override void Cleanup()
        {
            // The handlers are removed from the detail rows and the header before the header is
            // cleaned up, so no events reach this view model afterwards.
            if (this.InvoiceHeader != null)
            {
                this.InvoiceHeader.InvoiceDetails.ToList().ForEach(id => id.PropertyChanged -= this.InvoiceHeader_PropertyChanged);
                this.InvoiceHeader.PropertyChanged -= this.InvoiceHeader_PropertyChanged;
                this.InvoiceHeader.Cleanup();
                this.InvoiceHeader = null;
            }

            if (this._invoiceDetailsControlViewModel != null)
            {
                this._invoiceDetailsControlViewModel.Cleanup();
                this._invoiceDetailsControlViewModel = null;
            }

            if (this._departmentList != null)
            {
                this._departmentList.Clear();
                this._departmentList = null;
            }

            // Nulling the commands means that reading a command property later creates a new
            // instance.
            this._saveCommand = null;
            this._openFileCommand = null;
            this._dropFileCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}

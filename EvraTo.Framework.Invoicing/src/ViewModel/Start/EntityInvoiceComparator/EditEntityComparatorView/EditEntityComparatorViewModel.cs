/*
 * Lets the user edit one comparator invoice or credit note, then save it and optionally attach a
 * new document file. RefreshAsync reads an invoice id and a refresh callback from a parameter
 * dictionary, then loads the invoice details and the allowed document extensions side by side. The
 * loaded details are wrapped in a detail view model whose changes re-evaluate Save, and they also
 * drive the tax flags, the title, the credit days and the supplier lookup. Picking a supplier is
 * accepted only if its currencies include the invoice currency. Save checks the amount total and
 * looks for a duplicate invoice, updates the invoice, uploads any chosen file, and then runs the
 * caller's callback and closes. Before each series of service calls the shared cancellation token
 * is released and a new one is created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Extensions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.EditEntityComparatorView
{
    public class EditEntityComparatorViewModel: BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Callback taken from the "Action" entry of the refresh parameter. It is invoked after a
        /// successful update so the caller can reload its list, and Cleanup drops it.
        /// </summary>
        private Action _refreshComparatorList;
        /// <summary>
        /// Wrapped invoice details being edited. Validate, CanSave, CanOpenFile and the save flow
        /// all read this, and a null value blocks opening a file and fails validation.
        /// </summary>
        private EntityEditInvoiceDetailViewModel _comparatorInvoiceDetails;

        /// <summary>
        /// Document identifier of the invoice as loaded. UploadInvoiceFileName falls back to it
        /// when no new file has been chosen.
        /// </summary>
        private string _oldInvoiceFileName;
        /// <summary>
        /// Local path of a newly chosen document, or empty when none is chosen. Save checks this
        /// field, not the property, so that only a new file triggers the in-use check and the
        /// upload.
        /// </summary>
        private string _uploadInvoiceFileName;
        /// <summary>
        /// True when any of the four tax account ids is present. The per-tax flags below are
        /// assigned only when this is true; otherwise they keep their earlier values.
        /// </summary>
        private bool _isTaxesApplicable;
        private bool _isTax1Applicable;
        private bool _isTax2Applicable;
        private bool _isTax3Applicable;
        private bool _isTax4Applicable;
        private bool _isCreditNote;
        private CompanyLookupControlViewModel _supplierLookup;
        /// <summary>
        /// Credit days from the supplier's payment terms. The value is null when no terms are
        /// found, when the location code is not accepted, or after the supplier is cleared.
        /// </summary>
        private int? _creditDays;
        private ProgressIndicator _progress;

        /// <summary>
        /// Allowed upload extensions. They feed the file dialog filter, the per-extension size
        /// limit and the extension detail sent with an upload. The list stays null until
        /// GetAllowedExtension returns.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;


        #endregion

        #region Property Implementation

        public EntityEditInvoiceDetailViewModel ComparatorInvoiceDetails
        {
            get { return _comparatorInvoiceDetails; }
            set
            {
                // Set returns true only when the reference actually changes, so the commands are
                // re-evaluated only on a real replacement.
                if (Set(() => ComparatorInvoiceDetails, ref _comparatorInvoiceDetails, value))
                {
                    RaiseOrderInvoiceCommandChanges();
                }
            }
        }

        public string UploadInvoiceFileName
        {
            // Prefers the newly chosen path and otherwise shows the stored document identifier.
            // For example, after a file is rejected the field becomes "" and the getter returns
            // the loaded identifier again.
            get { return !string.IsNullOrWhiteSpace(_uploadInvoiceFileName) ? _uploadInvoiceFileName : _oldInvoiceFileName; }
            set
            {
                if (Set(() => UploadInvoiceFileName, ref _uploadInvoiceFileName, value))
                {
                    // Clearing the path opens no preview; only a non-blank path opens the document
                    // preview.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        OnInvoiceFileNameChanged();
                    }
                    // Changes made before the data is loaded do not mark the view dirty, so
                    // loading alone does not enable Save.
                    if (IsDataLoaded)
                    {
                        base.AddIsDirty();
                    }
                    RaiseOrderInvoiceCommandChanges();
                }
            }
        }

        public bool IsTaxesApplicable
        {
            get { return this._isTaxesApplicable; }
            set { Set(() => this.IsTaxesApplicable, ref this._isTaxesApplicable, value); }
        }

        public bool IsTax1Applicable
        {
            get { return this._isTax1Applicable; }
            set { Set(() => this.IsTax1Applicable, ref this._isTax1Applicable, value); }
        }

        public bool IsTax2Applicable
        {
            get { return this._isTax2Applicable; }
            set { Set(() => this.IsTax2Applicable, ref this._isTax2Applicable, value); }
        }

        public bool IsTax3Applicable
        {
            get { return this._isTax3Applicable; }
            set { Set(() => this.IsTax3Applicable, ref this._isTax3Applicable, value); }
        }

        public bool IsTax4Applicable
        {
            get { return this._isTax4Applicable; }
            set { Set(() => this.IsTax4Applicable, ref this._isTax4Applicable, value); }
        }

        public bool IsCreditNote
        {
            get { return this._isCreditNote; }
            set { Set(() => this.IsCreditNote, ref this._isCreditNote, value); }
        }

        public CompanyLookupControlViewModel SupplierLookup
        {
            get { return this._supplierLookup; }
            set { Set(() => this.SupplierLookup, ref this._supplierLookup, value); }
        }

        public int? CreditDays
        {
            get { return _creditDays; }
            set { Set(() => CreditDays, ref _creditDays, value); }
        }

        public ProgressIndicator ProgressIndicator
        {
            get { return _progress; }
            set { Set(() => ProgressIndicator, ref _progress, value); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// These are the default titles; GetDetails replaces the title for credit notes.
        /// </summary>
        public EditEntityComparatorViewModel() : base("Edit Comparator Invoice", "Edit Comparator Invoice", new ResourceIcon("InvoiceGeometry"))
        {
        }

        #endregion

        #region Commands
        #region SaveCommand

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily. RaiseCommandChanged checks the backing field first, so raising
                // can-execute never creates a command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion
        #region UploadInvoiceFileCommand

        private RelayCommand _openFileCommand;
        public RelayCommand OpenFileCommand
        {
            get
            {
                return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile, CanOpenFile));
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; that holds an "Action" callback and an
        /// "InvoiceId" string. A null parameter does nothing, and any other type makes the
        /// dictionary lookup throw.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> parameterDictionary = parameter as Dictionary<string, object>;
                _refreshComparatorList = (Action)parameterDictionary["Action"];

                // Both loads below share one new token and run concurrently, so the extension list
                // may arrive before or after the details.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                await Task.WhenAll(
                    GetDetails(parameterDictionary["InvoiceId"] as string, token),
                    GetAllowedExtension(token)
                );
            }
        }

        public override bool Validate()
        {
            // The single & evaluates both sides, so the details run their own validation even when
            // base validation fails. Missing details count as invalid.
            return base.Validate() & (ComparatorInvoiceDetails != null && ComparatorInvoiceDetails.Validate());
        }

        /// <summary>
        /// Loads the invoice, normalises its amounts, wraps it, derives the tax flags, credit-note
        /// state and title, then loads credit days. It creates the supplier lookup once,
        /// preselected with the invoice supplier.
        /// </summary>
        public async Task GetDetails(string invoiceComparatorId, CancellationToken token)
        {
            // Starts as an empty object, so a cancelled request leaves a non-null empty detail,
            // which is still wrapped below.
            EntityEditInvoiceDetail responseInvoiceDetails = new EntityEditInvoiceDetail();
            try
            {
                responseInvoiceDetails = await VMService.DataService.AccountsServiceCoreAPI.GetEntityComparatorInvoiceDetail(invoiceComparatorId, token);
            }
            catch(OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if(responseInvoiceDetails != null)
            {
                // Amounts are stored as magnitudes, and nulls become 0. For example, a GoodsAmount
                // of -120.50 becomes 120.50, and a missing FreightAmount becomes 0.
                responseInvoiceDetails.GoodsAmount = Math.Abs(responseInvoiceDetails.GoodsAmount.GetValueOrDefault());
                responseInvoiceDetails.FreightAmount = Math.Abs(responseInvoiceDetails.FreightAmount.GetValueOrDefault());
                responseInvoiceDetails.Tax1Amount = Math.Abs(responseInvoiceDetails.Tax1Amount.GetValueOrDefault());
                responseInvoiceDetails.Tax2Amount = Math.Abs(responseInvoiceDetails.Tax2Amount.GetValueOrDefault());
                responseInvoiceDetails.Tax3Amount = Math.Abs(responseInvoiceDetails.Tax3Amount.GetValueOrDefault());
                responseInvoiceDetails.Tax4Amount = Math.Abs(responseInvoiceDetails.Tax4Amount.GetValueOrDefault());
                responseInvoiceDetails.TotalAmount = Math.Abs(responseInvoiceDetails.TotalAmount.GetValueOrDefault());

                ComparatorInvoiceDetails = new EntityEditInvoiceDetailViewModel(responseInvoiceDetails, NavigationContext);
                ComparatorInvoiceDetails.IsComparatorInvoice = true;
                // Any property change on the details re-evaluates Save. Cleanup removes this
                // handler.
                ComparatorInvoiceDetails.PropertyChanged += ComparatorInvoiceDetails_PropertyChanged;

                if (ComparatorInvoiceDetails != null && ComparatorInvoiceDetails.TaxDescriptor != null)
                {
                    // Taxes count as applicable when at least one of the four tax account ids is
                    // set.
                    this.IsTaxesApplicable = ComparatorInvoiceDetails.TaxDescriptor.Tax1AccountId != null || ComparatorInvoiceDetails.TaxDescriptor.Tax2AccountId != null ||
                        ComparatorInvoiceDetails.TaxDescriptor.Tax3AccountId != null || ComparatorInvoiceDetails.TaxDescriptor.Tax4AccountId != null;

                    if (this.IsTaxesApplicable)
                    { 
                        this.IsTax1Applicable = ComparatorInvoiceDetails.TaxDescriptor.Tax1AccountId != null;
                        this.IsTax2Applicable = ComparatorInvoiceDetails.TaxDescriptor.Tax2AccountId != null;
                        this.IsTax3Applicable = ComparatorInvoiceDetails.TaxDescriptor.Tax3AccountId != null;
                        this.IsTax4Applicable = ComparatorInvoiceDetails.TaxDescriptor.Tax4AccountId != null;
                    }
                }

                // Compares the journal type with the key value of the credit-note enum member; any
                // other journal type is treated as an invoice.
                this.IsCreditNote = ComparatorInvoiceDetails != null && ComparatorInvoiceDetails.JournalType == EnumsHelper.GetKeyValue(JournalType.CreditNote);

                this.Title = this.IsCreditNote ? "Edit Comparator Credit Note" : "Edit Comparator Invoice";

                // Assigned to the field, not through the setter, so loading opens no preview and
                // marks nothing dirty. The manual raise updates bindings to show the stored
                // document.
                _oldInvoiceFileName = ComparatorInvoiceDetails.InvoiceDocumentIdentifier;
                RaisePropertyChanged(() => UploadInvoiceFileName);

                // Credit days come from the supplier stored on the invoice, using the same token
                // as the load.
                await GetCreditDays(responseInvoiceDetails.InvoiceSupplierId, token);
            }

            // The lookup is built only once. Later refreshes keep the existing lookup and its
            // current selection.
            if (this.SupplierLookup == null)
            {
                var filter = new CompanyLookupParameters();
                filter.CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Supplier };

                // Preselects the invoice's current supplier when the invoice has one; otherwise
                // the lookup opens empty.
                if(responseInvoiceDetails != null && !string.IsNullOrWhiteSpace(responseInvoiceDetails.InvoiceSupplierId))
                {
                    filter.SelectedItem = new CompanySearchResponse
                    {
                        CompanyId = responseInvoiceDetails.InvoiceSupplierId,
                        CompanyName = responseInvoiceDetails.InvoiceSupplierName
                    };
                }

                this.SupplierLookup = new CompanyLookupControlViewModel(this.NavigationContext, filter, this.OnSelectedCompanyChange);
            }
        }

        /// <summary>
        /// Selection callback from the supplier lookup. A supplier with an id starts the currency
        /// check without awaiting it. A cleared selection removes the supplier from the invoice and
        /// clears the credit days.
        /// </summary>
        private void OnSelectedCompanyChange(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
            {
                // A fresh token is used for the currency and credit-days requests of this
                // selection.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var task = this.GetInvoiceSupplierCurrency(selectedItem.Entity, token);
            }
            else
            {
                if (this.ComparatorInvoiceDetails != null)
                {
                    this.ComparatorInvoiceDetails.InvoiceSupplierId = null;
                    this.ComparatorInvoiceDetails.InvoiceSupplierName = null;
                }

                this.CreditDays = null;

                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// Accepts the chosen supplier only when its currency list supports the invoice currency,
        /// then copies the id and name onto the invoice and loads that supplier's credit days.
        /// </summary>
        private async Task GetInvoiceSupplierCurrency(CompanySearchResponse supplier, System.Threading.CancellationToken cancelToken)
        {
            List<Contracts.Custom.Accounts.CmpCurrDetail> currencyList = null;

            AddIsBusy();
            try
            {
                currencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(new List<string> { supplier.CompanyId }, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Rejects when no list came back (including on cancellation) or when the invoice has a
            // currency that none of the supplier currencies match. For example, an invoice in EUR
            // with a supplier list of {GBP, USD} is rejected. An invoice with no currency accepts
            // any non-null list.
            if (currencyList == null || (this.ComparatorInvoiceDetails != null && !string.IsNullOrWhiteSpace(this.ComparatorInvoiceDetails.Currency) 
                && !currencyList.Any(x => x.CurId == this.ComparatorInvoiceDetails.Currency)))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot select supplier. Invoice curency is not available for selected supplier.");
                if (this.SupplierLookup != null)
                {
                    // Resets the lookup selection so the rejected supplier is not shown as chosen.
                    this.SupplierLookup.SelectedItem = null;
                }
            }
            else
            {
                if (this.ComparatorInvoiceDetails != null)
                {
                    this.ComparatorInvoiceDetails.InvoiceSupplierId = supplier.CompanyId;
                    this.ComparatorInvoiceDetails.InvoiceSupplierName = supplier.CompanyName;
                }

                if (supplier != null && !string.IsNullOrWhiteSpace(supplier.CompanyId))
                {
                    await this.GetCreditDays(supplier.CompanyId, cancelToken);
                }
            }

            this.RaiseCommandChanged();
        }

        /// <summary>
        /// Reads the supplier payment terms and stores their credit days, subject to the
        /// location-code rule below. Cancellation leaves CreditDays unchanged.
        /// </summary>
        private async Task GetCreditDays(string invoiceSupplierId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                var companyPaymentTerm = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyPaymentTermsByCompanyId(invoiceSupplierId, token);
                // Credit days are taken only when the location code is "GLAS" or null; any other
                // code, or no terms at all, yields null.
                this.CreditDays = companyPaymentTerm != null && (companyPaymentTerm.LocationCode == "GLAS" || companyPaymentTerm.LocationCode == null) ?
                    companyPaymentTerm.CreditDays : null;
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
        /// Re-evaluates Save whenever anything on the details changes.
        /// </summary>
        private void ComparatorInvoiceDetails_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanged();
        }

        /// <summary>
        /// Save is enabled by changes on this view, such as a new file, or by changes on the
        /// wrapped details.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty || (this.ComparatorInvoiceDetails != null && this.ComparatorInvoiceDetails.IsDirty);
        }

        /// <summary>
        /// The update task is started without being awaited, so Save returns before the server
        /// calls complete.
        /// </summary>
        private void Save()
        {
            if (CanSave() && Validate())
            {
                var value = UpdateComparatorInvoiceAsync();
            }
        }

        /// <summary>
        /// Runs the save in this order: in-use check of a new file, total check, duplicate check,
        /// update, optional upload, cleanup of dirty state, callback and close. Each failing step
        /// alerts and stops before the next one.
        /// </summary>
        private async Task UpdateComparatorInvoiceAsync()
        {
            if (!string.IsNullOrWhiteSpace(this._uploadInvoiceFileName))
            {
                FileDialogParameters fileParameters = this.GetFileDialogParameters();
                if (fileParameters != null)
                {
                    fileParameters.FileName = this._uploadInvoiceFileName;
                    // The file is checked for being locked before any server call, so a file that
                    // is open elsewhere stops the save with the returned message.
                    var fileValidateMessage = fileParameters.IsFileinUse();
                    fileParameters = null;
                    if (!string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        VMService.DialogService.Alert(fileValidateMessage);
                        return;
                    }
                }
            }

            // Parts must add up to the entered total. For example, 100 + 10 + 20 + 0 + 0 + 0 = 130
            // matches a total of 130 but not 129.99. Null parts count as 0, and a null total fails
            // to match.
            var actualTotal = this.ComparatorInvoiceDetails.GoodsAmount.GetValueOrDefault() + this.ComparatorInvoiceDetails.FreightAmount.GetValueOrDefault() + this.ComparatorInvoiceDetails.Tax1Amount.GetValueOrDefault() +
                this.ComparatorInvoiceDetails.Tax2Amount.GetValueOrDefault() + this.ComparatorInvoiceDetails.Tax3Amount.GetValueOrDefault() + this.ComparatorInvoiceDetails.Tax4Amount.GetValueOrDefault();

            if(actualTotal == this.ComparatorInvoiceDetails.TotalAmount)
            {
                // The duplicate check and the update run only when the company, order number and
                // reference are all present. If any is empty, the method ends with no save and no
                // message.
                if (!string.IsNullOrEmpty(this.ComparatorInvoiceDetails.AccountingCompanyId) && !string.IsNullOrEmpty(this.ComparatorInvoiceDetails.OrderNumber) 
                    && !string.IsNullOrEmpty(this.ComparatorInvoiceDetails.ReferenceNumber))
                {
                    bool isInvoiceAlreadyExists = false;
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    var cancellationToken = CreateCurrentCancelationToken();
                    try
                    {
                        // The duplicate check is awaited without the token created above.
                        isInvoiceAlreadyExists = await this.ComparatorInvoiceDetails.CheckIfInvoiceAlreadyExists();
                    }
                    catch (OperationCanceledException)
                    {
                        
                    }
                    RemoveIsBusy();

                    if (isInvoiceAlreadyExists)
                    {
                        // The message wording depends on the journal type: only an Invoice key
                        // gives the invoice text, and anything else gets the credit-note text.
                        if (this.ComparatorInvoiceDetails.JournalType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.Invoice))
                        {
                            VMService.DialogService.Alert("Cannot edit invoice. Invoice already exists.");
                        }
                        else
                        {
                            VMService.DialogService.Alert("Cannot edit credit note. Credit note already exists.");
                        }
                    }
                    else
                    { 
                        AddIsBusy();
                        bool result = false;
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        try
                        {
                            // A false result or a cancellation both count as failure. Busy is
                            // removed, an alert is shown, and the view stays open and dirty.
                            result = await VMService.DataService.AccountsServiceCoreAPI.UpdateEntityComparatorInvoiceDetail(this.ComparatorInvoiceDetails.Entity, token);
                        }
                        catch(OperationCanceledException)
                        {

                        }

                        if (!result)
                        {
                            RemoveIsBusy();
                            VMService.DialogService.Alert("Comparator invoice update failed.");
                            return;
                        }

                        // The upload below runs only when the update succeeded.
                        CreateProgess();
                        if (!string.IsNullOrWhiteSpace(this._uploadInvoiceFileName))
                        {
                            ApiCloudDocumentUploadResponse documentUploadApiResponse = new ApiCloudDocumentUploadResponse();
                            CloudEntityExtensionDetail extDetail = null;

                            // GetExtension includes the dot, for example ".pdf", which is compared
                            // case-insensitively with DetExtension.
                            string fileExtension = System.IO.Path.GetExtension(this._uploadInvoiceFileName);
                            // If the extension list is not loaded yet, it is fetched here so the
                            // matching extension detail can go with the upload.
                            if (_cloudEntityExtensionDetails == null)
                            {
                                await GetAllowedExtension(token);
                            }

                            if (_cloudEntityExtensionDetails != null && !string.IsNullOrWhiteSpace(fileExtension))
                            {
                                extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == fileExtension.ToLower());
                            }
                            
                            // A new token is created here and passed to the upload call.
                            ReleaseCurrentCancelationToken();
                            var cancelToken = CreateCurrentCancelationToken();
                            try
                            {
                                // Uploads under the accounting company and the stored document
                                // identifier, tagged with the invoice identifier.
                                // UploadInvoiceFileName returns the new local path here because
                                // the field is non-blank.
                                documentUploadApiResponse = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(
                                    new CloudFileRequestNew
                                    {
                                        CoyId = this.ComparatorInvoiceDetails.Entity.AccountingCompanyId,
                                        EttId = this.ComparatorInvoiceDetails.Entity.InvoiceDocumentIdentifier
                                    }, this.ComparatorInvoiceDetails.Entity.InvoiceIdentifier, UploadInvoiceFileName, "Invoice Document", true, extDetail, cancelToken);
                            }
                            catch(OperationCanceledException)
                            {
                                VMService.DialogService.Alert("Comparator invoice edited. Document upload failed!");
                            }

                            // A null response or a response without OperationSuccess is reported
                            // as a failed upload. The invoice update itself has already been
                            // saved.
                            if (documentUploadApiResponse != null && documentUploadApiResponse.OperationSuccess)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Information, "Comparator invoice document uploaded successfully.");
                            }
                            else
                            {
                                VMService.DialogService.Alert("Comparator invoice edited. Document upload failed!");
                            }
                        }
                        // Reached after any upload attempt, whatever its outcome, so both dirty
                        // states are cleared and the view closes even when the document did not
                        // upload.
                        CleanupProgess();
                        ClearIsDirty();
                        if (this.ComparatorInvoiceDetails != null)
                        {
                            this.ComparatorInvoiceDetails.ClearIsDirty();
                        }
                        RemoveIsBusy();

                        if (result)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Comparator invoice updated successfully");
                        }

                        // This runs only after a successful update, so the list is refreshed
                        // and the view is closed.
                        _refreshComparatorList();
                        CloseAfterSave();
                    }
                }
            }
            else
            {
                VMService.DialogService.Alert("Current and projected comparator invoice total does not match.");
            }
        }

        /// <summary>
        /// A file can be chosen only once details exist to attach it to.
        /// </summary>
        private bool CanOpenFile()
        {
            return ComparatorInvoiceDetails != null;
        }

        /// <summary>
        /// The dialog result is handled asynchronously by ConfirmUpload.
        /// </summary>
        private void OpenFile()
        {
            var dialogParameter = GetFileDialogParameters();
            VMService.DialogService.OpenFileDialog(dialogParameter, ConfirmUpload);
        }

        /// <summary>
        /// Builds the dialog filter as name|*extension pairs. For example, ("PDF files", ".pdf")
        /// and ("Images", ".png") give "PDF files|*.pdf|Images|*.png" once the trailing pipe is
        /// trimmed. Without a loaded list the filter is empty.
        /// </summary>
        private FileDialogParameters GetFileDialogParameters()
        {
            string filter = "";
            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                foreach (var item in _cloudEntityExtensionDetails)
                {
                    filter = filter + item.DetName + "|*" + item.DetExtension + "|";
                }

                filter = filter.Trim('|');
            }

            var fileParameters = new FileDialogParameters(true)
            {
                Filter = filter,
                Title = "Open",
                Multiselect = false
            };

            return fileParameters;
        }

        /// <summary>
        /// Accepts a chosen file only after it passes the extension checks, the in-use check, a
        /// non-zero size and the size limit. Every rejected path, including cancelling the dialog,
        /// clears the chosen file.
        /// </summary>
        private void ConfirmUpload(bool? confirm, FileDialogParameters parameters)
        {
            if (confirm == true && parameters != null)
            {
                if (parameters.ValidateSelectedFileForExtension() && parameters.ValidateSelectedFilesForExtension())
                {
                    string message = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(message))
                    {
                        // Converts bytes to megabytes; for example, 5,242,880 bytes is 5.0 MB.
                        double fileLength = (new FileInfo(parameters.FileName)).Length;
                        fileLength = fileLength / (1024 * 1024);

                        string fileExtension = (new FileInfo(parameters.FileName)).Extension.ToLower();

                        // The default limit is 10 MB, replaced by the matching extension's
                        // CteMaxUploadSize given in bytes. For example, 20,971,520 bytes allows 20
                        // MB.
                        var maxUploadSizeMB = 10d;
                        if (this._cloudEntityExtensionDetails != null && this._cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == fileExtension))
                        {
                            CloudEntityExtensionDetail extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == fileExtension);
                            if (extDetail != null)
                            {
                                maxUploadSizeMB = (extDetail.CteMaxUploadSize) / (1024d * 1024);
                            }
                        }

                        // The comparison is strictly greater than, so a file exactly at the limit
                        // is accepted. The alert shows the limit rounded to two decimals.
                        if (fileLength > maxUploadSizeMB)
                        {
                            this.VMService.DialogService.Alert(string.Format("File {0} is greater than {1} MB!", parameters.FileName, Math.Round(maxUploadSizeMB, 2)));
                            // Setting the path to empty makes the getter fall back to the stored
                            // document identifier.
                            this.UploadInvoiceFileName = "";
                        }
                        else if (fileLength <= 0)
                        {
                            this.VMService.DialogService.Alert("Cannot upload 0 byte file.");
                            this.UploadInvoiceFileName = "";
                        }
                        else
                        {
                            // A non-blank path makes the setter open the preview, mark the view
                            // dirty once data is loaded, and refresh the commands.
                            this.UploadInvoiceFileName = parameters.FileName;
                        }
                    }
                    else
                    {
                        VMService.DialogService.Alert(message);
                        this.UploadInvoiceFileName = "";
                    }
                }
                else
                {
                    VMService.DialogService.Alert("Cannot select file. Extension not valid.");
                    this.UploadInvoiceFileName = "";
                }
            }
            else
            {
                // Cancelling the dialog also discards any file chosen earlier.
                this.UploadInvoiceFileName = "";
            }
        }

        /// <summary>
        /// Opens a single-file preview of the chosen document. Cancelling the preview calls
        /// RejectDocumentAction, which clears the selection.
        /// </summary>
        private void OnInvoiceFileNameChanged()
        {
            DocumentPreviewRequest request = new DocumentPreviewRequest
            {
                Files = new List<string>() { this.UploadInvoiceFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = RejectDocumentAction
            };

            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, request);
        }

        /// <summary>
        /// Clearing goes through the setter, so it marks the view dirty once data is loaded and
        /// opens no new preview.
        /// </summary>
        private void RejectDocumentAction()
        {
            UploadInvoiceFileName = string.Empty;
        }

        /// <summary>
        /// Refreshes the can-execute state of the open-file command and then the Save command. Each
        /// is raised only if it has already been created.
        /// </summary>
        private void RaiseOrderInvoiceCommandChanges()
        {
            if (_openFileCommand != null)
                this.OpenFileCommand.RaiseCanExecuteChanged();
            if (_openFileCommand != null)
                this._openFileCommand.RaiseCanExecuteChanged();
            RaiseCommandChanged();
        }

        private void RaiseCommandChanged()
        {
            if (_saveCommand != null)
                this.SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The indicator is created once and unsubscribed when it reports completion, after the
        /// upload or in Cleanup.
        /// </summary>
        private void CreateProgess()
        {
            if (ProgressIndicator == null)
            {
                ProgressIndicator = new ProgressIndicator();
                ProgressIndicator.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void CleanupProgess()
        {
            if (ProgressIndicator != null)
            {
                ProgressIndicator.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                ProgressIndicator = null;
            }
        }

        /// <summary>
        /// Completion detaches the handler and drops the indicator, so the next save creates a new
        /// one.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, System.EventArgs e)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Fetches the allowed extensions with a fixed key. If the request is cancelled, the field
        /// keeps its previous value, which may be null.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000153", null, token);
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
        /// Releases everything this view holds. The details handler is detached before the details
        /// are cleaned, the lookup is cleaned and dropped, and the commands are dropped so they
        /// would be recreated lazily. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            CleanupProgess();

            _refreshComparatorList = null;

            if (this.ComparatorInvoiceDetails != null)
            {
                this.ComparatorInvoiceDetails.PropertyChanged -= ComparatorInvoiceDetails_PropertyChanged;

                this.ComparatorInvoiceDetails.Cleanup();
                this.ComparatorInvoiceDetails = null;
            }

            if (this._supplierLookup != null)
            {
                this._supplierLookup.Cleanup();
                this._supplierLookup = null;
            }

            if (_saveCommand != null)
            {
                this._saveCommand = null;
            }
            if (_openFileCommand != null)
            {
                this._openFileCommand = null;
            }

            if (this._cloudEntityExtensionDetails != null)
            {
                this._cloudEntityExtensionDetails.Clear();
                this._cloudEntityExtensionDetails = null;
            }

            base.Cleanup();
        }
    }
}

/*
 * Drives an editing screen for a comparator invoice. It loads the invoice header, its order lines,
 * a supplier lookup and supporting data, lets the user change them and attach a merged PDF, and
 * saves everything back through the purchasing data service. RefreshAsync reads the navigation
 * dictionary and runs four loads in parallel before it hands company and currency details to the
 * order-line collection and loads its items. Header and line changes go through
 * RaiseCommandChanges, which recomputes the header's order-line total and re-queries Save, gated
 * by the navigation context's dirty flag. Chosen documents come back through a messenger token
 * keyed on ID and are merged into one PDF by MergeDocument. Saving validates, updates the invoice,
 * optionally uploads the document and writes an audit entry, then clears dirty flags and calls the
 * caller's refresh callback on success.
 */
using GalaSoft.MvvmLight.Messaging;
using Spire.Pdf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.Accounts;
using System.IO;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.SharedAPI;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.EditEntityComparatorView
{
    /// <summary>
    /// Screen-level view model that owns the header detail view model, the order-line collection
    /// and the supplier lookup it creates during refresh, and releases all of them in Cleanup.
    /// </summary>
    public class EditEntityComparatorInvoiceViewModel : BaseNavigationViewModel
    {
        #region		Constructor

        public EditEntityComparatorInvoiceViewModel()
            : base("Edit Comparator Invoice", "Edit Comparator Invoice")
        {
            // The token is suffixed with ID, which OpenFileAsync passes to the attach view as
            // ParentId, so only selections meant for this instance reach MergeDocument; Cleanup
            // unregisters with the same token.
            Messenger.Default.Register<List<Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);

            // Registers the rule that reports an error while UploadInvoiceFileName is empty.
            AddValidationRules();
        }

        #endregion

        #region		Properties

        #region		Bool

        /// <summary>
        /// Copied from the order-line collection after each refresh; a service order hides the
        /// match-all option.
        /// </summary>
        public bool IsOrderTypeService
        {
            get { return _isOrderTypeService; }
            set { this.Set(() => IsOrderTypeService, ref _isOrderTypeService, value); }
        }

        public bool IsOrderTypeConsumables
        {
            get { return _isOrderTypeConsumables; }
            set { this.Set(() => IsOrderTypeConsumables, ref _isOrderTypeConsumables, value); }
        }

        /// <summary>
        /// True only for a consumables order whose line collection is null or empty; computed on
        /// every read and never raises its own change notification.
        /// </summary>
        public bool IsConsumablesWODetailLines
        {
            get
            {
                return IsOrderTypeConsumables && (OrderLines == null || (OrderLines != null && !OrderLines.Any()));
            }
        }

        /// <summary>
        /// Requires an order that is neither service nor consumables-without-lines, plus the
        /// permission the module service returns for the fixed security key. Being computed on
        /// read, it is raised explicitly in RefreshAsync after the order-type flags are set.
        /// </summary>
        public bool IsMatchAllItemsVisible
        {
            get
            {
                return !IsOrderTypeService && !IsConsumablesWODetailLines && VMService.ModuleService.GetSecurityKey(null, "E041CD23-87F4-4C41-926A-3C6A90CE0F3D").Permission;
            }
        }

        /// <summary>
        /// Set by GetModuleRights; true when the module list contains one named Ledger.
        /// </summary>
        public bool IsNavigateVoucher
        {
            get { return _isNavigateVoucher; }
            set { this.Set(() => IsNavigateVoucher, ref _isNavigateVoucher, value); }
        }

        #endregion

        #region		ViewModel

        public ProgressIndicator ProgressIndicator
        {
            get { return _progress; }
            set { this.Set(() => ProgressIndicator, ref _progress, value); }
        }

        /// <summary>
        /// Created in GetInvoiceHeaderDetailsAsync with its PropertyChanged wired to
        /// InvoiceHeaderDetailsPropertyChanged; Cleanup unhooks it.
        /// </summary>
        public EditEntityComparatorInvoiceDetailViewModel InvoiceHeaderDetails
        {
            get { return _invoiceHeaderDetails; }
            set
            {
                this.Set(() => InvoiceHeaderDetails, ref _invoiceHeaderDetails, value);
            }
        }

        /// <summary>
        /// Recreated on each RefreshAsync with RaiseCommandChanges as its callback, so line edits
        /// update the header total and the Save state.
        /// </summary>
        public EditEntityPOInvoiceOrderLineDetailCollection OrderLines
        {
            get { return _orderLines; }
            set { this.Set(() => OrderLines, ref _orderLines, value); }
        }

        /// <summary>
        /// Rebuilt on each RefreshAsync; selection changes arrive in OnSelectedCompanyChange.
        /// </summary>
        public CompanyLookupControlViewModel SupplierLookup
        {
            get { return _supplierLookup; }
            set
            {
                this.Set(() => SupplierLookup, ref _supplierLookup, value);
            }
        }

        #endregion

        #region		Numeric

        /// <summary>
        /// Filled from the selected supplier's credit days in GetCompanyPaymentTermsByCompanyId,
        /// falling back to 15, and reset to null when the supplier is cleared or rejected.
        /// </summary>
        public int? PaymentTerms
        {
            get { return _paymentTerms; }
            set
            {
                this.Set(() => PaymentTerms, ref _paymentTerms, value);
            }
        }

        /// <summary>
        /// Reading falls back to _invoiceOldFileName, the header entity's EttId, while no new file
        /// is chosen. With the backing field empty and an existing document, the getter returns
        /// that EttId, which OpenFileWithDrag compares against the header to decide whether to
        /// offer appending, and which also satisfies the mandatory-file rule.
        /// </summary>
        public string UploadInvoiceFileName
        {
            get { return !string.IsNullOrWhiteSpace(_uploadInvoiceFileName) ? _uploadInvoiceFileName : _invoiceOldFileName; }
            set
            {
                // Set returns true only when the stored value changes, so re-assigning the same
                // path opens no preview and marks nothing dirty.
                if (Set(() => UploadInvoiceFileName, ref _uploadInvoiceFileName, value))
                {
                    // Only a non-empty value opens the preview; clearing to empty or null does
                    // not, which keeps RejectDocumentAction's reset from reopening it.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        OnInvoiceFileNameChanged();
                    }
                    // The dirty mark is followed by RaiseCommandChanges so the Save command
                    // re-evaluates CanSave.
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Set by SelectedOrderLinesChanged; left unchanged while there are no order lines.
        /// </summary>
        public bool IsHeaderAndLineAmountMatch
        {
            get { return _isHeaderAndLineAmountMatch; }
            set
            {
                this.Set(() => IsHeaderAndLineAmountMatch, ref _isHeaderAndLineAmountMatch, value);
            }
        }

        public bool IsOrderTypeStock
        {
            get { return _isOrderTypeStock; }
            set
            {
                this.Set(() => IsOrderTypeStock, ref _isOrderTypeStock, value);
            }
        }

        #endregion

        #region		RelayCommand

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily with CanSave as its guard; RaiseCommandChanges only re-queries it
                // once this getter has created it.
                return _saveCommand ?? (_saveCommand = new RelayCommand(async () => await Save(),
                    CanSave));
            }
        }

        public RelayCommand OpenFileCommand
        {
            get
            {
                return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile));
            }
        }

        public RelayCommand<string> NavigateVoucherCommand
        {
            get
            {
                // The command parameter is the voucher identifier passed to NavigateToVoucher.
                return _navigateVoucherCommand ?? (_navigateVoucherCommand = new RelayCommand<string>(NavigateToVoucher));
            }
        }

        #endregion

        #endregion

        #region		Methods

        #region		Get / Refresh

        /// <summary>
        /// The parameter is read as a dictionary with optional InvoiceId, Action and
        /// AccountingCompanyId entries; an absent key leaves the field's earlier value in place.
        /// Action is a callback that receives the invoice id after a successful save.
        /// </summary>
        public override async Task RefreshAsync(Object parameter)
        {
            var _dic = parameter as Dictionary<string, object>;
            if (_dic.ContainsKey("InvoiceId"))
            {
                _invoiceId = _dic["InvoiceId"] as string;
            }
            if (_dic.ContainsKey("Action"))
            {
                _refreshComparatorList = (Action<string>)_dic["Action"];
            }
            if (_dic.ContainsKey("AccountingCompanyId"))
            {
                _coyId = _dic["AccountingCompanyId"] as string;
            }

            var supplierParam = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Supplier }
            };

            // The collection is created before the loads, but SetCoyDetails runs only after
            // Task.WhenAll, because _chhId and the header currencies are filled by those loads.
            OrderLines = new EditEntityPOInvoiceOrderLineDetailCollection(NavigationContext, _invoiceId, RaiseCommandChanges);

            var cancelToken = GetCurrentCancellationToken();
            // The four loads run concurrently; each catches OperationCanceledException, so a
            // cancelled load leaves its result unset instead of failing the whole refresh.
            await Task.WhenAll(GetInvoiceHeaderDetailsAsync(cancelToken), GetCoyChhIdAsync(cancelToken), GetModuleRights(cancelToken), GetAllowedExtension(cancelToken));

            string coyCurrency = null;
            string custCurrency = null;
            string custId = null;

            // Without a header the lines receive null currencies and a null customer id.
            if (InvoiceHeaderDetails != null)
            {
                coyCurrency = InvoiceHeaderDetails.CoyCurrency;
                custCurrency = InvoiceHeaderDetails.Currency;
                custId = InvoiceHeaderDetails.CustomerCmpId;
            }
            OrderLines.SetCoyDetails(_coyId, _chhId, coyCurrency, custCurrency, custId);
            await OrderLines.RefreshItems(cancelToken);
            // The order-type flags come from the loaded lines, so they are valid only after
            // RefreshItems.
            IsOrderTypeService = OrderLines.IsOrderTypeService;
            IsOrderTypeConsumables = OrderLines.IsOrderTypeConsumables;
            IsOrderTypeStock = OrderLines.IsOrderTypeStock;
            RaisePropertyChanged(() => IsMatchAllItemsVisible);
            if (OrderLines != null && OrderLines.Any())
            {
                AddIsBusy();
                try
                {
                    // Auxiliary flags and lists are loaded one line at a time in sequence; a
                    // cancellation stops the remaining lines but the rest of the refresh still
                    // runs.
                    foreach (var item in OrderLines)
                    {
                        await item.SetApplicableAuxFlagsAsync(CreateCurrentCancelationToken(), item.AccountCode);
                        await item.GetAuxiliaryListByIedId();
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Preselects the invoice's current supplier in the lookup parameters when the header
            // has one.
            if (InvoiceHeaderDetails != null && !string.IsNullOrWhiteSpace(InvoiceHeaderDetails.InvoiceSupplierId))
            {
                supplierParam.SelectedItem = new CompanySearchResponse { CompanyId = InvoiceHeaderDetails.InvoiceSupplierId, CompanyName = InvoiceHeaderDetails.InvoiceSupplierName };
            }

            SupplierLookup = new CompanyLookupControlViewModel(NavigationContext, supplierParam, OnSelectedCompanyChange);
            if (SupplierLookup != null)
            {
                if (SupplierLookup.SelectedItem != null)
                {
                    // When the lookup starts with a selection and both supplier id and name are
                    // present, the selection is replaced with a wrapped response built from the
                    // header.
                    if (!string.IsNullOrEmpty(InvoiceHeaderDetails.InvoiceSupplierId) && !string.IsNullOrEmpty(InvoiceHeaderDetails.InvoiceSupplierName))
                    {
                        var supplierResponse = new CompanySearchResponse();
                        supplierResponse.CompanyId = InvoiceHeaderDetails.InvoiceSupplierId;
                        supplierResponse.CompanyName = InvoiceHeaderDetails.InvoiceSupplierName;
                        SupplierLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(supplierResponse);
                    }
                }
            }

            if (OrderLines != null && OrderLines.Any())
            {
                // SetStartMarkDirty is called on each line only after auxiliary data and supplier
                // selection are in place.
                OrderLines.ToList().ForEach(x => x.SetStartMarkDirty());
            }

            // Computes the initial header/line amount match and refreshes command state.
            SelectedOrderLinesChanged();
        }

        /// <summary>
        /// Stores the list in a static field, so every instance of this view model sees the latest
        /// result; it is used to find an upload's extension entry and is passed to the attach view.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Uses a fresh token from CreateCurrentCancelationToken rather than the token
                // argument.
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000153", null, CreateCurrentCancelationToken());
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
        /// Opens the ledger view only when the header carries an accounting company. The second
        /// argument joins voucher id and company id, so voucher V1 with company C1 gives V1C1.
        /// </summary>
        private void NavigateToVoucher(string selectedVoucher)
        {
            if (InvoiceHeaderDetails != null && !string.IsNullOrEmpty(InvoiceHeaderDetails.AccountingCompanyId))
            {
                var parameters = new Dictionary<string, object>
                    {
                        { "voucherId", selectedVoucher },
                        { "accountingCompanyId", InvoiceHeaderDetails.AccountingCompanyId },
                        { "voucherType", JournalType.MarineInvoice.GetKeyValue() }
                    };
                VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(parameters, (selectedVoucher + InvoiceHeaderDetails.AccountingCompanyId));
            }
        }

        /// <summary>
        /// A cancelled call or null response leaves InvoiceHeaderDetails as it was.
        /// </summary>
        private async Task GetInvoiceHeaderDetailsAsync(CancellationToken token)
        {
            EditEntityComparatorInvoiceDetail invoiceHeader = null;
            AddIsBusy();
            try
            {
                invoiceHeader = await VMService.DataService.PurchasingDataserviceAPI.GetEntInvComparatorDetail(_invoiceId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (invoiceHeader != null)
            {
                InvoiceHeaderDetails = new EditEntityComparatorInvoiceDetailViewModel(invoiceHeader, NavigationContext);
                InvoiceHeaderDetails.EicId = _invoiceId;
                // Every header property change now reaches InvoiceHeaderDetailsPropertyChanged,
                // which re-runs command checks.
                InvoiceHeaderDetails.PropertyChanged += InvoiceHeaderDetailsPropertyChanged;
                InvoiceHeaderDetails.SetStartMarkDirty();

                // copy file name
                _invoiceOldFileName = InvoiceHeaderDetails.Entity.EttId;
                // Raised because the getter now returns the stored identifier although the backing
                // field itself did not change.
                RaisePropertyChanged(() => UploadInvoiceFileName);
            }
        }

        /// <summary>
        /// Only a TotalAmount change re-checks the header/line amount match; any change re-queries
        /// command state.
        /// </summary>
        private void InvoiceHeaderDetailsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "TotalAmount")
            {
                SelectedOrderLinesChanged();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Compares the lines' TotalAmountInvoiced with the header TotalAmount by exact equality:
        /// 100.00 against 100.00 sets the flag true, 100.00 against 99.99 sets it false. Without
        /// lines the flag keeps its previous value.
        /// </summary>
        private void SelectedOrderLinesChanged()
        {
            if (InvoiceHeaderDetails != null && OrderLines != null && OrderLines.Any())
            {
                IsHeaderAndLineAmountMatch = (OrderLines.TotalAmountInvoiced == InvoiceHeaderDetails.TotalAmount);
            }
            RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// Builds the update request from header fields plus the lines returned by GetItemsForSave;
        /// it reads InvoiceHeaderDetails and OrderLines directly, so it runs only after Save's
        /// checks on both have passed.
        /// </summary>
        private EntityInvoiceRequest PrepareDataForSave()
        {
            var request = new EntityInvoiceRequest
            {
                AccountingCompanyId = InvoiceHeaderDetails.AccountingCompanyId,
                CurrencyId = InvoiceHeaderDetails.Currency,
                EicId = _invoiceId,
                InvoiceDate = InvoiceHeaderDetails.InvoiceDate,
                SupplierReferenceNumber = InvoiceHeaderDetails.ReferenceNumber,
                SupplierId = InvoiceHeaderDetails.InvoiceSupplierId,
                SupplierName = InvoiceHeaderDetails.InvoiceSupplierName,
                TotalAmount = InvoiceHeaderDetails.TotalAmount
            };
            request.OrderLineDetails = OrderLines.GetItemsForSave();
            return request;
        }

        #region		Save

        #region		Validate

        /// <summary>
        /// Checks for a duplicate invoice number first, then combines screen, header and line
        /// validation; only a fully valid result starts the save.
        /// </summary>
        private async Task Save()
        {
            var invoiceExists = await InvoiceHeaderDetails.CheckIfDuplicateInvoiceNumber();
            // The single & makes the screen's own Validate run even when the header check fails,
            // so all errors are flagged at once; the rest uses && and stops at the first false
            // part.
            var isValid = Validate() & (InvoiceHeaderDetails != null && InvoiceHeaderDetails.Validate() && OrderLines != null && OrderLines.Any()) && !invoiceExists;
            if (OrderLines != null && OrderLines.Any())
            {
                // Each line's Validate is called before its result is combined, so every line
                // shows its errors even after an earlier failure.
                OrderLines.ToList().ForEach((x) =>
                {
                    var result = x.Validate();
                    isValid &= result;
                });

            }
            if (isValid)
            {
                // SaveAsync is started without awaiting it, so Save returns as soon as it is
                // launched.
                _ = SaveAsync();
            }
        }

        #endregion

        #region		AsyncMethods

        /// <summary>
        /// On success it shows a confirmation, closes the view and passes the invoice id to the
        /// callback received in RefreshAsync; on failure it shows an error and the view stays open.
        /// </summary>
        private async Task SaveAsync()
        {
            var token = GetCurrentCancellationToken();
            var headerData = PrepareDataForSave();
            var isSuccess = await SaveInvoiceDetailsAsync(headerData, token);
            if (isSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice has been updated successfully.");
                CloseAfterSave();
                _refreshComparatorList?.Invoke(_invoiceId);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to update invoice details.");
            }
        }

        #endregion

        #region		SaveDetailsAsync

        /// <summary>
        /// The upload runs only after the update call succeeded and a new file was chosen. Dirty
        /// flags on the screen, header, collection and each line are cleared whether or not the
        /// update succeeded.
        /// </summary>
        private async Task<bool> SaveInvoiceDetailsAsync(EntityInvoiceRequest invoiceRequest, CancellationToken token)
        {
            var isSuccess = false;
            AddIsBusy();
            try
            {
                isSuccess = await VMService.DataService.PurchasingDataserviceAPI.UpdateEntInvComparatorDetail(invoiceRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            if (isSuccess)
            {
                CreateProgess();
                // Checks the backing field, not the getter, so an invoice showing only its old
                // document identifier uploads nothing.
                if (!string.IsNullOrWhiteSpace(_uploadInvoiceFileName))
                {
                    ApiCloudDocumentUploadResponse documentUploadResponse = new ApiCloudDocumentUploadResponse();
                    // The current token is released and replaced with a fresh one before the
                    // upload.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    try
                    {
                        CloudEntityExtensionDetail extDetail = null;
                        // Picks the allowed-extension entry whose extension matches the file's,
                        // ignoring case: for C:\a\Inv.PDF the FileInfo extension .PDF matches an
                        // entry .pdf. With no match extDetail stays null and the upload still goes
                        // ahead.
                        if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(UploadInvoiceFileName).Extension.ToLower()))
                        {
                            extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(UploadInvoiceFileName).Extension.ToLower());
                        }
                        documentUploadResponse = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew { CoyId = _coyId, EttId = InvoiceHeaderDetails.EttId }, _invoiceId, UploadInvoiceFileName, "Invoice Document", true, extDetail, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    {
                        VMService.DialogService.Alert("Comparator invoice edited. Document upload failed!");
                    }
                    if (documentUploadResponse != null && documentUploadResponse.OperationSuccess)
                    {
                        // The audit description is the last backslash segment of the path, so
                        // C:\Temp\Invoice.pdf gives Invoice.pdf.
                        var documentDescription = _uploadInvoiceFileName.Split('\\').Last();
                        // The audit entry is written only when company, order number, reference
                        // number and description are all present; a skipped or cancelled log still
                        // shows the success message.
                        if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(InvoiceHeaderDetails.OrderNumber) && !string.IsNullOrWhiteSpace(InvoiceHeaderDetails.ReferenceNumber) && !string.IsNullOrWhiteSpace(documentDescription))
                        {
                            try
                            {
                                var documentLogresult = await VMService.DataService.PurchasingDataserviceAPI.SaveDocumentAuditLogForEntityComparator(new EntityPODocumentLogRequest { CoyId = _coyId, OrderNo = InvoiceHeaderDetails.OrderNumber, InvoiceNo = InvoiceHeaderDetails.ReferenceNumber, DocumentDescription = documentDescription }, GetCurrentCancellationToken());
                            }
                            catch (OperationCanceledException)
                            {
                            }
                        }
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Comparator invoice document uploaded successfully.");
                    }
                    else
                    {
                        VMService.DialogService.Alert("Comparator invoice edited. Document upload failed!");
                    }
                }
                // Removes the indicator created above and detaches its completion handler.
                CleanupProgess();
            }

            // Clear the dirty flags 
            ClearIsDirty();

            if (InvoiceHeaderDetails != null)
            {
                InvoiceHeaderDetails.ClearIsDirty();
            }

            if (OrderLines != null)
            {
                OrderLines.ClearIsDirty();

                if (OrderLines.Any())
                {
                    OrderLines.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
            RemoveIsBusy();
            return isSuccess;
        }

        #endregion

        #region		Progress

        /// <summary>
        /// Creates the indicator only if none exists; its completion event removes it again.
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

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        #endregion

        /// <summary>
        /// Save is enabled purely by the navigation context's dirty flag; validity is checked only
        /// when the command runs.
        /// </summary>
        private bool CanSave()
        {
            if (NavigationContext != null)
            {
                return NavigationContext.IsDirty;
            }
            return false;
        }

        #region		CompanyChanged

        /// <summary>
        /// A selected supplier sets the header's supplier id, then starts the currency check and
        /// payment-term lookup together on a fresh token without awaiting them. Clearing the lookup
        /// clears the supplier id and payment terms.
        /// </summary>
        private void OnSelectedCompanyChange(BaseScrollItem<CompanySearchResponse> supplier)
        {
            var cancelToken = GetCurrentCancellationToken();
            if (supplier != null && supplier.Entity != null)
            {
                // Written before the lookups start because GetCompanyPaymentTermsByCompanyId reads
                // the supplier id from the header.
                InvoiceHeaderDetails.InvoiceSupplierId = supplier.Entity.CompanyId;
                ReleaseCurrentCancelationToken();
                var ct = CreateCurrentCancelationToken();
                var getCurrencies = Task.WhenAll(GetInvoiceSupplierCurrency(supplier.Entity, ct), GetCompanyPaymentTermsByCompanyId(ct));
            }
            else
            {
                InvoiceHeaderDetails.InvoiceSupplierId = null;
                PaymentTerms = null;
            }
        }

        /// <summary>
        /// If the supplier's currency list is non-empty and lacks the invoice currency, an error is
        /// shown and the lookup selection and payment terms are cleared. For example, a list of USD
        /// and EUR rejects a GBP invoice. When the currency is present, supplier id and name go to
        /// the header. An empty, null or cancelled list changes nothing.
        /// </summary>
        private async Task GetInvoiceSupplierCurrency(CompanySearchResponse supplier, CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(supplier.CompanyId))
            {
                List<CmpCurrDetail> currencyList = null;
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
                if (currencyList != null && currencyList.Any())
                {
                    if (InvoiceHeaderDetails != null && !currencyList.Any(x => x.CurId == InvoiceHeaderDetails.Currency))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot select supplier. Invoice curency is not available for selected supplier.");
                        if (SupplierLookup != null)
                        {
                            SupplierLookup.SelectedItem = null;
                            PaymentTerms = null;
                        }
                    }
                    else
                    {
                        InvoiceHeaderDetails.InvoiceSupplierId = supplier.CompanyId;
                        InvoiceHeaderDetails.InvoiceSupplierName = supplier.CompanyName;
                    }
                }
            }
        }

        /// <summary>
        /// Credit days are taken only when the returned term's location code is GLAS or null;
        /// otherwise, or with no response, the default of CreditDays' type is used. A null
        /// PaymentTerms then becomes 15. A GLAS term with 30 credit days yields 30.
        /// </summary>
        private async Task GetCompanyPaymentTermsByCompanyId(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                var companyPaymentTerm = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyPaymentTermsByCompanyId(InvoiceHeaderDetails.InvoiceSupplierId, cancelToken);
                PaymentTerms = companyPaymentTerm != null && (companyPaymentTerm.LocationCode == "GLAS" || companyPaymentTerm.LocationCode == null) ? companyPaymentTerm.CreditDays : default;
                PaymentTerms = PaymentTerms ?? 15;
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
        /// Resets IsNavigateVoucher before the lookup so a cancelled call or null module list
        /// leaves voucher navigation off.
        /// </summary>
        private async Task GetModuleRights(CancellationToken token)
        {
            IsNavigateVoucher = false;

            AddIsBusy();
            try
            {
                var moduleList = await VMService.ModuleService.GetModules();
                if (moduleList != null)
                {
                    IsNavigateVoucher = moduleList.Any(x => x.ModuleName == "Ledger");
                }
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
        /// Loads the chart header identifier for the accounting company into _chhId, which
        /// RefreshAsync passes to the order lines; cancellation or a null response keeps the
        /// earlier value.
        /// </summary>
        private async Task GetCoyChhIdAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                var details = await VMService.DataService.AccountsServiceCoreAPI.GetChartHeaderForAccCompany(new GetChartHeaderForAccCompanyRequest() { AccountingCompanyId = _coyId }, token);
                if (details != null)
                {
                    _chhId = details.Identifier;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #region		CommandChange

        /// <summary>
        /// Recomputes the header's order-line total before re-querying Save, so CanExecute and the
        /// total both see current line amounts; also serves as the order-line collection's change
        /// callback.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            UpdateAmount();
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Sums TotalAmountInoviced over lines not marked deleted, counting null as 0: lines of 40,
        /// null and a deleted 25 give 40. Without lines the total is 0, and without a header
        /// nothing is set.
        /// </summary>
        private void UpdateAmount()
        {
            if (InvoiceHeaderDetails != null)
            {
                if (OrderLines != null && OrderLines.Any())
                {
                    InvoiceHeaderDetails.TotalOrderLinesAmount = OrderLines.Where(y => !y.IsDeleted).Select(x => x.TotalAmountInoviced ?? 0).Sum();
                }
                else
                {
                    InvoiceHeaderDetails.TotalOrderLinesAmount = 0;
                }
            }
        }

        #endregion

        #endregion

        #region		UploadDocument

        private void OpenFile()
        {
            OpenFileWithDrag(false);
        }

        /// <summary>
        /// Offers to append only when the header has an EttId, UploadInvoiceFileName still equals
        /// it, no old file has been downloaded and the question was not answered before; otherwise
        /// it opens the attach view without fetching the existing document.
        /// </summary>
        private void OpenFileWithDrag(bool isDrag)
        {
            if (InvoiceHeaderDetails != null && !string.IsNullOrWhiteSpace(InvoiceHeaderDetails.EttId) &&
                string.Equals(UploadInvoiceFileName, InvoiceHeaderDetails.EttId) && string.IsNullOrWhiteSpace(_oldFilePath) && !_isDocumentDecisiionMade)
            {
                // Ask to append to existing document
                var param = new DialogParameters
                {
                    Content = "Do you want to append to the existing document?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        // A dismissed dialog (null) counts as No; the flag is set after either
                        // answer, so this instance asks only once.
                        var _ = OpenFileAsync(value ?? false, isDrag);
                        _isDocumentDecisiionMade = true;
                    }
                };
                VMService.DialogService.Confirm(param);
            }
            else
            {
                var _ = OpenFileAsync(false, isDrag);
            }
        }

        /// <summary>
        /// Builds the attachment list from copies of the _documentPath entries plus, for a drop,
        /// the dragged files, and passes ID as ParentId so the selection comes back on this
        /// instance's messenger token.
        /// </summary>
        private async Task OpenFileAsync(bool isFetchDocument, bool isDrop)
        {
            if (_documentPath == null)
            {
                _documentPath = new List<Lookup>();
            }

            // When appending, the existing document is downloaded first and, if it exists on disk,
            // added to _documentPath so it is merged together with the new files.
            if (isFetchDocument)
            {
                // Get old document path
                await GetDocumentPath(UploadInvoiceFileName);
                if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                {
                    if (_documentPath == null)
                    {
                        _documentPath = new List<Lookup>();
                    }
                    _documentPath.Add(new Lookup { Description = Path.GetFileNameWithoutExtension(_oldFilePath), Identifier = _oldFilePath });
                }
            }

            List<Lookup> filesToUpload = new List<Lookup>();
            if (_documentPath != null && _documentPath.Any())
            {
                filesToUpload.AddRange(_documentPath.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }));
            }
            if (isDrop && _draggedFiles != null && _draggedFiles.Any())
            {
                filesToUpload.AddRange(_draggedFiles.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }));
            }

            var parameters = new Dictionary<string, object>
                {
                    { "Attachments", filesToUpload },
                    {"ParentId", ID },
                    { "IsDrop", isDrop },
                    {"IsOpenPreviousSelectedLocation", true },
                    {"CloudDocExtensions", _cloudEntityExtensionDetails }
                };

            VMService.ModuleNavigationService.Invoicing.NavigateEntityAddNonPoDocument(NavigationContext, parameters);
        }

        /// <summary>
        /// Downloads the header's document into the application data folder as _invoiceOldFileName
        /// plus .pdf, without showing or opening it, and stores the returned path in _oldFilePath;
        /// an empty result clears it. Cancellation keeps the earlier value.
        /// </summary>
        private async Task GetDocumentPath(string uploadInvoiceFileName)
        {
            if (!string.IsNullOrWhiteSpace(InvoiceHeaderDetails.EttId))
            {
                AddIsBusy();
                try
                {
                    var result = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest { EttId = InvoiceHeaderDetails.EttId, EtxId = "GLAS00000153" }, new CustomQueueRequest { HideDownloadedDocumentOnUI = true, OpenDownloadedFile = false, FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), $"{_invoiceOldFileName}.pdf").ToString() }, GetCurrentCancellationToken());

                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        _oldFilePath = result;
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

        /// <summary>
        /// Shows the new file in a preview that cannot add files; cancelling the preview runs
        /// RejectDocumentAction.
        /// </summary>
        private void OnInvoiceFileNameChanged()
        {
            var parameter = new DocumentPreviewRequest
            {
                Files = new List<string> { UploadInvoiceFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = RejectDocumentAction
            };
            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, parameter);
        }

        /// <summary>
        /// Clears the chosen file and, if the list has entries, resets the merge list to just the
        /// previously downloaded document when it is on disk, so a later attach starts from the
        /// original document again.
        /// </summary>
        private void RejectDocumentAction()
        {
            UploadInvoiceFileName = string.Empty;
            if (_documentPath != null && _documentPath.Any())
            {
                _documentPath.Clear();
                if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                {
                    _documentPath.Add(new Lookup { Description = Path.GetFileNameWithoutExtension(_oldFilePath), Identifier = _oldFilePath });
                }
            }
        }

        /// <summary>
        /// Handles the selection returned through the messenger: the selection replaces
        /// _documentPath, the files are merged in list order into one PDF in the application data
        /// folder on a worker thread, and the result is checked for use, extension and size before
        /// it becomes the upload file. An empty selection leaves _documentPath empty and does
        /// nothing further.
        /// </summary>
        private async void MergeDocument(List<Lookup> selectedItems)
        {
            if (_documentPath is null)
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
                        string folderName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        try
                        {
                            // Deletes the previous upload file before writing the new merge; any
                            // failure in doing so is ignored.
                            if (!string.IsNullOrWhiteSpace(UploadInvoiceFileName))
                            {
                                if (File.Exists(UploadInvoiceFileName))
                                {
                                    File.Delete(UploadInvoiceFileName);
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }


                        string fileName = "";
                        if (_documentPath != null && _documentPath.Any())
                        {
                            // The merged file is named after the first entry's description plus
                            // the suffix from DocumentMergeSuffixCategory.InvoiceNo.
                            fileName = _documentPath.FirstOrDefault().Description + DocumentMergeSuffixCategory.InvoiceNo.GetKeyValue();
                        }
                        // GetNextFileName adds a counter when a file of that name already exists.
                        var currentFileName = GetNextFileName(fileName);
                        encryptedFilePath = Path.Combine(folderName, currentFileName);

                        AddIsBusy();
                        try
                        {
                            // Merges in _documentPath order, so the first selected file's pages
                            // come first. A merge error is shown to the user and no file is
                            // written, which the File.Exists check below handles.
                            PdfDocumentBase doc = PdfDocument.MergeFiles(_documentPath.Select(x => x.Identifier).ToArray());
                            doc.Save(encryptedFilePath, FileFormat.PDF);
                            doc.Close();
                        }
                        catch (Exception ex)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, EvraTo.Framework.Common.Module.Model.SharedFunctions.GetSpirePdfMergeExceptionMessage(ex));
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


                // Only a file that was actually written is validated; otherwise the upload name is
                // cleared and the merge list reverts to the old document.
                if (!string.IsNullOrWhiteSpace(encryptedFilePath) && File.Exists(encryptedFilePath))
                {
                    var parameters = new FileDialogParameters(true)
                    {
                        Filter = "Pdf Files (*.pdf)|*.pdf",
                        Title = "Open",
                        Multiselect = true
                    };
                    var invalidReason = string.Empty;
                    var isValid = true;

                    parameters.FileName = encryptedFilePath;
                    // A non-empty in-use message replaces the extension and size checks.
                    var fileValidateMessage = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        if (string.IsNullOrEmpty(Path.GetExtension(parameters.FileName)) || !parameters.ValidateSelectedFileForExtension())
                        {
                            invalidReason += $"Sorry! File {encryptedFilePath} is not an acceptable type." + System.Environment.NewLine;
                            isValid = false;
                        }
                        // Size in megabytes: 15,728,640 bytes gives 15.0 and is rejected. Above 10
                        // MB and exactly 0 bytes fail as alternatives, and either can add to an
                        // extension failure.
                        var size = new System.IO.FileInfo(encryptedFilePath).Length / (1024.0 * 1024.0);
                        if (size > 10)
                        {
                            invalidReason += $"File {encryptedFilePath} is greater than 10 MB!" + System.Environment.NewLine;
                            isValid = false;
                        }
                        else if (size <= 0)
                        {
                            invalidReason += $"Sorry! Size of file {encryptedFilePath} is 0 bytes." + System.Environment.NewLine;
                            isValid = false;
                        }
                    }
                    else
                    {
                        invalidReason += fileValidateMessage;
                        isValid = false;
                    }

                    // Clear single file
                    UploadInvoiceFileName = null;

                    if (!string.IsNullOrWhiteSpace(invalidReason))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, invalidReason);
                    }

                    // Assigned after the null assignment above, so the setter always sees a change
                    // and opens the preview even if the merged path matches the previous one.
                    if (isValid)
                    {
                        UploadInvoiceFileName = encryptedFilePath;
                    }
                }
                else
                {
                    UploadInvoiceFileName = null;
                    if (_documentPath != null)
                    {
                        if (_documentPath.Any())
                        {
                            _documentPath.Clear();
                        }
                        // Add old file
                        if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                        {
                            _documentPath.Add(new Lookup { Description = Path.GetFileNameWithoutExtension(_oldFilePath), Identifier = _oldFilePath });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a file name that doesn't exist yet, adding a (n) counter before the extension
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetNextFileName(string fileName)
        {
            // For Invoice.pdf with Invoice.pdf and Invoice(1).pdf present, the first pass gives
            // Invoice(1).pdf and the second gives Invoice(2).pdf, which is returned.
            string extension = System.IO.Path.GetExtension(fileName);

            // i holds the counter currently in the name, so each later pass replaces (i) with
            // (i+1).
            int i = 0;
            while (File.Exists(fileName))
            {
                if (i == 0)
                {
                    fileName = fileName.Replace(extension, "(" + (++i) + ")" + extension);
                }
                else
                {
                    fileName = fileName.Replace("(" + i + ")" + extension, "(" + (++i) + ")" + extension);
                }
            }
            return fileName;
        }

        #endregion

        private void AddValidationRules()
        {
            // The rule reads the getter, so an invoice that already has a document passes without
            // a new upload.
            ValidationRules.Add(GetPropertyName(() => UploadInvoiceFileName), () =>
            {
                return string.IsNullOrWhiteSpace(UploadInvoiceFileName) ? "Upload file is mandatory." : null;
            });
        }

        #region		Cleanup

        /// <summary>
        /// Clears the parent context's dirty flag, unregisters the messenger handler with the
        /// constructor's token, detaches and cleans the child view models, and drops lists,
        /// callbacks and commands before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
            {
                NavigationContext.ParentNavigationContext.ClearIsDirty();
            }
            Messenger.Default.Unregister<List<Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);

            if (_invoiceHeaderDetails != null)
            {
                // Unhooked before Cleanup so header changes during teardown no longer reach this
                // view model.
                _invoiceHeaderDetails.PropertyChanged -= InvoiceHeaderDetailsPropertyChanged;
                _invoiceHeaderDetails.Cleanup();
                _invoiceHeaderDetails = null;
            }

            if (_supplierLookup != null)
            {
                _supplierLookup.Cleanup();
                _supplierLookup = null;
            }

            if (_orderLines != null)
            {
                _orderLines.Cleanup();
                _orderLines = null;
            }

            if (_documentPath != null)
            {
                _documentPath.Clear();
                _documentPath = null;
            }

            if (_draggedFiles != null)
            {
                _draggedFiles.Clear();
                _draggedFiles = null;
            }
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            _saveCommand = null;
            _openFileCommand = null;
            _refreshComparatorList = null;
            _navigateVoucherCommand = null;

            CleanupProgess();

            base.Cleanup();
        }

        #endregion

        #endregion

        #region		Fields

        /// <summary>
        /// Filled by GetAllowedExtension; read when choosing an upload's extension entry and passed
        /// to the attach view.
        /// </summary>
        private static List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private string _invoiceId;
        /// <summary>
        /// From RefreshAsync's Action entry; invoked with the invoice id after a successful save.
        /// </summary>
        private Action<string> _refreshComparatorList;

        #region		Bool
        /// <summary>
        /// Filled by GetCoyChhIdAsync from the chart header response's Identifier.
        /// </summary>
        private string _chhId;
        /// <summary>
        /// Accounting company id from RefreshAsync; used for the chart header lookup, the upload
        /// request and the audit log.
        /// </summary>
        private string _coyId;

        #region		Lists
        /// <summary>
        /// Files to merge into the upload PDF; Identifier holds a full path and Description the
        /// name shown.
        /// </summary>
        private List<Lookup> _documentPath;
        /// <summary>
        /// Appended to the attachment list when OpenFileAsync runs for a drop.
        /// </summary>
        private List<Lookup> _draggedFiles;
        /// <summary>
        /// Local path of the downloaded existing document from GetDocumentPath; re-added to
        /// _documentPath when a selection is rejected or its merge fails.
        /// </summary>
        private string _oldFilePath;
        /// <summary>
        /// Set once the append question has been answered, so it is not asked again.
        /// </summary>
        private bool _isDocumentDecisiionMade;
        #endregion

        private bool _isOrderTypeService;
        private bool _isOrderTypeConsumables;
        private bool _isNavigateVoucher;
        #endregion

        #region		ViewModel

        private ProgressIndicator _progress;
        private EditEntityComparatorInvoiceDetailViewModel _invoiceHeaderDetails;
        private EditEntityPOInvoiceOrderLineDetailCollection _orderLines;
        private CompanyLookupControlViewModel _supplierLookup;

        #endregion

        #region		Numeric

        private int? _paymentTerms;
        /// <summary>
        /// The header entity's EttId; serves as the getter fallback and as the base name of the
        /// downloaded file.
        /// </summary>
        private string _invoiceOldFileName;
        /// <summary>
        /// Path of a newly chosen or merged file; empty until the user picks one.
        /// </summary>
        private string _uploadInvoiceFileName;
        private bool _isHeaderAndLineAmountMatch;
        private bool _isOrderTypeStock;

        #endregion

        #region		RelayCommand

        private RelayCommand _saveCommand;
        private RelayCommand _openFileCommand;
        private RelayCommand<string> _navigateVoucherCommand;

        #endregion

        #endregion
    }
}

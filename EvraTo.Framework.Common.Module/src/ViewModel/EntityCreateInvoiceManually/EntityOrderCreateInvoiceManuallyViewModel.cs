/*
 * Drives a screen for entering an invoice or credit note by hand against an entity purchase order.
 * Refresh reads the navigation parameters and loads the order through OnPurchaseOrderChanged and
 * GetOrderDetails. GetOrderDetails resets the form and rebuilds the supplier lookup. When the
 * lookup reports a supplier, the supplier's currencies and payment terms are fetched. Changes to
 * the reference number, order or document type start a duplicate check against the accounts
 * service. Each new request replaces one shared cancellation token, and the request is handed the
 * token that was current when it began. The chosen PDF is checked, then previewed, and ShowResult
 * reports the outcome of a save and closes the screen.
 */
#region

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using static EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using CmpCurrDetail = EvraTo.Contracts.Custom.Accounts.CmpCurrDetail;


#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.EntityCreateInvoiceManually
{
    public partial class EntityOrderCreateInvoiceManuallyViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Filled from "InvoiceVoucher" only when the screen is opened from the finance module.
        /// ConfirmUpload reads it to decide whether a cancelled file dialog keeps the current file
        /// name.
        /// </summary>
        private string _invoiceVoucher;
        /// <summary>
        /// Filled from "InvoiceId" in Refresh. The duplicate check sends it as InvoiceHeaderId, and
        /// for an invoice with no header id it sends an empty string instead.
        /// </summary>
        private string _invoiceHdrId;
        /// <summary>
        /// Currency passed in from the finance module. GetInvoiceSupplierCurrency uses it once to
        /// override the selected currency and then sets it back to null.
        /// </summary>
        private string _invoiceCurId;
        /// <summary>
        /// Set in Refresh. When true, Reset keeps the file name and reference number, the duplicate
        /// alerts say "Ref. Number", and a cancelled file dialog can keep the existing file.
        /// </summary>
        private bool _isFromFinanceModule;
        /// <summary>
        /// Chooses which duplicate-check endpoint is called and which alert wording is used.
        /// Refresh, InvoiceTypeToggled and the JournalType property set it.
        /// </summary>
        private JournalType _journalType;
        /// <summary>
        /// Result of the last duplicate check. The InvoiceNumber setter clears it on each change,
        /// and the InvoiceNumber validation rule reads it.
        /// </summary>
        private bool _isInvoiceAlreadyExists;
        private bool _isInitialLoad = false;
        private bool _isCreditNote;
        private string _invoiceSupplierId;
        private CompanyLookupControlViewModel _supplierLookup;
        private List<string> _currencyList;
        private string _selectedCurrency;
        private int? _creditDays;
        /// <summary>
        /// Order details returned by the purchasing service. They are null before a load, after
        /// Reset, and after a cancelled or failed lookup.
        /// </summary>
        private CreateEntityInvoiceOrderDetails _createInvoiceOrderDetails;
        private string _uploadInvoiceFileName;
        private string _supplierName;
        private string _accountingCompanyId;
        private string _orderNumber;
        private decimal? _goodsValue;
        private decimal? _freight;
        private bool _isInvoiceForSelectedOrder;
        private decimal? _totalAmount;
        private decimal? _tax1;
        private decimal? _tax2;
        private decimal? _tax3;
        private decimal? _tax4;
        private string _invoiceNumber;
        private bool _isTaxesApplicable;
        private string _purchaseOrderFormattedAccruals;
        private DateTime? _invoiceDate;
        private ProgressIndicator _progress;
        private RelayCommand _openFileCommand;
        #endregion

        #region Properties
        /// <summary>
        /// InvoiceTypeToggled and AddIsDirty run on every assignment, even when the value is
        /// unchanged, because the result of Set is not checked. Refresh writes _isCreditNote
        /// directly, so it skips this recheck.
        /// </summary>
        public bool IsCreditNote
        {
            get { return _isCreditNote; }
            set
            {
                Set(() => IsCreditNote, ref _isCreditNote, value);
                InvoiceTypeToggled();
                AddIsDirty();
            }
        }
        public string InvoiceSupplierId
        {
            get { return _invoiceSupplierId; }
            set { Set(() => InvoiceSupplierId, ref _invoiceSupplierId, value); }
        }
        public CompanyLookupControlViewModel SupplierLookup
        {
            get { return _supplierLookup; }
            set { Set(() => SupplierLookup, ref _supplierLookup, value); }
        }
        public List<string> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }
        /// <summary>
        /// Only a real change marks the screen dirty. OnPurchaseOrderChanged and Reset write
        /// _selectedCurrency directly and raise the change themselves, so their updates never mark
        /// it dirty.
        /// </summary>
        public string SelectedCurrency
        {
            get { return _selectedCurrency; }
            set { if (Set(() => SelectedCurrency, ref _selectedCurrency, value)) AddIsDirty(); }
        }
        public int? CreditDays
        {
            get { return _creditDays; }
            set { Set(() => CreditDays, ref _creditDays, value); }
        }
        public CreateEntityInvoiceOrderDetails CreateInvoiceOrderDetails
        {
            get { return _createInvoiceOrderDetails; }
            set { Set(() => CreateInvoiceOrderDetails, ref _createInvoiceOrderDetails, value); }
        }
        /// <summary>
        /// A non-blank new name opens the document preview. A blank name, which is what every
        /// rejection path assigns, only marks the screen dirty and refreshes the commands. Refresh,
        /// Reset and GetDocumentPath write the field directly, so they never open a preview.
        /// </summary>
        public string UploadInvoiceFileName
        {
            get { return _uploadInvoiceFileName; }
            set
            {
                if (Set(() => UploadInvoiceFileName, ref _uploadInvoiceFileName, value))
                {
                    if (!string.IsNullOrWhiteSpace(value))
                        OnInvoiceFileNameChanged();
                    AddIsDirty();
                    RaiseOrderInvoiceCommandChanges();
                }
            }
        }
        public string SupplierName
        {
            get { return _supplierName; }
            set { Set(() => SupplierName, ref _supplierName, value); }
        }
        /// <summary>
        /// A change reloads the order. The returned task is discarded, so the setter returns before
        /// the order details arrive.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set
            {
                if (Set(() => AccountingCompanyId, ref _accountingCompanyId, value))
                {
                    AddIsDirty();
                    var ignore = OnPurchaseOrderChanged();
                }
            }
        }
        /// <summary>
        /// Works like AccountingCompanyId: a change marks the form dirty and starts a discarded
        /// order reload.
        /// </summary>
        public string OrderNumber
        {
            get { return _orderNumber; }
            set
            {
                if (Set(() => OrderNumber, ref _orderNumber, value))
                {
                    AddIsDirty();
                    var ignore = OnPurchaseOrderChanged();
                }
            }
        }

        /// <summary>
        /// Goods, freight and the four taxes all feed OnTaxGoodsFreightChange, so TotalAmount
        /// follows any of them.
        /// </summary>
        public decimal? GoodsValue
        {
            get { return _goodsValue; }
            set
            {
                if (Set(() => GoodsValue, ref _goodsValue, value))
                {
                    AddIsDirty();
                    OnTaxGoodsFreightChange();
                }
            }
        }
        public decimal? Freight
        {
            get { return _freight; }
            set
            {
                if (Set(() => Freight, ref _freight, value))
                {
                    AddIsDirty();
                    OnTaxGoodsFreightChange();
                }
            }
        }
        public bool IsInvoiceForSelectedOrder
        {
            get { return _isInvoiceForSelectedOrder; }
            set { Set(() => IsInvoiceForSelectedOrder, ref _isInvoiceForSelectedOrder, value); }
        }
        /// <summary>
        /// Derived only by OnTaxGoodsFreightChange. Its setter does not mark the screen dirty.
        /// </summary>
        public decimal? TotalAmount
        {
            get { return _totalAmount; }
            set { Set(() => TotalAmount, ref _totalAmount, value); }
        }
        public decimal? Tax1
        {
            get { return _tax1; }
            set
            {
                if (Set(() => Tax1, ref _tax1, value))
                {
                    AddIsDirty();
                    OnTaxGoodsFreightChange();
                }
            }
        }

        public decimal? Tax2
        {
            get { return _tax2; }
            set
            {
                if (Set(() => Tax2, ref _tax2, value))
                {
                    AddIsDirty();
                    OnTaxGoodsFreightChange();
                }
            }
        }

        public decimal? Tax3
        {
            get { return _tax3; }
            set
            {
                if (Set(() => Tax3, ref _tax3, value))
                {
                    AddIsDirty();
                    OnTaxGoodsFreightChange();
                }
            }
        }

        public decimal? Tax4
        {
            get { return _tax4; }
            // Like the other tax setters, this one marks the screen dirty and recalculates
            // TotalAmount.
            set
            {
                if (Set(() => Tax4, ref _tax4, value))
                {
                    AddIsDirty();
                    OnTaxGoodsFreightChange();
                }
            }
        }
        /// <summary>
        /// The value is trimmed before Set compares it, so changing "AB12 " to "AB12" counts as no
        /// change and starts no new check. A real change clears the duplicate flag. A non-empty
        /// value then replaces the shared token and starts a new duplicate check, and an empty
        /// value only refreshes the commands.
        /// </summary>
        public string InvoiceNumber
        {
            get { return _invoiceNumber; }
            set
            {
                if (value != null) value = value.Trim();
                if (Set(() => InvoiceNumber, ref _invoiceNumber, value))
                {
                    _isInvoiceAlreadyExists = false;
                    AddIsDirty();
                    if (!string.IsNullOrEmpty(value))
                    {
                        ReleaseCurrentCancelationToken();
                        var cancelToken = CreateCurrentCancelationToken();
                        OnPurchaseOrderAndInvoiceReferenceNumberChanged(cancelToken);
                    }
                    else
                        RaiseOrderInvoiceCommandChanges();
                }
            }
        }
        /// <summary>
        /// True when the loaded order has any of its four tax flags set.
        /// </summary>
        public bool IsTaxesApplicable
        {
            get { return _isTaxesApplicable; }
            set { Set(() => IsTaxesApplicable, ref _isTaxesApplicable, value); }
        }
        /// <summary>
        /// Built in GetOrderDetails from the order's accrual and currency. For example, 1234.5 and
        /// EUR give "1,234.50 (EUR) " in a culture that groups with commas. It is an empty string
        /// when the order has no accrual.
        /// </summary>
        public string PurchaseOrderFormattedAccruals
        {
            get { return _purchaseOrderFormattedAccruals; }
            set { Set(() => PurchaseOrderFormattedAccruals, ref _purchaseOrderFormattedAccruals, value); }
        }
        public DateTime? InvoiceDate
        {
            get { return _invoiceDate; }
            set
            {
                if (Set(() => InvoiceDate, ref _invoiceDate, value))
                {
                    AddIsDirty();
                }
            }
        }
        public ProgressIndicator ProgressIndicator
        {
            get => _progress;
            set { Set(() => ProgressIndicator, ref _progress, value); }
        }
        /// <summary>
        /// Passes the same text as both titles, plus the purchasing icon resource name.
        /// </summary>
        public EntityOrderCreateInvoiceManuallyViewModel() : base("Create Invoice / Credit Note", "Create Invoice / Credit Note", new ResourceIcon("PurchasingGeometry"))
        {
        }
        #endregion

        #region Commands
        /// <summary>
        /// Created on first use. RaiseOrderInvoiceCommandChanges raises CanExecuteChanged on it
        /// only after it exists.
        /// </summary>
        public RelayCommand OpenFileCommand => _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile));

        #endregion

        #region Base functions
        /// <summary>
        /// Runs as async void, so callers cannot await it. Company, order number and credit-note
        /// flag are written to their fields without the setters, so the order loads once, through
        /// the awaited OnPurchaseOrderChanged. The finance-module values (date, reference, amount,
        /// document, supplier, currency) are applied only after that load has finished. Without a
        /// dictionary parameter the screen stays a blank invoice.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> items)
            {
                if (items.ContainsKey("CoyId"))
                    _accountingCompanyId = (string)items["CoyId"];
                RaisePropertyChanged(() => AccountingCompanyId);
                if (items.ContainsKey("OrderNumber"))
                    _orderNumber = (string)items["OrderNumber"];
                RaisePropertyChanged(() => OrderNumber);
                if (items.ContainsKey("IsFromFinanceModule"))
                    _isFromFinanceModule = (bool)items["IsFromFinanceModule"];
                if (items.ContainsKey("JournalTypeIsCreditInvoice"))
                    _isCreditNote = (bool)items["JournalTypeIsCreditInvoice"];
                // When "JournalTypeIsCreditInvoice" is absent, _isCreditNote keeps its current
                // value, which is false on a new instance, so the type is invoice.
                _journalType = IsCreditNote ? JournalType.EntityCreditNote : JournalType.EntityInvoice;
                RaisePropertyChanged(() => IsCreditNote);
                // When the order is rejected, this load ends with the form reset and the supplier
                // lookup set to null.
                await OnPurchaseOrderChanged();
                if (_isFromFinanceModule)
                {
                    if (items.ContainsKey("InvoiceDate"))
                        InvoiceDate = (DateTime?)items["InvoiceDate"];
                    // The key is read exactly as spelled here. The field is written directly, so
                    // no duplicate check starts until the order change or a later edit triggers
                    // one.
                    if (items.ContainsKey("SuuplierReferenceNumber"))
                        _invoiceNumber = (string)items["SuuplierReferenceNumber"];
                    RaisePropertyChanged(() => InvoiceNumber);
                    // For a freight order the amount is put into Freight only, so TotalAmount
                    // counts it once.
                    if (items.ContainsKey("IsFreightOrder"))
                    {
                        if (items.ContainsKey("Amount"))
                        {     
                            Freight = (decimal?)items["Amount"];
                            GoodsValue = null;
                        }
                    }
                    else
                    {
                        if (items.ContainsKey("Amount"))
                            GoodsValue = (decimal?)items["Amount"];
                    }
                    // The value stored here is a document id. GetDocumentPath later replaces it
                    // with a downloaded file path.
                    if (items.ContainsKey("DocumentId"))
                        _uploadInvoiceFileName = (string)items["DocumentId"];
                    RaisePropertyChanged(() => UploadInvoiceFileName);
                    if (items.ContainsKey("InvoiceVoucher"))
                        _invoiceVoucher = (string)items["InvoiceVoucher"];
                    if (items.ContainsKey("InvoiceId"))
                        _invoiceHdrId = (string)items["InvoiceId"];
                    if (items.ContainsKey("SupplierId"))
                        _invoiceSupplierId = (string)items["SupplierId"];
                    if (items.ContainsKey("SupplierName"))
                        _supplierName = (string)items["SupplierName"];
                    if (items.ContainsKey("InvoiceCurrency"))
                        _invoiceCurId = (string)items["InvoiceCurrency"];
                    // The lookup only has a selected item when GetOrderDetails accepted the order
                    // and preselected its supplier. In that case the supplier passed in replaces
                    // it, but only if both its id and name were given.
                    if (SupplierLookup != null && SupplierLookup.SelectedItem != null)
                    { 
                        if (!string.IsNullOrEmpty(_invoiceSupplierId) && !string.IsNullOrEmpty(_supplierName))
                        {
                            var selectedSupplier = new CompanySearchResponse();
                            selectedSupplier.CompanyId = _invoiceSupplierId;
                            selectedSupplier.CompanyName = _supplierName;

                            SupplierLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(selectedSupplier);

                        }
                    }

                }
                // Outside the finance module, Reset has already emptied the file name, so this
                // returns without downloading anything.
                await GetDocumentPath(UploadInvoiceFileName);
            }
            else
                _journalType = JournalType.EntityInvoice;
            // True only when both a company id and an order number arrived as parameters.
            IsInvoiceForSelectedOrder = ((_accountingCompanyId != null) && (_orderNumber != null));
            base.Refresh(parameter);

            RaiseOrderInvoiceCommandChanges();
        }
        /// <summary>
        /// Limits supplier search to vendors and registers the validation rules before the base
        /// class initialises.
        /// </summary>
        protected override void Initialise()
        {
            var filter = new CompanyLookupParameters() { CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Vendor } };
            SupplierLookup = new CompanyLookupControlViewModel(NavigationContext, filter, OnSelectedCompanyChange, false);
            AddValidationRules();
            base.Initialise();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Invoices and credit notes are checked against different endpoints, so switching type
        /// replaces the token and reruns the check.
        /// </summary>
        private void InvoiceTypeToggled()
        {
            _journalType = IsCreditNote ? JournalType.EntityCreditNote : JournalType.EntityInvoice;
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            OnPurchaseOrderAndInvoiceReferenceNumberChanged(cancelToken);
        }

        /// <summary>
        /// Callback passed to each supplier lookup. It starts the currency fetch and the
        /// payment-terms fetch together on a new token and does not await them. Clearing the
        /// selection empties the currency list and clears the supplier id, selected currency and
        /// credit days.
        /// </summary>
        private void OnSelectedCompanyChange(BaseScrollItem<CompanySearchResponse> supplier)
        {
            // Read before a new token replaces it. This local is not used later in the method.
            var cancelToken = GetCurrentCancellationToken();
            if (supplier != null && supplier.Entity != null)
            {
                InvoiceSupplierId = supplier.Entity.CompanyId;
                // The existing list is cleared in place. GetInvoiceSupplierCurrency later assigns
                // a new list once the currencies arrive.
                if (CurrencyList != null)
                    CurrencyList.Clear();
                else
                    CurrencyList = new List<string>();
                ReleaseCurrentCancelationToken();
                var newCancelToken = CreateCurrentCancelationToken();
                var task = Task.WhenAll(
                        GetInvoiceSupplierCurrency(supplier.Entity.CompanyId, newCancelToken),
                        GetCompanyPaymentTermsByCompanyId(newCancelToken)
                    );
            }
            else
            {
                if (CurrencyList != null)
                    CurrencyList.Clear();
                SelectedCurrency = null;
                InvoiceSupplierId = null;
                CreditDays = null;
            }
        }
        /// <summary>
        /// A blank company id does nothing. A cancelled call leaves currencyList null, so nothing
        /// changes. The order's supplier currency is selected only if the supplier offers it, and
        /// otherwise FirstOrDefault gives null. A pending finance currency then overrides that
        /// choice once. For example, with list [EUR, GBP] and order currency USD the selection
        /// becomes null, and with _invoiceCurId "GBP" it becomes GBP.
        /// </summary>
        private async Task GetInvoiceSupplierCurrency(string companyId, CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                List<CmpCurrDetail> currencyList = null;
                AddIsBusy();
                try
                {
                    currencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(new List<string>() { companyId }, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (currencyList != null && currencyList.Any())
                {
                    CurrencyList = currencyList.Select(x => x.CurId).ToList();
                    if (CreateInvoiceOrderDetails != null)
                        SelectedCurrency = CurrencyList.Where(x => x == CreateInvoiceOrderDetails.SupplierCurrency).FirstOrDefault();
                    if (!string.IsNullOrEmpty(_invoiceCurId))
                    {
                        SelectedCurrency = _invoiceCurId;
                        _invoiceCurId = null;
                    }     
                }
            }
        }
        /// <summary>
        /// Uses InvoiceSupplierId, which OnSelectedCompanyChange sets before starting this call.
        /// CreditDays is taken only when the term's location code is "GLAS" or null. Any other
        /// code, or no term, sets it to null.
        /// </summary>
        private async Task GetCompanyPaymentTermsByCompanyId(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                var companyPaymentTerm = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyPaymentTermsByCompanyId(InvoiceSupplierId, cancelToken);
                CreditDays = companyPaymentTerm != null && (companyPaymentTerm.LocationCode == "GLAS" || companyPaymentTerm.LocationCode == null) ? companyPaymentTerm.CreditDays : null;
            }
            catch (OperationCanceledException) { }
            // RemoveIsBusy sits in a finally block, so any exception still lowers the busy count.
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The dialog result goes to ConfirmUpload.
        /// </summary>
        private void OpenFile()
        {
            var fileDialogParameters = GetFileDialogParameters();
            VMService.DialogService.OpenFileDialog(fileDialogParameters, ConfirmUpload);
        }
        /// <summary>
        /// Single-file selection limited to .pdf.
        /// </summary>
        private FileDialogParameters GetFileDialogParameters()
        {
            return new FileDialogParameters(true)
            {
                Filter = "Pdf Files (*.pdf)|*.pdf",
                Title = "Open",
                Multiselect = false,
            };
        }
        /// <summary>
        /// Both extension checks must pass. IsFileinUse returns a message to show, and a blank
        /// result lets the size check run. Size is measured in MiB: 3,145,728 bytes is 3.0 and is
        /// refused, 2,097,152 bytes is exactly 2 and is accepted, and 0 bytes is refused. Every
        /// refusal sets the name to "", so no preview opens. Only an accepted file opens the
        /// preview, through the setter.
        /// </summary>
        private void ConfirmUpload(bool? confirm, FileDialogParameters parameters)
        {
            if (confirm == true)
            {
                if (parameters.ValidateSelectedFileForExtension() && parameters.ValidateSelectedFilesForExtension())
                {
                    var strFilename = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(strFilename))
                    {
                        double fileLengthMB = new FileInfo(parameters.FileName).Length;
                        fileLengthMB = fileLengthMB / (1024.0 * 1024.0);
                        if (fileLengthMB > 2)
                        {
                            VMService.DialogService.Alert("Select file with size less than 2 MB");
                            UploadInvoiceFileName = "";
                        }
                        else if (fileLengthMB <= 0)
                        {
                            VMService.DialogService.Alert("Cannot upload 0 byte file.");
                            UploadInvoiceFileName = "";
                        }
                        else
                        {
                            UploadInvoiceFileName = parameters.FileName;
                        }
                    }
                    else
                    {
                        VMService.DialogService.Alert(strFilename);
                        UploadInvoiceFileName = "";
                    }
                }
                else
                {
                    VMService.DialogService.Alert("Cannot select file. Extension not valid.");
                    UploadInvoiceFileName = "";
                }
            }
            else
            {
                // A cancelled dialog keeps the current file only for a finance-module entry that
                // has a voucher. In every other case the file name is cleared.
                UploadInvoiceFileName = _isFromFinanceModule && !string.IsNullOrEmpty(_invoiceVoucher)
                   ? UploadInvoiceFileName : "";
            }
        }

        /// <summary>
        /// Shows only the chosen file, with no option to add more. Cancelling the preview calls
        /// RejectDocumentAction.
        /// </summary>
        private void OnInvoiceFileNameChanged()
        {
            var request = new DocumentPreviewRequest()
            {
                Files = new List<string>() { UploadInvoiceFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = RejectDocumentAction,
            };
            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, request);
        }

        /// <summary>
        /// Cancelling the preview rejects the chosen invoice file, so the name is cleared.
        /// </summary>
        private void RejectDocumentAction()
        {
            UploadInvoiceFileName = "";
        }

        /// <summary>
        /// Treats its argument as a document id and downloads it, with the download kept hidden
        /// from the UI. The field is then overwritten with the local path, or with null when no
        /// path comes back. Writing the field directly avoids a second preview and leaves the dirty
        /// flag alone. A cancelled download leaves the id in place. The shared token is replaced
        /// before the download.
        /// </summary>
        private async Task GetDocumentPath(string uploadInvoiceFileName)
        {
            if (!string.IsNullOrEmpty(uploadInvoiceFileName))
            {
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    var progress = new ProgressIndicator();
                    var customQueueRequest = new CustomQueueRequest()
                    {
                        HideDownloadedDocumentOnUI = true,
                    };
                    var path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new EvraTo.Framework.Common.Model.DocumentAPI.DownloadInvoiceDocumentRequest() { IndId = uploadInvoiceFileName }, customQueueRequest, cancelToken);
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        _uploadInvoiceFileName = path;
                        RaisePropertyChanged(() => UploadInvoiceFileName);
                    }
                    else
                    {
                        _uploadInvoiceFileName = null;
                        RaisePropertyChanged(() => UploadInvoiceFileName);
                    }
                }
                catch (OperationCanceledException) { }
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Nulls count as 0. Each part is rounded with decimal's default to-even rule (two places,
        /// four for Tax4), then the sum is rounded to two places. For example, GoodsValue 100.005
        /// becomes 100.00, and with Freight 10.1 and Tax1 20.2 the total is 130.30.
        /// </summary>
        private void OnTaxGoodsFreightChange()
        {
            TotalAmount = Math.Round(Math.Round(GoodsValue ?? 0, 2) + Math.Round(Freight ?? 0, 2) + Math.Round(Tax1 ?? 0, 2) + Math.Round(Tax2 ?? 0, 2) + Math.Round(Tax3 ?? 0, 2) + Math.Round(Tax4 ?? 0, 4), 2);
        }

        /// <summary>
        /// Replaces the token and awaits the order load. It then takes the order's supplier
        /// currency without marking the form dirty, and reruns the duplicate check on that same
        /// token when a reference number is already present.
        /// </summary>
        private async Task OnPurchaseOrderChanged()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            await GetOrderDetails(cancelToken);
            if (CreateInvoiceOrderDetails != null)
            {
                _selectedCurrency = CreateInvoiceOrderDetails.SupplierCurrency;
                RaisePropertyChanged(() => SelectedCurrency);
            }

            if (!string.IsNullOrEmpty(InvoiceNumber))
                OnPurchaseOrderAndInvoiceReferenceNumberChanged(cancelToken);
            else
                RaiseOrderInvoiceCommandChanges();
        }
        /// <summary>
        /// The check is not awaited, so the commands are refreshed right away, before the result
        /// comes back.
        /// </summary>
        private void OnPurchaseOrderAndInvoiceReferenceNumberChanged(CancellationToken cancelToken)
        {
            var task = CheckIfInvoiceAlreadyExists(cancelToken);
            RaiseOrderInvoiceCommandChanges();
        }
        /// <summary>
        /// Calls the service only when company, order and reference number are all present.
        /// Otherwise it returns the current flag unchanged. A cancelled call keeps the earlier flag
        /// value. Invoices send the header id, or "" when there is none. Credit notes always send
        /// _invoiceHdrId as it is.
        /// </summary>
        private async Task<bool> CheckIfInvoiceAlreadyExists(CancellationToken cancelToken)
        {
            if (!string.IsNullOrEmpty(AccountingCompanyId) && !string.IsNullOrEmpty(OrderNumber) && !string.IsNullOrEmpty(InvoiceNumber))
            {
                
                try
                {
                    if (_journalType == JournalType.EntityInvoice)
                    {
                        if (string.IsNullOrEmpty(_invoiceHdrId))
                        {
                            _isInvoiceAlreadyExists = await VMService.DataService.AccountsServiceCoreAPI.CheckEntityInvoiceExistsForPO(new DuplicateEntityInvoiceSearchRequest()
                            {
                                AccountingCompanyId = AccountingCompanyId,
                                OrderNumber = OrderNumber,
                                ReferenceNumber = InvoiceNumber,
                                SupplierId = InvoiceSupplierId,
                                InvoiceHeaderId = "",
                                InvoiceComparatorId = "",
                            }, cancelToken);
                        }
                        else
                        {
                            _isInvoiceAlreadyExists = await VMService.DataService.AccountsServiceCoreAPI.CheckEntityInvoiceExistsForPO(new DuplicateEntityInvoiceSearchRequest()
                            {
                                AccountingCompanyId = AccountingCompanyId,
                                OrderNumber = OrderNumber,
                                ReferenceNumber = InvoiceNumber,
                                SupplierId = InvoiceSupplierId,
                                InvoiceHeaderId = _invoiceHdrId,
                                InvoiceComparatorId = ""
                            }, cancelToken);
                        }
                    }
                    else
                    {
                        _isInvoiceAlreadyExists = await VMService.DataService.AccountsServiceCoreAPI.CheckEntityCreditNoteExistsForPO(new DuplicateEntityInvoiceSearchRequest()
                        {
                            AccountingCompanyId = AccountingCompanyId,
                            OrderNumber = OrderNumber,
                            ReferenceNumber = InvoiceNumber,
                            SupplierId = InvoiceSupplierId,
                            InvoiceHeaderId = _invoiceHdrId,
                            InvoiceComparatorId = ""
                        }, cancelToken);
                    }
                }
                catch (OperationCanceledException) { }
                // The alert wording depends on the document type and on whether the screen came
                // from the finance module.
                if (_isInvoiceAlreadyExists)
                {
                    if (_journalType == JournalType.EntityInvoice)
                        VMService.DialogService.Alert(_isFromFinanceModule ? "Cannot create invoice. " + "Ref. Number" + " already exists." : "Cannot create invoice. Invoice already exists.");
                    else
                        VMService.DialogService.Alert(_isFromFinanceModule? "Cannot create credit note. " + "Ref. Number" + " already exists." : "Cannot create credit note. Credit note already exists.");
                }             
                // Raising InvoiceNumber lets anything bound to it pick up the new duplicate
                // result.
                RaisePropertyChanged(() => InvoiceNumber);
            }
            return _isInvoiceAlreadyExists;
        }
        /// <summary>
        /// Reset runs before the request, so the previous order's data is already cleared if this
        /// one fails or is rejected. Nothing is requested unless both company and order number are
        /// set. A cancelled request lowers the busy count and returns, and the form stays reset.
        /// </summary>
        private async Task GetOrderDetails(CancellationToken cancelToken)
        {
           
            AddIsBusy();
            Reset();
            if (!string.IsNullOrEmpty(AccountingCompanyId) && !string.IsNullOrEmpty(OrderNumber))
            {
                    try
                    {
                        var request = new GetEntityOrderDetailsToCreateInvoiceRequest()
                        {
                            AccountingCompanyId = AccountingCompanyId,
                            OrderNumber = OrderNumber
                        };

                        CreateInvoiceOrderDetails = await VMService.DataService.PurchasingDataserviceAPI.GetEntityOrderDetailsToCreateInvoice(request, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                        RemoveIsBusy();
                        return;
                    }
                    // An order that comes back null or
                    // whose status is Accrued or Closed is rejected. The second Reset clears any
                    // details that were partly loaded, so nothing can be entered against that
                    // order.
                    if (CreateInvoiceOrderDetails == null || CreateInvoiceOrderDetails.OrderStatus == EntityPurchaseOrderStatus.Accrued.GetKeyValue() || CreateInvoiceOrderDetails.OrderStatus == EntityPurchaseOrderStatus.Closed.GetKeyValue())
                    {
                        VMService.DialogService.Alert(string.Format("Cannot create invoice. Invalid order {0} - {1}", AccountingCompanyId, OrderNumber));
                        Reset();
                    }
                    else
                    {
                        // An accepted order sets the tax flag and accrual text, and its supplier
                        // becomes the preselected lookup entry.
                        IsTaxesApplicable = (CreateInvoiceOrderDetails.IsTax1Applicable || CreateInvoiceOrderDetails.IsTax2Applicable || CreateInvoiceOrderDetails.IsTax3Applicable || CreateInvoiceOrderDetails.IsTax4Applicable);
                        PurchaseOrderFormattedAccruals = CreateInvoiceOrderDetails.PurchaseOrderAccrual == null ? "" :
                            $"{CreateInvoiceOrderDetails.PurchaseOrderAccrual:N2}" + $" ({CreateInvoiceOrderDetails.PurchaseOrderCurrency}) ";
                        // Reset cleaned up and removed the lookup, so a new vendor-only lookup is
                        // built before the supplier is preselected.
                        var filter = new CompanyLookupParameters() { CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Vendor } };
                        SupplierLookup = new CompanyLookupControlViewModel(NavigationContext, filter, OnSelectedCompanyChange, false);
                        var selectedSupplier = new CompanySearchResponse();
                        selectedSupplier.CompanyId = CreateInvoiceOrderDetails.SupplierId;
                        selectedSupplier.CompanyName = CreateInvoiceOrderDetails.SupplierName;
                        if (SupplierLookup != null)
                            SupplierLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(selectedSupplier);
                    }
            }
            RemoveIsBusy();
        }
        /// <summary>
        /// Raises CanExecuteChanged on the file command, if it exists, and on the base class
        /// commands.
        /// </summary>
        private void RaiseOrderInvoiceCommandChanges()
        {
            if (_openFileCommand != null)
                OpenFileCommand.RaiseCanExecuteChanged();
            RaiseCommandChanges();
        }
        /// <summary>
        /// Raised when a progress run completes. It unhooks the handler and releases the indicator.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Creates the indicator only when none exists, so the handler is never attached twice.
        /// </summary>
        private void CreateProgess()
        {
            if (ProgressIndicator == null)
            {
                ProgressIndicator = new ProgressIndicator();
                ProgressIndicator.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Detaches the handler before dropping the indicator.
        /// </summary>
        private void CleanupProgess()
        {
            if (ProgressIndicator != null)
            {
                ProgressIndicator.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                ProgressIndicator = null;
            }
        }

        /// <summary>
        /// Lowers the busy count, then asks whether to add another document. A header save names
        /// the voucher, for example: Invoice 'INV1' created successfully, Voucher number V9. A
        /// comparator save only says it was saved there. Yes sends true and No sends false to the
        /// parent navigation context's ID. Either answer clears the dirty flag and closes the
        /// screen.
        /// </summary>
        private void ShowResult(SaveEntityInvoiceResponse invoiceResponse, SaveEntityInvoiceRequest invoiceRequest, bool isDocumentUploadSuccess)
        {
            var uploadStatusText = isDocumentUploadSuccess ? "successfully" : "failed";
            RemoveIsBusy();


            VMService.DialogService.Confirm(new DialogParameters()
            {
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Content = invoiceResponse.IsCreatedInInvoiceHeader ?
                 string.Format("{2} '{0}' created successfully.\n{2} Voucher number : {1}\nSaved in Invoice Header.\nDocument upload {3}.\n\nDo you want to add another invoice?",
                invoiceRequest.SupplierReferenceNumber, invoiceResponse.VoucherNumber, IsCreditNote ? "Credit Note" : "Invoice", uploadStatusText)
                : string.Format("{1} '{0}' created successfully.\n{1} saved in comparator.\nDocument upload {2}. \n\nDo you want to add another invoice?",
                invoiceRequest.SupplierReferenceNumber, IsCreditNote ? "Credit Note" : "Invoice", uploadStatusText),
                Closed = (response =>
                {
                    if (response.HasValue && response.Value)
                    {
                        Messenger.Default.Send(true, NavigationContext.ParentNavigationContext.ID);
                    }
                    else
                    {
                        Messenger.Default.Send<bool>(false, NavigationContext.ParentNavigationContext.ID);
                    }
                    ClearIsDirty();
                    CloseAfterSave();
                })
            });
        }
        /// <summary>
        /// Fields are written directly, so clearing them starts no preview, duplicate check or
        /// dirty marking. Finance-module entries keep their file name and reference number. The
        /// supplier lookup is cleaned up and set to null, and GetOrderDetails builds a new one when
        /// the order is accepted.
        /// </summary>
        private void Reset()
        {
            
                IsTaxesApplicable = false;
            if (!_isFromFinanceModule)
            {
                _uploadInvoiceFileName = "";
                RaisePropertyChanged(() => UploadInvoiceFileName);
                _invoiceNumber = "";
                RaisePropertyChanged(() => InvoiceNumber);
            }
            CurrencyList = new List<string>();
            _selectedCurrency = "";
            RaisePropertyChanged(() => SelectedCurrency);
            CreateInvoiceOrderDetails = null;
            PurchaseOrderFormattedAccruals = "";
            if (SupplierLookup != null)
            {
                SupplierLookup.Cleanup();
                SupplierLookup = null;
            }
            InvoiceSupplierId = null;
        }

        /// <summary>
        /// Each rule is keyed by property name and returns a message, or null when the value is
        /// valid.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => AccountingCompanyId), () =>
            {
                if (string.IsNullOrWhiteSpace(AccountingCompanyId))
                    return "Coy id is mandatory.";
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => OrderNumber), () =>
            {
                if (string.IsNullOrWhiteSpace(OrderNumber))
                    return "Order number is mandatory.";
                return null;
            });

            // A reference number that is present still fails while the last duplicate check
            // reported a match.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => InvoiceNumber), () =>
            {
                if (string.IsNullOrWhiteSpace(InvoiceNumber))
                    return "Reference number is mandatory.";
                if (_isInvoiceAlreadyExists)
                    return $"Reference number {InvoiceNumber} is already exist.";
                return null;
            });
            ValidationRules.Add(ObservableObject.GetPropertyName(() => InvoiceSupplierId), () =>
            {
                if (string.IsNullOrWhiteSpace(InvoiceSupplierId))
                    return "Invoice supplier is mandatory.";
                return null;
            });
            ValidationRules.Add(ObservableObject.GetPropertyName(() => UploadInvoiceFileName), () =>
            {
                if (string.IsNullOrWhiteSpace(UploadInvoiceFileName))
                    return "Upload file is mandatory.";
                return null;
            });
            ValidationRules.Add(ObservableObject.GetPropertyName(() => SelectedCurrency), () =>
            {
                if (string.IsNullOrWhiteSpace(SelectedCurrency))
                    return "Currency is mandatory.";
                return null;
            });
            ValidationRules.Add(ObservableObject.GetPropertyName(() => InvoiceDate), () =>
            {
                if (!InvoiceDate.HasValue)
                    return "Date is mandatory.";
                return null;
            });
        }
        #endregion

        /// <summary>
        /// Detaches the progress handler, drops the order details, currencies and file command, and
        /// cleans up the supplier lookup before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            CleanupProgess();

            if (ProgressIndicator != null)
                ProgressIndicator = null;
            if (_createInvoiceOrderDetails != null)
                _createInvoiceOrderDetails = null;
            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }     
            if (_openFileCommand != null)
                _openFileCommand = null;
            if (SupplierLookup != null)
            {
                SupplierLookup.Cleanup();
                SupplierLookup = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// The setter writes the journal type directly. It does not change IsCreditNote or rerun
        /// the duplicate check.
        /// </summary>
        public JournalType JournalType
        {
            get { return _journalType; }
            set
            {
                _journalType = value;
                RaisePropertyChanged(() => JournalType);
            }
        }
    }
}

/*
 * Records a supplier invoice or credit note against one purchase order and uploads its PDF.
 * Refresh reads the accounting company, the order number and, when the dialog is opened from
 * finance, the existing invoice values from a parameter dictionary. GetOrderDetails then loads the
 * order, checks the vessel's purchasing-management end date and rebuilds the supplier lookup.
 * Picking a supplier runs OnSelectedCompanyChange, which reloads that supplier's currencies and
 * credit days. Save checks the file, validates the fields, may ask for confirmation on proforma
 * orders, and SaveInvoice rechecks for duplicates, saves, uploads the document and reports the
 * result. Most steps replace one shared cancellation token and keep busy state balanced through
 * AddIsBusy and RemoveIsBusy pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using BaseNavigationViewModel = EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.CreateInvoiceManually
{
    public partial class VesselOrderCreateInvoiceManuallyDialogViewModel : BaseNavigationViewModel
    {
        #region CanMember

        /// <summary>
        /// Reset to false by Save before each attempt, then set by
        /// CheckOrderHasPreformaInvoiceAsync; a true value makes the user confirm before
        /// SaveInvoice runs.
        /// </summary>
        private bool _hasOrderPrepaymentInvoice;

        /// <summary>
        /// Company name of the supplier picked in the lookup. Together with _invoiceSupplierId it
        /// enables DisplayBankDetailCommand and is passed to the bank detail view. It is only set
        /// through OnSelectedCompanyChange.
        /// </summary>
        private string _bankSupplierName;
        private RelatedCompanyLookupControlViewModel _supplierLookup;
        /// <summary>
        /// Backs InvoiceSupplierId. In finance mode it is first filled from the optional
        /// "SupplierId" request key. It feeds the supplier validation rule, the duplicate check and
        /// the payment-terms lookup.
        /// </summary>
        private string _invoiceSupplierId;
        /// <summary>
        /// Credit days from the supplier's payment terms, or the global default when the terms give
        /// none; cleared when no supplier is selected.
        /// </summary>
        private int? _creditDays;


        private string _vesselName;

        /// <summary>
        /// In finance mode it comes from the request's "SupplierName" key and is used with
        /// _invoiceSupplierId to replace the order's supplier in the lookup.
        /// </summary>
        private string _supplierName;

        /// <summary>
        /// Parts of the invoice amount. Null means nothing was entered and counts as zero in the
        /// total and in the save request. Tax1 to Tax3 are sent as Tax2Amount to Tax4Amount.
        /// </summary>
        private decimal? _goodsValue;
        private decimal? _freight;
        private decimal? _tax1;
        private decimal? _tax2;
        private decimal? _tax3;
        private decimal? _totalAmount;
        /// <summary>
        /// Required by validation. In finance mode it is copied from the request; otherwise the
        /// user enters it.
        /// </summary>
        private DateTime? _invoiceDate;

        /// <summary>
        /// Set by CheckIfInvoiceAlreadyExists and cleared whenever the supplier selection changes.
        /// The reference-number validation rule reads it, so the duplicate message appears only
        /// after the check raises a change for InvoiceNumber.
        /// </summary>
        private bool _isInvoiceAlreadyExists;


        /// <summary>
        /// True after Refresh only when both the accounting company and the order number were
        /// supplied.
        /// </summary>
        private bool _isInvoiceForSelectedOrder;

        /// <summary>
        /// Derived from the order stage, or overridden by the finance request's "IsFreightOrder"
        /// key. It adds freight forwarders to the supplier lookup and makes the freight amount
        /// mandatory.
        /// </summary>
        private bool _isFreightOrder;

        /// <summary>
        /// Order identity and supplier reference number. Refresh and Reset write these fields
        /// directly and raise the property changes themselves.
        /// </summary>
        private string _accountingCompanyId;
        private string _orderNumber;
        private string _invoiceNumber;
        /// <summary>
        /// Local path of the chosen PDF. In finance mode it first holds the request's document id
        /// until GetDocumentPath replaces it with the downloaded path.
        /// </summary>
        private string _uploadInvoiceFileName;
        /// <summary>
        /// Order data loaded by GetOrderDetails; null before loading, after Reset, or when the
        /// service call was cancelled.
        /// </summary>
        private CreateInvoiceOrderDetails _createInvoiceOrderDetails;

        /// <summary>
        /// Accrual text shown with the order, built from the order's accrual amount and currency;
        /// empty when there is no accrual.
        /// </summary>
        private string _purchaseOrderFormattedAccruals;

        /// <summary>
        /// True when any of the order's Tax2, Tax3 or Tax4 flags is set; Reset sets it back to
        /// false.
        /// </summary>
        private bool _isTaxesApplicable;

        /// <summary>
        /// Currency codes offered for the selected supplier; replaced by GetInvoiceSupplierCurrency
        /// and emptied when the supplier changes.
        /// </summary>
        private List<string> _currencyList;

        /// <summary>
        /// Chosen currency code. It is required by validation and sent as CurrencyId.
        /// </summary>
        private string _selectedCurrency;

        /// <summary>
        /// Backs ProgressIndicator; created only while the document upload runs and released by
        /// CleanupProgess.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Backs IsCreditNote; Refresh fills it from the request's "JournalTypeIsCreditInvoice"
        /// key.
        /// </summary>
        private bool _isCreditNote;
        /// <summary>
        /// Derived from _isCreditNote. It chooses between the invoice and credit-note duplicate
        /// checks and between SaveComparatorInvoice and SaveCreditNote.
        /// </summary>
        private JournalType _journalType;
        /// <summary>
        /// Set by GetOrderDetails from the vessel's purchasing-management end date. When it is
        /// false, SaveInvoice refuses to save.
        /// </summary>
        private bool _isVesselInPurchasingManagement;
        /// <summary>
        /// Finance mode changes several steps. Reset keeps the reference number and file, a freight
        /// amount of zero counts as missing, the request Source is Ship, old invoice details are
        /// deleted before saving, and ShowResult closes the dialog instead of SaveInvoice.
        /// </summary>
        private bool _isFromFinanceModule;
        /// <summary>
        /// Voucher of the invoice being reworked from finance. When it is set, SaveInvoice deletes
        /// that voucher's details first, and cancelling the file dialog keeps the current file.
        /// </summary>
        private string _invoiceVoucher;


        /// <summary>
        /// Existing invoice header id from the finance request's "InvoiceId" key, passed to the
        /// duplicate checks as InvoiceHeaderId.
        /// </summary>
        private string _invoiceHdrId;
        /// <summary>
        /// Currency from the finance request. GetInvoiceSupplierCurrency applies it once and then
        /// clears it, so later supplier changes fall back to the order's currency.
        /// </summary>
        private string _invoiceCurId;

        /// <summary>
        /// Project code, copied from the loaded order details.
        /// </summary>
        private string _projectCode;

        /// <summary>
        /// Sets and gets the projectCode
        /// </summary>
        public string ProjectCode
        {
            // Set through the base class Set helper, which raises the change.
            get { return _projectCode; }
            set { Set(() => ProjectCode, ref _projectCode, value); }
        }

        /// <summary>
        /// Packaging amount; it counts toward the non-zero amount check in SaveInvoice and is part
        /// of the total.
        /// </summary>
        private decimal? _packaging;

        /// <summary>
        /// Sets and gets the Packaging
        /// </summary>
        public decimal? Packaging
        {
            get { return _packaging; }
            set { Set(() => Packaging, ref _packaging, value); }
        }
        /// <summary>
        /// When true, Save first asks the accounts service whether the order already has a
        /// prepayment invoice. The value is sent as IsProformaInv.
        /// </summary>
        private bool _isPrformaInv;

        /// <summary>
        /// Sets and gets whether the invoice is a proforma invoice
        /// </summary>
        public bool IsPrformaInv
        {
            get { return _isPrformaInv; }
            set { Set(() => IsPrformaInv, ref _isPrformaInv, value); }
        }

        /// <summary>
        /// Allowed document extensions loaded by GetAllowedExtension. During upload they are
        /// matched against the chosen file's extension to pick the extension detail passed to the
        /// upload.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        #endregion
        /// <summary>
        /// Client-based supplier flag read from global settings (false when there are no settings)
        /// and copied into every supplier lookup filter.
        /// </summary>
        private bool _isClientBasedSupplier;
        #region Property Members

        #endregion
        private RelayCommand _saveCommand;
        /// <summary>
        /// Sets and gets the SaveCommand
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Created lazily. It can execute only while CanSave reports a dirty navigation
            // context.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _openFileCommand;
        /// <summary>
        /// Sets and gets the OpenFileCommand
        /// </summary>
        public RelayCommand OpenFileCommand
        {
            // Created lazily. It opens the PDF file dialog, whose result goes to ConfirmUpload.
            get { return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile)); }
        }

        private RelayCommand _displayBankDetailCommand;
        public RelayCommand DisplayBankDetailCommand
        {
            // Enabled only when CanShowBankDetail finds both a supplier id and name;
            // OnSelectedCompanyChange raises its CanExecuteChanged.
            get { return _displayBankDetailCommand ?? (_displayBankDetailCommand = new RelayCommand(ShowBankDetail, CanShowBankDetail)); }
        }

        #region Methods

        /// <summary>
        /// Registers the validation rules on every construction. The designer branch fills the
        /// visible properties directly so the view shows values without any service calls.
        /// </summary>
        public VesselOrderCreateInvoiceManuallyDialogViewModel()
            : base("Create Invoice / Credit Note", "Create Invoice / Credit Note", new ResourceIcon("PurchasingGeometry"))
        {
            // These constants are read only inside the IsInDesignMode branch.
            const int goodsValue = 350;
            const int freight = 50;
            const int packaging = 30;
            const int tax1 = 1;
            const int tax2 = 2;
            const int tax3 = 3;
            const int tax = 5;
            const int totalAmount = 411;

            // Rules are registered before any property is assigned, so every later validation pass
            // sees them.
            AddValidationRules();

            if (IsInDesignMode)
            {
                _accountingCompanyId = "3485";
                _orderNumber = "90254";
                CurrencyList = new List<string> { "USD", "CAD", "EUR" };
                SelectedCurrency = "USD";
                IsTaxesApplicable = true;
                UploadInvoiceFileName = @"C:\Users\InvoiceDocument.pdf";
                var entity = new InvoiceComparatorEntity();
                _invoiceNumber = @"SSPL/GTMJST/1409-020";
                RaisePropertyChanged(() => AccountingCompanyId);
                RaisePropertyChanged(() => OrderNumber);
                RaisePropertyChanged(() => InvoiceNumber);

                InvoiceDate = DateTime.Now;

                GoodsValue = goodsValue;
                Freight = freight;
                Packaging = packaging;
                Tax1 = tax1;
                Tax2 = tax2;
                Tax3 = tax3;
                entity.Vat = tax;
                VesselName = "Test Vessel Name";
                entity.SupplierName = "Test Supplier Name";
                entity.Currency = "USD";
                entity.TotalAmount = totalAmount;
                var orderDetails = new CreateInvoiceOrderDetails();

                orderDetails.IsTax1Applicable = true;
                orderDetails.IsTax2Applicable = true;
                orderDetails.IsTax3Applicable = true;
                orderDetails.Tax1Name = "Design Time Invoice Supplier TaxName 1";
                orderDetails.Tax2Name = "Design Time Invoice Supplier TaxName 2";
                orderDetails.Tax2Name = "Design Time Invoice Supplier TaxName 3";

                // Clears the busy state in the designer, where no service call would otherwise
                // balance it.
                ClearIsBusy();
            }
        }
        /// <summary>
        /// Recomputes the journal type from IsCreditNote and reruns the duplicate check with a
        /// fresh token, because invoices and credit notes are checked by different service calls.
        /// </summary>
        private void InvoiceTypeToggled()
        {
            _journalType = IsCreditNote ? JournalType.CreditNoteInv : JournalType.CommercialInvoice;

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            OnPurchaseOrderAndInvoiceReferenceNumberChanged(cancelToken);
        }

        /// <summary>
        /// Builds the first supplier lookup, limited to vessel manager and vessel companies.
        /// GetOrderDetails replaces it once an order has loaded.
        /// </summary>
        protected override void Initialise()
        {
            var supplierFilter = new RelatedCompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.VesselManager, CompanyTypeEnum.Vessel }
            };
            _isClientBasedSupplier = (VMService.ModuleService.GlobalSettings != null && VMService.ModuleService.GlobalSettings != null
                                        ? VMService.ModuleService.GlobalSettings.ClientBasedSupplier : false);
            supplierFilter.IsClientBasedSupplier = _isClientBasedSupplier;
            SupplierLookup = new RelatedCompanyLookupControlViewModel(NavigationContext, supplierFilter, OnSelectedCompanyChange);
        }

        /// <summary>
        /// A dictionary request must hold CoyId, OrderNumber, IsFromFinanceModule and
        /// JournalTypeIsCreditInvoice. Finance mode also needs InvoiceDate,
        /// SuuplierReferenceNumber, Amount, DocumentId, InvoiceVoucher, InvoiceId and SupplierName,
        /// and may hold IsFreightOrder, SupplierId and InvoiceCurrency. A missing required key
        /// makes the indexer throw. Any other parameter only resets the journal type to commercial
        /// invoice.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            var request = parameter as Dictionary<string, object>;

            if (request != null)
            {
                _accountingCompanyId = (string)request["CoyId"];
                RaisePropertyChanged(() => AccountingCompanyId);

                _orderNumber = (string)request["OrderNumber"];
                RaisePropertyChanged(() => OrderNumber);

                // Set before OnPurchaseOrderChanged, because Reset inside it reads this flag to
                // decide whether to keep the reference number and file.
                _isFromFinanceModule = (bool)request["IsFromFinanceModule"];

                _isCreditNote = (bool)request["JournalTypeIsCreditInvoice"];
                _journalType = IsCreditNote ? JournalType.CreditNoteInv : JournalType.CommercialInvoice;
                RaisePropertyChanged(() => IsCreditNote);

                // Loading the order calls Reset, so the finance values below are applied only
                // after it. Assigned earlier, they would be wiped together with the currency and
                // supplier state.
                await OnPurchaseOrderChanged();

                if (_isFromFinanceModule)
                {
                    InvoiceDate = (DateTime?)request["InvoiceDate"];
                    _invoiceNumber = (string)request["SuuplierReferenceNumber"];
                    RaisePropertyChanged(() => InvoiceNumber);

                    // Amount goes to Freight for freight orders and to GoodsValue otherwise.
                    // Without the key it always goes to GoodsValue, and the order-stage value of
                    // IsFreightOrder stays.
                    if (request.ContainsKey("IsFreightOrder"))
                    {
                        IsFreightOrder = (bool)request["IsFreightOrder"];
                        if (IsFreightOrder)
                        {
                            Freight = (decimal?)request["Amount"];
                        }
                        else
                        {
                            GoodsValue = (decimal?)request["Amount"];
                        }
                    }
                    else
                    {
                        GoodsValue = (decimal?)request["Amount"];
                    }


                    // The request's document id is stored here for now; GetDocumentPath downloads
                    // the file and swaps in the local path.
                    _uploadInvoiceFileName = (string)request["DocumentId"];
                    RaisePropertyChanged(() => UploadInvoiceFileName);

                    _invoiceVoucher = (string)request["InvoiceVoucher"];

                    _invoiceHdrId = (string)request["InvoiceId"];
                    if (request.ContainsKey("SupplierId"))
                    {
                        _invoiceSupplierId = (string)request["SupplierId"];
                    }


                    _supplierName = (string)request["SupplierName"];

                    if (request.ContainsKey("InvoiceCurrency"))
                    {
                        _invoiceCurId = (string)request["InvoiceCurrency"];
                    }

                    // The finance supplier replaces the order's supplier only when the lookup
                    // already has a selection and both the id and the name arrived in the request.
                    if (SupplierLookup != null)
                    {
                        if (SupplierLookup.SelectedItem != null)
                        {
                            if (!string.IsNullOrEmpty(_invoiceSupplierId) && !string.IsNullOrEmpty(_supplierName))
                            {
                                var selectedSupplier = new RelatedCompanySearchResponse();
                                selectedSupplier.CompanyId = _invoiceSupplierId;
                                selectedSupplier.CompanyName = _supplierName;
                                SupplierLookup.SelectedItem = new BaseScrollItem<RelatedCompanySearchResponse>(selectedSupplier);
                            }
                        }
                    }
                }
                // Returns immediately when the field is empty, for example outside finance mode,
                // where Reset has set it to an empty string.
                await GetDocumentPath(UploadInvoiceFileName);
            }
            else
            {
                _journalType = JournalType.CommercialInvoice;
            }


            // Both ids must be non-null; an empty string still counts as present here.
            IsInvoiceForSelectedOrder = _accountingCompanyId != null && _orderNumber != null;
            // The allowed-extension list is loaded after every refresh so the upload can pick an
            // extension detail.
            await GetAllowedExtension();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Called by the supplier lookup when its selection changes. Clearing
        /// _isInvoiceAlreadyExists drops any duplicate message until the next check. With a
        /// supplier it starts the currency and payment-terms loads together; without one it clears
        /// everything that depends on the supplier.
        /// </summary>
        private void OnSelectedCompanyChange(BaseScrollItem<RelatedCompanySearchResponse> supplier)
        {
            _isInvoiceAlreadyExists = false;
            if (supplier != null && supplier.Entity != null)
            {
                InvoiceSupplierId = supplier.Entity.CompanyId;
                _bankSupplierName = supplier.Entity.CompanyName;

                //Fetch the currencies to show the user
                if (CurrencyList != null)
                {
                    // The list is emptied in place; GetInvoiceSupplierCurrency later assigns a new
                    // list when results arrive.
                    CurrencyList.Clear();
                }
                else
                {
                    CurrencyList = new List<string>();
                }

                // Both loads below share this new token. The combined task is not awaited, so this
                // method returns before the currencies and credit days arrive.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                Task.WhenAll(
                    GetInvoiceSupplierCurrency(supplier.Entity.CompanyId, cancelToken),
                    GetCompanyPaymentTermsByCompanyId(cancelToken)
                );
            }
            else
            {
                // With no supplier, the currency, supplier id, bank name and credit days are all
                // cleared, which also disables the bank detail command.
                if (CurrencyList != null)
                {
                    CurrencyList.Clear();
                }

                SelectedCurrency = null;
                InvoiceSupplierId = null;
                _bankSupplierName = null;
                CreditDays = null;
            }
            // The command exists only after the view has read it, so it is refreshed only when it
            // has been created.
            if (_displayBankDetailCommand != null)
                _displayBankDetailCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Loads the supplier's currency codes. The order's supplier currency is selected if it is
        /// in the list; otherwise FirstOrDefault gives null. A finance currency then overrides it
        /// once. Example: list USD, EUR with order currency EUR selects EUR, and _invoiceCurId
        /// "USD" then selects USD. An empty or cancelled result leaves the selection unchanged.
        /// </summary>
        private async Task GetInvoiceSupplierCurrency(string companyId, CancellationToken cancelToken)
        {
            //Fetch the currencies of the supplier
            List<CmpCurrDetail> currencyList = null;

            AddIsBusy();

            try
            {
                currencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(
                    new List<string> { companyId }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //Ignore canceled errors
            }
            finally
            {
                RemoveIsBusy();
            }
            if (currencyList != null && currencyList.Any())
            {
                CurrencyList = currencyList.Select(x => x.CurId).ToList();
                //Set Currency selection by the order's supplier currency
                if (CreateInvoiceOrderDetails != null)
                {
                    SelectedCurrency = CurrencyList.Where(x => x == CreateInvoiceOrderDetails.SupplierCurrency).FirstOrDefault();
                }
                //This will be invoke in case of finance 
                if (!string.IsNullOrEmpty(_invoiceCurId))
                {
                    // The finance currency is applied even if the supplier list does not contain
                    // it, and it is then cleared so it applies only once.
                    SelectedCurrency = _invoiceCurId;
                    _invoiceCurId = null;
                }
            }
        }
        /// <summary>
        /// Uses InvoiceSupplierId, which OnSelectedCompanyChange sets before starting this call.
        /// </summary>
        private async Task GetCompanyPaymentTermsByCompanyId(CancellationToken cancelToken)
        {
            AddIsBusy();

            try
            {
                //Get Company Payment Terms details by Company id

                CompanyPaymentTerms companyPaymentTerm =
                    await VMService.DataService.PurchasingDataserviceAPI
                    .GetCompanyPaymentTermsByCompanyId(InvoiceSupplierId, cancelToken);

                // Terms count only when their LocationCode is "GLAS" or null. Example: "GLAS" with
                // 30 days gives 30; any other code gives null and falls through to the global
                // DefaultCreditDays.
                CreditDays = companyPaymentTerm != null && (companyPaymentTerm.LocationCode == "GLAS" || companyPaymentTerm.LocationCode == null) ? companyPaymentTerm.CreditDays
                              : null;
                if (!CreditDays.HasValue && VMService.ModuleService.GlobalSettings != null)
                {
                    CreditDays = VMService.ModuleService.GlobalSettings.DefaultCreditDays;
                }
            }
            catch (OperationCanceledException)
            {
                //Ignore canceled errors
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Treats the argument as an invoice document id and downloads that document without
        /// showing it. A non-blank path replaces the file name. A blank path sets it to null, so
        /// the upload-file validation fails. On cancellation the id stays in the field. The shared
        /// current token is reused, not replaced.
        /// </summary>
        private async Task GetDocumentPath(string uploadInvoiceFileName)
        {
            if (!string.IsNullOrEmpty(uploadInvoiceFileName))
            {
                CancellationToken cancelToken = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    ProgressIndicator progress = new ProgressIndicator();
                    CustomQueueRequest customQueueRequest = new CustomQueueRequest()
                    {
                        HideDownloadedDocumentOnUI = true
                    };

                    string path = string.Empty;
                    {
                        path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest() { IndId = uploadInvoiceFileName }, customQueueRequest, cancelToken);
                    }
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
                catch (OperationCanceledException)
                {
                    //Ignore canceled errors
                }
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Each rule is keyed by its property name and returns null when valid or an error message
        /// otherwise. The reference-number rule also reports the result of the last duplicate
        /// check.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(GetPropertyName(() => AccountingCompanyId), () =>
            {
                return string.IsNullOrWhiteSpace(AccountingCompanyId) ? "Coy id is mandatory." : null;
            });
            ValidationRules.Add(GetPropertyName(() => OrderNumber), () =>
            {
                return string.IsNullOrWhiteSpace(OrderNumber) ? "Order number is mandatory." : null;
            });
            ValidationRules.Add(GetPropertyName(() => InvoiceNumber), () =>
            {
                return string.IsNullOrWhiteSpace(InvoiceNumber)
                        ? "Reference number is mandatory."
                        : (_isInvoiceAlreadyExists)
                            ? string.Format("Reference number {0} is already exist.", InvoiceNumber)
                            : null;
            });
            ValidationRules.Add(GetPropertyName(() => InvoiceSupplierId), () =>
            {
                return string.IsNullOrWhiteSpace(InvoiceSupplierId) ? "Invoice supplier is mandatory." : null;
            });
            ValidationRules.Add(GetPropertyName(() => UploadInvoiceFileName), () =>
            {
                return string.IsNullOrWhiteSpace(UploadInvoiceFileName) ? "Upload file is mandatory." : null;
            });
            ValidationRules.Add(GetPropertyName(() => SelectedCurrency), () =>
            {
                return string.IsNullOrWhiteSpace(SelectedCurrency) ? "Currency is mandatory." : null;
            });
            ValidationRules.Add(GetPropertyName(() => InvoiceDate), () =>
            {
                return !InvoiceDate.HasValue ? "Date is mandatory." : null;
            });
            // Freight is required only for freight orders. Finance mode also treats zero as
            // missing. Example: a freight order with Freight 0 fails in finance mode but passes
            // otherwise.
            ValidationRules.Add(GetPropertyName(() => Freight), () =>
            {
                if (IsFreightOrder && !_isFromFinanceModule)
                {
                    return !Freight.HasValue ? "Freight amount is mandatory." : null;
                }
                else if (_isFromFinanceModule && IsFreightOrder)
                {
                    return !Freight.HasValue || Freight == 0 ? "Freight amount is mandatory." : null;
                }
                else
                {
                    return null;
                }


            });
        }
        /// <summary>
        /// Replaces the token, loads the order, and copies the vessel, currency and project from
        /// it. If a reference number is already present, it starts the duplicate check without
        /// waiting; otherwise it only refreshes command states.
        /// </summary>
        private async Task OnPurchaseOrderChanged()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            await GetOrderDetails(cancelToken);

            if (CreateInvoiceOrderDetails != null)
            {
                VesselName = CreateInvoiceOrderDetails.VesselName;
                // Written to the field and raised manually, before the supplier currencies load,
                // so the order's currency shows immediately.
                _selectedCurrency = CreateInvoiceOrderDetails.SupplierCurrency;
                ProjectCode = CreateInvoiceOrderDetails.Project;
                RaisePropertyChanged(() => SelectedCurrency);
            }

            if (!string.IsNullOrEmpty(InvoiceNumber))
            {
                OnPurchaseOrderAndInvoiceReferenceNumberChanged(cancelToken);
            }
            else
            {
                RaiseOrderInvoiceCommandChanges();
            }
        }
        /// <summary>
        /// Reset runs first and discards the previous order, its currencies and its supplier
        /// lookup. Nothing is loaded unless both the accounting company and the order number are
        /// set.
        /// </summary>
        private async Task GetOrderDetails(CancellationToken cancelToken)
        {
            //Start Busy indicator
            AddIsBusy();
            Reset();
            //Clean all data

            //get the purchase order information
            if (!string.IsNullOrEmpty(AccountingCompanyId) && !string.IsNullOrEmpty(OrderNumber))
            {
                try
                {
                    CreateInvoiceOrderDetails =
                        await VMService.DataService.PurchasingDataserviceAPI
                        .GetOrderDetailsToCreateInvoice(new GetOrderDetailsToCreateInvoiceRequest
                        {
                            AccountingCompanyId = AccountingCompanyId,
                            OrderNumber = OrderNumber
                        }, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    //Ignore canceled errors
                }

                // A null order, or a cancelled or rejected order, cannot be invoiced: the user is
                // alerted and everything is reset again.
                if (!(CreateInvoiceOrderDetails != null && CreateInvoiceOrderDetails.OrderStatus != PurchaseOrderStatus.Cancelled) ||
                    CreateInvoiceOrderDetails.OrderStatus == PurchaseOrderStatus.Rejected)
                {
                    VMService.DialogService.Alert(string.Format("Cannot create invoice. Invalid order {0} - {1}",
                                                               AccountingCompanyId, OrderNumber));
                    Reset();
                }
                else
                {
                    //check vessel purchasing managemnet end details
                    ManagementVesselDetail managementVesselDetail = null;
                    try
                    {
                        managementVesselDetail =
                            await VMService.DataService.VesselServiceCoreAPI.GetVesselManagementDetail(
                                new GetVesselManagementDetailRequest()
                                {
                                    VesselId = CreateInvoiceOrderDetails.VesselId,
                                    AccountingCompanyId = CreateInvoiceOrderDetails.AccountingCompanyId
                                }, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                        //Ignore canceled errors
                    }
                    // The vessel counts as under purchasing management when a detail came back and
                    // its end date is null or not yet before now. Example: an end date of
                    // yesterday gives false, shows the alert and later blocks SaveInvoice. A
                    // cancelled lookup also gives false.
                    _isVesselInPurchasingManagement = managementVesselDetail != null
                        && (managementVesselDetail.VesselManagementPurchasingDateEnd == null
                        || managementVesselDetail.VesselManagementPurchasingDateEnd >= DateTime.Now);
                    if (!_isVesselInPurchasingManagement)
                    {
                        VMService.DialogService.Alert("Invoices for selected vessel cannot be processed. Purchasing end date has already passed.");
                    }
                    // Only the order's Tax2 to Tax4 flags are considered; they correspond to the
                    // Tax1 to Tax3 inputs.
                    IsTaxesApplicable = CreateInvoiceOrderDetails.IsTax2Applicable || CreateInvoiceOrderDetails.IsTax3Applicable || CreateInvoiceOrderDetails.IsTax4Applicable;

                    IsFreightOrder = CreateInvoiceOrderDetails.OrderStage == PurchaseOrderStage.FreightOrder;

                    // N2 formatting follows the current culture. Example: an accrual of 1234.5 in
                    // USD becomes "1,234.50 (USD) " under a culture with comma grouping.
                    PurchaseOrderFormattedAccruals = (CreateInvoiceOrderDetails.PurchaseOrderAccrual == null) ? "" :
                        string.Format("{0:N2}", CreateInvoiceOrderDetails.PurchaseOrderAccrual) + " (" + CreateInvoiceOrderDetails.PurchaseOrderCurrency + ") ";

                    // Freight orders also allow freight forwarders as suppliers; other orders
                    // allow vessel managers and vessels only.
                    var filter = new RelatedCompanyLookupParameters();
                    if (IsFreightOrder)
                    {
                        filter.CompanyTypes = new List<CompanyTypeEnum>()
                    {
                        CompanyTypeEnum.FreightForwarder,
                        CompanyTypeEnum.VesselManager,
                        CompanyTypeEnum.Vessel
                    };
                    }
                    else
                    {
                        filter.CompanyTypes = new List<CompanyTypeEnum>()
                    {
                        CompanyTypeEnum.VesselManager,
                        CompanyTypeEnum.Vessel
                    };
                    }

                    // The new lookup is built with the order's supplier id and then given that
                    // supplier as its selection, so the dialog opens with the order's supplier
                    // chosen.
                    filter.SelectedCompanyId = CreateInvoiceOrderDetails.SupplierId;
                    filter.IsClientBasedSupplier = _isClientBasedSupplier;
                    SupplierLookup = new RelatedCompanyLookupControlViewModel(NavigationContext, filter,
                                OnSelectedCompanyChange);

                    var selectedSupplier = new RelatedCompanySearchResponse();
                    selectedSupplier.CompanyId = CreateInvoiceOrderDetails.SupplierId;
                    selectedSupplier.CompanyName = CreateInvoiceOrderDetails.SupplierName;

                    if (SupplierLookup != null)
                    {
                        SupplierLookup.SelectedItem = new BaseScrollItem<RelatedCompanySearchResponse>(selectedSupplier);
                    }
                }
            }
            // Balances the AddIsBusy at the start of this method.
            RemoveIsBusy();
        }


        /// <summary>
        /// Declared async void so it can be started from synchronous callers. After the duplicate
        /// check it refreshes the commands so Save reflects the new validation state.
        /// </summary>
        private async void OnPurchaseOrderAndInvoiceReferenceNumberChanged(CancellationToken cancelToken)
        {
            await CheckIfInvoiceAlreadyExists(cancelToken);

            RaiseOrderInvoiceCommandChanges();
        }
        /// <summary>
        /// Returns true if invoice exists
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task<bool> CheckIfInvoiceAlreadyExists(CancellationToken cancelToken)
        {
            // Runs only when the company, order and reference number are all set; otherwise the
            // previous _isInvoiceAlreadyExists value is returned unchanged.
            if (!string.IsNullOrEmpty(AccountingCompanyId) && !string.IsNullOrEmpty(OrderNumber) && !string.IsNullOrEmpty(InvoiceNumber))
            {
                try
                {
                    // A commercial invoice without a header id sends an empty InvoiceHeaderId; a
                    // finance rework sends its header id. Credit notes always go to the
                    // credit-note check with _invoiceHdrId as it is.
                    if (_journalType == JournalType.CommercialInvoice)
                    {
                        if (string.IsNullOrEmpty(_invoiceHdrId))
                        {
                            _isInvoiceAlreadyExists = await VMService.DataService.AccountsServiceCoreAPI.CheckInvoiceExistsForPO(new DuplicateInvoiceSearchRequest
                            {
                                AccountingCompanyId = AccountingCompanyId,
                                OrderNumber = OrderNumber,
                                ReferenceNumber = InvoiceNumber,
                                SupplierId = InvoiceSupplierId,
                                InvoiceHeaderId = "",
                                InvoiceComparatorId = ""
                            }, cancelToken);
                        }
                        else
                        {
                            _isInvoiceAlreadyExists = await VMService.DataService.AccountsServiceCoreAPI.CheckInvoiceExistsForPO(new DuplicateInvoiceSearchRequest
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
                        _isInvoiceAlreadyExists = await VMService.DataService.AccountsServiceCoreAPI.CheckCreditNoteExistsForPO(new DuplicateInvoiceSearchRequest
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
                catch (OperationCanceledException)
                {
                    //Ignore canceled errors
                }
                // The alert wording depends on the journal type and, in finance mode, names the
                // reference number instead of the document.
                if (_isInvoiceAlreadyExists)
                {
                    if (_journalType == JournalType.CommercialInvoice)
                    {
                        VMService.DialogService.Alert(_isFromFinanceModule ? string.Format("Cannot create invoice. {0} already exists.", "Ref. Number") : "Cannot create invoice. Invoice already exists.");
                    }
                    else
                    {
                        VMService.DialogService.Alert(_isFromFinanceModule ? string.Format("Cannot create credit note. {0} already exists.", "Ref. Number") : "Cannot create credit note. Credit note already exists.");
                    }
                }
                // Raising InvoiceNumber reruns its validation rule, which now shows or clears the
                // duplicate message.
                RaisePropertyChanged(() => InvoiceNumber);
            }
            return _isInvoiceAlreadyExists;
        }
        /// <summary>
        /// Runs the steps in order: the file-in-use check, then CanSave and Validate, then either
        /// the proforma check or SaveInvoice. GetFileDialogParameters never returns null, so the
        /// file check always runs against the current file name.
        /// </summary>
        private async void Save()
        {
            var fileParameters = GetFileDialogParameters();
            if (fileParameters != null)
            {
                fileParameters.FileName = UploadInvoiceFileName;

                //close the opened file before saving
                string fileValidateMessage = fileParameters.IsFileinUse();
                // A non-blank message means the file cannot be used yet; it is shown and the save
                // stops.
                if (!string.IsNullOrWhiteSpace(fileValidateMessage))
                {
                    VMService.DialogService.Alert(fileValidateMessage);
                    return;
                }
            }

            if (CanSave() && Validate())
            {
                // Cleared so that a result from an earlier attempt cannot trigger the prepayment
                // confirmation.
                _hasOrderPrepaymentInvoice = false;

                if (IsPrformaInv)
                {
                    // Proforma invoices are saved from inside the prepayment check, either
                    // directly or after the user confirms.
                    CheckOrderHasPreformaInvoice();
                }
                else
                {
                    SaveInvoice();
                }
            }
        }

        private async Task CheckOrderHasPreformaInvoice()
        {
            // Without both ids neither the check nor the save runs.
            if (!string.IsNullOrWhiteSpace(AccountingCompanyId) && !string.IsNullOrWhiteSpace(OrderNumber))
            {
                await CheckOrderHasPreformaInvoiceAsync();
            }
        }
        /// <summary>
        /// Only an explicit yes saves. No, or closing the dialog (null), drops the save.
        /// </summary>
        private void ConfirmPrepayment(bool? confirm)
        {
            if (confirm == true)
            {
                SaveInvoice();
            }

        }

        /// <summary>
        /// Replaces the token and asks whether the order already has a prepayment invoice. True
        /// asks the user to confirm. False, or a cancelled call that leaves the flag false, saves
        /// at once.
        /// </summary>
        private async Task CheckOrderHasPreformaInvoiceAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            var request = new OrderPrePaymentInvoiceRequest() { AccountingCompanyIdentifier = AccountingCompanyId, OrderNumber = OrderNumber };
            AddIsBusy();

            try
            {
                _hasOrderPrepaymentInvoice = await VMService.DataService.AccountsServiceCoreAPI.CheckOrderHasPrepaymentInvoice(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //Ignore cancelation
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_hasOrderPrepaymentInvoice == true)
            {
                VMService.DialogService.Confirm("A Proforma invoice has already been processed for this PO. Proceeding/Continuing may create a duplicate invoice.Do you want to continue?", ConfirmPrepayment);
            }
            else
            {
                SaveInvoice();
            }
        }

        /// <summary>
        /// Saves only for vessels still under purchasing management. It rechecks for a duplicate,
        /// deletes older finance details if needed, saves the invoice or credit note, uploads the
        /// PDF, reports the result and announces the changed order.
        /// </summary>
        private async Task SaveInvoice()
        {
            if (_isVesselInPurchasingManagement)
            {
                // At least one of goods, freight or packaging must be non-zero; taxes alone are
                // not enough. Example: goods null, freight 0, packaging 0 and Tax1 5 gives the
                // alert.
                if ((Freight == null || Freight == 0) && (GoodsValue == null || GoodsValue == 0) && (Packaging == null || Packaging == 0))
                {
                    VMService.DialogService.Alert("Please enter either Goods Amount or Freight Amount or Packaging Amount.");
                    return;
                }

                SaveInvoiceResponse invoiceResponse = null;
                // Every path after this point calls RemoveIsBusy; in finance mode after a
                // successful save, ShowResult does it.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                // The duplicate check runs again at save time with a new token, because the
                // supplier or reference number may have changed since the last check. If it finds
                // one, it has already alerted the user.
                bool exists = await CheckIfInvoiceAlreadyExists(cancelToken);

                if (!exists)
                {
                    // The supplier comes from the lookup's current selection, or empty strings
                    // when nothing is selected. A missing date becomes now, null amounts become
                    // zero, and finance saves are tagged with the Ship source.
                    var invoiceRequest = new SaveInvoiceRequest
                    {
                        AccountingCompanyId = AccountingCompanyId,
                        OrderNumber = OrderNumber,
                        SupplierReferenceNumber = InvoiceNumber,
                        CurrencyId = SelectedCurrency,
                        SupplierName = (SupplierLookup != null && SupplierLookup.SelectedItem != null &&
                                SupplierLookup.SelectedItem.Entity != null)
                                   ? SupplierLookup.SelectedItem.Entity.CompanyName
                                    : string.Empty,
                        SupplierId = (SupplierLookup != null && SupplierLookup.SelectedItem != null &&
                                SupplierLookup.SelectedItem.Entity != null)
                                    ? SupplierLookup.SelectedItem.Entity.CompanyId
                                    : string.Empty,
                        InvoiceDate = InvoiceDate != null ? InvoiceDate.Value : DateTime.Now,
                        GoodsAmount = GoodsValue ?? default(decimal),
                        FreightAmount = Freight ?? default(decimal),
                        PackagingAmount = Packaging ?? default(decimal),
                        Tax2Amount = Tax1,
                        Tax3Amount = Tax2,
                        Tax4Amount = Tax3,
                        Source = _isFromFinanceModule ? ComparatorSource.Ship : ComparatorSource.Shipsure,
                        IsProformaInv = IsPrformaInv
                    };


                    // Starts true so the save goes ahead when no older details need deleting.
                    bool result = true;

                    //if from Finance ,may be user change Document so first delete the older Comapritor Entties
                    if (_isFromFinanceModule && !string.IsNullOrEmpty(_invoiceVoucher) && !string.IsNullOrEmpty(AccountingCompanyId))
                    {

                        try
                        {
                            result = await VMService.DataService.AccountsServiceCoreAPI
                                    .DeleteInvoiceDetails(
                                        new DeleteInvoiceDetailRequest() { CoyId = AccountingCompanyId, VoucherNumber = _invoiceVoucher }, GetCurrentCancellationToken());

                        }
                        catch (OperationCanceledException)
                        {
                            //Ignore cancelation
                        }
                    }

                    try
                    {

                        if (result)
                        {
                            //Aply A Rate
                            var accCompRateApplicable = await IsAccountingCompanyRateApplicable(new List<string>() { invoiceRequest.AccountingCompanyId }, GetCurrentCancellationToken());
                            // The rate helper never returns null, and any error yields an empty
                            // list. The flag is true only when an entry for this company is marked
                            // applicable.
                            bool isAccRateApplicable = accCompRateApplicable != null && accCompRateApplicable.Any(x => x.IsAccCompanyRateApplicable == true && x.CoyId == invoiceRequest.AccountingCompanyId);
                            invoiceRequest.IsApplicableForAccCompanyRate = isAccRateApplicable;



                            //create invoice
                            if (_journalType == JournalType.CommercialInvoice)
                            {
                                invoiceResponse = await VMService.DataService.AccountsServiceCoreAPI.SaveComparatorInvoice(invoiceRequest, GetCurrentCancellationToken());
                            }
                            else
                            {
                                invoiceResponse = await VMService.DataService.AccountsServiceCoreAPI.SaveCreditNote(invoiceRequest, GetCurrentCancellationToken());
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Could not create invoice.");
                    }



                    // A save counts as successful only when the response carries a non-empty
                    // invoice identifier.
                    if (invoiceResponse != null && !string.IsNullOrEmpty(invoiceResponse.InvoiceIdentifier))
                    {
                        // The upload runs only when a document identifier came back; otherwise the
                        // outcome checks below read this freshly created response.
                        ApiCloudDocumentUploadResponse documentUploadResponse = new ApiCloudDocumentUploadResponse();
                        CreateProgess();
                        if (!string.IsNullOrWhiteSpace(invoiceResponse.InvoiceDocumentIdentifier))
                        {
                            ReleaseCurrentCancelationToken();
                            CancellationToken cancellationToken = CreateCurrentCancelationToken();
                            try
                            {
                                CloudEntityExtensionDetail extDetail = null;
                                // The file's extension, with its dot (for example ".pdf" from
                                // "Inv.PDF"), is compared case-insensitively with each allowed
                                // extension. When none matches, extDetail stays null and no
                                // FileType is sent.
                                if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(UploadInvoiceFileName).Extension.ToLower()))
                                {
                                    extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == Path.GetExtension(UploadInvoiceFileName).ToLower());
                                }

                                // The upload result decides whether the cloud status update below
                                // is sent.
                                documentUploadResponse = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew { CoyId = invoiceRequest.AccountingCompanyId }, invoiceResponse.InvoiceDocumentIdentifier, UploadInvoiceFileName, "Invoice Document", true, extDetail, cancellationToken);
                                result = documentUploadResponse != null && documentUploadResponse.OperationSuccess;

                                if (result)
                                {
                                    //update cloud document status
                                    bool response = false;
                                    // The invoice document is marked as a successful cloud upload
                                    // only after the upload reported success.
                                    CloudStatusForInvoiceDocumentRequest request = new CloudStatusForInvoiceDocumentRequest
                                    {
                                        IndId = invoiceResponse.InvoiceDocumentIdentifier,
                                        CloudStatus = (int)CloudStatus.Success,
                                        FileType = extDetail != null ? extDetail.DetExtension : null
                                    };

                                    response = await VMService.DataService.SSFinanceAPI.UpdateCloudStatusForInvoiceDocument(request, cancellationToken);
                                }
                            }
                            catch (OperationCanceledException)
                            {
                                // On cancellation the message says whether the invoice reached the
                                // invoice header or only the comparator.
                                if (invoiceResponse.IsCreatedInInvoiceHeader)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice created. Document upload failed!");
                                }
                                else
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice created in comparator. Document upload failed!");
                                }
                            }
                        }
                        // The progress indicator is released before the outcome is reported.
                        CleanupProgess();
                        // Finance mode reports through the ShowResult dialog. Otherwise alerts are
                        // shown, and saves that reached the invoice header also announce a Delete
                        // change for comparator entities.
                        if (documentUploadResponse != null && documentUploadResponse.OperationSuccess)
                        {
                            if (_isFromFinanceModule)
                            {
                                ShowResult(invoiceResponse, invoiceRequest, documentUploadResponse.OperationSuccess);
                            }
                            else
                            {
                                if (invoiceResponse.IsCreatedInInvoiceHeader)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice created and document uploaded successfully.");
                                    new InvoiceComparatorViewModel(new InvoiceComparatorEntity(), NavigationContext).RaiseEntityChangeMessage(ChangeTypes.Delete);
                                }

                                else
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice created in comparator and document uploaded successfully.");
                                }
                            }
                        }
                        else
                        {
                            if (_isFromFinanceModule)
                            {
                                ShowResult(invoiceResponse, invoiceRequest, false);
                            }
                            else
                            {
                                if (invoiceResponse.IsCreatedInInvoiceHeader)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice created. Document upload failed!");
                                    new InvoiceComparatorViewModel(new InvoiceComparatorEntity(), NavigationContext).RaiseEntityChangeMessage(ChangeTypes.Delete);
                                }

                                else
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice created in comparator. Document upload failed!");
                                }
                            }
                        }
                        // Announces a Delete change for this order, scoped to the navigation
                        // context id (or an empty id), whenever an invoice was created, whatever
                        // the upload result.
                        Messenger.Default.Send<EntityChangedMessage<PurchorderEntity>>(new EntityChangedMessage<PurchorderEntity>(
                            new PurchorderEntity
                            {
                                CoyId = AccountingCompanyId,
                                OrdOrderNo = OrderNumber
                            }, ChangeTypes.Delete, NavigationContext != null ? NavigationContext.ID : string.Empty));
                        // Outside finance mode the dialog closes here; in finance mode the
                        // ShowResult dialog's callback does this.
                        if (!_isFromFinanceModule)
                        {
                            RemoveIsBusy();
                            ClearIsDirty();
                            CloseAfterSave();
                        }

                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Could not create invoice.");
                        RemoveIsBusy();
                    }
                }
                else
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                VMService.DialogService.Alert("Invoices for selected vessel cannot be processed. Purchasing end date has already passed.");
            }
        }

        /// <summary>
        /// Removes the busy state, then asks whether to add another invoice. Header saves also show
        /// the voucher number. Example: reference "INV-1", voucher "V100" and a successful upload
        /// give "Invoice 'INV-1' created successfully." followed by "Invoice Voucher number :
        /// V100". Either answer clears the dirty flag and closes the dialog.
        /// </summary>
        private void ShowResult(SaveInvoiceResponse invoiceResponse, SaveInvoiceRequest invoiceRequest, bool isDocumentUploadSuccess)
        {
            string message = isDocumentUploadSuccess ? "successfully" : "failed";
            RemoveIsBusy();
            var dialogParams = new DialogParameters
            {
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Content = invoiceResponse.IsCreatedInInvoiceHeader ?
                String.Format(
                "{2} '{0}' created successfully.\n{2} Voucher number : {1}\nSaved in Invoice Header.\nDocument upload {3}.\n\nDo you want to add another invoice?",
                invoiceRequest.SupplierReferenceNumber, invoiceResponse.VoucherNumber, IsCreditNote ? "Credit Note" : "Invoice", message)
                : String.Format(
                "{1} '{0}' created successfully.\n{1} saved in comparator.\nDocument upload {2}. \n\nDo you want to add another invoice?",
                invoiceRequest.SupplierReferenceNumber, IsCreditNote ? "Credit Note" : "Invoice", message),
                Closed = response =>
                {
                    //Create another invoice menu need to be disabled based on response
                    if (response.HasValue && response.Value)
                    {
                        // The answer is sent with the parent navigation context id as the
                        // messenger token, so only receivers registered with that token get it. A
                        // parent context must therefore exist.
                        Messenger.Default.Send(true, NavigationContext.ParentNavigationContext.ID);
                    }
                    else
                    {
                        //Create another invoice order
                        Messenger.Default.Send<bool>(false, NavigationContext.ParentNavigationContext.ID);
                    }
                    ClearIsDirty();
                    CloseAfterSave();
                }
            };
            VMService.DialogService.Confirm(dialogParams);

        }

        /// <summary>
        /// Each part is rounded to two decimals before summing, using Math.Round's default to-even
        /// rule. Example: goods 10.005 becomes 10.00 and freight 2.015 becomes 2.02, giving a total
        /// of 12.02.
        /// </summary>
        private void OnTaxGoodsFreightChange()
        {
            //TaxName2 => Attribute Name :  Attribute Name 1  => Tax1
            //TaxName3 => Attribute Name 2 => Tax2
            //TaxName4 => Attribute Name 3 => Tax3
            TotalAmount = Math.Round((GoodsValue ?? 0), 2) +
                            Math.Round((Freight ?? 0), 2) +
                            Math.Round((Tax1 ?? 0), 2) +
                            Math.Round((Tax2 ?? 0), 2) +
                            Math.Round((Tax3 ?? 0), 2) +
                            Math.Round((Packaging ?? 0), 2);
        }
        public override bool CanClose()
        {
            // Closing is refused while any busy request is still counted.
            return !IsBusy;
        }

        /// <summary>
        /// Clears order-dependent state before a new order loads. Finance mode keeps the reference
        /// number and file from the request. The supplier lookup is cleaned up and dropped so
        /// GetOrderDetails can build a new one.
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

            //Supplier list
            CreateInvoiceOrderDetails = null;
            PurchaseOrderFormattedAccruals = "";

            if (SupplierLookup != null)
            {
                SupplierLookup.Cleanup();
                SupplierLookup = null;
            }
            InvoiceSupplierId = null;
        }
        private void RaiseOrderInvoiceCommandChanges()
        {
            // The commands are raised only if the view has already created them, so no command is
            // built just to be refreshed.
            if (_openFileCommand != null)
            {
                OpenFileCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            // Validation has been changed need to call save execute
            RaiseCommandChanges();
        }
        /// <summary>
        /// Creates at most one indicator; its completion handler releases it again.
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
        /// The handler is detached before the reference is dropped, so a released indicator no
        /// longer calls back into this view model.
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
        /// Each call builds fresh dialog parameters; the user's choice is handled by ConfirmUpload.
        /// </summary>
        private void OpenFile()
        {
            var fileParameters = GetFileDialogParameters();

            VMService.DialogService.OpenFileDialog(fileParameters, ConfirmUpload);
        }


        private FileDialogParameters GetFileDialogParameters()
        {
            // Only single PDF files are offered.
            return new FileDialogParameters(true)
            {
                Filter = "Pdf Files (*.pdf)|*.pdf",
                Title = "Open",
                Multiselect = false

            };
        }
        /// <summary>
        /// Accepts the file only if its extension is valid, it is not in use, and its size is above
        /// 0 and at most 2 MB; otherwise the reason is shown and the name is cleared. Example:
        /// 2,200,000 bytes is about 2.10 MB and is rejected, while 2,097,152 bytes is exactly 2.0
        /// and is accepted.
        /// </summary>
        private void ConfirmUpload(bool? confirm, FileDialogParameters parameters)
        {
            if (confirm == true)
            {
                if (parameters.ValidateSelectedFileForExtension() && parameters.ValidateSelectedFilesForExtension())
                {
                    //close the opened file before saving
                    string fileValidateMessage = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        var fileLength = new FileInfo(parameters.FileName).Length;
                        // Bytes are divided by 1024 twice to give megabytes.
                        var vesselInvoiceSizeInMB = fileLength / 1024.0 / 1024.0;

                        if (vesselInvoiceSizeInMB > 2)
                        {
                            VMService.DialogService.Alert("Select file with size less than 2 MB");
                            UploadInvoiceFileName = "";
                        }
                        else if (vesselInvoiceSizeInMB <= 0)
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
                        VMService.DialogService.Alert(fileValidateMessage);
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
                //for cancel case vewi doc file previously selected must displayed 
                UploadInvoiceFileName = (_isFromFinanceModule && !string.IsNullOrEmpty(_invoiceVoucher)) ? UploadInvoiceFileName : "";
            }
        }

        /// <summary>
        /// A document rejected in the preview is not uploaded, so the file name is cleared.
        /// </summary>
        private void RejectDocumentAction()
        {
            UploadInvoiceFileName = string.Empty;
        }

        /// <summary>
        /// Opens a preview of the chosen file without allowing more files; rejecting it in the
        /// preview clears the file name through RejectDocumentAction.
        /// </summary>
        private void OnInvoiceFileNameChanged()
        {
            var documentPreviewRequest = new DocumentPreviewRequest
            {
                Files = new List<string> { UploadInvoiceFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = RejectDocumentAction
            };
            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext,
                documentPreviewRequest);
        }

        public bool CanShowBankDetail()
        {
            // The bank name is set only by a lookup selection, so a supplier id alone does not
            // enable the command.
            return !String.IsNullOrEmpty(_invoiceSupplierId) && !String.IsNullOrEmpty(_bankSupplierName);
        }
        public void ShowBankDetail()
        {
            // Passes the selected supplier's id and name to the bank detail view.
            VMService.ModuleNavigationService.Common.NavigateBankDetailView(NavigationContext, _invoiceSupplierId, _bankSupplierName);
        }
        /// <summary>
        /// Gets and set the Allowed Extension
        /// </summary>
        /// <returns></returns>
        private async Task GetAllowedExtension()
        {
            // Creates a token without releasing the current one. The system identifier is passed
            // as given. On cancellation the list keeps its previous value, which is null on the
            // first load, so no extension detail is matched.
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension(
                            "SYST00000001",
                            null, token);


            }
            catch (OperationCanceledException)
            {
                //Ignore cancelation
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns true if applicable also get the applied name for accounting company rate
        /// </summary>
        /// <param name="coyIds"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task<List<AccCompanyApplicableRateRes>> IsAccountingCompanyRateApplicable(List<string> coyIds, System.Threading.CancellationToken cancellationToken)
        {
            // Duplicate ids are removed before the call. Example: ["A", "A"] sends one id. Any
            // exception is swallowed and an empty list returned, so callers never get null.
            List<AccCompanyApplicableRateRes> result = null;
            try
            {
                if (coyIds != null && coyIds.Any())
                {
                    //Remove duplication
                    result = await VMService.DataService.AccountsServiceCoreAPI.IsAccountingCompanyRateApplicable(coyIds.Distinct().ToList(), cancellationToken);
                }
            }
            catch (Exception)
            {
                //Ignore
            }
            var preResponse = result ?? new List<AccCompanyApplicableRateRes>();
            return preResponse;
        }
        public override void Cleanup()
        {
            // Releases the progress indicator, order details, currencies, commands, supplier
            // lookup and extension list before the base cleanup.
            CleanupProgess();
            if (ProgressIndicator != null)
            {
                ProgressIndicator = null;
            }

            if (CreateInvoiceOrderDetails != null)
            {
                CreateInvoiceOrderDetails = null;
            }
            if (CurrencyList != null)
            {
                CurrencyList.Clear();
                CurrencyList = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (_openFileCommand != null)
            {
                _openFileCommand = null;
            }

            if (SupplierLookup != null)
            {
                SupplierLookup.Cleanup();
                SupplierLookup = null;
            }

            if (_displayBankDetailCommand != null)
                _displayBankDetailCommand = null;


            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails = null;
            }
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Replaced as a whole by Initialise and GetOrderDetails and set to null by Reset; readers
        /// must allow for null.
        /// </summary>
        public RelatedCompanyLookupControlViewModel SupplierLookup
        {
            get { return _supplierLookup; }
            set
            {
                _supplierLookup = value;
                RaisePropertyChanged(() => SupplierLookup);
            }
        }

        /// <summary>
        /// Read by the supplier validation rule, the duplicate check and the payment-terms lookup.
        /// </summary>
        public string InvoiceSupplierId
        {
            get { return _invoiceSupplierId; }
            set
            {
                _invoiceSupplierId = value;
                RaisePropertyChanged(() => InvoiceSupplierId);
            }
        }

        public int? CreditDays
        {
            get { return _creditDays; }
            set
            {
                _creditDays = value;
                RaisePropertyChanged(() => CreditDays);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        public string SupplierName
        {
            get { return _supplierName; }
            set
            {
                _supplierName = value;
                RaisePropertyChanged(() => SupplierName);
            }
        }

        public decimal? GoodsValue
        {
            get { return _goodsValue; }
            set
            {
                _goodsValue = value;
                RaisePropertyChanged(() => GoodsValue);
            }
        }

        public decimal? Freight
        {
            get { return _freight; }
            set
            {
                _freight = value;
                RaisePropertyChanged(() => Freight);
            }
        }

        public decimal? Tax1
        {
            get { return _tax1; }
            set
            {
                _tax1 = value;
                RaisePropertyChanged(() => Tax1);
            }
        }

        public decimal? Tax2
        {
            get { return _tax2; }
            set
            {
                _tax2 = value;
                RaisePropertyChanged(() => Tax2);
            }
        }

        public decimal? Tax3
        {
            get { return _tax3; }
            set
            {
                _tax3 = value;
                RaisePropertyChanged(() => Tax3);
            }
        }

        /// <summary>
        /// Written by OnTaxGoodsFreightChange as the sum of the rounded amount parts.
        /// </summary>
        public decimal? TotalAmount
        {
            get { return _totalAmount; }
            set
            {
                _totalAmount = value;
                RaisePropertyChanged(() => TotalAmount);
            }
        }

        public DateTime? InvoiceDate
        {
            get { return _invoiceDate; }
            set
            {
                _invoiceDate = value;
                RaisePropertyChanged(() => InvoiceDate);
            }
        }

        public bool IsInvoiceForSelectedOrder
        {
            get { return _isInvoiceForSelectedOrder; }
            set
            {
                _isInvoiceForSelectedOrder = value;
                RaisePropertyChanged(() => IsInvoiceForSelectedOrder);
            }
        }

        public bool IsFreightOrder
        {
            get { return _isFreightOrder; }
            set
            {
                _isFreightOrder = value;
                RaisePropertyChanged(() => IsFreightOrder);
            }
        }

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set
            {
                _accountingCompanyId = value;
                RaisePropertyChanged(() => AccountingCompanyId);
            }
        }

        public string OrderNumber
        {
            get { return _orderNumber; }
            set
            {
                _orderNumber = value;
                RaisePropertyChanged(() => OrderNumber);
            }
        }

        public string InvoiceNumber
        {
            get { return _invoiceNumber; }
            set
            {
                _invoiceNumber = value;
                RaisePropertyChanged(() => InvoiceNumber);
            }
        }

        /// <summary>
        /// Must be a non-blank path for validation to pass; it is the file that Save checks and
        /// that SaveInvoice uploads.
        /// </summary>
        public string UploadInvoiceFileName
        {
            get { return _uploadInvoiceFileName; }
            set
            {
                _uploadInvoiceFileName = value;
                RaisePropertyChanged(() => UploadInvoiceFileName);
            }
        }

        public string PurchaseOrderFormattedAccruals
        {
            get { return _purchaseOrderFormattedAccruals; }
            set
            {
                _purchaseOrderFormattedAccruals = value;
                RaisePropertyChanged(() => PurchaseOrderFormattedAccruals);
            }
        }

        public bool IsTaxesApplicable
        {
            get { return _isTaxesApplicable; }
            set
            {
                _isTaxesApplicable = value;
                RaisePropertyChanged(() => IsTaxesApplicable);
            }
        }

        public List<string> CurrencyList
        {
            get { return _currencyList; }
            set
            {
                _currencyList = value;
                RaisePropertyChanged(() => CurrencyList);
            }
        }

        public string SelectedCurrency
        {
            get { return _selectedCurrency; }
            set
            {
                _selectedCurrency = value;
                RaisePropertyChanged(() => SelectedCurrency);
            }
        }

        /// <summary>
        /// Setting this does not update JournalType; InvoiceTypeToggled recomputes it.
        /// </summary>
        public bool IsCreditNote
        {
            get { return _isCreditNote; }
            set
            {
                _isCreditNote = value;
                RaisePropertyChanged(() => IsCreditNote);
            }
        }

        /// <summary>
        /// Decides which duplicate check and which save service call are used.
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

        public ProgressIndicator ProgressIndicator
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => ProgressIndicator);
            }
        }

        /// <summary>
        /// Releases the indicator when it reports completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        public CreateInvoiceOrderDetails CreateInvoiceOrderDetails
        {
            get { return _createInvoiceOrderDetails; }
            set
            {
                _createInvoiceOrderDetails = value;
                RaisePropertyChanged(() => CreateInvoiceOrderDetails);
            }
        }

        private bool CanSave()
        {
            // Save is allowed only when a navigation context exists and reports unsaved changes.
            return NavigationContext != null && NavigationContext.IsDirty;
        }
    }
}

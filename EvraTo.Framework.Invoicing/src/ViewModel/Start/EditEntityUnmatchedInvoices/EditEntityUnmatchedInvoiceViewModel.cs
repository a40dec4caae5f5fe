/*
 * Loads an unmatched purchase invoice for editing, lets the user match it to order lines, and
 * saves the changes. It also replaces or appends the invoice's PDF and uploads it. RefreshAsync
 * loads the invoice header first, because four parallel calls read its company id and order
 * number; it then builds the order-line collection and the supplier lookup. Attached files come
 * back through a Messenger registration to MergeDocument, which merges them into one PDF and
 * stores its path in UploadInvoiceFileName. Save validates, posts the update, then uploads the
 * document along one of two paths chosen by the response, broadcasts refresh messages and closes.
 * Most commands read InvoiceDetails, OrderLines and _orderDetails, so they need RefreshAsync to
 * have completed first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Spire.Pdf;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Invoicing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EditEntityUnmatchedInvoices
{
    public class EditEntityUnmatchedInvoiceViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Allowed-extension list fetched by GetAllowedExtension and used to pick the extension
        /// detail for uploads. Being static, it is shared by every instance of this view model, and
        /// Cleanup on any instance clears and nulls it for all of them.
        /// </summary>
        private static List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        /// <summary>
        /// Extension list for the header-or-comparator upload path;
        /// UploadDocumentForHeaderOrComparator refills it from one of two ids, chosen by the save
        /// response. It is static like the field above, so Cleanup clears it for every instance.
        /// </summary>
        private static List<CloudEntityExtensionDetail> _headerCloudEntityExtensionDetails;
        /// <summary>
        /// Identifier returned by GetChartHeaderForAccCompany; passed to the order-line collection
        /// and the tax/delivery dialog. It stays null when the company id or order number is blank,
        /// or when the lookup returns nothing.
        /// </summary>
        private string _chhId;
        /// <summary>
        /// Local files to merge, each stored with Identifier as the full path and Description as
        /// the name without extension. MergeDocument replaces its contents, and rejecting a
        /// document resets it to just the downloaded original, if one exists.
        /// </summary>
        private List<Lookup> _documentPath;
        /// <summary>
        /// Extra attachments that OpenFileAsync adds only when the document dialog is opened as a
        /// drop.
        /// </summary>
        private List<Lookup> _draggedFiles;
        /// <summary>
        /// Local path of the existing invoice document downloaded by GetDocumentPath. It is used to
        /// put the original back into _documentPath after a rejected or failed merge.
        /// </summary>
        private string _oldFilePath;
        /// <summary>
        /// Set once the user has answered the append prompt in OpenFileWithDrag, so the prompt is
        /// not shown again for this instance.
        /// </summary>
        private bool _isDocumentDecisiionMade;
        /// <summary>
        /// Invoice id taken from the "InvoiceId" parameter. It is used to load the header, as UmiId
        /// in the save request, as the upload target for unmatched invoices, and as the argument to
        /// RefreshTab.
        /// </summary>
        private string _umiId;
        /// <summary>
        /// Callback taken from the "ActionToBePerformed" parameter; it is called with _umiId after
        /// a successful save.
        /// </summary>
        private Action<string> RefreshTab;
        private int? _paymentTerms;
        private CompanyLookupControlViewModel _supplierLookup;
        private List<string> _currencyList;
        private EditEntityComparatorInvoiceDetailViewModel _invoiceDetails;
        private EntityPOInvoiceOrderLineEditableCollection _orderLines;
        private EntityOrderHeaderDetail _orderDetails;
        /// <summary>
        /// EttId of the loaded invoice entity. It serves as the fallback value of
        /// UploadInvoiceFileName and as the base name of the downloaded original PDF.
        /// </summary>
        private string _invoiceOldFileName;
        /// <summary>
        /// Local path of a newly merged document. When it is blank, the UploadInvoiceFileName
        /// getter falls back to _invoiceOldFileName.
        /// </summary>
        private string _uploadInvoiceFileName;
        private ProgressIndicator _progress;
        private bool _isTaxOrDeliveryVisible;
        /// <summary>
        /// True when there is nothing to compare or when the selected lines' invoiced total equals
        /// the header total; set by MatchHeaderAndOrderLinesAmount.
        /// </summary>
        private bool _isHeaderAndLineAmountMatch;
        private bool _isNavigateVoucher;
        private bool _isOrderTypeStock;
        private RelayCommand _saveCommand;
        private RelayCommand _addTaxCommand;
        private RelayCommand _addDeliveryCommand;
        private RelayCommand<int> _removeCommand;
        private RelayCommand _openFileCommand;
        private RelayCommand<string> _navigateVoucherCommand;

        #endregion Private Members

        #region Public Properties
        /// <summary>
        /// Credit days for the invoice. Loaded from the invoice details, then replaced by
        /// GetCompanyPaymentTermsByCompanyId whenever a supplier is chosen, and cleared when the
        /// supplier is cleared.
        /// </summary>
        public int? PaymentTerms
        {
            get { return _paymentTerms; }
            set { Set(() => PaymentTerms, ref _paymentTerms, value); }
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

        public EditEntityComparatorInvoiceDetailViewModel InvoiceDetails
        {
            get { return _invoiceDetails; }
            set { Set(() => InvoiceDetails, ref _invoiceDetails, value); }
        }

        public EntityPOInvoiceOrderLineEditableCollection OrderLines
        {
            get { return _orderLines; }
            set { Set(() => OrderLines, ref _orderLines, value); }
        }

        /// <summary>
        ///   Gets or sets the Upload Invoice FileName.
        /// </summary>
        /// <value>
        ///   The Upload Invoice FileName.
        /// </value>
        public String UploadInvoiceFileName
        {
            get
            {
                // The fallback keeps the original document visible. For example, with
                // _uploadInvoiceFileName set to "" and _invoiceOldFileName set to "E1", the getter
                // returns "E1". This means RejectDocumentAction's empty assignment shows the
                // original again rather than leaving the field blank.
                return !string.IsNullOrWhiteSpace(_uploadInvoiceFileName) ? _uploadInvoiceFileName : _invoiceOldFileName;
            }
            set
            {
                // Set returns true only when the value actually changes, so a repeated assignment
                // does not reopen the preview, mark the view dirty or re-evaluate commands. Only a
                // non-blank new value opens the document preview; clearing the value does not.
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

        public ProgressIndicator ProgressIndicator
        {
            get { return _progress; }
            set { Set(() => ProgressIndicator, ref _progress, value); }
        }

        public Boolean IsTaxOrDeliveryVisible
        {
            get { return _isTaxOrDeliveryVisible; }
            set { Set(() => IsTaxOrDeliveryVisible, ref _isTaxOrDeliveryVisible, value); }
        }

        public Boolean IsMatchAllItemsVisible
        {
            get
            {
                // Recomputed on every read from a module security-key permission, and it also
                // requires at least one order line. OnOrderLineRefreshComplete raises its change
                // notification once the lines have loaded.
                return VMService.ModuleService.GetSecurityKey(null, "E041CD23-87F4-4C41-926A-3C6A90CE0F3D").Permission &&
                       OrderLines != null && OrderLines.Any();
            }
        }

        public Boolean IsHeaderAndLineAmountMatch
        {
            get { return _isHeaderAndLineAmountMatch; }
            set { Set(() => IsHeaderAndLineAmountMatch, ref _isHeaderAndLineAmountMatch, value); }
        }

        public Boolean IsNavigateVoucher
        {
            get { return _isNavigateVoucher; }
            set { Set(() => IsNavigateVoucher, ref _isNavigateVoucher, value); }
        }

        public Boolean IsOrderTypeStock
        {
            get { return _isOrderTypeStock; }
            set { Set(() => IsOrderTypeStock, ref _isOrderTypeStock, value); }
        }

        public RelayCommand SaveCommand
        {
            // Created lazily with CanSave as its guard; RaiseCommandChanges re-evaluates it after
            // edits, selection changes and dirty-state changes.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(async () => await Save(), CanSave)); }
        }

        public RelayCommand AddTaxCommand
        {
            // Has no CanExecute guard, so the command stays enabled even when there are no order
            // lines.
            get { return _addTaxCommand ?? (_addTaxCommand = new RelayCommand(AddTax)); }
        }

        public RelayCommand AddDeliveryCommand
        {
            // CanAddDelivery disables this command once a delivery line exists, so only one
            // delivery line can be added through it.
            get { return _addDeliveryCommand ?? (_addDeliveryCommand = new RelayCommand(AddDelivery, CanAddDelivery)); }
        }

        public RelayCommand<int> RemoveCommand
        {
            // The command parameter is the LineNumber of the row to remove.
            get { return _removeCommand ?? (_removeCommand = new RelayCommand<int>(Remove)); }
        }

        public RelayCommand OpenFileCommand
        {
            get { return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile)); }
        }

        public RelayCommand<string> NavigateVoucherCommand
        {
            // The command parameter is the voucher id passed on to NavigateToVoucher.
            get { return _navigateVoucherCommand ?? (_navigateVoucherCommand = new RelayCommand<string>(NavigateToVoucher)); }
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Registers for List&lt;Lookup&gt; messages on a token built from this instance's ID, the
        /// same ID that OpenFileAsync passes as "ParentId". The registration is removed again in
        /// Cleanup.
        /// </summary>
        public EditEntityUnmatchedInvoiceViewModel()
            : base("Edit Unmatch Invoice", "Edit Unmatch Invoice")
        {
            Messenger.Default.Register<List<Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);
            AddValidationRules();
        }

        #endregion Constructor

        protected override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// Parameters that are missing keep their previous values, so a refresh without a
        /// dictionary reloads the same invoice. The header must load before the WhenAll group
        /// because those calls read InvoiceDetails.AccountingCompanyId and OrderNumber.
        /// InitialiseOrderDetails runs after the group because it needs _orderDetails and _chhId.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                if (parameters.ContainsKey("InvoiceId"))
                {
                    _umiId = parameters["InvoiceId"] as string;
                }
                if (parameters.ContainsKey("ActionToBePerformed"))
                {
                    RefreshTab = parameters["ActionToBePerformed"] as Action<string>;
                }
            }

            // A single token is shared by every load in this refresh.
            var token = GetCurrentCancellationToken();

            if (!string.IsNullOrWhiteSpace(_umiId))
            {
                await GetInvoiceHeaderDetailsAsync(_umiId, token);

                await Task.WhenAll(GetCoyChhIdAsync(token), GetOrderDetails(token), GetModuleRights(token),
                    GetAllowedExtension(token)
                    );

                InitialiseOrderDetails();
            }

            // Limits the supplier lookup to companies of the InvoicingSupplier type.
            CompanyLookupParameters filter = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum>
                {
                    CompanyTypeEnum.InvoicingSupplier
                }
            };
            InitialiseSupplierLookup(filter);

            // Computed only here from the line count at this moment; no other code in this class
            // recomputes it when lines are added or removed.
            IsTaxOrDeliveryVisible = OrderLines.Count > 0;
        }

        /// <summary>
        /// Only the save and delivery commands have CanExecute guards. Both are created lazily,
        /// hence the null checks before raising.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_addDeliveryCommand != null)
            {
                _addDeliveryCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Private Methods
        /// <summary>
        /// Stores the result in the shared static list. A cancellation is swallowed and leaves the
        /// previous list in place, and the busy counter is always lowered in finally.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000176", null, token);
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
        /// A cancellation leaves details null, in which case InvoiceDetails and the other fields
        /// keep their previous values. On success the wrapper's PropertyChanged is hooked, so every
        /// header edit re-evaluates commands and the header-to-lines amount match.
        /// </summary>
        private async Task GetInvoiceHeaderDetailsAsync(string umiId, CancellationToken token)
        {
            EditEntityComparatorInvoiceDetail details = null;
            AddIsBusy();
            try
            {
                details = await VMService.DataService.PurchasingDataserviceAPI.GetEntityUnmatchedDetailForEdit(umiId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (details != null)
            {
                InvoiceDetails = new EditEntityComparatorInvoiceDetailViewModel(details, NavigationContext);
                InvoiceDetails.PropertyChanged += InvoiceDetails_PropertyChanged;
                _invoiceOldFileName = InvoiceDetails.Entity.EttId;
                PaymentTerms = InvoiceDetails.PaymentTerms;
                // The getter falls back to _invoiceOldFileName, which has just changed, so the
                // binding must be told to re-read it.
                RaisePropertyChanged(() => UploadInvoiceFileName);
            }
        }

        private void InvoiceDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
            MatchHeaderAndOrderLinesAmount();
        }

        /// <summary>
        /// Runs only when both the company id and the order number are present; otherwise _chhId
        /// keeps whatever value it already had.
        /// </summary>
        private async Task GetCoyChhIdAsync(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(InvoiceDetails.AccountingCompanyId) && !string.IsNullOrWhiteSpace(InvoiceDetails.OrderNumber))
            {
                AddIsBusy();
                try
                {
                    Lookup details = await VMService.DataService.AccountsServiceCoreAPI
                        .GetChartHeaderForAccCompany(new GetChartHeaderForAccCompanyRequest
                        { AccountingCompanyId = InvoiceDetails.AccountingCompanyId }, token);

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
        }

        /// <summary>
        /// Uses the same guard as GetCoyChhIdAsync. If either value is blank, or the call is
        /// cancelled, _orderDetails is not assigned.
        /// </summary>
        private async Task GetOrderDetails(CancellationToken token)
        {
            var cancelToken = GetCurrentCancellationToken();

            if (!string.IsNullOrWhiteSpace(InvoiceDetails.AccountingCompanyId) && !string.IsNullOrWhiteSpace(InvoiceDetails.OrderNumber))
            {
                AddIsBusy();
                try
                {
                    _orderDetails = await VMService.DataService.PurchasingDataserviceAPI
                        .GetEntityOrderHeaderDetail(new GetEntityOrderHeaderDetailRequest
                        {
                            AccountingCompanyId = InvoiceDetails.AccountingCompanyId,
                            OrderNumber = InvoiceDetails.OrderNumber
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
        }

        private void InitialiseOrderDetails()
        {
            // The stock flag compares the order's type key with the key of
            // EntityPurchaseOrderType.Stock.
            IsOrderTypeStock = _orderDetails.PatIdOrderType == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.Stock);

            // The collection receives two callbacks: SelectedOrderLinesChanged for selection
            // changes and OnOrderLineRefreshComplete for when loading ends. Refresh then loads the
            // lines.
            OrderLines = new EntityPOInvoiceOrderLineEditableCollection(NavigationContext,
                    InvoiceDetails.AccountingCompanyId, InvoiceDetails.OrderNumber, _chhId, SelectedOrderLinesChanged,
                    _orderDetails.PatIdOrderType, OnOrderLineRefreshComplete,
                    InvoiceDetails.CoyCurrency, InvoiceDetails.Currency, InvoiceDetails.CustomerCmpId);
            OrderLines.Refresh();
        }

        /// <summary>
        /// The header's order-line total counts every selected line plus every non-Order line, so
        /// tax and delivery lines always count. It is null when no line qualifies. For example, a
        /// selected order line of 100, an unselected order line of 50 and a tax line of 10 give
        /// 110.
        /// </summary>
        private void SelectedOrderLinesChanged()
        {
            RaiseCommandChanges();

            if (InvoiceDetails != null)
            {
                InvoiceDetails.TotalOrderLinesAmount = !OrderLines.Any(x => x.IsSelected || x.POAccType != EnumsHelper.GetKeyValue(InvoicePOAccountType.Order)) ? null :
                    OrderLines.Where(x => x.IsSelected || x.POAccType != EnumsHelper.GetKeyValue(InvoicePOAccountType.Order)).Sum(x => x.TotalAmountInoviced);
            }

            MatchHeaderAndOrderLinesAmount();
        }

        /// <summary>
        /// When the invoice already has a supplier, that supplier is put into the filter as the
        /// preselected item. If the lookup then reports a selection, it is replaced with a fresh
        /// item built from the invoice's own supplier id and name.
        /// </summary>
        private void InitialiseSupplierLookup(CompanyLookupParameters filter)
        {
            if (InvoiceDetails != null && !string.IsNullOrWhiteSpace(InvoiceDetails.InvoiceSupplierId))
            {
                filter.SelectedItem = new CompanySearchResponse
                {
                    CompanyId = InvoiceDetails.InvoiceSupplierId,
                    CompanyName = InvoiceDetails.InvoiceSupplierName
                };
            }
            SupplierLookup = new CompanyLookupControlViewModel(NavigationContext, filter, OnSelectedCompanyChange, false);

            if (SupplierLookup != null)
            {
                if (SupplierLookup.SelectedItem != null)
                {
                    if (!string.IsNullOrEmpty(InvoiceDetails.InvoiceSupplierId) && !string.IsNullOrEmpty(InvoiceDetails.InvoiceSupplierName))
                    {
                        SupplierLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>
                        (new CompanySearchResponse() { CompanyId = InvoiceDetails.InvoiceSupplierId, CompanyName = InvoiceDetails.InvoiceSupplierName });
                    }
                }
            }
        }

        /// <summary>
        /// The supplier id is stored before the lookups start because
        /// GetCompanyPaymentTermsByCompanyId reads it from InvoiceDetails. The current token is
        /// replaced with a fresh one for the new lookups. The task is not awaited, so this method
        /// returns before the currency and payment-term results arrive.
        /// </summary>
        private void OnSelectedCompanyChange(BaseScrollItem<CompanySearchResponse> supplier)
        {
            var cancelToken = GetCurrentCancellationToken();           

            if (supplier != null && supplier.Entity != null)
            {
                InvoiceDetails.InvoiceSupplierId = supplier.Entity.CompanyId;

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                Task t1 = Task.WhenAll(GetInvoiceSupplierCurrency(supplier.Entity, token), GetCompanyPaymentTermsByCompanyId(token));
            }
            else
            {
                InvoiceDetails.InvoiceSupplierId = null;
                PaymentTerms = null;
            }
        }

        /// <summary>
        /// The supplier is rejected only when its currency list is non-empty and lacks the invoice
        /// currency. In that case the lookup selection and the payment terms are cleared and an
        /// error is shown. A null or empty list, including one left null by cancellation, leaves
        /// the selection unchanged.
        /// </summary>
        private async Task GetInvoiceSupplierCurrency(CompanySearchResponse supplier, CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(supplier.CompanyId))
            {
                List<CmpCurrDetail> currencyList = null;
                AddIsBusy();
                try
                {
                    currencyList = await VMService.DataService.AccountsServiceCoreAPI
                        .GetCurrencyListForSupplier(new List<string> { supplier.CompanyId }, cancelToken);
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
                    if (InvoiceDetails != null && !currencyList.Any(x => x.CurId == InvoiceDetails.Currency))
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
                        InvoiceDetails.InvoiceSupplierId = supplier.CompanyId;
                    }
                }
            }
        }

        /// <summary>
        /// Credit days are taken only when LocationCode is "GLAS" or null; any other location, or
        /// no record at all, falls through to a default of 15. For example, a record with
        /// LocationCode "X" and 30 credit days gives 15.
        /// </summary>
        private async Task GetCompanyPaymentTermsByCompanyId(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                CompanyPaymentTerms companyPaymentTerm = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyPaymentTermsByCompanyId(InvoiceDetails.InvoiceSupplierId, cancelToken);
                PaymentTerms = companyPaymentTerm != null && (companyPaymentTerm.LocationCode == "GLAS" || companyPaymentTerm.LocationCode == null)
                    ? companyPaymentTerm.CreditDays
                    : null;
                PaymentTerms = PaymentTerms == null ? PaymentTerms = 15 : PaymentTerms;
            }
            catch (OperationCanceledException)
            {
            }
            // In a finally block, so a failure other than cancellation still lowers the busy
            // counter.
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// True when the collection exists and holds at least one line.
        /// </summary>
        private Boolean CanAddTax()
        {
            return OrderLines != null && OrderLines.Any();
        }

        private void AddTax()
        {
            NavigateTaxDeliveryDialogView(InvoicePOAccountType.Tax);
        }

        private void AddDelivery()
        {
            NavigateTaxDeliveryDialogView(InvoicePOAccountType.Delivery);
        }

        private bool CanAddDelivery()
        {
            return OrderLines != null && OrderLines.Any() && !OrderLines.Any(x => x.POAccType == EnumsHelper.GetKeyValue(InvoicePOAccountType.Delivery));
        }

        /// <summary>
        /// The dialog receives the invoice's company, currencies, order type and _chhId, together
        /// with TaxOrDeliveryLineAdded as the callback that returns the new line.
        /// </summary>
        private void NavigateTaxDeliveryDialogView(InvoicePOAccountType accountType)
        {
            Dictionary<string, object> args = new Dictionary<string, object>
            {
                { "InvoicedCoyId", InvoiceDetails.AccountingCompanyId },
                { "AccountType", accountType },
                { "CharterId", _chhId },
                { "ActionToBePerformed", new Action<EntityPOInvoiceOrderLineDetailViewModel>(TaxOrDeliveryLineAdded) },
                { "OrderType", _orderDetails.PatIdOrderType },
                { "CurrencyId", InvoiceDetails.Currency },
                { "BaseCurrency", InvoiceDetails.CoyCurrency }
            };

            VMService.ModuleNavigationService.Common.NavigateAddInvoiceOrderLineTaxDeliveryDialogView(
                NavigationContext, args);
        }

        private void TaxOrDeliveryLineAdded(EntityPOInvoiceOrderLineDetailViewModel taxDeliveryLine)
        {
            if (taxDeliveryLine != null)
            {
                taxDeliveryLine.LineNumber = OrderLines.Max(x => x.LineNumber) + 1;
                taxDeliveryLine.IsFullyInvoiced = false;
                taxDeliveryLine.PropertyChanged += TaxDeliveryLine_PropertyChanged;
                taxDeliveryLine.IsFromPopup = false;
                OrderLines.Add(taxDeliveryLine);
            }
            if (OrderLines != null)
            {
                OrderLines.CalculateFooterAmounts();
            }
            RaiseCommandChanges();

            SelectedOrderLinesChanged();
        }

        /// <summary>
        /// Handles edits made to tax and delivery lines added through the dialog, keeping the
        /// footers, command states and amount match current.
        /// </summary>
        private void TaxDeliveryLine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (OrderLines != null)
            {
                OrderLines.CalculateFooterAmounts();
            }
            RaiseCommandChanges();

            MatchHeaderAndOrderLinesAmount();
        }

        /// <summary>
        /// Lines are matched by LineNumber, cleaned up, removed, and then the footers are
        /// recomputed. RaiseCommandChanges re-enables AddDelivery once a delivery line is gone.
        /// </summary>
        private void Remove(int lineNumber)
        {
            if (OrderLines != null && OrderLines.Any())
            {
                var lineToRemove = OrderLines.FirstOrDefault(x => x.LineNumber == lineNumber);
                lineToRemove.Cleanup();
                OrderLines.Remove(lineToRemove);
            }
            RaiseCommandChanges();

            if (OrderLines != null)
            {
                OrderLines.CalculateFooterAmounts();
            }
        }

        private void OpenFile()
        {
            OpenFileWithDrag(false);
        }

        /// <summary>
        /// The append prompt appears only while the shown file is still the original document id,
        /// no original has been downloaded yet, and the question has not been answered before.
        /// "Yes" downloads the original and includes it in the attachments; "No", like every other
        /// path, opens the dialog without fetching it.
        /// </summary>
        private void OpenFileWithDrag(bool isDrag)
        {
            if (InvoiceDetails != null && !string.IsNullOrWhiteSpace(InvoiceDetails.EttId) && string.Equals(UploadInvoiceFileName, InvoiceDetails.EttId)
                && string.IsNullOrWhiteSpace(_oldFilePath) && !_isDocumentDecisiionMade)
            {
                DialogParameters parameters = new DialogParameters
                {
                    Content = "Do you want to append to the existing document?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        Task t1 = OpenFileAsync(value.GetValueOrDefault(), isDrag);
                        _isDocumentDecisiionMade = true;
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }
            else
            {
                Task t1 = OpenFileAsync(false, isDrag);
            }
        }

        /// <summary>
        /// Builds the attachment list from copies of _documentPath and then, for a drop, the
        /// dragged files, so the dialog never receives the stored Lookup objects. When
        /// isFetchDocument is true, the downloaded original is first added to _documentPath, so it
        /// stays there for later openings too.
        /// </summary>
        private async Task OpenFileAsync(bool isFetchDocument, bool isDrop)
        {
            if (_documentPath == null)
            {
                _documentPath = new List<Lookup>();
            }

            if (isFetchDocument)
            {
                await GetDocumentPath(UploadInvoiceFileName);
                if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                {
                    if (_documentPath == null)
                    {
                        _documentPath = new List<Lookup>();
                    }
                    _documentPath.Add(new Lookup
                    {
                        Description = Path.GetFileNameWithoutExtension(_oldFilePath),
                        Identifier = _oldFilePath
                    });
                }
            }

            List<Lookup> filesToUpload = new List<Lookup>();
            if (_documentPath != null && _documentPath.Any())
            {
                filesToUpload.AddRange(_documentPath.Select(x => new Lookup() { Identifier = x.Identifier, Description = x.Description }));
            }

            if (isDrop && _draggedFiles != null && _draggedFiles.Any())
            {
                filesToUpload.AddRange(_draggedFiles.Select(x => new Lookup() { Identifier = x.Identifier, Description = x.Description }));
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Attachments", filesToUpload);
            parameters.Add("ParentId", ID); ;
            parameters.Add("IsDrop", isDrop);
            parameters.Add("IsOpenPreviousSelectedLocation", true);
            parameters.Add("CloudDocExtensions", _cloudEntityExtensionDetails);
            VMService.ModuleNavigationService.Invoicing.NavigateEntityAddNonPoDocument(NavigationContext, parameters);
        }

        /// <summary>
        /// Downloads the existing document into the user's application-data folder as the original
        /// id plus ".pdf", without showing or opening it. The returned path goes into _oldFilePath,
        /// or null when the download returns nothing.
        /// </summary>
        private async Task GetDocumentPath(string uploadInvoiceFileName)
        {
            if (!string.IsNullOrWhiteSpace(InvoiceDetails.EttId))
            {
                AddIsBusy();
                try
                {
                    var path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
                    {
                        EttId = InvoiceDetails.EttId,
                        EtxId = "GLAS00000153"
                    }, new CustomQueueRequest()
                    {
                        HideDownloadedDocumentOnUI = true,
                        OpenDownloadedFile = false,
                        FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _invoiceOldFileName + ".pdf")
                    }, GetCurrentCancellationToken());

                    CustomQueueRequest customQueueRequest = new CustomQueueRequest
                    {
                        HideDownloadedDocumentOnUI = true,
                        FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _invoiceOldFileName + ".pdf")
                    };

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        _oldFilePath = path;
                    }
                    else
                    {
                        _oldFilePath = null;
                    }
                }
                catch (OperationCanceledException) { }
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Shows the newly set file in a preview that cannot add files. Cancelling the preview
        /// calls RejectDocumentAction.
        /// </summary>
        private void OnInvoiceFileNameChanged()
        {
            DocumentPreviewRequest documentPreviewRequest = new DocumentPreviewRequest
            {
                Files = new List<string> { UploadInvoiceFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = new Action(RejectDocumentAction),
            };
            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, documentPreviewRequest);
        }

        /// <summary>
        /// Setting an empty string counts as a change, so the view is marked dirty, but because the
        /// value is blank no new preview opens. If _documentPath held files, it is reduced to just
        /// the downloaded original, so the next merge starts from that file.
        /// </summary>
        private void RejectDocumentAction()
        {
            UploadInvoiceFileName = String.Empty;

            if (_documentPath != null && _documentPath.Any())
            {
                _documentPath.Clear();
                if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                {
                    _documentPath.Add(new Lookup
                    {
                        Description = Path.GetFileNameWithoutExtension(_oldFilePath),
                        Identifier = _oldFilePath
                    });
                }
            }
        }

        /// <summary>
        /// Message handler, async void, for the files chosen in the document dialog. The selection
        /// always replaces _documentPath, so an empty or null selection just empties it and stops.
        /// Merging and file work run on a background thread to keep the UI responsive.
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

            if (selectedItems != null && selectedItems.Any())
            {
                _documentPath.AddRange(selectedItems.Select(x => new Lookup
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
                    await Task.Run(() =>
                    {
                        var appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        try
                        {
                            // Deletes the previous merged file before writing a new one. A failure
                            // to delete is ignored so that the merge still goes ahead.
                            if (!string.IsNullOrWhiteSpace(UploadInvoiceFileName) && File.Exists(UploadInvoiceFileName))
                            {
                                File.Delete(UploadInvoiceFileName);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        string pdfFileName = "";
                        if (_documentPath != null && _documentPath.Any())
                        {
                            // The output name is the first file's Description followed by the
                            // merge suffix; GetNextFileName then makes it unique.
                            pdfFileName = _documentPath.FirstOrDefault().Description + EnumsHelper.GetKeyValue(DocumentMergeSuffixCategory.Default);
                        }

                        var outputFileName = GetNextFileName(pdfFileName);
                        encryptedFilePath = Path.Combine(appDataFolderPath, outputFileName);
                        AddIsBusy();
                        try
                        {
                            // Merges the files in list order with Spire.Pdf and saves the result
                            // as a PDF. A merge error is shown as an alert, which leaves no file
                            // behind and sends control to the restore branch below.
                            var mergedDocument = PdfDocument.MergeFiles(_documentPath.Select(x => x.Identifier).ToArray());
                            mergedDocument.Save(encryptedFilePath, FileFormat.PDF);
                            mergedDocument.Close();
                        }
                        catch (Exception ex)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, (SharedFunctions.GetSpirePdfMergeExceptionMessage(ex)));
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    });
                }
                catch (Exception)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                if (!string.IsNullOrWhiteSpace(encryptedFilePath) && File.Exists(encryptedFilePath))
                {
                    FileDialogParameters parameters = new FileDialogParameters(true)
                    {
                        Filter = "Pdf Files (*.pdf)|*.pdf",
                        Title = "Open",
                        Multiselect = true
                    };

                    String invalidReason = String.Empty;
                    List<String> validFileNames = new List<String>();
                    Boolean isValid = true;
                    // The merged file is checked like a user-picked file: it must not be in use,
                    // must have an allowed extension, and must be larger than 0 bytes and at most
                    // 10 MB. Every failed check appends its own line to invalidReason.
                    parameters.FileName = encryptedFilePath;
                    // Check if file is not in use
                    String fileValidateMessage = parameters.IsFileinUse();

                    if (String.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        if (String.IsNullOrEmpty(Path.GetExtension(parameters.FileName))   // To have at least one Extension
                            || !parameters.ValidateSelectedFileForExtension()) // Is file has valid extension
                        {
                            invalidReason += String.Format("Sorry! File {0} is not an acceptable type.", encryptedFilePath) +
                                             Environment.NewLine;
                            isValid = false;
                        }

                        // Converts bytes to megabytes. For example, 12,582,912 bytes is 12 MB,
                        // which exceeds the 10 MB limit, while an empty file gives 0 and hits the
                        // zero-size branch.
                        Double size = new FileInfo(encryptedFilePath).Length / 1048576.0; // 1,048,576 : 1 MB
                        if (size > 10)
                        {
                            invalidReason += String.Format("File {0} is greater than {1} MB!", encryptedFilePath, 10) + Environment.NewLine;
                            isValid = false;
                        }
                        else if (size <= 0)
                        {
                            invalidReason += String.Format("Sorry! Size of file {0} is 0 bytes.", encryptedFilePath) +
                                             Environment.NewLine;
                            isValid = false;
                        }
                    }
                    else
                    {
                        invalidReason += fileValidateMessage;
                        isValid = false;
                    }

                    // Clearing the path first makes the later assignment always count as a change,
                    // so the preview opens even if the merged path matches the previous one.
                    UploadInvoiceFileName = null;

                    if (!String.IsNullOrWhiteSpace(invalidReason))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, invalidReason);
                    }

                    if (isValid)
                    {
                        UploadInvoiceFileName = encryptedFilePath;
                    }
                }
                else
                {
                    // No merged file exists, so the upload is cleared and _documentPath is reset
                    // to the downloaded original, if there is one.
                    UploadInvoiceFileName = null;
                    if (_documentPath != null)
                    {
                        if (_documentPath.Any())
                        {
                            _documentPath.Clear();
                        }
                        if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                        {
                            _documentPath.Add(new Lookup
                            {
                                Description = Path.GetFileNameWithoutExtension(_oldFilePath),
                                Identifier = _oldFilePath
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends a counter before the extension until no file with that name exists. For example,
        /// with "a.pdf" and "a(1).pdf" both present, "a.pdf" becomes "a(1).pdf", then "a(2).pdf",
        /// which is returned.
        /// </summary>
        private string GetNextFileName(string fileName)
        {
            var ext = Path.GetExtension(fileName);
            var i = 0;
            while (File.Exists(fileName))
            {
                if (i == 0)
                    fileName = fileName.Replace(ext, "(" + ++i + ")" + ext);
                else
                    fileName = fileName.Replace($"({i}){ext}", "(" + ++i + ")" + ext);
            }
            return fileName;
        }

        private void AddValidationRules()
        {
            // Because the getter falls back to the original id, this rule fails only when there is
            // neither a new upload nor an original document.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => UploadInvoiceFileName), () => { return string.IsNullOrWhiteSpace(UploadInvoiceFileName) ? "Upload file is mandatory." : null; });
        }

        /// <summary>
        /// Requires a dirty navigation context. Beyond that, saving is allowed when there are no
        /// lines, when every line is an Order line (even if none is selected), or when at least one
        /// Order line is selected. For example, a tax line with no selected order line disables
        /// saving.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty &&
                (OrderLines == null || !OrderLines.Any(x => x.POAccType != EnumsHelper.GetKeyValue(InvoicePOAccountType.Order)) ||
                OrderLines.Any(x => x.IsSelected && x.POAccType == EnumsHelper.GetKeyValue(InvoicePOAccountType.Order)));
        }

        /// <summary>
        /// OrderLineDetails is filled only when some line is selected, and then it includes every
        /// non-Order line as well. For example, a tax line alone with nothing selected leaves
        /// OrderLineDetails null. The supplier name comes from the lookup's current selection.
        /// </summary>
        private EntityInvoiceRequest PrepareDataForSave()
        {
            var details = new EntityInvoiceRequest()
            {
                AccountingCompanyId = InvoiceDetails.AccountingCompanyId,
                OrderNumber = InvoiceDetails.OrderNumber,
                TotalAmount = InvoiceDetails.TotalAmount,
                CurrencyId = InvoiceDetails.Currency,
                InvoiceDate = InvoiceDetails.InvoiceDate,
                SupplierId = InvoiceDetails.InvoiceSupplierId,
                SupplierName = (SupplierLookup != null && SupplierLookup.SelectedItem != null) ? SupplierLookup.SelectedItem.Entity.CompanyName : null,
                SupplierReferenceNumber = InvoiceDetails.ReferenceNumber,
                UmiId = _umiId,
                Source = EnumsHelper.GetKeyValue(ComparatorSource.DirectUnmatched),
            };

            if (OrderLines.Any(x => x.IsSelected))
            {
                details.OrderLineDetails = new List<EntityPOInvoiceOrderLineDetail>();
                details.OrderLineDetails.AddRange(OrderLines.Where(x => x.IsSelected || x.POAccType != EnumsHelper.GetKeyValue(InvoicePOAccountType.Order)).Select(x => x.Entity));
            }

            return details;
        }

        /// <summary>
        /// The non-short-circuit &amp; makes every qualifying line run Validate and show its
        /// errors, even after an earlier failure. In the final check, &amp; binds tighter than
        /// &amp;&amp;, so the header and the lines are validated first, and this view model's own
        /// rules run only if both pass.
        /// </summary>
        private async Task Save()
        {
            Boolean isValid = true;
            Boolean invoiceExists = await InvoiceDetails.CheckIfDuplicateInvoiceNumber();
            isValid = isValid && !invoiceExists;

            OrderLines.Where(x => x.IsSelected || x.POAccType != EnumsHelper.GetKeyValue(InvoicePOAccountType.Order))
                .ToList().ForEach(x => { isValid = x.Validate() & isValid; });

            if (InvoiceDetails.Validate() & isValid && Validate())
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                await SaveInvoiceDetailAsync(token);
            }
        }

        /// <summary>
        /// A null result, including one caused by cancellation, shows an error and keeps the view
        /// open. A non-null result closes the view even if the document upload that follows fails,
        /// because upload problems are only reported as alerts. IsUnmatchedUpdated selects which
        /// upload path runs.
        /// </summary>
        private async Task SaveInvoiceDetailAsync(CancellationToken token)
        {
            EntityInvoiceResponse result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.PurchasingDataserviceAPI.UpdateEntInvUnmatchedInvoice(PrepareDataForSave(), token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (result != null)
            {
                if (result.IsUnmatchedUpdated)
                {
                    await UploadDocumentForUnmatchedInvoices(token);
                }
                else
                {
                    await UploadDocumentForHeaderOrComparator(result, token);
                }

                // Tells views showing this order to refresh, then sends a filter message on the
                // "Invoice Comparator" token, before calling the caller's RefreshTab callback and
                // closing.
                Messenger.Default.Send(new EntityChangedMessage<EntityOrderPreview>(new EntityOrderPreview { AccountingCompanyId = InvoiceDetails.AccountingCompanyId, OrderNumber = InvoiceDetails.OrderNumber }, ChangeTypes.Refresh, NavigationContext != null ? NavigationContext.ID : string.Empty));
                Messenger.Default.Send(new EntityInvoiceComparatorFilter(), "Invoice Comparator");
                RefreshTab(_umiId);
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to update invoice details.");
            }
        }

        /// <summary>
        /// Reads the backing field rather than the property, so only a newly merged document is
        /// uploaded; with no new file, only a success message is shown. The extension detail is
        /// matched case-insensitively against the file's extension, leading dot included, and stays
        /// null when nothing matches.
        /// </summary>
        private async Task UploadDocumentForUnmatchedInvoices(CancellationToken token)
        {
            CreateProgess();

            if (!string.IsNullOrWhiteSpace(_uploadInvoiceFileName))
            {
                AddIsBusy();
                ApiCloudDocumentUploadResponse documentUploadResponse = new ApiCloudDocumentUploadResponse();

                try
                {
                    CloudEntityExtensionDetail extDetail = null;

                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == (new FileInfo(UploadInvoiceFileName)).Extension.ToLower()))
                    {
                        extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == (new FileInfo(UploadInvoiceFileName)).Extension.ToLower());
                    }

                    documentUploadResponse = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument
                            (new CloudFileRequestNew
                            {
                                CoyId = InvoiceDetails.AccountingCompanyId,
                                EttId = InvoiceDetails.EttId
                            }, _umiId, UploadInvoiceFileName, "Invoice Document", true, extDetail, token);
                }
                catch (OperationCanceledException)
                {
                    // A cancelled upload shows this failure message here, and the check below may
                    // then show a second failure message.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Comparator invoice edited. Document upload failed!");
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (documentUploadResponse != null && documentUploadResponse.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Comparator invoice document uploaded successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Comparator invoice edited. Document upload failed!");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Comparator invoice updated successfully");
            }

            CleanupProgess();
        }

        /// <summary>
        /// The upload target is InvoiceDocumentIdentifier when the invoice was created in the
        /// invoice header, and InvoiceIdentifier otherwise. Any exception in this block is
        /// swallowed, and the busy counter is lowered in finally.
        /// </summary>
        private async Task UploadDocumentForHeaderOrComparator(EntityInvoiceResponse response, CancellationToken token)
        {
            if (response != null)
            {
                string doucmentIdentifier = response.IsCreatedInInvoiceHeader ? response.InvoiceDocumentIdentifier : response.InvoiceIdentifier;

                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                ProgressIndicator progress = new ProgressIndicator();
                AddIsBusy();
                try
                {
                    // With no new local file, the existing document is downloaded into the backing
                    // field, so the original is re-uploaded against the new record.
                    if (string.IsNullOrWhiteSpace(UploadInvoiceFileName) || !File.Exists(UploadInvoiceFileName))
                    {
                        this._uploadInvoiceFileName = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
                        {
                            EttId = _invoiceDetails.Entity.EttId,
                            EtxId = "GLAS00000176"
                        }, new CustomQueueRequest()
                        {
                            HideDownloadedDocumentOnUI = true,
                            OpenDownloadedFile = false,
                        }, cancelToken);
                    }
                    if (!string.IsNullOrWhiteSpace(UploadInvoiceFileName) && File.Exists(UploadInvoiceFileName))
                    {
                        // The allowed-extension list is fetched from one of two ids, depending on
                        // where the invoice was created.
                        if (response.IsCreatedInInvoiceHeader)
                        {
                            _headerCloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("SYST00000001", null, CreateCurrentCancelationToken());
                        }
                        else
                        {
                            _headerCloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000153", null, CreateCurrentCancelationToken());
                        }

                        ApiCloudDocumentUploadResponse documentUploadResponse = new ApiCloudDocumentUploadResponse();

                        CreateProgess();

                        ReleaseCurrentCancelationToken();
                        var cancellationToken = CreateCurrentCancelationToken();

                        CloudEntityExtensionDetail extDetail = null;
                        if (_headerCloudEntityExtensionDetails != null && _headerCloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == (new FileInfo(UploadInvoiceFileName)).Extension.ToLower()))
                        {
                            extDetail = _headerCloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == (new FileInfo(UploadInvoiceFileName)).Extension.ToLower());
                        }

                        documentUploadResponse = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument
                            (new CloudFileRequestNew
                            {
                                CoyId = InvoiceDetails.AccountingCompanyId,
                            }, doucmentIdentifier, UploadInvoiceFileName, "Invoice Document", true, extDetail, cancellationToken);
                        CleanupProgess();

                        // The description is the text after the last backslash, so
                        // "C:\docs\inv.pdf" gives "inv.pdf".
                        string documentDescription = (!string.IsNullOrWhiteSpace(UploadInvoiceFileName)) ? UploadInvoiceFileName.Split('\\').Last() : null;

                        // Audit logging and the success message require a successful upload, a
                        // company id and a description. The header path logs against the voucher
                        // number, and the comparator path logs against the order and reference
                        // numbers. Each log call ignores cancellation.
                        if (documentUploadResponse != null && documentUploadResponse.OperationSuccess && !string.IsNullOrWhiteSpace(InvoiceDetails.AccountingCompanyId) && !string.IsNullOrWhiteSpace(documentDescription))
                        {
                            if (response.IsCreatedInInvoiceHeader)
                            {
                                if (!string.IsNullOrWhiteSpace(response.VoucherNumber))
                                {
                                    try
                                    {
                                        var success = await VMService.DataService.AccountsServiceCoreAPI.GetDocumentDataForInvoiceAuditLog(new GetDocumentDataForInvoiceAuditLogRequest
                                        {
                                            CoyId = InvoiceDetails.AccountingCompanyId,
                                            InvoiceVoucherId = response.VoucherNumber,
                                            DocumentDescription = documentDescription
                                        }, GetCurrentCancellationToken());
                                    }
                                    catch (OperationCanceledException) { }
                                }
                                VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice created and document uploaded successfully.");
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(InvoiceDetails.OrderNumber) && !string.IsNullOrWhiteSpace(InvoiceDetails.ReferenceNumber))
                                {
                                    try
                                    {
                                        var success = await VMService.DataService.PurchasingDataserviceAPI.SaveDocumentAuditLogForEntityComparator(new EntityPODocumentLogRequest
                                        {
                                            CoyId = InvoiceDetails.AccountingCompanyId,
                                            OrderNo = InvoiceDetails.OrderNumber,
                                            InvoiceNo = InvoiceDetails.ReferenceNumber,
                                            DocumentDescription = documentDescription
                                        }, GetCurrentCancellationToken());
                                    }
                                    catch (OperationCanceledException) { }
                                }
                                VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice created in comparator and document uploaded successfully.");
                            }
                        }
                        else
                        {
                            if (response.IsCreatedInInvoiceHeader)
                            {
                                VMService.DialogService.Alert("Invoice created. Document upload failed!");
                            }
                            else
                            {
                                VMService.DialogService.Alert("Invoice created in comparator. Document upload failed!");
                            }
                        }

                        try
                        {
                            // Removes the local copy after the upload, whether or not the upload
                            // succeeded. A failure to delete is ignored.
                            File.Delete(UploadInvoiceFileName);
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Creates the indicator only when none exists and hooks its completion event, so it clears
        /// itself once it finishes.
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
        /// Unhooks the completion handler before dropping the indicator, so the event no longer
        /// references this view model. Calling it when the indicator is already null does nothing.
        /// </summary>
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

        /// <summary>
        /// IsMatchAllItemsVisible depends on the lines, so its binding must be told to re-read once
        /// the lines have loaded.
        /// </summary>
        private void OnOrderLineRefreshComplete()
        {
            this.RaisePropertyChanged(() => IsMatchAllItemsVisible);
            RaiseCommandChanges();
        }

        private void MatchHeaderAndOrderLinesAmount()
        {
            // True when there is nothing to compare: no header, no lines, or no selected line.
            // Otherwise it compares the collection's invoiced total with the header total; for
            // example, 110 against 110 gives true.
            IsHeaderAndLineAmountMatch = (InvoiceDetails == null || OrderLines == null || !OrderLines.Any(x => x.IsSelected)) ? true :
                (OrderLines.TotalAmountInvoiced == InvoiceDetails.TotalAmount);
        }

        /// <summary>
        /// Opens the ledger view for a voucher of the VesselAccountPayableLedger type. The second
        /// argument is the voucher id concatenated with the company id, so "V1" and "C1" give
        /// "V1C1". Nothing happens when there is no company id.
        /// </summary>
        private void NavigateToVoucher(string selectedVoucher)
        {
            if (InvoiceDetails != null && !string.IsNullOrEmpty(InvoiceDetails.AccountingCompanyId))
            {
                var parameters = new Dictionary<string, object>();
                parameters.Add("voucherId", selectedVoucher);
                parameters.Add("accountingCompanyId", InvoiceDetails.AccountingCompanyId);
                parameters.Add("voucherType", EnumsHelper.GetKeyValue(JournalType.VesselAccountPayableLedger));
                VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(parameters, selectedVoucher + InvoiceDetails.AccountingCompanyId);
            }
        }

        private async Task GetModuleRights(CancellationToken token)
        {
            // Reset to false first, so a cancelled or empty module fetch leaves voucher navigation
            // off; it becomes true only when a module named "Ledger" is present.
            IsNavigateVoucher = false;
            AddIsBusy();
            try
            {
                List<Module> moduleList = await VMService.ModuleService.GetModules();

                IsNavigateVoucher = (moduleList != null && moduleList.Any(x => x.ModuleName == "Ledger"));
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Clears the dirty flags on the header, the collection, each dirty row, the parent
        /// navigation context and this view model, so no dirty state outlives the view.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (_invoiceDetails != null && _invoiceDetails.IsDirty)
            {
                _invoiceDetails.ClearIsDirty();
            }

            if (_orderLines != null)
            {
                if (_orderLines.IsDirty)
                {
                    _orderLines.ClearIsDirty();
                }

                if (_orderLines.Any(x => x.IsDirty))
                {
                    _orderLines.Where(row => row.IsDirty).ToList().ForEach(row => row.ClearIsDirty());
                }
            }

            if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
            {
                NavigationContext.ParentNavigationContext.ClearIsDirty();
            }

            ClearIsDirty();
        }

        #endregion Private Methods


        /// <summary>
        /// Unregisters the document message before anything else. ClearAllIsDirty must run before
        /// the header and lines are nulled because it reads them. Clearing the static extension
        /// lists affects every other instance of this view model.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);
            CleanupProgess();
            ClearAllIsDirty();

            if (_invoiceDetails != null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }

            if (_orderDetails != null)
            {
                _orderDetails = null;
            }

            if (_orderLines != null)
            {
                _orderLines.Cleanup();
                _orderLines = null;
            }

            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }

            if (_headerCloudEntityExtensionDetails != null)
            {
                _headerCloudEntityExtensionDetails.Clear();
                _headerCloudEntityExtensionDetails = null;
            }
            base.Cleanup();
        }
    }
}

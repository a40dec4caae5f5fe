/*
 * Drives a dialog that creates an invoice by hand against an entity purchase order. The order
 * comes from navigation parameters or from an order lookup; loading it fetches the order header,
 * the chart header id and the supplier's payment terms, then builds an editable collection of
 * order lines. The user selects lines, adds tax or delivery lines and chooses one document,
 * picked, dropped or merged from several PDFs. Save validates the header, lines and file, posts
 * the invoice, uploads the document to the extension table that matches where the invoice was
 * created, logs the upload and notifies the parent context. Busy state is counted through paired
 * AddIsBusy and RemoveIsBusy calls, and loads share the current cancellation token, which is
 * replaced before a refresh and before an upload.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Resource.Wpf.Presentation.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Wpf.Presentation.Enumerations.Common;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using Spire.Pdf;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityCreateInvoiceManually
{
    public partial class EntityPOCreateInvoiceDialogViewModel : BaseNavigationViewModel
    {
        #region [Private Fields]

        /// <summary>
        /// Chart header id of the accounting company, filled by GetCoyChhIdAsync. It is passed into
        /// the order line collection and the tax/delivery dialog, and stays at its old value when
        /// the lookup returns nothing.
        /// </summary>
        private string _chhId;
        /// <summary>
        /// Order status id from the navigation parameters; it reaches the order lines through
        /// SetOrderStatus before they refresh.
        /// </summary>
        private string _psoId;
        private string _psoName;
        /// <summary>
        /// Set while SetOrderProperties writes the company and the order number, so a call to
        /// OnCoyOrderChanged during those writes does nothing. SetOrderProperties then calls it
        /// once itself, with both values in place.
        /// </summary>
        private bool _isDataLoading;

        /// <summary>
        /// Allowed extensions fetched in RefreshAsync for a fixed table id. They build the file
        /// dialog filter, go to the document picker, and pick the upload extension when the invoice
        /// is created in the invoice header.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        /// <summary>
        /// True when the dialog opened with a company id; such a dialog is not marked dirty at the
        /// start of RefreshAsync.
        /// </summary>
        private bool _isInvoiceForSelectedOrder;
        /// <summary>
        /// Documents chosen for merging, with Identifier holding the path and Description the
        /// display name. The list is replaced on each picker reply and cleared when the document is
        /// rejected or no merged file exists.
        /// </summary>
        private List<Lookup> _documentPath;
        /// <summary>
        /// Files accepted from the last drop, appended to the attachments sent to the picker;
        /// cleared at the start of every drop.
        /// </summary>
        private List<Lookup> _draggedFiles;
        private EntityInvoiceRequestViewModel _invoiceDetails;
        private List<string> _currencyList;
        private CreateEntityInvoiceOrderDetails _createInvoiceOrderDetails;
        /// <summary>
        /// Supplier credit days, 15 when the lookup gives none, and null after the supplier is
        /// cleared or refused.
        /// </summary>
        private int? _paymentTerms;
        private bool _isOrderTypeService;
        private bool _isOrderTypeConsumables;
        private EntityPOInvoiceOrderLineEditableCollection _orderLines;
        private ProgressIndicator _progress;
        private bool _isHeaderAndLineAmountMatch;
        private CompanyLookupControlViewModel _supplierLookup;
        /// <summary>
        /// Order type id of the loaded order, passed to the line collection and to the tax/delivery
        /// dialog.
        /// </summary>
        private string _orderTypeId;
        private bool _isNavigateVoucher;
        private bool _isOrderTypeStock;
        #endregion [Private Fields]

        #region [Public properties]
        public bool IsInvoiceForSelectedOrder
        {
            get => _isInvoiceForSelectedOrder;
            set => Set(() => IsInvoiceForSelectedOrder, ref _isInvoiceForSelectedOrder, value);
        }
        public EntityInvoiceRequestViewModel InvoiceDetails
        {
            get => _invoiceDetails;
            set
            {
                Set(() => InvoiceDetails, ref _invoiceDetails, value);
            }
        }

        public List<string> CurrencyList
        {
            get => _currencyList;
            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }
        
        public CreateEntityInvoiceOrderDetails CreateInvoiceOrderDetails
        {
            get => _createInvoiceOrderDetails;
            set
            {
                Set(() => CreateInvoiceOrderDetails, ref _createInvoiceOrderDetails, value);
            }
        }

        public int? PaymentTerms
        {
            get => _paymentTerms;
            set
            {
                Set(() => PaymentTerms, ref _paymentTerms, value);
            }
        }

        public bool IsOrderTypeService
        {
            get => _isOrderTypeService;
            set
            {
                Set(() => IsOrderTypeService, ref _isOrderTypeService, value);
            }
        }

        public bool IsOrderTypeConsumables
        {
            get => _isOrderTypeConsumables;
            set
            {
                Set(() => IsOrderTypeConsumables, ref _isOrderTypeConsumables, value);
            }
        }

        /// <summary>
        /// True for a consumables order, which here means any non-service order, whose line
        /// collection is null or empty. Save then warns that the invoice goes to the unmatched tab.
        /// OnOrderLinesRefreshComplete raises it again because the lines load asynchronously.
        /// </summary>
        public bool IsConsumablesWODetailLines
        {
            get => IsOrderTypeConsumables && (OrderLines == null || (OrderLines != null && !OrderLines.Any()));
        }

        /// <summary>
        /// Visible only for non-service orders that have detail lines and only if the user holds
        /// the permission looked up by the fixed key. The permission is queried again on every read
        /// of the property.
        /// </summary>
        public bool IsMatchAllItemsVisible
        {
            get => !IsOrderTypeService && !IsConsumablesWODetailLines && VMService.ModuleService.GetSecurityKey(null,
                "E041CD23-87F4-4C41-926A-3C6A90CE0F3D").Permission;
        }

        public EntityPOInvoiceOrderLineEditableCollection OrderLines
        {
            get => _orderLines;
            set
            {
                Set(() => OrderLines, ref _orderLines, value);
            }
        }

        public ProgressIndicator ProgressIndicator
        {
            get => _progress;
            set
            {
                Set(() => ProgressIndicator, ref _progress, value);
            }
        }
        public bool IsHeaderAndLineAmountMatch
        {
            get => _isHeaderAndLineAmountMatch;
            set
            {
                Set(() => IsHeaderAndLineAmountMatch, ref _isHeaderAndLineAmountMatch, value);
            }
        }

        public CompanyLookupControlViewModel SupplierLookup
        {
            get => _supplierLookup;
            set => Set(() => SupplierLookup, ref _supplierLookup, value);
        }

        public bool IsNavigateVoucher
        {
            get => _isNavigateVoucher;
            set
            {
                Set(() => IsNavigateVoucher, ref _isNavigateVoucher, value);
            }
        }

        public bool IsOrderTypeStock
        {
            get => _isOrderTypeStock;
            set
            {
                Set(() => IsOrderTypeStock, ref _isOrderTypeStock, value);
            }
        }
        #endregion [Public properties]

        #region [Constructor]
        /// <summary>
        /// The message token is built from this instance's ID, the same value OpenFileAsync hands
        /// to the picker as ParentId. Messenger only delivers to recipients registered with the
        /// same token, so other dialogs with their own IDs do not receive this reply.
        /// </summary>
        public EntityPOCreateInvoiceDialogViewModel() : base("Create Invoice", "Create Invoice", new ResourceIcon("PurchasingGeometry"))
        {
            Messenger.Default.Register<List<Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);
        }
        #endregion

        #region [Commands]
        private RelayCommand _orderLookupCommand;
        public RelayCommand OrderLookupCommand
        {
            get
            {
                return _orderLookupCommand ?? (_orderLookupCommand = new RelayCommand(OpenOrderLookup));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // The command starts Save through an async lambda without waiting for it; CanSave
                // is re-read whenever RaiseCommandChanges fires.
                return _saveCommand ?? (_saveCommand = new RelayCommand(async () => await Save(), CanSave));
            }
        }

        private RelayCommand _addTaxCommand;
        public RelayCommand AddTaxCommand
        {
            get
            {
                return _addTaxCommand ?? (_addTaxCommand = new RelayCommand(AddTax));
            }
        }

        private RelayCommand _addDeliveryCommand;
        public RelayCommand AddDeliveryCommand
        {
            get
            {
                // A delivery line can be added only once: CanAddDelivery turns false as soon as a
                // Delivery line exists.
                return _addDeliveryCommand ?? (_addDeliveryCommand = new RelayCommand(AddDelivery, CanAddDelivery));
            }

        }

        private RelayCommand<int> _removeCommand;
        public RelayCommand<int> RemoveCommand
        {
            get
            {
                // Takes the LineNumber of the row to delete.
                return _removeCommand ?? (_removeCommand = new RelayCommand<int>(Remove));
            }

        }

        private RelayCommand _openFileCommand;
        public RelayCommand OpenFileCommand
        {
            get
            {
                return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile));
            }
        }

        private RelayCommand<DragEventArgs> _dropFileCommand;
        public RelayCommand<DragEventArgs> DropFileCommand
        {
            get
            {
                // Receives the raw drag event so DropFile can read the dropped paths.
                return _dropFileCommand ?? (_dropFileCommand = new RelayCommand<DragEventArgs>(DropFile));
            }
        }

        private RelayCommand<string> _navigateVoucherCommand;
        public RelayCommand<string> NavigateVoucherCommand
        {
            get
            {
                return _navigateVoucherCommand ?? (_navigateVoucherCommand = new RelayCommand<string>(NavigateToVoucher));
            }
        }
        #endregion [Commands]

        #region [Public Methods]
        /// <summary>
        /// Builds a fresh invoice request on every refresh, dated now, with OnCoyOrderChanged wired
        /// as its company/order callback. Module rights and allowed extensions load in parallel on
        /// a new token before the navigation parameters are applied. The voucher link flag and the
        /// file filter are therefore ready first.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            InvoiceDetails = new EntityInvoiceRequestViewModel(isNew: true, navigationContext: NavigationContext,
                updateCoyOrder: OnCoyOrderChanged);
            InvoiceDetails.PropertyChanged += InvoiceDetailsChanged;
            InvoiceDetails.InvoiceDate = DateTime.Now;
            // The earlier token is released before a new one is created, so loads from a previous
            // refresh do not share the token used from here on.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetModuleRights(token), GetAllowedExtension(token));

            // Optional keys are CoyId, OrderNumber, OrderStatusId and OrderStatus. CoyId and
            // OrderNumber are cast directly and must be strings; the status values use "as" and
            // become null for other types. Example: CoyId "C1" and OrderNumber "42" set both
            // fields and make IsInvoiceForSelectedOrder true.
            if (parameter is Dictionary<string, object> items)
            {
                if (items.ContainsKey("CoyId"))
                {
                    InvoiceDetails.AccountingCompanyId = (string)items["CoyId"];
                }

                if (items.ContainsKey("OrderNumber"))
                {
                    InvoiceDetails.OrderNumber = (string)items["OrderNumber"];
                }

                if (!string.IsNullOrWhiteSpace(InvoiceDetails.AccountingCompanyId))
                {
                    IsInvoiceForSelectedOrder = true;
                }

                if (items.ContainsKey("OrderStatusId"))
                {
                    _psoId = items["OrderStatusId"] as string;
                }
                if (items.ContainsKey("OrderStatus"))
                {
                    _psoName = items["OrderStatus"] as string;
                }
            }

            // A dialog opened without a company starts dirty tracking here. For a selected order,
            // OnCoyOrderChanged does it after the lines are built.
            if(!IsInvoiceForSelectedOrder)
            {
                InvoiceDetails.SetStartMarkDirty();
            }
        }

        protected override void Initialise()
        {
            CompanyLookupParameters filter = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.EntityTechSupplierType}
            };

            base.Initialise();
        }

        /// <summary>
        /// Re-evaluates CanExecute for save, add-delivery and remove, skipping commands not yet
        /// created. Header and line changes call it so buttons follow the data.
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

            if(_removeCommand != null)
            {
                _removeCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion [Public Methods]

        #region [Private Methods]

        /// <summary>
        /// Opens the order lookup dialog and passes SetOrderProperties as the callback that
        /// receives the chosen order.
        /// </summary>
        private void OpenOrderLookup()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "ActionToBePerformed", new Action<EntPurchSearchOrderResViewModel>(SetOrderProperties) }
            };

            VMService.ModuleNavigationService.Common.NavigateToEntityPOOrderLookupDialogView(NavigationContext, parameters);
        }


        /// <summary>
        /// Ignored when nothing was chosen or the invoice request is not built yet.
        /// </summary>
        private void SetOrderProperties(EntPurchSearchOrderResViewModel selectedItem)
        {
            if (selectedItem != null && InvoiceDetails != null)
            {
                // The flag brackets both writes. A change callback raised after the company is set
                // therefore cannot load an order with the old order number.
                _isDataLoading = true;
                InvoiceDetails.AccountingCompanyId = selectedItem.AccountingCompanyId;
                InvoiceDetails.OrderNumber = selectedItem.OrderNumber;
                _isDataLoading = false;
                //To Trigger To make sure order lines has been somehow populate when here
                OnCoyOrderChanged();
            }
        }

        /// <summary>
        /// A new header total re-checks the header/line match and the amount to validate. Every
        /// header change also refreshes command states, so Save can enable as soon as the header
        /// turns dirty.
        /// </summary>
        private void InvoiceDetailsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TotalInvoiceHeaderAmount")
            {
                SelectedOrderLinesChanged();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the header of the current order, sets the order type flags, copies the company,
        /// currency and supplier into the request, fetches payment terms and rebuilds
        /// SupplierLookup. When the company or order number is blank, it only toggles busy.
        /// OnCoyOrderChanged runs it before GetCoyChhIdAsync and before building lines that use
        /// these values.
        /// </summary>
        private async Task GetOrderDetails()
        {
            // Reuses the token made by the last refresh or upload instead of creating one.
            CancellationToken cancelToken = GetCurrentCancellationToken();
            AddIsBusy();

            if (InvoiceDetails != null && !string.IsNullOrWhiteSpace(InvoiceDetails.AccountingCompanyId) && !string.IsNullOrWhiteSpace(InvoiceDetails.OrderNumber))
            {
                try
                {
                    GetEntityOrderDetailsToCreateInvoiceRequest request = new GetEntityOrderDetailsToCreateInvoiceRequest
                    {
                        AccountingCompanyId = InvoiceDetails.AccountingCompanyId,
                        OrderNumber = InvoiceDetails.OrderNumber
                    };

                    // A cancelled call leaves CreateInvoiceOrderDetails at its previous value, and
                    // the status check below then judges that value.
                    CreateInvoiceOrderDetails = await VMService.DataService.PurchasingDataserviceAPI.GetEntityOrderDetailsToCreateInvoice(request, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
                // Rejects the order when no details came back, or when the status equals
                // InvOutstanding, InvPartDone or EntityAtHm. Short-circuit evaluation keeps a null
                // details object from being read. Any other status continues to the type and
                // supplier setup.
                if (!(CreateInvoiceOrderDetails != null && CreateInvoiceOrderDetails.OrderStatus != EntityPurchaseOrderStatus.InvOutstanding.GetKeyValue()
                    && CreateInvoiceOrderDetails.OrderStatus != EntityPurchaseOrderStatus.InvPartDone.GetKeyValue()) ||
                   CreateInvoiceOrderDetails.OrderStatus == EntityPurchaseOrderStatus.EntityAtHm.GetKeyValue())
                {
                    if (InvoiceDetails != null)
                    {
                        VMService.DialogService.Alert(
                            $"Cannot create invoice. Invalid order {InvoiceDetails.AccountingCompanyId} - {InvoiceDetails.OrderNumber}");
                    }

                    // Lines from a previously loaded order are cleaned up and dropped so they are
                    // not shown against the rejected one.
                    if (OrderLines != null)
                    {
                        OrderLines.Cleanup();
                        OrderLines = null;
                    }
                }
                else
                {
                    // Any type other than Service counts as consumables, so a Stock order sets
                    // both IsOrderTypeConsumables and IsOrderTypeStock.
                    _orderTypeId = CreateInvoiceOrderDetails.OrderTypeId;
                    //service 
                    IsOrderTypeService = CreateInvoiceOrderDetails.OrderTypeId == EntityPurchaseOrderType.Service.GetKeyValue();
                    //consumables
                    IsOrderTypeConsumables = CreateInvoiceOrderDetails.OrderTypeId != EntityPurchaseOrderType.Service.GetKeyValue();
                    IsOrderTypeStock = CreateInvoiceOrderDetails.OrderTypeId == EntityPurchaseOrderType.Stock.GetKeyValue();

                    if (InvoiceDetails != null)
                    {
                        InvoiceDetails.AccountingCompanyId = CreateInvoiceOrderDetails.AccountingCompanyId;
                        InvoiceDetails.CurrencyId = CreateInvoiceOrderDetails.SupplierCurrency;
                        InvoiceDetails.SupplierId = CreateInvoiceOrderDetails.SupplierId;
                    }
                    InvoiceDetails.SupplierName = CreateInvoiceOrderDetails.SupplierName;
                    // Payment terms come from the supplier named on the order and are awaited on
                    // the same token.
                    await GetCompanyPaymentTermsByCompanyId(CreateInvoiceOrderDetails.SupplierId, cancelToken);
                }

                // The supplier lookup is rebuilt on every load, limited to the entity tech
                // supplier type. It is pre-selected with the order's supplier when an id is known,
                // and reports later changes to OnSelectedCompanyChange.
                CompanyLookupParameters filter = new CompanyLookupParameters
                {
                    CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.EntityTechSupplierType }
                };

                if (InvoiceDetails != null && !string.IsNullOrWhiteSpace(InvoiceDetails.SupplierId))
                {
                    filter.SelectedItem = new CompanySearchResponse
                    {
                        CompanyId = InvoiceDetails.SupplierId,
                        CompanyName = InvoiceDetails.SupplierName
                    };
                }

                SupplierLookup = new CompanyLookupControlViewModel(NavigationContext, filter,
                    OnSelectedCompanyChange, isNew: false);

                // When the new lookup already holds a selection, it is replaced with a scroll item
                // built from the request's supplier id and name, provided both are set.
                if (SupplierLookup != null)
                {
                    if (SupplierLookup.SelectedItem != null)
                    {
                        if (!string.IsNullOrEmpty(InvoiceDetails.SupplierId) && !string.IsNullOrEmpty(InvoiceDetails.SupplierName))
                        {
                            CompanySearchResponse selectedSupplier = new CompanySearchResponse();
                            selectedSupplier.CompanyId = InvoiceDetails.SupplierId;
                            selectedSupplier.CompanyName = InvoiceDetails.SupplierName;
                            SupplierLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(selectedSupplier);
                        }
                    }
                }
            }
            // Balances the AddIsBusy at the top, including the path where company or order number
            // is blank.
            RemoveIsBusy();
        }


        /// <summary>
        /// PaymentTerms takes the supplier's credit days only when a record came back and its
        /// location code is null or equals the literal checked below. Any other code, no record or
        /// null credit days falls back to 15. Example: CreditDays 30 with a null code gives 30;
        /// CreditDays 30 with another code gives 15. A cancelled call leaves PaymentTerms
        /// unchanged.
        /// </summary>
        private async Task GetCompanyPaymentTermsByCompanyId(string companyId, CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                CompanyPaymentTerms companyPaymentTerm = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyPaymentTermsByCompanyId(companyId, cancelToken);

                PaymentTerms = (companyPaymentTerm != null && (companyPaymentTerm.LocationCode == "GLAS" ||
                    companyPaymentTerm.LocationCode == null)) ? companyPaymentTerm.CreditDays : null;

                PaymentTerms = PaymentTerms ?? 15; //default - 15 days

            }
            catch (OperationCanceledException)
            {
                //Ignore
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Runs its checks in order: duplicate invoice, file in use, receipt selection for
        /// consumables, each relevant line, then the header. Only when all pass and no invoice
        /// exists does it prepare the request and start SaveAsync, asking first when no receipts
        /// are selected.
        /// </summary>
        private async Task Save()
        {
            // The duplicate check runs first but is used only at the end, so line and header
            // validation still run for an existing invoice.
            bool invoiceExists = await InvoiceDetails.CheckIfInvoiceExists();
            // A parameters object is built here only to run IsFileinUse on the chosen upload file.
            // A file in use stops the save with the returned message.
            FileDialogParameters fileParameters = GetFileDialogParameters("Open", false);

            if (fileParameters != null)
            {
                fileParameters.FileName = InvoiceDetails.UploadInvoiceFileName;
                string fileValidateMessage = fileParameters.IsFileinUse();
                if (!string.IsNullOrWhiteSpace(fileValidateMessage))
                {
                    VMService.DialogService.Alert(fileValidateMessage);
                    return;
                }
            }
            bool isValid = true;
            // For consumables, tax or delivery lines need at least one selected purchase-order
            // line. Example: one unselected receipt plus a tax line fails here.
            if (IsOrderTypeConsumables && OrderLines != null &&
                OrderLines.Where(x => x.POAccType == InvoicePOAccountType.PurchaseOrder.GetKeyValue()).All(x => !x.IsSelected)
                && OrderLines.Any(x => x.POAccType != InvoicePOAccountType.PurchaseOrder.GetKeyValue()))
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select receipt(s) or remove the tax or delivery line(s) to proceed.");
            }

            // Selected purchase-order lines and every tax or delivery line are validated. The
            // single & makes each line run Validate even after an earlier one has failed.
            foreach (EntityPOInvoiceOrderLineDetailViewModel orderline in
                OrderLines.Where(x => x.IsSelected || x.POAccType != InvoicePOAccountType.PurchaseOrder.GetKeyValue()))
            {
                isValid = orderline.Validate() & isValid;
            }

            // Refreshes the line total held on the header before the header's own Validate runs.
            SetTotalAmountToValidate();
            // "&" binds tighter than "&&", so the header's Validate runs even when lines were
            // invalid, and its result is combined with theirs.
            if (InvoiceDetails != null && InvoiceDetails.Validate() & isValid && !invoiceExists)
            {
                //no order lines selected for consumables/stocks 
                if (IsOrderTypeConsumables && (IsConsumablesWODetailLines ||
                    OrderLines.All(x => !x.IsSelected)))
                {
                    // The confirm dialog does not block. Preparation and the save happen only in
                    // its Closed callback, and only when the result equals true.
                    DialogParameters dialogParameters = new DialogParameters
                    {
                        Content = "Since there are no receipts, this invoice will go to the Unmatched invoices tab in Comparator. Are you sure you want to proceed?",
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = (returnValue) =>
                        {
                            if (Equals(returnValue, true))
                            {
                                PrepareDataForSave();
                                //not waiting
#pragma warning disable CS4014
                                SaveAsync(GetCurrentCancellationToken());
#pragma warning restore CS4014
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    // SaveAsync is started without waiting; Save returns while the request runs,
                    // and SaveAsync handles its own busy count and messages.
                    PrepareDataForSave();
                    //not waiting
#pragma warning disable CS4014
                    SaveAsync(GetCurrentCancellationToken());
#pragma warning restore CS4014
                }
            }
        }

        /// <summary>
        /// Sets the header's line total to validate. It is null when no purchase-order line is
        /// selected; otherwise it is the sum of TotalAmountInoviced over selected lines plus all
        /// tax and delivery lines. Example: selected lines of 100 and 50 with a tax line of 15 give
        /// 165. Nothing changes when there are no lines.
        /// </summary>
        private void SetTotalAmountToValidate()
        {
            if (OrderLines != null && OrderLines.Any() && InvoiceDetails != null)
            {
                InvoiceDetails.TotalInvoiceHeaderAmountFromOrderLineToValidate = !OrderLines.Any(x => x.IsSelected) ? null :
                    OrderLines
                    .Where(x => x.IsSelected || x.POAccType != InvoicePOAccountType.PurchaseOrder.GetKeyValue())
                    .Sum(x => x.TotalAmountInoviced);
            }
        }

        /// <summary>
        /// Posts the invoice. On a response, it uploads the document against the returned
        /// identifier, writes an audit log, sends refresh and success messages and closes. On a
        /// null response, it reports failure and sends false to the parent. The upload step is
        /// skipped when the response has neither identifier.
        /// </summary>
        private async Task SaveAsync(CancellationToken token)
        {
            // Marks the request as coming from the web source before it is sent.
            InvoiceDetails.Source = ComparatorSource.Web.GetKeyValue();
           
             EntityInvoiceResponse invoiceResponse = null;
            

            AddIsBusy();
            try
            {
                // Only cancellation is caught here; any other exception leaves this method.
                invoiceResponse = await VMService.DataService.PurchasingDataserviceAPI.CreateEntityInvoice(InvoiceDetails.Entity, token);
            }
            catch (OperationCanceledException)
            {
                VMService.DialogService.Alert("Could not create invoice.");
            }
            finally
            {
                RemoveIsBusy();
            }

            if (invoiceResponse != null)
            {
                CloudDocumentUploadResponse documentUploadResponse = new CloudDocumentUploadResponse();
                ApiCloudDocumentUploadResponse documentUploadApiResponse = new ApiCloudDocumentUploadResponse();
                CreateProgess();
                if (!string.IsNullOrWhiteSpace(invoiceResponse.InvoiceDocumentIdentifier) || !string.IsNullOrWhiteSpace(invoiceResponse.InvoiceIdentifier))
                {
                    AddIsBusy();
                    // A new token is created for the upload so it is not tied to the loads that
                    // used the earlier one.
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancellationToken = CreateCurrentCancelationToken();
                    try
                    {
                        CloudEntityExtensionDetail extDetail = null;
                        // Picks one of three fixed extension table ids from the response flags,
                        // with IsCreatedInInvoiceHeader checked first and
                        // IsCreatedInUnMatchedTable second.
                        string etxTblId = invoiceResponse.IsCreatedInInvoiceHeader ? "SYST00000001" :
                        invoiceResponse.IsCreatedInUnMatchedTable ? "GLAS00000176" 
                        : "GLAS00000153";

                        List<CloudEntityExtensionDetail> extDetailList;
                        // For the invoice header, the list cached by GetAllowedExtension is
                        // reused, since that list was fetched with the same table id. The other
                        // targets fetch their own list on the upload token.
                        if (invoiceResponse.IsCreatedInInvoiceHeader)
                        {
                            extDetailList = _cloudEntityExtensionDetails;
                        }
                        else
                        {
                            extDetailList = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension(etxTblId,
                                null, cancellationToken);
                        }

                        // Matching is case-insensitive on the extension including its dot; for
                        // example, a file ending .PDF matches a detail whose extension is .pdf.
                        // Without a match nothing is uploaded, and the failure message follows
                        // later.
                        if (extDetailList != null && extDetailList.Any(x => (x.DetExtension != null)
                        && (x.DetExtension.ToLower() == new FileInfo(InvoiceDetails.UploadInvoiceFileName).Extension.ToLower())))
                        {
                            extDetail = extDetailList.FirstOrDefault(x => (x.DetExtension != null)
                            && (x.DetExtension.ToLower() == System.IO.Path.GetExtension(InvoiceDetails.UploadInvoiceFileName).ToLower()));
                        }

                        if (extDetail != null)
                        {
                            // The document is attached to InvoiceDocumentIdentifier for header
                            // invoices and to InvoiceIdentifier otherwise, under the request's
                            // accounting company.
                            documentUploadApiResponse = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(
                                new CloudFileRequestNew
                                {
                                    CoyId = InvoiceDetails.AccountingCompanyId
                                },
                                invoiceResponse.IsCreatedInInvoiceHeader ? invoiceResponse.InvoiceDocumentIdentifier : invoiceResponse.InvoiceIdentifier,
                                InvoiceDetails.UploadInvoiceFileName, "Invoice Document", true, extDetail, cancellationToken);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // The invoice already exists at this point, so only the upload is reported
                        // as failed.
                        if (invoiceResponse.IsCreatedInInvoiceHeader)
                        {
                            VMService.DialogService.Alert($"Invoice created. Document upload failed!");
                        }
                        else
                        {
                            VMService.DialogService.Alert($"Invoice created in comparator. Document upload failed!");
                        }

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                // The progress indicator made before the upload is dropped whether or not an
                // upload ran.
                CleanupProgess();
                // The description is the text after the last backslash; for example,
                // C:\Docs\inv.pdf gives inv.pdf. A blank file name gives null, which fails the
                // check below.
                string documentDescription = !string.IsNullOrWhiteSpace(InvoiceDetails.UploadInvoiceFileName) ?
                    InvoiceDetails.UploadInvoiceFileName.Split('\\').Last() : null;

                // Success needs a successful upload response, an accounting company and a document
                // description; anything else shows the failure alert below.
                if ((documentUploadResponse != null && documentUploadResponse.OperationSuccess ||
                            documentUploadApiResponse != null && documentUploadApiResponse.OperationSuccess) &&
                    !string.IsNullOrWhiteSpace(InvoiceDetails.AccountingCompanyId) &&
                    !string.IsNullOrWhiteSpace(documentDescription))
                {
                    if (invoiceResponse.IsCreatedInInvoiceHeader)
                    {
                        // The invoice audit log is written only when the response carries a
                        // voucher number. Its result is not used and cancellation is ignored, so
                        // the success message shows either way.
                        if (!string.IsNullOrWhiteSpace(invoiceResponse.VoucherNumber))
                        {
                            AddIsBusy();
                            try
                            {
                                bool success = await VMService.DataService.AccountsServiceCoreAPI.GetDocumentDataForInvoiceAuditLog(new GetDocumentDataForInvoiceAuditLogRequest
                                {
                                    CoyId = InvoiceDetails.AccountingCompanyId,
                                    InvoiceVoucherId = invoiceResponse.VoucherNumber,
                                    DocumentDescription = documentDescription
                                }, GetCurrentCancellationToken());
                            }
                            catch (OperationCanceledException)
                            {
                                //ignore
                            }
                            finally
                            {
                                RemoveIsBusy();
                            }
                        }

                        VMService.DialogService.AlertOnUI(MessageType.Information,
                               "Invoice created and document uploaded successfully.");
                    }
                    else
                    {
                        // For comparator invoices, the log is keyed by order number and supplier
                        // reference, and is skipped when either is blank.
                        if (!string.IsNullOrWhiteSpace(InvoiceDetails.OrderNumber) && !string.IsNullOrWhiteSpace(InvoiceDetails.SupplierReferenceNumber))
                        {
                            AddIsBusy();
                            try
                            {
                                bool success = await VMService.DataService.PurchasingDataserviceAPI.SaveDocumentAuditLogForEntityComparator(new EntityPODocumentLogRequest
                                {
                                    CoyId = InvoiceDetails.AccountingCompanyId,
                                    OrderNo = InvoiceDetails.OrderNumber,
                                    InvoiceNo = InvoiceDetails.SupplierReferenceNumber,
                                    DocumentDescription = documentDescription
                                }, GetCurrentCancellationToken());
                            }
                            catch (OperationCanceledException)
                            {
                                //ignore
                            }
                            finally
                            {
                                RemoveIsBusy();
                            }
                        }

                        VMService.DialogService.AlertOnUI(MessageType.Information,
                               "Invoice created in comparator and document uploaded successfully.");
                    }
                }
                else
                {
                    if (invoiceResponse.IsCreatedInInvoiceHeader)
                    {
                        VMService.DialogService.Alert($"Invoice created. Document upload failed!");
                    }
                    else
                    {
                        VMService.DialogService.Alert($"Invoice created in comparator. Document upload failed!");
                    }
                }

                // Dirty flags are cleared on the header, the lines, the parent context and this
                // view model before the refresh message is sent and the dialog closes.
                ClearAllIsDirty();
                // Tells views of this company and order to refresh, then sends true on the parent
                // context's ID token. The failure path below sends false on the same token.
                Messenger.Default.Send(new EntityChangedMessage<EntityOrderPreview>(new EntityOrderPreview { AccountingCompanyId = InvoiceDetails.AccountingCompanyId, OrderNumber = InvoiceDetails.OrderNumber }, ChangeTypes.Refresh, NavigationContext != null ? NavigationContext.ID : string.Empty));
                Messenger.Default.Send(true, NavigationContext.ParentNavigationContext.ID);
                CloseAfterSave();
            }
            else
            {
                RemoveIsBusy();
                VMService.DialogService.Alert("Could not create invoice.");

                Messenger.Default.Send(false, NavigationContext.ParentNavigationContext.ID);
            }
        }


        /// <summary>
        /// Drops the indicator as soon as it reports completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Creates the indicator only once and subscribes to its completion; CleanupProgess undoes
        /// both steps.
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
        /// Unsubscribes before dropping the reference so the old indicator keeps no link to this
        /// handler.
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
        /// Builds the dialog filter from the allowed extensions as Name|*ext pairs joined by "|",
        /// with the trailing "|" trimmed. Example: (PDF, .pdf) and (Word, .docx) give
        /// "PDF|*.pdf|Word|*.docx". When the list is null or empty, a PDF-only filter is used.
        /// </summary>
        private FileDialogParameters GetFileDialogParameters(string title = "Open", bool isMultiSelect = false)
        {
            string filterList = "";
            //need to exclude invoice doc type
            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                foreach (CloudEntityExtensionDetail doc in _cloudEntityExtensionDetails)
                {
                    filterList += doc.DetName + "|*" + doc.DetExtension + "|";
                }
                filterList = filterList.Trim('|');
            }

            FileDialogParameters parameters = new FileDialogParameters(isDefaultFilterRequired: true)
            {
                Filter = string.IsNullOrWhiteSpace(filterList) ? "Pdf Files (*.pdf)|*.pdf" : filterList,
                Title = title,
                Multiselect = isMultiSelect
            };


            return parameters;
        }

        /// <summary>
        /// Save needs the dialog not busy and a dirty, non-busy navigation context. It also needs
        /// either a consumables order, or a service order with at least one selected line;
        /// "&amp;&amp;" binds tighter than "||", so the line check applies only to service orders.
        /// </summary>
        private bool CanSave()
        {
            return !IsBusy &&  NavigationContext != null && NavigationContext.IsDirty && !NavigationContext.IsBusy
                && (IsOrderTypeConsumables || IsOrderTypeService && OrderLines != null && OrderLines.Any(x => x.IsSelected));
        }

        /// <summary>
        /// False while no lines are loaded and once a Delivery line exists, which allows one
        /// delivery line per invoice.
        /// </summary>
        private bool CanAddDelivery()
        {
            return OrderLines != null &&
                !OrderLines.Any(x => x.POAccType == InvoicePOAccountType.Delivery.GetKeyValue());
        }

        private void AddTax()
        {
            NavigateTaxDeliveryDialogView(InvoicePOAccountType.Tax);
        }

        private void AddDelivery()
        {
            NavigateTaxDeliveryDialogView(InvoicePOAccountType.Delivery);
        }

        /// <summary>
        /// Opens the tax/delivery dialog with the order's company, base currency, chart header id,
        /// order type and invoice currency. The new line comes back through TaxOrDeliveryLineAdded.
        /// CreateInvoiceOrderDetails must already be loaded.
        /// </summary>
        private void NavigateTaxDeliveryDialogView(InvoicePOAccountType accountType)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "InvoicedCoyId", CreateInvoiceOrderDetails.AccountingCompanyId },
                { "AccountType", accountType },
                { "CharterId", _chhId },
                { "OrderType", _orderTypeId },
                { "ActionToBePerformed", new Action<EntityPOInvoiceOrderLineDetailViewModel>(TaxOrDeliveryLineAdded) },
                { "CurrencyId", InvoiceDetails.CurrencyId },
                { "BaseCurrency", CreateInvoiceOrderDetails.CoyCurId }
            };

            VMService.ModuleNavigationService.Common.NavigateAddInvoiceOrderLineTaxDeliveryDialogView(NavigationContext, parameters);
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

            // Footers are recalculated and commands refreshed even when the dialog returned no
            // line.
            if (OrderLines != null)
            {
                OrderLines.CalculateFooterAmounts();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Keeps footer totals and command states current while a tax or delivery line is edited.
        /// </summary>
        private void TaxDeliveryLine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (OrderLines != null)
            {
                OrderLines.CalculateFooterAmounts();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Looks up the chart header for the accounting company and stores its Identifier in
        /// _chhId. It runs after GetOrderDetails, so it uses the company that call confirmed. A
        /// null result or a cancellation leaves _chhId as it was, and the return inside try still
        /// passes through finally, which balances busy.
        /// </summary>
        private async Task GetCoyChhIdAsync()
        {
            if (InvoiceDetails != null && !string.IsNullOrWhiteSpace(InvoiceDetails.AccountingCompanyId) && !string.IsNullOrWhiteSpace(InvoiceDetails.OrderNumber))
            {
                CancellationToken token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    Lookup details = await VMService.DataService.AccountsServiceCoreAPI.GetChartHeaderForAccCompany(
                        new GetChartHeaderForAccCompanyRequest
                        {
                            AccountingCompanyId = InvoiceDetails.AccountingCompanyId
                        }, token);

                    if (details != null)
                    {
                        _chhId = details.Identifier;
                    }
                    return;
                }
                catch (OperationCanceledException)
                {
                    //ignore
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

        }

        /// <summary>
        /// Cleans up the row with the given number, removes it, refreshes commands and recalculates
        /// the footers.
        /// </summary>
        private void Remove(int lineNumber)
        {
            if (OrderLines != null && OrderLines.Any())
            {
                EntityPOInvoiceOrderLineDetailViewModel detail = OrderLines.FirstOrDefault(x => x.LineNumber == lineNumber);
                detail.Cleanup();
                OrderLines.Remove(detail);
            }
            RaiseCommandChanges();
            if (OrderLines != null)
            {
                OrderLines.CalculateFooterAmounts();
            }
        }

        /// <summary>
        /// Called by the line collection on selection changes and by header total changes. The
        /// match flag updates only while at least one line is selected; otherwise it keeps its last
        /// value. Example: 200 invoiced on lines against a header total of 200 gives true.
        /// </summary>
        private void SelectedOrderLinesChanged()
        {
            if (InvoiceDetails != null && OrderLines != null && OrderLines.Any() && OrderLines.Any(x => x.IsSelected))
            {
                IsHeaderAndLineAmountMatch = OrderLines.TotalAmountInvoiced == InvoiceDetails.TotalInvoiceHeaderAmount;
            }
            RaiseCommandChanges();

            SetTotalAmountToValidate();
        }

        /// <summary>
        /// Accepts a file from a dialog only if its extension is valid, it is not in use, and its
        /// size is above 0 and at most 2 MB, where size is bytes / 1048576. Example: 3,145,728
        /// bytes is 3 and is refused. A refused file clears UploadInvoiceFileName.
        /// </summary>
        private void ConfirmUpload(bool? confirm, FileDialogParameters parameters)
        {
            if (confirm == true)
            {
                if (parameters.ValidateSelectedFileForExtension() && parameters.ValidateSelectedFilesForExtension())
                {
                    string fileValidateMessage = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        double length = new System.IO.FileInfo(parameters.FileName).Length;
                        double size = length / (1024 * 1024);

                        if (size > 2)
                        {
                            VMService.DialogService.Alert("Select file with size less than 2 MB");
                            InvoiceDetails.UploadInvoiceFileName = "";
                        }
                        else if(size <= 0)
                        {
                            VMService.DialogService.Alert("Cannot upload 0 byte file.");
                            InvoiceDetails.UploadInvoiceFileName = "";
                        }
                        else
                        {
                            InvoiceDetails.UploadInvoiceFileName = parameters.FileName;
                        }
                    }
                    else
                    {
                        VMService.DialogService.Alert(fileValidateMessage);
                        InvoiceDetails.UploadInvoiceFileName = "";
                    }
                }
                else
                {
                    VMService.DialogService.Alert("Cannot select file. Extension not valid.");
                    InvoiceDetails.UploadInvoiceFileName = "";
                }
            }
            else
            {
                InvoiceDetails.UploadInvoiceFileName = InvoiceDetails.UploadInvoiceFileName;
            }
        }

        /// <summary>
        /// Passed along with a merged file. It clears the chosen file name and the merge list
        /// together.
        /// </summary>
        private void RejectDocumentAction()
        {
            if (InvoiceDetails != null)
            {
                InvoiceDetails.UploadInvoiceFileName = string.Empty;
            }
            if (_documentPath != null && _documentPath.Any())
            {
                _documentPath.Clear();
            }
        }

        /// <summary>
        /// Trims the order number and copies the selected purchase-order lines, plus all tax and
        /// delivery lines, into the request entity. It then copies the header total into
        /// TotalAmount. With an empty collection, OrderLineDetails keeps whatever the entity
        /// already held; OrderLines itself must not be null.
        /// </summary>
        private void PrepareDataForSave()
        {
            InvoiceDetails.OrderNumber = InvoiceDetails.OrderNumber.Trim();

            if (OrderLines.Any())
            {
                InvoiceDetails.Entity.OrderLineDetails = new List<EvraTo.Contracts.Custom.EntityPurchasing.EntityPOInvoiceOrderLineDetail>();
                InvoiceDetails.Entity.OrderLineDetails.AddRange(OrderLines
                    .Where(x => x.IsSelected || x.POAccType != InvoicePOAccountType.PurchaseOrder.GetKeyValue())
                    .Select(x => x.Entity));
            }

            InvoiceDetails.TotalAmount = InvoiceDetails.TotalInvoiceHeaderAmount;
        }

        /// <summary>
        /// The file button opens the document picker without dropped files.
        /// </summary>
        private void OpenFile()
        {
            OpenFileWithDrag(false);
        }

        /// <summary>
        /// OpenFileAsync is always given isFetchDocument false from here.
        /// </summary>
        private void OpenFileWithDrag(bool isDrag)
        {
            OpenFileAsync(false, isDrag);
        }

        /// <summary>
        /// Opens the document picker with the current merge list and, for a drop, the dropped files
        /// after it. The picker's reply arrives through the message registered in the constructor,
        /// which calls MergeDocument.
        /// </summary>
        private void OpenFileAsync(bool isFetchDocument, bool isDrop)
        {
            if (_documentPath == null)
            {
                _documentPath = new List<Lookup>();
            }

            List<Lookup> attachments = new List<Lookup>();

            if (_documentPath != null && _documentPath.Any())
            {
                // New Lookup objects are passed, so edits the picker makes to them do not reach
                // the stored entries.
                attachments.AddRange(_documentPath.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }));
            }

            //For drag and drop
            if (isDrop && _draggedFiles != null && _draggedFiles.Any())
            {
                attachments.AddRange(_draggedFiles.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }));
            }

            Dictionary<string, object> parameter = new Dictionary<string, object>
            {
                { "Attachments", attachments },
                { "ParentId" , ID },
                { "IsDrop", isDrop },
                { "IsOpenPreviousSelectedLocation", true }
            };

            // Extensions are passed only once loaded; otherwise the picker opens without them.
            if (_cloudEntityExtensionDetails != null)
            {
                parameter.Add("CloudDocExtensions", _cloudEntityExtensionDetails);
            }

            VMService.ModuleNavigationService.Invoicing.NavigateEntityAddNonPoDocument(NavigationContext, parameter);
        }

        /// <summary>
        /// Replaces the merge list with the picker's selection and merges the chosen PDFs into one
        /// file in the user's application data folder. If the merged file exists and passes the
        /// in-use, extension and size checks (above 0, at most 10 MB), it becomes the upload file;
        /// otherwise the file name is cleared. It is async void because it is a message handler.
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
            // New Lookup copies are stored so later changes to the message's list do not affect
            // this one.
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
                    // The merge runs on a worker thread, so its warning is raised through
                    // AlertOnUI.
                    await Task.Run(() =>
                    {
                        string targetDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        SharedFunctions.DeleteFileByPath(InvoiceDetails.UploadInvoiceFileName);

                        // The merged name is the first document's description followed by the
                        // fixed merge suffix.
                        string temFileName = "";
                        if (_documentPath != null && _documentPath.Any())
                        {
                            temFileName = _documentPath.FirstOrDefault().Description
                                + DocumentMergeSuffixCategory.EntityPOInvoiceMergedDoc.GetKeyValue();
                        }
                        string fileName = GetNextFileName(temFileName);
                        encryptedFilePath = Path.Combine(targetDirectory, fileName);

                        AddIsBusy();

                        try
                        {
                            try
                            {
                                // Each Identifier holds a source path, and the array keeps the
                                // list order. A merge failure shows a warning, and the File.Exists
                                // check below decides what follows.
                                PdfDocumentBase output = PdfDocument.MergeFiles(_documentPath.Select(x => x.Identifier).ToArray());
                                output.Save(encryptedFilePath, Spire.Pdf.FileFormat.PDF);
                                output.Close();
                            }
                            catch (Exception mergeEx)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Warning, SharedFunctions.GetSpirePdfMergeExceptionMessage(mergeEx));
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

                // Only an existing merged file goes through validation; otherwise the upload name
                // and the merge list are cleared.
                if (!string.IsNullOrWhiteSpace(encryptedFilePath) && File.Exists(encryptedFilePath))
                {
                    FileDialogParameters parameters = GetFileDialogParameters(title: "Open", isMultiSelect: true);
                    string invalidReason = string.Empty;
                    List<string> validFileNames = new List<string>();
                    bool isValid = true;

                    parameters.FileName = encryptedFilePath;
                    string fileValidateMessage = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        if (string.IsNullOrEmpty(Path.GetExtension(parameters.FileName))
                                    || !parameters.ValidateSelectedFileForExtension())
                        {
                            invalidReason += $"Sorry! File {encryptedFilePath} is not an acceptable type." + Environment.NewLine;
                            isValid = false;
                        }

                        // Size uses floating division; for example, 5,242,880 bytes gives 5.0 and
                        // passes. Anything above 10 fails, as does 0.
                        double size = new FileInfo(encryptedFilePath).Length / (1024.0 * 1024.0);

                        if (size > 10)
                        {
                            invalidReason += $"File {encryptedFilePath} is greater than 10 MB!" + Environment.NewLine;
                            isValid = false;
                        }
                        else if(size <= 0)
                        {
                            invalidReason += $"Sorry! Size of file {encryptedFilePath} is 0 bytes." + Environment.NewLine;
                            isValid = false;
                        }
                    }
                    else
                    {
                        invalidReason += fileValidateMessage;
                        isValid = false;
                    }
                    // Cleared before the outcome is applied, so an invalid merge leaves no upload
                    // file.
                    InvoiceDetails.UploadInvoiceFileName = null;
                    if (!string.IsNullOrWhiteSpace(invalidReason))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, invalidReason);
                    }
                    if (isValid)
                    {
                        InvoiceDetails.UploadInvoiceFileName = encryptedFilePath;
                        // RejectDocumentAction, which clears the file name and the merge list, is
                        // handed over together with the new name.
                        InvoiceDetails.OnInvoiceFileNameChanged(RejectDocumentAction);
                    }
                }
                else
                {
                    InvoiceDetails.UploadInvoiceFileName = null;
                    if (_documentPath != null && _documentPath.Any())
                    {
                        _documentPath.Clear();
                    }
                }
            }

        }

        private string GetNextFileName(string fileName)
        {
            // Pdf Merged.pdf, 
            // Pdf Merged(1).pdf, 
            // Pdf Merged(2).pdf
            string ext = Path.GetExtension(fileName);
            // i holds the current suffix: the first pass inserts (1) before the extension, and
            // later passes swap (i) for (i+1). A name with no existing file comes back unchanged.
            int i = 0;
            while (File.Exists(fileName))
            {
                if (i == 0)
                    fileName = fileName.Replace(ext, "(" + ++i + ")" + ext);
                else
                    fileName = fileName.Replace("(" + i + ")" + ext, "(" + ++i + ")" + ext);
            }
            return fileName;
        }

        /// <summary>
        /// Checks each dropped path as a merged file is checked: not in use, an accepted extension,
        /// and above 0 and at most 10 MB. It opens the picker with the files that pass and opens
        /// nothing when none pass. Data that is not a file list is ignored.
        /// </summary>
        private void DropFile(DragEventArgs drgevent)
        {
            if (_draggedFiles == null)
            {
                _draggedFiles = new List<Lookup>();
            }

            if (_draggedFiles != null && _draggedFiles.Any())
            {
                _draggedFiles.Clear();
            }

            // Marked handled before the format check, so the event stops here for every drop.
            drgevent.Handled = true;

            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = ((string[])drgevent.Data.GetData(DataFormats.FileDrop));

                FileDialogParameters parameters = GetFileDialogParameters(title: "Open", isMultiSelect: true);
                // FileNames holds the whole drop, while FileName moves to each file in turn for
                // the per-file checks.
                parameters.FileNames = files;
                string invalidReason = string.Empty;
                List<string> validFileNames = new List<string>();

                foreach (string f in files)
                {
                    bool isValid = true;
                    parameters.FileName = f;

                    string fileValidateMessage = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        if (string.IsNullOrEmpty(Path.GetExtension(parameters.FileName))
                                    || !parameters.ValidateSelectedFileForExtension())
                        {
                            invalidReason += $"Sorry! File {f} is not an acceptable type." + Environment.NewLine;
                            isValid = false;
                        }

                        double size = new FileInfo(f).Length / (1024.0 * 1024.0);

                        if (size > 10)
                        {
                            invalidReason += $"File {f} is greater than 10 MB!" + Environment.NewLine;
                            isValid = false;
                        }
                        else if(size <= 0)
                        {
                            invalidReason += $"Sorry! Size of file {f} is 0 bytes." + Environment.NewLine;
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
                        validFileNames.Add(f);
                    }
                }

                if (validFileNames != null && validFileNames.Any())
                {
                    if (_draggedFiles == null)
                    {
                        _draggedFiles = new List<Lookup>();
                    }
                    // Identifier keeps the full path and Description the name without its
                    // extension.
                    _draggedFiles.AddRange(validFileNames.Select(x => new Lookup { Identifier = x, Description = System.IO.Path.GetFileNameWithoutExtension(x) }));

                    OpenFileWithDrag(true);
                }
            }
        }

        /// <summary>
        /// Reacts to a new company/order pair in a fixed order: order details, then the chart
        /// header id, then a line collection built with both and refreshed. It is skipped while
        /// _isDataLoading is set. Being async void, it is not awaited by its callers.
        /// </summary>
        private async void OnCoyOrderChanged()
        {
            if (!_isDataLoading)
            {
                await GetOrderDetails();
                await GetCoyChhIdAsync();

                if (CreateInvoiceOrderDetails != null && !string.IsNullOrWhiteSpace(InvoiceDetails.AccountingCompanyId)
                    && !string.IsNullOrWhiteSpace(InvoiceDetails.OrderNumber))
                {

                    // The collection calls SelectedOrderLinesChanged on selection changes and
                    // OnOrderLinesRefreshComplete when loading ends. CoyCurId, CurrencyId and
                    // CoyCmpId are passed as they stand.
                    OrderLines = new EntityPOInvoiceOrderLineEditableCollection(NavigationContext, InvoiceDetails.AccountingCompanyId,
                        InvoiceDetails.OrderNumber, _chhId, SelectedOrderLinesChanged, _orderTypeId, OnOrderLinesRefreshComplete,
                        CreateInvoiceOrderDetails.CoyCurId, InvoiceDetails.CurrencyId, CreateInvoiceOrderDetails.CoyCmpId);

                    // Status from the navigation parameters is set before Refresh is called.
                    OrderLines.SetOrderStatus(_psoId, _psoName);

                    OrderLines.Refresh();

                    InvoiceDetails.InvoiceDate = DateTime.Now;
                    InvoiceDetails.SetStartMarkDirty();
                }
            }
        }

        /// <summary>
        /// Both properties read OrderLines, whose rows arrive asynchronously, so bindings are told
        /// to re-read them once the load ends.
        /// </summary>
        private void OnOrderLinesRefreshComplete()
        {
            RaisePropertyChanged(() => IsConsumablesWODetailLines);
            RaisePropertyChanged(() => IsMatchAllItemsVisible);
        }

        /// <summary>
        /// Sets SupplierId for a supplier chosen in the lookup. On a new token, it checks the
        /// supplier's currencies and loads its payment terms in parallel without waiting. Clearing
        /// the lookup clears SupplierId and PaymentTerms.
        /// </summary>
        private void OnSelectedCompanyChange(BaseScrollItem<CompanySearchResponse> supplier)
        {
            CancellationToken cancelToken = GetCurrentCancellationToken();
            if (supplier != null && supplier.Entity != null)
            {
                InvoiceDetails.SupplierId = supplier.Entity.CompanyId;
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken2 = CreateCurrentCancelationToken();
#pragma warning disable CS4014
#pragma warning disable VSTHRD110 // Observe result of async calls
                // Not awaited: both tasks keep running after the handler returns, and each
                // balances its own busy count.
                Task.WhenAll(GetInvoiceSupplierCurrency(supplier.Entity, cancelToken2), GetCompanyPaymentTermsByCompanyId(cancelToken2));
#pragma warning restore VSTHRD110 // Observe result of async calls
#pragma warning restore CS4014
            }
            else
            {
                InvoiceDetails.SupplierId = null;
                PaymentTerms = null;
            }
        }

        /// <summary>
        /// Keeps the supplier only if one of its currencies equals the invoice currency; otherwise
        /// it warns and clears the lookup selection and PaymentTerms. An empty or cancelled
        /// currency list leaves only the SupplierId already set by the caller.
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
                    if (InvoiceDetails != null && !currencyList.Any(x => x.CurId == InvoiceDetails.CurrencyId))
                   {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot select supplier. Invoice curency is not available for selected supplier.");
                        if (SupplierLookup != null)
                        {
                            SupplierLookup.SelectedItem = null;
                            PaymentTerms = null;
                        }

                   }
                    else
                   {
                        InvoiceDetails.SupplierId = supplier.CompanyId;
                        InvoiceDetails.SupplierName = supplier.CompanyName;
                    }
                }

            }
        }

        /// <summary>
        /// Applies the same rule as the overload that takes a company id, but reads
        /// InvoiceDetails.SupplierId, so that id must be set first.
        /// </summary>
        private async Task GetCompanyPaymentTermsByCompanyId(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                CompanyPaymentTerms companyPaymentTerm = await VMService.DataService.PurchasingDataserviceAPI
                .GetCompanyPaymentTermsByCompanyId(InvoiceDetails.SupplierId, cancelToken);

                PaymentTerms = (companyPaymentTerm != null && (companyPaymentTerm.LocationCode == "GLAS" ||
                    companyPaymentTerm.LocationCode == null)) ? companyPaymentTerm.CreditDays : null;

                PaymentTerms = PaymentTerms ?? 15; //default - 15 days
                
            }
            catch (OperationCanceledException)
            {
                //Ignore
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Opens the ledger for a voucher of the current company as an entity direct invoice. The
        /// second argument joins voucher and company; for example, V1 and C1 give V1C1. Nothing
        /// happens without a company.
        /// </summary>
        private void NavigateToVoucher(string selectedVoucher)
        {
            if(InvoiceDetails != null && !string.IsNullOrEmpty(InvoiceDetails.AccountingCompanyId))
            {
                Dictionary<string, object> param = new Dictionary<string, object>();

                     param.Add("voucherId", selectedVoucher);
                     param.Add("accountingCompanyId", InvoiceDetails.AccountingCompanyId);
                     param.Add("voucherType", JournalType.EntityDirectInvoice.GetKeyValue());

                VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(param,
                    selectedVoucher + InvoiceDetails.AccountingCompanyId);
            }
        }

        /// <summary>
        /// Voucher navigation is enabled only when the module list contains one named Ledger. It
        /// starts false, so a failed load leaves it off.
        /// </summary>
        private async Task GetModuleRights(CancellationToken token)
        {
            IsNavigateVoucher = false;
            AddIsBusy();

            try
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.Module> moduleList = await VMService.ModuleService.GetModules();

                IsNavigateVoucher = moduleList != null && moduleList.Any(x => x.ModuleName == "Ledger");
            }
            catch (OperationCanceledException)
            {

                //ignore
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Caches the allowed extensions for the fixed table id. The file dialog filter, the picker
        /// and header-invoice uploads use them, and a cancellation leaves the previous list.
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
                //ignore
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion [Private Methods]

        #region [Cleanup]

        /// <summary>
        /// Clears dirty state on the header, the collection, each dirty row, the parent navigation
        /// context and this view model, in that order.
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
                    _orderLines.Where(x => x.IsDirty).ToList().ForEach(row => row.ClearIsDirty());
                }
            }
            if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
            {
                NavigationContext.ParentNavigationContext.ClearIsDirty();
            }
            ClearIsDirty();
        }
        /// <summary>
        /// Dirty flags are cleared while the header and lines still exist. They are then cleaned up
        /// and dropped, and the command fields are released before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            ClearAllIsDirty();

            if (_invoiceDetails != null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }
            if (_createInvoiceOrderDetails != null)
            {
                _createInvoiceOrderDetails = null;
            }
            if (_orderLines != null)
            {
                _orderLines.Cleanup();
                _orderLines = null;
            }

            _saveCommand = null;
            _addTaxCommand = null;
            _addDeliveryCommand = null;
            _openFileCommand = null;
            _progress = null;
            _removeCommand = null;
            _dropFileCommand = null;

            base.Cleanup();
        }

        #endregion [Cleanup]
    }
}

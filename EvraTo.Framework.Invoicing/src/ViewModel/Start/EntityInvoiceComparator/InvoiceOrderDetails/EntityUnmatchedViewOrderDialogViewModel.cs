/*
 * Loads and shows one unmatched invoice together with its purchase order in a dialog. Refresh
 * reads an "InvoiceId" from the caller's parameter dictionary, cancels any earlier load, then runs
 * three loads in parallel under one new token: the user's Purchasing module rights, the order
 * header with its lines, and the editable invoice detail. Only after all three finish does it
 * fetch the invoice's document, because that step reads EttId from the invoice detail set by the
 * parallel step. NavigateOrderCommand later uses the rights and the invoice's company and order
 * number to open the order in the Purchasing module.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntityPO;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.InvoiceOrderDetails
{
    public class EntityUnmatchedViewOrderDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        /// <summary>
        /// Replaced as a whole by GetInvoiceDetails on each refresh. GetDocumentDetails and
        /// NavigateOrder read it afterwards.
        /// </summary>
        private EditEntityComparatorInvoiceDetailViewModel _orderInvoiceDetails;
        public EditEntityComparatorInvoiceDetailViewModel OrderInvoiceDetails
        {
            get { return _orderInvoiceDetails; }
            set { Set(() => OrderInvoiceDetails, ref _orderInvoiceDetails, value); }
        }

        private EntityInvoiceOrderDetailsViewModel _orderDetails;
        public EntityInvoiceOrderDetailsViewModel OrderDetails
        {
            get { return _orderDetails; }
            set { Set(() => OrderDetails, ref _orderDetails, value); }
        }

        /// <summary>
        /// Lines shown in ascending LineNo order, rebuilt as a new collection on each successful
        /// GetDetails.
        /// </summary>
        private SpecialisedObservableCollection<EntityInvoiceOrderLineDetailsViewModel> _orderLinesDetails;
        public SpecialisedObservableCollection<EntityInvoiceOrderLineDetailsViewModel> OrderLinesDetails
        {
            get { return _orderLinesDetails; }
            set { Set(() => OrderLinesDetails, ref _orderLinesDetails, value); }
        }

        private bool _hasPurchasingRights;
        public bool HasPurchasingRights
        {
            get { return _hasPurchasingRights; }
            set { Set(() => HasPurchasingRights, ref _hasPurchasingRights, value); }
        }

        /// <summary>
        /// Local path of the invoice's document. It is reset to null at the start of each document
        /// fetch, so a failed or skipped fetch never leaves the previous invoice's path.
        /// </summary>
        private string _filePath;
        public string FilePath
        {
            get { return _filePath; }
            set { Set(() => FilePath, ref _filePath, value); }
        }

        private RelayCommand _navigateOrderCommand;
        /// <summary>
        /// Built lazily on first access. Cleanup nulls the field, so any later access builds a
        /// fresh command.
        /// </summary>
        public RelayCommand NavigateOrderCommand => _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand(NavigateOrder));
        #endregion

        #region Constructor
        public EntityUnmatchedViewOrderDialogViewModel() : base("View Order Details", "View Order Details", null)
        {
            // Sample data only for the designer. At run time the properties stay empty until
            // Refresh loads them.
            if (IsInDesignMode)
            {
                int ordinal = 107;
                Dictionary<string, object> inputParameter = new Dictionary<string, object> { { "InvoiceId", "D90200000122" } };
                OrderInvoiceDetails = new EditEntityComparatorInvoiceDetailViewModel(
                    new EditEntityComparatorInvoiceDetail
                    {
                        AccountingCompanyId = "VPLN",
                        OrderNumber = "00154",
                        SupplierName = "Test Entity Client",
                        Currency = "USD",
                        TotalAmount = ordinal,
                    }, NavigationContext.DesignContext());
            }

        }
        #endregion

        #region Methods
        private async Task GetDocumentDetails(CancellationToken token)
        {
            // The inner check repeats the outer one. A document is requested only when the invoice
            // has a non-blank EttId.
            FilePath = null;
            if (OrderInvoiceDetails != null)
            {
                if (OrderInvoiceDetails != null && !string.IsNullOrWhiteSpace(OrderInvoiceDetails.EttId))
                {
                    ProgressIndicator progress = new ProgressIndicator();
                    try
                    {
                        IVGroupDocumentServiceAPI service = VMService.DataService.SolmeLixDocumentServiceAPI;
                        DownloadDocumentRequest request = new DownloadDocumentRequest
                        {
                            EttId = OrderInvoiceDetails.EttId,
                            EtxId = "GLAS00000176",
                        };
                        // Asks the service to return the file without showing it in the download
                        // list or opening it. The dialog only keeps the path.
                        CustomQueueRequest customQueueRequest = new CustomQueueRequest { HideDownloadedDocumentOnUI = true, OpenDownloadedFile = false, };
                        //Note: Below service provides filepath if document is downloaded else it downloads documemnt in tempfolder and provides filepath
                        FilePath = await service.DownloadDocument(request, customQueueRequest, token);
                    }
                    catch (OperationCanceledException) { }
                }
            }
        }

        private async Task GetInvoiceDetails(string invoiceId,CancellationToken token)
        {
            EditEntityComparatorInvoiceDetail invoiceDetails = null;
            // Busy is released in finally, so each AddIsBusy is matched even when the call throws
            // or is cancelled.
            AddIsBusy();
            try
            {
                invoiceDetails = await VMService.DataService.PurchasingDataserviceAPI.GetEntityUnmatchedDetailForEdit(invoiceId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the try block. A cancelled fetch therefore still replaces
            // OrderInvoiceDetails, wrapping a null model.
            OrderInvoiceDetails = new EditEntityComparatorInvoiceDetailViewModel(invoiceDetails, NavigationContext);
        }

        private void NavigateOrder()
        {
            // Does nothing unless the user has Purchasing rights and both the company id and the
            // order number are non-empty.
            if (HasPurchasingRights && OrderInvoiceDetails != null && !string.IsNullOrEmpty(OrderInvoiceDetails.AccountingCompanyId) && !string.IsNullOrEmpty(OrderInvoiceDetails.OrderNumber))
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(OrderInvoiceDetails.OrderNumber, OrderInvoiceDetails.AccountingCompanyId);
            }
        }

        private async Task GetModuleRights(CancellationToken token)
        {
            // Set to false before the lookup, so cancellation or an empty module list leaves the
            // user without rights.
            HasPurchasingRights = false;
            AddIsBusy();
            try
            {
                //to identify if user has access to Purchasing module
                var moduleList = await VMService.ModuleService.GetModules();
                // Matches the module name exactly and case-sensitively. A null list counts as no
                // rights.
                HasPurchasingRights = moduleList != null && moduleList.Any(x => x.ModuleName == "Purchasing");
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetDetails(string invoiceId, CancellationToken token)
        {
            EntityInvoiceOrderDetails orderInvoiceDetails = null;
            AddIsBusy();
            try
            {
                orderInvoiceDetails = await VMService.DataService.AccountsServiceCoreAPI.GetEntityOrderDetailForInvUnmatched(invoiceId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // When the fetch was cancelled or returned nothing, OrderDetails and OrderLinesDetails
            // keep their earlier values.
            if (orderInvoiceDetails != null)
            {
                List<EntityInvoiceOrderLineDetails> sortedOrderLinesDetails = null;
                if (orderInvoiceDetails != null)
                {
                    sortedOrderLinesDetails = orderInvoiceDetails.InvoiceOrderLines;
                    // Sorts the returned list in place. For example, lines numbered 3, 1, 2 become
                    // 1, 2, 3. A null list is skipped and then yields an empty collection.
                    sortedOrderLinesDetails?.Sort((x, y) => x.LineNo.CompareTo(y.LineNo));
                    OrderLinesDetails = new SpecialisedObservableCollection<EntityInvoiceOrderLineDetailsViewModel>((sortedOrderLinesDetails ?? new List<EntityInvoiceOrderLineDetails>()).Select(x => new EntityInvoiceOrderLineDetailsViewModel(x, NavigationContext)));
                }
                OrderDetails = new EntityInvoiceOrderDetailsViewModel(orderInvoiceDetails, NavigationContext);
            }


        }

        #endregion

        #region Overridden Methods
        protected override async void Refresh(object parameter)
        {
            // A null parameter, a parameter that is not a string-to-object dictionary, or an empty
            // dictionary loads nothing and goes straight to base.Refresh.
            if (parameter != null)
            {
                //Get Invoice ID if provided from caller
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null && inputParameter.Any())
                {
                    string invoiceId = null;
                    if (inputParameter.ContainsKey("InvoiceId"))
                    {
                        // If the key is missing, invoiceId stays null and is still passed to both
                        // data calls.
                        invoiceId = Convert.ToString(inputParameter["InvoiceId"]);
                    }
                    // Cancels the token of any earlier refresh that is still running, so its late
                    // results are cut short before new ones arrive.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    // The three calls only set their own properties, so they can run in parallel.
                    // Each one ends its own busy state.
                    var tasks = new[]
                   {
                            GetModuleRights(token), //Populate HasPurchaseRights
                            GetDetails(invoiceId, token), //Populate OrderDetails
                            GetInvoiceDetails(invoiceId,token),// InvoiceDetails
                        };
                    await Task.WhenAll(tasks);
                    // Must follow WhenAll, because it needs the EttId from the invoice detail
                    // loaded above.
                    await GetDocumentDetails(token);
                }
            }
            // Runs after all loading, including when nothing was loaded. Because this method is
            // async void, an exception from the loads escapes before reaching this call.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // Writes the backing fields directly rather than the properties, so no change
            // notifications are raised while tearing down. Child view models are cleaned up before
            // their references are dropped.
            if (_orderInvoiceDetails != null)
            {
                _orderInvoiceDetails.Cleanup();
                _orderInvoiceDetails = null;
            }
            if (_orderLinesDetails != null)
            {
                _orderLinesDetails.Clear();
                _orderLinesDetails = null;
            }

            if (_orderDetails != null)
            {
                _orderDetails.Cleanup();
                _orderDetails = null;
            }
            _navigateOrderCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}

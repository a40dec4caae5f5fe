/*
 * Shows the notes and attachments tab of a freight order. The constructor stores the order number
 * and accounting company id. Initialise uses them to build and refresh a documents list and to
 * start loading the order's purchase details. That load is started without being awaited, so the
 * tab's busy state covers only the synchronous setup. Cleanup releases the purchase details and
 * the list before the base class cleans up.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewFreightOrder
{
    public class FreightOrderAttachmentsTabViewModel : TabItemViewModel<ViewOrderParamters>
    {
        private string _freightOrder;
        private string _coyId;
        
        private FreightOrderDocumentsListViewModel _items;
        private PurchOrderDetailsViewModel _purchaseOrder;

        public FreightOrderDocumentsListViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public PurchOrderDetailsViewModel PurchaseOrder
        {
            get { return _purchaseOrder; }
            set { Set(() => PurchaseOrder, ref _purchaseOrder, value); }
        }

        public FreightOrderAttachmentsTabViewModel( INavigationContext navigationContext, string freightOrderId, string coyId) : base(navigationContext, "NOTES & ATTACHMENTS", false)
        {
            _freightOrder = freightOrderId;
            _coyId = coyId;
        }

        /// <summary>
        /// Design-time constructor with a design navigation context and an empty title. It sets no
        /// ids, so GetPurchaseOrderAsync requests nothing.
        /// </summary>
        public FreightOrderAttachmentsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            if (IsInDesignMode)
            {

            }
        }

        public override void Initialise()
        {
            Items = new FreightOrderDocumentsListViewModel(NavigationContext);
            AddIsBusy();
            if (Items != null)
            {
                Items.CleanupItems();
            }

            // The earlier purchase details are released before reloading, so PurchaseOrder stays
            // null if the ids turn out to be blank.
            CleanupPurchaseOrder();

            Items.SetDataForRefresh(_coyId, _freightOrder);
            Items.Refresh();

            
            // Not awaited: RemoveIsBusy below runs before the purchase details arrive, and the
            // task's outcome is not observed here.
            var t1 = GetPurchaseOrderAsync();

            RemoveIsBusy();

            return;
        }

        private async Task GetPurchaseOrderAsync()
        {
            PurchOrderDetails purchaseOrder = null;
            // Both ids must be non-blank; otherwise nothing is requested.
            if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(_freightOrder))
            {
                var req = new PurchOrderDetails
                {
                    CoyId = _coyId,
                    OrdOrderNo = _freightOrder
                };
                // Cancelling the previous token makes a repeated Initialise supersede a request
                // that is still pending.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                try
                {
                    purchaseOrder = await VMService.DataService.PurchasingDataserviceAPI.GetPurchaseOrderDetails(req, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    //We ok :)

                }

                // On a null or cancelled result an empty details view model is set instead, so the
                // bindings still have an object.
                if (purchaseOrder != null)
                {
                    PurchaseOrder = new PurchOrderDetailsViewModel(purchaseOrder,NavigationContext, true);
                }
                else
                {
                    PurchaseOrder = new PurchOrderDetailsViewModel(NavigationContext, true);
                }
            }

        }

        public override void Cleanup()
        {
            CleanupPurchaseOrder();

            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            base.Cleanup();
        }


        private void CleanupPurchaseOrder()
        {
            if (PurchaseOrder != null)
            {
                PurchaseOrder.Cleanup();
                PurchaseOrder = null;
            }
        }
    }
}

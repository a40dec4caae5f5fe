/*
 * Fetches the orders for one vessel into a collection of order view models and reports selection
 * and refresh events to its owner through two Action callbacks. The owner must call SetParameters
 * with a request before a refresh can fetch anything. A request that lacks a vessel id, or lacks
 * both a port id and a pos id, adds nothing. When FetchOnlyOpen is set, orders with status
 * CompletetalteFen, CancelledInVoyage, PendingInVoyage or ConfirmedInVoyage are left out. Each
 * item created receives the collection's purchasing access flag and forwards its own selection
 * changes to the same callback the collection raises.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Contracts.Custom.PortPlanning;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortOrdersCollectionViewModel : BaseEntityCollection<PortOrderDetailViewModel>
    {
        /// <summary>
        /// These are public fields rather than events, so assigning one replaces any earlier
        /// handler; Cleanup sets both to null.
        /// </summary>
        public Action OnSelectionChanged;
        public Action OnRefreshComplete;

        PortOrderRequest _request;
        bool _fetchOnlyOpen;
        bool _hasAddButton = true;
        /// <summary>
        /// The value is copied into each item when it is created, so changing HasPurchasingAccess
        /// later leaves existing items unchanged.
        /// </summary>
        bool _hasPurchasingAcccess;

        public bool FetchOnlyOpen
        {
            get { return _fetchOnlyOpen; }
            set { Set(() => FetchOnlyOpen, ref _fetchOnlyOpen, value); }
        }

        public bool HasAddButton
        {
            get { return _hasAddButton; }
            set { Set(() => HasAddButton, ref _hasAddButton, value); }
        }

        public bool HasPurchasingAccess
        {
            get { return _hasPurchasingAcccess; }
            set { Set(() => HasPurchasingAccess, ref _hasPurchasingAcccess, value); }
        }


        public PortOrdersCollectionViewModel(INavigationContext context, bool fetchOnlyOpen = false) : base(context) 
        {
            FetchOnlyOpen = fetchOnlyOpen;
        }
        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            List<PortOrderDetail> orders = null;
            
            try
            {
                // The service is called only with a vessel id plus at least one of a port id or a
                // pos id: VesselId "V1" with only PosId set is enough, but VesselId "V1" alone is
                // not.
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId) && (!string.IsNullOrWhiteSpace(_request.PortId) || !string.IsNullOrWhiteSpace(_request.PosId)))
                {
                    orders = await this.VMService.DataService.PortPlanningService.GetPortOrders(_request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Cancellation leaves orders null, so nothing is added, but OnRefreshComplete is
                // still raised below.
                RemoveIsBusy();
            }

            // Any with the same predicate confirms that at least one order passes the filter
            // before AddRange receives the filtered sequence.
            if (FetchOnlyOpen && orders != null && orders.Any(x => x.OrderStatus != PurchaseOrderStatus.CompletetalteFen && x.OrderStatus != PurchaseOrderStatus.CancelledInVoyage && x.OrderStatus != PurchaseOrderStatus.PendingInVoyage && x.OrderStatus != PurchaseOrderStatus.ConfirmedInVoyage))
            {
                // Each item gets RaiseOnSelectionChanged as its callback, so a selection change
                // inside an item reaches the owner's OnSelectionChanged.
                this.AddRange(orders.Where(x => x.OrderStatus != PurchaseOrderStatus.CompletetalteFen && x.OrderStatus != PurchaseOrderStatus.CancelledInVoyage && x.OrderStatus != PurchaseOrderStatus.PendingInVoyage && x.OrderStatus != PurchaseOrderStatus.ConfirmedInVoyage).Select(order => new PortOrderDetailViewModel(order, NavigationContext) { OnSelectionChanged = RaiseOnSelectionChanged, HasPurchasingAccess = _hasPurchasingAcccess }));
            }
            else if(orders != null && orders.Any())
            {
                this.AddRange(orders.Select(order => new PortOrderDetailViewModel(order, NavigationContext) { OnSelectionChanged = RaiseOnSelectionChanged, HasPurchasingAccess = _hasPurchasingAcccess }));
            }

            // This runs after every refresh that throws nothing other than a cancellation,
            // including one with no request set or no orders returned.
            RaiseOnRefreshComplete();
        }

        protected override void OnSelectedItemChanged()
        {
            // The owner's callback runs before the base class handles the new selection.
            RaiseOnSelectionChanged();
            base.OnSelectedItemChanged();
        }

        private void InsertAddButton()
        {
            // The placeholder carries only the request's vessel id, which is null when no request
            // has been set.
            PortOrderDetailViewModel buttonViewModel = new PortOrderDetailViewModel(new PortOrderDetail() { VesselId = _request?.VesselId }, NavigationContext);
            buttonViewModel.IsAddButton = true;
            buttonViewModel.HasPurchasingAccess = _hasPurchasingAcccess;
            base.Add(buttonViewModel);
        }

        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        public void SetParameters(PortOrderRequest request)
        {
            _request = request;
        }

        public bool CanComplete()
        {
            return SelectedItem != null;
        }

        public void Complete()
        {
            // Only the selected item is completed, and CanComplete uses the same null check.
            if (SelectedItem != null)
            {
                SelectedItem.Complete();
            }
        }

        public bool CanPostPoneToNextPort()
        {
            // Unlike completion, this is offered when any item allows it, not only the selected
            // item; CanCancel follows the same rule.
            return Items != null && Items.Any(order => order.CanPostPoneToNextPort());
        }

        public void PostPoneToNextPort()
        {

        }

        public bool CanCancel()
        {
            return Items != null && Items.Any(order => order.CanCancel());
        }

        public void Cancel()
        {

        }

        private void RaiseOnSelectionChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        public override void Cleanup()
        {
            // The handlers and the request are cleared, so a later Refresh fetches nothing until
            // SetParameters is called again.
            OnRefreshComplete = null;
            OnSelectionChanged = null;
            _request = null;
            base.Cleanup();
        }
    }
}

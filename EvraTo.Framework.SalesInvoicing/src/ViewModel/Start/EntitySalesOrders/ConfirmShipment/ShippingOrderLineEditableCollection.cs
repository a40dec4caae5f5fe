/*
 * Editable collection of the shipping lines of one sales order. The lines are loaded from the
 * sales order service, then enriched with spare part and category names from the purchasing
 * service. SetData must be called with a company id and an order number before RefreshItems, or
 * the refresh does nothing. Each line view model is built with OnSelect: selecting fills an empty
 * delivery date from DeliveryDate, and deselecting clears the quantity and the date.
 * UpdateReceivedDate re-applies OnSelect to the selected lines whenever DeliveryDate changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.ConfirmShipment
{
    public class ShippingOrderLineEditableCollection : BaseEditableCollection<ShippingOrderLineResponseViewModel>
    {
        /// <summary>
        /// Invoked only after a load that returned at least one line, once enrichment is done.
        /// </summary>
        public Action OnRefreshComplete;
        private string _accountingCompanyId;
        private string _orderNumber;
        /// <summary>
        /// Handed to each line view model as it is created, so it must be set before RefreshItems
        /// runs.
        /// </summary>
        private List<PurchasingAttributeLookupCodeDetail> _orderLineStatus;
        private DateTime? _deliveryDate;

        public List<PurchasingAttributeLookupCodeDetail> OrderLineStatus
        {
            get
            {
                return _orderLineStatus;
            }
            set
            {
                Set(() => OrderLineStatus, ref _orderLineStatus, value);
            }
        }

        public DateTime? DeliveryDate
        {
            get
            {
                return _deliveryDate;
            }
            set
            {
                if (Set(() => DeliveryDate, ref _deliveryDate, value))
                {
                    UpdateReceivedDate();
                }
            }
        }

        public ShippingOrderLineEditableCollection(INavigationContext navigationContext)
            : base(navigationContext)
        {

        }

        public override async Task RefreshItems(System.Threading.CancellationToken token)
        {
            // Both identifiers are required; without them no request is sent and command states
            // are not refreshed.
            if (!string.IsNullOrEmpty(_accountingCompanyId)
                && !string.IsNullOrEmpty(_orderNumber))
            {
                List<SalesOrderLineDetails> response = null;

                AddIsBusy();
                // A cancelled request is swallowed and leaves response null, so no lines are
                // added. Any other exception propagates after the busy counter is released.
                try
                {
                    response = await VMService
                                     .DataService
                                     .SalesOrderServiceCoreAPI
                                     .GetSaleOrderLineDetails(new SalesOrderRequest()
                                     {
                                         AccountingCompanyId = _accountingCompanyId,
                                         OrderNumber = _orderNumber
                                     }, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Any())
                {
                    // Distinct ids send each product only once. Both lookups run one after the
                    // other and use GetCurrentCancellationToken rather than the token passed in.
                    List<SparePartDetails> sparePartDetails = await GetSparePartDetails(response.Select(x => x.EpiId).Distinct().ToList(), GetCurrentCancellationToken());

                    List<EntCategoryDetails> entCategoryDetails = await GetEntCategoryDetails(response.Select(x => x.EppId).Distinct().ToList(), GetCurrentCancellationToken());

                    // Lines are ordered by SorLineNo before being added, and each gets OnSelect as
                    // its selection callback.
                    AddRange(response.Select(y => new ShippingOrderLineResponseViewModel(y, NavigationContext, OrderLineStatus, OnSelect))
                                .OrderBy(x => x.SorLineNo));

                    // The loop iterates a snapshot of Items.
                    foreach (var item in Items.ToList())
                    {
                        // A missing lookup list or no match for EpiId leaves the line's product
                        // name, reference and unit unchanged.
                        SparePartDetails sparePart = (sparePartDetails != null && sparePartDetails.Any()) ? sparePartDetails.FirstOrDefault(s => s.EpiId == item.EpiId) : null;
                        if (sparePart != null)
                        {
                            item.ProductName = sparePart.EppName;
                            item.ReferenceNumber = sparePart.EpiMakersRef;
                            item.UnitId = sparePart.UnitId;
                        }

                        // Categories are matched on EppId, and the category's EppName becomes the
                        // line's ProductCategory.
                        EntCategoryDetails category = (entCategoryDetails != null && entCategoryDetails.Any()) ? entCategoryDetails.FirstOrDefault(c => c.EppId == item.EppId) : null;
                        if (category != null)
                        {
                            item.ProductCategory = category.EppName;
                        }
                    }

                    OnRefreshComplete?.Invoke();
                }

                RaiseCommandChanges();
            }
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        protected override void OnSelectedItemsChanged(System.Collections.IEnumerable items)
        {
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// Returns null when the request is cancelled; callers treat null the same as no match.
        /// </summary>
        private async Task<List<SparePartDetails>> GetSparePartDetails(List<string> epiIds, System.Threading.CancellationToken cancelToken)
        {
            List<SparePartDetails> response = null;

            AddIsBusy();
            try
            {
                response = await VMService
                                .DataService
                                .PurchasingDataserviceAPI
                                .GetSparePartDetails(new GetEntityInventoryLocationsRequest() { EpiIds = epiIds }, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            return response;
        }

        private async Task<List<EntCategoryDetails>> GetEntCategoryDetails(List<string> eppIds, System.Threading.CancellationToken cancelToken)
        {
            List<EntCategoryDetails> response = null;

            AddIsBusy();
            try
            {
                response = await VMService
                                .DataService
                                .PurchasingDataserviceAPI
                                .GetEntCategoryDetails(new EntCategoryRequest() { EppIds = eppIds }, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            return response;
        }

        /// <summary>
        /// Only stores the keys; it does not trigger a refresh.
        /// </summary>
        public void SetData(string accountingCompanyId, string orderNumber)
        {
            _accountingCompanyId = accountingCompanyId;
            _orderNumber = orderNumber;
        }

        /// <summary>
        /// Re-runs OnSelect with true for each selected line, so a newly set DeliveryDate reaches
        /// lines whose own date is still empty.
        /// </summary>
        private void UpdateReceivedDate()
        {
            if (Items != null && Items.Any(x => x.IsSelect))
            {
                Items.Where(x => x.IsSelect)
                     .ToList()
                     .ForEach(x => OnSelect(x, x.IsSelect));
            }
        }

        private void OnSelect(ShippingOrderLineResponseViewModel selectedPart, bool isSelect)
        {
            if (selectedPart != null)
            {
                if (isSelect)
                {
                    // An existing date on the line is never overwritten.
                    if (!selectedPart.SorDeliveryDate.HasValue)
                    {
                        selectedPart.SorDeliveryDate = DeliveryDate;
                    }
                }
                else
                {
                    // Deselecting clears both the quantity and the date, so GoNext later sees a
                    // null received quantity for that line.
                    selectedPart.ReceivedQty = null;
                    selectedPart.SorDeliveryDate = null;
                }
            }
        }
        /// <summary>
        /// The lookup list is cleared and the callback dropped so the line data and the owner's
        /// handler are no longer held.
        /// </summary>
        public override void Cleanup()
        {
            if (_orderLineStatus != null)
            {
                _orderLineStatus.Clear();
                _orderLineStatus = null;
            }
            OnRefreshComplete = null;
            base.Cleanup();
        }
    }
}

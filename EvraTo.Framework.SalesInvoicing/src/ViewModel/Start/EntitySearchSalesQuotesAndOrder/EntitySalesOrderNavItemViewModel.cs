/*
 * Shows one sales order in a navigation detail pane, keyed by accounting company and order number.
 * RefreshDetail reads both keys from a dictionary parameter, loads the purchasing attribute
 * lookups, fetches the order preview and fills in its status name and description from those
 * lookups. It then hands a new preview view model to the base class. The keys are kept in fields
 * so that later messages from the default messenger, either an entity-changed wrapper or a bare
 * preview, can be matched against the shown order and trigger the same refresh. Cleanup drops the
 * lookup list and unregisters both handlers.
 */
using GalaSoft.MvvmLight.Messaging;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.NavigationDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySearchSalesQuotesAndOrder
{
    /// <summary>Entity Sales Order Navigation detail</summary>
    public class EntitySalesOrderNavItemViewModel : NavigationDetailViewModel
    {
        #region Constructor
        /// <summary>
        /// Initialises a new instance of the <see cref="EntitySalesOrderNavItemViewModel" /> class.
        /// </summary>
        public EntitySalesOrderNavItemViewModel() : base("Sales Quotes & Order", "Sales Quotes & Order", new ResourceIcon("EntitySalesOrderGeometry"))
        {
            // Both registrations keep this instance reachable from the default messenger until
            // Cleanup unregisters them; each handler rebuilds the parameter dictionary that
            // RefreshDetail expects.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<EntityChangedMessage<EntitySalesOrderPreview>>(this, SalesOrderChanged);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<EntitySalesOrderPreview>(this, RefreshOnStatusChanged);
        }

        #endregion

        #region Declaration and Properties
        /// <summary>Private Field of Company Id</summary>
        private string _coyId;

        /// <summary>Private Field of Order Number</summary>
        private string _orderNo;

        /// <summary>
        /// Status and delivery-type attribute entries loaded by GetAttributeByLookupCode;
        /// RefreshDetail matches the order's StatusId against PatId to get display text.
        /// </summary>
        private List<PurchasingAttributeLookupCodeDetail> _purchAttributeLookupDetails;
        #endregion

        #region Inherited Methods

        /// <summary>Refreshes the detail with the parameter provided. If the detail already exists, the viewmodel will be refreshed</summary>
        /// <param name="parameter">The parameter to pass to the detail</param>
        protected override async void RefreshDetail(object parameter)
        {
            // Stays null when the parameter is not a dictionary or either key is missing or blank,
            // and the base class is then refreshed with null.
            EntitySalesOrdersPreviewViewModel viewModelToRefresh = null;

            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;
                // A missing key gives null, and a present value that is not a string fails the
                // cast. Both fields are overwritten on every dictionary refresh, even when they
                // turn out blank, so later message matching uses the new keys.
                _coyId = param.ContainsKey("AccountingCompanyId") ? (string)param["AccountingCompanyId"] : null;
                _orderNo = param.ContainsKey("OrderNumber") ? (string)param["OrderNumber"] : null;

                if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(_orderNo))
                {
                    // For company "01" and order "SO123" the title reads "Order 01 - SO123".
                    Title = $"Order {_coyId} - {_orderNo}";

                    // Awaited before the fetch so the lookup list is in place when the status is
                    // resolved. Because this method is async void, callers such as the message
                    // handlers do not wait for any of it.
                    await GetAttributeByLookupCode();

                    var result = await FetchDetail(_coyId, _orderNo);

                    var po = result;
                    //Get attribute status
                    if (po != null)
                    {
                        // If the lookup call was cancelled, _purchAttributeLookupDetails stays
                        // null or keeps its earlier contents, and this lookup then finds nothing or
                        // matches against the old list.
                        var lookupItem = _purchAttributeLookupDetails?.Where(x => x.PatId == po.StatusId).FirstOrDefault();
                        if (lookupItem != null)
                        {
                            po.StatusName = lookupItem.PatName;
                            po.StatusDescription = lookupItem.PatDescription;
                        }
                    }

                    // po is null here if the fetch was cancelled or found no row, and it is passed
                    // on as is.
                    viewModelToRefresh = new EntitySalesOrdersPreviewViewModel(po, NavigationContext, false);
                }
            }

            // Runs only after the awaits above have completed, so the base refresh happens once
            // the fetch has finished or been cancelled.
            base.RefreshDetail(viewModelToRefresh);
        }

        /// <summary>General method that creates a <see cref="INavigationChild" /> instance and returns it</summary>
        protected override INavigationChild CreateDetail()
        {
            // The created child gets only the navigation context; the order keys reach the detail
            // through RefreshDetail.
            return new EntitySalesOrdersStartItemViewModel(NavigationContext);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Requests a single-row page filtered by company and order number and returns that row or
        /// null. The filter is built from the _coyId and _orderNo fields, which RefreshDetail sets
        /// to the same values it passes in.
        /// </summary>
        private async Task<EntitySalesOrderPreview> FetchDetail(string coyId, string orderNo)
        {
            var request = new EntitySalesOrderPreviewRequest()
            {
                EntitySalesOrderFilter = new EntitySalesOrderFilter()
                {
                    AccountingCompanyId = _coyId,
                    OrderNumber = _orderNo
                },
                PageRequest = new PagedRequest()
                {
                    PageNumber = 1,
                    PageSize = 1,
                }
            };

            PagedResponse<List<EntitySalesOrderPreview>> response = null;

            // The busy count is raised before the call and lowered in finally, so it is released
            // even when the call is cancelled or throws.
            AddIsBusy();
            try
            {
                // A cancelled request is caught and leaves response null, so the method returns
                // null instead of throwing.
                response = await VMService.DataService.SalesOrderServiceCoreAPI.GetEntitySalesOrderPreviewsPaged(request, GetCurrentCancellationToken());
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response or null Result gives null, and an empty result list also gives null
            // through FirstOrDefault.
            if (response != null && response.Result != null)
            {
                return response.Result.FirstOrDefault();
            }

            return null;
        }

        public async Task GetAttributeByLookupCode()
        {
            AddIsBusy();

            try
            {
                var request = new EvraTo.Framework.Common.Model.Purchasing.GetPurchAttributeByLookupCodeRequest();
                // DeliveryType and Status codes are requested in one call, though RefreshDetail
                // uses the list only to match status ids.
                request.LookupCodeList = new List<PurchAttributeLookupCode>() { PurchAttributeLookupCode.DeliveryType, PurchAttributeLookupCode.Status };
                // On success this replaces the whole list; on cancellation the assignment never
                // runs.
                _purchAttributeLookupDetails = await VMService.DataService.PurchasingDataserviceAPI.GetPurchAttributeByLookupCode(request, GetCurrentCancellationToken());

            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Refreshes only when the changed entity has the same order number and company as the
        /// shown order; a null message or entity is ignored.
        /// </summary>
        private void SalesOrderChanged(EntityChangedMessage<EntitySalesOrderPreview> input)
        {
            if (input != null && input.Entity != null)
            {
                //There should be no changes of company Id
                if (_orderNo == input.Entity.OrderNumber && _coyId == input.Entity.AccountingCompanyId)
                {
                    // Built from the stored fields, so the refresh reloads the order from the
                    // service instead of using the entity in the message.
                    var parameters = new Dictionary<string, object>();
                    parameters.Add("AccountingCompanyId", _coyId);
                    parameters.Add("OrderNumber", _orderNo);

                    RefreshDetail(parameters);
                }
            }
        }

        private void RefreshOnStatusChanged(EntitySalesOrderPreview input)
        {
            // Blank keys are rejected first, so a view whose fields are still null cannot be
            // matched by a preview whose keys are also null.
            if (input != null && !string.IsNullOrWhiteSpace(input.AccountingCompanyId) && !string.IsNullOrWhiteSpace(input.OrderNumber))
            {
                if (input.AccountingCompanyId == _coyId && input.OrderNumber == _orderNo)
                {
                    var parameters = new Dictionary<string, object>();
                    parameters.Add("AccountingCompanyId", input.AccountingCompanyId);
                    parameters.Add("OrderNumber", input.OrderNumber);

                    RefreshDetail(parameters);
                }
            }
        }
        public override void Cleanup()
        {
            if (_purchAttributeLookupDetails != null)
            {
                _purchAttributeLookupDetails.Clear();
                _purchAttributeLookupDetails = null;
            }
            // Unregisters the two handlers registered in the constructor, so messages sent after
            // cleanup no longer reach this instance; base.Cleanup runs last.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<EntityChangedMessage<EntitySalesOrderPreview>>(this, SalesOrderChanged);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<EntitySalesOrderPreview>(this, RefreshOnStatusChanged);
            base.Cleanup();
        }
        #endregion
    }
}

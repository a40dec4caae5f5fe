/*
 * Pages through entity comparator invoices and opens the purchase order behind a chosen row.
 * GetItems combines the base class's paging request with the criteria stored by SetSearchRequest,
 * calls the purchasing data service, and wraps each result as a scroll item. Until
 * SetSearchRequest has been called, every page comes back empty. NavigateInvoiceOrderCommand looks
 * up the row's order header and opens the procurement item view, or alerts when no order is found.
 * HasAccessToPurchasingModule sets a bindable flag from the module list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityOverview
{
    public class EntityComparatorInvoiceCollectionViewModel : BaseScrollCollection<BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel>>
    {
        #region Data Members

        /// <summary>
        /// Search criteria stored by SetSearchRequest and cleared by Cleanup; while it is null,
        /// GetItems returns empty pages without calling the service.
        /// </summary>
        private LandingEntityComparatorInvoiceRequest _searchRequest;


        private bool _isAccessToPurchasingModule;
        private RelayCommand<EntityComparatorInvoiceSearchResponseViewModel> _navigateInvoiceOrderCommand;
        /// <summary>
        /// Stays false unless HasAccessToPurchasingModule gets a non-null module list; Set raises
        /// the property change.
        /// </summary>
        public bool IsAccessToPurchasingModule
        {
            get { return _isAccessToPurchasingModule; }
            set { Set(() => IsAccessToPurchasingModule, ref _isAccessToPurchasingModule, value); }
        }

        /// <summary>
        /// Command to navigate to the order of an invoice
        /// </summary>
        public RelayCommand<EntityComparatorInvoiceSearchResponseViewModel> NavigateInvoiceOrderCommand
        {
            get
            {
                // The command is created on first read and then reused; Cleanup nulls the field,
                // so a later read builds a new one.
                return _navigateInvoiceOrderCommand
                    ?? (_navigateInvoiceOrderCommand = new RelayCommand<EntityComparatorInvoiceSearchResponseViewModel>(NavigateInvoiceOrder));
            }
        }

        #endregion

        #region Constructor

        public EntityComparatorInvoiceCollectionViewModel(INavigationContext context)
            : base(context, false)
        {
            AutoPage = true;
        }

        /// <summary>
        /// Gets a page of the entity comparator invoices
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Both the page request and the criteria are required; if either is null, an empty
            // result is returned.
            if (request != null && _searchRequest != null)
            {
                PagedResponse<List<EntityComparatorInvoiceSearchResponse>> data = null;

                // A cancelled call is swallowed and leaves data null, which falls through to an
                // empty result; other exceptions reach the caller.
                try
                {
                    var coreRequest = new CorePagedRequest<LandingEntityComparatorInvoiceRequest>(request, _searchRequest);

                    data = await VMService.DataService.PurchasingDataserviceAPI.GetLandingEntityComparatorInvoiceList(coreRequest, token);
                }
                catch (OperationCanceledException)
                { }

                if (data != null && data.Result != null)
                {
                    // Each response item becomes its own row view model sharing this collection's
                    // navigation context.
                    var vms = data.Result.Select(x => new BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel>(new EntityComparatorInvoiceSearchResponseViewModel(x, NavigationContext))).ToList();

                    // Page count, totals, size and number are taken from the response, not from
                    // the request.
                    return new ScrollResult<List<BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
                // A response whose Result is null is treated the same as no response.
                return ScrollResult<List<BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel>>>.EmptyResult();
            }
            return ScrollResult<List<BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel>>>.EmptyResult(); ;
        }

        public async Task HasAccessToPurchasingModule()
        {
            //get Token
            CancellationToken token = this.GetCurrentCancellationToken();

            List<Module> ModuleList = await this.VMService.ModuleService.GetModules();
            if (ModuleList != null)
            {
                // The match is an exact, case-sensitive comparison of the name with "Purchasing";
                // a null list leaves the flag unchanged.
                this.IsAccessToPurchasingModule = ModuleList.Any(x => x.ModuleName == "Purchasing");
            }
        }


        /// <summary>
        /// Sets the search request
        /// </summary>
        /// <param name="searchRequest"></param>
        public void SetSearchRequest(LandingEntityComparatorInvoiceRequest searchRequest)
        {
            // Only stores the criteria; the next GetItems call picks them up.
            _searchRequest = searchRequest;
        }

        #endregion

        private void NavigateInvoiceOrder(EntityComparatorInvoiceSearchResponseViewModel selectedPurchaseOrderDetails)
        {
            #pragma warning disable 4014
            NavigateOrderAsync(selectedPurchaseOrderDetails);
            #pragma warning restore 4014

        }

        private async Task NavigateOrderAsync(EntityComparatorInvoiceSearchResponseViewModel selectedPurchaseOrderDetails)
        {
            //busy
            AddIsBusy();

            //Cancellation Token
            ReleaseCurrentCancelationToken();
            // A fresh token is created for this lookup after the current one is released.
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            EntityOrderHeaderDetail order = null;

            // With a null row or entity, nothing is looked up and no alert is shown; only the busy
            // state is toggled.
            if (selectedPurchaseOrderDetails != null && selectedPurchaseOrderDetails.Entity != null)
            {
                // A blank company id or order number skips the lookup, so order stays null and the
                // alert is shown.
                if (!string.IsNullOrWhiteSpace(selectedPurchaseOrderDetails.Entity.CoyId) && !string.IsNullOrWhiteSpace(selectedPurchaseOrderDetails.Entity.OrderNumber))
                {
                    // Every exception, cancellation included, leaves order null and ends in the
                    // same "Order not found." alert.
                    try
                    {
                        order = await VMService.DataService.PurchasingDataserviceAPI.GetEntityOrderHeaderDetail(new GetEntityOrderHeaderDetailRequest() { AccountingCompanyId = selectedPurchaseOrderDetails.Entity.CoyId, OrderNumber = selectedPurchaseOrderDetails.Entity.OrderNumber }, cancelToken);
                    }
                    catch (OperationCanceledException)
                    { }
                    catch (Exception)
                    { }
                }
                // The fetched header only decides whether to navigate; navigation receives the
                // row's order number and company id.
                if (order != null)
                {
                    //open your page with the order number in hand
                    VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(selectedPurchaseOrderDetails.Entity.OrderNumber, selectedPurchaseOrderDetails.Entity.CoyId);
                }
                else
                {
                    VMService.DialogService.Alert("Order not found.");
                }
            }
            // A failed lookup also leaves order null, so RemoveIsBusy is still reached and the
            // busy state is cleared.
            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            // Dropping the command and criteria means a paging call after Cleanup returns an empty
            // result.
            _navigateInvoiceOrderCommand = null;

            _searchRequest = null;

            base.Cleanup();
        }
    }
}

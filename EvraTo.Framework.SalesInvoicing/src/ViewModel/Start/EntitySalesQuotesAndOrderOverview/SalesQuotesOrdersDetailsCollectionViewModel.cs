/*
 * Pages through quote and order detail rows for the status held in SearchRequest and offers a
 * command that opens a sales order view for a chosen row. Each GetItems call writes the paging
 * request into SearchRequest and sets IsDeliveryStatusSelected from its status. It then queries
 * the sales order service and wraps each returned row. Nothing is fetched until both the paging
 * request and SearchRequest are set. Cleanup resets the search, the flag and the cached command
 * without raising change notifications.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesQuotesAndOrderOverview
{
    public class SalesQuotesOrdersDetailsCollectionViewModel: BaseScrollCollection<SalesQuoteOrderDetailsByStatusResponseViewModel>
    {
        /// <summary>
        /// True when the current search's status equals the DELIVERY key value; recomputed on every
        /// fetch that has both requests.
        /// </summary>
        private bool _isDeliveryStatusSelected;
        private DashboardSalesQuoteDetailsRequest _searchRequest;
        private RelayCommand<SalesQuoteOrderDetailsByStatusResponseViewModel> _navigateSalesOrderCommand;

        public bool IsDeliveryStatusSelected
        {
            get
            {
                return _isDeliveryStatusSelected;
            }

            set
            {
                Set(() => this.IsDeliveryStatusSelected, ref _isDeliveryStatusSelected, value);
            }
        }

        public DashboardSalesQuoteDetailsRequest SearchRequest
        {
            get
            {
                return _searchRequest;
            }

            set
            {
                Set(() => this.SearchRequest, ref _searchRequest, value);
            }
        }

        public RelayCommand<SalesQuoteOrderDetailsByStatusResponseViewModel> NavigateSalesOrderCommand
        {
            get
            {
                // Built on first access and cached; Cleanup clears it so a later access builds a
                // new one.
                return _navigateSalesOrderCommand ?? (_navigateSalesOrderCommand = new RelayCommand<SalesQuoteOrderDetailsByStatusResponseViewModel>(NavigateSalesOrder));
            }
        }

        public SalesQuotesOrdersDetailsCollectionViewModel(INavigationContext context)  : base(context, false)
        {
            AutoPage = true;
        }

        protected override async Task<ScrollResult<List<SalesQuoteOrderDetailsByStatusResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // If either request is missing, the method returns an empty page without touching
            // SearchRequest or the flag.
            if (request != null && SearchRequest != null)
            {
                PagedResponse<List<SalesQuoteOrderDetailsByStatusResponse>> data = null;
                // Mutates the object held by SearchRequest in place; the setter is not called, so
                // no SearchRequest change notification is raised.
                SearchRequest.PageRequest = request;
                // StatusId is compared with the key value that GetKeyValue returns for DELIVERY;
                // any other status, including an unset one, clears the flag.
                if (SearchRequest.StatusId == EntitySalesOrderStatus.DELIVERY.GetKeyValue())
                {
                    IsDeliveryStatusSelected = true;
                }
                else
                {
                    IsDeliveryStatusSelected = false;
                }

                try
                {
                    // Cancellation is swallowed and leaves data null, which gives the empty
                    // result; other exceptions propagate.
                    data = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesQuoteOrderDetailsByStatus(SearchRequest, token);
                }
                catch (OperationCanceledException) { }
                if (data != null && data.Result != null)
                {
                    List<SalesQuoteOrderDetailsByStatusResponseViewModel> vms = data.Result
                                .Select(x => new SalesQuoteOrderDetailsByStatusResponseViewModel(x, NavigationContext))
                                .ToList();

                    // Totals and the page number come from the response.
                    return new ScrollResult<List<SalesQuoteOrderDetailsByStatusResponseViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
                return ScrollResult<List<SalesQuoteOrderDetailsByStatusResponseViewModel>>.EmptyResult();
            }
            else
            {
                return ScrollResult<List<SalesQuoteOrderDetailsByStatusResponseViewModel>>.EmptyResult();
            }
        }

        private void NavigateSalesOrder(SalesQuoteOrderDetailsByStatusResponseViewModel orderItem)
        {
            // Navigation needs a non-blank AccountingCompanyId and OrderNumber on the row;
            // otherwise the command does nothing.
            if (orderItem != null && !string.IsNullOrWhiteSpace(orderItem.AccountingCompanyId) && !string.IsNullOrWhiteSpace(orderItem.OrderNumber))
            {
                // Parameters are passed by name to the sales order view: the row's company id and
                // the order number from the row's Entity.
                var navigationParameter = new Dictionary<string, object>
                {
                    { "AccountingCompanyId", orderItem.AccountingCompanyId },
                    { "OrderNumber", orderItem.Entity.OrderNumber }
                };
                 this.VMService.ModuleNavigationService.SalesInvoicing.EntitySalesOrderNavItemView(navigationParameter);
            }
        }

        public override void Cleanup()
        {
            // Fields are reset directly, bypassing Set, before the base class cleans up.
            _searchRequest = null;
            _isDeliveryStatusSelected = false;
            _navigateSalesOrderCommand = null;
            base.Cleanup();
        }
    }
}

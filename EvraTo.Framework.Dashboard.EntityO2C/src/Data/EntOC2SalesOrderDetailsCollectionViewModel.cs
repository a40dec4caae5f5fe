/*
 * Loads pages of sales quote detail rows for a dashboard list and wraps each row in a view model.
 * A caller first assigns DashboardSalesQuoteRequest. GetItems, an override of the scroll
 * collection base, then copies the incoming page request onto that stored request. It calls the
 * sales order service while busy state is raised and maps the returned rows and paging totals into
 * a ScrollResult. A missing request, a cancelled call or an absent result yields an empty result
 * instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Dashboards;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.EntityO2C.Data
{
    #region EntOC2SalesOrderDetailsCollectionViewModel Class

    /// <summary>
    /// EntOC2SalesOrderDetailsCollectionViewModel
    /// </summary>
    public class EntOC2SalesOrderDetailsCollectionViewModel : BaseScrollCollection<DashboardSalesQuoteDetailsResponseViewModel>
    {
        #region Internal Members

        /// <summary>
        /// The _dashboard request
        /// </summary>
        private DashboardSalesQuoteDetailsRequest _dashboardSalesQuoteRequest;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the dashboard request.
        /// </summary>
        /// <value>
        /// The dashboard request.
        /// </value>
        public DashboardSalesQuoteDetailsRequest DashboardSalesQuoteRequest
        {
            get { return _dashboardSalesQuoteRequest; }
            set
            {
                _dashboardSalesQuoteRequest = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EntOC2SalesOrderDetailsCollectionViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public EntOC2SalesOrderDetailsCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(context, false)
        {
            AutoPage = true;
        }

        #endregion

        #region BaseScrollCollection<DashboardSalesQuoteDetailsResponseViewModel> Overrides

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<DashboardSalesQuoteDetailsResponseViewModel>>> GetItems(
         PagedRequest request, CancellationToken token)
        {
            // Starts non-null, so a cancelled call still reaches the null checks below, which test
            // Result before any mapping.
            PagedResponse<List<DashboardSalesQuoteDetailsResponse>> salesOrderItemDetailsResponse = new PagedResponse<List<DashboardSalesQuoteDetailsResponse>>();
            // If either is missing, nothing is fetched and the empty result at the end is
            // returned.
            if (request != null && DashboardSalesQuoteRequest != null)
            {
                // The stored request is changed in place, so each fetch overwrites the paging left
                // by the previous one.
                DashboardSalesQuoteRequest.PageRequest = request;

                // Paired with RemoveIsBusy in the finally block, so busy state is cleared even
                // when the call throws or is cancelled.
                AddIsBusy();
                try
                {
                    // A cancellation is swallowed and leaves the initial response in place; any
                    // other exception propagates after the finally block runs.
                    salesOrderItemDetailsResponse = await VMService.DataService.SalesOrderServiceCoreAPI.GetDashboardSalesQuoteDetails(DashboardSalesQuoteRequest, token);
                }
                catch (System.OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (salesOrderItemDetailsResponse != null)
                    if (salesOrderItemDetailsResponse.Result != null)
                    {
                        List<DashboardSalesQuoteDetailsResponseViewModel> data =
                            salesOrderItemDetailsResponse.Result.Select(
                                x => new DashboardSalesQuoteDetailsResponseViewModel(x, NavigationContext)).ToList();
                        // Paging figures come from the response, not the request; for example,
                        // page 2 of 5 at size 20 is passed on exactly as returned.
                        return new ScrollResult<List<DashboardSalesQuoteDetailsResponseViewModel>>(data,
                            salesOrderItemDetailsResponse.TotalPages,
                            salesOrderItemDetailsResponse.TotalRecords,
                            salesOrderItemDetailsResponse.PageSize,
                            salesOrderItemDetailsResponse.PageNumber);
                    }
            }
            // Reached when inputs are missing, the response is null or its Result is null.
            return ScrollResult<List<DashboardSalesQuoteDetailsResponseViewModel>>.EmptyResult();
        }

        #endregion
    }

    #endregion
}

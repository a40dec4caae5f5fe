/*
 * Async wrappers over the marketplace and vessel PMS data services, reached through
 * VMService.DataService. Each method checks its input first and, when the input is blank, returns
 * a default without calling the service: null, false or an empty list. Each also catches
 * OperationCanceledException, so a cancelled call returns that same default.
 * GetMarketPlaceProducts alone loops, asking for one page after another and joining the results.
 */
#region using

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Belvito;
using EvraTo.Framework.Common.Model;

#endregion

namespace EvraTo.Framework.Common.Module.Helper
{
    public partial class MarketPlaceApiMethods : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Disposing cleans up the view model.
        /// </summary>
        public void Dispose()
        {
            Cleanup();
        }

        public async Task<BelvitoTokenResponse> GetMarketPlaceToken(string vesselId)
        {
            var belvitoToken = default(BelvitoTokenResponse);
            // The default token cannot be cancelled, so any OperationCanceledException caught
            // below comes from the service call itself.
            CancellationToken cancelToken = default(CancellationToken);

            try
            {
                // A null or whitespace vesselId returns null without calling the service.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    belvitoToken = await VMService.DataService.SSMarketplaceAPI.GetBelvitoToken(vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            return belvitoToken;
        }

        public async Task<MarketplaceCategoryDetail> GetMarketplaceCategoryDetailForComponent(MarketplaceApiRequest request)
        {
            CancellationToken cancelToken = default(CancellationToken);
            var marketPlaceCategoryDetail = default(MarketplaceCategoryDetail);

            try
            {
                // A null request or a blank ComponentId returns null without calling the service.
                if (request != null && !string.IsNullOrWhiteSpace(request.ComponentId))
                {
                    marketPlaceCategoryDetail = await VMService.DataService.SSMarketplaceAPI.GetMarketplaceCategoryDetail(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            return marketPlaceCategoryDetail;
        }

        public async Task<bool> CheckAvailableMarketPlaceOffersForPort(BelvitoApiRequest request)
        {
            CancellationToken cancelToken = default(CancellationToken);
            bool hasAnyMarketPlaceOffersAvailableOnSelectedPort = false;

            try
            {
                // Only a blank PortCode is answered with false here. The request itself must not
                // be null, because only cancellation is caught.
                if (!string.IsNullOrWhiteSpace(request.PortCode))
                {
                    hasAnyMarketPlaceOffersAvailableOnSelectedPort = await VMService.DataService.VesselPMSService.CheckAvailableMarketPlaceOffersForPort(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            return hasAnyMarketPlaceOffersAvailableOnSelectedPort;
        }

        public async Task<List<CatalogueDetailsResponse>> GetMarketPlaceProducts(BelvitoProductRequest request)
        {
            CancellationToken token = default(CancellationToken);
            List<CatalogueDetailsResponse> catalogItems = new List<CatalogueDetailsResponse>();
            // Stays null until the first non-null page response supplies the page count. Later
            // responses do not change it.
            int? totalPages = null;

            try
            {
                // Fetches pages from the request's current PageNumber up to totalPages. For
                // example, PageNumber 1 with TotalPages 3 fetches pages 1, 2 and 3 and leaves
                // PageNumber at 4 on the caller's request object.
                while ((!totalPages.HasValue || request.PageNumber <= totalPages) && !token.IsCancellationRequested)
                {
                    var result = await VMService.DataService.VesselPMSService.GetBelvitoProducts(request, token);
                    if (result != null && result.Result != null)
                    {
                        catalogItems.AddRange(result.Result);
                        if (!totalPages.HasValue)
                        {
                            totalPages = result.TotalPages;
                        }
                    }
                    else
                    {
                        // A null response ends paging. With totalPages set to 0, the loop
                        // condition fails once PageNumber has been incremented, for any starting
                        // page of 0 or above.
                        totalPages = 0;
                    }

                    request.PageNumber = request.PageNumber + 1;
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Pages collected before a cancellation are still returned.
            return catalogItems;
        }

        public async Task<List<BelvitoSupplierDetail>> GetMarketPlaceOffers(BelvitoApiRequest request)
        {
            CancellationToken cancelToken = default(CancellationToken);
            var marketPlaceSuppliers = default(List<BelvitoSupplierDetail>);

            try
            {
                // Null or empty ProductIds returns null, not an empty list.
                if (request.ProductIds != null && request.ProductIds.Any())
                {
                    marketPlaceSuppliers = await VMService.DataService.VesselPMSService.GetBelvitoProductOffers(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            return marketPlaceSuppliers;
        }
    }
}

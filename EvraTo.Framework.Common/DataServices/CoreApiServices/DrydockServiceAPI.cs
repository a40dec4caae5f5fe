/*
 * Gives callers drydock lookups and one save. Each method posts its request object to a route
 * under api/v1/DrydockAPI through the inherited PostAsJSon and returns that task without awaiting
 * it; no local state is kept. The base address is read from the DrydockServiceAPI app setting in
 * the constructor.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Drydock;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the DrydockAPI web API at the address in appSettings["DrydockServiceAPI"].
    /// </summary>
    public class DrydockServiceAPI : WebApiService, IDrydockServiceAPI
    {
        /// <summary>
        /// A missing setting gives null, which is passed to the base class unchanged along with the
        /// token, the logger and requiresToken.
        /// </summary>
        public DrydockServiceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["DrydockServiceAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Returns the service's list as answered; nothing is filtered here.
        /// </summary>
        public Task<List<DefectWorkOrderDetailResponse>> GetDefectDetailsForDrydock(DefectWorkOrderDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DefectWorkOrderDetailResponse>, DefectWorkOrderDetailRequest>("api/v1/DrydockAPI/GetDefectDetailsForDrydock", request, cancellationToken);
        }

        /// <summary>
        /// Shares its request and response types with GetLatestDrydockOnVessel; only the route
        /// differs, so the same request object can be sent to either.
        /// </summary>
        public Task<DrydockDetailResponse> GetDrydockDetailById(DrydockDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DrydockDetailResponse, DrydockDetailRequest>("api/v1/DrydockAPI/GetDrydockDetailById", request, cancellationToken);
        }

        public Task<List<OrderDeliveryDetailResponse>> GetExpectedOrderDeliveriesForDrydock(OrderDeliveryDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderDeliveryDetailResponse>, OrderDeliveryDetailRequest>("api/v1/DrydockAPI/GetExpectedOrderDeliveriesForDrydock", request, cancellationToken);
        }

        /// <summary>
        /// Same request and response types as GetDrydockDetailById, sent to the latest-on-vessel
        /// route.
        /// </summary>
        public Task<DrydockDetailResponse> GetLatestDrydockOnVessel(DrydockDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DrydockDetailResponse, DrydockDetailRequest>("api/v1/DrydockAPI/GetLatestDrydockOnVessel", request, cancellationToken);
        }

        public Task<List<LinkedDryDockReponse>> GetLinkedDryDockDetails(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedDryDockReponse>, LinkedModuleDetailRequest>("api/v1/DrydockAPI/GetLinkedDryDockDetails", request, cancellationToken);
        }

        /// <summary>
        /// Posts the entity itself and answers an UpdateResponse typed on that entity.
        /// </summary>
        public Task<UpdateResponse<DrydockVarianceDetail>> SaveDrydockVarianceDetail(DrydockVarianceDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DrydockVarianceDetail>, DrydockVarianceDetail>("api/v1/DrydockAPI/SaveDrydockVarianceDetail", entity, cancellationToken);
        }
    }
}

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Drydock;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the DrydockAPI web API.
    /// </summary>
    public interface IDrydockServiceAPI
    {
        /// <summary>
        /// POST api/v1/DrydockAPI/GetDefectDetailsForDrydock
        /// </summary>
        Task<List<DefectWorkOrderDetailResponse>> GetDefectDetailsForDrydock(DefectWorkOrderDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DrydockAPI/GetDrydockDetailById
        /// </summary>
        Task<DrydockDetailResponse> GetDrydockDetailById(DrydockDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DrydockAPI/GetExpectedOrderDeliveriesForDrydock
        /// </summary>
        Task<List<OrderDeliveryDetailResponse>> GetExpectedOrderDeliveriesForDrydock(OrderDeliveryDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DrydockAPI/GetLatestDrydockOnVessel
        /// </summary>
        Task<DrydockDetailResponse> GetLatestDrydockOnVessel(DrydockDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DrydockAPI/GetLinkedDryDockDetails
        /// </summary>
        Task<List<LinkedDryDockReponse>> GetLinkedDryDockDetails(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DrydockAPI/SaveDrydockVarianceDetail
        /// </summary>
        Task<UpdateResponse<DrydockVarianceDetail>> SaveDrydockVarianceDetail(DrydockVarianceDetail entity, CancellationToken cancellationToken);
    }
}

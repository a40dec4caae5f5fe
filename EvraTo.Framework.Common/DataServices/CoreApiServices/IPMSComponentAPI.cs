using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the PMSComponentAPI web API.
    /// </summary>
    public interface IPMSComponentAPI
    {
        /// <summary>
        /// POST api/v1/PMSComponentAPI/GetAlternativeNumberDetail
        /// </summary>
        Task<List<ComponentAlternativeNumberResponse>> GetAlternativeNumberDetail(ComponentAlternativeNumberRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSComponentAPI/GetDefectsClosedInLast30DaysCountForComponent
        /// </summary>
        Task<int> GetDefectsClosedInLast30DaysCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSComponentAPI/GetLinkedComponentDetails
        /// </summary>
        Task<List<LinkedComponentResponse>> GetLinkedComponentDetails(LinkedComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSComponentAPI/GetOpenDefectsCountForComponent
        /// </summary>
        Task<int> GetOpenDefectsCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSComponentAPI/GetOpenFindingsCountForComponent
        /// </summary>
        Task<int> GetOpenFindingsCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken);
    }
}

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewPlanningAPI web API.
    /// </summary>
    public interface ICrewPlanningAPI
    {
        /// <summary>
        /// POST api/v1/CrewPlanningAPI/GetCrewContractDetails
        /// </summary>
        Task<List<CrewContractResponse>> GetCrewContractDetails(CrewContractDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPlanningAPI/GetCrewMovementTypesDetails
        /// </summary>
        Task<List<CrewMovementTypesResponse>> GetCrewMovementTypesDetails(CrewMovementTypesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPlanningAPI/GetCrewServiceDetails
        /// </summary>
        Task<List<CrewServiceDetailResponse>> GetCrewServiceDetails(CrewServiceDetailRequest request, CancellationToken cancellationToken);
    }
}

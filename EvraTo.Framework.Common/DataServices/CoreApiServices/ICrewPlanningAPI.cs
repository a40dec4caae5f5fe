using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetCrewContractDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPlanningAPI/GetCrewMovementTypesDetails
        /// </summary>
        Task<object> GetCrewMovementTypesDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPlanningAPI/GetCrewServiceDetails
        /// </summary>
        Task<object> GetCrewServiceDetails(object request, CancellationToken cancellationToken);
    }
}

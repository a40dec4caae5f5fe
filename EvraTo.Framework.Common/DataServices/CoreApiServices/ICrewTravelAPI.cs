using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewTravelAPI web API.
    /// </summary>
    public interface ICrewTravelAPI
    {
        /// <summary>
        /// GET api/v1/CrewTravelAPI/GetDestinationCountriesForTravelCost
        /// </summary>
        Task<List<TravelCostsCountriesResponse>> GetDestinationCountriesForTravelCost(string sourceCntId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewTravelAPI/GetHeaderDetailsForTravelCost
        /// </summary>
        Task<List<TravelCostHeaderResponse>> GetHeaderDetailsForTravelCost(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewTravelAPI/GetSourceCountriesForTravelCost
        /// </summary>
        Task<List<TravelCostsCountriesResponse>> GetSourceCountriesForTravelCost(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewTravelAPI/SaveTravelCostDetails
        /// </summary>
        Task<bool> SaveTravelCostDetails(List<TravelCostHeaderResponse> items, CancellationToken cancellationToken);
    }
}

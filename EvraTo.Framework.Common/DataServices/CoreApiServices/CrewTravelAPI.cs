/*
 * Handles travel cost data for crew: source and destination country lookups, reading cost headers
 * and saving them. The two country calls use Get, and the destination call adds the source country
 * id to the query string. The header read and the save both go through PostAsJSon, and the save
 * sends TravelCostHeaderResponse items, the same type the header read returns.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewTravelAPI web API at the address in appSettings["CrewTravelAPI"].
    /// </summary>
    public class CrewTravelAPI : WebApiService, ICrewTravelAPI
    {
        public CrewTravelAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewTravelAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<TravelCostsCountriesResponse>> GetDestinationCountriesForTravelCost(string sourceCntId, CancellationToken cancellationToken)
        {
            // Takes a source country id in the query string and returns countries of the same
            // TravelCostsCountriesResponse type as the source list.
            return this.Get<List<TravelCostsCountriesResponse>>("api/v1/CrewTravelAPI/GetDestinationCountriesForTravelCost?sourceCntId={0}", cancellationToken, QueryString.Value(sourceCntId));
        }

        public Task<List<TravelCostHeaderResponse>> GetHeaderDetailsForTravelCost(object request, CancellationToken cancellationToken)
        {
            // The request is typed object, so whatever shape the caller builds is sent as the
            // body.
            return this.PostAsJSon<List<TravelCostHeaderResponse>, object>("api/v1/CrewTravelAPI/GetHeaderDetailsForTravelCost", request, cancellationToken);
        }

        public Task<List<TravelCostsCountriesResponse>> GetSourceCountriesForTravelCost(CancellationToken cancellationToken)
        {
            return this.Get<List<TravelCostsCountriesResponse>>("api/v1/CrewTravelAPI/GetSourceCountriesForTravelCost", cancellationToken);
        }

        public Task<bool> SaveTravelCostDetails(List<TravelCostHeaderResponse> items, CancellationToken cancellationToken)
        {
            // The whole list goes in one body, and only a bool comes back, with no per-item
            // result.
            return this.PostAsJSon<bool, List<TravelCostHeaderResponse>>("api/v1/CrewTravelAPI/SaveTravelCostDetails", items, cancellationToken);
        }
    }
}

/*
 * Offers three crew planning reads, each posting a typed request object to a route under
 * api/v1/CrewPlanningAPI and returning a list. The class keeps no state; the base address comes
 * from the CrewPlanningAPI setting, and the token and logger go straight to WebApiService.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewPlanningAPI web API at the address in appSettings["CrewPlanningAPI"].
    /// </summary>
    public class CrewPlanningAPI : WebApiService, ICrewPlanningAPI
    {
        public CrewPlanningAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewPlanningAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The contract, movement type and service detail reads differ only in route, request type
        /// and result type, and none of them puts values in the query string.
        /// </summary>
        public Task<List<CrewContractResponse>> GetCrewContractDetails(CrewContractDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewContractResponse>, CrewContractDetailsRequest>("api/v1/CrewPlanningAPI/GetCrewContractDetails", request, cancellationToken);
        }

        public Task<List<CrewMovementTypesResponse>> GetCrewMovementTypesDetails(CrewMovementTypesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewMovementTypesResponse>, CrewMovementTypesRequest>("api/v1/CrewPlanningAPI/GetCrewMovementTypesDetails", request, cancellationToken);
        }

        public Task<List<CrewServiceDetailResponse>> GetCrewServiceDetails(CrewServiceDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewServiceDetailResponse>, CrewServiceDetailRequest>("api/v1/CrewPlanningAPI/GetCrewServiceDetails", request, cancellationToken);
        }
    }
}

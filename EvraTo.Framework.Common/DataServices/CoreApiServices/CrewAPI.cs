/*
 * A client for crew master data: personal details, documents, ranks and rank categories. Each
 * method posts a request object as a JSON body to a route under api/v1/CrewAPI through the
 * inherited PostAsJSon. Calls go against the address in the CrewAPI app setting, with the access
 * token required. No query strings or state are involved, and each task is returned without
 * awaiting.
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
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Model.Security;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewAPI web API at the address in appSettings["CrewAPI"].
    /// </summary>
    public class CrewAPI : WebApiService, ICrewAPI
    {
        /// <summary>
        /// A missing CrewAPI key yields null from AppSettings, which is passed to the base
        /// unchanged.
        /// </summary>
        public CrewAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<CrewMasterDocumentDetailResponse>> GetCrewMasterDocumentDetail(CrewMasterDocumentDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewMasterDocumentDetailResponse>, CrewMasterDocumentDetailsRequest>("api/v1/CrewAPI/GetCrewMasterDocumentDetail", request, cancellationToken);
        }

        public Task<List<CrewPersonalDetailsResponse>> GetCrewPersonalDetails(CrewPersonalDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewPersonalDetailsResponse>, CrewPersonalDetailsRequest>("api/v1/CrewAPI/GetCrewPersonalDetails", request, cancellationToken);
        }

        public Task<List<CrewRankCategoryResponse>> GetCrewRankCategoryDetails(CrewRankCategoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewRankCategoryResponse>, CrewRankCategoryRequest>("api/v1/CrewAPI/GetCrewRankCategoryDetails", request, cancellationToken);
        }

        public Task<List<CrewRanksDetailsResponse>> GetCrewRanks(CrewRanksDetailsRequest request, CancellationToken cancellationToken)
        {
            // This takes the same CrewRanksDetailsRequest as GetMasterCrewRanks below but returns
            // CrewRanksDetailsResponse items from a different route.
            return this.PostAsJSon<List<CrewRanksDetailsResponse>, CrewRanksDetailsRequest>("api/v1/CrewAPI/GetCrewRanks", request, cancellationToken);
        }

        /// <summary>
        /// The result type is fully qualified, so it always resolves to the Finance model's
        /// MasterRankRes whatever the using directives bring into scope.
        /// </summary>
        public Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.MasterRankRes>> GetMasterCrewRanks(CrewRanksDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.MasterRankRes>, CrewRanksDetailsRequest>("api/v1/CrewAPI/GetMasterCrewRanks", request, cancellationToken);
        }

        public Task<List<TempCrewPersonalDetailsResponse>> GetTempCrewPersonalDetails(TempCrewPersonalDetailsRequest crewRequest, CancellationToken cancellationToken)
        {
            // This posts a TempCrewPersonalDetailsRequest and returns temporary-crew records,
            // separate from GetCrewPersonalDetails.
            return this.PostAsJSon<List<TempCrewPersonalDetailsResponse>, TempCrewPersonalDetailsRequest>("api/v1/CrewAPI/GetTempCrewPersonalDetails", crewRequest, cancellationToken);
        }

        public Task<UnrestrictedCrewDetailsResponse> GetUnrestrictedCrewDetails(UnrestrictedCrewDetailsRequest request, CancellationToken cancellationToken)
        {
            // This returns a single UnrestrictedCrewDetailsResponse rather than a list.
            return this.PostAsJSon<UnrestrictedCrewDetailsResponse, UnrestrictedCrewDetailsRequest>("api/v1/CrewAPI/GetUnrestrictedCrewDetails", request, cancellationToken);
        }

        /// <summary>
        /// The body is typed object, so any payload compiles; only the response is typed.
        /// </summary>
        public Task<CrewMstmainEnginesResponse> SaveMSTMainEngines(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CrewMstmainEnginesResponse, object>("api/v1/CrewAPI/SaveMSTMainEngines", request, cancellationToken);
        }
    }
}

using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewAPI web API at the address in appSettings["CrewAPI"].
    /// </summary>
    public class CrewAPI : WebApiService, ICrewAPI
    {
        public CrewAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetCrewMasterDocumentDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewAPI/GetCrewMasterDocumentDetail", request, cancellationToken);
        }

        public Task<object> GetCrewPersonalDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewAPI/GetCrewPersonalDetails", request, cancellationToken);
        }

        public Task<object> GetCrewRankCategoryDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewAPI/GetCrewRankCategoryDetails", request, cancellationToken);
        }

        public Task<bool> GetCrewRanks(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewAPI/GetCrewRanks", request, cancellationToken);
        }

        public Task<object> GetMasterCrewRanks(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewAPI/GetMasterCrewRanks", request, cancellationToken);
        }

        public Task<object> GetTempCrewPersonalDetails(object crewRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewAPI/GetTempCrewPersonalDetails", crewRequest, cancellationToken);
        }

        public Task<object> GetUnrestrictedCrewDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewAPI/GetUnrestrictedCrewDetails", request, cancellationToken);
        }

        public Task<object> SaveMSTMainEngines(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewAPI/SaveMSTMainEngines", request, cancellationToken);
        }
    }
}

/*
 * Fetches crew nationality details with one POST to the nationality web API, using the
 * WebApiService base for transport and the access token.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewAttendance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the NationalityAPI web API at the address in appSettings["NationalityAPI"].
    /// </summary>
    public class NationalityAPI : WebApiService, INationalityAPI
    {
        /// <summary>
        /// Reads the base address from appSettings["NationalityAPI"] on construction and passes
        /// requiresToken: true with the supplied token.
        /// </summary>
        public NationalityAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["NationalityAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<NationalityDetailsResponse>> GetNationalityDetails(CrewNationalityRequest request, CancellationToken cancellationToken)
        {
            // The task from PostAsJSon is returned without being awaited here.
            return this.PostAsJSon<List<NationalityDetailsResponse>, CrewNationalityRequest>("api/v1/NationalityAPI/GetNationalityDetails", request, cancellationToken);
        }
    }
}

/*
 * Wraps two VCompanyAPI calls for company detail templates: one fetches a template by company id
 * through Get, and the other sends a template request through PostAsJSon. Both go to the address
 * in the VCompanyAPI setting with a required access token, and both forward the caller's
 * cancellation token.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Company.NodeJs;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VCompanyAPI web API at the address in appSettings["VCompanyAPI"].
    /// </summary>
    public class VCompanyAPI : WebApiService, IVCompanyAPI
    {
        public VCompanyAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VCompanyAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<CompanyDetailTemplateResponse> GetCompanyTemplateDetailsByCmpId(string companyId, CancellationToken cancellationToken)
        {
            // companyId fills query slot {0}, and the cancellation token is passed to Get ahead of
            // it.
            return this.Get<CompanyDetailTemplateResponse>("api/v1/VCompanyAPI/GetCompanyTemplateDetailsByCmpId?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// The request travels as the body, and the reply comes back as a separate saved-response
        /// type rather than the request type.
        /// </summary>
        public Task<CompanyDetailTemplateSavedResponse> SaveCompanyDetailTemplate(CompanyDetailTemplateRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CompanyDetailTemplateSavedResponse, CompanyDetailTemplateRequest>("api/v1/VCompanyAPI/SaveCompanyDetailTemplate", request, cancellationToken);
        }
    }
}

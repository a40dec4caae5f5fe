using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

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

        public Task<object> GetCompanyTemplateDetailsByCmpId(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VCompanyAPI/GetCompanyTemplateDetailsByCmpId?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> SaveCompanyDetailTemplate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VCompanyAPI/SaveCompanyDetailTemplate", request, cancellationToken);
        }
    }
}

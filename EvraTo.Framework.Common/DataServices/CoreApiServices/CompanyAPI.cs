using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CompanyAPI web API at the address in appSettings["CompanyAPI"].
    /// </summary>
    public class CompanyAPI : WebApiService, ICompanyAPI
    {
        public CompanyAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CompanyAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetCompanyDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CompanyAPI/GetCompanyDetails", request, cancellationToken);
        }

        public Task<object> GetCompanyDetailsByAuxCodes(object vesManagementDetailsLocal, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CompanyAPI/GetCompanyDetailsByAuxCodes?vesManagementDetailsLocal={0}", cancellationToken, QueryString.Value(vesManagementDetailsLocal));
        }

        public Task<object> GetCompanyDetailsByCoyId(object vesselCoyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CompanyAPI/GetCompanyDetailsByCoyId?vesselCoyId={0}", cancellationToken, QueryString.Value(vesselCoyId));
        }

        public Task<object> GetCompanyDetailsByCoyIdV2(object companyDetailsByCoyIdRequestV2, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CompanyAPI/GetCompanyDetailsByCoyIdV2", companyDetailsByCoyIdRequestV2, cancellationToken);
        }

        public Task<object> GetCompanyServiceDetails(object companyDetailsResponses, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CompanyAPI/GetCompanyServiceDetails?companyDetailsResponses={0}", cancellationToken, QueryString.Value(companyDetailsResponses));
        }

        public Task<bool> GetOcrSettingDetails(object companyOcrRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CompanyAPI/GetOcrSettingDetails", companyOcrRequest, cancellationToken);
        }

        public Task<object> GetPurposeCodes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CompanyAPI/GetPurposeCodes", request, cancellationToken);
        }

        public Task<bool> UpdateCompanyOcrSettings(object items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CompanyAPI/UpdateCompanyOcrSettings", items, cancellationToken);
        }
    }
}

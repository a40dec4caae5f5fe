using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the ComplianceAPI web API at the address in appSettings["ComplianceAPI"].
    /// </summary>
    public class ComplianceAPI : WebApiService, IComplianceAPI
    {
        public ComplianceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["ComplianceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<string> CopyTemplateDetails(object value, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/ComplianceAPI/CopyTemplateDetails?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetActiveRules(object isGrouped, object token, CancellationToken cancellationToken = default)
        {
            return this.Get<object>("api/v1/ComplianceAPI/GetActiveRules?isGrouped={0}&token={1}", cancellationToken, QueryString.Value(isGrouped), QueryString.Value(token));
        }

        public Task<object> GetComplianceRulesTypeCodes(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/ComplianceAPI/GetComplianceRulesTypeCodes", cancellationToken);
        }

        public Task<object> GetRuleTemplateUsage(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/ComplianceAPI/GetRuleTemplateUsage?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetSubstitutions(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/ComplianceAPI/GetSubstitutions", cancellationToken);
        }

        public Task<object> GetTemplateCompleteById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/ComplianceAPI/GetTemplateCompleteById", request, cancellationToken);
        }

        public Task<object> GetTemplateDetailsById(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/ComplianceAPI/GetTemplateDetailsById?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<object> GetTemplatesByIds(object templateRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/ComplianceAPI/GetTemplatesByIds", templateRequest, cancellationToken);
        }

        public Task<object> SaveRule(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/ComplianceAPI/SaveRule?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<bool> SaveSubstitutions(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/ComplianceAPI/SaveSubstitutions", request, cancellationToken);
        }

        public Task<string> SaveTemplateAsync(object details, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/ComplianceAPI/SaveTemplateAsync", details, cancellationToken);
        }

        public Task<object> SearchTemplates(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/ComplianceAPI/SearchTemplates", searchRequest, cancellationToken);
        }

        public Task<object> TemplateRuleMappingDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/ComplianceAPI/TemplateRuleMappingDetails", request, cancellationToken);
        }
    }
}

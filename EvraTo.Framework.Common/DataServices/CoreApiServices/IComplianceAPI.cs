using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the ComplianceAPI web API.
    /// </summary>
    public interface IComplianceAPI
    {
        /// <summary>
        /// GET api/v1/ComplianceAPI/CopyTemplateDetails
        /// </summary>
        Task<string> CopyTemplateDetails(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetActiveRules
        /// </summary>
        Task<object> GetActiveRules(object isGrouped, object token, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetComplianceRulesTypeCodes
        /// </summary>
        Task<object> GetComplianceRulesTypeCodes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetRuleTemplateUsage
        /// </summary>
        Task<object> GetRuleTemplateUsage(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetSubstitutions
        /// </summary>
        Task<object> GetSubstitutions(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ComplianceAPI/GetTemplateCompleteById
        /// </summary>
        Task<object> GetTemplateCompleteById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetTemplateDetailsById
        /// </summary>
        Task<object> GetTemplateDetailsById(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ComplianceAPI/GetTemplatesByIds
        /// </summary>
        Task<object> GetTemplatesByIds(object templateRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/SaveRule
        /// </summary>
        Task<object> SaveRule(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ComplianceAPI/SaveSubstitutions
        /// </summary>
        Task<bool> SaveSubstitutions(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ComplianceAPI/SaveTemplateAsync
        /// </summary>
        Task<string> SaveTemplateAsync(object details, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ComplianceAPI/SearchTemplates
        /// </summary>
        Task<object> SearchTemplates(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ComplianceAPI/TemplateRuleMappingDetails
        /// </summary>
        Task<object> TemplateRuleMappingDetails(object request, CancellationToken cancellationToken);
    }
}

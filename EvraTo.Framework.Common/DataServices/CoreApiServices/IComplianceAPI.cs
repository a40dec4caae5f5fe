using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Model.CrewCompliance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the ComplianceAPI web API.
    /// </summary>
    public interface IComplianceAPI
    {
        /// <summary>
        /// POST api/v1/ComplianceAPI/CopyTemplateDetails
        /// </summary>
        Task<string> CopyTemplateDetails(ComplianceTemplateCopyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetActiveRules
        /// </summary>
        Task<List<RuleMasterResponse>> GetActiveRules(int? ruleId, bool isGrouped, CancellationToken token);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetActiveRules
        /// </summary>
        Task<List<RuleMasterResponse>> GetActiveRules(bool isGrouped, CancellationToken token);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetComplianceRulesTypeCodes
        /// </summary>
        Task<TypeCodesResponse> GetComplianceRulesTypeCodes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetRuleTemplateUsage
        /// </summary>
        Task<RuleTemplateUsageResponse> GetRuleTemplateUsage(int id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetSubstitutions
        /// </summary>
        Task<List<CrewTrainingMatrixItemSubstitutionDetailsResponse>> GetSubstitutions(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ComplianceAPI/GetTemplateCompleteById
        /// </summary>
        Task<TemplateCompleteResponse> GetTemplateCompleteById(TemplateCompleteRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetTemplateDetailsById
        /// </summary>
        Task<ComplianceTemplateMaintainerDetails> GetTemplateDetailsById(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ComplianceAPI/GetTemplatesByIds
        /// </summary>
        Task<List<CrewTrainingMatrixTemplateDetailsResponse>> GetTemplatesByIds(CrewTrainingMatrixTemplateRequest templateRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/SaveRule
        /// </summary>
        Task<RuleMasterResponse> SaveRule(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ComplianceAPI/SaveSubstitutions
        /// </summary>
        Task<bool> SaveSubstitutions(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ComplianceAPI/SaveTemplateAsync
        /// </summary>
        Task<string> SaveTemplateAsync(ComplianceTemplateMaintainerDetailsForSave details, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ComplianceAPI/SearchTemplates
        /// </summary>
        Task<List<ComplianceTemplateSummary>> SearchTemplates(ComplianceTemplateSummaryRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ComplianceAPI/TemplateRuleMappingDetails
        /// </summary>
        Task<List<CrewTrainingMatrixItemDetailsResponse>> TemplateRuleMappingDetails(CrewTemplateMatrixItemDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetViewBaselinePermissions
        /// </summary>
        Task<bool> GetViewBaselinePermissions(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetComplianceLastProcessedDate
        /// </summary>
        Task<DateTime?> GetComplianceLastProcessedDate(string mobilisationCellId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ComplianceAPI/GetCrewComplianceDetails
        /// </summary>
        Task<CrewComplianceResult> GetCrewComplianceDetails(string mobilisationCellId, CancellationToken cancellationToken);
    }
}

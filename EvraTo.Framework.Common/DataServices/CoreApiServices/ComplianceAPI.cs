/*
 * A client for compliance rules and training-matrix templates. Each method builds a route under
 * api/v1/ComplianceAPI and calls the inherited Get or PostAsJSon against the address from the
 * ComplianceAPI app setting, with a token required. Simple ids and flags go in the query string
 * through QueryString.Value, while request objects and save payloads go in a JSON body. Results
 * are returned as the base's tasks without awaiting. Two members are overloads that forward to
 * their fuller form.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the ComplianceAPI web API at the address in appSettings["ComplianceAPI"].
    /// </summary>
    public class ComplianceAPI : WebApiService, IComplianceAPI
    {
        /// <summary>
        /// A missing ComplianceAPI key gives null from AppSettings, which is handed to the base
        /// unchanged.
        /// </summary>
        public ComplianceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["ComplianceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<string> CopyTemplateDetails(ComplianceTemplateCopyRequest request, CancellationToken cancellationToken)
        {
            // The server's reply is read as a string; this method does not check its content.
            return this.PostAsJSon<string, ComplianceTemplateCopyRequest>("api/v1/ComplianceAPI/CopyTemplateDetails", request, cancellationToken);
        }

        public Task<List<RuleMasterResponse>> GetActiveRules(int? ruleId, bool isGrouped, CancellationToken token)
        {
            // ruleId is nullable and fills {0}, while isGrouped fills {1}. Both keys are always
            // sent, even when ruleId is null.
            return this.Get<List<RuleMasterResponse>>("api/v1/ComplianceAPI/GetActiveRules?ruleId={0}&isGrouped={1}", token, QueryString.Value(ruleId), QueryString.Value(isGrouped));
        }

        public Task<List<RuleMasterResponse>> GetActiveRules(bool isGrouped, CancellationToken token)
        {
            // The literal null binds to the int? parameter, so this forwards to the three-argument
            // overload above with an empty ruleId.
            return this.GetActiveRules(null, isGrouped, token);
        }

        public Task<TypeCodesResponse> GetComplianceRulesTypeCodes(CancellationToken cancellationToken)
        {
            // This sends no query values; the only input is the cancellation token.
            return this.Get<TypeCodesResponse>("api/v1/ComplianceAPI/GetComplianceRulesTypeCodes", cancellationToken);
        }

        public Task<RuleTemplateUsageResponse> GetRuleTemplateUsage(int id, CancellationToken cancellationToken)
        {
            return this.Get<RuleTemplateUsageResponse>("api/v1/ComplianceAPI/GetRuleTemplateUsage?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<List<CrewTrainingMatrixItemSubstitutionDetailsResponse>> GetSubstitutions(CancellationToken cancellationToken)
        {
            return this.Get<List<CrewTrainingMatrixItemSubstitutionDetailsResponse>>("api/v1/ComplianceAPI/GetSubstitutions", cancellationToken);
        }

        public Task<TemplateCompleteResponse> GetTemplateCompleteById(TemplateCompleteRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<TemplateCompleteResponse, TemplateCompleteRequest>("api/v1/ComplianceAPI/GetTemplateCompleteById", request, cancellationToken);
        }

        public Task<ComplianceTemplateMaintainerDetails> GetTemplateDetailsById(string templateId, CancellationToken cancellationToken)
        {
            // The template id is a string here, while GetRuleTemplateUsage takes an int id.
            return this.Get<ComplianceTemplateMaintainerDetails>("api/v1/ComplianceAPI/GetTemplateDetailsById?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<List<CrewTrainingMatrixTemplateDetailsResponse>> GetTemplatesByIds(CrewTrainingMatrixTemplateRequest templateRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewTrainingMatrixTemplateDetailsResponse>, CrewTrainingMatrixTemplateRequest>("api/v1/ComplianceAPI/GetTemplatesByIds", templateRequest, cancellationToken);
        }

        /// <summary>
        /// The value is sent in the query string of a GET rather than as a body. The server sees
        /// only what QueryString.Value makes of the object.
        /// </summary>
        public Task<RuleMasterResponse> SaveRule(object value, CancellationToken cancellationToken)
        {
            return this.Get<RuleMasterResponse>("api/v1/ComplianceAPI/SaveRule?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<bool> SaveSubstitutions(object request, CancellationToken cancellationToken)
        {
            // The body is typed object, so any shape compiles and the server decides whether it
            // binds.
            return this.PostAsJSon<bool, object>("api/v1/ComplianceAPI/SaveSubstitutions", request, cancellationToken);
        }

        public Task<string> SaveTemplateAsync(ComplianceTemplateMaintainerDetailsForSave details, CancellationToken cancellationToken)
        {
            // The server's string reply is returned as the task result, and this method does not
            // await it.
            return this.PostAsJSon<string, ComplianceTemplateMaintainerDetailsForSave>("api/v1/ComplianceAPI/SaveTemplateAsync", details, cancellationToken);
        }

        public Task<List<ComplianceTemplateSummary>> SearchTemplates(ComplianceTemplateSummaryRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComplianceTemplateSummary>, ComplianceTemplateSummaryRequest>("api/v1/ComplianceAPI/SearchTemplates", searchRequest, cancellationToken);
        }

        public Task<List<CrewTrainingMatrixItemDetailsResponse>> TemplateRuleMappingDetails(CrewTemplateMatrixItemDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewTrainingMatrixItemDetailsResponse>, CrewTemplateMatrixItemDetailsRequest>("api/v1/ComplianceAPI/TemplateRuleMappingDetails", request, cancellationToken);
        }

        /// <summary>
        /// This sends no parameters beyond what the base adds for the configured token, and the
        /// reply is read as a single bool.
        /// </summary>
        public Task<bool> GetViewBaselinePermissions(CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/ComplianceAPI/GetViewBaselinePermissions", cancellationToken);
        }

        public Task<DateTime?> GetComplianceLastProcessedDate(string mobilisationCellId, CancellationToken cancellationToken)
        {
            // The result type is DateTime?, so a null date is a possible outcome that callers must
            // handle.
            return this.Get<DateTime?>("api/v1/ComplianceAPI/GetComplianceLastProcessedDate?mobilisationCellId={0}", cancellationToken, QueryString.Value(mobilisationCellId));
        }

        public Task<CrewComplianceResult> GetCrewComplianceDetails(string mobilisationCellId, CancellationToken cancellationToken)
        {
            // This uses the same mobilisationCellId key as GetComplianceLastProcessedDate, so the
            // two can be queried with one id.
            return this.Get<CrewComplianceResult>("api/v1/ComplianceAPI/GetCrewComplianceDetails?mobilisationCellId={0}", cancellationToken, QueryString.Value(mobilisationCellId));
        }
    }
}

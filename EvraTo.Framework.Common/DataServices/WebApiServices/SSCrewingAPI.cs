using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSCrewingAPI web API at the address in appSettings["SSCrewingAPI"].
    /// </summary>
    public class SSCrewingAPI : WebApiService, ISSCrewingAPI
    {
        public SSCrewingAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSCrewingAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> CheckCrewExpenseAccountExists(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/CheckCrewExpenseAccountExists", request, cancellationToken);
        }

        public Task<object> CheckIsExpensePayrolCardAvailable(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/CheckIsExpensePayrolCardAvailable", request, cancellationToken);
        }

        public Task<string> CopyComplianceTemplateDetails(object value, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/SSCrewingAPI/CopyComplianceTemplateDetails?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> FetchAirportDetails(String portId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, String>("api/v1/SSCrewingAPI/FetchAirportDetails", portId, cancellationToken);
        }

        public Task<List<Lookup>> FetchApsContributionGroupList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSCrewingAPI/FetchApsContributionGroupList", cancellationToken);
        }

        public Task<object> FetchCrewMobTaskAdditionalDetails(string taskId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/FetchCrewMobTaskAdditionalDetails?taskId={0}", cancellationToken, QueryString.Value(taskId));
        }

        public Task<object> GetAttributeGroups(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/GetAttributeGroups", request, cancellationToken);
        }

        public Task<object> GetAttributeTypes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/GetAttributeTypes", request, cancellationToken);
        }

        public Task<object> GetBerthMappedDocumentDetails(string svlId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetBerthMappedDocumentDetails?svlId={0}", cancellationToken, QueryString.Value(svlId));
        }

        public Task<object> GetCadetProgramDetails(string crewId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetCadetProgramDetails?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<object> GetCellMaintainerDetailsByType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/GetCellMaintainerDetailsByType", request, cancellationToken);
        }

        public Task<object> GetComplianceTemplateDetailsById(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetComplianceTemplateDetailsById?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<object> GetComplianceTemplateExcludedVesselDetails(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetComplianceTemplateExcludedVesselDetails?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<List<Lookup>> GetComplianceTemplateMappedDocuments(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSCrewingAPI/GetComplianceTemplateMappedDocuments?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<object> GetComplianceTemplateMappingsById(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetComplianceTemplateMappingsById?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<object> GetComplianceTemplateReportingDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/GetComplianceTemplateReportingDetails", request, cancellationToken);
        }

        public Task<object> GetComplianceTemplateVesselDetailsById(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetComplianceTemplateVesselDetailsById?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<object> GetCrewDocumentType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/GetCrewDocumentType", request, cancellationToken);
        }

        public Task<object> GetCrewExpensesUserAssignedCoyDetails(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetCrewExpensesUserAssignedCoyDetails", cancellationToken);
        }

        public Task<object> GetCrewPolicyDetails(object identifier, object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetCrewPolicyDetails?identifier={0}&value={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(value));
        }

        public Task<object> GetCrewPolicyDetailsCount(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetCrewPolicyDetailsCount?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetCrewPolicyOrBriefingRecordExists(List<string> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>("api/v1/SSCrewingAPI/GetCrewPolicyOrBriefingRecordExists", items, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewPoolMappedVesselDetails(string hobGroupId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSCrewingAPI/GetCrewPoolMappedVesselDetails?hobGroupId={0}", cancellationToken, QueryString.Value(hobGroupId));
        }

        public Task<object> GetCrewProcessedExperienceAsync(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/GetCrewProcessedExperienceAsync", request, cancellationToken);
        }

        public Task<object> GetCrewVesselDetails(object filter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/GetCrewVesselDetails", filter, cancellationToken);
        }

        public Task<object> GetEmailTemplateSummary(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetEmailTemplateSummary", cancellationToken);
        }

        public Task<object> GetFormTemplateDetail(string cftId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetFormTemplateDetail?cftId={0}", cancellationToken, QueryString.Value(cftId));
        }

        public Task<object> GetFormTemplateTypeDetail(string fttId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetFormTemplateTypeDetail?fttId={0}", cancellationToken, QueryString.Value(fttId));
        }

        public Task<object> GetFormTemplateTypeLookup(bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetFormTemplateTypeLookup?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetFormTemplateTypeSummary(string fttId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetFormTemplateTypeSummary?fttId={0}", cancellationToken, QueryString.Value(fttId));
        }

        public Task<object> GetMOCrewAPSValidationDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetMOCrewAPSValidationDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<int> GetMOCrewAPSValidationDetailCount(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/SSCrewingAPI/GetMOCrewAPSValidationDetailCount?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetOnBoardMissingChecklistDetailsByPoolId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/GetOnBoardMissingChecklistDetailsByPoolId", request, cancellationToken);
        }

        public Task<object> GetPayScaleHeaderItemsDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/GetPayScaleHeaderItemsDetails", request, cancellationToken);
        }

        public Task<List<Lookup>> GetPayScaleHeaderRankList(string payScaleHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSCrewingAPI/GetPayScaleHeaderRankList?payScaleHeaderId={0}", cancellationToken, QueryString.Value(payScaleHeaderId));
        }

        public Task<object> GetPayScaleHeaderSeniorityRates(string payScaleHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSCrewingAPI/GetPayScaleHeaderSeniorityRates?payScaleHeaderId={0}", cancellationToken, QueryString.Value(payScaleHeaderId));
        }

        public Task<PagedResponse<List<Lookup>>> GetPayScaleHeaderSummaryPaged(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, object>("api/v1/SSCrewingAPI/GetPayScaleHeaderSummaryPaged", searchRequest, cancellationToken);
        }

        public Task<object> GetPortAirportDetails(object portAirportRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/GetPortAirportDetails", portAirportRequest, cancellationToken);
        }

        public Task<object> SaveAttributeGroupDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/SaveAttributeGroupDetail", entity, cancellationToken);
        }

        public Task<object> SaveAttributeTypeDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/SaveAttributeTypeDetail", entity, cancellationToken);
        }

        public Task<string> SaveComplianceTemplateDetails(object details, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/SSCrewingAPI/SaveComplianceTemplateDetails", details, cancellationToken);
        }

        public Task<object> SaveFormTemplateDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/SaveFormTemplateDetail", entity, cancellationToken);
        }

        public Task<object> SaveFormTemplateTypeDetail(object typeDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/SaveFormTemplateTypeDetail", typeDetail, cancellationToken);
        }

        public Task<bool> SavePayScaleHeaderSeniorityRates(object saveRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSCrewingAPI/SavePayScaleHeaderSeniorityRates", saveRequest, cancellationToken);
        }

        public Task<bool> SavePortAirportMappedDetails(object savePortAirportMappedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSCrewingAPI/SavePortAirportMappedDetails", savePortAirportMappedRequest, cancellationToken);
        }

        public Task<object> SearchCrewFormTemplates(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/SearchCrewFormTemplates", searchRequest, cancellationToken);
        }

        public Task<object> SearchTrainingMatrixTemplates(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/SearchTrainingMatrixTemplates", searchRequest, cancellationToken);
        }

        public Task<bool> ValidateAttributeDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSCrewingAPI/ValidateAttributeDetail", request, cancellationToken);
        }

        public Task<bool> ValidateAttributeGroup(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSCrewingAPI/ValidateAttributeGroup", request, cancellationToken);
        }

        public Task<object> ValidateCrewInCompatibility(object incompatibilityRequestList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSCrewingAPI/ValidateCrewInCompatibility", incompatibilityRequestList, cancellationToken);
        }
    }
}

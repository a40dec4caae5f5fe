/*
 * Wraps the SSCrewingAPI web API for crew data: compliance and training-matrix templates, form
 * templates, pay scales, attributes, policies, airports and expense accounts. Each method maps to
 * one route, api/v1/SSCrewingAPI/ plus its own name. A method is either a GET, whose arguments
 * QueryString.Value formats and escapes for the route's numbered placeholders, or a JSON POST of
 * its request object. The class keeps no fields of its own, and each method returns the base
 * call's task directly.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Approval;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Reports;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Model.CrewFly2c;
using EvraTo.Framework.Common.Model.Email;
using EvraTo.Framework.Common.Model.ManageActivity;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSCrewingAPI web API at the address in appSettings["SSCrewingAPI"].
    /// </summary>
    public class SSCrewingAPI : WebApiService, ISSCrewingAPI
    {
        /// <summary>
        /// The base address comes from appSettings["SSCrewingAPI"] when the instance is built, and
        /// requiresToken: true is passed with the token and logger; everything else is held by the
        /// base class.
        /// </summary>
        public SSCrewingAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSCrewingAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Returns a bool from a POST, so the search request travels in the body rather than in the
        /// query string.
        /// </summary>
        public Task<bool> CheckCrewExpenseAccountExists(CrewExpenseBankAccountSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CrewExpenseBankAccountSearchRequest>("api/v1/SSCrewingAPI/CheckCrewExpenseAccountExists", request, cancellationToken);
        }

        public Task<bool> CheckIsExpensePayrolCardAvailable(CrewExpenseBankPaymentCardSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CrewExpenseBankPaymentCardSearchRequest>("api/v1/SSCrewingAPI/CheckIsExpensePayrolCardAvailable", request, cancellationToken);
        }

        public Task<string> CopyComplianceTemplateDetails(ComplianceTemplateCopyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ComplianceTemplateCopyRequest>("api/v1/SSCrewingAPI/CopyComplianceTemplateDetails", request, cancellationToken);
        }

        /// <summary>
        /// The portId goes through QueryString.Value, so an id containing &amp; or = is escaped
        /// (a&amp;b becomes a%26b) and cannot split into a second query parameter.
        /// </summary>
        public Task<List<AirportDetails>> FetchAirportDetails(string portId, CancellationToken cancellationToken)
        {
            return this.Get<List<AirportDetails>>("api/v1/SSCrewingAPI/FetchAirportDetails?portId={0}", cancellationToken, QueryString.Value(portId));
        }

        /// <summary>
        /// Takes no parameters, so the route has no placeholders and nothing is passed after the
        /// cancellation token.
        /// </summary>
        public Task<List<Lookup>> FetchApsContributionGroupList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSCrewingAPI/FetchApsContributionGroupList", cancellationToken);
        }

        public Task<CrewMobTaskAdditionalDetailsResponse> FetchCrewMobTaskAdditionalDetails(string taskId, CancellationToken cancellationToken)
        {
            return this.Get<CrewMobTaskAdditionalDetailsResponse>("api/v1/SSCrewingAPI/FetchCrewMobTaskAdditionalDetails?taskId={0}", cancellationToken, QueryString.Value(taskId));
        }

        /// <summary>
        /// The request is typed as object, so the compiler checks nothing about the body and the
        /// caller must build what the endpoint reads; the same holds for every object-typed request
        /// in this class.
        /// </summary>
        public Task<List<AttributeGroupDetail>> GetAttributeGroups(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AttributeGroupDetail>, object>("api/v1/SSCrewingAPI/GetAttributeGroups", request, cancellationToken);
        }

        public Task<List<AttributeTypeDetail>> GetAttributeTypes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AttributeTypeDetail>, object>("api/v1/SSCrewingAPI/GetAttributeTypes", request, cancellationToken);
        }

        public Task<List<BerthDocumentDetails>> GetBerthMappedDocumentDetails(string svlId, CancellationToken cancellationToken)
        {
            return this.Get<List<BerthDocumentDetails>>("api/v1/SSCrewingAPI/GetBerthMappedDocumentDetails?svlId={0}", cancellationToken, QueryString.Value(svlId));
        }

        public Task<CadetProgramDetailsForTimelineResponse> GetCadetProgramDetails(string crewId, CancellationToken cancellationToken)
        {
            return this.Get<CadetProgramDetailsForTimelineResponse>("api/v1/SSCrewingAPI/GetCadetProgramDetails?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<List<CrewPoolDetailsAPI>> GetCellMaintainerDetailsByType(CellMaintainerTypesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewPoolDetailsAPI>, CellMaintainerTypesRequest>("api/v1/SSCrewingAPI/GetCellMaintainerDetailsByType", request, cancellationToken);
        }

        /// <summary>
        /// Compliance template data by templateId is split over several GETs (details, excluded
        /// vessels, mapped documents, mappings, vessel details), each sending the same escaped
        /// templateId, so fetching all of it takes one request per part.
        /// </summary>
        public Task<ComplianceTemplateMaintainerDetails> GetComplianceTemplateDetailsById(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<ComplianceTemplateMaintainerDetails>("api/v1/SSCrewingAPI/GetComplianceTemplateDetailsById?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<List<ComplianceTemplateExcludedVesselDetails>> GetComplianceTemplateExcludedVesselDetails(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<List<ComplianceTemplateExcludedVesselDetails>>("api/v1/SSCrewingAPI/GetComplianceTemplateExcludedVesselDetails?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<List<Lookup>> GetComplianceTemplateMappedDocuments(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSCrewingAPI/GetComplianceTemplateMappedDocuments?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<ComplianceTemplateMaintainerMappings> GetComplianceTemplateMappingsById(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<ComplianceTemplateMaintainerMappings>("api/v1/SSCrewingAPI/GetComplianceTemplateMappingsById?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        /// <summary>
        /// Unlike the templateId reads around it, this sends a whole
        /// ComplianceTemplateReportingRequest as the JSON body rather than one id in the query.
        /// </summary>
        public Task<List<ComplianceTemplateReportingDetails>> GetComplianceTemplateReportingDetails(ComplianceTemplateReportingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComplianceTemplateReportingDetails>, ComplianceTemplateReportingRequest>("api/v1/SSCrewingAPI/GetComplianceTemplateReportingDetails", request, cancellationToken);
        }

        public Task<List<ComplianceTemplateVesselDetails>> GetComplianceTemplateVesselDetailsById(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<List<ComplianceTemplateVesselDetails>>("api/v1/SSCrewingAPI/GetComplianceTemplateVesselDetailsById?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<List<CrewDocumentTypeLookup>> GetCrewDocumentType(CrewDocumentTypeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewDocumentTypeLookup>, CrewDocumentTypeRequest>("api/v1/SSCrewingAPI/GetCrewDocumentType", request, cancellationToken);
        }

        public Task<List<UserAssignedCoyDetails>> GetCrewExpensesUserAssignedCoyDetails(CancellationToken cancellationToken)
        {
            return this.Get<List<UserAssignedCoyDetails>>("api/v1/SSCrewingAPI/GetCrewExpensesUserAssignedCoyDetails", cancellationToken);
        }

        /// <summary>
        /// Both arguments are object, so QueryString.Value picks their format at run time:
        /// identifier 42 and value 1.5 give identifier=42&amp;value=1.5 whatever the thread's
        /// culture, and a DateTime is written in round-trip ("o") form; {0} takes identifier and
        /// {1} takes value, so swapping the arguments swaps the parameters.
        /// </summary>
        public Task<List<CrewMOPoliciesDetails>> GetCrewPolicyDetails(object identifier, object value, CancellationToken cancellationToken)
        {
            return this.Get<List<CrewMOPoliciesDetails>>("api/v1/SSCrewingAPI/GetCrewPolicyDetails?identifier={0}&value={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(value));
        }

        /// <summary>
        /// A null identifier is sent as identifier= with an empty value; the parameter is not left
        /// out.
        /// </summary>
        public Task<CrewMOPoliciesSummaryDetails> GetCrewPolicyDetailsCount(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<CrewMOPoliciesSummaryDetails>("api/v1/SSCrewingAPI/GetCrewPolicyDetailsCount?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// The list of strings itself is the JSON body, with no request object around it.
        /// </summary>
        public Task<List<CrewPolicyOrBriefingRecordsResponse>> GetCrewPolicyOrBriefingRecordExists(List<string> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewPolicyOrBriefingRecordsResponse>, List<string>>("api/v1/SSCrewingAPI/GetCrewPolicyOrBriefingRecordExists", items, cancellationToken);
        }

        /// <summary>
        /// hobGroupId is escaped like the other ids, and the vessels come back as Lookup items.
        /// </summary>
        public Task<List<Lookup>> GetCrewPoolMappedVesselDetails(string hobGroupId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSCrewingAPI/GetCrewPoolMappedVesselDetails?hobGroupId={0}", cancellationToken, QueryString.Value(hobGroupId));
        }

        /// <summary>
        /// The route ends in GetCrewProcessedExperienceAsync, suffix included, matching the method
        /// name; renaming the method does not change this string.
        /// </summary>
        public Task<ProcessedExperienceResponse> GetCrewProcessedExperienceAsync(ProcessedExperienceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ProcessedExperienceResponse, ProcessedExperienceRequest>("api/v1/SSCrewingAPI/GetCrewProcessedExperienceAsync", request, cancellationToken);
        }

        public Task<List<TrainingMatrixComplianceItem>> GetCrewTrainingMatrixComplianceItems(CancellationToken cancellationToken)
        {
            return this.Get<List<TrainingMatrixComplianceItem>>("api/v1/SSCrewingAPI/GetCrewTrainingMatrixComplianceItems", cancellationToken);
        }

        public Task<List<CrewVesselDetail>> GetCrewVesselDetails(CrewVesselRequest filter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewVesselDetail>, CrewVesselRequest>("api/v1/SSCrewingAPI/GetCrewVesselDetails", filter, cancellationToken);
        }

        public Task<List<EmailTemplateDetail>> GetEmailTemplateSummary(CancellationToken cancellationToken)
        {
            return this.Get<List<EmailTemplateDetail>>("api/v1/SSCrewingAPI/GetEmailTemplateSummary", cancellationToken);
        }

        /// <summary>
        /// cftId here and fttId below are escaped as given; an empty string and null both produce
        /// an empty parameter value.
        /// </summary>
        public Task<CrewFormTemplateDetail> GetFormTemplateDetail(string cftId, CancellationToken cancellationToken)
        {
            return this.Get<CrewFormTemplateDetail>("api/v1/SSCrewingAPI/GetFormTemplateDetail?cftId={0}", cancellationToken, QueryString.Value(cftId));
        }

        public Task<CrewFormTemplateTypeDetail> GetFormTemplateTypeDetail(string fttId, CancellationToken cancellationToken)
        {
            return this.Get<CrewFormTemplateTypeDetail>("api/v1/SSCrewingAPI/GetFormTemplateTypeDetail?fttId={0}", cancellationToken, QueryString.Value(fttId));
        }

        /// <summary>
        /// QueryString.Value writes the bool in lower case as value=true or value=false, where
        /// bool.ToString would give True or False.
        /// </summary>
        public Task<List<CrewFormTemplateTypeLookup>> GetFormTemplateTypeLookup(bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<CrewFormTemplateTypeLookup>>("api/v1/SSCrewingAPI/GetFormTemplateTypeLookup?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<CrewFormTemplateTypeSummary>> GetFormTemplateTypeSummary(string fttId, CancellationToken cancellationToken)
        {
            return this.Get<List<CrewFormTemplateTypeSummary>>("api/v1/SSCrewingAPI/GetFormTemplateTypeSummary?fttId={0}", cancellationToken, QueryString.Value(fttId));
        }

        /// <summary>
        /// identifier is object here as well; a Guid, for example, is IFormattable and is written
        /// by its own ToString with the invariant culture.
        /// </summary>
        public Task<List<CrewMoAPSValidationDetail>> GetMOCrewAPSValidationDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<CrewMoAPSValidationDetail>>("api/v1/SSCrewingAPI/GetMOCrewAPSValidationDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// Takes the same identifier as GetMOCrewAPSValidationDetail but returns a bare int, so a
        /// caller can get the count without the detail list.
        /// </summary>
        public Task<int> GetMOCrewAPSValidationDetailCount(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/SSCrewingAPI/GetMOCrewAPSValidationDetailCount?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// The request goes only in the JSON body; the route carries no query parameters.
        /// </summary>
        public Task<List<OnBoardMissingChecklistDetail>> GetOnBoardMissingChecklistDetailsByPoolId(OnBoardMissingChecklistDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OnBoardMissingChecklistDetail>, OnBoardMissingChecklistDetailRequest>("api/v1/SSCrewingAPI/GetOnBoardMissingChecklistDetailsByPoolId", request, cancellationToken);
        }

        public Task<PayScaleHeaderItemsResponse> GetPayScaleHeaderItemsDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PayScaleHeaderItemsResponse, object>("api/v1/SSCrewingAPI/GetPayScaleHeaderItemsDetails", request, cancellationToken);
        }

        /// <summary>
        /// The rank list and the seniority rates are two separate GETs on the same escaped
        /// payScaleHeaderId, and neither call depends on the other.
        /// </summary>
        public Task<List<Lookup>> GetPayScaleHeaderRankList(string payScaleHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSCrewingAPI/GetPayScaleHeaderRankList?payScaleHeaderId={0}", cancellationToken, QueryString.Value(payScaleHeaderId));
        }

        public Task<List<PayScaleSeniorityRatesDetails>> GetPayScaleHeaderSeniorityRates(string payScaleHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<List<PayScaleSeniorityRatesDetails>>("api/v1/SSCrewingAPI/GetPayScaleHeaderSeniorityRates?payScaleHeaderId={0}", cancellationToken, QueryString.Value(payScaleHeaderId));
        }

        /// <summary>
        /// The search request is the JSON body, and the result is a PagedResponse around a list of
        /// Lookup items.
        /// </summary>
        public Task<PagedResponse<List<Lookup>>> GetPayScaleHeaderSummaryPaged(PayScaleHeaderSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, PayScaleHeaderSearchRequest>("api/v1/SSCrewingAPI/GetPayScaleHeaderSummaryPaged", searchRequest, cancellationToken);
        }

        public Task<List<PortAirportDetails>> GetPortAirportDetails(object portAirportRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortAirportDetails>, object>("api/v1/SSCrewingAPI/GetPortAirportDetails", portAirportRequest, cancellationToken);
        }

        /// <summary>
        /// The attribute saves post the entity as JSON and return an UpdateResponse wrapping the
        /// saved detail type; SaveAttributeGroupDetail and SaveAttributeTypeDetail differ only in
        /// route and result type.
        /// </summary>
        public Task<UpdateResponse<AttributeGroupDetail>> SaveAttributeGroupDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AttributeGroupDetail>, object>("api/v1/SSCrewingAPI/SaveAttributeGroupDetail", entity, cancellationToken);
        }

        public Task<UpdateResponse<AttributeTypeDetail>> SaveAttributeTypeDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AttributeTypeDetail>, object>("api/v1/SSCrewingAPI/SaveAttributeTypeDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Returns a plain string rather than an UpdateResponse, as CopyComplianceTemplateDetails
        /// does.
        /// </summary>
        public Task<string> SaveComplianceTemplateDetails(ComplianceTemplateMaintainerDetailsForSave details, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ComplianceTemplateMaintainerDetailsForSave>("api/v1/SSCrewingAPI/SaveComplianceTemplateDetails", details, cancellationToken);
        }

        public Task<UpdateResponse<CrewFormTemplateDetail>> SaveFormTemplateDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CrewFormTemplateDetail>, object>("api/v1/SSCrewingAPI/SaveFormTemplateDetail", entity, cancellationToken);
        }

        /// <summary>
        /// This form-template save has a typed body, whereas SaveFormTemplateDetail above takes
        /// object.
        /// </summary>
        public Task<UpdateResponse<CrewFormTemplateTypeDetail>> SaveFormTemplateTypeDetail(CrewFormTemplateTypeDetail typeDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CrewFormTemplateTypeDetail>, CrewFormTemplateTypeDetail>("api/v1/SSCrewingAPI/SaveFormTemplateTypeDetail", typeDetail, cancellationToken);
        }

        /// <summary>
        /// Returns only a bool; no saved data comes back.
        /// </summary>
        public Task<bool> SavePayScaleHeaderSeniorityRates(object saveRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSCrewingAPI/SavePayScaleHeaderSeniorityRates", saveRequest, cancellationToken);
        }

        public Task<bool> SavePortAirportMappedDetails(SavePortAirportMappedRequest savePortAirportMappedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SavePortAirportMappedRequest>("api/v1/SSCrewingAPI/SavePortAirportMappedDetails", savePortAirportMappedRequest, cancellationToken);
        }

        /// <summary>
        /// The criteria object goes in the POST body, and the result is a plain list with no paging
        /// wrapper.
        /// </summary>
        public Task<List<CrewFormTemplateSummary>> SearchCrewFormTemplates(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewFormTemplateSummary>, object>("api/v1/SSCrewingAPI/SearchCrewFormTemplates", searchRequest, cancellationToken);
        }

        public Task<List<ComplianceTemplateSummary>> SearchTrainingMatrixTemplates(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComplianceTemplateSummary>, object>("api/v1/SSCrewingAPI/SearchTrainingMatrixTemplates", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Like ValidateAttributeGroup below, this returns a bool from a POST with an object body,
        /// so the caller decides what is sent.
        /// </summary>
        public Task<bool> ValidateAttributeDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSCrewingAPI/ValidateAttributeDetail", request, cancellationToken);
        }

        public Task<bool> ValidateAttributeGroup(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSCrewingAPI/ValidateAttributeGroup", request, cancellationToken);
        }

        /// <summary>
        /// Sends every CrewInCompatibilityDetailRequest in one POST body and gets back one
        /// CrewInCompatibilityDetailsResponse for the whole list, not one per item.
        /// </summary>
        public Task<CrewInCompatibilityDetailsResponse> ValidateCrewInCompatibility(List<CrewInCompatibilityDetailRequest> incompatibilityRequestList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CrewInCompatibilityDetailsResponse, List<CrewInCompatibilityDetailRequest>>("api/v1/SSCrewingAPI/ValidateCrewInCompatibility", incompatibilityRequestList, cancellationToken);
        }
    }
}

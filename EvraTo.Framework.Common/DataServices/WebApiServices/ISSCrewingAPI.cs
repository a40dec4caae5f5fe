using System.Collections.Generic;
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
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Model.CrewFly2c;
using EvraTo.Framework.Common.Model.Email;
using EvraTo.Framework.Common.Model.ManageActivity;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSCrewingAPI web API.
    /// </summary>
    public interface ISSCrewingAPI
    {
        /// <summary>
        /// POST api/v1/SSCrewingAPI/CheckCrewExpenseAccountExists
        /// </summary>
        Task<bool> CheckCrewExpenseAccountExists(CrewExpenseBankAccountSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/CheckIsExpensePayrolCardAvailable
        /// </summary>
        Task<bool> CheckIsExpensePayrolCardAvailable(CrewExpenseBankPaymentCardSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/CopyComplianceTemplateDetails
        /// </summary>
        Task<string> CopyComplianceTemplateDetails(ComplianceTemplateCopyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/FetchAirportDetails
        /// </summary>
        Task<List<AirportDetails>> FetchAirportDetails(string portId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/FetchApsContributionGroupList
        /// </summary>
        Task<List<Lookup>> FetchApsContributionGroupList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/FetchCrewMobTaskAdditionalDetails
        /// </summary>
        Task<CrewMobTaskAdditionalDetailsResponse> FetchCrewMobTaskAdditionalDetails(string taskId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/GetAttributeGroups
        /// </summary>
        Task<List<AttributeGroupDetail>> GetAttributeGroups(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/GetAttributeTypes
        /// </summary>
        Task<List<AttributeTypeDetail>> GetAttributeTypes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetBerthMappedDocumentDetails
        /// </summary>
        Task<List<BerthDocumentDetails>> GetBerthMappedDocumentDetails(string svlId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetCadetProgramDetails
        /// </summary>
        Task<CadetProgramDetailsForTimelineResponse> GetCadetProgramDetails(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/GetCellMaintainerDetailsByType
        /// </summary>
        Task<List<CrewPoolDetailsAPI>> GetCellMaintainerDetailsByType(CellMaintainerTypesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetComplianceTemplateDetailsById
        /// </summary>
        Task<ComplianceTemplateMaintainerDetails> GetComplianceTemplateDetailsById(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetComplianceTemplateExcludedVesselDetails
        /// </summary>
        Task<List<ComplianceTemplateExcludedVesselDetails>> GetComplianceTemplateExcludedVesselDetails(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetComplianceTemplateMappedDocuments
        /// </summary>
        Task<List<Lookup>> GetComplianceTemplateMappedDocuments(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetComplianceTemplateMappingsById
        /// </summary>
        Task<ComplianceTemplateMaintainerMappings> GetComplianceTemplateMappingsById(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/GetComplianceTemplateReportingDetails
        /// </summary>
        Task<List<ComplianceTemplateReportingDetails>> GetComplianceTemplateReportingDetails(ComplianceTemplateReportingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetComplianceTemplateVesselDetailsById
        /// </summary>
        Task<List<ComplianceTemplateVesselDetails>> GetComplianceTemplateVesselDetailsById(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/GetCrewDocumentType
        /// </summary>
        Task<List<CrewDocumentTypeLookup>> GetCrewDocumentType(CrewDocumentTypeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetCrewExpensesUserAssignedCoyDetails
        /// </summary>
        Task<List<UserAssignedCoyDetails>> GetCrewExpensesUserAssignedCoyDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetCrewPolicyDetails
        /// </summary>
        Task<List<CrewMOPoliciesDetails>> GetCrewPolicyDetails(object identifier, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetCrewPolicyDetailsCount
        /// </summary>
        Task<CrewMOPoliciesSummaryDetails> GetCrewPolicyDetailsCount(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/GetCrewPolicyOrBriefingRecordExists
        /// </summary>
        Task<List<CrewPolicyOrBriefingRecordsResponse>> GetCrewPolicyOrBriefingRecordExists(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetCrewPoolMappedVesselDetails
        /// </summary>
        Task<List<Lookup>> GetCrewPoolMappedVesselDetails(string hobGroupId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/GetCrewProcessedExperienceAsync
        /// </summary>
        Task<ProcessedExperienceResponse> GetCrewProcessedExperienceAsync(ProcessedExperienceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetCrewTrainingMatrixComplianceItems
        /// </summary>
        Task<List<TrainingMatrixComplianceItem>> GetCrewTrainingMatrixComplianceItems(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/GetCrewVesselDetails
        /// </summary>
        Task<List<CrewVesselDetail>> GetCrewVesselDetails(CrewVesselRequest filter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetEmailTemplateSummary
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.EmailTemplateDetail>> GetEmailTemplateSummary(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetFormTemplateDetail
        /// </summary>
        Task<CrewFormTemplateDetail> GetFormTemplateDetail(string cftId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetFormTemplateTypeDetail
        /// </summary>
        Task<CrewFormTemplateTypeDetail> GetFormTemplateTypeDetail(string fttId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetFormTemplateTypeLookup
        /// </summary>
        Task<List<CrewFormTemplateTypeLookup>> GetFormTemplateTypeLookup(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetFormTemplateTypeSummary
        /// </summary>
        Task<List<CrewFormTemplateTypeSummary>> GetFormTemplateTypeSummary(string fttId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetMOCrewAPSValidationDetail
        /// </summary>
        Task<List<CrewMoAPSValidationDetail>> GetMOCrewAPSValidationDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetMOCrewAPSValidationDetailCount
        /// </summary>
        Task<int> GetMOCrewAPSValidationDetailCount(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/GetOnBoardMissingChecklistDetailsByPoolId
        /// </summary>
        Task<List<OnBoardMissingChecklistDetail>> GetOnBoardMissingChecklistDetailsByPoolId(OnBoardMissingChecklistDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/GetPayScaleHeaderItemsDetails
        /// </summary>
        Task<PayScaleHeaderItemsResponse> GetPayScaleHeaderItemsDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetPayScaleHeaderRankList
        /// </summary>
        Task<List<Lookup>> GetPayScaleHeaderRankList(string payScaleHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSCrewingAPI/GetPayScaleHeaderSeniorityRates
        /// </summary>
        Task<List<PayScaleSeniorityRatesDetails>> GetPayScaleHeaderSeniorityRates(string payScaleHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/GetPayScaleHeaderSummaryPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetPayScaleHeaderSummaryPaged(PayScaleHeaderSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/GetPortAirportDetails
        /// </summary>
        Task<List<PortAirportDetails>> GetPortAirportDetails(object portAirportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/SaveAttributeGroupDetail
        /// </summary>
        Task<UpdateResponse<AttributeGroupDetail>> SaveAttributeGroupDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/SaveAttributeTypeDetail
        /// </summary>
        Task<UpdateResponse<AttributeTypeDetail>> SaveAttributeTypeDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/SaveComplianceTemplateDetails
        /// </summary>
        Task<string> SaveComplianceTemplateDetails(ComplianceTemplateMaintainerDetailsForSave details, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/SaveFormTemplateDetail
        /// </summary>
        Task<UpdateResponse<CrewFormTemplateDetail>> SaveFormTemplateDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/SaveFormTemplateTypeDetail
        /// </summary>
        Task<UpdateResponse<CrewFormTemplateTypeDetail>> SaveFormTemplateTypeDetail(CrewFormTemplateTypeDetail typeDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/SavePayScaleHeaderSeniorityRates
        /// </summary>
        Task<bool> SavePayScaleHeaderSeniorityRates(object saveRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/SavePortAirportMappedDetails
        /// </summary>
        Task<bool> SavePortAirportMappedDetails(SavePortAirportMappedRequest savePortAirportMappedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/SearchCrewFormTemplates
        /// </summary>
        Task<List<CrewFormTemplateSummary>> SearchCrewFormTemplates(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/SearchTrainingMatrixTemplates
        /// </summary>
        Task<List<ComplianceTemplateSummary>> SearchTrainingMatrixTemplates(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/ValidateAttributeDetail
        /// </summary>
        Task<bool> ValidateAttributeDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/ValidateAttributeGroup
        /// </summary>
        Task<bool> ValidateAttributeGroup(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSCrewingAPI/ValidateCrewInCompatibility
        /// </summary>
        Task<CrewInCompatibilityDetailsResponse> ValidateCrewInCompatibility(List<CrewInCompatibilityDetailRequest> incompatibilityRequestList, CancellationToken cancellationToken);
    }
}

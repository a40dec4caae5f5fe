using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Contracts.Custom.Attribute;
using EvraTo.Contracts.Custom.CMPDashboard;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Contracts.Custom.Reports;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Contracts.Data;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.CrewAppraisalMainTypes;
using EvraTo.Contracts.DtoClasses.FleetTypes;
using EvraTo.Contracts.MastersModule.CrewType;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Definitions;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Crew.SharedResult;
using EvraTo.Framework.Common.Model.CrewFly2c;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Documents;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model.Lookups.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewingAPI web API.
    /// </summary>
    public interface ICrewingServiceCoreAPI
    {
        /// <summary>
        /// POST api/v1/CrewingAPI/AddCrewInWorkingList
        /// </summary>
        Task<bool> AddCrewInWorkingList(List<SaveCrewWorkingListDetails> crewWList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CanPublishOptimiser
        /// </summary>
        Task<bool> CanPublishOptimiser(PublishOptimiserResultRequest optimiserResultRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CheckContractDescriptionExists
        /// </summary>
        Task<bool> CheckContractDescriptionExists(CheckContractDescriptionExistsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CheckCrewApprovalPermissions
        /// </summary>
        Task<CheckCrewApprovalPermissionResponse> CheckCrewApprovalPermissions(CheckCrewApprovalPermissionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CheckCrewPlanningOverlap
        /// </summary>
        Task<List<CrewPlanningPreview>> CheckCrewPlanningOverlap(CrewServicePlanned crewServicePlanned);

        /// <summary>
        /// GET api/v1/CrewingAPI/CheckIfRelieverNotRequiredOnBerth
        /// </summary>
        Task<bool> CheckIfRelieverNotRequiredOnBerth(string berthId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CheckPaysacleTmpltDescExists
        /// </summary>
        Task<bool> CheckPaysacleTmpltDescExists(CheckPaysacleTmpltDescExistsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/CheckPrimaryDocExistsForType
        /// </summary>
        Task<bool> CheckPrimaryDocExistsForType(string docId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CheckRequirementCandidateExistByBerthId
        /// </summary>
        Task<bool> CheckRequirementCandidateExistByBerthId(string berthId, List<string> crewIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/CheckUserHasEditAccess
        /// </summary>
        Task<UserEditAccessResponse> CheckUserHasEditAccess(object value, object crewPoolId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CopyPayscaleRankEquivalentDetails
        /// </summary>
        Task<bool> CopyPayscaleRankEquivalentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/DeleteCrewAttributeValue
        /// </summary>
        Task<bool> DeleteCrewAttributeValue(object attributeValueId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/DeleteCrewBankAllotment
        /// </summary>
        Task<bool> DeleteCrewBankAllotment(string allotmentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/DeleteCrewDocumentScanned
        /// </summary>
        Task<bool> DeleteCrewDocumentScanned(DeleteCrewDocumentScannedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/DeleteCrewFormalWarning
        /// </summary>
        Task<bool> DeleteCrewFormalWarning(object formalWarningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/DeleteCrewMarlinsTestDetail
        /// </summary>
        Task<bool> DeleteCrewMarlinsTestDetail(string marlinsId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/DeleteScheduledContact
        /// </summary>
        Task<bool> DeleteScheduledContact(object scheduledActivityList, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/DeleteTorvalixJobDetails
        /// </summary>
        Task<bool> DeleteTorvalixJobDetails(string torvalixJobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/DeleteTravelDetail
        /// </summary>
        Task<bool> DeleteTravelDetail(string travelId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/DiscardOptimiserResult
        /// </summary>
        Task<bool> DiscardOptimiserResult(PublishOptimiserResultRequest optimiserResultRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetAllotmentDetailsByCrewId
        /// </summary>
        Task<List<CrewAllotmentPreview>> GetAllotmentDetailsByCrewId(CrewAllotmentPreviewRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetAppraisalDueOverDueDetailsByCrewPoolId
        /// </summary>
        Task<List<AppraisalDueOverDueDetails>> GetAppraisalDueOverDueDetailsByCrewPoolId(object identifier, CRWMOAppraisalDueOverDueType assignmentType, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetAppraisalFormMappedQuestionLibrary
        /// </summary>
        Task<List<CrewAppraisalQuestionAnswerResponse>> GetAppraisalFormMappedQuestionLibrary(CrewAppraisalQuestionAnswerRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetAssignedContractsByPoolId
        /// </summary>
        Task<PagedResponse<List<CrewPlanningDetails>>> GetAssignedContractsByPoolId(CorePagedRequest<CrewAssignedContractRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetAvailablePayrollsById
        /// </summary>
        Task<IEnumerable<CrewPayrollResponse>> GetAvailablePayrollsById(string crewId, object crewServiceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetAvailablePayscaleItemColIds
        /// </summary>
        Task<List<int>> GetAvailablePayscaleItemColIds(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetBerthAttributeDetails
        /// </summary>
        Task<List<BerthAttributeDetail>> GetBerthAttributeDetails(object value, bool value2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetBerthListForRunOptimiser
        /// </summary>
        Task<OptimiserConfiguration> GetBerthListForRunOptimiser(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetBerthSummaryDetails
        /// </summary>
        Task<List<BerthSummaryDetail>> GetBerthSummaryDetails(string vesselId, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCBADocsByFkID
        /// </summary>
        Task<List<CBADocDetails>> GetCBADocsByFkID(string contractId, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCRMemoDetailsByServiceId
        /// </summary>
        Task<List<CrewCRMemoDetails>> GetCRMemoDetailsByServiceId(object serviceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCellDetailsByVesselId
        /// </summary>
        Task<List<CrewPoolSummary>> GetCellDetailsByVesselId(object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCellMaintainerDetailsByType
        /// </summary>
        Task<List<CrewPoolDetails>> GetCellMaintainerDetailsByType(List<CrewPoolType> items, object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCellMaintainerDetailsByType
        /// </summary>
        Task<List<CrewPoolDetails>> GetCellMaintainerDetailsByType(List<CrewPoolType> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCentralisedRequestDetailsById
        /// </summary>
        Task<CrewCentralisedRequestMemoDetails> GetCentralisedRequestDetailsById(string fkMatchId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetClientDetailByCompanyId
        /// </summary>
        Task<List<CMPClientDetail>> GetClientDetailByCompanyId(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCombineExpTemplateDetails
        /// </summary>
        Task<CrewCombineExpTemplateResponse> GetCombineExpTemplateDetails(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetContractFormFields
        /// </summary>
        Task<List<ContractFormField>> GetContractFormFields(string searchText, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetContractTemplateDetailsById
        /// </summary>
        Task<CrewContractTemplateMain> GetContractTemplateDetailsById(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCovidVaccineDetails
        /// </summary>
        Task<List<CovidVaccineDetail>> GetCovidVaccineDetails(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewAllotmentBanksPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetCrewAllotmentBanksPaged(CorePagedRequest<BankSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewAppraisalDetailsByMobilisation
        /// </summary>
        Task<List<CrewAppraisalMissingDetail>> GetCrewAppraisalDetailsByMobilisation(object identifier, CrewAppraisalMissingType summaryType, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewAppraisalQuestionsByRnk
        /// </summary>
        Task<List<CrewAppraisalQuestionDetails>> GetCrewAppraisalQuestionsByRnk(string rankId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewAppraisalsCountByMobillisation
        /// </summary>
        Task<CrewAppraisalsCount> GetCrewAppraisalsCountByMobillisation(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewApprovalMemoDetails
        /// </summary>
        Task<List<CrewApprovalMemoDetail>> GetCrewApprovalMemoDetails(CrewApprovalMemoRequest memoRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewBalanceLeave
        /// </summary>
        Task<decimal> GetCrewBalanceLeave(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewBerthTypes
        /// </summary>
        Task<List<Lookup>> GetCrewBerthTypes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewBudgetActualAccountSummary
        /// </summary>
        Task<List<CrewBudgetActualAccountSummary>> GetCrewBudgetActualAccountSummary(string selectedVesselId, int selectedYear, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewChecklistSummary
        /// </summary>
        Task<CrewChecklistSummaryResponse> GetCrewChecklistSummary(CrewChecklistSummaryRequest crewChecklistSummaryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewChecklistSummaryDetails
        /// </summary>
        Task<PagedResponse<List<CrewChecklistSummaryDetail>>> GetCrewChecklistSummaryDetails(CorePagedRequest<CrewChecklistSummaryRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewCloudDocumentDetailForLineup
        /// </summary>
        Task<List<CrewCloudDocumentForLineupDetail>> GetCrewCloudDocumentDetailForLineup(GetCrewCloudDocumentDetailForLineupRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewComplianceCoverageDocument
        /// </summary>
        Task<List<ComplianceCoverageDocumentResponse>> GetCrewComplianceCoverageDocument(string documentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewComplianceEquivalenceDocument
        /// </summary>
        Task<List<ComplianceEquivalenceDocumentResponse>> GetCrewComplianceEquivalenceDocument(string documentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewContractTemplates
        /// </summary>
        Task<List<Lookup>> GetCrewContractTemplates(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewDebriefingSummaryByCplId
        /// </summary>
        Task<CrewDebriefingSummary> GetCrewDebriefingSummaryByCplId(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewDetailForCMPDashboard
        /// </summary>
        Task<PagedResponse<List<CMPCrewDetail>>> GetCrewDetailForCMPDashboard(CorePagedRequest<CMPDashboardRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewDetailsPaged
        /// </summary>
        Task<PagedResponse<List<CrewSearchResult>>> GetCrewDetailsPaged(CorePagedRequest<GetCrewDetailsPagedRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewDocTypeGroupDetails
        /// </summary>
        Task<List<Lookup>> GetCrewDocTypeGroupDetails(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewDocumentScannedGroups
        /// </summary>
        Task<List<CrewScannedGroup>> GetCrewDocumentScannedGroups(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewEmploymentTypeDetail
        /// </summary>
        Task<List<CrewEmploymentTypeDetail>> GetCrewEmploymentTypeDetail(CrewEmploymentTypeDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewExpMatrixTypeLookups
        /// </summary>
        Task<List<Lookup>> GetCrewExpMatrixTypeLookups(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewExpTypeLookups
        /// </summary>
        Task<List<Lookup>> GetCrewExpTypeLookups(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewExperience
        /// </summary>
        Task<List<CrewExperienceDetail>> GetCrewExperience(GetCrewExperienceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewExperienceDetails
        /// </summary>
        Task<List<CrewExperienceResponse>> GetCrewExperienceDetails(FetchCrewExperiencesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewFirstAvailability
        /// </summary>
        Task<CrewAvailabilityNotificationMain> GetCrewFirstAvailability(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewHazardAnswerSummaryByHazardId
        /// </summary>
        Task<List<TorvalixCrewHazardAnswerSummary>> GetCrewHazardAnswerSummaryByHazardId(string hazardDetailId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewImage
        /// </summary>
        Task<ShipSureDocumentDownloadResponse> GetCrewImage(ShipSureDocumentDownloadRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewLOIRejectReason
        /// </summary>
        Task<List<Lookup>> GetCrewLOIRejectReason(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewListDetailsForExportToKronos
        /// </summary>
        Task<List<string>> GetCrewListDetailsForExportToKronos(CrewListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewListVacancy
        /// </summary>
        Task<List<CrewListDetail>> GetCrewListVacancy(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewMODebriefingDetailsByCplId
        /// </summary>
        Task<List<CrewDebriefingPreview>> GetCrewMODebriefingDetailsByCplId(object identifier, object type, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewMOTrainingNeedsDetails
        /// </summary>
        Task<List<CrewMOTrainingNeedsDetails>> GetCrewMOTrainingNeedsDetails(CrewDashboardTrainingNeedsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewMarlinsInterviewers
        /// </summary>
        Task<List<Lookup>> GetCrewMarlinsInterviewers(string searchText, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewNextVesselDetails
        /// </summary>
        Task<List<CrewPlanningPreview>> GetCrewNextVesselDetails(CrewNextAssignmentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewObjectiveReviewerList
        /// </summary>
        Task<List<CrewReviewerDetail>> GetCrewObjectiveReviewerList(GetCrewObjectiveReviewerListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewOfficesByType
        /// </summary>
        Task<List<Lookup>> GetCrewOfficesByType(CrewOfficeSearchRequest data, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewOptimiserRequestLogs
        /// </summary>
        Task<List<CrewOptimiserRequestLog>> GetCrewOptimiserRequestLogs(string requestId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewOptimiserResultPlanningCellSummary
        /// </summary>
        Task<List<CrewOptimiserResultPlanningCellSummary>> GetCrewOptimiserResultPlanningCellSummary(string requestId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPaymentsCardDetails
        /// </summary>
        Task<IEnumerable<CrewPaymentsCardDetails>> GetCrewPaymentsCardDetails(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPersonalLeavesDetailCount
        /// </summary>
        Task<CrewPersonalLeaveDetailsCount> GetCrewPersonalLeavesDetailCount(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewPersonalLeavesDetailsPaged
        /// </summary>
        Task<PagedResponse<List<CrewPersonalLeavesDetails>>> GetCrewPersonalLeavesDetailsPaged(CorePagedRequest<CrewPersonalLeavesDetailRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewPlanningShortDetails
        /// </summary>
        Task<List<CrewPlanningPreview>> GetCrewPlanningShortDetails(GetCrewPlanningShortDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPoolByType
        /// </summary>
        Task<List<Lookup>> GetCrewPoolByType(CrewPoolType planningCell, bool isPlanningCellRestrict, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPoolDetail
        /// </summary>
        Task<CrewPoolDetail> GetCrewPoolDetail(string hobGroupDetailId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPoolMembersByPoolID
        /// </summary>
        Task<List<Lookup>> GetCrewPoolMembersByPoolID(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPoolType
        /// </summary>
        Task<List<CrewPoolTypeDetail>> GetCrewPoolType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPoolUserDetailsByCplId
        /// </summary>
        Task<List<CrewPoolUserDetail>> GetCrewPoolUserDetailsByCplId(string crewPoolId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPromotionDetailsById
        /// </summary>
        Task<CrewPromotionDetails> GetCrewPromotionDetailsById(string fkMatchId, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewRank
        /// </summary>
        Task<List<Lookup>> GetCrewRank(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewRankDetailsByDepartmentId
        /// </summary>
        Task<List<CrewRank>> GetCrewRankDetailsByDepartmentId(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewRanksByCategory
        /// </summary>
        Task<List<CrewRank>> GetCrewRanksByCategory(GetCrewRanksByCategoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewRanksForSeagull
        /// </summary>
        Task<List<Lookup>> GetCrewRanksForSeagull(string requiredSeagullRankId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewRegisteredMobileUserIds
        /// </summary>
        Task<List<string>> GetCrewRegisteredMobileUserIds(CrewRegisteredMobileUserRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewServiceDetailForExpense
        /// </summary>
        Task<List<CrewAssignmentDetails>> GetCrewServiceDetailForExpense(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewServiceOnboardDetail
        /// </summary>
        Task<CrewServiceOnBoard> GetCrewServiceOnboardDetail(string onSignerServiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewStatusColorCodes
        /// </summary>
        Task<List<CrewStatusColorDetail>> GetCrewStatusColorCodes(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewTravelCostDetail
        /// </summary>
        Task<List<CrewTravelCostDetail>> GetCrewTravelCostDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewVesselDetails
        /// </summary>
        Task<List<CrewVesselDetail>> GetCrewVesselDetails(CrewVesselRequest filter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewWorkingListPaged
        /// </summary>
        Task<PagedResponse<List<CrewWorkingList>>> GetCrewWorkingListPaged(CorePagedRequest<CrewSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewingLogDetails
        /// </summary>
        Task<List<CrewingLogDetailsResponse>> GetCrewingLogDetails(CrewingLogDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrwCombinedExpDetByTemplateId
        /// </summary>
        Task<List<CrewReqCombinedExperienceDet>> GetCrwCombinedExpDetByTemplateId(CrewMaintainerTemplateResponse request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrwCombinedExpTemplates
        /// </summary>
        Task<List<CrewMaintainerTemplateResponse>> GetCrwCombinedExpTemplates(bool value, object value2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrwReliefRulesByTemplateId
        /// </summary>
        Task<List<CrewReliefRulesDetail>> GetCrwReliefRulesByTemplateId(CrewMaintainerTemplateResponse request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrwReliefRulesHdrTemplates
        /// </summary>
        Task<List<CrewMaintainerTemplateResponse>> GetCrwReliefRulesHdrTemplates(bool value, object value2, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetDepartmentById
        /// </summary>
        Task<DepartmentLight> GetDepartmentById(string departmentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetDespensationsSummaryByPoolId
        /// </summary>
        Task<CrewDispensationsSummary> GetDespensationsSummaryByPoolId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetDocTypeDetailsByGroupId
        /// </summary>
        Task<List<CrewDocumentTypeLight>> GetDocTypeDetailsByGroupId(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetEmbarkDisEmbarkSummaryById
        /// </summary>
        Task<MOEmbarkDisEmbarkSummary> GetEmbarkDisEmbarkSummaryById(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetEngineCategoryByMmcId
        /// </summary>
        Task<string> GetEngineCategoryByMmcId(string selectedType, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetEngineCategoryDetails
        /// </summary>
        Task<List<Lookup>> GetEngineCategoryDetails(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetExpectedWagesDetails
        /// </summary>
        Task<List<CrewExpectedWagesResponse>> GetExpectedWagesDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetGlobalSettingsInKeyValuePair
        /// </summary>
        Task<Dictionary<string, string>> GetGlobalSettingsInKeyValuePair(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetGlobalSiteOffices
        /// </summary>
        Task<List<CompanySearchResponse>> GetGlobalSiteOffices(CrewOfficeSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobGroupNationalitiesByCplId
        /// </summary>
        Task<List<CrewPoolNationalityDetails>> GetHobGroupNationalitiesByCplId(object crewPoolId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobGroupReportDetailsById
        /// </summary>
        Task<HobReportDetails> GetHobGroupReportDetailsById(string hobReportId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobGroupReportStatusList
        /// </summary>
        Task<List<Lookup>> GetHobGroupReportStatusList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobGroupReportsList
        /// </summary>
        Task<List<HobReportDetails>> GetHobGroupReportsList(string hobGroupId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobGroupVesselMappedRules
        /// </summary>
        Task<List<HobGroupReportRuleDetails>> GetHobGroupVesselMappedRules(object crewPoolId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobReportMasterRuleDetailsById
        /// </summary>
        Task<HobReportMasterRuleDetails> GetHobReportMasterRuleDetailsById(string hmrId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobReportMasterRuleDetailsList
        /// </summary>
        Task<List<HobReportMasterRuleDetails>> GetHobReportMasterRuleDetailsList(bool? masterRuleActiveStatus, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobUserRolesById
        /// </summary>
        Task<string> GetHobUserRolesById(string userId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetLineupDetail
        /// </summary>
        Task<CrewLineupDetail> GetLineupDetail(string lineupId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetLineupMemoHeaderById
        /// </summary>
        Task<CrewLineupMemoHeaderDetail> GetLineupMemoHeaderById(string fkMatchId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOActionDetailsByPoolId
        /// </summary>
        Task<CrewCellDocActionResponse> GetMOActionDetailsByPoolId(GetMOActionDetailsByPoolIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOContractODDetailsByPoolId
        /// </summary>
        Task<List<MOOverdueContractDetails>> GetMOContractODDetailsByPoolId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOContractODSummaryByPoolId
        /// </summary>
        Task<MOOverdueContractSummary> GetMOContractODSummaryByPoolId(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOCrewPoolPlanSummary
        /// </summary>
        Task<List<MOCrewPoolPlanSummary>> GetMOCrewPoolPlanSummary(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOCrewSignOnOffCountByCplId
        /// </summary>
        Task<List<CrewSignOnOffCount>> GetMOCrewSignOnOffCountByCplId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOCrewTravelDetailsByCplId
        /// </summary>
        Task<List<MoCrewTravelDetails>> GetMOCrewTravelDetailsByCplId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMODataQualitySummary
        /// </summary>
        Task<CrewMODataQualitySummary> GetMODataQualitySummary(object identifier, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMODigitalPresenceDetails
        /// </summary>
        Task<List<MODigitalPresenceDetail>> GetMODigitalPresenceDetails(object identifier, bool fetchCrewWithMobileApp, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMODigitalPresenceSummary
        /// </summary>
        Task<MODigitalPresenceSummary> GetMODigitalPresenceSummary(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMODispensationDetailsByCplId
        /// </summary>
        Task<List<CrewMoDispensationDetail>> GetMODispensationDetailsByCplId(FetchMODispensationDetails request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMODocVerificationCountById
        /// </summary>
        Task<MODocVerificationSummary> GetMODocVerificationCountById(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOEmbarkingDetailsByPoolId
        /// </summary>
        Task<List<MOEmbarkDisembarkDetail>> GetMOEmbarkingDetailsByPoolId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOEmbarkingDetailsByPoolIdV2
        /// </summary>
        Task<List<MOEmbarkDisembarkDetail>> GetMOEmbarkingDetailsByPoolIdV2(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOManFactorSummaryByPoolId
        /// </summary>
        Task<List<MOManningFactorSummary>> GetMOManFactorSummaryByPoolId(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOMissingCrewDataQualityDetails
        /// </summary>
        Task<List<CrewMOMissingNOKCrewDetails>> GetMOMissingCrewDataQualityDetails(object identifier, bool isActiveCrew, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOMissingNOKCrewDetails
        /// </summary>
        Task<List<CrewMOMissingNOKCrewDetails>> GetMOMissingNOKCrewDetails(object identifier, bool isActiveCrew, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOOffsignerDetailsByPoolId
        /// </summary>
        Task<PagedResponse<List<CrewMOOffSignerDetailResponse>>> GetMOOffsignerDetailsByPoolId(object mOOffSeignerRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOOnshoreTypeSummary
        /// </summary>
        Task<List<MOOnshoreTypeSummary>> GetMOOnshoreTypeSummary(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOPendingApprovalsAllotmentsCount
        /// </summary>
        Task<int> GetMOPendingApprovalsAllotmentsCount(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOPendingApprovalsAllotmentsDetails
        /// </summary>
        Task<List<CrewMOPendingApprovalAllotmentResponse>> GetMOPendingApprovalsAllotmentsDetails(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOPlanningDetailByPoolId
        /// </summary>
        Task<List<CrewPlanningDetails>> GetMOPlanningDetailByPoolId(CrewMOPlanningDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOPlanningSummaryByCplId
        /// </summary>
        Task<MOPlanningSummary> GetMOPlanningSummaryByCplId(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMORankCategorySummary
        /// </summary>
        Task<List<MORankCategorySummary>> GetMORankCategorySummary(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOScheduledContactSummary
        /// </summary>
        Task<MOScheduledContactSummary> GetMOScheduledContactSummary(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOScheduledContactSummaryDetail
        /// </summary>
        Task<List<MOScheduledContactSummaryDetail>> GetMOScheduledContactSummaryDetail(object contactRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOTaskDetails
        /// </summary>
        Task<List<UserTaskDetails>> GetMOTaskDetails(object identifier, CRWMOTaskAssignmentType assignmentType, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOTasksSummary
        /// </summary>
        Task<MOTasksSummary> GetMOTasksSummary(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOTrainingNeedSummaryByPool
        /// </summary>
        Task<MOTrainingNeedsSummary> GetMOTrainingNeedSummaryByPool(CrewDashboardTrainingNeedsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOTravelDetailsSummaryByCplId
        /// </summary>
        Task<TravelDetailsSummary> GetMOTravelDetailsSummaryByCplId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOVesselDetailsByPoolId
        /// </summary>
        Task<List<CrewMOVesselDetails>> GetMOVesselDetailsByPoolId(string selectedCrewPoolId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMPDPlanningCellDetails
        /// </summary>
        Task<List<MPDPlanningCellSearchResponse>> GetMPDPlanningCellDetails(MPDPlanningCellSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMPDUnplannedBerthDetails
        /// </summary>
        Task<List<CRWMPDUnplannedBerthDetail>> GetMPDUnplannedBerthDetails(MPDPlanningCellSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMPDVesselSummaryByVesselIds
        /// </summary>
        Task<List<OptResultVesselSummary>> GetMPDVesselSummaryByVesselIds(List<string> vesselIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMainEngineDetails
        /// </summary>
        Task<List<CrewMainEngineDetail>> GetMainEngineDetails(string vesselPartDesignId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMemoDetailsById
        /// </summary>
        Task<List<MemoDetail>> GetMemoDetailsById(string fkMatchId, int memotype, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMobilisationManagersByVesselId
        /// </summary>
        Task<List<Lookup>> GetMobilisationManagersByVesselId(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMobilisationSummaryByCplId
        /// </summary>
        Task<MOPlanningSummary> GetMobilisationSummaryByCplId(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetNationalities
        /// </summary>
        Task<List<Lookup>> GetNationalities(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetNationality
        /// </summary>
        Task<List<Lookup>> GetNationality(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetOfficeGenericRiskAssessment
        /// </summary>
        Task<List<GenericRiskAssessmentDetail>> GetOfficeGenericRiskAssessment(GenericRiskAssessmentRequestParameter request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetOfficeHazardDetailList
        /// </summary>
        Task<List<GenericHazardsDetail>> GetOfficeHazardDetailList(object ragId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetOptResponseByRequestId
        /// </summary>
        Task<List<OptimiserResponseBerthDetail>> GetOptResponseByRequestId(GetCrewOptimiserResponseDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetOptResultCostFactorSummary
        /// </summary>
        Task<List<OptResultCostFactorSummary>> GetOptResultCostFactorSummary(string requestId, List<string> planningCellIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetOptResultVesselSummary
        /// </summary>
        Task<List<OptResultVesselSummary>> GetOptResultVesselSummary(string requestId, string planningCellId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetOptRunDetailByRequestId
        /// </summary>
        Task<List<OptimiserRunPlanningCellDetail>> GetOptRunDetailByRequestId(string requestId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetOptUnplannedBerthsHierarchy
        /// </summary>
        Task<UnplannedBerthHierarchyItem> GetOptUnplannedBerthsHierarchy(UnplannedBerthTreeFilters tempItem, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetOptVesselDetailByCrewpoolId
        /// </summary>
        Task<PagedResponse<List<OptimiserVesselDetailResponse>>> GetOptVesselDetailByCrewpoolId(CorePagedRequest<GetOptVesselDetailByCrewpoolIdRequest> searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetOptimiserRequestStatus
        /// </summary>
        Task<List<Lookup>> GetOptimiserRequestStatus(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetOptimiserRunDetail
        /// </summary>
        Task<PagedResponse<List<OptimiserRunDetail>>> GetOptimiserRunDetail(CorePagedRequest<OptimiserRequestListFilter> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetPayRollPayScaleHeaders
        /// </summary>
        Task<List<PayrollPayScaleHeader>> GetPayRollPayScaleHeaders(CrewPayScaleHeadersRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayScaleHeaderDetails
        /// </summary>
        Task<PayscaleHeaderDetails> GetPayScaleHeaderDetails(string payScaleHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayScaleItemNames
        /// </summary>
        Task<List<PayRollPayScaleItemDetail>> GetPayScaleItemNames(bool? value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayScaleItemNames
        /// </summary>
        Task<List<PayRollPayScaleItemDetail>> GetPayScaleItemNames(CancellationToken token);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayrollContractDetailById
        /// </summary>
        Task<PayrollContractMain> GetPayrollContractDetailById(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayrollContractItemNames
        /// </summary>
        Task<List<Lookup>> GetPayrollContractItemNames(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayrollContracts
        /// </summary>
        Task<List<Lookup>> GetPayrollContracts(object all, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayrollNavigationParameters
        /// </summary>
        Task<PayrollNavigationParameters> GetPayrollNavigationParameters(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetPayscaleRankEquivalentDetails
        /// </summary>
        Task<List<PayscaleRankEquivalentDetailsResponse>> GetPayscaleRankEquivalentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayscaleTemplateDetailById
        /// </summary>
        Task<PayrollPayscaleTemplateMain> GetPayscaleTemplateDetailById(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayscaleTemplates
        /// </summary>
        Task<List<Lookup>> GetPayscaleTemplates(object all, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPlanningDetailsByCrewId
        /// </summary>
        Task<List<CrewPlanningPreview>> GetPlanningDetailsByCrewId(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPortCrewChangeCostDetails
        /// </summary>
        Task<List<PortCrewChangeCostDetail>> GetPortCrewChangeCostDetails(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetRankCategory
        /// </summary>
        Task<List<Lookup>> GetRankCategory(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetRecruitmentRequestMemoHeaderDetails
        /// </summary>
        Task<RecruitmentMemoHeaderDetails> GetRecruitmentRequestMemoHeaderDetails(string fkMatchId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetRecruitmentTrackingDetailsById
        /// </summary>
        Task<CrewRecruitmentTrackingDetails> GetRecruitmentTrackingDetailsById(string fkMatchId, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetReliefRuleTemplateDetails
        /// </summary>
        Task<CrewReliefRuleTemplateResponse> GetReliefRuleTemplateDetails(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetRelieverByPoolId
        /// </summary>
        Task<PagedResponse<List<CrewPoolPlanningResult>>> GetRelieverByPoolId(CorePagedRequest<CrewPoolPlanningRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetReportControlCrewList
        /// </summary>
        Task<List<ReportCrewControlResponse>> GetReportControlCrewList(ReportCrewControlSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetRequestParametersDetailsById
        /// </summary>
        Task<OptimiserRequestParameterDetails> GetRequestParametersDetailsById(string requestId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetRequirementCrewDetailsById
        /// </summary>
        Task<List<CrewRecruitmentDetails>> GetRequirementCrewDetailsById(string reqId, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetRunOptimiserDefaultValueDetails
        /// </summary>
        Task<List<RunOptimiserDefaultValueDetail>> GetRunOptimiserDefaultValueDetails(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetSalaryTransferLetters
        /// </summary>
        Task<PagedResponse<List<CrewSalaryTransferLetterDetail>>> GetSalaryTransferLetters(CorePagedRequest<SalaryTransferLatterRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetSeniorityBandingsDetails
        /// </summary>
        Task<List<SeniorityBandingDetails>> GetSeniorityBandingsDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetServiceContractType
        /// </summary>
        Task<List<Lookup>> GetServiceContractType(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetStaticPayscales
        /// </summary>
        Task<List<PayScaleItemResponse>> GetStaticPayscales(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetTMDBVesselCountEnviromentalCompliance
        /// </summary>
        Task<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>> GetTMDBVesselCountEnviromentalCompliance(EnvironmentalTrainingComplianceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetTMDBVesselDetailEnviromentalCompliance
        /// </summary>
        Task<IEnumerable<EnvironmentalTrainingComplianceDetail>> GetTMDBVesselDetailEnviromentalCompliance(EnvironmentalTrainingComplianceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTORVALIXJobDetailById
        /// </summary>
        Task<TorvalixJobDetail> GetTORVALIXJobDetailById(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTORVALIXRiskTypeDetails
        /// </summary>
        Task<List<RiskTypeDetail>> GetTORVALIXRiskTypeDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTORVALIXUnassignedCrewList
        /// </summary>
        Task<List<TorvalixCrewDetail>> GetTORVALIXUnassignedCrewList(string lineUpId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTORVALIXVesselManagementDetails
        /// </summary>
        Task<TORVALIXVesselManagementDetails> GetTORVALIXVesselManagementDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTechinalOfficeAndFleetDetail
        /// </summary>
        Task<List<CMPTechnicalOfficeFleetDetail>> GetTechinalOfficeAndFleetDetail(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTorvalixApplicableApproversDetails
        /// </summary>
        Task<List<TorvalixJobApproverDetails>> GetTorvalixApplicableApproversDetails(string vesselId, string jsaJobDetailId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetTorvalixJobDetailPaged
        /// </summary>
        Task<PagedResponse<List<TorvalixJobDetailResponse>>> GetTorvalixJobDetailPaged(CorePagedRequest<TorvalixJobDetailRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTrainingNeedListByCrewId
        /// </summary>
        Task<List<CrewTrainingNeedDetail>> GetTrainingNeedListByCrewId(string onSignerCrewId, CrewTrainingNeedsFilter allTrainings, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetUTAssignedServiceDetails
        /// </summary>
        Task<UserTaskAssignedServiceDetails> GetUTAssignedServiceDetails(string serviceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetUserMappedHobGroupList
        /// </summary>
        Task<List<Lookup>> GetUserMappedHobGroupList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetUserVesselTreeLevel
        /// </summary>
        Task<UserMenuItem> GetUserVesselTreeLevel(UserMenuItem entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetUserVesselsLookup
        /// </summary>
        Task<PagedResponse<List<VesselDetails>>> GetUserVesselsLookup(CorePagedRequest<VesselSearchItem> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselActiveBerthRanks
        /// </summary>
        Task<List<Lookup>> GetVesselActiveBerthRanks(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetVesselAppraisersForRank
        /// </summary>
        Task<List<Lookup>> GetVesselAppraisersForRank(GetVesselAppraisersForRankRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselDetailForCrewList
        /// </summary>
        Task<CrewListVesselSummary> GetVesselDetailForCrewList(string vesId, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselDetailForCrewList
        /// </summary>
        Task<CrewListVesselSummary> GetVesselDetailForCrewList(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselGroupsforMyGroups
        /// </summary>
        Task<List<Lookup>> GetVesselGroupsforMyGroups(object planning, object filterText, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetVesselLookupPaged
        /// </summary>
        Task<PagedResponse<List<VesselDetails>>> GetVesselLookupPaged(CorePagedRequest<VesselSearchItem> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetVesselMappedContractTemplates
        /// </summary>
        Task<List<VesselContractTemplateDetails>> GetVesselMappedContractTemplates(GetVesselMappedContractTemplatesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselMobilisationCells
        /// </summary>
        Task<List<CrewPoolSummary>> GetVesselMobilisationCells(object vesselId, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselPartDesignDetails
        /// </summary>
        Task<List<VesselPartDesignDetail>> GetVesselPartDesignDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselTypeByGenGroupType
        /// </summary>
        Task<List<Lookup>> GetVesselTypeByGenGroupType(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselWageGroupTypes
        /// </summary>
        Task<List<Lookup>> GetVesselWageGroupTypes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetWageAgreementTypes
        /// </summary>
        Task<List<Lookup>> GetWageAgreementTypes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetWorkingListCount
        /// </summary>
        Task<int> GetWorkingListCount(CrewWorkingListType? selectedCrew, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/MarkHobGroupReportActiveInactive
        /// </summary>
        Task<string> MarkHobGroupReportActiveInactive(MarkHobReportDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/PublishOptimiserResult
        /// </summary>
        Task<bool> PublishOptimiserResult(PublishOptimiserResultRequest optimiserResultRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/ReOpenedTorvalixJobDetails
        /// </summary>
        Task<bool> ReOpenedTorvalixJobDetails(ReOpenedTorvalixJobDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/ReleasedCrewAcknowledgement
        /// </summary>
        Task<bool> ReleasedCrewAcknowledgement(List<string> cphIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/RemoveCrewFromWorkingList
        /// </summary>
        Task<bool> RemoveCrewFromWorkingList(List<string> crewToDeleteFromWorkingList, bool flag, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/RunPlanningOptimisation
        /// </summary>
        Task<string> RunPlanningOptimisation(OptimiserConfiguration tempResult, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveApprovedTorvalixDetail
        /// </summary>
        Task<TorvalixJobApproverDetails> SaveApprovedTorvalixDetail(TorvalixJobApproverDetails torvalixJobApproverDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCombineExpTemplateDetails
        /// </summary>
        Task<bool> SaveCombineExpTemplateDetails(CrewCombineExpTemplateResponse entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCovidVaccineDetail
        /// </summary>
        Task<UpdateResponse<CovidVaccineDetail>> SaveCovidVaccineDetail(CovidVaccineDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewAddress
        /// </summary>
        Task<bool> SaveCrewAddress(CrewAddressDetails entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewAgentDetail
        /// </summary>
        Task<bool> SaveCrewAgentDetail(CrewAgentDetailMain entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewAllotmentDetails
        /// </summary>
        Task<string> SaveCrewAllotmentDetails(SaveCrewAllotmentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveCrewApprovalMemoDetails
        /// </summary>
        Task<bool> SaveCrewApprovalMemoDetails(object memos, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewAttributeValue
        /// </summary>
        Task<bool> SaveCrewAttributeValue(CrewAttributeValueMain entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewAvailability
        /// </summary>
        Task<bool> SaveCrewAvailability(CrewAvailabilityNotificationMain crewAvailabilityNotificationMain, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveCrewCentralisedRequestDetail
        /// </summary>
        Task<UpdateResponse<CrewCentralisedRequestDetail>> SaveCrewCentralisedRequestDetail(CrewCentralisedRequestDetail entityForSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewCloudDocumentDetailForLineup
        /// </summary>
        Task<bool> SaveCrewCloudDocumentDetailForLineup(CrewCloudDocumentForLineupDetail documentForLineupDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewContact
        /// </summary>
        Task<bool> SaveCrewContact(CrewContactDetailResponse entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewContractDetails
        /// </summary>
        Task<UpdateResponse<ContractDetails>> SaveCrewContractDetails(ContractDetails crewContractDetail, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewContractTemplateDetail
        /// </summary>
        Task<UpdateResponse<CrewContractTemplateMain>> SaveCrewContractTemplateDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewDispensationDetails
        /// </summary>
        Task<UpdateAndNotifyResult> SaveCrewDispensationDetails(CrewDispensationDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewDocument
        /// </summary>
        Task<SaveCrewDocumentResponse> SaveCrewDocument(CrewDocumentEntityResponse entity, bool? archiveExpiredDocuments, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewDocumentType
        /// </summary>
        Task<UpdateResponse<CrewDocumentTypeLight>> SaveCrewDocumentType(CrewDocumentTypeLight entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewDocumentTypeGroup
        /// </summary>
        Task<UpdateResponse<CrewDocumentTypeGroup>> SaveCrewDocumentTypeGroup(CrewDocumentTypeGroup entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewFormalWarning
        /// </summary>
        Task<bool> SaveCrewFormalWarning(CrewFormalWarningMain entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewGenericAppraisalDetail
        /// </summary>
        Task<UpdateResponse<CrewGenericAppraisalDetail>> SaveCrewGenericAppraisalDetail(CrewGenericAppraisalDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewInterviewDetail
        /// </summary>
        Task<UpdateResponse<CrewInterviewDetail>> SaveCrewInterviewDetail(CrewInterviewDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewLOIDetail
        /// </summary>
        Task<List<SaveCrewServicePlannedResponse>> SaveCrewLOIDetail(List<CrewAssignmentNotificationMain> listUpdateLoiDetailsRequest, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewLineup
        /// </summary>
        Task<string> SaveCrewLineup(CrewLineupLight entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewMarlinsTestDetails
        /// </summary>
        Task<bool> SaveCrewMarlinsTestDetails(CrewDocumentMarlinsMain entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewMedicalHistoryDetail
        /// </summary>
        Task<UpdateResponse<CrewMedicalHistoryMain>> SaveCrewMedicalHistoryDetail(CrewMedicalHistoryMain entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewMemoDetails
        /// </summary>
        Task<bool> SaveCrewMemoDetails(List<SaveCrewMemoDetailsRequest> saveRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewPaymentCardDetails
        /// </summary>
        Task<SaveCrewPaymentCardDetailsResponse> SaveCrewPaymentCardDetails(CrewPaymentsCardDetails entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewPersonalNote
        /// </summary>
        Task<bool> SaveCrewPersonalNote(CrewPersonalNoteMain entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewPoolDetail
        /// </summary>
        Task<UpdateResponse<CrewPoolDetail>> SaveCrewPoolDetail(CrewPoolDetail portDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewRank
        /// </summary>
        Task<bool> SaveCrewRank(CrewRank entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewRequirement
        /// </summary>
        Task<bool> SaveCrewRequirement(CrewRequirementMain crewRequirementMain, bool updateReleivernotRequired, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewSalaryTransferLetterDetail
        /// </summary>
        Task<SaveTransferLetterResponse> SaveCrewSalaryTransferLetterDetail(CrewSalaryTransferLetterDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewSeagullTest
        /// </summary>
        Task<bool> SaveCrewSeagullTest(CrewSeagullCmpTestMain entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewServiceDetail
        /// </summary>
        Task<UpdateResponse<string>> SaveCrewServiceDetail(CrewServiceDetailsEntity entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewServiceEvent
        /// </summary>
        Task<bool> SaveCrewServiceEvent(CrewServiceEventMain crewServiceEventMain, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewServiceNotes
        /// </summary>
        Task<bool> SaveCrewServiceNotes(SaveCrewServiceNotesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewServiceOnboardDetail
        /// </summary>
        Task<bool> SaveCrewServiceOnboardDetail(CrewServiceOnBoard entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewServicePlannedDetail
        /// </summary>
        Task<List<SaveCrewServicePlannedResponse>> SaveCrewServicePlannedDetail(List<CrewServicePlanned> items, string recruitmentCellId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewTrainingNeedDetail
        /// </summary>
        Task<UpdateResponse<CrewTrainingNeedMain>> SaveCrewTrainingNeedDetail(CrewTrainingNeedMain entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewTravelCostDetails
        /// </summary>
        Task<bool> SaveCrewTravelCostDetails(List<CrewTravelCostDetail> changedCrewTravelCosts, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewTravelEvent
        /// </summary>
        Task<UpdateResponse<CrewTravelDetailResponse>> SaveCrewTravelEvent(CrewTravelEventDetail crewTravel, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrwCombinedExpMaintainData
        /// </summary>
        Task<UpdateResponse<List<CrewReqCombinedExperienceDet>>> SaveCrwCombinedExpMaintainData(List<CrewReqCombinedExperienceDet> crewReliefRulesDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrwReliefRulesMaintainerData
        /// </summary>
        Task<UpdateResponse<List<CrewReliefRulesDetail>>> SaveCrwReliefRulesMaintainerData(List<CrewReliefRulesDetail> crewReliefRulesDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveDepartment
        /// </summary>
        Task<bool> SaveDepartment(DepartmentLight entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveExpectedWageDetails
        /// </summary>
        Task<bool> SaveExpectedWageDetails(List<CrewExpectedWagesResponse> changedCrewExpectedWagesCost, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveFleetDetail
        /// </summary>
        Task<bool> SaveFleetDetail(SaveFleetRequest saveFleet, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveForCrewDetail
        /// </summary>
        Task<UpdateResponse<CrewDetailResponse>> SaveForCrewDetail(CrewPersonalDetailsEntityResponse entity, object value, bool value2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveForCrewNextOfKin
        /// </summary>
        Task<bool> SaveForCrewNextOfKin(CrewNextOfKinDetailsResponse entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveForeignDetails
        /// </summary>
        Task<UpdateResponse<CrewForeignDetails>> SaveForeignDetails(CrewForeignDetails entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveHobGroupDetails
        /// </summary>
        Task<UpdateResponse<CrewPoolDetail>> SaveHobGroupDetails(CrewPoolDetail crewPoolDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveHobGroupReportDetails
        /// </summary>
        Task<UpdateResponse<HobReportDetails>> SaveHobGroupReportDetails(HobReportDetails hobReportDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveHobReportMasterRule
        /// </summary>
        Task<UpdateResponse<HobReportMasterRuleDetails>> SaveHobReportMasterRule(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveLineupDetail
        /// </summary>
        Task<UpdateAndNotifyResult> SaveLineupDetail(CrewLineupDetail lineupData, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveMOAcceptanceDetails
        /// </summary>
        Task<bool> SaveMOAcceptanceDetails(SaveMOAcceptanceDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveMainEngineDetails
        /// </summary>
        Task<bool> SaveMainEngineDetails(object crewMainEngineDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SavePayrollContractDetails
        /// </summary>
        Task<UpdateResponse<PayrollContractMain>> SavePayrollContractDetails(PayrollContractMain entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SavePayscaleRankEquivalentDetails
        /// </summary>
        Task<bool> SavePayscaleRankEquivalentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SavePayscaleTemplateDetails
        /// </summary>
        Task<bool> SavePayscaleTemplateDetails(PayrollPayscaleTemplateMain entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SavePortCrewChangeCostDetails
        /// </summary>
        Task<bool> SavePortCrewChangeCostDetails(List<PortCrewChangeCostDetail> changedPortCrewCosts, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveReliefRuleTemplateDetails
        /// </summary>
        Task<bool> SaveReliefRuleTemplateDetails(CrewReliefRuleTemplateResponse entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveRunOptimiserDefaultValueDetails
        /// </summary>
        Task<bool> SaveRunOptimiserDefaultValueDetails(List<RunOptimiserDefaultValueDetail> defaultValueDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveSeniorityBandingDetails
        /// </summary>
        Task<bool> SaveSeniorityBandingDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveTORVALIXRiskAssessmentDetails
        /// </summary>
        Task<UpdateResponse<TorvalixJobDetail>> SaveTORVALIXRiskAssessmentDetails(TorvalixJobDetail torvalixJobDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveTorvalixJobDetail
        /// </summary>
        Task<UpdateResponse<TorvalixJobDetail>> SaveTorvalixJobDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveUTRecipientNote
        /// </summary>
        Task<bool> SaveUTRecipientNote(UserTaskRecipientNoteDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveWagescaleHeaderAndPayItemDetails
        /// </summary>
        Task<PayscaleHeaderResponseDetails> SaveWagescaleHeaderAndPayItemDetails(PayscaleHeaderDetails request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchAirportsPaged
        /// </summary>
        Task<PagedResponse<List<SearchAirportResponse>>> SearchAirportsPaged(CorePagedRequest<SearchAirportsInput> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchCrewByVesselPaged
        /// </summary>
        Task<PagedResponse<List<CrewSearchResult>>> SearchCrewByVesselPaged(CorePagedRequest<CrewSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchCrewNANDetailsPaged
        /// </summary>
        Task<PagedResponse<List<CrewServicePlannedDetail>>> SearchCrewNANDetailsPaged(CorePagedRequest<CrewNANSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchCrewPool
        /// </summary>
        Task<List<CrewPoolSummary>> SearchCrewPool(SearchCrewPoolRequest searchCrewPoolRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchCrewRankPaged
        /// </summary>
        Task<PagedResponse<List<SearchCrewRankResponse>>> SearchCrewRankPaged(CorePagedRequest<SearchCrewRankRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchCrewWithPlanningPaged
        /// </summary>
        Task<PagedResponse<List<CrewSearchResult>>> SearchCrewWithPlanningPaged(CorePagedRequest<CrewSearchRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchUserTaskDetails
        /// </summary>
        Task<List<UserTaskDetails>> SearchUserTaskDetails(TaskSearchRequest taskSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SubmitTorvalixJobDetailsForApproval
        /// </summary>
        Task<bool> SubmitTorvalixJobDetailsForApproval(SubmitTorvalixJobDetailsForApprovalRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SyncHOBGroupReportDetails
        /// </summary>
        Task<object> SyncHOBGroupReportDetails(SyncHOBGroupReportDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/UnArchiveCrewDocument
        /// </summary>
        Task<bool> UnArchiveCrewDocument(string crewDocumentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/UpdateCBADoc
        /// </summary>
        Task<UpdateResponse<CBADocDetails>> UpdateCBADoc(CBADocDetails editAttachmentEntity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/UpdateChecklistConfirmationDetails
        /// </summary>
        Task<bool> UpdateChecklistConfirmationDetails(UpdateChecklistItemDetail request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/UpdateCrewMemoReadHistoryDetails
        /// </summary>
        Task<bool> UpdateCrewMemoReadHistoryDetails(string crqId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/UpdateCrewServiceDetail
        /// </summary>
        Task<UpdateCrewServiceDetailResponse> UpdateCrewServiceDetail(CrewListDetail serviceDetailsToSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/UpdateUserTaskDetails
        /// </summary>
        Task<bool> UpdateUserTaskDetails(UserTaskDetailMain userDetail, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewComplianceDetails
        /// </summary>
        Task<EvraTo.Framework.Common.Model.CrewCompliance.CrewComplianceResult> GetCrewComplianceDetails(string mobilisationCellId, CancellationToken cancellationToken);
    }
}

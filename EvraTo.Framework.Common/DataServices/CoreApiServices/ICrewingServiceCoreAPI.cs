using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Crew;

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
        Task<bool> AddCrewInWorkingList(object crewWList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CanPublishOptimiser
        /// </summary>
        Task<bool> CanPublishOptimiser(object optimiserResultRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CheckContractDescriptionExists
        /// </summary>
        Task<bool> CheckContractDescriptionExists(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CheckCrewApprovalPermissions
        /// </summary>
        Task<object> CheckCrewApprovalPermissions(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CheckCrewPlanningOverlap
        /// </summary>
        Task<object> CheckCrewPlanningOverlap(object crewServicePlanned);

        /// <summary>
        /// GET api/v1/CrewingAPI/CheckIfRelieverNotRequiredOnBerth
        /// </summary>
        Task<bool> CheckIfRelieverNotRequiredOnBerth(string berthId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CheckPaysacleTmpltDescExists
        /// </summary>
        Task<bool> CheckPaysacleTmpltDescExists(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/CheckPrimaryDocExistsForType
        /// </summary>
        Task<bool> CheckPrimaryDocExistsForType(object docId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CheckRequirementCandidateExistByBerthId
        /// </summary>
        Task<bool> CheckRequirementCandidateExistByBerthId(string berthId, List<string> crewIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/CheckUserHasEditAccess
        /// </summary>
        Task<object> CheckUserHasEditAccess(object value, object crewPoolId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/CopyPayscaleRankEquivalentDetails
        /// </summary>
        Task<bool> CopyPayscaleRankEquivalentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/DeleteCrewAttributeValue
        /// </summary>
        Task<object> DeleteCrewAttributeValue(object attributeValueId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/DeleteCrewBankAllotment
        /// </summary>
        Task<object> DeleteCrewBankAllotment(object allotmentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/DeleteCrewDocumentScanned
        /// </summary>
        Task<bool> DeleteCrewDocumentScanned(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/DeleteCrewFormalWarning
        /// </summary>
        Task<bool> DeleteCrewFormalWarning(object formalWarningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/DeleteCrewMarlinsTestDetail
        /// </summary>
        Task<bool> DeleteCrewMarlinsTestDetail(object marlinsId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/DeleteScheduledContact
        /// </summary>
        Task<object> DeleteScheduledContact(object scheduledActivityList, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/DeleteTorvalixJobDetails
        /// </summary>
        Task<bool> DeleteTorvalixJobDetails(string torvalixJobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/DeleteTravelDetail
        /// </summary>
        Task<object> DeleteTravelDetail(object travelId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/DiscardOptimiserResult
        /// </summary>
        Task<bool> DiscardOptimiserResult(object optimiserResultRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetAllotmentDetailsByCrewId
        /// </summary>
        Task<object> GetAllotmentDetailsByCrewId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetAppraisalDueOverDueDetailsByCrewPoolId
        /// </summary>
        Task<object> GetAppraisalDueOverDueDetailsByCrewPoolId(object identifier, CRWMOAppraisalDueOverDueType assignmentType, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetAppraisalFormMappedQuestionLibrary
        /// </summary>
        Task<object> GetAppraisalFormMappedQuestionLibrary(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetAssignedContractsByPoolId
        /// </summary>
        Task<object> GetAssignedContractsByPoolId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetAvailablePayrollsById
        /// </summary>
        Task<object> GetAvailablePayrollsById(string crewId, object crewServiceId, CancellationToken cancellationToken);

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
        Task<object> GetBerthListForRunOptimiser(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetBerthSummaryDetails
        /// </summary>
        Task<object> GetBerthSummaryDetails(string vesselId, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCBADocsByFkID
        /// </summary>
        Task<object> GetCBADocsByFkID(string contractId, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCRMemoDetailsByServiceId
        /// </summary>
        Task<object> GetCRMemoDetailsByServiceId(object serviceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCellDetailsByVesselId
        /// </summary>
        Task<object> GetCellDetailsByVesselId(object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCellMaintainerDetailsByType
        /// </summary>
        Task<object> GetCellMaintainerDetailsByType(List<CrewPoolType> items, CancellationToken cancellationToken, CancellationToken cancellationToken2 = default);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCentralisedRequestDetailsById
        /// </summary>
        Task<object> GetCentralisedRequestDetailsById(string fkMatchId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetClientDetailByCompanyId
        /// </summary>
        Task<object> GetClientDetailByCompanyId(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCombineExpTemplateDetails
        /// </summary>
        Task<object> GetCombineExpTemplateDetails(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetContractFormFields
        /// </summary>
        Task<object> GetContractFormFields(string searchText, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetContractTemplateDetailsById
        /// </summary>
        Task<object> GetContractTemplateDetailsById(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCovidVaccineDetails
        /// </summary>
        Task<object> GetCovidVaccineDetails(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewAllotmentBanksPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetCrewAllotmentBanksPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewAppraisalDetailsByMobilisation
        /// </summary>
        Task<object> GetCrewAppraisalDetailsByMobilisation(object identifier, CrewAppraisalMissingType summaryType, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewAppraisalQuestionsByRnk
        /// </summary>
        Task<object> GetCrewAppraisalQuestionsByRnk(string rankId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewAppraisalsCountByMobillisation
        /// </summary>
        Task<object> GetCrewAppraisalsCountByMobillisation(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewApprovalMemoDetails
        /// </summary>
        Task<object> GetCrewApprovalMemoDetails(object memoRequest, CancellationToken cancellationToken);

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
        Task<object> GetCrewBudgetActualAccountSummary(string selectedVesselId, int selectedYear, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewChecklistSummary
        /// </summary>
        Task<object> GetCrewChecklistSummary(object crewChecklistSummaryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewChecklistSummaryDetails
        /// </summary>
        Task<object> GetCrewChecklistSummaryDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewCloudDocumentDetailForLineup
        /// </summary>
        Task<object> GetCrewCloudDocumentDetailForLineup(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewComplianceCoverageDocument
        /// </summary>
        Task<object> GetCrewComplianceCoverageDocument(string documentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewComplianceEquivalenceDocument
        /// </summary>
        Task<object> GetCrewComplianceEquivalenceDocument(string documentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewContractTemplates
        /// </summary>
        Task<List<Lookup>> GetCrewContractTemplates(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewDebriefingSummaryByCplId
        /// </summary>
        Task<object> GetCrewDebriefingSummaryByCplId(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewDetailForCMPDashboard
        /// </summary>
        Task<object> GetCrewDetailForCMPDashboard(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewDetailsPaged
        /// </summary>
        Task<object> GetCrewDetailsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewDocTypeGroupDetails
        /// </summary>
        Task<List<Lookup>> GetCrewDocTypeGroupDetails(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewDocumentScannedGroups
        /// </summary>
        Task<object> GetCrewDocumentScannedGroups(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewEmploymentTypeDetail
        /// </summary>
        Task<object> GetCrewEmploymentTypeDetail(object request, CancellationToken cancellationToken);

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
        Task<object> GetCrewExperience(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewExperienceDetails
        /// </summary>
        Task<object> GetCrewExperienceDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewFirstAvailability
        /// </summary>
        Task<object> GetCrewFirstAvailability(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewHazardAnswerSummaryByHazardId
        /// </summary>
        Task<object> GetCrewHazardAnswerSummaryByHazardId(string hazardDetailId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewImage
        /// </summary>
        Task<Stream> GetCrewImage(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewLOIRejectReason
        /// </summary>
        Task<List<Lookup>> GetCrewLOIRejectReason(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewListDetailsForExportToKronos
        /// </summary>
        Task<List<string>> GetCrewListDetailsForExportToKronos(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewListVacancy
        /// </summary>
        Task<object> GetCrewListVacancy(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewMODebriefingDetailsByCplId
        /// </summary>
        Task<object> GetCrewMODebriefingDetailsByCplId(object identifier, object type, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewMOTrainingNeedsDetails
        /// </summary>
        Task<object> GetCrewMOTrainingNeedsDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewMarlinsInterviewers
        /// </summary>
        Task<List<Lookup>> GetCrewMarlinsInterviewers(string searchText, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewNextVesselDetails
        /// </summary>
        Task<object> GetCrewNextVesselDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewObjectiveReviewerList
        /// </summary>
        Task<object> GetCrewObjectiveReviewerList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewOfficesByType
        /// </summary>
        Task<List<Lookup>> GetCrewOfficesByType(object data, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewOptimiserRequestLogs
        /// </summary>
        Task<object> GetCrewOptimiserRequestLogs(string requestId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewOptimiserResultPlanningCellSummary
        /// </summary>
        Task<object> GetCrewOptimiserResultPlanningCellSummary(string requestId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPaymentsCardDetails
        /// </summary>
        Task<object> GetCrewPaymentsCardDetails(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPersonalLeavesDetailCount
        /// </summary>
        Task<object> GetCrewPersonalLeavesDetailCount(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewPersonalLeavesDetailsPaged
        /// </summary>
        Task<object> GetCrewPersonalLeavesDetailsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewPlanningShortDetails
        /// </summary>
        Task<object> GetCrewPlanningShortDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPoolByType
        /// </summary>
        Task<List<Lookup>> GetCrewPoolByType(object planningCell, bool isPlanningCellRestrict, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPoolDetail
        /// </summary>
        Task<bool> GetCrewPoolDetail(string hobGroupDetailId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPoolMembersByPoolID
        /// </summary>
        Task<List<Lookup>> GetCrewPoolMembersByPoolID(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPoolType
        /// </summary>
        Task<object> GetCrewPoolType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPoolUserDetailsByCplId
        /// </summary>
        Task<object> GetCrewPoolUserDetailsByCplId(string crewPoolId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewPromotionDetailsById
        /// </summary>
        Task<object> GetCrewPromotionDetailsById(string fkMatchId, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewRank
        /// </summary>
        Task<List<Lookup>> GetCrewRank(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewRankDetailsByDepartmentId
        /// </summary>
        Task<object> GetCrewRankDetailsByDepartmentId(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewRanksByCategory
        /// </summary>
        Task<object> GetCrewRanksByCategory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewRanksForSeagull
        /// </summary>
        Task<List<Lookup>> GetCrewRanksForSeagull(string requiredSeagullRankId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewRegisteredMobileUserIds
        /// </summary>
        Task<List<string>> GetCrewRegisteredMobileUserIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewServiceDetailForExpense
        /// </summary>
        Task<object> GetCrewServiceDetailForExpense(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewServiceOnboardDetail
        /// </summary>
        Task<object> GetCrewServiceOnboardDetail(string onSignerServiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewStatusColorCodes
        /// </summary>
        Task<object> GetCrewStatusColorCodes(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrewTravelCostDetail
        /// </summary>
        Task<object> GetCrewTravelCostDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewVesselDetails
        /// </summary>
        Task<object> GetCrewVesselDetails(object filter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewWorkingListPaged
        /// </summary>
        Task<object> GetCrewWorkingListPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrewingLogDetails
        /// </summary>
        Task<object> GetCrewingLogDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrwCombinedExpDetByTemplateId
        /// </summary>
        Task<object> GetCrwCombinedExpDetByTemplateId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrwCombinedExpTemplates
        /// </summary>
        Task<object> GetCrwCombinedExpTemplates(bool value, object value2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetCrwReliefRulesByTemplateId
        /// </summary>
        Task<object> GetCrwReliefRulesByTemplateId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetCrwReliefRulesHdrTemplates
        /// </summary>
        Task<object> GetCrwReliefRulesHdrTemplates(bool value, object value2, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetDepartmentById
        /// </summary>
        Task<object> GetDepartmentById(string departmentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetDespensationsSummaryByPoolId
        /// </summary>
        Task<object> GetDespensationsSummaryByPoolId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetDocTypeDetailsByGroupId
        /// </summary>
        Task<object> GetDocTypeDetailsByGroupId(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetEmbarkDisEmbarkSummaryById
        /// </summary>
        Task<object> GetEmbarkDisEmbarkSummaryById(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetEngineCategoryByMmcId
        /// </summary>
        Task<String> GetEngineCategoryByMmcId(string selectedType, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetEngineCategoryDetails
        /// </summary>
        Task<List<Lookup>> GetEngineCategoryDetails(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetExpectedWagesDetails
        /// </summary>
        Task<object> GetExpectedWagesDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetGlobalSettingsInKeyValuePair
        /// </summary>
        Task<Dictionary<string, string>> GetGlobalSettingsInKeyValuePair(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetGlobalSiteOffices
        /// </summary>
        Task<object> GetGlobalSiteOffices(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobGroupNationalitiesByCplId
        /// </summary>
        Task<object> GetHobGroupNationalitiesByCplId(object crewPoolId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobGroupReportDetailsById
        /// </summary>
        Task<object> GetHobGroupReportDetailsById(string hobReportId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobGroupReportStatusList
        /// </summary>
        Task<List<Lookup>> GetHobGroupReportStatusList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobGroupReportsList
        /// </summary>
        Task<object> GetHobGroupReportsList(string hobGroupId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobGroupVesselMappedRules
        /// </summary>
        Task<object> GetHobGroupVesselMappedRules(object crewPoolId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobReportMasterRuleDetailsById
        /// </summary>
        Task<object> GetHobReportMasterRuleDetailsById(string hmrId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobReportMasterRuleDetailsList
        /// </summary>
        Task<object> GetHobReportMasterRuleDetailsList(bool? masterRuleActiveStatus, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetHobUserRolesById
        /// </summary>
        Task<string> GetHobUserRolesById(string userId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetLineupDetail
        /// </summary>
        Task<object> GetLineupDetail(string lineupId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetLineupMemoHeaderById
        /// </summary>
        Task<object> GetLineupMemoHeaderById(string fkMatchId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOActionDetailsByPoolId
        /// </summary>
        Task<object> GetMOActionDetailsByPoolId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOContractODDetailsByPoolId
        /// </summary>
        Task<object> GetMOContractODDetailsByPoolId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOContractODSummaryByPoolId
        /// </summary>
        Task<object> GetMOContractODSummaryByPoolId(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOCrewPoolPlanSummary
        /// </summary>
        Task<object> GetMOCrewPoolPlanSummary(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOCrewSignOnOffCountByCplId
        /// </summary>
        Task<object> GetMOCrewSignOnOffCountByCplId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOCrewTravelDetailsByCplId
        /// </summary>
        Task<object> GetMOCrewTravelDetailsByCplId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMODataQualitySummary
        /// </summary>
        Task<object> GetMODataQualitySummary(object identifier, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMODigitalPresenceDetails
        /// </summary>
        Task<object> GetMODigitalPresenceDetails(object identifier, bool fetchCrewWithMobileApp, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMODigitalPresenceSummary
        /// </summary>
        Task<object> GetMODigitalPresenceSummary(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMODispensationDetailsByCplId
        /// </summary>
        Task<object> GetMODispensationDetailsByCplId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMODocVerificationCountById
        /// </summary>
        Task<object> GetMODocVerificationCountById(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOEmbarkingDetailsByPoolId
        /// </summary>
        Task<object> GetMOEmbarkingDetailsByPoolId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOEmbarkingDetailsByPoolIdV2
        /// </summary>
        Task<object> GetMOEmbarkingDetailsByPoolIdV2(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOManFactorSummaryByPoolId
        /// </summary>
        Task<object> GetMOManFactorSummaryByPoolId(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOMissingCrewDataQualityDetails
        /// </summary>
        Task<object> GetMOMissingCrewDataQualityDetails(object identifier, bool isActiveCrew, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOMissingNOKCrewDetails
        /// </summary>
        Task<object> GetMOMissingNOKCrewDetails(object identifier, bool isActiveCrew, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOOffsignerDetailsByPoolId
        /// </summary>
        Task<object> GetMOOffsignerDetailsByPoolId(object mOOffSeignerRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOOnshoreTypeSummary
        /// </summary>
        Task<object> GetMOOnshoreTypeSummary(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOPendingApprovalsAllotmentsCount
        /// </summary>
        Task<int> GetMOPendingApprovalsAllotmentsCount(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOPendingApprovalsAllotmentsDetails
        /// </summary>
        Task<object> GetMOPendingApprovalsAllotmentsDetails(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOPlanningDetailByPoolId
        /// </summary>
        Task<object> GetMOPlanningDetailByPoolId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOPlanningSummaryByCplId
        /// </summary>
        Task<object> GetMOPlanningSummaryByCplId(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMORankCategorySummary
        /// </summary>
        Task<object> GetMORankCategorySummary(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOScheduledContactSummary
        /// </summary>
        Task<object> GetMOScheduledContactSummary(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOScheduledContactSummaryDetail
        /// </summary>
        Task<object> GetMOScheduledContactSummaryDetail(object contactRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOTaskDetails
        /// </summary>
        Task<object> GetMOTaskDetails(object identifier, CRWMOTaskAssignmentType assignmentType, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOTasksSummary
        /// </summary>
        Task<object> GetMOTasksSummary(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOTrainingNeedSummaryByPool
        /// </summary>
        Task<object> GetMOTrainingNeedSummaryByPool(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMOTravelDetailsSummaryByCplId
        /// </summary>
        Task<object> GetMOTravelDetailsSummaryByCplId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMOVesselDetailsByPoolId
        /// </summary>
        Task<object> GetMOVesselDetailsByPoolId(string selectedCrewPoolId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMPDUnplannedBerthDetails
        /// </summary>
        Task<object> GetMPDUnplannedBerthDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetMPDVesselSummaryByVesselIds
        /// </summary>
        Task<object> GetMPDVesselSummaryByVesselIds(List<string> vesselIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMainEngineDetails
        /// </summary>
        Task<object> GetMainEngineDetails(string vesselPartDesignId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMemoDetailsById
        /// </summary>
        Task<object> GetMemoDetailsById(string fkMatchId, int memotype, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMobilisationManagersByVesselId
        /// </summary>
        Task<List<Lookup>> GetMobilisationManagersByVesselId(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetMobilisationSummaryByCplId
        /// </summary>
        Task<object> GetMobilisationSummaryByCplId(object identifier, CancellationToken cancellationToken);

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
        Task<object> GetOfficeGenericRiskAssessment(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetOfficeHazardDetailList
        /// </summary>
        Task<object> GetOfficeHazardDetailList(object ragId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetOptResponseByRequestId
        /// </summary>
        Task<object> GetOptResponseByRequestId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetOptResultCostFactorSummary
        /// </summary>
        Task<object> GetOptResultCostFactorSummary(string requestId, List<string> planningCellIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetOptResultVesselSummary
        /// </summary>
        Task<object> GetOptResultVesselSummary(object requestId, string planningCellId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetOptRunDetailByRequestId
        /// </summary>
        Task<object> GetOptRunDetailByRequestId(string requestId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetOptUnplannedBerthsHierarchy
        /// </summary>
        Task<object> GetOptUnplannedBerthsHierarchy(object tempItem, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetOptVesselDetailByCrewpoolId
        /// </summary>
        Task<object> GetOptVesselDetailByCrewpoolId(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetOptimiserRequestStatus
        /// </summary>
        Task<List<Lookup>> GetOptimiserRequestStatus(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetOptimiserRunDetail
        /// </summary>
        Task<object> GetOptimiserRunDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetPayRollPayScaleHeaders
        /// </summary>
        Task<object> GetPayRollPayScaleHeaders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayScaleHeaderDetails
        /// </summary>
        Task<object> GetPayScaleHeaderDetails(string payScaleHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayScaleItemNames
        /// </summary>
        Task<object> GetPayScaleItemNames(object token, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayrollContractDetailById
        /// </summary>
        Task<object> GetPayrollContractDetailById(object identifier, CancellationToken cancellationToken);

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
        Task<object> GetPayrollNavigationParameters(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetPayscaleRankEquivalentDetails
        /// </summary>
        Task<bool> GetPayscaleRankEquivalentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayscaleTemplateDetailById
        /// </summary>
        Task<object> GetPayscaleTemplateDetailById(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPayscaleTemplates
        /// </summary>
        Task<List<Lookup>> GetPayscaleTemplates(object all, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPlanningDetailsByCrewId
        /// </summary>
        Task<object> GetPlanningDetailsByCrewId(string crewId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetPortCrewChangeCostDetails
        /// </summary>
        Task<object> GetPortCrewChangeCostDetails(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetRankCategory
        /// </summary>
        Task<List<Lookup>> GetRankCategory(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetRecruitmentRequestMemoHeaderDetails
        /// </summary>
        Task<object> GetRecruitmentRequestMemoHeaderDetails(string fkMatchId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetRecruitmentTrackingDetailsById
        /// </summary>
        Task<object> GetRecruitmentTrackingDetailsById(string fkMatchId, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetReliefRuleTemplateDetails
        /// </summary>
        Task<object> GetReliefRuleTemplateDetails(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetRelieverByPoolId
        /// </summary>
        Task<object> GetRelieverByPoolId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetReportControlCrewList
        /// </summary>
        Task<string> GetReportControlCrewList(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetRequestParametersDetailsById
        /// </summary>
        Task<object> GetRequestParametersDetailsById(string requestId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetRequirementCrewDetailsById
        /// </summary>
        Task<object> GetRequirementCrewDetailsById(string reqId, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetRunOptimiserDefaultValueDetails
        /// </summary>
        Task<object> GetRunOptimiserDefaultValueDetails(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetSalaryTransferLetters
        /// </summary>
        Task<object> GetSalaryTransferLetters(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetSeniorityBandingsDetails
        /// </summary>
        Task<object> GetSeniorityBandingsDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetServiceContractType
        /// </summary>
        Task<List<Lookup>> GetServiceContractType(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetStaticPayscales
        /// </summary>
        Task<object> GetStaticPayscales(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetTMDBVesselCountEnviromentalCompliance
        /// </summary>
        Task<object> GetTMDBVesselCountEnviromentalCompliance(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetTMDBVesselDetailEnviromentalCompliance
        /// </summary>
        Task<object> GetTMDBVesselDetailEnviromentalCompliance(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTORVALIXJobDetailById
        /// </summary>
        Task<object> GetTORVALIXJobDetailById(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTORVALIXRiskTypeDetails
        /// </summary>
        Task<object> GetTORVALIXRiskTypeDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTORVALIXUnassignedCrewList
        /// </summary>
        Task<object> GetTORVALIXUnassignedCrewList(string lineUpId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTORVALIXVesselManagementDetails
        /// </summary>
        Task<object> GetTORVALIXVesselManagementDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTechinalOfficeAndFleetDetail
        /// </summary>
        Task<object> GetTechinalOfficeAndFleetDetail(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTorvalixApplicableApproversDetails
        /// </summary>
        Task<object> GetTorvalixApplicableApproversDetails(string vesselId, string jsaJobDetailId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetTorvalixJobDetailPaged
        /// </summary>
        Task<object> GetTorvalixJobDetailPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetTrainingNeedListByCrewId
        /// </summary>
        Task<object> GetTrainingNeedListByCrewId(string onSignerCrewId, object allTrainings, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetUTAssignedServiceDetails
        /// </summary>
        Task<bool> GetUTAssignedServiceDetails(string serviceId, CancellationToken cancellationToken);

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
        Task<PagedResponse<List<VesselDetails>>> GetUserVesselsLookup(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselActiveBerthRanks
        /// </summary>
        Task<List<Lookup>> GetVesselActiveBerthRanks(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetVesselAppraisersForRank
        /// </summary>
        Task<object> GetVesselAppraisersForRank(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselDetailForCrewList
        /// </summary>
        Task<object> GetVesselDetailForCrewList(string vesId, CancellationToken cancellationToken, CancellationToken cancellationToken2 = default);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselGroupsforMyGroups
        /// </summary>
        Task<List<Lookup>> GetVesselGroupsforMyGroups(object planning, object filterText, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetVesselLookupPaged
        /// </summary>
        Task<PagedResponse<List<VesselDetails>>> GetVesselLookupPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/GetVesselMappedContractTemplates
        /// </summary>
        Task<object> GetVesselMappedContractTemplates(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselMobilisationCells
        /// </summary>
        Task<object> GetVesselMobilisationCells(object vesselId, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/GetVesselPartDesignDetails
        /// </summary>
        Task<object> GetVesselPartDesignDetails(CancellationToken cancellationToken);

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
        Task<object> GetWorkingListCount(CrewWorkingListType? selectedCrew, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/MarkHobGroupReportActiveInactive
        /// </summary>
        Task<string> MarkHobGroupReportActiveInactive(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/PublishOptimiserResult
        /// </summary>
        Task<bool> PublishOptimiserResult(object optimiserResultRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/ReOpenedTorvalixJobDetails
        /// </summary>
        Task<bool> ReOpenedTorvalixJobDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/ReleasedCrewAcknowledgement
        /// </summary>
        Task<bool> ReleasedCrewAcknowledgement(List<string> cphIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/RemoveCrewFromWorkingList
        /// </summary>
        Task<object> RemoveCrewFromWorkingList(List<string> crewToDeleteFromWorkingList, bool flag, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/RunPlanningOptimisation
        /// </summary>
        Task<string> RunPlanningOptimisation(object tempResult, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveApprovedTorvalixDetail
        /// </summary>
        Task<object> SaveApprovedTorvalixDetail(object torvalixJobApproverDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCombineExpTemplateDetails
        /// </summary>
        Task<object> SaveCombineExpTemplateDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCovidVaccineDetail
        /// </summary>
        Task<object> SaveCovidVaccineDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewAddress
        /// </summary>
        Task<bool> SaveCrewAddress(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewAgentDetail
        /// </summary>
        Task<bool> SaveCrewAgentDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewAllotmentDetails
        /// </summary>
        Task<object> SaveCrewAllotmentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveCrewApprovalMemoDetails
        /// </summary>
        Task<bool> SaveCrewApprovalMemoDetails(object memos, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewAttributeValue
        /// </summary>
        Task<object> SaveCrewAttributeValue(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveCrewAvailability
        /// </summary>
        Task<object> SaveCrewAvailability(object crewAvailabilityNotificationMain, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveCrewCentralisedRequestDetail
        /// </summary>
        Task<object> SaveCrewCentralisedRequestDetail(object entityForSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewCloudDocumentDetailForLineup
        /// </summary>
        Task<bool> SaveCrewCloudDocumentDetailForLineup(object documentForLineupDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewContact
        /// </summary>
        Task<object> SaveCrewContact(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewContractDetails
        /// </summary>
        Task<object> SaveCrewContractDetails(object crewContractDetail, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewContractTemplateDetail
        /// </summary>
        Task<object> SaveCrewContractTemplateDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewDispensationDetails
        /// </summary>
        Task<object> SaveCrewDispensationDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewDocument
        /// </summary>
        Task<object> SaveCrewDocument(object entity, bool? archiveExpiredDocuments, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewDocumentType
        /// </summary>
        Task<object> SaveCrewDocumentType(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewDocumentTypeGroup
        /// </summary>
        Task<object> SaveCrewDocumentTypeGroup(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewFormalWarning
        /// </summary>
        Task<object> SaveCrewFormalWarning(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewGenericAppraisalDetail
        /// </summary>
        Task<object> SaveCrewGenericAppraisalDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewInterviewDetail
        /// </summary>
        Task<object> SaveCrewInterviewDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveCrewLOIDetail
        /// </summary>
        Task<object> SaveCrewLOIDetail(object listUpdateLoiDetailsRequest, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewLineup
        /// </summary>
        Task<string> SaveCrewLineup(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewMarlinsTestDetails
        /// </summary>
        Task<bool> SaveCrewMarlinsTestDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewMedicalHistoryDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveCrewMedicalHistoryDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewMemoDetails
        /// </summary>
        Task<bool> SaveCrewMemoDetails(object saveRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewPaymentCardDetails
        /// </summary>
        Task<object> SaveCrewPaymentCardDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewPersonalNote
        /// </summary>
        Task<object> SaveCrewPersonalNote(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveCrewPoolDetail
        /// </summary>
        Task<object> SaveCrewPoolDetail(object portDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewRank
        /// </summary>
        Task<object> SaveCrewRank(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveCrewRequirement
        /// </summary>
        Task<bool> SaveCrewRequirement(object crewRequirementMain, bool updateReleivernotRequired, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewSalaryTransferLetterDetail
        /// </summary>
        Task<object> SaveCrewSalaryTransferLetterDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewSeagullTest
        /// </summary>
        Task<object> SaveCrewSeagullTest(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewServiceDetail
        /// </summary>
        Task<UpdateResponse<string>> SaveCrewServiceDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveCrewServiceEvent
        /// </summary>
        Task<object> SaveCrewServiceEvent(object crewServiceEventMain, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewServiceNotes
        /// </summary>
        Task<object> SaveCrewServiceNotes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewServiceOnboardDetail
        /// </summary>
        Task<bool> SaveCrewServiceOnboardDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewServicePlannedDetail
        /// </summary>
        Task<object> SaveCrewServicePlannedDetail(object items, object recruitmentCellId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrewTrainingNeedDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveCrewTrainingNeedDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveCrewTravelCostDetails
        /// </summary>
        Task<bool> SaveCrewTravelCostDetails(object changedCrewTravelCosts, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveCrewTravelEvent
        /// </summary>
        Task<object> SaveCrewTravelEvent(object crewTravel, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrwCombinedExpMaintainData
        /// </summary>
        Task<object> SaveCrwCombinedExpMaintainData(object crewReliefRulesDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveCrwReliefRulesMaintainerData
        /// </summary>
        Task<object> SaveCrwReliefRulesMaintainerData(object crewReliefRulesDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveDepartment
        /// </summary>
        Task<bool> SaveDepartment(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveExpectedWageDetails
        /// </summary>
        Task<bool> SaveExpectedWageDetails(object changedCrewExpectedWagesCost, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SaveFleetDetail
        /// </summary>
        Task<bool> SaveFleetDetail(object saveFleet, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveForCrewDetail
        /// </summary>
        Task<object> SaveForCrewDetail(object entity, object value, bool value2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveForCrewNextOfKin
        /// </summary>
        Task<bool> SaveForCrewNextOfKin(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveForeignDetails
        /// </summary>
        Task<object> SaveForeignDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveHobGroupDetails
        /// </summary>
        Task<object> SaveHobGroupDetails(object crewPoolDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveHobGroupReportDetails
        /// </summary>
        Task<object> SaveHobGroupReportDetails(object hobReportDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveHobReportMasterRule
        /// </summary>
        Task<object> SaveHobReportMasterRule(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveLineupDetail
        /// </summary>
        Task<object> SaveLineupDetail(object lineupData, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveMOAcceptanceDetails
        /// </summary>
        Task<bool> SaveMOAcceptanceDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveMainEngineDetails
        /// </summary>
        Task<bool> SaveMainEngineDetails(object crewMainEngineDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SavePayrollContractDetails
        /// </summary>
        Task<object> SavePayrollContractDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SavePayscaleRankEquivalentDetails
        /// </summary>
        Task<bool> SavePayscaleRankEquivalentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SavePayscaleTemplateDetails
        /// </summary>
        Task<object> SavePayscaleTemplateDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/SavePortCrewChangeCostDetails
        /// </summary>
        Task<bool> SavePortCrewChangeCostDetails(object changedPortCrewCosts, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveReliefRuleTemplateDetails
        /// </summary>
        Task<bool> SaveReliefRuleTemplateDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveRunOptimiserDefaultValueDetails
        /// </summary>
        Task<bool> SaveRunOptimiserDefaultValueDetails(object defaultValueDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveSeniorityBandingDetails
        /// </summary>
        Task<bool> SaveSeniorityBandingDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveTORVALIXRiskAssessmentDetails
        /// </summary>
        Task<object> SaveTORVALIXRiskAssessmentDetails(object torvalixJobDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveTorvalixJobDetail
        /// </summary>
        Task<object> SaveTorvalixJobDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveUTRecipientNote
        /// </summary>
        Task<object> SaveUTRecipientNote(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SaveWagescaleHeaderAndPayItemDetails
        /// </summary>
        Task<bool> SaveWagescaleHeaderAndPayItemDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchAirportsPaged
        /// </summary>
        Task<object> SearchAirportsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchCrewByVesselPaged
        /// </summary>
        Task<object> SearchCrewByVesselPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchCrewNANDetailsPaged
        /// </summary>
        Task<object> SearchCrewNANDetailsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchCrewPool
        /// </summary>
        Task<object> SearchCrewPool(object searchCrewPoolRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchCrewRankPaged
        /// </summary>
        Task<object> SearchCrewRankPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchCrewWithPlanningPaged
        /// </summary>
        Task<object> SearchCrewWithPlanningPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SearchUserTaskDetails
        /// </summary>
        Task<object> SearchUserTaskDetails(object taskSearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SubmitTorvalixJobDetailsForApproval
        /// </summary>
        Task<bool> SubmitTorvalixJobDetailsForApproval(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/SyncHOBGroupReportDetails
        /// </summary>
        Task<object> SyncHOBGroupReportDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/UnArchiveCrewDocument
        /// </summary>
        Task<bool> UnArchiveCrewDocument(string crewDocumentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/UpdateCBADoc
        /// </summary>
        Task<object> UpdateCBADoc(object editAttachmentEntity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/UpdateChecklistConfirmationDetails
        /// </summary>
        Task<bool> UpdateChecklistConfirmationDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/UpdateCrewMemoReadHistoryDetails
        /// </summary>
        Task<bool> UpdateCrewMemoReadHistoryDetails(string crqId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewingAPI/UpdateCrewServiceDetail
        /// </summary>
        Task<object> UpdateCrewServiceDetail(object serviceDetailsToSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewingAPI/UpdateUserTaskDetails
        /// </summary>
        Task<bool> UpdateUserTaskDetails(object userDetail, CancellationToken cancellationToken);
    }
}

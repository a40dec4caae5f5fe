using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewingAPI web API at the address in appSettings["CrewingDataserviceAPI"].
    /// </summary>
    public class CrewingServiceCoreAPI : WebApiService, ICrewingServiceCoreAPI
    {
        public CrewingServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewingDataserviceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<bool> AddCrewInWorkingList(object crewWList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/AddCrewInWorkingList", crewWList, cancellationToken);
        }

        public Task<bool> CanPublishOptimiser(object optimiserResultRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/CanPublishOptimiser", optimiserResultRequest, cancellationToken);
        }

        public Task<bool> CheckContractDescriptionExists(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/CheckContractDescriptionExists", request, cancellationToken);
        }

        public Task<object> CheckCrewApprovalPermissions(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/CheckCrewApprovalPermissions", request, cancellationToken);
        }

        public Task<object> CheckCrewPlanningOverlap(object crewServicePlanned)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/CheckCrewPlanningOverlap", crewServicePlanned);
        }

        public Task<bool> CheckIfRelieverNotRequiredOnBerth(string berthId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/CheckIfRelieverNotRequiredOnBerth?berthId={0}", cancellationToken, QueryString.Value(berthId));
        }

        public Task<bool> CheckPaysacleTmpltDescExists(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/CheckPaysacleTmpltDescExists", request, cancellationToken);
        }

        public Task<bool> CheckPrimaryDocExistsForType(object docId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/CheckPrimaryDocExistsForType?docId={0}", cancellationToken, QueryString.Value(docId));
        }

        public Task<bool> CheckRequirementCandidateExistByBerthId(string berthId, List<string> crewIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>(string.Format("api/v1/CrewingAPI/CheckRequirementCandidateExistByBerthId?berthId={0}", QueryString.Value(berthId)), crewIds, cancellationToken);
        }

        public Task<object> CheckUserHasEditAccess(object value, object crewPoolId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/CheckUserHasEditAccess?value={0}&crewPoolId={1}", cancellationToken, QueryString.Value(value), QueryString.Value(crewPoolId));
        }

        public Task<bool> CopyPayscaleRankEquivalentDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/CopyPayscaleRankEquivalentDetails", request, cancellationToken);
        }

        public Task<object> DeleteCrewAttributeValue(object attributeValueId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/DeleteCrewAttributeValue?attributeValueId={0}", cancellationToken, QueryString.Value(attributeValueId));
        }

        public Task<object> DeleteCrewBankAllotment(object allotmentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/DeleteCrewBankAllotment?allotmentId={0}", cancellationToken, QueryString.Value(allotmentId));
        }

        public Task<bool> DeleteCrewDocumentScanned(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/DeleteCrewDocumentScanned", request, cancellationToken);
        }

        public Task<bool> DeleteCrewFormalWarning(object formalWarningId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/DeleteCrewFormalWarning?formalWarningId={0}", cancellationToken, QueryString.Value(formalWarningId));
        }

        public Task<bool> DeleteCrewMarlinsTestDetail(object marlinsId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/DeleteCrewMarlinsTestDetail?marlinsId={0}", cancellationToken, QueryString.Value(marlinsId));
        }

        public Task<object> DeleteScheduledContact(object scheduledActivityList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/DeleteScheduledContact", scheduledActivityList, cancellationToken);
        }

        public Task<bool> DeleteTorvalixJobDetails(string torvalixJobId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/DeleteTorvalixJobDetails?torvalixJobId={0}", cancellationToken, QueryString.Value(torvalixJobId));
        }

        public Task<object> DeleteTravelDetail(object travelId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/DeleteTravelDetail?travelId={0}", cancellationToken, QueryString.Value(travelId));
        }

        public Task<bool> DiscardOptimiserResult(object optimiserResultRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/DiscardOptimiserResult", optimiserResultRequest, cancellationToken);
        }

        public Task<object> GetAllotmentDetailsByCrewId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetAllotmentDetailsByCrewId", request, cancellationToken);
        }

        public Task<object> GetAppraisalDueOverDueDetailsByCrewPoolId(object identifier, CRWMOAppraisalDueOverDueType assignmentType, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetAppraisalDueOverDueDetailsByCrewPoolId?identifier={0}&assignmentType={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(assignmentType));
        }

        public Task<object> GetAppraisalFormMappedQuestionLibrary(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetAppraisalFormMappedQuestionLibrary", request, cancellationToken);
        }

        public Task<object> GetAssignedContractsByPoolId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetAssignedContractsByPoolId", request, cancellationToken);
        }

        public Task<object> GetAvailablePayrollsById(string crewId, object crewServiceId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetAvailablePayrollsById?crewId={0}&crewServiceId={1}", cancellationToken, QueryString.Value(crewId), QueryString.Value(crewServiceId));
        }

        public Task<List<int>> GetAvailablePayscaleItemColIds(CancellationToken cancellationToken)
        {
            return this.Get<List<int>>("api/v1/CrewingAPI/GetAvailablePayscaleItemColIds", cancellationToken);
        }

        public Task<List<BerthAttributeDetail>> GetBerthAttributeDetails(object value, bool value2, CancellationToken cancellationToken)
        {
            return this.Get<List<BerthAttributeDetail>>("api/v1/CrewingAPI/GetBerthAttributeDetails?value={0}&value2={1}", cancellationToken, QueryString.Value(value), QueryString.Value(value2));
        }

        public Task<object> GetBerthListForRunOptimiser(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetBerthListForRunOptimiser", entity, cancellationToken);
        }

        public Task<object> GetBerthSummaryDetails(string vesselId, object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetBerthSummaryDetails?vesselId={0}&value={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(value));
        }

        public Task<object> GetCBADocsByFkID(string contractId, object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCBADocsByFkID?contractId={0}&value={1}", cancellationToken, QueryString.Value(contractId), QueryString.Value(value));
        }

        public Task<object> GetCRMemoDetailsByServiceId(object serviceId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCRMemoDetailsByServiceId?serviceId={0}", cancellationToken, QueryString.Value(serviceId));
        }

        public Task<object> GetCellDetailsByVesselId(object vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCellDetailsByVesselId?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetCellMaintainerDetailsByType(List<CrewPoolType> items, CancellationToken cancellationToken, CancellationToken cancellationToken2 = default)
        {
            return this.PostAsJSon<object, List<CrewPoolType>>("api/v1/CrewingAPI/GetCellMaintainerDetailsByType", items, cancellationToken);
        }

        public Task<object> GetCentralisedRequestDetailsById(string fkMatchId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCentralisedRequestDetailsById?fkMatchId={0}", cancellationToken, QueryString.Value(fkMatchId));
        }

        public Task<object> GetClientDetailByCompanyId(List<string> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>("api/v1/CrewingAPI/GetClientDetailByCompanyId", items, cancellationToken);
        }

        public Task<object> GetCombineExpTemplateDetails(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCombineExpTemplateDetails?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<object> GetContractFormFields(string searchText, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetContractFormFields?searchText={0}", cancellationToken, QueryString.Value(searchText));
        }

        public Task<object> GetContractTemplateDetailsById(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetContractTemplateDetailsById?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<object> GetCovidVaccineDetails(string crewId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCovidVaccineDetails?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<PagedResponse<List<Lookup>>> GetCrewAllotmentBanksPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, object>("api/v1/CrewingAPI/GetCrewAllotmentBanksPaged", request, cancellationToken);
        }

        public Task<object> GetCrewAppraisalDetailsByMobilisation(object identifier, CrewAppraisalMissingType summaryType, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewAppraisalDetailsByMobilisation?identifier={0}&summaryType={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(summaryType));
        }

        public Task<object> GetCrewAppraisalQuestionsByRnk(string rankId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewAppraisalQuestionsByRnk?rankId={0}", cancellationToken, QueryString.Value(rankId));
        }

        public Task<object> GetCrewAppraisalsCountByMobillisation(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewAppraisalsCountByMobillisation?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetCrewApprovalMemoDetails(object memoRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewApprovalMemoDetails", memoRequest, cancellationToken);
        }

        public Task<decimal> GetCrewBalanceLeave(string crewId, CancellationToken cancellationToken)
        {
            return this.Get<decimal>("api/v1/CrewingAPI/GetCrewBalanceLeave?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<List<Lookup>> GetCrewBerthTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewBerthTypes", cancellationToken);
        }

        public Task<object> GetCrewBudgetActualAccountSummary(string selectedVesselId, int selectedYear, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewBudgetActualAccountSummary?selectedVesselId={0}&selectedYear={1}", cancellationToken, QueryString.Value(selectedVesselId), QueryString.Value(selectedYear));
        }

        public Task<object> GetCrewChecklistSummary(object crewChecklistSummaryRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewChecklistSummary", crewChecklistSummaryRequest, cancellationToken);
        }

        public Task<object> GetCrewChecklistSummaryDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewChecklistSummaryDetails", request, cancellationToken);
        }

        public Task<object> GetCrewCloudDocumentDetailForLineup(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewCloudDocumentDetailForLineup", request, cancellationToken);
        }

        public Task<object> GetCrewComplianceCoverageDocument(string documentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewComplianceCoverageDocument?documentId={0}", cancellationToken, QueryString.Value(documentId));
        }

        public Task<object> GetCrewComplianceEquivalenceDocument(string documentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewComplianceEquivalenceDocument?documentId={0}", cancellationToken, QueryString.Value(documentId));
        }

        public Task<List<Lookup>> GetCrewContractTemplates(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/CrewingAPI/GetCrewContractTemplates", request, cancellationToken);
        }

        public Task<object> GetCrewDebriefingSummaryByCplId(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewDebriefingSummaryByCplId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetCrewDetailForCMPDashboard(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewDetailForCMPDashboard", request, cancellationToken);
        }

        public Task<object> GetCrewDetailsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewDetailsPaged", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewDocTypeGroupDetails(bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewDocTypeGroupDetails?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetCrewDocumentScannedGroups(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewDocumentScannedGroups?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetCrewEmploymentTypeDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewEmploymentTypeDetail", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewExpMatrixTypeLookups(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewExpMatrixTypeLookups", cancellationToken);
        }

        public Task<List<Lookup>> GetCrewExpTypeLookups(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewExpTypeLookups", cancellationToken);
        }

        public Task<object> GetCrewExperience(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewExperience", request, cancellationToken);
        }

        public Task<object> GetCrewExperienceDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewExperienceDetails", request, cancellationToken);
        }

        public Task<object> GetCrewFirstAvailability(string crewId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewFirstAvailability?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<object> GetCrewHazardAnswerSummaryByHazardId(string hazardDetailId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewHazardAnswerSummaryByHazardId?hazardDetailId={0}", cancellationToken, QueryString.Value(hazardDetailId));
        }

        public Task<Stream> GetCrewImage(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<Stream, object>("api/v1/CrewingAPI/GetCrewImage", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewLOIRejectReason(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewLOIRejectReason", cancellationToken);
        }

        public Task<List<string>> GetCrewListDetailsForExportToKronos(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/CrewingAPI/GetCrewListDetailsForExportToKronos", request, cancellationToken);
        }

        public Task<object> GetCrewListVacancy(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewListVacancy?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetCrewMODebriefingDetailsByCplId(object identifier, object type, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewMODebriefingDetailsByCplId?identifier={0}&type={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(type));
        }

        public Task<object> GetCrewMOTrainingNeedsDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewMOTrainingNeedsDetails", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewMarlinsInterviewers(string searchText, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewMarlinsInterviewers?searchText={0}", cancellationToken, QueryString.Value(searchText));
        }

        public Task<object> GetCrewNextVesselDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewNextVesselDetails", request, cancellationToken);
        }

        public Task<object> GetCrewObjectiveReviewerList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewObjectiveReviewerList", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewOfficesByType(object data, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/CrewingAPI/GetCrewOfficesByType", data, cancellationToken);
        }

        public Task<object> GetCrewOptimiserRequestLogs(string requestId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewOptimiserRequestLogs?requestId={0}", cancellationToken, QueryString.Value(requestId));
        }

        public Task<object> GetCrewOptimiserResultPlanningCellSummary(string requestId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewOptimiserResultPlanningCellSummary?requestId={0}", cancellationToken, QueryString.Value(requestId));
        }

        public Task<object> GetCrewPaymentsCardDetails(string crewId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewPaymentsCardDetails?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<object> GetCrewPersonalLeavesDetailCount(string crewId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewPersonalLeavesDetailCount?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<object> GetCrewPersonalLeavesDetailsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewPersonalLeavesDetailsPaged", request, cancellationToken);
        }

        public Task<object> GetCrewPlanningShortDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewPlanningShortDetails", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewPoolByType(object planningCell, bool isPlanningCellRestrict, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewPoolByType?planningCell={0}&isPlanningCellRestrict={1}", cancellationToken, QueryString.Value(planningCell), QueryString.Value(isPlanningCellRestrict));
        }

        public Task<bool> GetCrewPoolDetail(string hobGroupDetailId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/GetCrewPoolDetail?hobGroupDetailId={0}", cancellationToken, QueryString.Value(hobGroupDetailId));
        }

        public Task<List<Lookup>> GetCrewPoolMembersByPoolID(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewPoolMembersByPoolID?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetCrewPoolType(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewPoolType", cancellationToken);
        }

        public Task<object> GetCrewPoolUserDetailsByCplId(string crewPoolId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewPoolUserDetailsByCplId?crewPoolId={0}", cancellationToken, QueryString.Value(crewPoolId));
        }

        public Task<object> GetCrewPromotionDetailsById(string fkMatchId, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewPromotionDetailsById?fkMatchId={0}&value={1}", cancellationToken, QueryString.Value(fkMatchId), QueryString.Value(value));
        }

        public Task<List<Lookup>> GetCrewRank(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewRank", cancellationToken);
        }

        public Task<object> GetCrewRankDetailsByDepartmentId(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewRankDetailsByDepartmentId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetCrewRanksByCategory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewRanksByCategory", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewRanksForSeagull(string requiredSeagullRankId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewRanksForSeagull?requiredSeagullRankId={0}", cancellationToken, QueryString.Value(requiredSeagullRankId));
        }

        public Task<List<string>> GetCrewRegisteredMobileUserIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/CrewingAPI/GetCrewRegisteredMobileUserIds", request, cancellationToken);
        }

        public Task<object> GetCrewServiceDetailForExpense(string crewId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewServiceDetailForExpense?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<object> GetCrewServiceOnboardDetail(string onSignerServiceId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewServiceOnboardDetail?onSignerServiceId={0}", cancellationToken, QueryString.Value(onSignerServiceId));
        }

        public Task<object> GetCrewStatusColorCodes(List<string> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>("api/v1/CrewingAPI/GetCrewStatusColorCodes", items, cancellationToken);
        }

        public Task<object> GetCrewTravelCostDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrewTravelCostDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetCrewVesselDetails(object filter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewVesselDetails", filter, cancellationToken);
        }

        public Task<object> GetCrewWorkingListPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewWorkingListPaged", request, cancellationToken);
        }

        public Task<object> GetCrewingLogDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrewingLogDetails", request, cancellationToken);
        }

        public Task<object> GetCrwCombinedExpDetByTemplateId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrwCombinedExpDetByTemplateId", request, cancellationToken);
        }

        public Task<object> GetCrwCombinedExpTemplates(bool value, object value2, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrwCombinedExpTemplates?value={0}&value2={1}", cancellationToken, QueryString.Value(value), QueryString.Value(value2));
        }

        public Task<object> GetCrwReliefRulesByTemplateId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetCrwReliefRulesByTemplateId", request, cancellationToken);
        }

        public Task<object> GetCrwReliefRulesHdrTemplates(bool value, object value2, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetCrwReliefRulesHdrTemplates?value={0}&value2={1}", cancellationToken, QueryString.Value(value), QueryString.Value(value2));
        }

        public Task<object> GetDepartmentById(string departmentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetDepartmentById?departmentId={0}", cancellationToken, QueryString.Value(departmentId));
        }

        public Task<object> GetDespensationsSummaryByPoolId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetDespensationsSummaryByPoolId", request, cancellationToken);
        }

        public Task<object> GetDocTypeDetailsByGroupId(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetDocTypeDetailsByGroupId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetEmbarkDisEmbarkSummaryById(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetEmbarkDisEmbarkSummaryById?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<String> GetEngineCategoryByMmcId(string selectedType, CancellationToken cancellationToken)
        {
            return this.Get<String>("api/v1/CrewingAPI/GetEngineCategoryByMmcId?selectedType={0}", cancellationToken, QueryString.Value(selectedType));
        }

        public Task<List<Lookup>> GetEngineCategoryDetails(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetEngineCategoryDetails", cancellationToken);
        }

        public Task<object> GetExpectedWagesDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetExpectedWagesDetails", request, cancellationToken);
        }

        public Task<Dictionary<string, string>> GetGlobalSettingsInKeyValuePair(List<string> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<Dictionary<string, string>, List<string>>("api/v1/CrewingAPI/GetGlobalSettingsInKeyValuePair", items, cancellationToken);
        }

        public Task<object> GetGlobalSiteOffices(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetGlobalSiteOffices?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetHobGroupNationalitiesByCplId(object crewPoolId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetHobGroupNationalitiesByCplId?crewPoolId={0}", cancellationToken, QueryString.Value(crewPoolId));
        }

        public Task<object> GetHobGroupReportDetailsById(string hobReportId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetHobGroupReportDetailsById?hobReportId={0}", cancellationToken, QueryString.Value(hobReportId));
        }

        public Task<List<Lookup>> GetHobGroupReportStatusList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetHobGroupReportStatusList", cancellationToken);
        }

        public Task<object> GetHobGroupReportsList(string hobGroupId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetHobGroupReportsList?hobGroupId={0}", cancellationToken, QueryString.Value(hobGroupId));
        }

        public Task<object> GetHobGroupVesselMappedRules(object crewPoolId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetHobGroupVesselMappedRules?crewPoolId={0}", cancellationToken, QueryString.Value(crewPoolId));
        }

        public Task<object> GetHobReportMasterRuleDetailsById(string hmrId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetHobReportMasterRuleDetailsById?hmrId={0}", cancellationToken, QueryString.Value(hmrId));
        }

        public Task<object> GetHobReportMasterRuleDetailsList(bool? masterRuleActiveStatus, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetHobReportMasterRuleDetailsList?masterRuleActiveStatus={0}", cancellationToken, QueryString.Value(masterRuleActiveStatus));
        }

        public Task<string> GetHobUserRolesById(string userId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/CrewingAPI/GetHobUserRolesById?userId={0}", cancellationToken, QueryString.Value(userId));
        }

        public Task<object> GetLineupDetail(string lineupId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetLineupDetail?lineupId={0}", cancellationToken, QueryString.Value(lineupId));
        }

        public Task<object> GetLineupMemoHeaderById(string fkMatchId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetLineupMemoHeaderById?fkMatchId={0}", cancellationToken, QueryString.Value(fkMatchId));
        }

        public Task<object> GetMOActionDetailsByPoolId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMOActionDetailsByPoolId", request, cancellationToken);
        }

        public Task<object> GetMOContractODDetailsByPoolId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMOContractODDetailsByPoolId", request, cancellationToken);
        }

        public Task<object> GetMOContractODSummaryByPoolId(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMOContractODSummaryByPoolId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMOCrewPoolPlanSummary(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMOCrewPoolPlanSummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMOCrewSignOnOffCountByCplId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMOCrewSignOnOffCountByCplId", request, cancellationToken);
        }

        public Task<object> GetMOCrewTravelDetailsByCplId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMOCrewTravelDetailsByCplId", request, cancellationToken);
        }

        public Task<object> GetMODataQualitySummary(object identifier, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMODataQualitySummary?identifier={0}&value={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(value));
        }

        public Task<object> GetMODigitalPresenceDetails(object identifier, bool fetchCrewWithMobileApp, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMODigitalPresenceDetails?identifier={0}&fetchCrewWithMobileApp={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(fetchCrewWithMobileApp));
        }

        public Task<object> GetMODigitalPresenceSummary(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMODigitalPresenceSummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMODispensationDetailsByCplId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMODispensationDetailsByCplId", request, cancellationToken);
        }

        public Task<object> GetMODocVerificationCountById(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMODocVerificationCountById?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMOEmbarkingDetailsByPoolId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMOEmbarkingDetailsByPoolId", request, cancellationToken);
        }

        public Task<object> GetMOEmbarkingDetailsByPoolIdV2(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMOEmbarkingDetailsByPoolIdV2", request, cancellationToken);
        }

        public Task<object> GetMOManFactorSummaryByPoolId(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMOManFactorSummaryByPoolId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMOMissingCrewDataQualityDetails(object identifier, bool isActiveCrew, object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMOMissingCrewDataQualityDetails?identifier={0}&isActiveCrew={1}&value={2}", cancellationToken, QueryString.Value(identifier), QueryString.Value(isActiveCrew), QueryString.Value(value));
        }

        public Task<object> GetMOMissingNOKCrewDetails(object identifier, bool isActiveCrew, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMOMissingNOKCrewDetails?identifier={0}&isActiveCrew={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(isActiveCrew));
        }

        public Task<object> GetMOOffsignerDetailsByPoolId(object mOOffSeignerRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMOOffsignerDetailsByPoolId", mOOffSeignerRequest, cancellationToken);
        }

        public Task<object> GetMOOnshoreTypeSummary(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMOOnshoreTypeSummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<int> GetMOPendingApprovalsAllotmentsCount(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/CrewingAPI/GetMOPendingApprovalsAllotmentsCount?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMOPendingApprovalsAllotmentsDetails(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMOPendingApprovalsAllotmentsDetails?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMOPlanningDetailByPoolId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMOPlanningDetailByPoolId", request, cancellationToken);
        }

        public Task<object> GetMOPlanningSummaryByCplId(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMOPlanningSummaryByCplId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMORankCategorySummary(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMORankCategorySummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMOScheduledContactSummary(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMOScheduledContactSummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMOScheduledContactSummaryDetail(object contactRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMOScheduledContactSummaryDetail", contactRequest, cancellationToken);
        }

        public Task<object> GetMOTaskDetails(object identifier, CRWMOTaskAssignmentType assignmentType, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMOTaskDetails?identifier={0}&assignmentType={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(assignmentType));
        }

        public Task<object> GetMOTasksSummary(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMOTasksSummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMOTrainingNeedSummaryByPool(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMOTrainingNeedSummaryByPool", request, cancellationToken);
        }

        public Task<object> GetMOTravelDetailsSummaryByCplId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMOTravelDetailsSummaryByCplId", request, cancellationToken);
        }

        public Task<object> GetMOVesselDetailsByPoolId(string selectedCrewPoolId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMOVesselDetailsByPoolId?selectedCrewPoolId={0}", cancellationToken, QueryString.Value(selectedCrewPoolId));
        }

        public Task<object> GetMPDUnplannedBerthDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetMPDUnplannedBerthDetails", request, cancellationToken);
        }

        public Task<object> GetMPDVesselSummaryByVesselIds(List<string> vesselIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>("api/v1/CrewingAPI/GetMPDVesselSummaryByVesselIds", vesselIds, cancellationToken);
        }

        public Task<object> GetMainEngineDetails(string vesselPartDesignId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMainEngineDetails?vesselPartDesignId={0}", cancellationToken, QueryString.Value(vesselPartDesignId));
        }

        public Task<object> GetMemoDetailsById(string fkMatchId, int memotype, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMemoDetailsById?fkMatchId={0}&memotype={1}", cancellationToken, QueryString.Value(fkMatchId), QueryString.Value(memotype));
        }

        public Task<List<Lookup>> GetMobilisationManagersByVesselId(string vesId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetMobilisationManagersByVesselId?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<object> GetMobilisationSummaryByCplId(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetMobilisationSummaryByCplId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<Lookup>> GetNationalities(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetNationalities", cancellationToken);
        }

        public Task<List<Lookup>> GetNationality(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetNationality", cancellationToken);
        }

        public Task<object> GetOfficeGenericRiskAssessment(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetOfficeGenericRiskAssessment", request, cancellationToken);
        }

        public Task<object> GetOfficeHazardDetailList(object ragId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetOfficeHazardDetailList?ragId={0}", cancellationToken, QueryString.Value(ragId));
        }

        public Task<object> GetOptResponseByRequestId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetOptResponseByRequestId", request, cancellationToken);
        }

        public Task<object> GetOptResultCostFactorSummary(string requestId, List<string> planningCellIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>(string.Format("api/v1/CrewingAPI/GetOptResultCostFactorSummary?requestId={0}", QueryString.Value(requestId)), planningCellIds, cancellationToken);
        }

        public Task<object> GetOptResultVesselSummary(object requestId, string planningCellId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetOptResultVesselSummary?requestId={0}&planningCellId={1}", cancellationToken, QueryString.Value(requestId), QueryString.Value(planningCellId));
        }

        public Task<object> GetOptRunDetailByRequestId(string requestId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetOptRunDetailByRequestId?requestId={0}", cancellationToken, QueryString.Value(requestId));
        }

        public Task<object> GetOptUnplannedBerthsHierarchy(object tempItem, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetOptUnplannedBerthsHierarchy?tempItem={0}", cancellationToken, QueryString.Value(tempItem));
        }

        public Task<object> GetOptVesselDetailByCrewpoolId(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetOptVesselDetailByCrewpoolId", searchRequest, cancellationToken);
        }

        public Task<List<Lookup>> GetOptimiserRequestStatus(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetOptimiserRequestStatus", cancellationToken);
        }

        public Task<object> GetOptimiserRunDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetOptimiserRunDetail", request, cancellationToken);
        }

        public Task<object> GetPayRollPayScaleHeaders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetPayRollPayScaleHeaders", request, cancellationToken);
        }

        public Task<object> GetPayScaleHeaderDetails(string payScaleHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetPayScaleHeaderDetails?payScaleHeaderId={0}", cancellationToken, QueryString.Value(payScaleHeaderId));
        }

        public Task<object> GetPayScaleItemNames(object token, CancellationToken cancellationToken = default)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetPayScaleItemNames?token={0}", cancellationToken, QueryString.Value(token));
        }

        public Task<object> GetPayrollContractDetailById(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetPayrollContractDetailById?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<Lookup>> GetPayrollContractItemNames(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetPayrollContractItemNames", cancellationToken);
        }

        public Task<List<Lookup>> GetPayrollContracts(object all, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetPayrollContracts?all={0}", cancellationToken, QueryString.Value(all));
        }

        public Task<object> GetPayrollNavigationParameters(string payId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetPayrollNavigationParameters?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<bool> GetPayscaleRankEquivalentDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/GetPayscaleRankEquivalentDetails", request, cancellationToken);
        }

        public Task<object> GetPayscaleTemplateDetailById(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetPayscaleTemplateDetailById?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<Lookup>> GetPayscaleTemplates(object all, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetPayscaleTemplates?all={0}", cancellationToken, QueryString.Value(all));
        }

        public Task<object> GetPlanningDetailsByCrewId(string crewId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetPlanningDetailsByCrewId?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<object> GetPortCrewChangeCostDetails(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetPortCrewChangeCostDetails?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<Lookup>> GetRankCategory(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetRankCategory", cancellationToken);
        }

        public Task<object> GetRecruitmentRequestMemoHeaderDetails(string fkMatchId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetRecruitmentRequestMemoHeaderDetails?fkMatchId={0}", cancellationToken, QueryString.Value(fkMatchId));
        }

        public Task<object> GetRecruitmentTrackingDetailsById(string fkMatchId, object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetRecruitmentTrackingDetailsById?fkMatchId={0}&value={1}", cancellationToken, QueryString.Value(fkMatchId), QueryString.Value(value));
        }

        public Task<object> GetReliefRuleTemplateDetails(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetReliefRuleTemplateDetails?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<object> GetRelieverByPoolId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetRelieverByPoolId", request, cancellationToken);
        }

        public Task<string> GetReportControlCrewList(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/CrewingAPI/GetReportControlCrewList", searchRequest, cancellationToken);
        }

        public Task<object> GetRequestParametersDetailsById(string requestId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetRequestParametersDetailsById?requestId={0}", cancellationToken, QueryString.Value(requestId));
        }

        public Task<object> GetRequirementCrewDetailsById(string reqId, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetRequirementCrewDetailsById?reqId={0}&value={1}", cancellationToken, QueryString.Value(reqId), QueryString.Value(value));
        }

        public Task<object> GetRunOptimiserDefaultValueDetails(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetRunOptimiserDefaultValueDetails", cancellationToken);
        }

        public Task<object> GetSalaryTransferLetters(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetSalaryTransferLetters", request, cancellationToken);
        }

        public Task<object> GetSeniorityBandingsDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetSeniorityBandingsDetails", request, cancellationToken);
        }

        public Task<List<Lookup>> GetServiceContractType(bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetServiceContractType?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetStaticPayscales(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetStaticPayscales", cancellationToken);
        }

        public Task<object> GetTMDBVesselCountEnviromentalCompliance(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetTMDBVesselCountEnviromentalCompliance", request, cancellationToken);
        }

        public Task<object> GetTMDBVesselDetailEnviromentalCompliance(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetTMDBVesselDetailEnviromentalCompliance", request, cancellationToken);
        }

        public Task<object> GetTORVALIXJobDetailById(string jobId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetTORVALIXJobDetailById?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<object> GetTORVALIXRiskTypeDetails(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetTORVALIXRiskTypeDetails", cancellationToken);
        }

        public Task<object> GetTORVALIXUnassignedCrewList(string lineUpId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetTORVALIXUnassignedCrewList?lineUpId={0}&vesselId={1}", cancellationToken, QueryString.Value(lineUpId), QueryString.Value(vesselId));
        }

        public Task<object> GetTORVALIXVesselManagementDetails(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetTORVALIXVesselManagementDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetTechinalOfficeAndFleetDetail(bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetTechinalOfficeAndFleetDetail?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetTorvalixApplicableApproversDetails(string vesselId, string jsaJobDetailId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetTorvalixApplicableApproversDetails?vesselId={0}&jsaJobDetailId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(jsaJobDetailId));
        }

        public Task<object> GetTorvalixJobDetailPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetTorvalixJobDetailPaged", request, cancellationToken);
        }

        public Task<object> GetTrainingNeedListByCrewId(string onSignerCrewId, object allTrainings, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetTrainingNeedListByCrewId?onSignerCrewId={0}&allTrainings={1}", cancellationToken, QueryString.Value(onSignerCrewId), QueryString.Value(allTrainings));
        }

        public Task<bool> GetUTAssignedServiceDetails(string serviceId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/GetUTAssignedServiceDetails?serviceId={0}", cancellationToken, QueryString.Value(serviceId));
        }

        public Task<List<Lookup>> GetUserMappedHobGroupList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetUserMappedHobGroupList", cancellationToken);
        }

        public Task<UserMenuItem> GetUserVesselTreeLevel(UserMenuItem entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UserMenuItem, UserMenuItem>("api/v1/CrewingAPI/GetUserVesselTreeLevel", entity, cancellationToken);
        }

        public Task<PagedResponse<List<VesselDetails>>> GetUserVesselsLookup(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselDetails>>, object>("api/v1/CrewingAPI/GetUserVesselsLookup", request, cancellationToken);
        }

        public Task<List<Lookup>> GetVesselActiveBerthRanks(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetVesselActiveBerthRanks?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselAppraisersForRank(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetVesselAppraisersForRank", request, cancellationToken);
        }

        public Task<object> GetVesselDetailForCrewList(string vesId, CancellationToken cancellationToken, CancellationToken cancellationToken2 = default)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetVesselDetailForCrewList?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<List<Lookup>> GetVesselGroupsforMyGroups(object planning, object filterText, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetVesselGroupsforMyGroups?planning={0}&filterText={1}", cancellationToken, QueryString.Value(planning), QueryString.Value(filterText));
        }

        public Task<PagedResponse<List<VesselDetails>>> GetVesselLookupPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselDetails>>, object>("api/v1/CrewingAPI/GetVesselLookupPaged", request, cancellationToken);
        }

        public Task<object> GetVesselMappedContractTemplates(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/GetVesselMappedContractTemplates", request, cancellationToken);
        }

        public Task<object> GetVesselMobilisationCells(object vesselId, object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetVesselMobilisationCells?vesselId={0}&value={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(value));
        }

        public Task<object> GetVesselPartDesignDetails(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetVesselPartDesignDetails", cancellationToken);
        }

        public Task<List<Lookup>> GetVesselTypeByGenGroupType(object value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetVesselTypeByGenGroupType?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<Lookup>> GetVesselWageGroupTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetVesselWageGroupTypes", cancellationToken);
        }

        public Task<List<Lookup>> GetWageAgreementTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetWageAgreementTypes", cancellationToken);
        }

        public Task<object> GetWorkingListCount(CrewWorkingListType? selectedCrew, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/GetWorkingListCount?selectedCrew={0}", cancellationToken, QueryString.Value(selectedCrew));
        }

        public Task<string> MarkHobGroupReportActiveInactive(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/CrewingAPI/MarkHobGroupReportActiveInactive", request, cancellationToken);
        }

        public Task<bool> PublishOptimiserResult(object optimiserResultRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/PublishOptimiserResult", optimiserResultRequest, cancellationToken);
        }

        public Task<bool> ReOpenedTorvalixJobDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/ReOpenedTorvalixJobDetails", request, cancellationToken);
        }

        public Task<bool> ReleasedCrewAcknowledgement(List<string> cphIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>("api/v1/CrewingAPI/ReleasedCrewAcknowledgement", cphIds, cancellationToken);
        }

        public Task<object> RemoveCrewFromWorkingList(List<string> crewToDeleteFromWorkingList, bool flag, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>(string.Format("api/v1/CrewingAPI/RemoveCrewFromWorkingList?flag={0}", QueryString.Value(flag)), crewToDeleteFromWorkingList, cancellationToken);
        }

        public Task<string> RunPlanningOptimisation(object tempResult, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/CrewingAPI/RunPlanningOptimisation?tempResult={0}", cancellationToken, QueryString.Value(tempResult));
        }

        public Task<object> SaveApprovedTorvalixDetail(object torvalixJobApproverDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveApprovedTorvalixDetail", torvalixJobApproverDetails, cancellationToken);
        }

        public Task<object> SaveCombineExpTemplateDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCombineExpTemplateDetails", entity, cancellationToken);
        }

        public Task<object> SaveCovidVaccineDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCovidVaccineDetail", entity, cancellationToken);
        }

        public Task<bool> SaveCrewAddress(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveCrewAddress", entity, cancellationToken);
        }

        public Task<bool> SaveCrewAgentDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveCrewAgentDetail", entity, cancellationToken);
        }

        public Task<object> SaveCrewAllotmentDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewAllotmentDetails", request, cancellationToken);
        }

        public Task<bool> SaveCrewApprovalMemoDetails(object memos, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/SaveCrewApprovalMemoDetails?memos={0}", cancellationToken, QueryString.Value(memos));
        }

        public Task<object> SaveCrewAttributeValue(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewAttributeValue", entity, cancellationToken);
        }

        public Task<object> SaveCrewAvailability(object crewAvailabilityNotificationMain, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/SaveCrewAvailability?crewAvailabilityNotificationMain={0}", cancellationToken, QueryString.Value(crewAvailabilityNotificationMain));
        }

        public Task<object> SaveCrewCentralisedRequestDetail(object entityForSave, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/SaveCrewCentralisedRequestDetail?entityForSave={0}", cancellationToken, QueryString.Value(entityForSave));
        }

        public Task<bool> SaveCrewCloudDocumentDetailForLineup(object documentForLineupDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveCrewCloudDocumentDetailForLineup", documentForLineupDetail, cancellationToken);
        }

        public Task<object> SaveCrewContact(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewContact", entity, cancellationToken);
        }

        public Task<object> SaveCrewContractDetails(object crewContractDetail, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/CrewingAPI/SaveCrewContractDetails?value={0}", QueryString.Value(value)), crewContractDetail, cancellationToken);
        }

        public Task<object> SaveCrewContractTemplateDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewContractTemplateDetail", entity, cancellationToken);
        }

        public Task<object> SaveCrewDispensationDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewDispensationDetails", entity, cancellationToken);
        }

        public Task<object> SaveCrewDocument(object entity, bool? archiveExpiredDocuments, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/CrewingAPI/SaveCrewDocument?archiveExpiredDocuments={0}&value={1}", QueryString.Value(archiveExpiredDocuments), QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveCrewDocumentType(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewDocumentType", entity, cancellationToken);
        }

        public Task<object> SaveCrewDocumentTypeGroup(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewDocumentTypeGroup", entity, cancellationToken);
        }

        public Task<object> SaveCrewFormalWarning(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewFormalWarning", entity, cancellationToken);
        }

        public Task<object> SaveCrewGenericAppraisalDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewGenericAppraisalDetail", entity, cancellationToken);
        }

        public Task<object> SaveCrewInterviewDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewInterviewDetail", entity, cancellationToken);
        }

        public Task<object> SaveCrewLOIDetail(object listUpdateLoiDetailsRequest, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/SaveCrewLOIDetail?listUpdateLoiDetailsRequest={0}&value={1}", cancellationToken, QueryString.Value(listUpdateLoiDetailsRequest), QueryString.Value(value));
        }

        public Task<string> SaveCrewLineup(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/CrewingAPI/SaveCrewLineup", entity, cancellationToken);
        }

        public Task<bool> SaveCrewMarlinsTestDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveCrewMarlinsTestDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCrewMedicalHistoryDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/CrewingAPI/SaveCrewMedicalHistoryDetail", entity, cancellationToken);
        }

        public Task<bool> SaveCrewMemoDetails(object saveRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveCrewMemoDetails", saveRequest, cancellationToken);
        }

        public Task<object> SaveCrewPaymentCardDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewPaymentCardDetails", entity, cancellationToken);
        }

        public Task<object> SaveCrewPersonalNote(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewPersonalNote", entity, cancellationToken);
        }

        public Task<object> SaveCrewPoolDetail(object portDetail, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/SaveCrewPoolDetail?portDetail={0}", cancellationToken, QueryString.Value(portDetail));
        }

        public Task<object> SaveCrewRank(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewRank", entity, cancellationToken);
        }

        public Task<bool> SaveCrewRequirement(object crewRequirementMain, bool updateReleivernotRequired, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/SaveCrewRequirement?crewRequirementMain={0}&updateReleivernotRequired={1}", cancellationToken, QueryString.Value(crewRequirementMain), QueryString.Value(updateReleivernotRequired));
        }

        public Task<object> SaveCrewSalaryTransferLetterDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewSalaryTransferLetterDetail", entity, cancellationToken);
        }

        public Task<object> SaveCrewSeagullTest(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewSeagullTest", entity, cancellationToken);
        }

        public Task<UpdateResponse<string>> SaveCrewServiceDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/CrewingAPI/SaveCrewServiceDetail", entity, cancellationToken);
        }

        public Task<object> SaveCrewServiceEvent(object crewServiceEventMain, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/SaveCrewServiceEvent?crewServiceEventMain={0}", cancellationToken, QueryString.Value(crewServiceEventMain));
        }

        public Task<object> SaveCrewServiceNotes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrewServiceNotes", request, cancellationToken);
        }

        public Task<bool> SaveCrewServiceOnboardDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveCrewServiceOnboardDetail", entity, cancellationToken);
        }

        public Task<object> SaveCrewServicePlannedDetail(object items, object recruitmentCellId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/CrewingAPI/SaveCrewServicePlannedDetail?recruitmentCellId={0}", QueryString.Value(recruitmentCellId)), items, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCrewTrainingNeedDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/CrewingAPI/SaveCrewTrainingNeedDetail", entity, cancellationToken);
        }

        public Task<bool> SaveCrewTravelCostDetails(object changedCrewTravelCosts, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/SaveCrewTravelCostDetails?changedCrewTravelCosts={0}", cancellationToken, QueryString.Value(changedCrewTravelCosts));
        }

        public Task<object> SaveCrewTravelEvent(object crewTravel, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/SaveCrewTravelEvent?crewTravel={0}", cancellationToken, QueryString.Value(crewTravel));
        }

        public Task<object> SaveCrwCombinedExpMaintainData(object crewReliefRulesDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrwCombinedExpMaintainData", crewReliefRulesDetails, cancellationToken);
        }

        public Task<object> SaveCrwReliefRulesMaintainerData(object crewReliefRulesDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveCrwReliefRulesMaintainerData", crewReliefRulesDetails, cancellationToken);
        }

        public Task<bool> SaveDepartment(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveDepartment", entity, cancellationToken);
        }

        public Task<bool> SaveExpectedWageDetails(object changedCrewExpectedWagesCost, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/SaveExpectedWageDetails?changedCrewExpectedWagesCost={0}", cancellationToken, QueryString.Value(changedCrewExpectedWagesCost));
        }

        public Task<bool> SaveFleetDetail(object saveFleet, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/SaveFleetDetail?saveFleet={0}", cancellationToken, QueryString.Value(saveFleet));
        }

        public Task<object> SaveForCrewDetail(object entity, object value, bool value2, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/CrewingAPI/SaveForCrewDetail?value={0}&value2={1}", QueryString.Value(value), QueryString.Value(value2)), entity, cancellationToken);
        }

        public Task<bool> SaveForCrewNextOfKin(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveForCrewNextOfKin", entity, cancellationToken);
        }

        public Task<object> SaveForeignDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/CrewingAPI/SaveForeignDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveHobGroupDetails(object crewPoolDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveHobGroupDetails", crewPoolDetail, cancellationToken);
        }

        public Task<object> SaveHobGroupReportDetails(object hobReportDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveHobGroupReportDetails", hobReportDetails, cancellationToken);
        }

        public Task<object> SaveHobReportMasterRule(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveHobReportMasterRule", entity, cancellationToken);
        }

        public Task<object> SaveLineupDetail(object lineupData, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveLineupDetail", lineupData, cancellationToken);
        }

        public Task<bool> SaveMOAcceptanceDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveMOAcceptanceDetails", request, cancellationToken);
        }

        public Task<bool> SaveMainEngineDetails(object crewMainEngineDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveMainEngineDetails", crewMainEngineDetails, cancellationToken);
        }

        public Task<object> SavePayrollContractDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SavePayrollContractDetails", entity, cancellationToken);
        }

        public Task<bool> SavePayscaleRankEquivalentDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SavePayscaleRankEquivalentDetails", request, cancellationToken);
        }

        public Task<object> SavePayscaleTemplateDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SavePayscaleTemplateDetails", entity, cancellationToken);
        }

        public Task<bool> SavePortCrewChangeCostDetails(object changedPortCrewCosts, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/SavePortCrewChangeCostDetails?changedPortCrewCosts={0}", cancellationToken, QueryString.Value(changedPortCrewCosts));
        }

        public Task<bool> SaveReliefRuleTemplateDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveReliefRuleTemplateDetails", entity, cancellationToken);
        }

        public Task<bool> SaveRunOptimiserDefaultValueDetails(object defaultValueDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveRunOptimiserDefaultValueDetails", defaultValueDetails, cancellationToken);
        }

        public Task<bool> SaveSeniorityBandingDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveSeniorityBandingDetails", request, cancellationToken);
        }

        public Task<object> SaveTORVALIXRiskAssessmentDetails(object torvalixJobDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveTORVALIXRiskAssessmentDetails", torvalixJobDetail, cancellationToken);
        }

        public Task<object> SaveTorvalixJobDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveTorvalixJobDetail", entity, cancellationToken);
        }

        public Task<object> SaveUTRecipientNote(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SaveUTRecipientNote", entity, cancellationToken);
        }

        public Task<bool> SaveWagescaleHeaderAndPayItemDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveWagescaleHeaderAndPayItemDetails", request, cancellationToken);
        }

        public Task<object> SearchAirportsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SearchAirportsPaged", request, cancellationToken);
        }

        public Task<object> SearchCrewByVesselPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SearchCrewByVesselPaged", request, cancellationToken);
        }

        public Task<object> SearchCrewNANDetailsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SearchCrewNANDetailsPaged", request, cancellationToken);
        }

        public Task<object> SearchCrewPool(object searchCrewPoolRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SearchCrewPool", searchCrewPoolRequest, cancellationToken);
        }

        public Task<object> SearchCrewRankPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SearchCrewRankPaged", request, cancellationToken);
        }

        public Task<object> SearchCrewWithPlanningPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SearchCrewWithPlanningPaged", request, cancellationToken);
        }

        public Task<object> SearchUserTaskDetails(object taskSearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SearchUserTaskDetails", taskSearchRequest, cancellationToken);
        }

        public Task<bool> SubmitTorvalixJobDetailsForApproval(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SubmitTorvalixJobDetailsForApproval", request, cancellationToken);
        }

        public Task<object> SyncHOBGroupReportDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/SyncHOBGroupReportDetails", request, cancellationToken);
        }

        public Task<bool> UnArchiveCrewDocument(string crewDocumentId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/UnArchiveCrewDocument?crewDocumentId={0}", cancellationToken, QueryString.Value(crewDocumentId));
        }

        public Task<object> UpdateCBADoc(object editAttachmentEntity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingAPI/UpdateCBADoc", editAttachmentEntity, cancellationToken);
        }

        public Task<bool> UpdateChecklistConfirmationDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/UpdateChecklistConfirmationDetails", request, cancellationToken);
        }

        public Task<bool> UpdateCrewMemoReadHistoryDetails(string crqId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/UpdateCrewMemoReadHistoryDetails?crqId={0}", cancellationToken, QueryString.Value(crqId));
        }

        public Task<object> UpdateCrewServiceDetail(object serviceDetailsToSave, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewingAPI/UpdateCrewServiceDetail?serviceDetailsToSave={0}", cancellationToken, QueryString.Value(serviceDetailsToSave));
        }

        public Task<bool> UpdateUserTaskDetails(object userDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/UpdateUserTaskDetails", userDetail, cancellationToken);
        }
    }
}

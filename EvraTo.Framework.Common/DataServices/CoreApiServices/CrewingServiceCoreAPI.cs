/*
 * Maps each crewing operation to one route under api/v1/CrewingAPI on the service named by the
 * CrewingDataserviceAPI setting. Reads with a few scalar inputs go through Get, which receives a
 * route holding {0}, {1} placeholders plus one QueryString.Value argument per placeholder, in the
 * same order. Reads and writes that carry an object or a list go through PostAsJSon as the body,
 * and when such a POST also needs a query value, the route is filled in here with string.Format
 * before the call. Three overloads forward a null extra value to their fuller twin. No method
 * keeps state between calls, and each returns the base class's task without awaiting it.
 */
using System.Collections.Generic;
using System.Configuration;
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
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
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
    /// Calls the CrewingAPI web API at the address in appSettings["CrewingDataserviceAPI"].
    /// </summary>
    public class CrewingServiceCoreAPI : WebApiService, ICrewingServiceCoreAPI
    {
        /// <summary>
        /// The key is CrewingDataserviceAPI, while every route uses the segment CrewingAPI; a
        /// missing key gives null from AppSettings, and that null reaches the base constructor.
        /// </summary>
        public CrewingServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewingDataserviceAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The whole list goes in one body, so several crew are added in one call; the bool is the
        /// only feedback, with no per-crew result.
        /// </summary>
        public Task<bool> AddCrewInWorkingList(List<SaveCrewWorkingListDetails> crewWList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<SaveCrewWorkingListDetails>>("api/v1/CrewingAPI/AddCrewInWorkingList", crewWList, cancellationToken);
        }

        /// <summary>
        /// Uses the same PublishOptimiserResultRequest as PublishOptimiserResult and
        /// DiscardOptimiserResult, so one request object can be checked here and then published or
        /// discarded.
        /// </summary>
        public Task<bool> CanPublishOptimiser(PublishOptimiserResultRequest optimiserResultRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, PublishOptimiserResultRequest>("api/v1/CrewingAPI/CanPublishOptimiser", optimiserResultRequest, cancellationToken);
        }

        /// <summary>
        /// An existence check answered as a bool; the description to test travels in the request
        /// body, not the query string.
        /// </summary>
        public Task<bool> CheckContractDescriptionExists(CheckContractDescriptionExistsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CheckContractDescriptionExistsRequest>("api/v1/CrewingAPI/CheckContractDescriptionExists", request, cancellationToken);
        }

        /// <summary>
        /// Unlike the other Check calls, this returns a response object instead of a bool, so the
        /// answer can carry more than a yes or no.
        /// </summary>
        public Task<CheckCrewApprovalPermissionResponse> CheckCrewApprovalPermissions(CheckCrewApprovalPermissionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CheckCrewApprovalPermissionResponse, CheckCrewApprovalPermissionRequest>("api/v1/CrewingAPI/CheckCrewApprovalPermissions", request, cancellationToken);
        }

        /// <summary>
        /// Takes no cancellation token and passes CancellationToken.None, so once started, this
        /// request cannot be cancelled through this method.
        /// </summary>
        public Task<List<CrewPlanningPreview>> CheckCrewPlanningOverlap(CrewServicePlanned crewServicePlanned)
        {
            return this.PostAsJSon<List<CrewPlanningPreview>, CrewServicePlanned>("api/v1/CrewingAPI/CheckCrewPlanningOverlap", crewServicePlanned, CancellationToken.None);
        }

        /// <summary>
        /// berthId fills the single {0} placeholder, and the answer is a plain bool.
        /// </summary>
        public Task<bool> CheckIfRelieverNotRequiredOnBerth(string berthId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/CheckIfRelieverNotRequiredOnBerth?berthId={0}", cancellationToken, QueryString.Value(berthId));
        }

        /// <summary>
        /// The request object goes as the body, and the existence answer comes back as a bool.
        /// </summary>
        public Task<bool> CheckPaysacleTmpltDescExists(CheckPaysacleTmpltDescExistsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CheckPaysacleTmpltDescExistsRequest>("api/v1/CrewingAPI/CheckPaysacleTmpltDescExists", request, cancellationToken);
        }

        /// <summary>
        /// docId goes through QueryString.Value into {0}; no body is sent.
        /// </summary>
        public Task<bool> CheckPrimaryDocExistsForType(string docId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/CrewingAPI/CheckPrimaryDocExistsForType?docId={0}", cancellationToken, QueryString.Value(docId));
        }

        /// <summary>
        /// Uses both channels: berthId is formatted into the route here with string.Format, while
        /// crewIds goes as the body. For berthId "B7", the route becomes
        /// CheckRequirementCandidateExistByBerthId?berthId= followed by whatever
        /// QueryString.Value("B7") returns.
        /// </summary>
        public Task<bool> CheckRequirementCandidateExistByBerthId(string berthId, List<string> crewIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>(string.Format("api/v1/CrewingAPI/CheckRequirementCandidateExistByBerthId?berthId={0}", QueryString.Value(berthId)), crewIds, cancellationToken);
        }

        public Task<UserEditAccessResponse> CheckUserHasEditAccess(object value, object crewPoolId, CancellationToken cancellationToken)
        {
            // The two object-typed values fill {0} and {1} in order, so swapping the arguments
            // swaps which query key each value lands under.
            return this.Get<UserEditAccessResponse>("api/v1/CrewingAPI/CheckUserHasEditAccess?value={0}&crewPoolId={1}", cancellationToken, QueryString.Value(value), QueryString.Value(crewPoolId));
        }

        public Task<bool> CopyPayscaleRankEquivalentDetails(object request, CancellationToken cancellationToken)
        {
            // The copy request is an untyped object body, and only success comes back, as a bool.
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/CopyPayscaleRankEquivalentDetails", request, cancellationToken);
        }

        public Task<bool> DeleteCrewAttributeValue(object attributeValueId, CancellationToken cancellationToken)
        {
            // A delete issued through Get: the id travels only as the {0} query value, and no body
            // is sent.
            return this.Get<bool>("api/v1/CrewingAPI/DeleteCrewAttributeValue?attributeValueId={0}", cancellationToken, QueryString.Value(attributeValueId));
        }

        public Task<bool> DeleteCrewBankAllotment(string allotmentId, CancellationToken cancellationToken)
        {
            // Like the other id-based deletes, the allotment id is the only input and goes in the
            // query string.
            return this.Get<bool>("api/v1/CrewingAPI/DeleteCrewBankAllotment?allotmentId={0}", cancellationToken, QueryString.Value(allotmentId));
        }

        public Task<bool> DeleteCrewDocumentScanned(DeleteCrewDocumentScannedRequest request, CancellationToken cancellationToken)
        {
            // Unlike the id-based deletes, this one sends a request object through PostAsJSon.
            return this.PostAsJSon<bool, DeleteCrewDocumentScannedRequest>("api/v1/CrewingAPI/DeleteCrewDocumentScanned", request, cancellationToken);
        }

        public Task<bool> DeleteCrewFormalWarning(object formalWarningId, CancellationToken cancellationToken)
        {
            // formalWarningId is typed object and passes through QueryString.Value like the other
            // delete ids.
            return this.Get<bool>("api/v1/CrewingAPI/DeleteCrewFormalWarning?formalWarningId={0}", cancellationToken, QueryString.Value(formalWarningId));
        }

        public Task<bool> DeleteCrewMarlinsTestDetail(string marlinsId, CancellationToken cancellationToken)
        {
            // The removal goes through Get with marlinsId as the single query value.
            return this.Get<bool>("api/v1/CrewingAPI/DeleteCrewMarlinsTestDetail?marlinsId={0}", cancellationToken, QueryString.Value(marlinsId));
        }

        public Task<bool> DeleteScheduledContact(object scheduledActivityList, CancellationToken cancellationToken)
        {
            // scheduledActivityList is typed object and is sent whole as the body, so whatever
            // collection the caller passes reaches the server in one request.
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/DeleteScheduledContact", scheduledActivityList, cancellationToken);
        }

        public Task<bool> DeleteTorvalixJobDetails(string torvalixJobId, CancellationToken cancellationToken)
        {
            // A job id goes into the query string of a Get, and the bool result is returned
            // unchanged.
            return this.Get<bool>("api/v1/CrewingAPI/DeleteTorvalixJobDetails?torvalixJobId={0}", cancellationToken, QueryString.Value(torvalixJobId));
        }

        public Task<bool> DeleteTravelDetail(string travelId, CancellationToken cancellationToken)
        {
            // travelId fills {0}; as with the other Get-based deletes, no body accompanies the
            // call.
            return this.Get<bool>("api/v1/CrewingAPI/DeleteTravelDetail?travelId={0}", cancellationToken, QueryString.Value(travelId));
        }

        public Task<bool> DiscardOptimiserResult(PublishOptimiserResultRequest optimiserResultRequest, CancellationToken cancellationToken)
        {
            // Shares its request type with CanPublishOptimiser and PublishOptimiserResult; the
            // same data sent here reaches the discard route instead of the publish route.
            return this.PostAsJSon<bool, PublishOptimiserResultRequest>("api/v1/CrewingAPI/DiscardOptimiserResult", optimiserResultRequest, cancellationToken);
        }

        public Task<List<CrewAllotmentPreview>> GetAllotmentDetailsByCrewId(CrewAllotmentPreviewRequest request, CancellationToken cancellationToken)
        {
            // The allotment preview request is the body, and the previews come back as a list.
            return this.PostAsJSon<List<CrewAllotmentPreview>, CrewAllotmentPreviewRequest>("api/v1/CrewingAPI/GetAllotmentDetailsByCrewId", request, cancellationToken);
        }

        public Task<List<AppraisalDueOverDueDetails>> GetAppraisalDueOverDueDetailsByCrewPoolId(object identifier, CRWMOAppraisalDueOverDueType assignmentType, CancellationToken cancellationToken)
        {
            // assignmentType is an enum and goes through QueryString.Value like any other value,
            // so its text form in the URL is decided there.
            return this.Get<List<AppraisalDueOverDueDetails>>("api/v1/CrewingAPI/GetAppraisalDueOverDueDetailsByCrewPoolId?identifier={0}&assignmentType={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(assignmentType));
        }

        public Task<List<CrewAppraisalQuestionAnswerResponse>> GetAppraisalFormMappedQuestionLibrary(CrewAppraisalQuestionAnswerRequest request, CancellationToken cancellationToken)
        {
            // The question and answer request goes as the body and returns the mapped questions as
            // a list.
            return this.PostAsJSon<List<CrewAppraisalQuestionAnswerResponse>, CrewAppraisalQuestionAnswerRequest>("api/v1/CrewingAPI/GetAppraisalFormMappedQuestionLibrary", request, cancellationToken);
        }

        public Task<PagedResponse<List<CrewPlanningDetails>>> GetAssignedContractsByPoolId(CorePagedRequest<CrewAssignedContractRequest> request, CancellationToken cancellationToken)
        {
            // The filter is wrapped in CorePagedRequest and the rows come back inside
            // PagedResponse; every CorePagedRequest call in this class returns a PagedResponse in
            // the same way.
            return this.PostAsJSon<PagedResponse<List<CrewPlanningDetails>>, CorePagedRequest<CrewAssignedContractRequest>>("api/v1/CrewingAPI/GetAssignedContractsByPoolId", request, cancellationToken);
        }

        public Task<IEnumerable<CrewPayrollResponse>> GetAvailablePayrollsById(string crewId, object crewServiceId, CancellationToken cancellationToken)
        {
            // Returns IEnumerable rather than List, so callers see only enumeration and need
            // ToList or similar for indexing or counting.
            return this.Get<IEnumerable<CrewPayrollResponse>>("api/v1/CrewingAPI/GetAvailablePayrollsById?crewId={0}&crewServiceId={1}", cancellationToken, QueryString.Value(crewId), QueryString.Value(crewServiceId));
        }

        public Task<List<int>> GetAvailablePayscaleItemColIds(CancellationToken cancellationToken)
        {
            // Takes no input and returns the available column ids as a list of ints.
            return this.Get<List<int>>("api/v1/CrewingAPI/GetAvailablePayscaleItemColIds", cancellationToken);
        }

        public Task<List<BerthAttributeDetail>> GetBerthAttributeDetails(object value, bool value2, CancellationToken cancellationToken)
        {
            // value is an object and value2 a bool; they fill {0} and {1} in that order under the
            // literal keys value and value2.
            return this.Get<List<BerthAttributeDetail>>("api/v1/CrewingAPI/GetBerthAttributeDetails?value={0}&value2={1}", cancellationToken, QueryString.Value(value), QueryString.Value(value2));
        }

        public Task<OptimiserConfiguration> GetBerthListForRunOptimiser(object entity, CancellationToken cancellationToken)
        {
            // An untyped body comes back as an OptimiserConfiguration, the same type
            // RunPlanningOptimisation takes, so the result can be handed on to that call.
            return this.PostAsJSon<OptimiserConfiguration, object>("api/v1/CrewingAPI/GetBerthListForRunOptimiser", entity, cancellationToken);
        }

        public Task<List<BerthSummaryDetail>> GetBerthSummaryDetails(string vesselId, object value, CancellationToken cancellationToken)
        {
            // vesselId fills {0} and the untyped value fills {1}.
            return this.Get<List<BerthSummaryDetail>>("api/v1/CrewingAPI/GetBerthSummaryDetails?vesselId={0}&value={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(value));
        }

        public Task<List<CBADocDetails>> GetCBADocsByFkID(string contractId, object value, CancellationToken cancellationToken)
        {
            // contractId fills {0} and the untyped value fills {1}; the documents come back as a
            // list.
            return this.Get<List<CBADocDetails>>("api/v1/CrewingAPI/GetCBADocsByFkID?contractId={0}&value={1}", cancellationToken, QueryString.Value(contractId), QueryString.Value(value));
        }

        public Task<List<CrewCRMemoDetails>> GetCRMemoDetailsByServiceId(object serviceId, CancellationToken cancellationToken)
        {
            // serviceId is typed object and is passed through QueryString.Value into {0}.
            return this.Get<List<CrewCRMemoDetails>>("api/v1/CrewingAPI/GetCRMemoDetailsByServiceId?serviceId={0}", cancellationToken, QueryString.Value(serviceId));
        }

        public Task<List<CrewPoolSummary>> GetCellDetailsByVesselId(object vesselId, CancellationToken cancellationToken)
        {
            // vesselId is typed object here, while other vessel id parameters in this class are
            // strings; QueryString.Value is called with either.
            return this.Get<List<CrewPoolSummary>>("api/v1/CrewingAPI/GetCellDetailsByVesselId?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<CrewPoolDetails>> GetCellMaintainerDetailsByType(List<CrewPoolType> items, object value, CancellationToken cancellationToken)
        {
            // The full form: value is formatted into the route with string.Format, and the pool
            // type list is the body. The shorter overload below calls this one with value set to
            // null.
            return this.PostAsJSon<List<CrewPoolDetails>, List<CrewPoolType>>(string.Format("api/v1/CrewingAPI/GetCellMaintainerDetailsByType?value={0}", QueryString.Value(value)), items, cancellationToken);
        }

        public Task<List<CrewPoolDetails>> GetCellMaintainerDetailsByType(List<CrewPoolType> items, CancellationToken cancellationToken)
        {
            // Forwards default(object), which is null, as value, so the query then holds whatever
            // QueryString.Value produces for null.
            return this.GetCellMaintainerDetailsByType(items, default(object), cancellationToken);
        }

        public Task<CrewCentralisedRequestMemoDetails> GetCentralisedRequestDetailsById(string fkMatchId, CancellationToken cancellationToken)
        {
            // fkMatchId fills {0}, and the memo details come back as one object.
            return this.Get<CrewCentralisedRequestMemoDetails>("api/v1/CrewingAPI/GetCentralisedRequestDetailsById?fkMatchId={0}", cancellationToken, QueryString.Value(fkMatchId));
        }

        public Task<List<CMPClientDetail>> GetClientDetailByCompanyId(List<string> items, CancellationToken cancellationToken)
        {
            // The body is a list of id strings, so clients for several companies are fetched in
            // one call.
            return this.PostAsJSon<List<CMPClientDetail>, List<string>>("api/v1/CrewingAPI/GetClientDetailByCompanyId", items, cancellationToken);
        }

        public Task<CrewCombineExpTemplateResponse> GetCombineExpTemplateDetails(string templateId, CancellationToken cancellationToken)
        {
            // templateId fills {0} and returns the template details as one response object.
            return this.Get<CrewCombineExpTemplateResponse>("api/v1/CrewingAPI/GetCombineExpTemplateDetails?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<List<ContractFormField>> GetContractFormFields(string searchText, CancellationToken cancellationToken)
        {
            // searchText goes into the query through QueryString.Value; an empty string still
            // produces a call with the key present.
            return this.Get<List<ContractFormField>>("api/v1/CrewingAPI/GetContractFormFields?searchText={0}", cancellationToken, QueryString.Value(searchText));
        }

        public Task<CrewContractTemplateMain> GetContractTemplateDetailsById(string templateId, CancellationToken cancellationToken)
        {
            // Returns CrewContractTemplateMain for one template id taken from the query string.
            return this.Get<CrewContractTemplateMain>("api/v1/CrewingAPI/GetContractTemplateDetailsById?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<List<CovidVaccineDetail>> GetCovidVaccineDetails(string crewId, CancellationToken cancellationToken)
        {
            // Returns CovidVaccineDetail rows, the same type SaveCovidVaccineDetail takes as its
            // body.
            return this.Get<List<CovidVaccineDetail>>("api/v1/CrewingAPI/GetCovidVaccineDetails?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<PagedResponse<List<Lookup>>> GetCrewAllotmentBanksPaged(CorePagedRequest<BankSearchRequest> request, CancellationToken cancellationToken)
        {
            // The bank search filter is paged, and Lookup rows come back inside PagedResponse.
            return this.PostAsJSon<PagedResponse<List<Lookup>>, CorePagedRequest<BankSearchRequest>>("api/v1/CrewingAPI/GetCrewAllotmentBanksPaged", request, cancellationToken);
        }

        public Task<List<CrewAppraisalMissingDetail>> GetCrewAppraisalDetailsByMobilisation(object identifier, CrewAppraisalMissingType summaryType, CancellationToken cancellationToken)
        {
            // identifier is an object filling {0}, and summaryType is an enum filling {1}.
            return this.Get<List<CrewAppraisalMissingDetail>>("api/v1/CrewingAPI/GetCrewAppraisalDetailsByMobilisation?identifier={0}&summaryType={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(summaryType));
        }

        public Task<List<CrewAppraisalQuestionDetails>> GetCrewAppraisalQuestionsByRnk(string rankId, CancellationToken cancellationToken)
        {
            // rankId is the only query value, and the appraisal questions come back as a list.
            return this.Get<List<CrewAppraisalQuestionDetails>>("api/v1/CrewingAPI/GetCrewAppraisalQuestionsByRnk?rankId={0}", cancellationToken, QueryString.Value(rankId));
        }

        public Task<CrewAppraisalsCount> GetCrewAppraisalsCountByMobillisation(object identifier, CancellationToken cancellationToken)
        {
            // identifier is typed object, and the counts come back in one CrewAppraisalsCount
            // object.
            return this.Get<CrewAppraisalsCount>("api/v1/CrewingAPI/GetCrewAppraisalsCountByMobillisation?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<CrewApprovalMemoDetail>> GetCrewApprovalMemoDetails(CrewApprovalMemoRequest memoRequest, CancellationToken cancellationToken)
        {
            // The memo request is the body, and the matching memos come back as a list.
            return this.PostAsJSon<List<CrewApprovalMemoDetail>, CrewApprovalMemoRequest>("api/v1/CrewingAPI/GetCrewApprovalMemoDetails", memoRequest, cancellationToken);
        }

        public Task<decimal> GetCrewBalanceLeave(string crewId, CancellationToken cancellationToken)
        {
            // The leave balance comes back as a bare decimal with no wrapper.
            return this.Get<decimal>("api/v1/CrewingAPI/GetCrewBalanceLeave?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<List<Lookup>> GetCrewBerthTypes(CancellationToken cancellationToken)
        {
            // A parameterless lookup; the route has no query string.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewBerthTypes", cancellationToken);
        }

        public Task<List<CrewBudgetActualAccountSummary>> GetCrewBudgetActualAccountSummary(string selectedVesselId, int selectedYear, CancellationToken cancellationToken)
        {
            // selectedVesselId fills {0} and the int selectedYear fills {1}.
            return this.Get<List<CrewBudgetActualAccountSummary>>("api/v1/CrewingAPI/GetCrewBudgetActualAccountSummary?selectedVesselId={0}&selectedYear={1}", cancellationToken, QueryString.Value(selectedVesselId), QueryString.Value(selectedYear));
        }

        public Task<CrewChecklistSummaryResponse> GetCrewChecklistSummary(CrewChecklistSummaryRequest crewChecklistSummaryRequest, CancellationToken cancellationToken)
        {
            // Returns a single summary object for the checklist request sent as the body.
            return this.PostAsJSon<CrewChecklistSummaryResponse, CrewChecklistSummaryRequest>("api/v1/CrewingAPI/GetCrewChecklistSummary", crewChecklistSummaryRequest, cancellationToken);
        }

        public Task<PagedResponse<List<CrewChecklistSummaryDetail>>> GetCrewChecklistSummaryDetails(CorePagedRequest<CrewChecklistSummaryRequest> request, CancellationToken cancellationToken)
        {
            // Takes the same filter type as GetCrewChecklistSummary, but wrapped for paging, and
            // returns detail rows instead of the summary object.
            return this.PostAsJSon<PagedResponse<List<CrewChecklistSummaryDetail>>, CorePagedRequest<CrewChecklistSummaryRequest>>("api/v1/CrewingAPI/GetCrewChecklistSummaryDetails", request, cancellationToken);
        }

        public Task<List<CrewCloudDocumentForLineupDetail>> GetCrewCloudDocumentDetailForLineup(GetCrewCloudDocumentDetailForLineupRequest request, CancellationToken cancellationToken)
        {
            // Returns CrewCloudDocumentForLineupDetail rows, the type
            // SaveCrewCloudDocumentDetailForLineup takes.
            return this.PostAsJSon<List<CrewCloudDocumentForLineupDetail>, GetCrewCloudDocumentDetailForLineupRequest>("api/v1/CrewingAPI/GetCrewCloudDocumentDetailForLineup", request, cancellationToken);
        }

        public Task<List<ComplianceCoverageDocumentResponse>> GetCrewComplianceCoverageDocument(string documentId, CancellationToken cancellationToken)
        {
            // The coverage and equivalence reads take the same documentId and differ only in route
            // and result type.
            return this.Get<List<ComplianceCoverageDocumentResponse>>("api/v1/CrewingAPI/GetCrewComplianceCoverageDocument?documentId={0}", cancellationToken, QueryString.Value(documentId));
        }

        public Task<List<ComplianceEquivalenceDocumentResponse>> GetCrewComplianceEquivalenceDocument(string documentId, CancellationToken cancellationToken)
        {
            // documentId fills {0}, just as in the coverage read.
            return this.Get<List<ComplianceEquivalenceDocumentResponse>>("api/v1/CrewingAPI/GetCrewComplianceEquivalenceDocument?documentId={0}", cancellationToken, QueryString.Value(documentId));
        }

        public Task<List<Lookup>> GetCrewContractTemplates(object request, CancellationToken cancellationToken)
        {
            // The untyped request body returns contract templates as Lookup items.
            return this.PostAsJSon<List<Lookup>, object>("api/v1/CrewingAPI/GetCrewContractTemplates", request, cancellationToken);
        }

        public Task<CrewDebriefingSummary> GetCrewDebriefingSummaryByCplId(object identifier, CancellationToken cancellationToken)
        {
            // identifier is typed object and fills {0}; the summary comes back as one object.
            return this.Get<CrewDebriefingSummary>("api/v1/CrewingAPI/GetCrewDebriefingSummaryByCplId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<PagedResponse<List<CMPCrewDetail>>> GetCrewDetailForCMPDashboard(CorePagedRequest<CMPDashboardRequest> request, CancellationToken cancellationToken)
        {
            // The dashboard filter is wrapped for paging, and the crew rows come back in
            // PagedResponse.
            return this.PostAsJSon<PagedResponse<List<CMPCrewDetail>>, CorePagedRequest<CMPDashboardRequest>>("api/v1/CrewingAPI/GetCrewDetailForCMPDashboard", request, cancellationToken);
        }

        public Task<PagedResponse<List<CrewSearchResult>>> GetCrewDetailsPaged(CorePagedRequest<GetCrewDetailsPagedRequest> request, CancellationToken cancellationToken)
        {
            // The search request is paged and yields CrewSearchResult rows, the same row type as
            // the vessel and planning searches.
            return this.PostAsJSon<PagedResponse<List<CrewSearchResult>>, CorePagedRequest<GetCrewDetailsPagedRequest>>("api/v1/CrewingAPI/GetCrewDetailsPaged", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewDocTypeGroupDetails(bool value, CancellationToken cancellationToken)
        {
            // The bool fills {0} under the literal key value.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewDocTypeGroupDetails?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<CrewScannedGroup>> GetCrewDocumentScannedGroups(object value, CancellationToken cancellationToken)
        {
            // The untyped value fills {0}, and the scanned groups come back as a list.
            return this.Get<List<CrewScannedGroup>>("api/v1/CrewingAPI/GetCrewDocumentScannedGroups?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<CrewEmploymentTypeDetail>> GetCrewEmploymentTypeDetail(CrewEmploymentTypeDetailRequest request, CancellationToken cancellationToken)
        {
            // Employment type details are read with a request body.
            return this.PostAsJSon<List<CrewEmploymentTypeDetail>, CrewEmploymentTypeDetailRequest>("api/v1/CrewingAPI/GetCrewEmploymentTypeDetail", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewExpMatrixTypeLookups(CancellationToken cancellationToken)
        {
            // One of two parameterless experience lookups, along with the type lookup below; they
            // differ only in route.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewExpMatrixTypeLookups", cancellationToken);
        }

        public Task<List<Lookup>> GetCrewExpTypeLookups(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewExpTypeLookups", cancellationToken);
        }

        public Task<List<CrewExperienceDetail>> GetCrewExperience(GetCrewExperienceRequest request, CancellationToken cancellationToken)
        {
            // The two experience reads use different request and result types; this one returns
            // CrewExperienceDetail rows.
            return this.PostAsJSon<List<CrewExperienceDetail>, GetCrewExperienceRequest>("api/v1/CrewingAPI/GetCrewExperience", request, cancellationToken);
        }

        public Task<List<CrewExperienceResponse>> GetCrewExperienceDetails(FetchCrewExperiencesRequest request, CancellationToken cancellationToken)
        {
            // Returns CrewExperienceResponse rows for a FetchCrewExperiencesRequest body.
            return this.PostAsJSon<List<CrewExperienceResponse>, FetchCrewExperiencesRequest>("api/v1/CrewingAPI/GetCrewExperienceDetails", request, cancellationToken);
        }

        public Task<CrewAvailabilityNotificationMain> GetCrewFirstAvailability(string crewId, CancellationToken cancellationToken)
        {
            // Returns the same CrewAvailabilityNotificationMain type that SaveCrewAvailability
            // sends, so a fetched value has the shape the save expects.
            return this.Get<CrewAvailabilityNotificationMain>("api/v1/CrewingAPI/GetCrewFirstAvailability?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<List<TorvalixCrewHazardAnswerSummary>> GetCrewHazardAnswerSummaryByHazardId(string hazardDetailId, CancellationToken cancellationToken)
        {
            // hazardDetailId fills {0}, and the answer summaries come back as a list.
            return this.Get<List<TorvalixCrewHazardAnswerSummary>>("api/v1/CrewingAPI/GetCrewHazardAnswerSummaryByHazardId?hazardDetailId={0}", cancellationToken, QueryString.Value(hazardDetailId));
        }

        public Task<ShipSureDocumentDownloadResponse> GetCrewImage(ShipSureDocumentDownloadRequest request, CancellationToken cancellationToken)
        {
            // The image is read through PostAsJSon with a download request body and returns a
            // download response object.
            return this.PostAsJSon<ShipSureDocumentDownloadResponse, ShipSureDocumentDownloadRequest>("api/v1/CrewingAPI/GetCrewImage", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewLOIRejectReason(CancellationToken cancellationToken)
        {
            // A parameterless lookup of reject reasons returned as Lookup items.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewLOIRejectReason", cancellationToken);
        }

        public Task<List<string>> GetCrewListDetailsForExportToKronos(CrewListRequest request, CancellationToken cancellationToken)
        {
            // The result is a list of strings, not typed rows.
            return this.PostAsJSon<List<string>, CrewListRequest>("api/v1/CrewingAPI/GetCrewListDetailsForExportToKronos", request, cancellationToken);
        }

        public Task<List<CrewListDetail>> GetCrewListVacancy(string vesselId, CancellationToken cancellationToken)
        {
            // vesselId fills {0}, and the crew list rows come back as CrewListDetail, the type
            // UpdateCrewServiceDetail takes.
            return this.Get<List<CrewListDetail>>("api/v1/CrewingAPI/GetCrewListVacancy?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<CrewDebriefingPreview>> GetCrewMODebriefingDetailsByCplId(object identifier, object type, CancellationToken cancellationToken)
        {
            // identifier and type are both typed object and fill {0} and {1} in order.
            return this.Get<List<CrewDebriefingPreview>>("api/v1/CrewingAPI/GetCrewMODebriefingDetailsByCplId?identifier={0}&type={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(type));
        }

        public Task<List<CrewMOTrainingNeedsDetails>> GetCrewMOTrainingNeedsDetails(CrewDashboardTrainingNeedsRequest request, CancellationToken cancellationToken)
        {
            // Shares CrewDashboardTrainingNeedsRequest with GetMOTrainingNeedSummaryByPool: this
            // call returns detail rows, that one a summary.
            return this.PostAsJSon<List<CrewMOTrainingNeedsDetails>, CrewDashboardTrainingNeedsRequest>("api/v1/CrewingAPI/GetCrewMOTrainingNeedsDetails", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewMarlinsInterviewers(string searchText, CancellationToken cancellationToken)
        {
            // searchText fills {0}, and interviewers come back as Lookup items.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewMarlinsInterviewers?searchText={0}", cancellationToken, QueryString.Value(searchText));
        }

        public Task<List<CrewPlanningPreview>> GetCrewNextVesselDetails(CrewNextAssignmentRequest request, CancellationToken cancellationToken)
        {
            // Returns CrewPlanningPreview rows, the same type as CheckCrewPlanningOverlap and
            // GetPlanningDetailsByCrewId.
            return this.PostAsJSon<List<CrewPlanningPreview>, CrewNextAssignmentRequest>("api/v1/CrewingAPI/GetCrewNextVesselDetails", request, cancellationToken);
        }

        public Task<List<CrewReviewerDetail>> GetCrewObjectiveReviewerList(GetCrewObjectiveReviewerListRequest request, CancellationToken cancellationToken)
        {
            // The reviewer request goes as the body and yields reviewer rows.
            return this.PostAsJSon<List<CrewReviewerDetail>, GetCrewObjectiveReviewerListRequest>("api/v1/CrewingAPI/GetCrewObjectiveReviewerList", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewOfficesByType(CrewOfficeSearchRequest data, CancellationToken cancellationToken)
        {
            // The parameter named data is the body; it is the same CrewOfficeSearchRequest that
            // GetGlobalSiteOffices takes.
            return this.PostAsJSon<List<Lookup>, CrewOfficeSearchRequest>("api/v1/CrewingAPI/GetCrewOfficesByType", data, cancellationToken);
        }

        public Task<List<CrewOptimiserRequestLog>> GetCrewOptimiserRequestLogs(string requestId, CancellationToken cancellationToken)
        {
            // requestId fills {0}; the log entries come back as a list.
            return this.Get<List<CrewOptimiserRequestLog>>("api/v1/CrewingAPI/GetCrewOptimiserRequestLogs?requestId={0}", cancellationToken, QueryString.Value(requestId));
        }

        public Task<List<CrewOptimiserResultPlanningCellSummary>> GetCrewOptimiserResultPlanningCellSummary(string requestId, CancellationToken cancellationToken)
        {
            // Uses the same requestId as the log read but returns per-cell result summaries.
            return this.Get<List<CrewOptimiserResultPlanningCellSummary>>("api/v1/CrewingAPI/GetCrewOptimiserResultPlanningCellSummary?requestId={0}", cancellationToken, QueryString.Value(requestId));
        }

        public Task<IEnumerable<CrewPaymentsCardDetails>> GetCrewPaymentsCardDetails(string crewId, CancellationToken cancellationToken)
        {
            // Returns IEnumerable, like GetAvailablePayrollsById; its element type is what
            // SaveCrewPaymentCardDetails takes.
            return this.Get<IEnumerable<CrewPaymentsCardDetails>>("api/v1/CrewingAPI/GetCrewPaymentsCardDetails?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<CrewPersonalLeaveDetailsCount> GetCrewPersonalLeavesDetailCount(string crewId, CancellationToken cancellationToken)
        {
            // crewId fills {0}, and the counts come back in one object.
            return this.Get<CrewPersonalLeaveDetailsCount>("api/v1/CrewingAPI/GetCrewPersonalLeavesDetailCount?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<PagedResponse<List<CrewPersonalLeavesDetails>>> GetCrewPersonalLeavesDetailsPaged(CorePagedRequest<CrewPersonalLeavesDetailRequest> request, CancellationToken cancellationToken)
        {
            // The leave filter is paged, and the leave rows come back inside PagedResponse.
            return this.PostAsJSon<PagedResponse<List<CrewPersonalLeavesDetails>>, CorePagedRequest<CrewPersonalLeavesDetailRequest>>("api/v1/CrewingAPI/GetCrewPersonalLeavesDetailsPaged", request, cancellationToken);
        }

        public Task<List<CrewPlanningPreview>> GetCrewPlanningShortDetails(GetCrewPlanningShortDetailsRequest request, CancellationToken cancellationToken)
        {
            // The request body returns CrewPlanningPreview rows.
            return this.PostAsJSon<List<CrewPlanningPreview>, GetCrewPlanningShortDetailsRequest>("api/v1/CrewingAPI/GetCrewPlanningShortDetails", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewPoolByType(CrewPoolType planningCell, bool isPlanningCellRestrict, CancellationToken cancellationToken)
        {
            // planningCell is a CrewPoolType enum filling {0}, and the isPlanningCellRestrict bool
            // fills {1}.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewPoolByType?planningCell={0}&isPlanningCellRestrict={1}", cancellationToken, QueryString.Value(planningCell), QueryString.Value(isPlanningCellRestrict));
        }

        public Task<CrewPoolDetail> GetCrewPoolDetail(string hobGroupDetailId, CancellationToken cancellationToken)
        {
            // The id passed in fills the hobGroupDetailId key, and the result is a CrewPoolDetail,
            // the type SaveCrewPoolDetail and SaveHobGroupDetails take.
            return this.Get<CrewPoolDetail>("api/v1/CrewingAPI/GetCrewPoolDetail?hobGroupDetailId={0}", cancellationToken, QueryString.Value(hobGroupDetailId));
        }

        public Task<List<Lookup>> GetCrewPoolMembersByPoolID(string identifier, CancellationToken cancellationToken)
        {
            // identifier is a string here and fills {0}; the members come back as Lookup items.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewPoolMembersByPoolID?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<CrewPoolTypeDetail>> GetCrewPoolType(CancellationToken cancellationToken)
        {
            // A parameterless read of pool types as CrewPoolTypeDetail rows.
            return this.Get<List<CrewPoolTypeDetail>>("api/v1/CrewingAPI/GetCrewPoolType", cancellationToken);
        }

        public Task<List<CrewPoolUserDetail>> GetCrewPoolUserDetailsByCplId(string crewPoolId, CancellationToken cancellationToken)
        {
            // crewPoolId fills {0}, and the user details come back as a list.
            return this.Get<List<CrewPoolUserDetail>>("api/v1/CrewingAPI/GetCrewPoolUserDetailsByCplId?crewPoolId={0}", cancellationToken, QueryString.Value(crewPoolId));
        }

        public Task<CrewPromotionDetails> GetCrewPromotionDetailsById(string fkMatchId, bool value, CancellationToken cancellationToken)
        {
            // fkMatchId fills {0}, and the bool fills {1} under the key value.
            return this.Get<CrewPromotionDetails>("api/v1/CrewingAPI/GetCrewPromotionDetailsById?fkMatchId={0}&value={1}", cancellationToken, QueryString.Value(fkMatchId), QueryString.Value(value));
        }

        public Task<List<Lookup>> GetCrewRank(CancellationToken cancellationToken)
        {
            // Parameterless; the ranks come back as Lookup items rather than the CrewRank rows of
            // the department read.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewRank", cancellationToken);
        }

        public Task<List<CrewRank>> GetCrewRankDetailsByDepartmentId(object identifier, CancellationToken cancellationToken)
        {
            // identifier is typed object; the ranks come back as CrewRank, the type SaveCrewRank
            // takes.
            return this.Get<List<CrewRank>>("api/v1/CrewingAPI/GetCrewRankDetailsByDepartmentId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<CrewRank>> GetCrewRanksByCategory(GetCrewRanksByCategoryRequest request, CancellationToken cancellationToken)
        {
            // The category request is the body and returns CrewRank rows, like the department
            // read.
            return this.PostAsJSon<List<CrewRank>, GetCrewRanksByCategoryRequest>("api/v1/CrewingAPI/GetCrewRanksByCategory", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCrewRanksForSeagull(string requiredSeagullRankId, CancellationToken cancellationToken)
        {
            // requiredSeagullRankId fills {0}, and the ranks come back as Lookup items.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetCrewRanksForSeagull?requiredSeagullRankId={0}", cancellationToken, QueryString.Value(requiredSeagullRankId));
        }

        public Task<List<string>> GetCrewRegisteredMobileUserIds(CrewRegisteredMobileUserRequest request, CancellationToken cancellationToken)
        {
            // The user ids come back as plain strings.
            return this.PostAsJSon<List<string>, CrewRegisteredMobileUserRequest>("api/v1/CrewingAPI/GetCrewRegisteredMobileUserIds", request, cancellationToken);
        }

        public Task<List<CrewAssignmentDetails>> GetCrewServiceDetailForExpense(string crewId, CancellationToken cancellationToken)
        {
            // crewId fills {0}, and the assignment details come back as a list.
            return this.Get<List<CrewAssignmentDetails>>("api/v1/CrewingAPI/GetCrewServiceDetailForExpense?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<CrewServiceOnBoard> GetCrewServiceOnboardDetail(string onSignerServiceId, CancellationToken cancellationToken)
        {
            // Returns CrewServiceOnBoard, the type SaveCrewServiceOnboardDetail takes as its body.
            return this.Get<CrewServiceOnBoard>("api/v1/CrewingAPI/GetCrewServiceOnboardDetail?onSignerServiceId={0}", cancellationToken, QueryString.Value(onSignerServiceId));
        }

        public Task<List<CrewStatusColorDetail>> GetCrewStatusColorCodes(List<string> items, CancellationToken cancellationToken)
        {
            // The body is a list of strings; one color detail list comes back for the whole batch.
            return this.PostAsJSon<List<CrewStatusColorDetail>, List<string>>("api/v1/CrewingAPI/GetCrewStatusColorCodes", items, cancellationToken);
        }

        public Task<List<CrewTravelCostDetail>> GetCrewTravelCostDetail(object identifier, CancellationToken cancellationToken)
        {
            // Returns CrewTravelCostDetail rows, the element type SaveCrewTravelCostDetails
            // accepts as a list.
            return this.Get<List<CrewTravelCostDetail>>("api/v1/CrewingAPI/GetCrewTravelCostDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<CrewVesselDetail>> GetCrewVesselDetails(CrewVesselRequest filter, CancellationToken cancellationToken)
        {
            // The filter is the body, and the vessel rows come back as a list.
            return this.PostAsJSon<List<CrewVesselDetail>, CrewVesselRequest>("api/v1/CrewingAPI/GetCrewVesselDetails", filter, cancellationToken);
        }

        public Task<PagedResponse<List<CrewWorkingList>>> GetCrewWorkingListPaged(CorePagedRequest<CrewSearchRequest> request, CancellationToken cancellationToken)
        {
            // The working list filter is paged; GetWorkingListCount gives a count from a different
            // input.
            return this.PostAsJSon<PagedResponse<List<CrewWorkingList>>, CorePagedRequest<CrewSearchRequest>>("api/v1/CrewingAPI/GetCrewWorkingListPaged", request, cancellationToken);
        }

        public Task<List<CrewingLogDetailsResponse>> GetCrewingLogDetails(CrewingLogDetailsRequest request, CancellationToken cancellationToken)
        {
            // The log request goes as the body, and the log rows come back as a list.
            return this.PostAsJSon<List<CrewingLogDetailsResponse>, CrewingLogDetailsRequest>("api/v1/CrewingAPI/GetCrewingLogDetails", request, cancellationToken);
        }

        public Task<List<CrewReqCombinedExperienceDet>> GetCrwCombinedExpDetByTemplateId(CrewMaintainerTemplateResponse request, CancellationToken cancellationToken)
        {
            // Takes a template object from GetCrwCombinedExpTemplates as the body and returns its
            // combined experience rows.
            return this.PostAsJSon<List<CrewReqCombinedExperienceDet>, CrewMaintainerTemplateResponse>("api/v1/CrewingAPI/GetCrwCombinedExpDetByTemplateId", request, cancellationToken);
        }

        public Task<List<CrewMaintainerTemplateResponse>> GetCrwCombinedExpTemplates(bool value, object value2, CancellationToken cancellationToken)
        {
            // The bool fills {0} and the untyped value2 fills {1}; the relief rules template read
            // below uses the same two keys.
            return this.Get<List<CrewMaintainerTemplateResponse>>("api/v1/CrewingAPI/GetCrwCombinedExpTemplates?value={0}&value2={1}", cancellationToken, QueryString.Value(value), QueryString.Value(value2));
        }

        public Task<List<CrewReliefRulesDetail>> GetCrwReliefRulesByTemplateId(CrewMaintainerTemplateResponse request, CancellationToken cancellationToken)
        {
            // Takes a template object as the body, like the combined experience read, and returns
            // relief rule rows.
            return this.PostAsJSon<List<CrewReliefRulesDetail>, CrewMaintainerTemplateResponse>("api/v1/CrewingAPI/GetCrwReliefRulesByTemplateId", request, cancellationToken);
        }

        public Task<List<CrewMaintainerTemplateResponse>> GetCrwReliefRulesHdrTemplates(bool value, object value2, CancellationToken cancellationToken)
        {
            // Same parameter pattern as GetCrwCombinedExpTemplates, with its own route.
            return this.Get<List<CrewMaintainerTemplateResponse>>("api/v1/CrewingAPI/GetCrwReliefRulesHdrTemplates?value={0}&value2={1}", cancellationToken, QueryString.Value(value), QueryString.Value(value2));
        }

        public Task<DepartmentLight> GetDepartmentById(string departmentId, CancellationToken cancellationToken)
        {
            // Returns DepartmentLight, the type SaveDepartment takes as its body.
            return this.Get<DepartmentLight>("api/v1/CrewingAPI/GetDepartmentById?departmentId={0}", cancellationToken, QueryString.Value(departmentId));
        }

        public Task<CrewDispensationsSummary> GetDespensationsSummaryByPoolId(object request, CancellationToken cancellationToken)
        {
            // The untyped body returns a single dispensations summary.
            return this.PostAsJSon<CrewDispensationsSummary, object>("api/v1/CrewingAPI/GetDespensationsSummaryByPoolId", request, cancellationToken);
        }

        public Task<List<CrewDocumentTypeLight>> GetDocTypeDetailsByGroupId(object identifier, CancellationToken cancellationToken)
        {
            // identifier is typed object and fills {0}; the result element type is the one
            // SaveCrewDocumentType takes.
            return this.Get<List<CrewDocumentTypeLight>>("api/v1/CrewingAPI/GetDocTypeDetailsByGroupId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<MOEmbarkDisEmbarkSummary> GetEmbarkDisEmbarkSummaryById(object identifier, CancellationToken cancellationToken)
        {
            // identifier fills {0}, and the summary comes back as one object.
            return this.Get<MOEmbarkDisEmbarkSummary>("api/v1/CrewingAPI/GetEmbarkDisEmbarkSummaryById?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<string> GetEngineCategoryByMmcId(string selectedType, CancellationToken cancellationToken)
        {
            // The answer is a bare string.
            return this.Get<string>("api/v1/CrewingAPI/GetEngineCategoryByMmcId?selectedType={0}", cancellationToken, QueryString.Value(selectedType));
        }

        public Task<List<Lookup>> GetEngineCategoryDetails(CancellationToken cancellationToken)
        {
            // A parameterless lookup of engine categories as Lookup items.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetEngineCategoryDetails", cancellationToken);
        }

        public Task<List<CrewExpectedWagesResponse>> GetExpectedWagesDetails(object request, CancellationToken cancellationToken)
        {
            // Returns CrewExpectedWagesResponse rows, the element type SaveExpectedWageDetails
            // takes.
            return this.PostAsJSon<List<CrewExpectedWagesResponse>, object>("api/v1/CrewingAPI/GetExpectedWagesDetails", request, cancellationToken);
        }

        public Task<Dictionary<string, string>> GetGlobalSettingsInKeyValuePair(List<string> items, CancellationToken cancellationToken)
        {
            // The keys go in as a list body and come back as a string-to-string dictionary, so
            // several settings are read in one call.
            return this.PostAsJSon<Dictionary<string, string>, List<string>>("api/v1/CrewingAPI/GetGlobalSettingsInKeyValuePair", items, cancellationToken);
        }

        public Task<List<CompanySearchResponse>> GetGlobalSiteOffices(CrewOfficeSearchRequest request, CancellationToken cancellationToken)
        {
            // Takes the same CrewOfficeSearchRequest as GetCrewOfficesByType but returns
            // CompanySearchResponse rows.
            return this.PostAsJSon<List<CompanySearchResponse>, CrewOfficeSearchRequest>("api/v1/CrewingAPI/GetGlobalSiteOffices", request, cancellationToken);
        }

        public Task<List<CrewPoolNationalityDetails>> GetHobGroupNationalitiesByCplId(object crewPoolId, CancellationToken cancellationToken)
        {
            // crewPoolId is typed object and fills {0}.
            return this.Get<List<CrewPoolNationalityDetails>>("api/v1/CrewingAPI/GetHobGroupNationalitiesByCplId?crewPoolId={0}", cancellationToken, QueryString.Value(crewPoolId));
        }

        public Task<HobReportDetails> GetHobGroupReportDetailsById(string hobReportId, CancellationToken cancellationToken)
        {
            // Returns HobReportDetails, the type SaveHobGroupReportDetails takes as its body.
            return this.Get<HobReportDetails>("api/v1/CrewingAPI/GetHobGroupReportDetailsById?hobReportId={0}", cancellationToken, QueryString.Value(hobReportId));
        }

        public Task<List<Lookup>> GetHobGroupReportStatusList(CancellationToken cancellationToken)
        {
            // A parameterless lookup of report statuses as Lookup items.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetHobGroupReportStatusList", cancellationToken);
        }

        public Task<List<HobReportDetails>> GetHobGroupReportsList(string hobGroupId, CancellationToken cancellationToken)
        {
            // hobGroupId fills {0}, and the reports come back as HobReportDetails rows.
            return this.Get<List<HobReportDetails>>("api/v1/CrewingAPI/GetHobGroupReportsList?hobGroupId={0}", cancellationToken, QueryString.Value(hobGroupId));
        }

        public Task<List<HobGroupReportRuleDetails>> GetHobGroupVesselMappedRules(object crewPoolId, CancellationToken cancellationToken)
        {
            // crewPoolId is typed object; the mapped rules come back as a list.
            return this.Get<List<HobGroupReportRuleDetails>>("api/v1/CrewingAPI/GetHobGroupVesselMappedRules?crewPoolId={0}", cancellationToken, QueryString.Value(crewPoolId));
        }

        public Task<HobReportMasterRuleDetails> GetHobReportMasterRuleDetailsById(string hmrId, CancellationToken cancellationToken)
        {
            // Returns one HobReportMasterRuleDetails, the type wrapped in the result of
            // SaveHobReportMasterRule.
            return this.Get<HobReportMasterRuleDetails>("api/v1/CrewingAPI/GetHobReportMasterRuleDetailsById?hmrId={0}", cancellationToken, QueryString.Value(hmrId));
        }

        public Task<List<HobReportMasterRuleDetails>> GetHobReportMasterRuleDetailsList(bool? masterRuleActiveStatus, CancellationToken cancellationToken)
        {
            // masterRuleActiveStatus is a nullable bool; the key stays in the route even when the
            // value is null, because the route text always holds masterRuleActiveStatus={0}.
            return this.Get<List<HobReportMasterRuleDetails>>("api/v1/CrewingAPI/GetHobReportMasterRuleDetailsList?masterRuleActiveStatus={0}", cancellationToken, QueryString.Value(masterRuleActiveStatus));
        }

        public Task<string> GetHobUserRolesById(string userId, CancellationToken cancellationToken)
        {
            // The roles come back as a single string.
            return this.Get<string>("api/v1/CrewingAPI/GetHobUserRolesById?userId={0}", cancellationToken, QueryString.Value(userId));
        }

        public Task<CrewLineupDetail> GetLineupDetail(string lineupId, CancellationToken cancellationToken)
        {
            // Returns CrewLineupDetail, the type SaveLineupDetail takes as its body.
            return this.Get<CrewLineupDetail>("api/v1/CrewingAPI/GetLineupDetail?lineupId={0}", cancellationToken, QueryString.Value(lineupId));
        }

        public Task<CrewLineupMemoHeaderDetail> GetLineupMemoHeaderById(string fkMatchId, CancellationToken cancellationToken)
        {
            // fkMatchId fills {0}, and the memo header comes back as one object.
            return this.Get<CrewLineupMemoHeaderDetail>("api/v1/CrewingAPI/GetLineupMemoHeaderById?fkMatchId={0}", cancellationToken, QueryString.Value(fkMatchId));
        }

        public Task<CrewCellDocActionResponse> GetMOActionDetailsByPoolId(GetMOActionDetailsByPoolIdRequest request, CancellationToken cancellationToken)
        {
            // The request body returns one action response object.
            return this.PostAsJSon<CrewCellDocActionResponse, GetMOActionDetailsByPoolIdRequest>("api/v1/CrewingAPI/GetMOActionDetailsByPoolId", request, cancellationToken);
        }

        public Task<List<MOOverdueContractDetails>> GetMOContractODDetailsByPoolId(object request, CancellationToken cancellationToken)
        {
            // The untyped body returns overdue contract rows; the summary read below takes an
            // identifier instead.
            return this.PostAsJSon<List<MOOverdueContractDetails>, object>("api/v1/CrewingAPI/GetMOContractODDetailsByPoolId", request, cancellationToken);
        }

        public Task<MOOverdueContractSummary> GetMOContractODSummaryByPoolId(object identifier, CancellationToken cancellationToken)
        {
            // identifier fills {0}, and the overdue summary comes back as one object.
            return this.Get<MOOverdueContractSummary>("api/v1/CrewingAPI/GetMOContractODSummaryByPoolId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<MOCrewPoolPlanSummary>> GetMOCrewPoolPlanSummary(object identifier, CancellationToken cancellationToken)
        {
            // identifier is typed object and fills {0}.
            return this.Get<List<MOCrewPoolPlanSummary>>("api/v1/CrewingAPI/GetMOCrewPoolPlanSummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<CrewSignOnOffCount>> GetMOCrewSignOnOffCountByCplId(object request, CancellationToken cancellationToken)
        {
            // The untyped body returns sign-on and sign-off counts as a list.
            return this.PostAsJSon<List<CrewSignOnOffCount>, object>("api/v1/CrewingAPI/GetMOCrewSignOnOffCountByCplId", request, cancellationToken);
        }

        public Task<List<MoCrewTravelDetails>> GetMOCrewTravelDetailsByCplId(object request, CancellationToken cancellationToken)
        {
            // The untyped body returns travel detail rows; GetMOTravelDetailsSummaryByCplId
            // returns the summary.
            return this.PostAsJSon<List<MoCrewTravelDetails>, object>("api/v1/CrewingAPI/GetMOCrewTravelDetailsByCplId", request, cancellationToken);
        }

        public Task<CrewMODataQualitySummary> GetMODataQualitySummary(object identifier, bool value, CancellationToken cancellationToken)
        {
            // identifier fills {0}, and the bool fills {1} under the key value.
            return this.Get<CrewMODataQualitySummary>("api/v1/CrewingAPI/GetMODataQualitySummary?identifier={0}&value={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(value));
        }

        public Task<List<MODigitalPresenceDetail>> GetMODigitalPresenceDetails(object identifier, bool fetchCrewWithMobileApp, CancellationToken cancellationToken)
        {
            // The fetchCrewWithMobileApp bool fills {1} after identifier.
            return this.Get<List<MODigitalPresenceDetail>>("api/v1/CrewingAPI/GetMODigitalPresenceDetails?identifier={0}&fetchCrewWithMobileApp={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(fetchCrewWithMobileApp));
        }

        public Task<MODigitalPresenceSummary> GetMODigitalPresenceSummary(object identifier, CancellationToken cancellationToken)
        {
            // identifier fills {0}; the detail read above adds a bool.
            return this.Get<MODigitalPresenceSummary>("api/v1/CrewingAPI/GetMODigitalPresenceSummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<CrewMoDispensationDetail>> GetMODispensationDetailsByCplId(FetchMODispensationDetails request, CancellationToken cancellationToken)
        {
            // The FetchMODispensationDetails body returns dispensation rows.
            return this.PostAsJSon<List<CrewMoDispensationDetail>, FetchMODispensationDetails>("api/v1/CrewingAPI/GetMODispensationDetailsByCplId", request, cancellationToken);
        }

        public Task<MODocVerificationSummary> GetMODocVerificationCountById(object identifier, CancellationToken cancellationToken)
        {
            // identifier fills {0}, and the counts come back in one summary object.
            return this.Get<MODocVerificationSummary>("api/v1/CrewingAPI/GetMODocVerificationCountById?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<MOEmbarkDisembarkDetail>> GetMOEmbarkingDetailsByPoolId(object request, CancellationToken cancellationToken)
        {
            // The untyped body returns MOEmbarkDisembarkDetail rows.
            return this.PostAsJSon<List<MOEmbarkDisembarkDetail>, object>("api/v1/CrewingAPI/GetMOEmbarkingDetailsByPoolId", request, cancellationToken);
        }

        public Task<List<MOEmbarkDisembarkDetail>> GetMOEmbarkingDetailsByPoolIdV2(object request, CancellationToken cancellationToken)
        {
            // Takes and returns the same types as GetMOEmbarkingDetailsByPoolId but calls the V2
            // route, so the method chosen alone decides which endpoint runs.
            return this.PostAsJSon<List<MOEmbarkDisembarkDetail>, object>("api/v1/CrewingAPI/GetMOEmbarkingDetailsByPoolIdV2", request, cancellationToken);
        }

        public Task<List<MOManningFactorSummary>> GetMOManFactorSummaryByPoolId(object identifier, CancellationToken cancellationToken)
        {
            // identifier fills {0}, and the summaries come back as a list.
            return this.Get<List<MOManningFactorSummary>>("api/v1/CrewingAPI/GetMOManFactorSummaryByPoolId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<CrewMOMissingNOKCrewDetails>> GetMOMissingCrewDataQualityDetails(object identifier, bool isActiveCrew, object value, CancellationToken cancellationToken)
        {
            // Takes the same first two query values as GetMOMissingNOKCrewDetails, adds value as
            // {2}, and returns the same row type.
            return this.Get<List<CrewMOMissingNOKCrewDetails>>("api/v1/CrewingAPI/GetMOMissingCrewDataQualityDetails?identifier={0}&isActiveCrew={1}&value={2}", cancellationToken, QueryString.Value(identifier), QueryString.Value(isActiveCrew), QueryString.Value(value));
        }

        public Task<List<CrewMOMissingNOKCrewDetails>> GetMOMissingNOKCrewDetails(object identifier, bool isActiveCrew, CancellationToken cancellationToken)
        {
            // identifier fills {0} and isActiveCrew fills {1}.
            return this.Get<List<CrewMOMissingNOKCrewDetails>>("api/v1/CrewingAPI/GetMOMissingNOKCrewDetails?identifier={0}&isActiveCrew={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(isActiveCrew));
        }

        public Task<PagedResponse<List<CrewMOOffSignerDetailResponse>>> GetMOOffsignerDetailsByPoolId(object mOOffSeignerRequest, CancellationToken cancellationToken)
        {
            // The untyped body returns off-signer rows inside PagedResponse, the only paged result
            // here not sent as a CorePagedRequest.
            return this.PostAsJSon<PagedResponse<List<CrewMOOffSignerDetailResponse>>, object>("api/v1/CrewingAPI/GetMOOffsignerDetailsByPoolId", mOOffSeignerRequest, cancellationToken);
        }

        public Task<List<MOOnshoreTypeSummary>> GetMOOnshoreTypeSummary(string identifier, CancellationToken cancellationToken)
        {
            // identifier is a string here, while the other MO summary reads take object.
            return this.Get<List<MOOnshoreTypeSummary>>("api/v1/CrewingAPI/GetMOOnshoreTypeSummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<int> GetMOPendingApprovalsAllotmentsCount(object identifier, CancellationToken cancellationToken)
        {
            // The count comes back as a bare int; the details read below uses the same identifier.
            return this.Get<int>("api/v1/CrewingAPI/GetMOPendingApprovalsAllotmentsCount?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<CrewMOPendingApprovalAllotmentResponse>> GetMOPendingApprovalsAllotmentsDetails(object identifier, CancellationToken cancellationToken)
        {
            // Same identifier as the count read, but returns the rows behind that count.
            return this.Get<List<CrewMOPendingApprovalAllotmentResponse>>("api/v1/CrewingAPI/GetMOPendingApprovalsAllotmentsDetails?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<CrewPlanningDetails>> GetMOPlanningDetailByPoolId(CrewMOPlanningDetailRequest request, CancellationToken cancellationToken)
        {
            // The planning request is the body, and the rows come back as CrewPlanningDetails.
            return this.PostAsJSon<List<CrewPlanningDetails>, CrewMOPlanningDetailRequest>("api/v1/CrewingAPI/GetMOPlanningDetailByPoolId", request, cancellationToken);
        }

        public Task<MOPlanningSummary> GetMOPlanningSummaryByCplId(object identifier, CancellationToken cancellationToken)
        {
            // Takes an object identifier and returns MOPlanningSummary;
            // GetMobilisationSummaryByCplId returns the same type from a string identifier.
            return this.Get<MOPlanningSummary>("api/v1/CrewingAPI/GetMOPlanningSummaryByCplId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<MORankCategorySummary>> GetMORankCategorySummary(object identifier, CancellationToken cancellationToken)
        {
            // identifier fills {0}, and the summaries come back as a list.
            return this.Get<List<MORankCategorySummary>>("api/v1/CrewingAPI/GetMORankCategorySummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<MOScheduledContactSummary> GetMOScheduledContactSummary(object identifier, CancellationToken cancellationToken)
        {
            // identifier fills {0}; the detail read below takes a request body instead.
            return this.Get<MOScheduledContactSummary>("api/v1/CrewingAPI/GetMOScheduledContactSummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<MOScheduledContactSummaryDetail>> GetMOScheduledContactSummaryDetail(object contactRequest, CancellationToken cancellationToken)
        {
            // The untyped contactRequest is the body.
            return this.PostAsJSon<List<MOScheduledContactSummaryDetail>, object>("api/v1/CrewingAPI/GetMOScheduledContactSummaryDetail", contactRequest, cancellationToken);
        }

        public Task<List<UserTaskDetails>> GetMOTaskDetails(object identifier, CRWMOTaskAssignmentType assignmentType, CancellationToken cancellationToken)
        {
            // assignmentType is an enum filling {1} after identifier.
            return this.Get<List<UserTaskDetails>>("api/v1/CrewingAPI/GetMOTaskDetails?identifier={0}&assignmentType={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(assignmentType));
        }

        public Task<MOTasksSummary> GetMOTasksSummary(object identifier, CancellationToken cancellationToken)
        {
            // identifier fills {0}, and the summary comes back as one object.
            return this.Get<MOTasksSummary>("api/v1/CrewingAPI/GetMOTasksSummary?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<MOTrainingNeedsSummary> GetMOTrainingNeedSummaryByPool(CrewDashboardTrainingNeedsRequest request, CancellationToken cancellationToken)
        {
            // Shares its request type with GetCrewMOTrainingNeedsDetails but returns a single
            // summary.
            return this.PostAsJSon<MOTrainingNeedsSummary, CrewDashboardTrainingNeedsRequest>("api/v1/CrewingAPI/GetMOTrainingNeedSummaryByPool", request, cancellationToken);
        }

        public Task<TravelDetailsSummary> GetMOTravelDetailsSummaryByCplId(object request, CancellationToken cancellationToken)
        {
            // The untyped body returns one TravelDetailsSummary.
            return this.PostAsJSon<TravelDetailsSummary, object>("api/v1/CrewingAPI/GetMOTravelDetailsSummaryByCplId", request, cancellationToken);
        }

        public Task<List<CrewMOVesselDetails>> GetMOVesselDetailsByPoolId(string selectedCrewPoolId, CancellationToken cancellationToken)
        {
            // selectedCrewPoolId fills {0}, and the vessel rows come back as a list.
            return this.Get<List<CrewMOVesselDetails>>("api/v1/CrewingAPI/GetMOVesselDetailsByPoolId?selectedCrewPoolId={0}", cancellationToken, QueryString.Value(selectedCrewPoolId));
        }

        public Task<List<MPDPlanningCellSearchResponse>> GetMPDPlanningCellDetails(MPDPlanningCellSearchRequest request, CancellationToken cancellationToken)
        {
            // The cell details and unplanned berth reads take the same
            // MPDPlanningCellSearchRequest body.
            return this.PostAsJSon<List<MPDPlanningCellSearchResponse>, MPDPlanningCellSearchRequest>("api/v1/CrewingAPI/GetMPDPlanningCellDetails", request, cancellationToken);
        }

        public Task<List<CRWMPDUnplannedBerthDetail>> GetMPDUnplannedBerthDetails(MPDPlanningCellSearchRequest request, CancellationToken cancellationToken)
        {
            // Same request as the cell details read, but returns unplanned berth rows.
            return this.PostAsJSon<List<CRWMPDUnplannedBerthDetail>, MPDPlanningCellSearchRequest>("api/v1/CrewingAPI/GetMPDUnplannedBerthDetails", request, cancellationToken);
        }

        public Task<List<OptResultVesselSummary>> GetMPDVesselSummaryByVesselIds(List<string> vesselIds, CancellationToken cancellationToken)
        {
            // The body is a list of vessel ids, and the result element type matches
            // GetOptResultVesselSummary.
            return this.PostAsJSon<List<OptResultVesselSummary>, List<string>>("api/v1/CrewingAPI/GetMPDVesselSummaryByVesselIds", vesselIds, cancellationToken);
        }

        public Task<List<CrewMainEngineDetail>> GetMainEngineDetails(string vesselPartDesignId, CancellationToken cancellationToken)
        {
            // vesselPartDesignId fills {0}.
            return this.Get<List<CrewMainEngineDetail>>("api/v1/CrewingAPI/GetMainEngineDetails?vesselPartDesignId={0}", cancellationToken, QueryString.Value(vesselPartDesignId));
        }

        public Task<List<MemoDetail>> GetMemoDetailsById(string fkMatchId, int memotype, CancellationToken cancellationToken)
        {
            // fkMatchId fills {0}, and the int memotype fills {1}.
            return this.Get<List<MemoDetail>>("api/v1/CrewingAPI/GetMemoDetailsById?fkMatchId={0}&memotype={1}", cancellationToken, QueryString.Value(fkMatchId), QueryString.Value(memotype));
        }

        public Task<List<Lookup>> GetMobilisationManagersByVesselId(string vesId, CancellationToken cancellationToken)
        {
            // vesId fills {0}, and the managers come back as Lookup items.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetMobilisationManagersByVesselId?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<MOPlanningSummary> GetMobilisationSummaryByCplId(string identifier, CancellationToken cancellationToken)
        {
            // Returns the same MOPlanningSummary type as GetMOPlanningSummaryByCplId, from a
            // string identifier on its own route.
            return this.Get<MOPlanningSummary>("api/v1/CrewingAPI/GetMobilisationSummaryByCplId?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<Lookup>> GetNationalities(CancellationToken cancellationToken)
        {
            // GetNationalities and GetNationality are both parameterless and return List<Lookup>
            // but call different routes.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetNationalities", cancellationToken);
        }

        public Task<List<Lookup>> GetNationality(CancellationToken cancellationToken)
        {
            // Same result type as GetNationalities; only the route text differs.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetNationality", cancellationToken);
        }

        public Task<List<GenericRiskAssessmentDetail>> GetOfficeGenericRiskAssessment(GenericRiskAssessmentRequestParameter request, CancellationToken cancellationToken)
        {
            // The risk assessment request is the body.
            return this.PostAsJSon<List<GenericRiskAssessmentDetail>, GenericRiskAssessmentRequestParameter>("api/v1/CrewingAPI/GetOfficeGenericRiskAssessment", request, cancellationToken);
        }

        public Task<List<GenericHazardsDetail>> GetOfficeHazardDetailList(object ragId, CancellationToken cancellationToken)
        {
            // ragId is typed object and fills {0}.
            return this.Get<List<GenericHazardsDetail>>("api/v1/CrewingAPI/GetOfficeHazardDetailList?ragId={0}", cancellationToken, QueryString.Value(ragId));
        }

        public Task<List<OptimiserResponseBerthDetail>> GetOptResponseByRequestId(GetCrewOptimiserResponseDetailsRequest request, CancellationToken cancellationToken)
        {
            // The optimiser response request goes as the body and returns berth detail rows.
            return this.PostAsJSon<List<OptimiserResponseBerthDetail>, GetCrewOptimiserResponseDetailsRequest>("api/v1/CrewingAPI/GetOptResponseByRequestId", request, cancellationToken);
        }

        public Task<List<OptResultCostFactorSummary>> GetOptResultCostFactorSummary(string requestId, List<string> planningCellIds, CancellationToken cancellationToken)
        {
            // requestId is formatted into the route with string.Format, and planningCellIds is the
            // body, so many cells are summarised under one request id.
            return this.PostAsJSon<List<OptResultCostFactorSummary>, List<string>>(string.Format("api/v1/CrewingAPI/GetOptResultCostFactorSummary?requestId={0}", QueryString.Value(requestId)), planningCellIds, cancellationToken);
        }

        public Task<List<OptResultVesselSummary>> GetOptResultVesselSummary(string requestId, string planningCellId, CancellationToken cancellationToken)
        {
            // requestId fills {0} and planningCellId fills {1}.
            return this.Get<List<OptResultVesselSummary>>("api/v1/CrewingAPI/GetOptResultVesselSummary?requestId={0}&planningCellId={1}", cancellationToken, QueryString.Value(requestId), QueryString.Value(planningCellId));
        }

        public Task<List<OptimiserRunPlanningCellDetail>> GetOptRunDetailByRequestId(string requestId, CancellationToken cancellationToken)
        {
            // requestId fills {0}, and the run details come back per planning cell.
            return this.Get<List<OptimiserRunPlanningCellDetail>>("api/v1/CrewingAPI/GetOptRunDetailByRequestId?requestId={0}", cancellationToken, QueryString.Value(requestId));
        }

        public Task<UnplannedBerthHierarchyItem> GetOptUnplannedBerthsHierarchy(UnplannedBerthTreeFilters tempItem, CancellationToken cancellationToken)
        {
            // The filters go as the body, and one hierarchy root item comes back.
            return this.PostAsJSon<UnplannedBerthHierarchyItem, UnplannedBerthTreeFilters>("api/v1/CrewingAPI/GetOptUnplannedBerthsHierarchy", tempItem, cancellationToken);
        }

        public Task<PagedResponse<List<OptimiserVesselDetailResponse>>> GetOptVesselDetailByCrewpoolId(CorePagedRequest<GetOptVesselDetailByCrewpoolIdRequest> searchRequest, CancellationToken cancellationToken)
        {
            // The paged request returns optimiser vessel rows.
            return this.PostAsJSon<PagedResponse<List<OptimiserVesselDetailResponse>>, CorePagedRequest<GetOptVesselDetailByCrewpoolIdRequest>>("api/v1/CrewingAPI/GetOptVesselDetailByCrewpoolId", searchRequest, cancellationToken);
        }

        public Task<List<Lookup>> GetOptimiserRequestStatus(CancellationToken cancellationToken)
        {
            // A parameterless lookup of optimiser request statuses.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetOptimiserRequestStatus", cancellationToken);
        }

        public Task<PagedResponse<List<OptimiserRunDetail>>> GetOptimiserRunDetail(CorePagedRequest<OptimiserRequestListFilter> request, CancellationToken cancellationToken)
        {
            // The run list filter is paged.
            return this.PostAsJSon<PagedResponse<List<OptimiserRunDetail>>, CorePagedRequest<OptimiserRequestListFilter>>("api/v1/CrewingAPI/GetOptimiserRunDetail", request, cancellationToken);
        }

        public Task<List<PayrollPayScaleHeader>> GetPayRollPayScaleHeaders(CrewPayScaleHeadersRequest request, CancellationToken cancellationToken)
        {
            // The request body returns PayrollPayScaleHeader rows.
            return this.PostAsJSon<List<PayrollPayScaleHeader>, CrewPayScaleHeadersRequest>("api/v1/CrewingAPI/GetPayRollPayScaleHeaders", request, cancellationToken);
        }

        public Task<PayscaleHeaderDetails> GetPayScaleHeaderDetails(string payScaleHeaderId, CancellationToken cancellationToken)
        {
            // Returns PayscaleHeaderDetails, the type SaveWagescaleHeaderAndPayItemDetails takes
            // as its body.
            return this.Get<PayscaleHeaderDetails>("api/v1/CrewingAPI/GetPayScaleHeaderDetails?payScaleHeaderId={0}", cancellationToken, QueryString.Value(payScaleHeaderId));
        }

        public Task<List<PayRollPayScaleItemDetail>> GetPayScaleItemNames(bool? value, CancellationToken cancellationToken)
        {
            // value is a nullable bool filling {0}; the overload below passes null.
            return this.Get<List<PayRollPayScaleItemDetail>>("api/v1/CrewingAPI/GetPayScaleItemNames?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<PayRollPayScaleItemDetail>> GetPayScaleItemNames(CancellationToken token)
        {
            // Forwards default(bool?), which is null, so the value key still appears in the route
            // with whatever QueryString.Value makes of null.
            return this.GetPayScaleItemNames(default(bool?), token);
        }

        public Task<PayrollContractMain> GetPayrollContractDetailById(object identifier, CancellationToken cancellationToken)
        {
            // Returns PayrollContractMain, the type SavePayrollContractDetails takes.
            return this.Get<PayrollContractMain>("api/v1/CrewingAPI/GetPayrollContractDetailById?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<Lookup>> GetPayrollContractItemNames(CancellationToken cancellationToken)
        {
            // A parameterless lookup of contract item names.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetPayrollContractItemNames", cancellationToken);
        }

        public Task<List<Lookup>> GetPayrollContracts(object all, CancellationToken cancellationToken)
        {
            // all is typed object and fills {0}.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetPayrollContracts?all={0}", cancellationToken, QueryString.Value(all));
        }

        public Task<PayrollNavigationParameters> GetPayrollNavigationParameters(string payId, CancellationToken cancellationToken)
        {
            // payId fills {0}, and one parameters object comes back.
            return this.Get<PayrollNavigationParameters>("api/v1/CrewingAPI/GetPayrollNavigationParameters?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<List<PayscaleRankEquivalentDetailsResponse>> GetPayscaleRankEquivalentDetails(object request, CancellationToken cancellationToken)
        {
            // The untyped body matches the untyped bodies of the save and copy calls for the same
            // data.
            return this.PostAsJSon<List<PayscaleRankEquivalentDetailsResponse>, object>("api/v1/CrewingAPI/GetPayscaleRankEquivalentDetails", request, cancellationToken);
        }

        public Task<PayrollPayscaleTemplateMain> GetPayscaleTemplateDetailById(object identifier, CancellationToken cancellationToken)
        {
            // Returns PayrollPayscaleTemplateMain, the type SavePayscaleTemplateDetails takes.
            return this.Get<PayrollPayscaleTemplateMain>("api/v1/CrewingAPI/GetPayscaleTemplateDetailById?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<Lookup>> GetPayscaleTemplates(object all, CancellationToken cancellationToken)
        {
            // all is typed object and fills {0}, as in GetPayrollContracts.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetPayscaleTemplates?all={0}", cancellationToken, QueryString.Value(all));
        }

        public Task<List<CrewPlanningPreview>> GetPlanningDetailsByCrewId(string crewId, CancellationToken cancellationToken)
        {
            // crewId fills {0}, and the result type matches the other planning preview reads.
            return this.Get<List<CrewPlanningPreview>>("api/v1/CrewingAPI/GetPlanningDetailsByCrewId?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<List<PortCrewChangeCostDetail>> GetPortCrewChangeCostDetails(object identifier, CancellationToken cancellationToken)
        {
            // Returns PortCrewChangeCostDetail rows, the element type
            // SavePortCrewChangeCostDetails takes.
            return this.Get<List<PortCrewChangeCostDetail>>("api/v1/CrewingAPI/GetPortCrewChangeCostDetails?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<List<Lookup>> GetRankCategory(CancellationToken cancellationToken)
        {
            // A parameterless lookup of rank categories.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetRankCategory", cancellationToken);
        }

        public Task<RecruitmentMemoHeaderDetails> GetRecruitmentRequestMemoHeaderDetails(string fkMatchId, CancellationToken cancellationToken)
        {
            // fkMatchId fills {0}, and the memo header comes back as one object.
            return this.Get<RecruitmentMemoHeaderDetails>("api/v1/CrewingAPI/GetRecruitmentRequestMemoHeaderDetails?fkMatchId={0}", cancellationToken, QueryString.Value(fkMatchId));
        }

        public Task<CrewRecruitmentTrackingDetails> GetRecruitmentTrackingDetailsById(string fkMatchId, object value, CancellationToken cancellationToken)
        {
            // fkMatchId fills {0}, and the untyped value fills {1}.
            return this.Get<CrewRecruitmentTrackingDetails>("api/v1/CrewingAPI/GetRecruitmentTrackingDetailsById?fkMatchId={0}&value={1}", cancellationToken, QueryString.Value(fkMatchId), QueryString.Value(value));
        }

        public Task<CrewReliefRuleTemplateResponse> GetReliefRuleTemplateDetails(string templateId, CancellationToken cancellationToken)
        {
            // Returns CrewReliefRuleTemplateResponse, the type SaveReliefRuleTemplateDetails
            // takes.
            return this.Get<CrewReliefRuleTemplateResponse>("api/v1/CrewingAPI/GetReliefRuleTemplateDetails?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<PagedResponse<List<CrewPoolPlanningResult>>> GetRelieverByPoolId(CorePagedRequest<CrewPoolPlanningRequest> request, CancellationToken cancellationToken)
        {
            // The pool planning request is paged.
            return this.PostAsJSon<PagedResponse<List<CrewPoolPlanningResult>>, CorePagedRequest<CrewPoolPlanningRequest>>("api/v1/CrewingAPI/GetRelieverByPoolId", request, cancellationToken);
        }

        public Task<List<ReportCrewControlResponse>> GetReportControlCrewList(ReportCrewControlSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            // The search request goes as the body.
            return this.PostAsJSon<List<ReportCrewControlResponse>, ReportCrewControlSearchRequest>("api/v1/CrewingAPI/GetReportControlCrewList", searchRequest, cancellationToken);
        }

        public Task<OptimiserRequestParameterDetails> GetRequestParametersDetailsById(string requestId, CancellationToken cancellationToken)
        {
            // requestId fills {0}, and the parameters come back in one object.
            return this.Get<OptimiserRequestParameterDetails>("api/v1/CrewingAPI/GetRequestParametersDetailsById?requestId={0}", cancellationToken, QueryString.Value(requestId));
        }

        public Task<List<CrewRecruitmentDetails>> GetRequirementCrewDetailsById(string reqId, bool value, CancellationToken cancellationToken)
        {
            // reqId fills {0}, and the bool fills {1} under the key value.
            return this.Get<List<CrewRecruitmentDetails>>("api/v1/CrewingAPI/GetRequirementCrewDetailsById?reqId={0}&value={1}", cancellationToken, QueryString.Value(reqId), QueryString.Value(value));
        }

        public Task<List<RunOptimiserDefaultValueDetail>> GetRunOptimiserDefaultValueDetails(CancellationToken cancellationToken)
        {
            // Returns the same RunOptimiserDefaultValueDetail rows that
            // SaveRunOptimiserDefaultValueDetails accepts as a list.
            return this.Get<List<RunOptimiserDefaultValueDetail>>("api/v1/CrewingAPI/GetRunOptimiserDefaultValueDetails", cancellationToken);
        }

        public Task<PagedResponse<List<CrewSalaryTransferLetterDetail>>> GetSalaryTransferLetters(CorePagedRequest<SalaryTransferLatterRequest> request, CancellationToken cancellationToken)
        {
            // The letter filter is paged, and the rows come back as
            // CrewSalaryTransferLetterDetail, the type the letter save takes.
            return this.PostAsJSon<PagedResponse<List<CrewSalaryTransferLetterDetail>>, CorePagedRequest<SalaryTransferLatterRequest>>("api/v1/CrewingAPI/GetSalaryTransferLetters", request, cancellationToken);
        }

        public Task<List<SeniorityBandingDetails>> GetSeniorityBandingsDetails(object request, CancellationToken cancellationToken)
        {
            // The untyped body matches the untyped body of SaveSeniorityBandingDetails.
            return this.PostAsJSon<List<SeniorityBandingDetails>, object>("api/v1/CrewingAPI/GetSeniorityBandingsDetails", request, cancellationToken);
        }

        public Task<List<Lookup>> GetServiceContractType(bool value, CancellationToken cancellationToken)
        {
            // The bool fills {0} under the key value.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetServiceContractType?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<PayScaleItemResponse>> GetStaticPayscales(CancellationToken cancellationToken)
        {
            // A parameterless read of static payscale items.
            return this.Get<List<PayScaleItemResponse>>("api/v1/CrewingAPI/GetStaticPayscales", cancellationToken);
        }

        public Task<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>> GetTMDBVesselCountEnviromentalCompliance(EnvironmentalTrainingComplianceRequest request, CancellationToken cancellationToken)
        {
            // The result type carries its full EvraTo.Framework.Dashboard.TechnicalManager.Model
            // namespace, since no using directive here imports it; the detail read below takes the
            // same request.
            return this.PostAsJSon<List<EvraTo.Framework.Dashboard.TechnicalManager.Model.BaseSummaryViewModel>, EnvironmentalTrainingComplianceRequest>("api/v1/CrewingAPI/GetTMDBVesselCountEnviromentalCompliance", request, cancellationToken);
        }

        public Task<IEnumerable<EnvironmentalTrainingComplianceDetail>> GetTMDBVesselDetailEnviromentalCompliance(EnvironmentalTrainingComplianceRequest request, CancellationToken cancellationToken)
        {
            // Same request as the count read, but returns detail rows as an IEnumerable.
            return this.PostAsJSon<IEnumerable<EnvironmentalTrainingComplianceDetail>, EnvironmentalTrainingComplianceRequest>("api/v1/CrewingAPI/GetTMDBVesselDetailEnviromentalCompliance", request, cancellationToken);
        }

        public Task<TorvalixJobDetail> GetTORVALIXJobDetailById(string jobId, CancellationToken cancellationToken)
        {
            // jobId fills {0}, and the result is the job detail type that the risk assessment save
            // takes.
            return this.Get<TorvalixJobDetail>("api/v1/CrewingAPI/GetTORVALIXJobDetailById?jobId={0}", cancellationToken, QueryString.Value(jobId));
        }

        public Task<List<RiskTypeDetail>> GetTORVALIXRiskTypeDetails(CancellationToken cancellationToken)
        {
            // A parameterless lookup of risk types.
            return this.Get<List<RiskTypeDetail>>("api/v1/CrewingAPI/GetTORVALIXRiskTypeDetails", cancellationToken);
        }

        public Task<List<TorvalixCrewDetail>> GetTORVALIXUnassignedCrewList(string lineUpId, string vesselId, CancellationToken cancellationToken)
        {
            // lineUpId fills {0} and vesselId fills {1}.
            return this.Get<List<TorvalixCrewDetail>>("api/v1/CrewingAPI/GetTORVALIXUnassignedCrewList?lineUpId={0}&vesselId={1}", cancellationToken, QueryString.Value(lineUpId), QueryString.Value(vesselId));
        }

        public Task<TORVALIXVesselManagementDetails> GetTORVALIXVesselManagementDetails(string vesselId, CancellationToken cancellationToken)
        {
            // vesselId fills {0}, and the management details come back as one object.
            return this.Get<TORVALIXVesselManagementDetails>("api/v1/CrewingAPI/GetTORVALIXVesselManagementDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<CMPTechnicalOfficeFleetDetail>> GetTechinalOfficeAndFleetDetail(bool value, CancellationToken cancellationToken)
        {
            // The bool fills {0} under the key value.
            return this.Get<List<CMPTechnicalOfficeFleetDetail>>("api/v1/CrewingAPI/GetTechinalOfficeAndFleetDetail?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<TorvalixJobApproverDetails>> GetTorvalixApplicableApproversDetails(string vesselId, string jsaJobDetailId, CancellationToken cancellationToken)
        {
            // vesselId fills {0} and jsaJobDetailId fills {1}; the approver row type is also what
            // SaveApprovedTorvalixDetail takes and returns.
            return this.Get<List<TorvalixJobApproverDetails>>("api/v1/CrewingAPI/GetTorvalixApplicableApproversDetails?vesselId={0}&jsaJobDetailId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(jsaJobDetailId));
        }

        public Task<PagedResponse<List<TorvalixJobDetailResponse>>> GetTorvalixJobDetailPaged(CorePagedRequest<TorvalixJobDetailRequest> request, CancellationToken cancellationToken)
        {
            // The job filter is paged.
            return this.PostAsJSon<PagedResponse<List<TorvalixJobDetailResponse>>, CorePagedRequest<TorvalixJobDetailRequest>>("api/v1/CrewingAPI/GetTorvalixJobDetailPaged", request, cancellationToken);
        }

        public Task<List<CrewTrainingNeedDetail>> GetTrainingNeedListByCrewId(string onSignerCrewId, CrewTrainingNeedsFilter allTrainings, CancellationToken cancellationToken)
        {
            // allTrainings is a CrewTrainingNeedsFilter value filling {1}, after onSignerCrewId in
            // {0}.
            return this.Get<List<CrewTrainingNeedDetail>>("api/v1/CrewingAPI/GetTrainingNeedListByCrewId?onSignerCrewId={0}&allTrainings={1}", cancellationToken, QueryString.Value(onSignerCrewId), QueryString.Value(allTrainings));
        }

        public Task<UserTaskAssignedServiceDetails> GetUTAssignedServiceDetails(string serviceId, CancellationToken cancellationToken)
        {
            // serviceId fills {0}.
            return this.Get<UserTaskAssignedServiceDetails>("api/v1/CrewingAPI/GetUTAssignedServiceDetails?serviceId={0}", cancellationToken, QueryString.Value(serviceId));
        }

        public Task<List<Lookup>> GetUserMappedHobGroupList(CancellationToken cancellationToken)
        {
            // Parameterless; the groups come back as Lookup items.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetUserMappedHobGroupList", cancellationToken);
        }

        public Task<UserMenuItem> GetUserVesselTreeLevel(UserMenuItem entity, CancellationToken cancellationToken)
        {
            // UserMenuItem is both the body and the result type, as HOBGroupUserMenuItem is in the
            // HOB tree call.
            return this.PostAsJSon<UserMenuItem, UserMenuItem>("api/v1/CrewingAPI/GetUserVesselTreeLevel", entity, cancellationToken);
        }

        public Task<PagedResponse<List<VesselDetails>>> GetUserVesselsLookup(CorePagedRequest<VesselSearchItem> request, CancellationToken cancellationToken)
        {
            // Takes and returns the same types as GetVesselLookupPaged but calls its own route.
            return this.PostAsJSon<PagedResponse<List<VesselDetails>>, CorePagedRequest<VesselSearchItem>>("api/v1/CrewingAPI/GetUserVesselsLookup", request, cancellationToken);
        }

        public Task<List<Lookup>> GetVesselActiveBerthRanks(string vesselId, CancellationToken cancellationToken)
        {
            // vesselId fills {0}, and the ranks come back as Lookup items.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetVesselActiveBerthRanks?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<Lookup>> GetVesselAppraisersForRank(GetVesselAppraisersForRankRequest request, CancellationToken cancellationToken)
        {
            // The request body returns appraisers as Lookup items.
            return this.PostAsJSon<List<Lookup>, GetVesselAppraisersForRankRequest>("api/v1/CrewingAPI/GetVesselAppraisersForRank", request, cancellationToken);
        }

        public Task<CrewListVesselSummary> GetVesselDetailForCrewList(string vesId, object value, CancellationToken cancellationToken)
        {
            // The full form: vesId fills {0} and the untyped value fills {1}; the shorter overload
            // below passes null as value.
            return this.Get<CrewListVesselSummary>("api/v1/CrewingAPI/GetVesselDetailForCrewList?vesId={0}&value={1}", cancellationToken, QueryString.Value(vesId), QueryString.Value(value));
        }

        public Task<CrewListVesselSummary> GetVesselDetailForCrewList(string vesId, CancellationToken cancellationToken)
        {
            // Forwards default(object), which is null, as value, so the value key is still sent.
            return this.GetVesselDetailForCrewList(vesId, default(object), cancellationToken);
        }

        public Task<List<Lookup>> GetVesselGroupsforMyGroups(object planning, object filterText, CancellationToken cancellationToken)
        {
            // planning and filterText are both typed object and fill {0} and {1} in order.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetVesselGroupsforMyGroups?planning={0}&filterText={1}", cancellationToken, QueryString.Value(planning), QueryString.Value(filterText));
        }

        public Task<PagedResponse<List<VesselDetails>>> GetVesselLookupPaged(CorePagedRequest<VesselSearchItem> request, CancellationToken cancellationToken)
        {
            // Same types as GetUserVesselsLookup, on a different route.
            return this.PostAsJSon<PagedResponse<List<VesselDetails>>, CorePagedRequest<VesselSearchItem>>("api/v1/CrewingAPI/GetVesselLookupPaged", request, cancellationToken);
        }

        public Task<List<VesselContractTemplateDetails>> GetVesselMappedContractTemplates(GetVesselMappedContractTemplatesRequest request, CancellationToken cancellationToken)
        {
            // The request body returns the vessel-mapped contract templates.
            return this.PostAsJSon<List<VesselContractTemplateDetails>, GetVesselMappedContractTemplatesRequest>("api/v1/CrewingAPI/GetVesselMappedContractTemplates", request, cancellationToken);
        }

        public Task<List<CrewPoolSummary>> GetVesselMobilisationCells(object vesselId, object value, CancellationToken cancellationToken)
        {
            // vesselId and value are both typed object and fill {0} and {1}.
            return this.Get<List<CrewPoolSummary>>("api/v1/CrewingAPI/GetVesselMobilisationCells?vesselId={0}&value={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(value));
        }

        public Task<List<VesselPartDesignDetail>> GetVesselPartDesignDetails(CancellationToken cancellationToken)
        {
            // A parameterless read of vessel part designs; one of their ids is what
            // GetMainEngineDetails takes.
            return this.Get<List<VesselPartDesignDetail>>("api/v1/CrewingAPI/GetVesselPartDesignDetails", cancellationToken);
        }

        public Task<List<Lookup>> GetVesselTypeByGenGroupType(object value, CancellationToken cancellationToken)
        {
            // The untyped value fills {0}.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetVesselTypeByGenGroupType?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<Lookup>> GetVesselWageGroupTypes(CancellationToken cancellationToken)
        {
            // One of two parameterless lookups, along with the wage agreement types below, that
            // differ only in route.
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetVesselWageGroupTypes", cancellationToken);
        }

        public Task<List<Lookup>> GetWageAgreementTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/CrewingAPI/GetWageAgreementTypes", cancellationToken);
        }

        public Task<int> GetWorkingListCount(CrewWorkingListType? selectedCrew, CancellationToken cancellationToken)
        {
            // selectedCrew is a nullable CrewWorkingListType; the selectedCrew key stays in the
            // route even when the value is null.
            return this.Get<int>("api/v1/CrewingAPI/GetWorkingListCount?selectedCrew={0}", cancellationToken, QueryString.Value(selectedCrew));
        }

        public Task<string> MarkHobGroupReportActiveInactive(MarkHobReportDetailsRequest request, CancellationToken cancellationToken)
        {
            // The request goes as the body, and the server's answer comes back as a string.
            return this.PostAsJSon<string, MarkHobReportDetailsRequest>("api/v1/CrewingAPI/MarkHobGroupReportActiveInactive", request, cancellationToken);
        }

        public Task<bool> PublishOptimiserResult(PublishOptimiserResultRequest optimiserResultRequest, CancellationToken cancellationToken)
        {
            // Same request type as CanPublishOptimiser and DiscardOptimiserResult.
            return this.PostAsJSon<bool, PublishOptimiserResultRequest>("api/v1/CrewingAPI/PublishOptimiserResult", optimiserResultRequest, cancellationToken);
        }

        public Task<bool> ReOpenedTorvalixJobDetails(ReOpenedTorvalixJobDetailsRequest request, CancellationToken cancellationToken)
        {
            // The reopen request goes as the body, and only a bool comes back.
            return this.PostAsJSon<bool, ReOpenedTorvalixJobDetailsRequest>("api/v1/CrewingAPI/ReOpenedTorvalixJobDetails", request, cancellationToken);
        }

        public Task<bool> ReleasedCrewAcknowledgement(List<string> cphIds, CancellationToken cancellationToken)
        {
            // The body is a list of id strings, so several acknowledgements go in one call.
            return this.PostAsJSon<bool, List<string>>("api/v1/CrewingAPI/ReleasedCrewAcknowledgement", cphIds, cancellationToken);
        }

        public Task<bool> RemoveCrewFromWorkingList(List<string> crewToDeleteFromWorkingList, bool flag, CancellationToken cancellationToken)
        {
            // flag is formatted into the route with string.Format, and the crew id list is the
            // body.
            return this.PostAsJSon<bool, List<string>>(string.Format("api/v1/CrewingAPI/RemoveCrewFromWorkingList?flag={0}", QueryString.Value(flag)), crewToDeleteFromWorkingList, cancellationToken);
        }

        public Task<string> RunPlanningOptimisation(OptimiserConfiguration tempResult, CancellationToken cancellationToken)
        {
            // Takes the OptimiserConfiguration that GetBerthListForRunOptimiser returns, and the
            // answer comes back as a string.
            return this.PostAsJSon<string, OptimiserConfiguration>("api/v1/CrewingAPI/RunPlanningOptimisation", tempResult, cancellationToken);
        }

        public Task<TorvalixJobApproverDetails> SaveApprovedTorvalixDetail(TorvalixJobApproverDetails torvalixJobApproverDetails, CancellationToken cancellationToken)
        {
            // The approver detail is both the body and the result type.
            return this.PostAsJSon<TorvalixJobApproverDetails, TorvalixJobApproverDetails>("api/v1/CrewingAPI/SaveApprovedTorvalixDetail", torvalixJobApproverDetails, cancellationToken);
        }

        public Task<bool> SaveCombineExpTemplateDetails(CrewCombineExpTemplateResponse entity, CancellationToken cancellationToken)
        {
            // Takes the CrewCombineExpTemplateResponse that GetCombineExpTemplateDetails returns.
            return this.PostAsJSon<bool, CrewCombineExpTemplateResponse>("api/v1/CrewingAPI/SaveCombineExpTemplateDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<CovidVaccineDetail>> SaveCovidVaccineDetail(CovidVaccineDetail entity, CancellationToken cancellationToken)
        {
            // The saved vaccine detail comes back wrapped in UpdateResponse.
            return this.PostAsJSon<UpdateResponse<CovidVaccineDetail>, CovidVaccineDetail>("api/v1/CrewingAPI/SaveCovidVaccineDetail", entity, cancellationToken);
        }

        public Task<bool> SaveCrewAddress(CrewAddressDetails entity, CancellationToken cancellationToken)
        {
            // The address entity is the body, and the only answer is a bool.
            return this.PostAsJSon<bool, CrewAddressDetails>("api/v1/CrewingAPI/SaveCrewAddress", entity, cancellationToken);
        }

        public Task<bool> SaveCrewAgentDetail(CrewAgentDetailMain entity, CancellationToken cancellationToken)
        {
            // The agent entity is the body, and the answer is a bool.
            return this.PostAsJSon<bool, CrewAgentDetailMain>("api/v1/CrewingAPI/SaveCrewAgentDetail", entity, cancellationToken);
        }

        public Task<string> SaveCrewAllotmentDetails(SaveCrewAllotmentRequest request, CancellationToken cancellationToken)
        {
            // The allotment request is the body, and a string comes back.
            return this.PostAsJSon<string, SaveCrewAllotmentRequest>("api/v1/CrewingAPI/SaveCrewAllotmentDetails", request, cancellationToken);
        }

        public Task<bool> SaveCrewApprovalMemoDetails(object memos, CancellationToken cancellationToken)
        {
            // Unlike the other Save calls, this one uses Get: memos, typed object, reaches the
            // server only as the {0} value made by QueryString.Value, with no body.
            return this.Get<bool>("api/v1/CrewingAPI/SaveCrewApprovalMemoDetails?memos={0}", cancellationToken, QueryString.Value(memos));
        }

        public Task<bool> SaveCrewAttributeValue(CrewAttributeValueMain entity, CancellationToken cancellationToken)
        {
            // The attribute value entity is the body; DeleteCrewAttributeValue removes one by id.
            return this.PostAsJSon<bool, CrewAttributeValueMain>("api/v1/CrewingAPI/SaveCrewAttributeValue", entity, cancellationToken);
        }

        public Task<bool> SaveCrewAvailability(CrewAvailabilityNotificationMain crewAvailabilityNotificationMain, CancellationToken cancellationToken)
        {
            // Takes the same type that GetCrewFirstAvailability returns.
            return this.PostAsJSon<bool, CrewAvailabilityNotificationMain>("api/v1/CrewingAPI/SaveCrewAvailability", crewAvailabilityNotificationMain, cancellationToken);
        }

        public Task<UpdateResponse<CrewCentralisedRequestDetail>> SaveCrewCentralisedRequestDetail(CrewCentralisedRequestDetail entityForSave, CancellationToken cancellationToken)
        {
            // The request detail goes as the body and comes back wrapped in UpdateResponse.
            return this.PostAsJSon<UpdateResponse<CrewCentralisedRequestDetail>, CrewCentralisedRequestDetail>("api/v1/CrewingAPI/SaveCrewCentralisedRequestDetail", entityForSave, cancellationToken);
        }

        public Task<bool> SaveCrewCloudDocumentDetailForLineup(CrewCloudDocumentForLineupDetail documentForLineupDetail, CancellationToken cancellationToken)
        {
            // Takes the same row type that GetCrewCloudDocumentDetailForLineup returns, one row
            // per call.
            return this.PostAsJSon<bool, CrewCloudDocumentForLineupDetail>("api/v1/CrewingAPI/SaveCrewCloudDocumentDetailForLineup", documentForLineupDetail, cancellationToken);
        }

        public Task<bool> SaveCrewContact(CrewContactDetailResponse entity, CancellationToken cancellationToken)
        {
            // The contact entity is the body, and the answer is a bool.
            return this.PostAsJSon<bool, CrewContactDetailResponse>("api/v1/CrewingAPI/SaveCrewContact", entity, cancellationToken);
        }

        public Task<UpdateResponse<ContractDetails>> SaveCrewContractDetails(ContractDetails crewContractDetail, bool value, CancellationToken cancellationToken)
        {
            // value is formatted into the route with string.Format, and the contract is the body;
            // the saved contract comes back in UpdateResponse.
            return this.PostAsJSon<UpdateResponse<ContractDetails>, ContractDetails>(string.Format("api/v1/CrewingAPI/SaveCrewContractDetails?value={0}", QueryString.Value(value)), crewContractDetail, cancellationToken);
        }

        public Task<UpdateResponse<CrewContractTemplateMain>> SaveCrewContractTemplateDetail(object entity, CancellationToken cancellationToken)
        {
            // The untyped body returns a CrewContractTemplateMain in UpdateResponse, the type
            // GetContractTemplateDetailsById reads.
            return this.PostAsJSon<UpdateResponse<CrewContractTemplateMain>, object>("api/v1/CrewingAPI/SaveCrewContractTemplateDetail", entity, cancellationToken);
        }

        public Task<UpdateAndNotifyResult> SaveCrewDispensationDetails(CrewDispensationDetail entity, CancellationToken cancellationToken)
        {
            // Returns UpdateAndNotifyResult rather than UpdateResponse, like SaveLineupDetail.
            return this.PostAsJSon<UpdateAndNotifyResult, CrewDispensationDetail>("api/v1/CrewingAPI/SaveCrewDispensationDetails", entity, cancellationToken);
        }

        public Task<SaveCrewDocumentResponse> SaveCrewDocument(CrewDocumentEntityResponse entity, bool? archiveExpiredDocuments, bool value, CancellationToken cancellationToken)
        {
            // Both flags are formatted into the route before the call: the nullable
            // archiveExpiredDocuments fills {0} and value fills {1}, and the document is the body.
            // A null archiveExpiredDocuments still leaves its key in the route.
            return this.PostAsJSon<SaveCrewDocumentResponse, CrewDocumentEntityResponse>(string.Format("api/v1/CrewingAPI/SaveCrewDocument?archiveExpiredDocuments={0}&value={1}", QueryString.Value(archiveExpiredDocuments), QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<CrewDocumentTypeLight>> SaveCrewDocumentType(CrewDocumentTypeLight entity, CancellationToken cancellationToken)
        {
            // The document type comes back in UpdateResponse, and it is the element type of
            // GetDocTypeDetailsByGroupId.
            return this.PostAsJSon<UpdateResponse<CrewDocumentTypeLight>, CrewDocumentTypeLight>("api/v1/CrewingAPI/SaveCrewDocumentType", entity, cancellationToken);
        }

        public Task<UpdateResponse<CrewDocumentTypeGroup>> SaveCrewDocumentTypeGroup(CrewDocumentTypeGroup entity, CancellationToken cancellationToken)
        {
            // The group entity is the body, and the saved group comes back in UpdateResponse.
            return this.PostAsJSon<UpdateResponse<CrewDocumentTypeGroup>, CrewDocumentTypeGroup>("api/v1/CrewingAPI/SaveCrewDocumentTypeGroup", entity, cancellationToken);
        }

        public Task<bool> SaveCrewFormalWarning(CrewFormalWarningMain entity, CancellationToken cancellationToken)
        {
            // The warning entity is the body; DeleteCrewFormalWarning removes one by id.
            return this.PostAsJSon<bool, CrewFormalWarningMain>("api/v1/CrewingAPI/SaveCrewFormalWarning", entity, cancellationToken);
        }

        public Task<UpdateResponse<CrewGenericAppraisalDetail>> SaveCrewGenericAppraisalDetail(CrewGenericAppraisalDetail entity, CancellationToken cancellationToken)
        {
            // The appraisal detail is both the body type and, inside UpdateResponse, the result
            // type.
            return this.PostAsJSon<UpdateResponse<CrewGenericAppraisalDetail>, CrewGenericAppraisalDetail>("api/v1/CrewingAPI/SaveCrewGenericAppraisalDetail", entity, cancellationToken);
        }

        public Task<UpdateResponse<CrewInterviewDetail>> SaveCrewInterviewDetail(CrewInterviewDetail entity, CancellationToken cancellationToken)
        {
            // The interview detail is both the body type and, inside UpdateResponse, the result
            // type.
            return this.PostAsJSon<UpdateResponse<CrewInterviewDetail>, CrewInterviewDetail>("api/v1/CrewingAPI/SaveCrewInterviewDetail", entity, cancellationToken);
        }

        public Task<List<SaveCrewServicePlannedResponse>> SaveCrewLOIDetail(List<CrewAssignmentNotificationMain> listUpdateLoiDetailsRequest, bool value, CancellationToken cancellationToken)
        {
            // value is formatted into the route, and the list is the body; the result list has one
            // response type shared with SaveCrewServicePlannedDetail.
            return this.PostAsJSon<List<SaveCrewServicePlannedResponse>, List<CrewAssignmentNotificationMain>>(string.Format("api/v1/CrewingAPI/SaveCrewLOIDetail?value={0}", QueryString.Value(value)), listUpdateLoiDetailsRequest, cancellationToken);
        }

        public Task<string> SaveCrewLineup(CrewLineupLight entity, CancellationToken cancellationToken)
        {
            // The lineup entity is the body, and a string comes back.
            return this.PostAsJSon<string, CrewLineupLight>("api/v1/CrewingAPI/SaveCrewLineup", entity, cancellationToken);
        }

        public Task<bool> SaveCrewMarlinsTestDetails(CrewDocumentMarlinsMain entity, CancellationToken cancellationToken)
        {
            // The test entity is the body; DeleteCrewMarlinsTestDetail removes one by id.
            return this.PostAsJSon<bool, CrewDocumentMarlinsMain>("api/v1/CrewingAPI/SaveCrewMarlinsTestDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<CrewMedicalHistoryMain>> SaveCrewMedicalHistoryDetail(CrewMedicalHistoryMain entity, CancellationToken cancellationToken)
        {
            // The medical history entity comes back wrapped in UpdateResponse.
            return this.PostAsJSon<UpdateResponse<CrewMedicalHistoryMain>, CrewMedicalHistoryMain>("api/v1/CrewingAPI/SaveCrewMedicalHistoryDetail", entity, cancellationToken);
        }

        public Task<bool> SaveCrewMemoDetails(List<SaveCrewMemoDetailsRequest> saveRequest, CancellationToken cancellationToken)
        {
            // The body is a list, so several memos are saved in one call.
            return this.PostAsJSon<bool, List<SaveCrewMemoDetailsRequest>>("api/v1/CrewingAPI/SaveCrewMemoDetails", saveRequest, cancellationToken);
        }

        public Task<SaveCrewPaymentCardDetailsResponse> SaveCrewPaymentCardDetails(CrewPaymentsCardDetails entity, CancellationToken cancellationToken)
        {
            // The card entity is the body, and a dedicated response type comes back.
            return this.PostAsJSon<SaveCrewPaymentCardDetailsResponse, CrewPaymentsCardDetails>("api/v1/CrewingAPI/SaveCrewPaymentCardDetails", entity, cancellationToken);
        }

        public Task<bool> SaveCrewPersonalNote(CrewPersonalNoteMain entity, CancellationToken cancellationToken)
        {
            // The note entity is the body, and the answer is a bool.
            return this.PostAsJSon<bool, CrewPersonalNoteMain>("api/v1/CrewingAPI/SaveCrewPersonalNote", entity, cancellationToken);
        }

        public Task<UpdateResponse<CrewPoolDetail>> SaveCrewPoolDetail(CrewPoolDetail portDetail, CancellationToken cancellationToken)
        {
            // Same body and result types as SaveHobGroupDetails, on a different route.
            return this.PostAsJSon<UpdateResponse<CrewPoolDetail>, CrewPoolDetail>("api/v1/CrewingAPI/SaveCrewPoolDetail", portDetail, cancellationToken);
        }

        public Task<bool> SaveCrewRank(CrewRank entity, CancellationToken cancellationToken)
        {
            // Takes a CrewRank, the row type of the department and category rank reads.
            return this.PostAsJSon<bool, CrewRank>("api/v1/CrewingAPI/SaveCrewRank", entity, cancellationToken);
        }

        public Task<bool> SaveCrewRequirement(CrewRequirementMain crewRequirementMain, bool updateReleivernotRequired, CancellationToken cancellationToken)
        {
            // updateReleivernotRequired is formatted into the route with string.Format, and the
            // requirement is the body.
            return this.PostAsJSon<bool, CrewRequirementMain>(string.Format("api/v1/CrewingAPI/SaveCrewRequirement?updateReleivernotRequired={0}", QueryString.Value(updateReleivernotRequired)), crewRequirementMain, cancellationToken);
        }

        public Task<SaveTransferLetterResponse> SaveCrewSalaryTransferLetterDetail(CrewSalaryTransferLetterDetail entity, CancellationToken cancellationToken)
        {
            // The letter detail is the body, and a dedicated response type comes back.
            return this.PostAsJSon<SaveTransferLetterResponse, CrewSalaryTransferLetterDetail>("api/v1/CrewingAPI/SaveCrewSalaryTransferLetterDetail", entity, cancellationToken);
        }

        public Task<bool> SaveCrewSeagullTest(CrewSeagullCmpTestMain entity, CancellationToken cancellationToken)
        {
            // The test entity is the body, and the answer is a bool.
            return this.PostAsJSon<bool, CrewSeagullCmpTestMain>("api/v1/CrewingAPI/SaveCrewSeagullTest", entity, cancellationToken);
        }

        public Task<UpdateResponse<string>> SaveCrewServiceDetail(CrewServiceDetailsEntity entity, CancellationToken cancellationToken)
        {
            // The service entity is the body, and a string comes back inside UpdateResponse.
            return this.PostAsJSon<UpdateResponse<string>, CrewServiceDetailsEntity>("api/v1/CrewingAPI/SaveCrewServiceDetail", entity, cancellationToken);
        }

        public Task<bool> SaveCrewServiceEvent(CrewServiceEventMain crewServiceEventMain, CancellationToken cancellationToken)
        {
            // The event entity is the body, and the answer is a bool.
            return this.PostAsJSon<bool, CrewServiceEventMain>("api/v1/CrewingAPI/SaveCrewServiceEvent", crewServiceEventMain, cancellationToken);
        }

        public Task<bool> SaveCrewServiceNotes(SaveCrewServiceNotesRequest request, CancellationToken cancellationToken)
        {
            // The notes request is the body.
            return this.PostAsJSon<bool, SaveCrewServiceNotesRequest>("api/v1/CrewingAPI/SaveCrewServiceNotes", request, cancellationToken);
        }

        public Task<bool> SaveCrewServiceOnboardDetail(CrewServiceOnBoard entity, CancellationToken cancellationToken)
        {
            // Takes the CrewServiceOnBoard type that GetCrewServiceOnboardDetail returns.
            return this.PostAsJSon<bool, CrewServiceOnBoard>("api/v1/CrewingAPI/SaveCrewServiceOnboardDetail", entity, cancellationToken);
        }

        public Task<List<SaveCrewServicePlannedResponse>> SaveCrewServicePlannedDetail(List<CrewServicePlanned> items, string recruitmentCellId, CancellationToken cancellationToken)
        {
            // recruitmentCellId is formatted into the route, and the planned list is the body;
            // CheckCrewPlanningOverlap takes one CrewServicePlanned of the same type.
            return this.PostAsJSon<List<SaveCrewServicePlannedResponse>, List<CrewServicePlanned>>(string.Format("api/v1/CrewingAPI/SaveCrewServicePlannedDetail?recruitmentCellId={0}", QueryString.Value(recruitmentCellId)), items, cancellationToken);
        }

        public Task<UpdateResponse<CrewTrainingNeedMain>> SaveCrewTrainingNeedDetail(CrewTrainingNeedMain entity, CancellationToken cancellationToken)
        {
            // The training need comes back wrapped in UpdateResponse.
            return this.PostAsJSon<UpdateResponse<CrewTrainingNeedMain>, CrewTrainingNeedMain>("api/v1/CrewingAPI/SaveCrewTrainingNeedDetail", entity, cancellationToken);
        }

        public Task<bool> SaveCrewTravelCostDetails(List<CrewTravelCostDetail> changedCrewTravelCosts, CancellationToken cancellationToken)
        {
            // Takes the rows from GetCrewTravelCostDetail, sent as one list.
            return this.PostAsJSon<bool, List<CrewTravelCostDetail>>("api/v1/CrewingAPI/SaveCrewTravelCostDetails", changedCrewTravelCosts, cancellationToken);
        }

        public Task<UpdateResponse<CrewTravelDetailResponse>> SaveCrewTravelEvent(CrewTravelEventDetail crewTravel, CancellationToken cancellationToken)
        {
            // The body type CrewTravelEventDetail differs from the CrewTravelDetailResponse
            // wrapped in the result.
            return this.PostAsJSon<UpdateResponse<CrewTravelDetailResponse>, CrewTravelEventDetail>("api/v1/CrewingAPI/SaveCrewTravelEvent", crewTravel, cancellationToken);
        }

        public Task<UpdateResponse<List<CrewReqCombinedExperienceDet>>> SaveCrwCombinedExpMaintainData(List<CrewReqCombinedExperienceDet> crewReliefRulesDetails, CancellationToken cancellationToken)
        {
            // The list of rows is both the body and, inside UpdateResponse, the result.
            return this.PostAsJSon<UpdateResponse<List<CrewReqCombinedExperienceDet>>, List<CrewReqCombinedExperienceDet>>("api/v1/CrewingAPI/SaveCrwCombinedExpMaintainData", crewReliefRulesDetails, cancellationToken);
        }

        public Task<UpdateResponse<List<CrewReliefRulesDetail>>> SaveCrwReliefRulesMaintainerData(List<CrewReliefRulesDetail> crewReliefRulesDetails, CancellationToken cancellationToken)
        {
            // Same shape as the combined experience save, for relief rule rows.
            return this.PostAsJSon<UpdateResponse<List<CrewReliefRulesDetail>>, List<CrewReliefRulesDetail>>("api/v1/CrewingAPI/SaveCrwReliefRulesMaintainerData", crewReliefRulesDetails, cancellationToken);
        }

        public Task<bool> SaveDepartment(DepartmentLight entity, CancellationToken cancellationToken)
        {
            // Takes the DepartmentLight that GetDepartmentById returns.
            return this.PostAsJSon<bool, DepartmentLight>("api/v1/CrewingAPI/SaveDepartment", entity, cancellationToken);
        }

        public Task<bool> SaveExpectedWageDetails(List<CrewExpectedWagesResponse> changedCrewExpectedWagesCost, CancellationToken cancellationToken)
        {
            // Takes the rows from GetExpectedWagesDetails as one list.
            return this.PostAsJSon<bool, List<CrewExpectedWagesResponse>>("api/v1/CrewingAPI/SaveExpectedWageDetails", changedCrewExpectedWagesCost, cancellationToken);
        }

        public Task<bool> SaveFleetDetail(SaveFleetRequest saveFleet, CancellationToken cancellationToken)
        {
            // The fleet request is the body, and the answer is a bool.
            return this.PostAsJSon<bool, SaveFleetRequest>("api/v1/CrewingAPI/SaveFleetDetail", saveFleet, cancellationToken);
        }

        public Task<UpdateResponse<CrewDetailResponse>> SaveForCrewDetail(CrewPersonalDetailsEntityResponse entity, object value, bool value2, CancellationToken cancellationToken)
        {
            // The untyped value fills {0} and the bool value2 fills {1}, both formatted into the
            // route here; the personal details entity is the body.
            return this.PostAsJSon<UpdateResponse<CrewDetailResponse>, CrewPersonalDetailsEntityResponse>(string.Format("api/v1/CrewingAPI/SaveForCrewDetail?value={0}&value2={1}", QueryString.Value(value), QueryString.Value(value2)), entity, cancellationToken);
        }

        public Task<bool> SaveForCrewNextOfKin(CrewNextOfKinDetailsResponse entity, CancellationToken cancellationToken)
        {
            // The next of kin entity is the body, and the answer is a bool.
            return this.PostAsJSon<bool, CrewNextOfKinDetailsResponse>("api/v1/CrewingAPI/SaveForCrewNextOfKin", entity, cancellationToken);
        }

        public Task<UpdateResponse<CrewForeignDetails>> SaveForeignDetails(CrewForeignDetails entity, bool value, CancellationToken cancellationToken)
        {
            // value is formatted into the route, and the foreign details entity is both the body
            // and the result inside UpdateResponse.
            return this.PostAsJSon<UpdateResponse<CrewForeignDetails>, CrewForeignDetails>(string.Format("api/v1/CrewingAPI/SaveForeignDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<CrewPoolDetail>> SaveHobGroupDetails(CrewPoolDetail crewPoolDetail, CancellationToken cancellationToken)
        {
            // Same body and result types as SaveCrewPoolDetail, on a different route.
            return this.PostAsJSon<UpdateResponse<CrewPoolDetail>, CrewPoolDetail>("api/v1/CrewingAPI/SaveHobGroupDetails", crewPoolDetail, cancellationToken);
        }

        public Task<UpdateResponse<HobReportDetails>> SaveHobGroupReportDetails(HobReportDetails hobReportDetails, CancellationToken cancellationToken)
        {
            // Takes the HobReportDetails type that GetHobGroupReportDetailsById returns.
            return this.PostAsJSon<UpdateResponse<HobReportDetails>, HobReportDetails>("api/v1/CrewingAPI/SaveHobGroupReportDetails", hobReportDetails, cancellationToken);
        }

        public Task<UpdateResponse<HobReportMasterRuleDetails>> SaveHobReportMasterRule(object entity, CancellationToken cancellationToken)
        {
            // The body is untyped, while the result is a typed HobReportMasterRuleDetails in
            // UpdateResponse.
            return this.PostAsJSon<UpdateResponse<HobReportMasterRuleDetails>, object>("api/v1/CrewingAPI/SaveHobReportMasterRule", entity, cancellationToken);
        }

        public Task<UpdateAndNotifyResult> SaveLineupDetail(CrewLineupDetail lineupData, CancellationToken cancellationToken)
        {
            // Takes the CrewLineupDetail that GetLineupDetail returns and answers with
            // UpdateAndNotifyResult.
            return this.PostAsJSon<UpdateAndNotifyResult, CrewLineupDetail>("api/v1/CrewingAPI/SaveLineupDetail", lineupData, cancellationToken);
        }

        public Task<bool> SaveMOAcceptanceDetails(SaveMOAcceptanceDetailsRequest request, CancellationToken cancellationToken)
        {
            // The acceptance request is the body.
            return this.PostAsJSon<bool, SaveMOAcceptanceDetailsRequest>("api/v1/CrewingAPI/SaveMOAcceptanceDetails", request, cancellationToken);
        }

        public Task<bool> SaveMainEngineDetails(object crewMainEngineDetails, CancellationToken cancellationToken)
        {
            // The body is untyped; GetMainEngineDetails returns typed rows for the same data.
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveMainEngineDetails", crewMainEngineDetails, cancellationToken);
        }

        public Task<UpdateResponse<PayrollContractMain>> SavePayrollContractDetails(PayrollContractMain entity, CancellationToken cancellationToken)
        {
            // Takes the PayrollContractMain that GetPayrollContractDetailById returns.
            return this.PostAsJSon<UpdateResponse<PayrollContractMain>, PayrollContractMain>("api/v1/CrewingAPI/SavePayrollContractDetails", entity, cancellationToken);
        }

        public Task<bool> SavePayscaleRankEquivalentDetails(object request, CancellationToken cancellationToken)
        {
            // Untyped body, like the read and copy calls for rank equivalents.
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SavePayscaleRankEquivalentDetails", request, cancellationToken);
        }

        public Task<bool> SavePayscaleTemplateDetails(PayrollPayscaleTemplateMain entity, CancellationToken cancellationToken)
        {
            // Takes the PayrollPayscaleTemplateMain that GetPayscaleTemplateDetailById returns.
            return this.PostAsJSon<bool, PayrollPayscaleTemplateMain>("api/v1/CrewingAPI/SavePayscaleTemplateDetails", entity, cancellationToken);
        }

        public Task<bool> SavePortCrewChangeCostDetails(List<PortCrewChangeCostDetail> changedPortCrewCosts, CancellationToken cancellationToken)
        {
            // Takes the rows from GetPortCrewChangeCostDetails as one list.
            return this.PostAsJSon<bool, List<PortCrewChangeCostDetail>>("api/v1/CrewingAPI/SavePortCrewChangeCostDetails", changedPortCrewCosts, cancellationToken);
        }

        public Task<bool> SaveReliefRuleTemplateDetails(CrewReliefRuleTemplateResponse entity, CancellationToken cancellationToken)
        {
            // Takes the CrewReliefRuleTemplateResponse that GetReliefRuleTemplateDetails returns.
            return this.PostAsJSon<bool, CrewReliefRuleTemplateResponse>("api/v1/CrewingAPI/SaveReliefRuleTemplateDetails", entity, cancellationToken);
        }

        public Task<bool> SaveRunOptimiserDefaultValueDetails(List<RunOptimiserDefaultValueDetail> defaultValueDetails, CancellationToken cancellationToken)
        {
            // Takes the rows from GetRunOptimiserDefaultValueDetails as one list.
            return this.PostAsJSon<bool, List<RunOptimiserDefaultValueDetail>>("api/v1/CrewingAPI/SaveRunOptimiserDefaultValueDetails", defaultValueDetails, cancellationToken);
        }

        public Task<bool> SaveSeniorityBandingDetails(object request, CancellationToken cancellationToken)
        {
            // Untyped body, like GetSeniorityBandingsDetails.
            return this.PostAsJSon<bool, object>("api/v1/CrewingAPI/SaveSeniorityBandingDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<TorvalixJobDetail>> SaveTORVALIXRiskAssessmentDetails(TorvalixJobDetail torvalixJobDetail, CancellationToken cancellationToken)
        {
            // The job detail is both the body type and, inside UpdateResponse, the result type.
            return this.PostAsJSon<UpdateResponse<TorvalixJobDetail>, TorvalixJobDetail>("api/v1/CrewingAPI/SaveTORVALIXRiskAssessmentDetails", torvalixJobDetail, cancellationToken);
        }

        public Task<UpdateResponse<TorvalixJobDetail>> SaveTorvalixJobDetail(object entity, CancellationToken cancellationToken)
        {
            // Untyped body, but the same wrapped result type as the risk assessment save.
            return this.PostAsJSon<UpdateResponse<TorvalixJobDetail>, object>("api/v1/CrewingAPI/SaveTorvalixJobDetail", entity, cancellationToken);
        }

        public Task<bool> SaveUTRecipientNote(UserTaskRecipientNoteDetail entity, CancellationToken cancellationToken)
        {
            // The recipient note is the body.
            return this.PostAsJSon<bool, UserTaskRecipientNoteDetail>("api/v1/CrewingAPI/SaveUTRecipientNote", entity, cancellationToken);
        }

        public Task<PayscaleHeaderResponseDetails> SaveWagescaleHeaderAndPayItemDetails(PayscaleHeaderDetails request, CancellationToken cancellationToken)
        {
            // Takes the PayscaleHeaderDetails that GetPayScaleHeaderDetails returns and answers
            // with a separate response type.
            return this.PostAsJSon<PayscaleHeaderResponseDetails, PayscaleHeaderDetails>("api/v1/CrewingAPI/SaveWagescaleHeaderAndPayItemDetails", request, cancellationToken);
        }

        public Task<PagedResponse<List<SearchAirportResponse>>> SearchAirportsPaged(CorePagedRequest<SearchAirportsInput> request, CancellationToken cancellationToken)
        {
            // The airport search is paged.
            return this.PostAsJSon<PagedResponse<List<SearchAirportResponse>>, CorePagedRequest<SearchAirportsInput>>("api/v1/CrewingAPI/SearchAirportsPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<CrewSearchResult>>> SearchCrewByVesselPaged(CorePagedRequest<CrewSearchRequest> request, CancellationToken cancellationToken)
        {
            // This paged search, like SearchCrewWithPlanningPaged, takes a CrewSearchRequest and
            // returns CrewSearchResult rows; the two differ only in route.
            return this.PostAsJSon<PagedResponse<List<CrewSearchResult>>, CorePagedRequest<CrewSearchRequest>>("api/v1/CrewingAPI/SearchCrewByVesselPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<CrewServicePlannedDetail>>> SearchCrewNANDetailsPaged(CorePagedRequest<CrewNANSearchRequest> request, CancellationToken cancellationToken)
        {
            // The NAN search is paged and returns planned service rows.
            return this.PostAsJSon<PagedResponse<List<CrewServicePlannedDetail>>, CorePagedRequest<CrewNANSearchRequest>>("api/v1/CrewingAPI/SearchCrewNANDetailsPaged", request, cancellationToken);
        }

        public Task<List<CrewPoolSummary>> SearchCrewPool(SearchCrewPoolRequest searchCrewPoolRequest, CancellationToken cancellationToken)
        {
            // The search request is the body, and the pool summaries are returned unpaged.
            return this.PostAsJSon<List<CrewPoolSummary>, SearchCrewPoolRequest>("api/v1/CrewingAPI/SearchCrewPool", searchCrewPoolRequest, cancellationToken);
        }

        public Task<PagedResponse<List<SearchCrewRankResponse>>> SearchCrewRankPaged(CorePagedRequest<SearchCrewRankRequest> request, CancellationToken cancellationToken)
        {
            // The rank search is paged.
            return this.PostAsJSon<PagedResponse<List<SearchCrewRankResponse>>, CorePagedRequest<SearchCrewRankRequest>>("api/v1/CrewingAPI/SearchCrewRankPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<CrewSearchResult>>> SearchCrewWithPlanningPaged(CorePagedRequest<CrewSearchRequest> request, CancellationToken cancellationToken)
        {
            // Same request and result types as SearchCrewByVesselPaged.
            return this.PostAsJSon<PagedResponse<List<CrewSearchResult>>, CorePagedRequest<CrewSearchRequest>>("api/v1/CrewingAPI/SearchCrewWithPlanningPaged", request, cancellationToken);
        }

        public Task<List<UserTaskDetails>> SearchUserTaskDetails(TaskSearchRequest taskSearchRequest, CancellationToken cancellationToken)
        {
            // The search request is the body, and the result row type matches GetMOTaskDetails.
            return this.PostAsJSon<List<UserTaskDetails>, TaskSearchRequest>("api/v1/CrewingAPI/SearchUserTaskDetails", taskSearchRequest, cancellationToken);
        }

        public Task<bool> SubmitTorvalixJobDetailsForApproval(SubmitTorvalixJobDetailsForApprovalRequest request, CancellationToken cancellationToken)
        {
            // The submit request is the body, and the answer is a bool.
            return this.PostAsJSon<bool, SubmitTorvalixJobDetailsForApprovalRequest>("api/v1/CrewingAPI/SubmitTorvalixJobDetailsForApproval", request, cancellationToken);
        }

        public Task<object> SyncHOBGroupReportDetails(SyncHOBGroupReportDetailsRequest request, CancellationToken cancellationToken)
        {
            // The result type is object, so callers receive whatever the base class builds for
            // that type and must inspect it themselves.
            return this.PostAsJSon<object, SyncHOBGroupReportDetailsRequest>("api/v1/CrewingAPI/SyncHOBGroupReportDetails", request, cancellationToken);
        }

        public Task<bool> UnArchiveCrewDocument(string crewDocumentId, CancellationToken cancellationToken)
        {
            // crewDocumentId fills {0} of a Get; no body is sent.
            return this.Get<bool>("api/v1/CrewingAPI/UnArchiveCrewDocument?crewDocumentId={0}", cancellationToken, QueryString.Value(crewDocumentId));
        }

        public Task<UpdateResponse<CBADocDetails>> UpdateCBADoc(CBADocDetails editAttachmentEntity, CancellationToken cancellationToken)
        {
            // The edited document is both the body type and, inside UpdateResponse, the result
            // type.
            return this.PostAsJSon<UpdateResponse<CBADocDetails>, CBADocDetails>("api/v1/CrewingAPI/UpdateCBADoc", editAttachmentEntity, cancellationToken);
        }

        public Task<bool> UpdateChecklistConfirmationDetails(UpdateChecklistItemDetail request, CancellationToken cancellationToken)
        {
            // The checklist item is the body.
            return this.PostAsJSon<bool, UpdateChecklistItemDetail>("api/v1/CrewingAPI/UpdateChecklistConfirmationDetails", request, cancellationToken);
        }

        public Task<bool> UpdateCrewMemoReadHistoryDetails(string crqId, CancellationToken cancellationToken)
        {
            // crqId fills {0} of a Get, and the bool is returned unchanged.
            return this.Get<bool>("api/v1/CrewingAPI/UpdateCrewMemoReadHistoryDetails?crqId={0}", cancellationToken, QueryString.Value(crqId));
        }

        public Task<UpdateCrewServiceDetailResponse> UpdateCrewServiceDetail(CrewListDetail serviceDetailsToSave, CancellationToken cancellationToken)
        {
            // Takes a CrewListDetail, the row type of GetCrewListVacancy, and returns a dedicated
            // response type.
            return this.PostAsJSon<UpdateCrewServiceDetailResponse, CrewListDetail>("api/v1/CrewingAPI/UpdateCrewServiceDetail", serviceDetailsToSave, cancellationToken);
        }

        public Task<bool> UpdateUserTaskDetails(UserTaskDetailMain userDetail, CancellationToken cancellationToken)
        {
            // The task detail is the body.
            return this.PostAsJSon<bool, UserTaskDetailMain>("api/v1/CrewingAPI/UpdateUserTaskDetails", userDetail, cancellationToken);
        }

        public Task<EvraTo.Framework.Common.Model.CrewCompliance.CrewComplianceResult> GetCrewComplianceDetails(string mobilisationCellId, CancellationToken cancellationToken)
        {
            // The result type carries its full EvraTo.Framework.Common.Model.CrewCompliance
            // namespace, since no using directive here imports it; mobilisationCellId fills {0}.
            return this.Get<EvraTo.Framework.Common.Model.CrewCompliance.CrewComplianceResult>("api/v1/CrewingAPI/GetCrewComplianceDetails?mobilisationCellId={0}", cancellationToken, QueryString.Value(mobilisationCellId));
        }
    }
}

/*
 * Exposes the VesselHazoccAPI routes as typed asynchronous calls. Each method forwards to the base
 * WebApiService Get or PostAsJSon and returns that task without awaiting it. Get calls pass a path
 * template with numbered placeholders plus QueryString.Value results in the same order, and the
 * base class fills them in. Some calls that change data, such as the delete, restore, map, unmap
 * and send-for-review calls, go through Get rather than PostAsJSon. Where several values must
 * travel in one payload, they are packed into an anonymous object whose member names come from the
 * parameter names. Where a post also needs query values, string.Format puts them into the route
 * first.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Marine.OfficeHazOcc;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.HazOccs;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselHazoccAPI web API at the address in appSettings["VesselHazoccService"].
    /// </summary>
    public class VesselHazoccService : WebApiService, IVesselHazoccService
    {
        /// <summary>
        /// ConfigurationManager.AppSettings yields null when the VesselHazoccService key is
        /// missing. That address, the token with requiresToken: true, and the logger all go to the
        /// base class, which performs every request.
        /// </summary>
        public VesselHazoccService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselHazoccService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// entity is typed object and posted to a fixed route; the reply is read as
        /// UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> CloseHazoccActions(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHazoccAPI/CloseHazoccActions", entity, cancellationToken);
        }

        /// <summary>
        /// Same shape as CloseHazoccActions: an untyped entity posted with no query values.
        /// </summary>
        public Task<UpdateResponse<bool>> CompleteHazOccReport(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHazoccAPI/CompleteHazOccReport", entity, cancellationToken);
        }

        /// <summary>
        /// The CopyParentReportToChild type is both the payload and the type inside the returned
        /// UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<CopyParentReportToChild>> CopyParentReportToChildReport(CopyParentReportToChild request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CopyParentReportToChild>, CopyParentReportToChild>("api/v1/VesselHazoccAPI/CopyParentReportToChildReport", request, cancellationToken);
        }

        /// <summary>
        /// This deletion uses Get, not PostAsJSon: iaeId is converted through QueryString.Value
        /// into {0}, and no payload argument is passed.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteHazoccAction(object iaeId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselHazoccAPI/DeleteHazoccAction?iaeId={0}", cancellationToken, QueryString.Value(iaeId));
        }

        /// <summary>
        /// Like DeleteHazoccAction, the identifier travels only in the query of a Get call.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteIncident(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselHazoccAPI/DeleteIncident?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// incidentId fills {0} through QueryString.Value, and the reply is read as
        /// AccidentEventDetail; SaveAccidentEventDetail posts the same type.
        /// </summary>
        public Task<AccidentEventDetail> GetAccidentEventDetails(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<AccidentEventDetail>("api/v1/VesselHazoccAPI/GetAccidentEventDetails?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// Reads the AccidentSummary that SaveAccidentSummary posts back.
        /// </summary>
        public Task<AccidentSummary> GetAccidentSummary(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<AccidentSummary>("api/v1/VesselHazoccAPI/GetAccidentSummary?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// identifier is typed object, so any value the caller passes goes through
        /// QueryString.Value into {0}.
        /// </summary>
        public Task<HazOccCrewAccidentDetail> GetCrewAccidentDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<HazOccCrewAccidentDetail>("api/v1/VesselHazoccAPI/GetCrewAccidentDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// Reads CrewDoctorsReport; the matching save also adds a value flag to its query.
        /// </summary>
        public Task<CrewDoctorsReport> GetCrewDoctorsReport(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<CrewDoctorsReport>("api/v1/VesselHazoccAPI/GetCrewDoctorsReport?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// Same object-identifier pattern as GetCrewAccidentDetail, returning CrewIllnessDetail.
        /// </summary>
        public Task<CrewIllnessDetail> GetCrewIllnessDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<CrewIllnessDetail>("api/v1/VesselHazoccAPI/GetCrewIllnessDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// Same object-identifier pattern, returning CrewTreatmentDetail.
        /// </summary>
        public Task<CrewTreatmentDetail> GetCrewTreatmentDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<CrewTreatmentDetail>("api/v1/VesselHazoccAPI/GetCrewTreatmentDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// incidentFilter and item are wrapped in an anonymous object, so the posted payload has
        /// members named after these parameters; renaming a parameter renames the member.
        /// </summary>
        public Task<List<GroupedItemSummary>> GetFilteredIncidentPreviewGroupInfo(object incidentFilter, GroupInfo item, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<GroupedItemSummary>, object>("api/v1/VesselHazoccAPI/GetFilteredIncidentPreviewGroupInfo", new { incidentFilter, item }, cancellationToken);
        }

        /// <summary>
        /// Posts the workflow request and reads the reply as a plain list of strings.
        /// </summary>
        public Task<List<string>> GetHazOccControlRights(HazOccWorkflowRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, HazOccWorkflowRequest>("api/v1/VesselHazoccAPI/GetHazOccControlRights", request, cancellationToken);
        }

        /// <summary>
        /// Two query values: identifier fills {0} and value fills {1}, in the order their
        /// QueryString.Value results are passed to Get.
        /// </summary>
        public Task<HazOccDirectCause> GetHazOccDirectCauses(object identifier, object value, CancellationToken cancellationToken)
        {
            return this.Get<HazOccDirectCause>("api/v1/VesselHazoccAPI/GetHazOccDirectCauses?identifier={0}&value={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(value));
        }

        /// <summary>
        /// Placeholder order matters: vesselId fills {0} and incidentId fills {1}, so swapping the
        /// arguments swaps the query keys' values.
        /// </summary>
        public Task<HazoccEnvironmentDetail> GetHazOccEnvironmentDetails(string vesselId, string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<HazoccEnvironmentDetail>("api/v1/VesselHazoccAPI/GetHazOccEnvironmentDetails?vesselId={0}&incidentId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(incidentId));
        }

        /// <summary>
        /// Same vesselId then incidentId placeholder order as GetHazOccEnvironmentDetails.
        /// </summary>
        public Task<HazOccInitialFinding> GetHazOccInitialFinding(string vesselId, string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<HazOccInitialFinding>("api/v1/VesselHazoccAPI/GetHazOccInitialFinding?vesselId={0}&incidentId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(incidentId));
        }

        /// <summary>
        /// Same two-placeholder pattern, returning HazOccInvestigationFinding.
        /// </summary>
        public Task<HazOccInvestigationFinding> GetHazOccInvestigationFinding(string vesselId, string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<HazOccInvestigationFinding>("api/v1/VesselHazoccAPI/GetHazOccInvestigationFinding?vesselId={0}&incidentId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(incidentId));
        }

        /// <summary>
        /// Paged call: CorePagedRequest&lt;HazoccLinkRequest&gt; in,
        /// PagedResponse&lt;List&lt;HazoccLinkResponse&gt;&gt; out.
        /// </summary>
        public Task<PagedResponse<List<HazoccLinkResponse>>> GetHazOccLinkPaged(CorePagedRequest<HazoccLinkRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HazoccLinkResponse>>, CorePagedRequest<HazoccLinkRequest>>("api/v1/VesselHazoccAPI/GetHazOccLinkPaged", request, cancellationToken);
        }

        /// <summary>
        /// The filter and the paging request are posted together as an anonymous object with
        /// members requestParameter and request, so the payload type argument is object.
        /// </summary>
        public Task<PagedResponse<List<HazOccPreviewResponse>>> GetHazOccPreviewPaged(HazOccPreviewRequest requestParameter, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HazOccPreviewResponse>>, object>("api/v1/VesselHazoccAPI/GetHazOccPreviewPaged", new { requestParameter, request }, cancellationToken);
        }

        /// <summary>
        /// Like GetHazOccDirectCauses: identifier fills {0}, value fills {1}.
        /// </summary>
        public Task<HazOccQuestionnaireResponse> GetHazOccQuestionnaires(object identifier, object value, CancellationToken cancellationToken)
        {
            return this.Get<HazOccQuestionnaireResponse>("api/v1/VesselHazoccAPI/GetHazOccQuestionnaires?identifier={0}&value={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(value));
        }

        /// <summary>
        /// The reply is deserialized as ReopenReportRequest, the type of the detail read for a
        /// report.
        /// </summary>
        public Task<ReopenReportRequest> GetHazOccReportDetail(string reportId, CancellationToken cancellationToken)
        {
            return this.Get<ReopenReportRequest>("api/v1/VesselHazoccAPI/GetHazOccReportDetail?reportId={0}", cancellationToken, QueryString.Value(reportId));
        }

        /// <summary>
        /// Packs the two requests into an anonymous object with members request and request2; those
        /// member names are what gets serialized.
        /// </summary>
        public Task<PagedResponse<List<HazOccPreviewResponse>>> GetHazOccReports(HazOccPreviewRequest request, PagedRequest request2, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HazOccPreviewResponse>>, object>("api/v1/VesselHazoccAPI/GetHazOccReports", new { request, request2 }, cancellationToken);
        }

        /// <summary>
        /// Same identifier and value placeholder pattern as the direct and questionnaire reads.
        /// </summary>
        public Task<HazOccRootCause> GetHazOccRootCauses(object identifier, object value, CancellationToken cancellationToken)
        {
            return this.Get<HazOccRootCause>("api/v1/VesselHazoccAPI/GetHazOccRootCauses?identifier={0}&value={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(value));
        }

        /// <summary>
        /// The stat codes are posted as a JSON list, and a list of Lookup comes back.
        /// </summary>
        public Task<List<Lookup>> GetHazOccStatLookup(List<HazOccStatCodes> hazOccCode, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, List<HazOccStatCodes>>("api/v1/VesselHazoccAPI/GetHazOccStatLookup", hazOccCode, cancellationToken);
        }

        /// <summary>
        /// vesselId is typed object here and still passes through QueryString.Value into {0}.
        /// </summary>
        public Task<List<HazOccStatistics>> GetHazOccStatistics(object vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<HazOccStatistics>>("api/v1/VesselHazoccAPI/GetHazOccStatistics?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// The template has no placeholders, so Get is called with only the route and the token.
        /// </summary>
        public Task<List<HazOccTypeDetailResponse>> GetHazOccTypeFilterList(CancellationToken cancellationToken)
        {
            return this.Get<List<HazOccTypeDetailResponse>>("api/v1/VesselHazoccAPI/GetHazOccTypeFilterList", cancellationToken);
        }

        /// <summary>
        /// iaeId fills {0}; the reply is one HazoccActionDetail, the type that SaveHazoccAction
        /// posts.
        /// </summary>
        public Task<HazoccActionDetail> GetHazoccActionDetailById(string iaeId, CancellationToken cancellationToken)
        {
            return this.Get<HazoccActionDetail>("api/v1/VesselHazoccAPI/GetHazoccActionDetailById?iaeId={0}", cancellationToken, QueryString.Value(iaeId));
        }

        /// <summary>
        /// Posts a HazoccActionListRequest and reads a list of HazoccActionListResponse.
        /// </summary>
        public Task<List<HazoccActionListResponse>> GetHazoccActions(HazoccActionListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HazoccActionListResponse>, HazoccActionListRequest>("api/v1/VesselHazoccAPI/GetHazoccActions", request, cancellationToken);
        }

        /// <summary>
        /// Uses the same HazOccWorkflowRequest as GetHazOccControlRights but reads a single
        /// HazOccApplicableWorkflowDetail.
        /// </summary>
        public Task<HazOccApplicableWorkflowDetail> GetHazoccApplicableWorkflowDetail(HazOccWorkflowRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HazOccApplicableWorkflowDetail, HazOccWorkflowRequest>("api/v1/VesselHazoccAPI/GetHazoccApplicableWorkflowDetail", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request and reads a list of HazoccAttributeDetail.
        /// </summary>
        public Task<List<HazoccAttributeDetail>> GetHazoccAttributeValues(HazoccAttributeDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HazoccAttributeDetail>, HazoccAttributeDetailRequest>("api/v1/VesselHazoccAPI/GetHazoccAttributeValues", request, cancellationToken);
        }

        /// <summary>
        /// The reply is a list of IncidentClassifications, the same type that
        /// GetIncidentClassificationDescription returns one of.
        /// </summary>
        public Task<List<IncidentClassifications>> GetHazoccClassifications(HazoccClassificationsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<IncidentClassifications>, HazoccClassificationsRequest>("api/v1/VesselHazoccAPI/GetHazoccClassifications", request, cancellationToken);
        }

        /// <summary>
        /// Same iaeId query key as GetHazoccActionDetailById, on its own route.
        /// </summary>
        public Task<HazoccClosureActionDetail> GetHazoccClosureActionDetail(string iaeId, CancellationToken cancellationToken)
        {
            return this.Get<HazoccClosureActionDetail>("api/v1/VesselHazoccAPI/GetHazoccClosureActionDetail?iaeId={0}", cancellationToken, QueryString.Value(iaeId));
        }

        /// <summary>
        /// Shares HazoccReportedOnJobRequest with GetLinkedHazoccReportedOnJobCount, but reads the
        /// full detail list.
        /// </summary>
        public Task<List<HazoccReportedOnJobDetails>> GetHazoccDetailsReportedOnJob(HazoccReportedOnJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HazoccReportedOnJobDetails>, HazoccReportedOnJobRequest>("api/v1/VesselHazoccAPI/GetHazoccDetailsReportedOnJob", request, cancellationToken);
        }

        /// <summary>
        /// Posts a HazOccStatLookupRequest and reads a list of HazOccLookupDetail.
        /// </summary>
        public Task<List<HazOccLookupDetail>> GetHazoccLookupDetail(HazOccStatLookupRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HazOccLookupDetail>, HazOccStatLookupRequest>("api/v1/VesselHazoccAPI/GetHazoccLookupDetail", request, cancellationToken);
        }

        /// <summary>
        /// An object identifier fills {0}, and the reply is a list of
        /// HazoccReportCompletedByUserDetail.
        /// </summary>
        public Task<List<HazoccReportCompletedByUserDetail>> GetHazoccReportCompletedByUserDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<HazoccReportCompletedByUserDetail>>("api/v1/VesselHazoccAPI/GetHazoccReportCompletedByUserDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// No placeholders; Get receives only the route and the token.
        /// </summary>
        public Task<List<HazOccReport>> GetHazoccReportTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<HazOccReport>>("api/v1/VesselHazoccAPI/GetHazoccReportTypes", cancellationToken);
        }

        /// <summary>
        /// Reads the IllnessReportSummary that SaveIllnessReportSummary posts.
        /// </summary>
        public Task<IllnessReportSummary> GetIllnessReportSummary(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<IllnessReportSummary>("api/v1/VesselHazoccAPI/GetIllnessReportSummary?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// The query key is reportId, and the reply is one Incident, the type SaveIncident posts.
        /// </summary>
        public Task<Incident> GetIncidentById(string reportId, CancellationToken cancellationToken)
        {
            return this.Get<Incident>("api/v1/VesselHazoccAPI/GetIncidentById?reportId={0}", cancellationToken, QueryString.Value(reportId));
        }

        /// <summary>
        /// The vessel id list is the payload, while date, value and value2 are formatted into {0},
        /// {1} and {2} in that order; passing the two DateTime arguments the other way round swaps
        /// them in the query.
        /// </summary>
        public Task<List<IncidentPreview>> GetIncidentByVesselIds(List<string> items, DateTime date, DateTime value, object value2, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<IncidentPreview>, List<string>>(string.Format("api/v1/VesselHazoccAPI/GetIncidentByVesselIds?date={0}&value={1}&value2={2}", QueryString.Value(date), QueryString.Value(value), QueryString.Value(value2)), items, cancellationToken);
        }

        /// <summary>
        /// classificationId fills {0}, and one IncidentClassifications is read back.
        /// </summary>
        public Task<IncidentClassifications> GetIncidentClassificationDescription(string classificationId, CancellationToken cancellationToken)
        {
            return this.Get<IncidentClassifications>("api/v1/VesselHazoccAPI/GetIncidentClassificationDescription?classificationId={0}", cancellationToken, QueryString.Value(classificationId));
        }

        /// <summary>
        /// reportTypeId fills {0}, and the reply is a list of Lookup.
        /// </summary>
        public Task<List<Lookup>> GetIncidentClassificationFiltered(string reportTypeId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentClassificationFiltered?reportTypeId={0}", cancellationToken, QueryString.Value(reportTypeId));
        }

        /// <summary>
        /// No query values; the unfiltered classification lookups are read through Get.
        /// </summary>
        public Task<List<Lookup>> GetIncidentClassificationLookups(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentClassificationLookups", cancellationToken);
        }

        /// <summary>
        /// Posts an anonymous object with members request and incidentFilter.
        /// </summary>
        public Task<PagedResponse<List<IncidentDataLight>>> GetIncidentDataLightPaged(PagedRequest request, IncidentFilter incidentFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<IncidentDataLight>>, object>("api/v1/VesselHazoccAPI/GetIncidentDataLightPaged", new { request, incidentFilter }, cancellationToken);
        }

        /// <summary>
        /// Names the DtoClasses type explicitly, so the result type does not depend on how the
        /// imported namespaces resolve the short name used in SaveIncidentDetPerAcc.
        /// </summary>
        public Task<EvraTo.Contracts.DtoClasses.IncidentDetailedPerAcc> GetIncidentDetPerAccById(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<EvraTo.Contracts.DtoClasses.IncidentDetailedPerAcc>("api/v1/VesselHazoccAPI/GetIncidentDetPerAccById?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// codeType fills {0} and identifier fills {1}.
        /// </summary>
        public Task<List<IncidentDetConditions>> GetIncidentDetailedConditions(string codeType, string identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<IncidentDetConditions>>("api/v1/VesselHazoccAPI/GetIncidentDetailedConditions?codeType={0}&identifier={1}", cancellationToken, QueryString.Value(codeType), QueryString.Value(identifier));
        }

        /// <summary>
        /// incidentId fills {0}; the reply is the IncidentEventDetail that SaveIncidentEventDetail
        /// posts.
        /// </summary>
        public Task<IncidentEventDetail> GetIncidentEventDetails(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<IncidentEventDetail>("api/v1/VesselHazoccAPI/GetIncidentEventDetails?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// Posts the typed exposure request and reads one IncidentExposureHrs.
        /// </summary>
        public Task<IncidentExposureHrs> GetIncidentExposureHrsByVessel(IncidentExposureRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IncidentExposureHrs, IncidentExposureRequest>("api/v1/VesselHazoccAPI/GetIncidentExposureHrsByVessel", request, cancellationToken);
        }

        /// <summary>
        /// An object identifier fills {0}, and the audit entries come back as a list of
        /// HazOccAuditLog.
        /// </summary>
        public Task<List<HazOccAuditLog>> GetIncidentLogs(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<HazOccAuditLog>>("api/v1/VesselHazoccAPI/GetIncidentLogs?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// The reply is read as IEnumerable rather than List, so callers should not rely on
        /// indexing.
        /// </summary>
        public Task<IEnumerable<IncidentNotification>> GetIncidentNotifications(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<IEnumerable<IncidentNotification>>("api/v1/VesselHazoccAPI/GetIncidentNotifications?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// The query key is parentReportId, and a single IncidentPreview is read back.
        /// </summary>
        public Task<IncidentPreview> GetIncidentPreviewById(string parentReportId, CancellationToken cancellationToken)
        {
            return this.Get<IncidentPreview>("api/v1/VesselHazoccAPI/GetIncidentPreviewById?parentReportId={0}", cancellationToken, QueryString.Value(parentReportId));
        }

        /// <summary>
        /// reportId fills {0}, and the child reports come back as HazoccLinkResponse items.
        /// </summary>
        public Task<List<HazoccLinkResponse>> GetIncidentPreviewsChildren(string reportId, CancellationToken cancellationToken)
        {
            return this.Get<List<HazoccLinkResponse>>("api/v1/VesselHazoccAPI/GetIncidentPreviewsChildren?reportId={0}", cancellationToken, QueryString.Value(reportId));
        }

        /// <summary>
        /// Mixes both channels: reportID (with its capital ID query key) is formatted into the
        /// route, while the filter goes in the payload.
        /// </summary>
        public Task<List<IncidentPreview>> GetIncidentPreviewsForParent(IncidentFilter hazOccFilter, string reportID, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<IncidentPreview>, IncidentFilter>(string.Format("api/v1/VesselHazoccAPI/GetIncidentPreviewsForParent?reportID={0}", QueryString.Value(reportID)), hazOccFilter, cancellationToken);
        }

        /// <summary>
        /// Posts an anonymous object with members request and filter; unlike
        /// GetIncidentDataLightPaged, the filter member here is named filter.
        /// </summary>
        public Task<PagedResponse<List<IncidentPreview>>> GetIncidentPreviewsPaged(PagedRequest request, IncidentFilter filter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<IncidentPreview>>, object>("api/v1/VesselHazoccAPI/GetIncidentPreviewsPaged", new { request, filter }, cancellationToken);
        }

        /// <summary>
        /// The reply is read directly as a string; potentialSeverity fills {0}.
        /// </summary>
        public Task<string> GetIncidentSeverityDescription(string potentialSeverity, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselHazoccAPI/GetIncidentSeverityDescription?potentialSeverity={0}", cancellationToken, QueryString.Value(potentialSeverity));
        }

        /// <summary>
        /// The bool goes through QueryString.Value into {0}; the parameterless overload below
        /// always sends false.
        /// </summary>
        public Task<List<Lookup>> GetIncidentSeverityLookups(bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentSeverityLookups?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<Lookup>> GetIncidentSeverityLookups(CancellationToken cancellationToken)
        {
            // default(bool) is false, so this overload is the same as calling the flag version
            // with false.
            return this.GetIncidentSeverityLookups(default(bool), cancellationToken);
        }

        /// <summary>
        /// value is a string key here, filled into {0}, and a list of Lookup comes back.
        /// </summary>
        public Task<List<Lookup>> GetIncidentStatCodes(string value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentStatCodes?value={0}", cancellationToken, QueryString.Value(value));
        }

        /// <summary>
        /// Reads an IncidentWitness by statementId; GetIncidentWitnessById uses the same key on a
        /// different route.
        /// </summary>
        public Task<IncidentWitness> GetIncidentStatementById(string statementId, CancellationToken cancellationToken)
        {
            return this.Get<IncidentWitness>("api/v1/VesselHazoccAPI/GetIncidentStatementById?statementId={0}", cancellationToken, QueryString.Value(statementId));
        }

        /// <summary>
        /// Returns statements as a List of IncidentWitness, while GetIncidentWitnesses returns the
        /// same type as IEnumerable.
        /// </summary>
        public Task<List<IncidentWitness>> GetIncidentStatements(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<List<IncidentWitness>>("api/v1/VesselHazoccAPI/GetIncidentStatements?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// reportTypeId fills {0}, and the reply is a list of Lookup.
        /// </summary>
        public Task<List<Lookup>> GetIncidentStatusByTypeLookups(string reportTypeId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentStatusByTypeLookups?reportTypeId={0}", cancellationToken, QueryString.Value(reportTypeId));
        }

        /// <summary>
        /// No query values; Get receives only the route and the token.
        /// </summary>
        public Task<List<Lookup>> GetIncidentStatusLookups(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentStatusLookups", cancellationToken);
        }

        /// <summary>
        /// incidentId fills {0}; the reply is the HazOccIncidentSummary type that
        /// SaveIncidentSummary posts.
        /// </summary>
        public Task<HazOccIncidentSummary> GetIncidentSummary(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<HazOccIncidentSummary>("api/v1/VesselHazoccAPI/GetIncidentSummary?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// No placeholders; the type lookups are read with only the route and the token.
        /// </summary>
        public Task<List<Lookup>> GetIncidentTypeLookups(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentTypeLookups", cancellationToken);
        }

        /// <summary>
        /// Returns full IncidentType items, not Lookup pairs as GetIncidentTypeLookups does.
        /// </summary>
        public Task<List<IncidentType>> GetIncidentTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<IncidentType>>("api/v1/VesselHazoccAPI/GetIncidentTypes", cancellationToken);
        }

        /// <summary>
        /// identifier fills {0}, and the reply is a filtered list of IncidentType.
        /// </summary>
        public Task<List<IncidentType>> GetIncidentTypesFiltered(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<IncidentType>>("api/v1/VesselHazoccAPI/GetIncidentTypesFiltered?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// Same statementId key and result type as GetIncidentStatementById, on a different route.
        /// </summary>
        public Task<IncidentWitness> GetIncidentWitnessById(string statementId, CancellationToken cancellationToken)
        {
            return this.Get<IncidentWitness>("api/v1/VesselHazoccAPI/GetIncidentWitnessById?statementId={0}", cancellationToken, QueryString.Value(statementId));
        }

        /// <summary>
        /// The reply is IEnumerable, like GetIncidentNotifications.
        /// </summary>
        public Task<IEnumerable<IncidentWitness>> GetIncidentWitnesses(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<IEnumerable<IncidentWitness>>("api/v1/VesselHazoccAPI/GetIncidentWitnesses?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// Posts the LinkedModuleDetailRequest and reads a list of LinkedHazoccDetail.
        /// </summary>
        public Task<List<LinkedHazoccDetail>> GetLinkedHazoccDetails(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedHazoccDetail>, LinkedModuleDetailRequest>("api/v1/VesselHazoccAPI/GetLinkedHazoccDetails", linkedModuleRequest, cancellationToken);
        }

        /// <summary>
        /// Posts a LinkedHazoccListRequest and reads a list of HazoccLinkResponse, the same item
        /// type as the paged link call.
        /// </summary>
        public Task<List<HazoccLinkResponse>> GetLinkedHazoccListing(LinkedHazoccListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HazoccLinkResponse>, LinkedHazoccListRequest>("api/v1/VesselHazoccAPI/GetLinkedHazoccListing", request, cancellationToken);
        }

        /// <summary>
        /// cancel is an object parameter that is packed into the anonymous payload alongside
        /// request, and the call passes CancellationToken.None to PostAsJSon.
        /// </summary>
        public Task<int> GetLinkedHazoccReportedOnJobCount(HazoccReportedOnJobRequest request, object cancel)
        {
            return this.PostAsJSon<int, object>("api/v1/VesselHazoccAPI/GetLinkedHazoccReportedOnJobCount", new { request, cancel }, CancellationToken.None);
        }

        /// <summary>
        /// incidentId fills {0}; the reply is the NearMissEventDetail that SaveNearMissEventDetail
        /// posts.
        /// </summary>
        public Task<NearMissEventDetail> GetNearMissEventDetails(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<NearMissEventDetail>("api/v1/VesselHazoccAPI/GetNearMissEventDetails?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// Reads the NearMissSummary that SaveNearMissSummary posts.
        /// </summary>
        public Task<NearMissSummary> GetNearMissSummary(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<NearMissSummary>("api/v1/VesselHazoccAPI/GetNearMissSummary?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// Reads the ObservationSummary that SaveObservationSummary posts.
        /// </summary>
        public Task<ObservationSummary> GetObservationSummary(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<ObservationSummary>("api/v1/VesselHazoccAPI/GetObservationSummary?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// Posts the typed lookup request and reads a list of OfficeHazOccAttributeLookupResponse.
        /// </summary>
        public Task<List<OfficeHazOccAttributeLookupResponse>> GetOfficeHazOccAttributeLookup(OfficeHazOccAttributeLookupRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OfficeHazOccAttributeLookupResponse>, OfficeHazOccAttributeLookupRequest>("api/v1/VesselHazoccAPI/GetOfficeHazOccAttributeLookup", request, cancellationToken);
        }

        /// <summary>
        /// identifier is a string here, unlike the object identifier of GetCrewAccidentDetail.
        /// </summary>
        public Task<HazOccPassengerAccidentDetail> GetPassengerAccidentDetail(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<HazOccPassengerAccidentDetail>("api/v1/VesselHazoccAPI/GetPassengerAccidentDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// An object identifier fills {0}, and one PassengerDoctorsReport is read back.
        /// </summary>
        public Task<PassengerDoctorsReport> GetPassengerDoctorsReport(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<PassengerDoctorsReport>("api/v1/VesselHazoccAPI/GetPassengerDoctorsReport?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// An object identifier fills {0}, and one PassengerTreatmentDetail is read back.
        /// </summary>
        public Task<PassengerTreatmentDetail> GetPassengerTreatmentDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<PassengerTreatmentDetail>("api/v1/VesselHazoccAPI/GetPassengerTreatmentDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// hazoccReportId is formatted into the route while the lookup codes list is the payload;
        /// the reply is read as IList.
        /// </summary>
        public Task<IList<HazOccCausation>> GetSelectedHazOccCausation(string hazoccReportId, List<HazOccStatCodes> lookupCodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IList<HazOccCausation>, List<HazOccStatCodes>>(string.Format("api/v1/VesselHazoccAPI/GetSelectedHazOccCausation?hazoccReportId={0}", QueryString.Value(hazoccReportId)), lookupCodes, cancellationToken);
        }

        /// <summary>
        /// The result is int?, so a null reply stays null rather than becoming zero; the token is
        /// optional and defaults to none.
        /// </summary>
        public Task<int?> GetTMDBLTIFigure(GetTMDBLTIFigureRequest request, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<int?, GetTMDBLTIFigureRequest>("api/v1/VesselHazoccAPI/GetTMDBLTIFigure", request, cancellationToken);
        }

        /// <summary>
        /// The token is optional here as well, and the typed request is posted to a fixed route.
        /// </summary>
        public Task<List<SeriousIncidentDetails>> GetTMDBSeriousIncidentAccidentDetails(TMDBSeriousIncidentAccidentDetailsRequest request, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<List<SeriousIncidentDetails>, TMDBSeriousIncidentAccidentDetailsRequest>("api/v1/VesselHazoccAPI/GetTMDBSeriousIncidentAccidentDetails", request, cancellationToken);
        }

        /// <summary>
        /// A string identifier fills {0}, and one HazOccThirdPartyAccidentDetail is read back.
        /// </summary>
        public Task<HazOccThirdPartyAccidentDetail> GetThirdPartyAccidentDetail(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<HazOccThirdPartyAccidentDetail>("api/v1/VesselHazoccAPI/GetThirdPartyAccidentDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// Posts the LinkHazzocRequest and reads UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> LinkHazoccSave(LinkHazzocRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, LinkHazzocRequest>("api/v1/VesselHazoccAPI/LinkHazoccSave", request, cancellationToken);
        }

        /// <summary>
        /// Mapping goes through Get with two query values: incidentId in {0} and parentIncidentId
        /// in {1}.
        /// </summary>
        public Task<UpdateResponse<bool>> MapParentHazOccReport(string incidentId, string parentIncidentId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselHazoccAPI/MapParentHazOccReport?incidentId={0}&parentIncidentId={1}", cancellationToken, QueryString.Value(incidentId), QueryString.Value(parentIncidentId));
        }

        /// <summary>
        /// The whole list is posted in one request with the value flag in the query, and the reply
        /// is a single UpdateResponse&lt;HazOccMapUnMapRequest&gt;, not one per item.
        /// </summary>
        public Task<UpdateResponse<HazOccMapUnMapRequest>> MapUnmapHazOccDefect(List<HazOccMapUnMapRequest> request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HazOccMapUnMapRequest>, List<HazOccMapUnMapRequest>>(string.Format("api/v1/VesselHazoccAPI/MapUnmapHazOccDefect?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// An untyped entity is posted to a fixed route, and the reply is
        /// UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> ReopenHazOccReport(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHazoccAPI/ReopenHazOccReport", entity, cancellationToken);
        }

        /// <summary>
        /// Restoring is done with Get, and the object identifier travels only in the query.
        /// </summary>
        public Task<UpdateResponse<bool>> RestoreHazOccReport(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselHazoccAPI/RestoreHazOccReport?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// The posted type is echoed in the result type, UpdateResponse&lt;AccidentEventDetail&gt;.
        /// </summary>
        public Task<UpdateResponse<AccidentEventDetail>> SaveAccidentEventDetail(AccidentEventDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AccidentEventDetail>, AccidentEventDetail>("api/v1/VesselHazoccAPI/SaveAccidentEventDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Same pattern: AccidentSummary is posted and returned inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<AccidentSummary>> SaveAccidentSummary(AccidentSummary entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AccidentSummary>, AccidentSummary>("api/v1/VesselHazoccAPI/SaveAccidentSummary", entity, cancellationToken);
        }

        /// <summary>
        /// The value flag is formatted into the route before the crew accident detail is posted.
        /// </summary>
        public Task<UpdateResponse<HazOccCrewAccidentDetail>> SaveCrewAccidentDetail(HazOccCrewAccidentDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HazOccCrewAccidentDetail>, HazOccCrewAccidentDetail>(string.Format("api/v1/VesselHazoccAPI/SaveCrewAccidentDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Same value-flag pattern, for CrewDoctorsReport.
        /// </summary>
        public Task<UpdateResponse<CrewDoctorsReport>> SaveCrewDoctorsReport(CrewDoctorsReport entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CrewDoctorsReport>, CrewDoctorsReport>(string.Format("api/v1/VesselHazoccAPI/SaveCrewDoctorsReport?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Same value-flag pattern, for CrewIllnessDetail.
        /// </summary>
        public Task<UpdateResponse<CrewIllnessDetail>> SaveCrewIllnessDetail(CrewIllnessDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CrewIllnessDetail>, CrewIllnessDetail>(string.Format("api/v1/VesselHazoccAPI/SaveCrewIllnessDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Same value-flag pattern, for CrewTreatmentDetail.
        /// </summary>
        public Task<UpdateResponse<CrewTreatmentDetail>> SaveCrewTreatmentDetail(CrewTreatmentDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CrewTreatmentDetail>, CrewTreatmentDetail>(string.Format("api/v1/VesselHazoccAPI/SaveCrewTreatmentDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// incidentId is formatted into the route while the cause data is the payload;
        /// GetHazOccDirectCauses reads the same type.
        /// </summary>
        public Task<UpdateResponse<HazOccDirectCause>> SaveHazOccDirectCauses(string incidentId, HazOccDirectCause entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HazOccDirectCause>, HazOccDirectCause>(string.Format("api/v1/VesselHazoccAPI/SaveHazOccDirectCauses?incidentId={0}", QueryString.Value(incidentId)), entity, cancellationToken);
        }

        /// <summary>
        /// vesselId is formatted into the query here, while the matching read takes both vesselId
        /// and incidentId.
        /// </summary>
        public Task<UpdateResponse<HazoccEnvironmentDetail>> SaveHazOccEnvironmentDetails(string vesselId, HazoccEnvironmentDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HazoccEnvironmentDetail>, HazoccEnvironmentDetail>(string.Format("api/v1/VesselHazoccAPI/SaveHazOccEnvironmentDetails?vesselId={0}", QueryString.Value(vesselId)), entity, cancellationToken);
        }

        /// <summary>
        /// vesselId goes into {0} and the finding is the payload.
        /// </summary>
        public Task<UpdateResponse<HazOccInitialFinding>> SaveHazOccInitialFinding(string vesselId, HazOccInitialFinding entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HazOccInitialFinding>, HazOccInitialFinding>(string.Format("api/v1/VesselHazoccAPI/SaveHazOccInitialFinding?vesselId={0}", QueryString.Value(vesselId)), entity, cancellationToken);
        }

        /// <summary>
        /// Same vesselId-in-query pattern, for HazOccInvestigationFinding.
        /// </summary>
        public Task<UpdateResponse<HazOccInvestigationFinding>> SaveHazOccInvestigationFinding(string vesselId, HazOccInvestigationFinding entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HazOccInvestigationFinding>, HazOccInvestigationFinding>(string.Format("api/v1/VesselHazoccAPI/SaveHazOccInvestigationFinding?vesselId={0}", QueryString.Value(vesselId)), entity, cancellationToken);
        }

        /// <summary>
        /// incidentId goes into {0} and the questionnaire response is the payload.
        /// </summary>
        public Task<UpdateResponse<HazOccQuestionnaireResponse>> SaveHazOccQuestionnaires(string incidentId, HazOccQuestionnaireResponse entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HazOccQuestionnaireResponse>, HazOccQuestionnaireResponse>(string.Format("api/v1/VesselHazoccAPI/SaveHazOccQuestionnaires?incidentId={0}", QueryString.Value(incidentId)), entity, cancellationToken);
        }

        /// <summary>
        /// incidentId goes into {0} and the root cause data is the payload.
        /// </summary>
        public Task<UpdateResponse<HazOccRootCause>> SaveHazOccRootCauses(string incidentId, HazOccRootCause entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HazOccRootCause>, HazOccRootCause>(string.Format("api/v1/VesselHazoccAPI/SaveHazOccRootCauses?incidentId={0}", QueryString.Value(incidentId)), entity, cancellationToken);
        }

        /// <summary>
        /// Posts the HazoccActionDetail that GetHazoccActionDetailById reads.
        /// </summary>
        public Task<UpdateResponse<HazoccActionDetail>> SaveHazoccAction(HazoccActionDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HazoccActionDetail>, HazoccActionDetail>("api/v1/VesselHazoccAPI/SaveHazoccAction", entity, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request and reads UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveHazoccReportedOnJob(SaveHazoccReportedOnJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SaveHazoccReportedOnJobRequest>("api/v1/VesselHazoccAPI/SaveHazoccReportedOnJob", request, cancellationToken);
        }

        /// <summary>
        /// Posts IllnessReport and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<IllnessReport>> SaveIllnessReport(IllnessReport entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<IllnessReport>, IllnessReport>("api/v1/VesselHazoccAPI/SaveIllnessReport", entity, cancellationToken);
        }

        /// <summary>
        /// Posts IllnessReportSummary and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<IllnessReportSummary>> SaveIllnessReportSummary(IllnessReportSummary entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<IllnessReportSummary>, IllnessReportSummary>("api/v1/VesselHazoccAPI/SaveIllnessReportSummary", entity, cancellationToken);
        }

        /// <summary>
        /// Posts the Incident that GetIncidentById reads, and reads UpdateResponse&lt;Incident&gt;.
        /// </summary>
        public Task<UpdateResponse<Incident>> SaveIncident(Incident entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Incident>, Incident>("api/v1/VesselHazoccAPI/SaveIncident", entity, cancellationToken);
        }

        /// <summary>
        /// Posts IncidentAction and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<IncidentAction>> SaveIncidentAction(IncidentAction entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<IncidentAction>, IncidentAction>("api/v1/VesselHazoccAPI/SaveIncidentAction", entity, cancellationToken);
        }

        /// <summary>
        /// Posts IncidentDetailedAcc and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<IncidentDetailedAcc>> SaveIncidentDetAcc(IncidentDetailedAcc entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<IncidentDetailedAcc>, IncidentDetailedAcc>("api/v1/VesselHazoccAPI/SaveIncidentDetAcc", entity, cancellationToken);
        }

        /// <summary>
        /// Posts IncidentDetailedInc and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<IncidentDetailedInc>> SaveIncidentDetInc(IncidentDetailedInc entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<IncidentDetailedInc>, IncidentDetailedInc>("api/v1/VesselHazoccAPI/SaveIncidentDetInc", entity, cancellationToken);
        }

        /// <summary>
        /// IncidentDetailedPerAcc is named without its namespace here, so it resolves through the
        /// imported namespaces, unlike the explicit name in GetIncidentDetPerAccById.
        /// </summary>
        public Task<UpdateResponse<IncidentDetailedPerAcc>> SaveIncidentDetPerAcc(IncidentDetailedPerAcc entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<IncidentDetailedPerAcc>, IncidentDetailedPerAcc>("api/v1/VesselHazoccAPI/SaveIncidentDetPerAcc", entity, cancellationToken);
        }

        /// <summary>
        /// Posts IncidentEventDetail and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<IncidentEventDetail>> SaveIncidentEventDetail(IncidentEventDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<IncidentEventDetail>, IncidentEventDetail>("api/v1/VesselHazoccAPI/SaveIncidentEventDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Posts IncidentLight and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<IncidentLight>> SaveIncidentLight(IncidentLight entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<IncidentLight>, IncidentLight>("api/v1/VesselHazoccAPI/SaveIncidentLight", entity, cancellationToken);
        }

        /// <summary>
        /// Posts one IncidentNotification, while GetIncidentNotifications reads them as
        /// IEnumerable.
        /// </summary>
        public Task<UpdateResponse<IncidentNotification>> SaveIncidentNotification(IncidentNotification entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<IncidentNotification>, IncidentNotification>("api/v1/VesselHazoccAPI/SaveIncidentNotification", entity, cancellationToken);
        }

        /// <summary>
        /// The reply is a bare bool rather than UpdateResponse, so no message comes back with it.
        /// </summary>
        public Task<bool> SaveIncidentPreview(IncidentPreview entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, IncidentPreview>("api/v1/VesselHazoccAPI/SaveIncidentPreview", entity, cancellationToken);
        }

        /// <summary>
        /// Posts HazOccIncidentSummary and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<HazOccIncidentSummary>> SaveIncidentSummary(HazOccIncidentSummary entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HazOccIncidentSummary>, HazOccIncidentSummary>("api/v1/VesselHazoccAPI/SaveIncidentSummary", entity, cancellationToken);
        }

        /// <summary>
        /// Posts IncidentWitness and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<IncidentWitness>> SaveIncidentWitness(IncidentWitness entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<IncidentWitness>, IncidentWitness>("api/v1/VesselHazoccAPI/SaveIncidentWitness", entity, cancellationToken);
        }

        /// <summary>
        /// Posts NearMissEventDetail and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<NearMissEventDetail>> SaveNearMissEventDetail(NearMissEventDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<NearMissEventDetail>, NearMissEventDetail>("api/v1/VesselHazoccAPI/SaveNearMissEventDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Posts NearMissSummary and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<NearMissSummary>> SaveNearMissSummary(NearMissSummary entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<NearMissSummary>, NearMissSummary>("api/v1/VesselHazoccAPI/SaveNearMissSummary", entity, cancellationToken);
        }

        /// <summary>
        /// Posts ObservationSummary and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<ObservationSummary>> SaveObservationSummary(ObservationSummary entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ObservationSummary>, ObservationSummary>("api/v1/VesselHazoccAPI/SaveObservationSummary", entity, cancellationToken);
        }

        /// <summary>
        /// The office saves from here down each post their own Office type to a fixed route with no
        /// query values.
        /// </summary>
        public Task<UpdateResponse<OfficeAccidentEventDetail>> SaveOfficeAccidentEventDetail(OfficeAccidentEventDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeAccidentEventDetail>, OfficeAccidentEventDetail>("api/v1/VesselHazoccAPI/SaveOfficeAccidentEventDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeAccidentSummary and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeAccidentSummary>> SaveOfficeAccidentSummary(OfficeAccidentSummary entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeAccidentSummary>, OfficeAccidentSummary>("api/v1/VesselHazoccAPI/SaveOfficeAccidentSummary", entity, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeAction and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeAction>> SaveOfficeAction(OfficeAction entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeAction>, OfficeAction>("api/v1/VesselHazoccAPI/SaveOfficeAction", entity, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeHazOccDetail and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeHazOccDetail>> SaveOfficeHazOcc(OfficeHazOccDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeHazOccDetail>, OfficeHazOccDetail>("api/v1/VesselHazoccAPI/SaveOfficeHazOcc", entity, cancellationToken);
        }

        /// <summary>
        /// The payload is SaveOfficeHazOccCausesRequest, but the result holds
        /// OfficeHazOccDirectCause, so the request and result types differ.
        /// </summary>
        public Task<UpdateResponse<OfficeHazOccDirectCause>> SaveOfficeHazOccDirectCauses(SaveOfficeHazOccCausesRequest saverequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeHazOccDirectCause>, SaveOfficeHazOccCausesRequest>("api/v1/VesselHazoccAPI/SaveOfficeHazOccDirectCauses", saverequest, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeHazOccInitialFinding and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeHazOccInitialFinding>> SaveOfficeHazOccInitialFinding(OfficeHazOccInitialFinding entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeHazOccInitialFinding>, OfficeHazOccInitialFinding>("api/v1/VesselHazoccAPI/SaveOfficeHazOccInitialFinding", entity, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeHazOccInvestigationFinding and reads the same type back inside
        /// UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeHazOccInvestigationFinding>> SaveOfficeHazOccInvestigationFinding(OfficeHazOccInvestigationFinding entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeHazOccInvestigationFinding>, OfficeHazOccInvestigationFinding>("api/v1/VesselHazoccAPI/SaveOfficeHazOccInvestigationFinding", entity, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeHazOccNearMissSummary and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeHazOccNearMissSummary>> SaveOfficeHazOccNearMissSummary(OfficeHazOccNearMissSummary entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeHazOccNearMissSummary>, OfficeHazOccNearMissSummary>("api/v1/VesselHazoccAPI/SaveOfficeHazOccNearMissSummary", entity, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeHazOccNotification and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeHazOccNotification>> SaveOfficeHazOccNotification(OfficeHazOccNotification entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeHazOccNotification>, OfficeHazOccNotification>("api/v1/VesselHazoccAPI/SaveOfficeHazOccNotification", entity, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeHazOccObservationSummary and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeHazOccObservationSummary>> SaveOfficeHazOccObservationSummary(OfficeHazOccObservationSummary entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeHazOccObservationSummary>, OfficeHazOccObservationSummary>("api/v1/VesselHazoccAPI/SaveOfficeHazOccObservationSummary", entity, cancellationToken);
        }

        /// <summary>
        /// A HazOccQuestionnaireRequest is posted, and the reply holds an
        /// OfficeHazOccQuestionnaireResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeHazOccQuestionnaireResponse>> SaveOfficeHazOccQuestionnaires(HazOccQuestionnaireRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeHazOccQuestionnaireResponse>, HazOccQuestionnaireRequest>("api/v1/VesselHazoccAPI/SaveOfficeHazOccQuestionnaires", request, cancellationToken);
        }

        /// <summary>
        /// Request and result types differ: SaveOfficeHazOccRootCausesRequest is posted and
        /// OfficeHazOccRootCause comes back.
        /// </summary>
        public Task<UpdateResponse<OfficeHazOccRootCause>> SaveOfficeHazOccRootCauses(SaveOfficeHazOccRootCausesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeHazOccRootCause>, SaveOfficeHazOccRootCausesRequest>("api/v1/VesselHazoccAPI/SaveOfficeHazOccRootCauses", request, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeHazOccWitness and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeHazOccWitness>> SaveOfficeHazOccWitness(OfficeHazOccWitness entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeHazOccWitness>, OfficeHazOccWitness>("api/v1/VesselHazoccAPI/SaveOfficeHazOccWitness", entity, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeHazOccNearMissEventDetail and reads the same type back inside
        /// UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeHazOccNearMissEventDetail>> SaveOfficeNearMissEventDetail(OfficeHazOccNearMissEventDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeHazOccNearMissEventDetail>, OfficeHazOccNearMissEventDetail>("api/v1/VesselHazoccAPI/SaveOfficeNearMissEventDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeThirdPartyAccidentDetail and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeThirdPartyAccidentDetail>> SaveOfficeThirdPartyAccidentDetail(OfficeThirdPartyAccidentDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeThirdPartyAccidentDetail>, OfficeThirdPartyAccidentDetail>("api/v1/VesselHazoccAPI/SaveOfficeThirdPartyAccidentDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeUserAccidentDetail and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeUserAccidentDetail>> SaveOfficeUserAccidentDetail(OfficeUserAccidentDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeUserAccidentDetail>, OfficeUserAccidentDetail>("api/v1/VesselHazoccAPI/SaveOfficeUserAccidentDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeUserDoctorsReport and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeUserDoctorsReport>> SaveOfficeUserDoctorsReport(OfficeUserDoctorsReport entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeUserDoctorsReport>, OfficeUserDoctorsReport>("api/v1/VesselHazoccAPI/SaveOfficeUserDoctorsReport", entity, cancellationToken);
        }

        /// <summary>
        /// Posts OfficeUserTreatmentDetail and reads the same type back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OfficeUserTreatmentDetail>> SaveOfficeUserTreatmentDetail(OfficeUserTreatmentDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeUserTreatmentDetail>, OfficeUserTreatmentDetail>("api/v1/VesselHazoccAPI/SaveOfficeUserTreatmentDetail", entity, cancellationToken);
        }

        /// <summary>
        /// The value flag is formatted into {0} before posting, as in the crew accident save.
        /// </summary>
        public Task<UpdateResponse<HazOccPassengerAccidentDetail>> SavePassengerAccidentDetail(HazOccPassengerAccidentDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HazOccPassengerAccidentDetail>, HazOccPassengerAccidentDetail>(string.Format("api/v1/VesselHazoccAPI/SavePassengerAccidentDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Unlike the crew doctors report save, this one sends no value flag.
        /// </summary>
        public Task<UpdateResponse<PassengerDoctorsReport>> SavePassengerDoctorsReport(PassengerDoctorsReport entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PassengerDoctorsReport>, PassengerDoctorsReport>("api/v1/VesselHazoccAPI/SavePassengerDoctorsReport", entity, cancellationToken);
        }

        /// <summary>
        /// The value flag is formatted into the query, and PassengerTreatmentDetail is the payload.
        /// </summary>
        public Task<UpdateResponse<PassengerTreatmentDetail>> SavePassengerTreatmentDetail(PassengerTreatmentDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PassengerTreatmentDetail>, PassengerTreatmentDetail>(string.Format("api/v1/VesselHazoccAPI/SavePassengerTreatmentDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The value flag is formatted into the query, and HazOccThirdPartyAccidentDetail is the
        /// payload.
        /// </summary>
        public Task<UpdateResponse<HazOccThirdPartyAccidentDetail>> SaveThirdPartyAccidentDetail(HazOccThirdPartyAccidentDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HazOccThirdPartyAccidentDetail>, HazOccThirdPartyAccidentDetail>(string.Format("api/v1/VesselHazoccAPI/SaveThirdPartyAccidentDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Sending for review is a Get call, with the object identifier in {0} and no payload.
        /// </summary>
        public Task<UpdateResponse<bool>> SendHazOccReportForReview(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselHazoccAPI/SendHazOccReportForReview?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// Unmapping uses Get with one string identifier, while MapParentHazOccReport takes two
        /// ids.
        /// </summary>
        public Task<UpdateResponse<bool>> UnMapParentHazOccReport(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselHazoccAPI/UnMapParentHazOccReport?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// The typed closure comment request is posted to a fixed route, and
        /// UpdateResponse&lt;bool&gt; is read back.
        /// </summary>
        public Task<UpdateResponse<bool>> UpdateHazocccReportClosureComments(UpdateClosureCommentRequest updateClosureCommentRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, UpdateClosureCommentRequest>("api/v1/VesselHazoccAPI/UpdateHazocccReportClosureComments", updateClosureCommentRequest, cancellationToken);
        }

        /// <summary>
        /// The reply is read as a bare bool through Get, with the object identifier in {0}.
        /// </summary>
        public Task<bool> ValidateClosedIncident(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselHazoccAPI/ValidateClosedIncident?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }
    }
}

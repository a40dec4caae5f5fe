using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselHazoccAPI web API at the address in appSettings["VesselHazoccService"].
    /// </summary>
    public class VesselHazoccService : WebApiService, IVesselHazoccService
    {
        public VesselHazoccService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselHazoccService"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<bool>> CloseHazoccActions(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHazoccAPI/CloseHazoccActions", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CompleteHazOccReport(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHazoccAPI/CompleteHazOccReport", entity, cancellationToken);
        }

        public Task<object> CopyParentReportToChildReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/CopyParentReportToChildReport", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteHazoccAction(object iaeId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselHazoccAPI/DeleteHazoccAction?iaeId={0}", cancellationToken, QueryString.Value(iaeId));
        }

        public Task<UpdateResponse<bool>> DeleteIncident(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselHazoccAPI/DeleteIncident?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetAccidentEventDetails(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetAccidentEventDetails?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<object> GetAccidentSummary(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetAccidentSummary?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<object> GetCrewAccidentDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetCrewAccidentDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetCrewDoctorsReport(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetCrewDoctorsReport?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<object> GetCrewIllnessDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetCrewIllnessDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetCrewTreatmentDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetCrewTreatmentDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetFilteredIncidentPreviewGroupInfo(object incidentFilter, GroupInfo item, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetFilteredIncidentPreviewGroupInfo", new { incidentFilter, item }, cancellationToken);
        }

        public Task<List<string>> GetHazOccControlRights(PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, PagedRequest>("api/v1/VesselHazoccAPI/GetHazOccControlRights", request, cancellationToken);
        }

        public Task<object> GetHazOccDirectCauses(object identifier, object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazOccDirectCauses?identifier={0}&value={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(value));
        }

        public Task<object> GetHazOccEnvironmentDetails(string vesselId, string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazOccEnvironmentDetails?vesselId={0}&incidentId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(incidentId));
        }

        public Task<object> GetHazOccInitialFinding(string vesselId, string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazOccInitialFinding?vesselId={0}&incidentId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(incidentId));
        }

        public Task<object> GetHazOccInvestigationFinding(string vesselId, string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazOccInvestigationFinding?vesselId={0}&incidentId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(incidentId));
        }

        public Task<object> GetHazOccLinkPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetHazOccLinkPaged", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetHazOccPreviewPaged(object requestParameter, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, PagedRequest>(string.Format("api/v1/VesselHazoccAPI/GetHazOccPreviewPaged?requestParameter={0}", QueryString.Value(requestParameter)), request, cancellationToken);
        }

        public Task<object> GetHazOccQuestionnaires(object identifier, object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazOccQuestionnaires?identifier={0}&value={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(value));
        }

        public Task<UpdateResponse<bool>> GetHazOccReportDetail(string reportId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselHazoccAPI/GetHazOccReportDetail?reportId={0}", cancellationToken, QueryString.Value(reportId));
        }

        public Task<object> GetHazOccReports(object request, PagedRequest request2, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetHazOccReports", new { request, request2 }, cancellationToken);
        }

        public Task<object> GetHazOccRootCauses(object identifier, object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazOccRootCauses?identifier={0}&value={1}", cancellationToken, QueryString.Value(identifier), QueryString.Value(value));
        }

        public Task<List<Lookup>> GetHazOccStatLookup(object hazOccCode, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetHazOccStatLookup?hazOccCode={0}", cancellationToken, QueryString.Value(hazOccCode));
        }

        public Task<object> GetHazOccStatistics(object vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazOccStatistics?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetHazOccTypeFilterList(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazOccTypeFilterList", cancellationToken);
        }

        public Task<object> GetHazoccActionDetailById(string iaeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazoccActionDetailById?iaeId={0}", cancellationToken, QueryString.Value(iaeId));
        }

        public Task<object> GetHazoccActions(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetHazoccActions", request, cancellationToken);
        }

        public Task<object> GetHazoccApplicableWorkflowDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetHazoccApplicableWorkflowDetail", request, cancellationToken);
        }

        public Task<object> GetHazoccAttributeValues(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetHazoccAttributeValues", request, cancellationToken);
        }

        public Task<object> GetHazoccClassifications(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetHazoccClassifications", request, cancellationToken);
        }

        public Task<object> GetHazoccClosureActionDetail(string iaeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazoccClosureActionDetail?iaeId={0}", cancellationToken, QueryString.Value(iaeId));
        }

        public Task<object> GetHazoccDetailsReportedOnJob(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazoccDetailsReportedOnJob?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetHazoccLookupDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetHazoccLookupDetail", request, cancellationToken);
        }

        public Task<object> GetHazoccReportCompletedByUserDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazoccReportCompletedByUserDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetHazoccReportTypes(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetHazoccReportTypes", cancellationToken);
        }

        public Task<object> GetIllnessReportSummary(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIllnessReportSummary?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<object> GetIncidentById(string reportId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentById?reportId={0}", cancellationToken, QueryString.Value(reportId));
        }

        public Task<object> GetIncidentByVesselIds(List<string> items, object date, object value, object value2, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>(string.Format("api/v1/VesselHazoccAPI/GetIncidentByVesselIds?date={0}&value={1}&value2={2}", QueryString.Value(date), QueryString.Value(value), QueryString.Value(value2)), items, cancellationToken);
        }

        public Task<object> GetIncidentClassificationDescription(string classificationId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentClassificationDescription?classificationId={0}", cancellationToken, QueryString.Value(classificationId));
        }

        public Task<List<Lookup>> GetIncidentClassificationFiltered(string reportTypeId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentClassificationFiltered?reportTypeId={0}", cancellationToken, QueryString.Value(reportTypeId));
        }

        public Task<List<Lookup>> GetIncidentClassificationLookups(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentClassificationLookups", cancellationToken);
        }

        public Task<object> GetIncidentDataLightPaged(PagedRequest request, object incidentFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetIncidentDataLightPaged", new { request, incidentFilter }, cancellationToken);
        }

        public Task<object> GetIncidentDetPerAccById(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentDetPerAccById?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetIncidentDetailedConditions(string codeType, string identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentDetailedConditions?codeType={0}&identifier={1}", cancellationToken, QueryString.Value(codeType), QueryString.Value(identifier));
        }

        public Task<object> GetIncidentEventDetails(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentEventDetails?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<object> GetIncidentExposureHrsByVessel(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetIncidentExposureHrsByVessel", request, cancellationToken);
        }

        public Task<object> GetIncidentLogs(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentLogs?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetIncidentNotifications(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentNotifications?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<object> GetIncidentPreviewById(string parentReportId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentPreviewById?parentReportId={0}", cancellationToken, QueryString.Value(parentReportId));
        }

        public Task<object> GetIncidentPreviewsChildren(string reportId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentPreviewsChildren?reportId={0}", cancellationToken, QueryString.Value(reportId));
        }

        public Task<object> GetIncidentPreviewsForParent(object hazOccFilter, string reportID, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/GetIncidentPreviewsForParent?reportID={0}", QueryString.Value(reportID)), hazOccFilter, cancellationToken);
        }

        public Task<object> GetIncidentPreviewsPaged(PagedRequest request, object filter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetIncidentPreviewsPaged", new { request, filter }, cancellationToken);
        }

        public Task<string> GetIncidentSeverityDescription(string potentialSeverity, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/VesselHazoccAPI/GetIncidentSeverityDescription?potentialSeverity={0}", cancellationToken, QueryString.Value(potentialSeverity));
        }

        public Task<List<Lookup>> GetIncidentSeverityLookups(object token, CancellationToken cancellationToken = default)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentSeverityLookups?token={0}", cancellationToken, QueryString.Value(token));
        }

        public Task<List<Lookup>> GetIncidentStatCodes(object value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentStatCodes?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetIncidentStatementById(string statementId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentStatementById?statementId={0}", cancellationToken, QueryString.Value(statementId));
        }

        public Task<object> GetIncidentStatements(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentStatements?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<List<Lookup>> GetIncidentStatusByTypeLookups(string reportTypeId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentStatusByTypeLookups?reportTypeId={0}", cancellationToken, QueryString.Value(reportTypeId));
        }

        public Task<List<Lookup>> GetIncidentStatusLookups(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentStatusLookups", cancellationToken);
        }

        public Task<object> GetIncidentSummary(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentSummary?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<List<Lookup>> GetIncidentTypeLookups(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/VesselHazoccAPI/GetIncidentTypeLookups", cancellationToken);
        }

        public Task<object> GetIncidentTypes(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentTypes", cancellationToken);
        }

        public Task<object> GetIncidentTypesFiltered(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentTypesFiltered?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetIncidentWitnessById(string statementId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentWitnessById?statementId={0}", cancellationToken, QueryString.Value(statementId));
        }

        public Task<object> GetIncidentWitnesses(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetIncidentWitnesses?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<object> GetLinkedHazoccDetails(object linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetLinkedHazoccDetails", linkedModuleRequest, cancellationToken);
        }

        public Task<object> GetLinkedHazoccListing(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetLinkedHazoccListing", request, cancellationToken);
        }

        public Task<int> GetLinkedHazoccReportedOnJobCount(object request, object cancel)
        {
            return this.PostAsJSon<int, object>("api/v1/VesselHazoccAPI/GetLinkedHazoccReportedOnJobCount", new { request, cancel });
        }

        public Task<object> GetNearMissEventDetails(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetNearMissEventDetails?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<object> GetNearMissSummary(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetNearMissSummary?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<object> GetObservationSummary(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetObservationSummary?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<object> GetOfficeHazOccAttributeLookup(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetOfficeHazOccAttributeLookup", request, cancellationToken);
        }

        public Task<object> GetPassengerAccidentDetail(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetPassengerAccidentDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetPassengerDoctorsReport(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetPassengerDoctorsReport?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetPassengerTreatmentDetail(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetPassengerTreatmentDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetSelectedHazOccCausation(string hazoccReportId, object lookupCodes, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetSelectedHazOccCausation?hazoccReportId={0}&lookupCodes={1}", cancellationToken, QueryString.Value(hazoccReportId), QueryString.Value(lookupCodes));
        }

        public Task<int?> GetTMDBLTIFigure(object request, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<int?, object>("api/v1/VesselHazoccAPI/GetTMDBLTIFigure", request, cancellationToken);
        }

        public Task<object> GetTMDBSeriousIncidentAccidentDetails(object request, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/GetTMDBSeriousIncidentAccidentDetails", request, cancellationToken);
        }

        public Task<object> GetThirdPartyAccidentDetail(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/GetThirdPartyAccidentDetail?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<UpdateResponse<bool>> LinkHazoccSave(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHazoccAPI/LinkHazoccSave", request, cancellationToken);
        }

        public Task<object> MapParentHazOccReport(string incidentId, string parentIncidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/MapParentHazOccReport?incidentId={0}&parentIncidentId={1}", cancellationToken, QueryString.Value(incidentId), QueryString.Value(parentIncidentId));
        }

        public Task<object> MapUnmapHazOccDefect(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/MapUnmapHazOccDefect?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ReopenHazOccReport(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHazoccAPI/ReopenHazOccReport", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> RestoreHazOccReport(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselHazoccAPI/RestoreHazOccReport?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> SaveAccidentEventDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveAccidentEventDetail", entity, cancellationToken);
        }

        public Task<object> SaveAccidentSummary(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveAccidentSummary", entity, cancellationToken);
        }

        public Task<object> SaveCrewAccidentDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SaveCrewAccidentDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveCrewDoctorsReport(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SaveCrewDoctorsReport?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveCrewIllnessDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SaveCrewIllnessDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveCrewTreatmentDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SaveCrewTreatmentDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveHazOccDirectCauses(string incidentId, object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SaveHazOccDirectCauses?incidentId={0}", QueryString.Value(incidentId)), entity, cancellationToken);
        }

        public Task<object> SaveHazOccEnvironmentDetails(string vesselId, object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SaveHazOccEnvironmentDetails?vesselId={0}", QueryString.Value(vesselId)), entity, cancellationToken);
        }

        public Task<object> SaveHazOccInitialFinding(string vesselId, object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SaveHazOccInitialFinding?vesselId={0}", QueryString.Value(vesselId)), entity, cancellationToken);
        }

        public Task<object> SaveHazOccInvestigationFinding(string vesselId, object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SaveHazOccInvestigationFinding?vesselId={0}", QueryString.Value(vesselId)), entity, cancellationToken);
        }

        public Task<object> SaveHazOccQuestionnaires(string incidentId, object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SaveHazOccQuestionnaires?incidentId={0}", QueryString.Value(incidentId)), entity, cancellationToken);
        }

        public Task<object> SaveHazOccRootCauses(string incidentId, object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SaveHazOccRootCauses?incidentId={0}", QueryString.Value(incidentId)), entity, cancellationToken);
        }

        public Task<object> SaveHazoccAction(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveHazoccAction", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveHazoccReportedOnJob(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHazoccAPI/SaveHazoccReportedOnJob", request, cancellationToken);
        }

        public Task<object> SaveIllnessReport(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveIllnessReport", entity, cancellationToken);
        }

        public Task<object> SaveIllnessReportSummary(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveIllnessReportSummary", entity, cancellationToken);
        }

        public Task<object> SaveIncident(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveIncident", entity, cancellationToken);
        }

        public Task<object> SaveIncidentAction(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveIncidentAction", entity, cancellationToken);
        }

        public Task<object> SaveIncidentDetAcc(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveIncidentDetAcc", entity, cancellationToken);
        }

        public Task<object> SaveIncidentDetInc(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveIncidentDetInc", entity, cancellationToken);
        }

        public Task<object> SaveIncidentDetPerAcc(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveIncidentDetPerAcc", entity, cancellationToken);
        }

        public Task<object> SaveIncidentEventDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveIncidentEventDetail", entity, cancellationToken);
        }

        public Task<object> SaveIncidentLight(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveIncidentLight", entity, cancellationToken);
        }

        public Task<object> SaveIncidentNotification(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveIncidentNotification", entity, cancellationToken);
        }

        public Task<bool> SaveIncidentPreview(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselHazoccAPI/SaveIncidentPreview", entity, cancellationToken);
        }

        public Task<object> SaveIncidentSummary(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveIncidentSummary", entity, cancellationToken);
        }

        public Task<object> SaveIncidentWitness(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveIncidentWitness", entity, cancellationToken);
        }

        public Task<object> SaveNearMissEventDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveNearMissEventDetail", entity, cancellationToken);
        }

        public Task<object> SaveNearMissSummary(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveNearMissSummary", entity, cancellationToken);
        }

        public Task<object> SaveObservationSummary(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveObservationSummary", entity, cancellationToken);
        }

        public Task<object> SaveOfficeAccidentEventDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeAccidentEventDetail", entity, cancellationToken);
        }

        public Task<object> SaveOfficeAccidentSummary(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeAccidentSummary", entity, cancellationToken);
        }

        public Task<object> SaveOfficeAction(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeAction", entity, cancellationToken);
        }

        public Task<object> SaveOfficeHazOcc(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeHazOcc", entity, cancellationToken);
        }

        public Task<object> SaveOfficeHazOccDirectCauses(object saverequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeHazOccDirectCauses", saverequest, cancellationToken);
        }

        public Task<object> SaveOfficeHazOccInitialFinding(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeHazOccInitialFinding", entity, cancellationToken);
        }

        public Task<object> SaveOfficeHazOccInvestigationFinding(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeHazOccInvestigationFinding", entity, cancellationToken);
        }

        public Task<object> SaveOfficeHazOccNearMissSummary(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeHazOccNearMissSummary", entity, cancellationToken);
        }

        public Task<object> SaveOfficeHazOccNotification(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeHazOccNotification", entity, cancellationToken);
        }

        public Task<object> SaveOfficeHazOccObservationSummary(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeHazOccObservationSummary", entity, cancellationToken);
        }

        public Task<object> SaveOfficeHazOccQuestionnaires(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeHazOccQuestionnaires", request, cancellationToken);
        }

        public Task<object> SaveOfficeHazOccRootCauses(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeHazOccRootCauses", request, cancellationToken);
        }

        public Task<object> SaveOfficeHazOccWitness(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeHazOccWitness", entity, cancellationToken);
        }

        public Task<object> SaveOfficeNearMissEventDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeNearMissEventDetail", entity, cancellationToken);
        }

        public Task<object> SaveOfficeThirdPartyAccidentDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeThirdPartyAccidentDetail", entity, cancellationToken);
        }

        public Task<object> SaveOfficeUserAccidentDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeUserAccidentDetail", entity, cancellationToken);
        }

        public Task<object> SaveOfficeUserDoctorsReport(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeUserDoctorsReport", entity, cancellationToken);
        }

        public Task<object> SaveOfficeUserTreatmentDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHazoccAPI/SaveOfficeUserTreatmentDetail", entity, cancellationToken);
        }

        public Task<object> SavePassengerAccidentDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SavePassengerAccidentDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SavePassengerTreatmentDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SavePassengerTreatmentDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveThirdPartyAccidentDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHazoccAPI/SaveThirdPartyAccidentDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SendHazOccReportForReview(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselHazoccAPI/SendHazOccReportForReview?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> UnMapParentHazOccReport(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHazoccAPI/UnMapParentHazOccReport?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<UpdateResponse<bool>> UpdateHazocccReportClosureComments(object updateClosureCommentRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHazoccAPI/UpdateHazocccReportClosureComments", updateClosureCommentRequest, cancellationToken);
        }

        public Task<bool> ValidateClosedIncident(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/VesselHazoccAPI/ValidateClosedIncident?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }
    }
}

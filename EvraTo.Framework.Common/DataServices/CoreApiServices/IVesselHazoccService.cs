using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselHazoccAPI web API.
    /// </summary>
    public interface IVesselHazoccService
    {
        /// <summary>
        /// POST api/v1/VesselHazoccAPI/CloseHazoccActions
        /// </summary>
        Task<UpdateResponse<bool>> CloseHazoccActions(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/CompleteHazOccReport
        /// </summary>
        Task<UpdateResponse<bool>> CompleteHazOccReport(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/CopyParentReportToChildReport
        /// </summary>
        Task<object> CopyParentReportToChildReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/DeleteHazoccAction
        /// </summary>
        Task<UpdateResponse<bool>> DeleteHazoccAction(object iaeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/DeleteIncident
        /// </summary>
        Task<UpdateResponse<bool>> DeleteIncident(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetAccidentEventDetails
        /// </summary>
        Task<object> GetAccidentEventDetails(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetAccidentSummary
        /// </summary>
        Task<object> GetAccidentSummary(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetCrewAccidentDetail
        /// </summary>
        Task<object> GetCrewAccidentDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetCrewDoctorsReport
        /// </summary>
        Task<object> GetCrewDoctorsReport(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetCrewIllnessDetail
        /// </summary>
        Task<object> GetCrewIllnessDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetCrewTreatmentDetail
        /// </summary>
        Task<object> GetCrewTreatmentDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetFilteredIncidentPreviewGroupInfo
        /// </summary>
        Task<object> GetFilteredIncidentPreviewGroupInfo(object incidentFilter, GroupInfo item, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazOccControlRights
        /// </summary>
        Task<List<string>> GetHazOccControlRights(PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccDirectCauses
        /// </summary>
        Task<object> GetHazOccDirectCauses(object identifier, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccEnvironmentDetails
        /// </summary>
        Task<object> GetHazOccEnvironmentDetails(string vesselId, string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccInitialFinding
        /// </summary>
        Task<object> GetHazOccInitialFinding(string vesselId, string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccInvestigationFinding
        /// </summary>
        Task<object> GetHazOccInvestigationFinding(string vesselId, string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazOccLinkPaged
        /// </summary>
        Task<object> GetHazOccLinkPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazOccPreviewPaged
        /// </summary>
        Task<UpdateResponse<bool>> GetHazOccPreviewPaged(object requestParameter, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccQuestionnaires
        /// </summary>
        Task<object> GetHazOccQuestionnaires(object identifier, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccReportDetail
        /// </summary>
        Task<UpdateResponse<bool>> GetHazOccReportDetail(string reportId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazOccReports
        /// </summary>
        Task<object> GetHazOccReports(object request, PagedRequest request2, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccRootCauses
        /// </summary>
        Task<object> GetHazOccRootCauses(object identifier, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccStatLookup
        /// </summary>
        Task<List<Lookup>> GetHazOccStatLookup(object hazOccCode, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccStatistics
        /// </summary>
        Task<object> GetHazOccStatistics(object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccTypeFilterList
        /// </summary>
        Task<object> GetHazOccTypeFilterList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazoccActionDetailById
        /// </summary>
        Task<object> GetHazoccActionDetailById(string iaeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazoccActions
        /// </summary>
        Task<object> GetHazoccActions(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazoccApplicableWorkflowDetail
        /// </summary>
        Task<object> GetHazoccApplicableWorkflowDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazoccAttributeValues
        /// </summary>
        Task<object> GetHazoccAttributeValues(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazoccClassifications
        /// </summary>
        Task<object> GetHazoccClassifications(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazoccClosureActionDetail
        /// </summary>
        Task<object> GetHazoccClosureActionDetail(string iaeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazoccDetailsReportedOnJob
        /// </summary>
        Task<object> GetHazoccDetailsReportedOnJob(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazoccLookupDetail
        /// </summary>
        Task<object> GetHazoccLookupDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazoccReportCompletedByUserDetail
        /// </summary>
        Task<object> GetHazoccReportCompletedByUserDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazoccReportTypes
        /// </summary>
        Task<object> GetHazoccReportTypes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIllnessReportSummary
        /// </summary>
        Task<object> GetIllnessReportSummary(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentById
        /// </summary>
        Task<object> GetIncidentById(string reportId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetIncidentByVesselIds
        /// </summary>
        Task<object> GetIncidentByVesselIds(List<string> items, object date, object value, object value2, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentClassificationDescription
        /// </summary>
        Task<object> GetIncidentClassificationDescription(string classificationId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentClassificationFiltered
        /// </summary>
        Task<List<Lookup>> GetIncidentClassificationFiltered(string reportTypeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentClassificationLookups
        /// </summary>
        Task<List<Lookup>> GetIncidentClassificationLookups(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetIncidentDataLightPaged
        /// </summary>
        Task<object> GetIncidentDataLightPaged(PagedRequest request, object incidentFilter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentDetPerAccById
        /// </summary>
        Task<object> GetIncidentDetPerAccById(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentDetailedConditions
        /// </summary>
        Task<object> GetIncidentDetailedConditions(string codeType, string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentEventDetails
        /// </summary>
        Task<object> GetIncidentEventDetails(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetIncidentExposureHrsByVessel
        /// </summary>
        Task<object> GetIncidentExposureHrsByVessel(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentLogs
        /// </summary>
        Task<object> GetIncidentLogs(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentNotifications
        /// </summary>
        Task<object> GetIncidentNotifications(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentPreviewById
        /// </summary>
        Task<object> GetIncidentPreviewById(string parentReportId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentPreviewsChildren
        /// </summary>
        Task<object> GetIncidentPreviewsChildren(string reportId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetIncidentPreviewsForParent
        /// </summary>
        Task<object> GetIncidentPreviewsForParent(object hazOccFilter, string reportID, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetIncidentPreviewsPaged
        /// </summary>
        Task<object> GetIncidentPreviewsPaged(PagedRequest request, object filter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentSeverityDescription
        /// </summary>
        Task<string> GetIncidentSeverityDescription(string potentialSeverity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentSeverityLookups
        /// </summary>
        Task<List<Lookup>> GetIncidentSeverityLookups(object token, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentStatCodes
        /// </summary>
        Task<List<Lookup>> GetIncidentStatCodes(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentStatementById
        /// </summary>
        Task<object> GetIncidentStatementById(string statementId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentStatements
        /// </summary>
        Task<object> GetIncidentStatements(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentStatusByTypeLookups
        /// </summary>
        Task<List<Lookup>> GetIncidentStatusByTypeLookups(string reportTypeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentStatusLookups
        /// </summary>
        Task<List<Lookup>> GetIncidentStatusLookups(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentSummary
        /// </summary>
        Task<object> GetIncidentSummary(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentTypeLookups
        /// </summary>
        Task<List<Lookup>> GetIncidentTypeLookups(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentTypes
        /// </summary>
        Task<object> GetIncidentTypes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentTypesFiltered
        /// </summary>
        Task<object> GetIncidentTypesFiltered(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentWitnessById
        /// </summary>
        Task<object> GetIncidentWitnessById(string statementId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentWitnesses
        /// </summary>
        Task<object> GetIncidentWitnesses(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetLinkedHazoccDetails
        /// </summary>
        Task<object> GetLinkedHazoccDetails(object linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetLinkedHazoccListing
        /// </summary>
        Task<object> GetLinkedHazoccListing(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetLinkedHazoccReportedOnJobCount
        /// </summary>
        Task<int> GetLinkedHazoccReportedOnJobCount(object request, object cancel);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetNearMissEventDetails
        /// </summary>
        Task<object> GetNearMissEventDetails(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetNearMissSummary
        /// </summary>
        Task<object> GetNearMissSummary(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetObservationSummary
        /// </summary>
        Task<object> GetObservationSummary(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetOfficeHazOccAttributeLookup
        /// </summary>
        Task<object> GetOfficeHazOccAttributeLookup(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetPassengerAccidentDetail
        /// </summary>
        Task<object> GetPassengerAccidentDetail(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetPassengerDoctorsReport
        /// </summary>
        Task<object> GetPassengerDoctorsReport(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetPassengerTreatmentDetail
        /// </summary>
        Task<object> GetPassengerTreatmentDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetSelectedHazOccCausation
        /// </summary>
        Task<object> GetSelectedHazOccCausation(string hazoccReportId, object lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetTMDBLTIFigure
        /// </summary>
        Task<int?> GetTMDBLTIFigure(object request, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetTMDBSeriousIncidentAccidentDetails
        /// </summary>
        Task<object> GetTMDBSeriousIncidentAccidentDetails(object request, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetThirdPartyAccidentDetail
        /// </summary>
        Task<object> GetThirdPartyAccidentDetail(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/LinkHazoccSave
        /// </summary>
        Task<UpdateResponse<bool>> LinkHazoccSave(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/MapParentHazOccReport
        /// </summary>
        Task<object> MapParentHazOccReport(string incidentId, string parentIncidentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/MapUnmapHazOccDefect
        /// </summary>
        Task<object> MapUnmapHazOccDefect(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/ReopenHazOccReport
        /// </summary>
        Task<UpdateResponse<bool>> ReopenHazOccReport(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/RestoreHazOccReport
        /// </summary>
        Task<UpdateResponse<bool>> RestoreHazOccReport(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveAccidentEventDetail
        /// </summary>
        Task<object> SaveAccidentEventDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveAccidentSummary
        /// </summary>
        Task<object> SaveAccidentSummary(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveCrewAccidentDetail
        /// </summary>
        Task<object> SaveCrewAccidentDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveCrewDoctorsReport
        /// </summary>
        Task<object> SaveCrewDoctorsReport(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveCrewIllnessDetail
        /// </summary>
        Task<object> SaveCrewIllnessDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveCrewTreatmentDetail
        /// </summary>
        Task<object> SaveCrewTreatmentDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazOccDirectCauses
        /// </summary>
        Task<object> SaveHazOccDirectCauses(string incidentId, object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazOccEnvironmentDetails
        /// </summary>
        Task<object> SaveHazOccEnvironmentDetails(string vesselId, object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazOccInitialFinding
        /// </summary>
        Task<object> SaveHazOccInitialFinding(string vesselId, object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazOccInvestigationFinding
        /// </summary>
        Task<object> SaveHazOccInvestigationFinding(string vesselId, object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazOccQuestionnaires
        /// </summary>
        Task<object> SaveHazOccQuestionnaires(string incidentId, object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazOccRootCauses
        /// </summary>
        Task<object> SaveHazOccRootCauses(string incidentId, object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazoccAction
        /// </summary>
        Task<object> SaveHazoccAction(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazoccReportedOnJob
        /// </summary>
        Task<UpdateResponse<bool>> SaveHazoccReportedOnJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIllnessReport
        /// </summary>
        Task<object> SaveIllnessReport(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIllnessReportSummary
        /// </summary>
        Task<object> SaveIllnessReportSummary(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncident
        /// </summary>
        Task<object> SaveIncident(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentAction
        /// </summary>
        Task<object> SaveIncidentAction(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentDetAcc
        /// </summary>
        Task<object> SaveIncidentDetAcc(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentDetInc
        /// </summary>
        Task<object> SaveIncidentDetInc(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentDetPerAcc
        /// </summary>
        Task<object> SaveIncidentDetPerAcc(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentEventDetail
        /// </summary>
        Task<object> SaveIncidentEventDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentLight
        /// </summary>
        Task<object> SaveIncidentLight(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentNotification
        /// </summary>
        Task<object> SaveIncidentNotification(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentPreview
        /// </summary>
        Task<bool> SaveIncidentPreview(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentSummary
        /// </summary>
        Task<object> SaveIncidentSummary(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentWitness
        /// </summary>
        Task<object> SaveIncidentWitness(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveNearMissEventDetail
        /// </summary>
        Task<object> SaveNearMissEventDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveNearMissSummary
        /// </summary>
        Task<object> SaveNearMissSummary(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveObservationSummary
        /// </summary>
        Task<object> SaveObservationSummary(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeAccidentEventDetail
        /// </summary>
        Task<object> SaveOfficeAccidentEventDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeAccidentSummary
        /// </summary>
        Task<object> SaveOfficeAccidentSummary(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeAction
        /// </summary>
        Task<object> SaveOfficeAction(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOcc
        /// </summary>
        Task<object> SaveOfficeHazOcc(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccDirectCauses
        /// </summary>
        Task<object> SaveOfficeHazOccDirectCauses(object saverequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccInitialFinding
        /// </summary>
        Task<object> SaveOfficeHazOccInitialFinding(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccInvestigationFinding
        /// </summary>
        Task<object> SaveOfficeHazOccInvestigationFinding(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccNearMissSummary
        /// </summary>
        Task<object> SaveOfficeHazOccNearMissSummary(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccNotification
        /// </summary>
        Task<object> SaveOfficeHazOccNotification(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccObservationSummary
        /// </summary>
        Task<object> SaveOfficeHazOccObservationSummary(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccQuestionnaires
        /// </summary>
        Task<object> SaveOfficeHazOccQuestionnaires(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccRootCauses
        /// </summary>
        Task<object> SaveOfficeHazOccRootCauses(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccWitness
        /// </summary>
        Task<object> SaveOfficeHazOccWitness(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeNearMissEventDetail
        /// </summary>
        Task<object> SaveOfficeNearMissEventDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeThirdPartyAccidentDetail
        /// </summary>
        Task<object> SaveOfficeThirdPartyAccidentDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeUserAccidentDetail
        /// </summary>
        Task<object> SaveOfficeUserAccidentDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeUserDoctorsReport
        /// </summary>
        Task<object> SaveOfficeUserDoctorsReport(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeUserTreatmentDetail
        /// </summary>
        Task<object> SaveOfficeUserTreatmentDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SavePassengerAccidentDetail
        /// </summary>
        Task<object> SavePassengerAccidentDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SavePassengerTreatmentDetail
        /// </summary>
        Task<object> SavePassengerTreatmentDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveThirdPartyAccidentDetail
        /// </summary>
        Task<object> SaveThirdPartyAccidentDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/SendHazOccReportForReview
        /// </summary>
        Task<UpdateResponse<bool>> SendHazOccReportForReview(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/UnMapParentHazOccReport
        /// </summary>
        Task<object> UnMapParentHazOccReport(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/UpdateHazocccReportClosureComments
        /// </summary>
        Task<UpdateResponse<bool>> UpdateHazocccReportClosureComments(object updateClosureCommentRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/ValidateClosedIncident
        /// </summary>
        Task<bool> ValidateClosedIncident(object identifier, CancellationToken cancellationToken);
    }
}

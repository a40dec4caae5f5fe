using System;
using System.Collections.Generic;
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
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.HazOccs;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;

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
        Task<UpdateResponse<CopyParentReportToChild>> CopyParentReportToChildReport(CopyParentReportToChild request, CancellationToken cancellationToken);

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
        Task<AccidentEventDetail> GetAccidentEventDetails(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetAccidentSummary
        /// </summary>
        Task<AccidentSummary> GetAccidentSummary(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetCrewAccidentDetail
        /// </summary>
        Task<HazOccCrewAccidentDetail> GetCrewAccidentDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetCrewDoctorsReport
        /// </summary>
        Task<CrewDoctorsReport> GetCrewDoctorsReport(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetCrewIllnessDetail
        /// </summary>
        Task<CrewIllnessDetail> GetCrewIllnessDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetCrewTreatmentDetail
        /// </summary>
        Task<CrewTreatmentDetail> GetCrewTreatmentDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetFilteredIncidentPreviewGroupInfo
        /// </summary>
        Task<List<GroupedItemSummary>> GetFilteredIncidentPreviewGroupInfo(object incidentFilter, GroupInfo item, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazOccControlRights
        /// </summary>
        Task<List<string>> GetHazOccControlRights(HazOccWorkflowRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccDirectCauses
        /// </summary>
        Task<HazOccDirectCause> GetHazOccDirectCauses(object identifier, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccEnvironmentDetails
        /// </summary>
        Task<HazoccEnvironmentDetail> GetHazOccEnvironmentDetails(string vesselId, string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccInitialFinding
        /// </summary>
        Task<HazOccInitialFinding> GetHazOccInitialFinding(string vesselId, string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccInvestigationFinding
        /// </summary>
        Task<HazOccInvestigationFinding> GetHazOccInvestigationFinding(string vesselId, string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazOccLinkPaged
        /// </summary>
        Task<PagedResponse<List<HazoccLinkResponse>>> GetHazOccLinkPaged(CorePagedRequest<HazoccLinkRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazOccPreviewPaged
        /// </summary>
        Task<PagedResponse<List<HazOccPreviewResponse>>> GetHazOccPreviewPaged(HazOccPreviewRequest requestParameter, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccQuestionnaires
        /// </summary>
        Task<HazOccQuestionnaireResponse> GetHazOccQuestionnaires(object identifier, object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccReportDetail
        /// </summary>
        Task<ReopenReportRequest> GetHazOccReportDetail(string reportId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazOccReports
        /// </summary>
        Task<PagedResponse<List<HazOccPreviewResponse>>> GetHazOccReports(HazOccPreviewRequest request, PagedRequest request2, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccRootCauses
        /// </summary>
        Task<HazOccRootCause> GetHazOccRootCauses(object identifier, object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazOccStatLookup
        /// </summary>
        Task<List<Lookup>> GetHazOccStatLookup(List<HazOccStatCodes> hazOccCode, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccStatistics
        /// </summary>
        Task<List<HazOccStatistics>> GetHazOccStatistics(object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazOccTypeFilterList
        /// </summary>
        Task<List<HazOccTypeDetailResponse>> GetHazOccTypeFilterList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazoccActionDetailById
        /// </summary>
        Task<HazoccActionDetail> GetHazoccActionDetailById(string iaeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazoccActions
        /// </summary>
        Task<List<HazoccActionListResponse>> GetHazoccActions(HazoccActionListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazoccApplicableWorkflowDetail
        /// </summary>
        Task<HazOccApplicableWorkflowDetail> GetHazoccApplicableWorkflowDetail(HazOccWorkflowRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazoccAttributeValues
        /// </summary>
        Task<List<HazoccAttributeDetail>> GetHazoccAttributeValues(HazoccAttributeDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazoccClassifications
        /// </summary>
        Task<List<IncidentClassifications>> GetHazoccClassifications(HazoccClassificationsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazoccClosureActionDetail
        /// </summary>
        Task<HazoccClosureActionDetail> GetHazoccClosureActionDetail(string iaeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazoccDetailsReportedOnJob
        /// </summary>
        Task<List<HazoccReportedOnJobDetails>> GetHazoccDetailsReportedOnJob(HazoccReportedOnJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetHazoccLookupDetail
        /// </summary>
        Task<List<HazOccLookupDetail>> GetHazoccLookupDetail(HazOccStatLookupRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazoccReportCompletedByUserDetail
        /// </summary>
        Task<List<HazoccReportCompletedByUserDetail>> GetHazoccReportCompletedByUserDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetHazoccReportTypes
        /// </summary>
        Task<List<HazOccReport>> GetHazoccReportTypes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIllnessReportSummary
        /// </summary>
        Task<IllnessReportSummary> GetIllnessReportSummary(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentById
        /// </summary>
        Task<Incident> GetIncidentById(string reportId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetIncidentByVesselIds
        /// </summary>
        Task<List<IncidentPreview>> GetIncidentByVesselIds(List<string> items, DateTime date, DateTime value, object value2, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentClassificationDescription
        /// </summary>
        Task<IncidentClassifications> GetIncidentClassificationDescription(string classificationId, CancellationToken cancellationToken);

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
        Task<PagedResponse<List<IncidentDataLight>>> GetIncidentDataLightPaged(PagedRequest request, IncidentFilter incidentFilter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentDetPerAccById
        /// </summary>
        Task<EvraTo.Contracts.DtoClasses.IncidentDetailedPerAcc> GetIncidentDetPerAccById(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentDetailedConditions
        /// </summary>
        Task<List<IncidentDetConditions>> GetIncidentDetailedConditions(string codeType, string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentEventDetails
        /// </summary>
        Task<IncidentEventDetail> GetIncidentEventDetails(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetIncidentExposureHrsByVessel
        /// </summary>
        Task<IncidentExposureHrs> GetIncidentExposureHrsByVessel(IncidentExposureRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentLogs
        /// </summary>
        Task<List<HazOccAuditLog>> GetIncidentLogs(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentNotifications
        /// </summary>
        Task<IEnumerable<IncidentNotification>> GetIncidentNotifications(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentPreviewById
        /// </summary>
        Task<IncidentPreview> GetIncidentPreviewById(string parentReportId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentPreviewsChildren
        /// </summary>
        Task<List<HazoccLinkResponse>> GetIncidentPreviewsChildren(string reportId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetIncidentPreviewsForParent
        /// </summary>
        Task<List<IncidentPreview>> GetIncidentPreviewsForParent(IncidentFilter hazOccFilter, string reportID, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetIncidentPreviewsPaged
        /// </summary>
        Task<PagedResponse<List<IncidentPreview>>> GetIncidentPreviewsPaged(PagedRequest request, IncidentFilter filter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentSeverityDescription
        /// </summary>
        Task<string> GetIncidentSeverityDescription(string potentialSeverity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentSeverityLookups
        /// </summary>
        Task<List<Lookup>> GetIncidentSeverityLookups(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentSeverityLookups
        /// </summary>
        Task<List<Lookup>> GetIncidentSeverityLookups(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentStatCodes
        /// </summary>
        Task<List<Lookup>> GetIncidentStatCodes(string value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentStatementById
        /// </summary>
        Task<IncidentWitness> GetIncidentStatementById(string statementId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentStatements
        /// </summary>
        Task<List<IncidentWitness>> GetIncidentStatements(string incidentId, CancellationToken cancellationToken);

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
        Task<HazOccIncidentSummary> GetIncidentSummary(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentTypeLookups
        /// </summary>
        Task<List<Lookup>> GetIncidentTypeLookups(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentTypes
        /// </summary>
        Task<List<IncidentType>> GetIncidentTypes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentTypesFiltered
        /// </summary>
        Task<List<IncidentType>> GetIncidentTypesFiltered(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentWitnessById
        /// </summary>
        Task<IncidentWitness> GetIncidentWitnessById(string statementId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetIncidentWitnesses
        /// </summary>
        Task<IEnumerable<IncidentWitness>> GetIncidentWitnesses(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetLinkedHazoccDetails
        /// </summary>
        Task<List<LinkedHazoccDetail>> GetLinkedHazoccDetails(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetLinkedHazoccListing
        /// </summary>
        Task<List<HazoccLinkResponse>> GetLinkedHazoccListing(LinkedHazoccListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetLinkedHazoccReportedOnJobCount
        /// </summary>
        Task<int> GetLinkedHazoccReportedOnJobCount(HazoccReportedOnJobRequest request, object cancel);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetNearMissEventDetails
        /// </summary>
        Task<NearMissEventDetail> GetNearMissEventDetails(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetNearMissSummary
        /// </summary>
        Task<NearMissSummary> GetNearMissSummary(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetObservationSummary
        /// </summary>
        Task<ObservationSummary> GetObservationSummary(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetOfficeHazOccAttributeLookup
        /// </summary>
        Task<List<OfficeHazOccAttributeLookupResponse>> GetOfficeHazOccAttributeLookup(OfficeHazOccAttributeLookupRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetPassengerAccidentDetail
        /// </summary>
        Task<HazOccPassengerAccidentDetail> GetPassengerAccidentDetail(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetPassengerDoctorsReport
        /// </summary>
        Task<PassengerDoctorsReport> GetPassengerDoctorsReport(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetPassengerTreatmentDetail
        /// </summary>
        Task<PassengerTreatmentDetail> GetPassengerTreatmentDetail(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetSelectedHazOccCausation
        /// </summary>
        Task<IList<HazOccCausation>> GetSelectedHazOccCausation(string hazoccReportId, List<HazOccStatCodes> lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetTMDBLTIFigure
        /// </summary>
        Task<int?> GetTMDBLTIFigure(GetTMDBLTIFigureRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/GetTMDBSeriousIncidentAccidentDetails
        /// </summary>
        Task<List<SeriousIncidentDetails>> GetTMDBSeriousIncidentAccidentDetails(TMDBSeriousIncidentAccidentDetailsRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/GetThirdPartyAccidentDetail
        /// </summary>
        Task<HazOccThirdPartyAccidentDetail> GetThirdPartyAccidentDetail(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/LinkHazoccSave
        /// </summary>
        Task<UpdateResponse<bool>> LinkHazoccSave(LinkHazzocRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/MapParentHazOccReport
        /// </summary>
        Task<UpdateResponse<bool>> MapParentHazOccReport(string incidentId, string parentIncidentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/MapUnmapHazOccDefect
        /// </summary>
        Task<UpdateResponse<HazOccMapUnMapRequest>> MapUnmapHazOccDefect(List<HazOccMapUnMapRequest> request, bool value, CancellationToken cancellationToken);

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
        Task<UpdateResponse<AccidentEventDetail>> SaveAccidentEventDetail(AccidentEventDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveAccidentSummary
        /// </summary>
        Task<UpdateResponse<AccidentSummary>> SaveAccidentSummary(AccidentSummary entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveCrewAccidentDetail
        /// </summary>
        Task<UpdateResponse<HazOccCrewAccidentDetail>> SaveCrewAccidentDetail(HazOccCrewAccidentDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveCrewDoctorsReport
        /// </summary>
        Task<UpdateResponse<CrewDoctorsReport>> SaveCrewDoctorsReport(CrewDoctorsReport entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveCrewIllnessDetail
        /// </summary>
        Task<UpdateResponse<CrewIllnessDetail>> SaveCrewIllnessDetail(CrewIllnessDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveCrewTreatmentDetail
        /// </summary>
        Task<UpdateResponse<CrewTreatmentDetail>> SaveCrewTreatmentDetail(CrewTreatmentDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazOccDirectCauses
        /// </summary>
        Task<UpdateResponse<HazOccDirectCause>> SaveHazOccDirectCauses(string incidentId, HazOccDirectCause entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazOccEnvironmentDetails
        /// </summary>
        Task<UpdateResponse<HazoccEnvironmentDetail>> SaveHazOccEnvironmentDetails(string vesselId, HazoccEnvironmentDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazOccInitialFinding
        /// </summary>
        Task<UpdateResponse<HazOccInitialFinding>> SaveHazOccInitialFinding(string vesselId, HazOccInitialFinding entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazOccInvestigationFinding
        /// </summary>
        Task<UpdateResponse<HazOccInvestigationFinding>> SaveHazOccInvestigationFinding(string vesselId, HazOccInvestigationFinding entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazOccQuestionnaires
        /// </summary>
        Task<UpdateResponse<HazOccQuestionnaireResponse>> SaveHazOccQuestionnaires(string incidentId, HazOccQuestionnaireResponse entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazOccRootCauses
        /// </summary>
        Task<UpdateResponse<HazOccRootCause>> SaveHazOccRootCauses(string incidentId, HazOccRootCause entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazoccAction
        /// </summary>
        Task<UpdateResponse<HazoccActionDetail>> SaveHazoccAction(HazoccActionDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveHazoccReportedOnJob
        /// </summary>
        Task<UpdateResponse<bool>> SaveHazoccReportedOnJob(SaveHazoccReportedOnJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIllnessReport
        /// </summary>
        Task<UpdateResponse<IllnessReport>> SaveIllnessReport(IllnessReport entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIllnessReportSummary
        /// </summary>
        Task<UpdateResponse<IllnessReportSummary>> SaveIllnessReportSummary(IllnessReportSummary entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncident
        /// </summary>
        Task<UpdateResponse<Incident>> SaveIncident(Incident entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentAction
        /// </summary>
        Task<UpdateResponse<IncidentAction>> SaveIncidentAction(IncidentAction entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentDetAcc
        /// </summary>
        Task<UpdateResponse<IncidentDetailedAcc>> SaveIncidentDetAcc(IncidentDetailedAcc entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentDetInc
        /// </summary>
        Task<UpdateResponse<IncidentDetailedInc>> SaveIncidentDetInc(IncidentDetailedInc entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentDetPerAcc
        /// </summary>
        Task<UpdateResponse<IncidentDetailedPerAcc>> SaveIncidentDetPerAcc(IncidentDetailedPerAcc entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentEventDetail
        /// </summary>
        Task<UpdateResponse<IncidentEventDetail>> SaveIncidentEventDetail(IncidentEventDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentLight
        /// </summary>
        Task<UpdateResponse<IncidentLight>> SaveIncidentLight(IncidentLight entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentNotification
        /// </summary>
        Task<UpdateResponse<IncidentNotification>> SaveIncidentNotification(IncidentNotification entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentPreview
        /// </summary>
        Task<bool> SaveIncidentPreview(IncidentPreview entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentSummary
        /// </summary>
        Task<UpdateResponse<HazOccIncidentSummary>> SaveIncidentSummary(HazOccIncidentSummary entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveIncidentWitness
        /// </summary>
        Task<UpdateResponse<IncidentWitness>> SaveIncidentWitness(IncidentWitness entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveNearMissEventDetail
        /// </summary>
        Task<UpdateResponse<NearMissEventDetail>> SaveNearMissEventDetail(NearMissEventDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveNearMissSummary
        /// </summary>
        Task<UpdateResponse<NearMissSummary>> SaveNearMissSummary(NearMissSummary entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveObservationSummary
        /// </summary>
        Task<UpdateResponse<ObservationSummary>> SaveObservationSummary(ObservationSummary entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeAccidentEventDetail
        /// </summary>
        Task<UpdateResponse<OfficeAccidentEventDetail>> SaveOfficeAccidentEventDetail(OfficeAccidentEventDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeAccidentSummary
        /// </summary>
        Task<UpdateResponse<OfficeAccidentSummary>> SaveOfficeAccidentSummary(OfficeAccidentSummary entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeAction
        /// </summary>
        Task<UpdateResponse<OfficeAction>> SaveOfficeAction(OfficeAction entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOcc
        /// </summary>
        Task<UpdateResponse<OfficeHazOccDetail>> SaveOfficeHazOcc(OfficeHazOccDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccDirectCauses
        /// </summary>
        Task<UpdateResponse<OfficeHazOccDirectCause>> SaveOfficeHazOccDirectCauses(SaveOfficeHazOccCausesRequest saverequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccInitialFinding
        /// </summary>
        Task<UpdateResponse<OfficeHazOccInitialFinding>> SaveOfficeHazOccInitialFinding(OfficeHazOccInitialFinding entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccInvestigationFinding
        /// </summary>
        Task<UpdateResponse<OfficeHazOccInvestigationFinding>> SaveOfficeHazOccInvestigationFinding(OfficeHazOccInvestigationFinding entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccNearMissSummary
        /// </summary>
        Task<UpdateResponse<OfficeHazOccNearMissSummary>> SaveOfficeHazOccNearMissSummary(OfficeHazOccNearMissSummary entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccNotification
        /// </summary>
        Task<UpdateResponse<OfficeHazOccNotification>> SaveOfficeHazOccNotification(OfficeHazOccNotification entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccObservationSummary
        /// </summary>
        Task<UpdateResponse<OfficeHazOccObservationSummary>> SaveOfficeHazOccObservationSummary(OfficeHazOccObservationSummary entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccQuestionnaires
        /// </summary>
        Task<UpdateResponse<OfficeHazOccQuestionnaireResponse>> SaveOfficeHazOccQuestionnaires(HazOccQuestionnaireRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccRootCauses
        /// </summary>
        Task<UpdateResponse<OfficeHazOccRootCause>> SaveOfficeHazOccRootCauses(SaveOfficeHazOccRootCausesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeHazOccWitness
        /// </summary>
        Task<UpdateResponse<OfficeHazOccWitness>> SaveOfficeHazOccWitness(OfficeHazOccWitness entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeNearMissEventDetail
        /// </summary>
        Task<UpdateResponse<OfficeHazOccNearMissEventDetail>> SaveOfficeNearMissEventDetail(OfficeHazOccNearMissEventDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeThirdPartyAccidentDetail
        /// </summary>
        Task<UpdateResponse<OfficeThirdPartyAccidentDetail>> SaveOfficeThirdPartyAccidentDetail(OfficeThirdPartyAccidentDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeUserAccidentDetail
        /// </summary>
        Task<UpdateResponse<OfficeUserAccidentDetail>> SaveOfficeUserAccidentDetail(OfficeUserAccidentDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeUserDoctorsReport
        /// </summary>
        Task<UpdateResponse<OfficeUserDoctorsReport>> SaveOfficeUserDoctorsReport(OfficeUserDoctorsReport entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveOfficeUserTreatmentDetail
        /// </summary>
        Task<UpdateResponse<OfficeUserTreatmentDetail>> SaveOfficeUserTreatmentDetail(OfficeUserTreatmentDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SavePassengerAccidentDetail
        /// </summary>
        Task<UpdateResponse<HazOccPassengerAccidentDetail>> SavePassengerAccidentDetail(HazOccPassengerAccidentDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SavePassengerDoctorsReport
        /// </summary>
        Task<UpdateResponse<PassengerDoctorsReport>> SavePassengerDoctorsReport(PassengerDoctorsReport entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SavePassengerTreatmentDetail
        /// </summary>
        Task<UpdateResponse<PassengerTreatmentDetail>> SavePassengerTreatmentDetail(PassengerTreatmentDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/SaveThirdPartyAccidentDetail
        /// </summary>
        Task<UpdateResponse<HazOccThirdPartyAccidentDetail>> SaveThirdPartyAccidentDetail(HazOccThirdPartyAccidentDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/SendHazOccReportForReview
        /// </summary>
        Task<UpdateResponse<bool>> SendHazOccReportForReview(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/UnMapParentHazOccReport
        /// </summary>
        Task<UpdateResponse<bool>> UnMapParentHazOccReport(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHazoccAPI/UpdateHazocccReportClosureComments
        /// </summary>
        Task<UpdateResponse<bool>> UpdateHazocccReportClosureComments(UpdateClosureCommentRequest updateClosureCommentRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHazoccAPI/ValidateClosedIncident
        /// </summary>
        Task<bool> ValidateClosedIncident(object identifier, CancellationToken cancellationToken);
    }
}

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Requisition;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.VesselDashboard;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.Dtos;
using EvraTo.Contracts.Response.Marine.VesselManagement;
using EvraTo.Contracts.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Model.Marine.Eforms;
using EvraTo.Framework.Common.Model.Marine.EnvironmentManager;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.Model.Marine.MOCLibrary;
using EvraTo.Framework.Common.Model.Marine.Maintainer.InspectionTemplate;
using EvraTo.Framework.Common.Model.Marine.ManagementOfChange;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.SEEMP;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.ViewModels.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.Widget;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarineAPI web API.
    /// </summary>
    public interface ISSMarineAPI
    {
        /// <summary>
        /// GET api/v1/SSMarineAPI/CancelTechnicalDefect
        /// </summary>
        Task<UpdateResponse<bool>> CancelTechnicalDefect(string hdwId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/CheckIfItemAlreadyAssociatedInModule
        /// </summary>
        Task<bool?> CheckIfItemAlreadyAssociatedInModule(CheckVesModuleAssociationRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/CloseVoiRating
        /// </summary>
        Task<UpdateResponse<CloseVoiRatingRequest>> CloseVoiRating(CloseVoiRatingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/CopyComponentsAcrossCabinArea
        /// </summary>
        Task<bool> CopyComponentsAcrossCabinArea(CopyComponentAcrossCabinRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/CopyMultipleComponentsAcrossCabins
        /// </summary>
        Task<bool> CopyMultipleComponentsAcrossCabins(CopyComponentAcrossCabinRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/DeleteBunkeringFuel
        /// </summary>
        Task<UpdateResponse<bool>> DeleteBunkeringFuel(VesselSpecificAttribute request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/DeleteInspectionTemplateSectionDetail
        /// </summary>
        Task<UpdateResponse<bool>> DeleteInspectionTemplateSectionDetail(DeleteInspectionTemplateSectionDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/DeleteSupportingDocument
        /// </summary>
        Task<UpdateResponse<bool>> DeleteSupportingDocument(string cloudDocumentIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/DeleteVesselEPermits
        /// </summary>
        Task<UpdateResponse<bool>> DeleteVesselEPermits(EvraTo.Framework.Common.Model.Marine.VesselEPermit.DeleteVesselEPermitRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/DetachVesselContractSupplier
        /// </summary>
        Task<UpdateResponse<VesselContractSupplierDetails>> DetachVesselContractSupplier(string vcsId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetCIIFuelCorrectionDetails
        /// </summary>
        Task<PosFuelCorrectionDetail> GetCIIFuelCorrectionDetails(PosFuelCorrectionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetCabinListWithChildSystemArea
        /// </summary>
        Task<List<HDMComponentStructureResponse>> GetCabinListWithChildSystemArea(HDMComponentStructureRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetCommunicationTypes
        /// </summary>
        Task<List<CommunicationTypeDetail>> GetCommunicationTypes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetComponentListToCopy
        /// </summary>
        Task<List<HDMComponentStructureResponse>> GetComponentListToCopy(HDMComponentStructureRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetComponentListToCopyAcrossCabins
        /// </summary>
        Task<List<HDMComponentStructureResponse>> GetComponentListToCopyAcrossCabins(HDMComponentStructureRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetComponentListToRemove
        /// </summary>
        Task<List<HDMComponentStructureResponse>> GetComponentListToRemove(HDMComponentStructureRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetComponentSupplierDetailById
        /// </summary>
        Task<List<ComponentSupplierDetails>> GetComponentSupplierDetailById(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetComponentsBySection
        /// </summary>
        Task<List<HotelDefectComponentDetailResponse>> GetComponentsBySection(HotelDefectComponentDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetDocumentDetailForMapping
        /// </summary>
        Task<List<CertificateDocumentForMappingResponse>> GetDocumentDetailForMapping(CertificateDocumentForMappingRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetEPermitDetailsByEphId
        /// </summary>
        Task<VesselEPermitDetails> GetEPermitDetailsByEphId(string ephId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetEPermitsMaintainerList
        /// </summary>
        Task<List<EPermitMaintainerResponse>> GetEPermitsMaintainerList(EPermitMaintainerRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetEformTemplatesEntity
        /// </summary>
        Task<EformTemplateResponse> GetEformTemplatesEntity(string eformTemplateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetFleetLookupSearchPaged
        /// </summary>
        Task<PagedResponse<List<FleetDetailResponse>>> GetFleetLookupSearchPaged(FleetLookupSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHODOverviewWorkBasket
        /// </summary>
        Task<PagedResponse<List<HotelDefectWorkBasketResponse>>> GetHODOverviewWorkBasket(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHazOccPendingActions
        /// </summary>
        Task<PagedResponse<List<HazOccPendingActionResponse>>> GetHazOccPendingActions(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHazOccStatDetail
        /// </summary>
        Task<List<HazOccStatDetailResponse>> GetHazOccStatDetail(HazOccStatDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHazoccDashboardDetail
        /// </summary>
        Task<HazOccDashboardDetail> GetHazoccDashboardDetail(HazoccDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHazoccLastTwelveMonthSummary
        /// </summary>
        Task<List<IncidentMonthSummary>> GetHazoccLastTwelveMonthSummary(HazoccLastTwelveMonthSummaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHotelDefectAttribute
        /// </summary>
        Task<List<HotelDefectAttributeDetail>> GetHotelDefectAttribute(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHotelDefectDashboardDetail
        /// </summary>
        Task<List<HotelDefectDashboardResponse>> GetHotelDefectDashboardDetail(HotelDefectDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetHotelDefectDetailById
        /// </summary>
        Task<HotelDefectWorkBasketResponse> GetHotelDefectDetailById(string vesId, object hdwId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHotelDefectWorkBasket
        /// </summary>
        Task<PagedResponse<List<HotelDefectWorkBasketResponse>>> GetHotelDefectWorkBasket(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetInspectionManagerDashboardDetail
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Marine.InspectionManager.InspectionManagerDashboardDetail> GetInspectionManagerDashboardDetail(InspectionManagerDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetJSADashboardDetail
        /// </summary>
        Task<List<JobSafetyAnalysisDashboardResponse>> GetJSADashboardDetail(JobSafetyAnalysisDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetJSALinkedWorkOrders
        /// </summary>
        Task<List<JsaLinkedWoDetailResponse>> GetJSALinkedWorkOrders(JSALinkedWorkOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetJsaAttributeDetail
        /// </summary>
        Task<List<JsaAttributeLookupDetailResponse>> GetJsaAttributeDetail(List<string> lookupcodes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetJsaLinkedWoDetail
        /// </summary>
        Task<List<JsaLinkedWoDetailResponse>> GetJsaLinkedWoDetail(JsaLinkedWoRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetJsaPossibleScenarios
        /// </summary>
        Task<List<JsaPossibleScenarioResponse>> GetJsaPossibleScenarios(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetJsaStatusTracker
        /// </summary>
        Task<List<JsaStatusTrackerResponse>> GetJsaStatusTracker(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkOrdersTotalCount
        /// </summary>
        Task<int> GetLinkOrdersTotalCount(OrderTotalLinkCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedBreakInPassageDetails
        /// </summary>
        Task<List<BreakInHeaderResponse>> GetLinkedBreakInPassageDetails(VesModuleAssociationDetail request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedDefectWorkOrders
        /// </summary>
        Task<List<LinkedDefectWorkOrderDetail>> GetLinkedDefectWorkOrders(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedEPermit
        /// </summary>
        Task<List<LinkedEPermitDetailResponse>> GetLinkedEPermit(LinkedEpermitDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetLinkedEPermitDetailsByEphId
        /// </summary>
        Task<LinkedEPermitDetails> GetLinkedEPermitDetailsByEphId(object ephId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedJsaDefectDetails
        /// </summary>
        Task<List<LinkedJsaDefectDetailResponse>> GetLinkedJsaDefectDetails(LinkedJsaDefectDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedMocTasks
        /// </summary>
        Task<List<LinkedMocTaskDetailResponse>> GetLinkedMocTasks(LinkedMocTaskDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedOrdersCertificates
        /// </summary>
        Task<List<LinkedOrdersCertificateResponse>> GetLinkedOrdersCertificates(LinkedOrdersModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedOrdersFindings
        /// </summary>
        Task<List<LinkedOrdersFindingResponse>> GetLinkedOrdersFindings(LinkedOrdersModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedOrdersMocTask
        /// </summary>
        Task<List<LinkedOrdersMOCTaskResponse>> GetLinkedOrdersMocTask(LinkedOrdersModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMaintainerMappedRiskAssessmentDetail
        /// </summary>
        Task<MappedMaintainerRiskAssessmentDetail> GetMaintainerMappedRiskAssessmentDetail(GetMappedMaintainerRiskAssessmentDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMaintenanceAttributeDetail
        /// </summary>
        Task<List<MaintenanceAttributeLookup>> GetMaintenanceAttributeDetail(MaintenanceAttributeDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetMappedRolesAndRanksByInspectionTypeId
        /// </summary>
        Task<List<string>> GetMappedRolesAndRanksByInspectionTypeId(string inspectiontypeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMappedVesselListPaged
        /// </summary>
        Task<PagedResponse<List<MarineVesselDetailResponse>>> GetMappedVesselListPaged(MarineVesselDetailRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMarineCausationDetail
        /// </summary>
        Task<List<MarineCausationDetail>> GetMarineCausationDetail(MarineCausationDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMarineCorrectiveActionDetail
        /// </summary>
        Task<List<MarineCorrectiveActionDetail>> GetMarineCorrectiveActionDetail(MarineCorrectiveActionDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMarineMappedVessel
        /// </summary>
        Task<MarineVesselMappingDetail> GetMarineMappedVessel(MarineVesselMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetMarketPlaceText
        /// </summary>
        Task<List<MarketPlaceTextResponse>> GetMarketPlaceText(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMaxRisk
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Marine.Common.MaxRiskResponse> GetMaxRisk(EvraTo.Framework.Common.Model.Marine.Common.GetMaxRiskRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMyTasksStatisticsHeader
        /// </summary>
        Task<List<StatisticsHeaderResponse>> GetMyTasksStatisticsHeader(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetSeaPassageHeaderDetails
        /// </summary>
        Task<SeaPassageHeaderDetailResponse> GetSeaPassageHeaderDetails(SeaPassageHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetSecRoles
        /// </summary>
        Task<List<SecRoleResponse>> GetSecRoles(SecRoleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetSeempPlanningGeneralDetails
        /// </summary>
        Task<SeempPlanningVesselDetails> GetSeempPlanningGeneralDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVRulesEditList
        /// </summary>
        Task<List<IncManVRulesResponse>> GetVRulesEditList(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVRulesList
        /// </summary>
        Task<List<IncManVRulesResponse>> GetVRulesList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselAttributeLookup
        /// </summary>
        Task<List<VesselAttributeLookupResponse>> GetVesselAttributeLookup(List<string> enumList, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselBilgeTank
        /// </summary>
        Task<List<VesselTankBilgeDetails>> GetVesselBilgeTank(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselBunkerList
        /// </summary>
        Task<List<VesselBunkerDetails>> GetVesselBunkerList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselCommunicationById
        /// </summary>
        Task<VesselCommunicationDetails> GetVesselCommunicationById(string vesselCommunicationId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselCommunications
        /// </summary>
        Task<List<VesselCommunicationDetails>> GetVesselCommunications(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselCurrentOwnerDetail
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail> GetVesselCurrentOwnerDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselDashboardEngineLogbookDetail
        /// </summary>
        Task<VesselDashboardEngineLogbookResponse> GetVesselDashboardEngineLogbookDetail(VesselDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselDashboartalteFenDetail
        /// </summary>
        Task<VoyageReporting> GetVesselDashboartalteFenDetail(VesselDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselDimensionById
        /// </summary>
        Task<VesselDetail> GetVesselDimensionById(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselDischargeStatistics
        /// </summary>
        Task<List<VesselDischargeResponse>> GetVesselDischargeStatistics(VesselDischargeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselEPermitLegends
        /// </summary>
        Task<VesselEPermitLegendsResponse> GetVesselEPermitLegends(VesselEPermitLegendsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselEPermitSectionsByEpmId
        /// </summary>
        Task<List<VesselEPermitSectionDetail>> GetVesselEPermitSectionsByEpmId(VesselEPermitDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselEPermitStatusTrackers
        /// </summary>
        Task<List<VesselEPermitStatusTrackerResponse>> GetVesselEPermitStatusTrackers(VesselEPermitStatusTrackerRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselGeneralDetails
        /// </summary>
        Task<VesselDetail> GetVesselGeneralDetails(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselHeaderDetail
        /// </summary>
        Task<VesselPreview> GetVesselHeaderDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselInsuranceDetails
        /// </summary>
        Task<VesselExtraInfoDetails> GetVesselInsuranceDetails(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselInsuranceTabDetails
        /// </summary>
        Task<VesselInsuranceTabDetailsResponse> GetVesselInsuranceTabDetails(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselLookupSearch
        /// </summary>
        Task<List<ManagementVesselDetail>> GetVesselLookupSearch(VesselLookupSearchRequest vesselFilter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselManagementCrewProfileDetail
        /// </summary>
        Task<VesselCrewProfileResponse> GetVesselManagementCrewProfileDetail(VesselCrewProfileRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselManagementOfficeHistory
        /// </summary>
        Task<List<VesselManagementOfficeHistoryResponse>> GetVesselManagementOfficeHistory(VesselManagementOfficeHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselManagementProcurementProfileDetail
        /// </summary>
        Task<VesselManagementProcurementProfileResponse> GetVesselManagementProcurementProfileDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselResponsibilityUserList
        /// </summary>
        Task<List<VesselResponsibilityUserDetail>> GetVesselResponsibilityUserList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselSludgeOilTank
        /// </summary>
        Task<List<VesselTankSludgeOilDetails>> GetVesselSludgeOilTank(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselSpecificAttributeValues
        /// </summary>
        Task<List<VesselAttributeSpecificValue>> GetVesselSpecificAttributeValues(VesselAttributeSpecificValueReq vesselSpecificAttributes, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselTankBallList
        /// </summary>
        Task<List<VesselTankBallDetails>> GetVesselTankBallList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselTankLubeOilList
        /// </summary>
        Task<List<VesselTankLubeOilDetails>> GetVesselTankLubeOilList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselTechnicalFleet
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Marine.InspectionManager.VesselTechnicalDetailResponse>> GetVesselTechnicalFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselTechnicalOffice
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Marine.InspectionManager.VesselTechnicalDetailResponse>> GetVesselTechnicalOffice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselVoiRating
        /// </summary>
        Task<VesselVoiRatingResponse> GetVesselVoiRating(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselVoiRatingDetails
        /// </summary>
        Task<PagedResponse<List<VesselVoiRatingDetail>>> GetVesselVoiRatingDetails(VesselVoiRatingDetailRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVoiRatingBySourceId
        /// </summary>
        Task<VoiRatingDetailResponse> GetVoiRatingBySourceId(VoiRatingDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVoiRatingDetailByRatingId
        /// </summary>
        Task<VoiRatingResponse> GetVoiRatingDetailByRatingId(string ratingId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVoiRatings
        /// </summary>
        Task<List<VoiRatingResponse>> GetVoiRatings(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/RemoveComponentsAcrossCabinArea
        /// </summary>
        Task<bool> RemoveComponentsAcrossCabinArea(List<string> selectedComponentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveApplicableBunkerFuelTypes
        /// </summary>
        Task<UpdateResponse<bool>> SaveApplicableBunkerFuelTypes(List<VesselSpecificAttribute> attributeList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveAuthorizeVesContractSupplierDetail
        /// </summary>
        Task<bool> SaveAuthorizeVesContractSupplierDetail(AuthorizeVesselDetailsRequest authorise, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveCIIFuelCorrectionDetails
        /// </summary>
        Task<UpdateResponse<PosFuelCorrectionDetail>> SaveCIIFuelCorrectionDetails(PosFuelCorrectionDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveCharterCruiseDetail
        /// </summary>
        Task<UpdateResponse<CharterCruiseDetail>> SaveCharterCruiseDetail(CharterCruiseDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveCorrectiveActionDetail
        /// </summary>
        Task<UpdateResponse<SaveMarineCorrectiveActionRequest>> SaveCorrectiveActionDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveEditedVRules
        /// </summary>
        Task<object> SaveEditedVRules(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveMOCLibraryDetail
        /// </summary>
        Task<UpdateResponse<MOCLibraryDetail>> SaveMOCLibraryDetail(MOCLibraryDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveMaintainerRiskAssessmentDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveMaintainerRiskAssessmentDetail(SaveMaintainerRiskAssessmentDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveMarineCausationDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveMarineCausationDetail(SaveMarineCausationRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveSparesBarcodeDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveSparesBarcodeDetail(BarcodeGenerationRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesContractSupplierDetail
        /// </summary>
        Task<UpdateResponse<VesselContractSupplierDetails>> SaveVesContractSupplierDetail(VesselContractSupplierRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVessel
        /// </summary>
        Task<UpdateResponse<VesselDetail>> SaveVessel(VesselRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselBilgeTanks
        /// </summary>
        Task<UpdateResponse<List<VesselTankBilgeDetails>>> SaveVesselBilgeTanks(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselBunkerOil
        /// </summary>
        Task<UpdateResponse<List<VesselBunkerDetails>>> SaveVesselBunkerOil(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselCommunication
        /// </summary>
        Task<UpdateResponse<VesselCommunicationDetails>> SaveVesselCommunication(VesselCommunicationRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselDimension
        /// </summary>
        Task<UpdateResponse<VesselDetail>> SaveVesselDimension(VesselDimensionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselEPermitDetails
        /// </summary>
        Task<UpdateResponse<VesselEPermitDetails>> SaveVesselEPermitDetails(VesselEPermitDetails entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselInsurance
        /// </summary>
        Task<UpdateResponse<VesselExtraInfoDetails>> SaveVesselInsurance(VesselInsuranceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselManagementDetail
        /// </summary>
        Task<UpdateResponse<EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail>> SaveVesselManagementDetail(SaveVesselManagementRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselModuleAssociationMapping
        /// </summary>
        Task<UpdateResponse<bool>> SaveVesselModuleAssociationMapping(VesselModuleAssociationRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselSludgeOilTank
        /// </summary>
        Task<UpdateResponse<List<VesselTankSludgeOilDetails>>> SaveVesselSludgeOilTank(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselTankBall
        /// </summary>
        Task<UpdateResponse<List<VesselTankBallDetails>>> SaveVesselTankBall(VesselTankBallastRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselTankLubeOil
        /// </summary>
        Task<UpdateResponse<List<VesselTankLubeOilDetails>>> SaveVesselTankLubeOil(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselTypeMapping
        /// </summary>
        Task<UpdateResponse<bool>> SaveVesselTypeMapping(VesselTypeMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVoiRating
        /// </summary>
        Task<UpdateResponse<VoiRatingDetailResponse>> SaveVoiRating(VoiRatingDetailResponse voiRatingDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/UpdateVesselEPermitStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateVesselEPermitStatus(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/ValidateHotelDefectReportWorkDone
        /// </summary>
        Task<bool> ValidateHotelDefectReportWorkDone(object hdwId, CancellationToken cancellationToken);
    }
}

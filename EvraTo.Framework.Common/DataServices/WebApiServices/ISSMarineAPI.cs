using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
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
        Task<bool?> CheckIfItemAlreadyAssociatedInModule(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/CloseVoiRating
        /// </summary>
        Task<object> CloseVoiRating(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/CopyComponentsAcrossCabinArea
        /// </summary>
        Task<bool> CopyComponentsAcrossCabinArea(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/CopyMultipleComponentsAcrossCabins
        /// </summary>
        Task<bool> CopyMultipleComponentsAcrossCabins(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/DeleteBunkeringFuel
        /// </summary>
        Task<UpdateResponse<bool>> DeleteBunkeringFuel(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/DeleteInspectionTemplateSectionDetail
        /// </summary>
        Task<UpdateResponse<bool>> DeleteInspectionTemplateSectionDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/DeleteSupportingDocument
        /// </summary>
        Task<UpdateResponse<bool>> DeleteSupportingDocument(object cloudDocumentIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/DeleteVesselEPermits
        /// </summary>
        Task<UpdateResponse<bool>> DeleteVesselEPermits(PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/DetachVesselContractSupplier
        /// </summary>
        Task<object> DetachVesselContractSupplier(object vcsId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetCIIFuelCorrectionDetails
        /// </summary>
        Task<object> GetCIIFuelCorrectionDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetCabinListWithChildSystemArea
        /// </summary>
        Task<object> GetCabinListWithChildSystemArea(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetCommunicationTypes
        /// </summary>
        Task<object> GetCommunicationTypes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetComponentListToCopy
        /// </summary>
        Task<object> GetComponentListToCopy(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetComponentListToCopyAcrossCabins
        /// </summary>
        Task<object> GetComponentListToCopyAcrossCabins(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetComponentListToRemove
        /// </summary>
        Task<object> GetComponentListToRemove(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetComponentSupplierDetailById
        /// </summary>
        Task<object> GetComponentSupplierDetailById(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetComponentsBySection
        /// </summary>
        Task<object> GetComponentsBySection(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetDocumentDetailForMapping
        /// </summary>
        Task<object> GetDocumentDetailForMapping(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetEPermitDetailsByEphId
        /// </summary>
        Task<bool> GetEPermitDetailsByEphId(string ephId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetEPermitsMaintainerList
        /// </summary>
        Task<object> GetEPermitsMaintainerList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetEformTemplatesEntity
        /// </summary>
        Task<object> GetEformTemplatesEntity(string eformTemplateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetFleetLookupSearchPaged
        /// </summary>
        Task<object> GetFleetLookupSearchPaged(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHODOverviewWorkBasket
        /// </summary>
        Task<object> GetHODOverviewWorkBasket(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHazOccPendingActions
        /// </summary>
        Task<object> GetHazOccPendingActions(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHazOccStatDetail
        /// </summary>
        Task<object> GetHazOccStatDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHazoccDashboardDetail
        /// </summary>
        Task<object> GetHazoccDashboardDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHazoccLastTwelveMonthSummary
        /// </summary>
        Task<object> GetHazoccLastTwelveMonthSummary(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHotelDefectAttribute
        /// </summary>
        Task<object> GetHotelDefectAttribute(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHotelDefectDashboardDetail
        /// </summary>
        Task<object> GetHotelDefectDashboardDetail(HotelDefectManagerStartParameter request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetHotelDefectDetailById
        /// </summary>
        Task<object> GetHotelDefectDetailById(string vesId, object hdwId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetHotelDefectWorkBasket
        /// </summary>
        Task<object> GetHotelDefectWorkBasket(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetInspectionManagerDashboardDetail
        /// </summary>
        Task<object> GetInspectionManagerDashboardDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetJSADashboardDetail
        /// </summary>
        Task<object> GetJSADashboardDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetJSALinkedWorkOrders
        /// </summary>
        Task<object> GetJSALinkedWorkOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetJsaAttributeDetail
        /// </summary>
        Task<UpdateResponse<bool>> GetJsaAttributeDetail(List<string> lookupcodes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetJsaLinkedWoDetail
        /// </summary>
        Task<object> GetJsaLinkedWoDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetJsaPossibleScenarios
        /// </summary>
        Task<object> GetJsaPossibleScenarios(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetJsaStatusTracker
        /// </summary>
        Task<object> GetJsaStatusTracker(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkOrdersTotalCount
        /// </summary>
        Task<int> GetLinkOrdersTotalCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedBreakInPassageDetails
        /// </summary>
        Task<UpdateResponse<bool>> GetLinkedBreakInPassageDetails(DefectManagerStartParameter request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedDefectWorkOrders
        /// </summary>
        Task<object> GetLinkedDefectWorkOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedEPermit
        /// </summary>
        Task<object> GetLinkedEPermit(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetLinkedEPermitDetailsByEphId
        /// </summary>
        Task<object> GetLinkedEPermitDetailsByEphId(object ephId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedJsaDefectDetails
        /// </summary>
        Task<object> GetLinkedJsaDefectDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedMocTasks
        /// </summary>
        Task<object> GetLinkedMocTasks(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedOrdersCertificates
        /// </summary>
        Task<object> GetLinkedOrdersCertificates(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedOrdersFindings
        /// </summary>
        Task<object> GetLinkedOrdersFindings(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetLinkedOrdersMocTask
        /// </summary>
        Task<object> GetLinkedOrdersMocTask(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMaintainerMappedRiskAssessmentDetail
        /// </summary>
        Task<object> GetMaintainerMappedRiskAssessmentDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMaintenanceAttributeDetail
        /// </summary>
        Task<UpdateResponse<bool>> GetMaintenanceAttributeDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetMappedRolesAndRanksByInspectionTypeId
        /// </summary>
        Task<List<string>> GetMappedRolesAndRanksByInspectionTypeId(string inspectiontypeId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMappedVesselListPaged
        /// </summary>
        Task<object> GetMappedVesselListPaged(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMarineCausationDetail
        /// </summary>
        Task<object> GetMarineCausationDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMarineCorrectiveActionDetail
        /// </summary>
        Task<object> GetMarineCorrectiveActionDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMarineMappedVessel
        /// </summary>
        Task<object> GetMarineMappedVessel(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetMarketPlaceText
        /// </summary>
        Task<object> GetMarketPlaceText(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMaxRisk
        /// </summary>
        Task<object> GetMaxRisk(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetMyTasksStatisticsHeader
        /// </summary>
        Task<object> GetMyTasksStatisticsHeader(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetSeaPassageHeaderDetails
        /// </summary>
        Task<UpdateResponse<bool>> GetSeaPassageHeaderDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetSecRoles
        /// </summary>
        Task<bool> GetSecRoles(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetSeempPlanningGeneralDetails
        /// </summary>
        Task<object> GetSeempPlanningGeneralDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVRulesEditList
        /// </summary>
        Task<object> GetVRulesEditList(string incidentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVRulesList
        /// </summary>
        Task<object> GetVRulesList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselAttributeLookup
        /// </summary>
        Task<object> GetVesselAttributeLookup(List<string> enumList, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselBilgeTank
        /// </summary>
        Task<object> GetVesselBilgeTank(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselBunkerList
        /// </summary>
        Task<object> GetVesselBunkerList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselCommunicationById
        /// </summary>
        Task<object> GetVesselCommunicationById(string vesselCommunicationId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselCommunications
        /// </summary>
        Task<object> GetVesselCommunications(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselCurrentOwnerDetail
        /// </summary>
        Task<object> GetVesselCurrentOwnerDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselDashboardEngineLogbookDetail
        /// </summary>
        Task<object> GetVesselDashboardEngineLogbookDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselDashboartalteFenDetail
        /// </summary>
        Task<object> GetVesselDashboartalteFenDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselDimensionById
        /// </summary>
        Task<object> GetVesselDimensionById(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselDischargeStatistics
        /// </summary>
        Task<object> GetVesselDischargeStatistics(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselEPermitLegends
        /// </summary>
        Task<object> GetVesselEPermitLegends(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselEPermitSectionsByEpmId
        /// </summary>
        Task<object> GetVesselEPermitSectionsByEpmId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselEPermitStatusTrackers
        /// </summary>
        Task<object> GetVesselEPermitStatusTrackers(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselGeneralDetails
        /// </summary>
        Task<object> GetVesselGeneralDetails(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselHeaderDetail
        /// </summary>
        Task<object> GetVesselHeaderDetail(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselInsuranceDetails
        /// </summary>
        Task<object> GetVesselInsuranceDetails(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselInsuranceTabDetails
        /// </summary>
        Task<object> GetVesselInsuranceTabDetails(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselLookupSearch
        /// </summary>
        Task<object> GetVesselLookupSearch(object vesselFilter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselManagementCrewProfileDetail
        /// </summary>
        Task<object> GetVesselManagementCrewProfileDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselManagementOfficeHistory
        /// </summary>
        Task<object> GetVesselManagementOfficeHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselManagementProcurementProfileDetail
        /// </summary>
        Task<object> GetVesselManagementProcurementProfileDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselResponsibilityUserList
        /// </summary>
        Task<object> GetVesselResponsibilityUserList(object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselSludgeOilTank
        /// </summary>
        Task<object> GetVesselSludgeOilTank(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselSpecificAttributeValues
        /// </summary>
        Task<object> GetVesselSpecificAttributeValues(object vesselSpecificAttributes, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselTankBallList
        /// </summary>
        Task<object> GetVesselTankBallList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselTankLubeOilList
        /// </summary>
        Task<object> GetVesselTankLubeOilList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselTechnicalFleet
        /// </summary>
        Task<object> GetVesselTechnicalFleet(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselTechnicalOffice
        /// </summary>
        Task<object> GetVesselTechnicalOffice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVesselVoiRating
        /// </summary>
        Task<object> GetVesselVoiRating(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVesselVoiRatingDetails
        /// </summary>
        Task<object> GetVesselVoiRatingDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/GetVoiRatingBySourceId
        /// </summary>
        Task<object> GetVoiRatingBySourceId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVoiRatingDetailByRatingId
        /// </summary>
        Task<object> GetVoiRatingDetailByRatingId(string ratingId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/GetVoiRatings
        /// </summary>
        Task<object> GetVoiRatings(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/RemoveComponentsAcrossCabinArea
        /// </summary>
        Task<bool> RemoveComponentsAcrossCabinArea(List<string> selectedComponentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveApplicableBunkerFuelTypes
        /// </summary>
        Task<UpdateResponse<bool>> SaveApplicableBunkerFuelTypes(object attributeList, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/SaveAuthorizeVesContractSupplierDetail
        /// </summary>
        Task<bool> SaveAuthorizeVesContractSupplierDetail(object authorise, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveCIIFuelCorrectionDetails
        /// </summary>
        Task<object> SaveCIIFuelCorrectionDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveCharterCruiseDetail
        /// </summary>
        Task<object> SaveCharterCruiseDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveCorrectiveActionDetail
        /// </summary>
        Task<object> SaveCorrectiveActionDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveEditedVRules
        /// </summary>
        Task<object> SaveEditedVRules(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveMOCLibraryDetail
        /// </summary>
        Task<object> SaveMOCLibraryDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/SaveMaintainerRiskAssessmentDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveMaintainerRiskAssessmentDetail(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveMarineCausationDetail
        /// </summary>
        Task<object> SaveMarineCausationDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveSparesBarcodeDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveSparesBarcodeDetail(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesContractSupplierDetail
        /// </summary>
        Task<object> SaveVesContractSupplierDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVessel
        /// </summary>
        Task<object> SaveVessel(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselBilgeTanks
        /// </summary>
        Task<object> SaveVesselBilgeTanks(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselBunkerOil
        /// </summary>
        Task<object> SaveVesselBunkerOil(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselCommunication
        /// </summary>
        Task<object> SaveVesselCommunication(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselDimension
        /// </summary>
        Task<object> SaveVesselDimension(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselEPermitDetails
        /// </summary>
        Task<object> SaveVesselEPermitDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselInsurance
        /// </summary>
        Task<object> SaveVesselInsurance(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselManagementDetail
        /// </summary>
        Task<object> SaveVesselManagementDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselModuleAssociationMapping
        /// </summary>
        Task<UpdateResponse<bool>> SaveVesselModuleAssociationMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselSludgeOilTank
        /// </summary>
        Task<object> SaveVesselSludgeOilTank(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselTankBall
        /// </summary>
        Task<object> SaveVesselTankBall(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselTankLubeOil
        /// </summary>
        Task<object> SaveVesselTankLubeOil(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVesselTypeMapping
        /// </summary>
        Task<UpdateResponse<bool>> SaveVesselTypeMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/SaveVoiRating
        /// </summary>
        Task<object> SaveVoiRating(object voiRatingDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineAPI/UpdateVesselEPermitStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateVesselEPermitStatus(PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineAPI/ValidateHotelDefectReportWorkDone
        /// </summary>
        Task<bool> ValidateHotelDefectReportWorkDone(object hdwId, CancellationToken cancellationToken);
    }
}

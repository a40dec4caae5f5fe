using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineAPI web API at the address in appSettings["SSMarineAPI"].
    /// </summary>
    public class SSMarineAPI : WebApiService, ISSMarineAPI
    {
        public SSMarineAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<bool>> CancelTechnicalDefect(string hdwId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/SSMarineAPI/CancelTechnicalDefect?hdwId={0}", cancellationToken, QueryString.Value(hdwId));
        }

        public Task<bool?> CheckIfItemAlreadyAssociatedInModule(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, object>("api/v1/SSMarineAPI/CheckIfItemAlreadyAssociatedInModule", request, cancellationToken);
        }

        public Task<object> CloseVoiRating(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/CloseVoiRating", request, cancellationToken);
        }

        public Task<bool> CopyComponentsAcrossCabinArea(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSMarineAPI/CopyComponentsAcrossCabinArea", request, cancellationToken);
        }

        public Task<bool> CopyMultipleComponentsAcrossCabins(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSMarineAPI/CopyMultipleComponentsAcrossCabins", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteBunkeringFuel(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSMarineAPI/DeleteBunkeringFuel", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteInspectionTemplateSectionDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSMarineAPI/DeleteInspectionTemplateSectionDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteSupportingDocument(object cloudDocumentIdentifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/SSMarineAPI/DeleteSupportingDocument?cloudDocumentIdentifier={0}", cancellationToken, QueryString.Value(cloudDocumentIdentifier));
        }

        public Task<UpdateResponse<bool>> DeleteVesselEPermits(PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, PagedRequest>("api/v1/SSMarineAPI/DeleteVesselEPermits", request, cancellationToken);
        }

        public Task<object> DetachVesselContractSupplier(object vcsId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/DetachVesselContractSupplier?vcsId={0}", cancellationToken, QueryString.Value(vcsId));
        }

        public Task<object> GetCIIFuelCorrectionDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetCIIFuelCorrectionDetails", request, cancellationToken);
        }

        public Task<object> GetCabinListWithChildSystemArea(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetCabinListWithChildSystemArea", request, cancellationToken);
        }

        public Task<object> GetCommunicationTypes(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetCommunicationTypes", cancellationToken);
        }

        public Task<object> GetComponentListToCopy(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetComponentListToCopy", request, cancellationToken);
        }

        public Task<object> GetComponentListToCopyAcrossCabins(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetComponentListToCopyAcrossCabins", request, cancellationToken);
        }

        public Task<object> GetComponentListToRemove(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetComponentListToRemove", request, cancellationToken);
        }

        public Task<object> GetComponentSupplierDetailById(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetComponentSupplierDetailById?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<object> GetComponentsBySection(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetComponentsBySection", request, cancellationToken);
        }

        public Task<object> GetDocumentDetailForMapping(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetDocumentDetailForMapping", searchRequest, cancellationToken);
        }

        public Task<bool> GetEPermitDetailsByEphId(string ephId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/SSMarineAPI/GetEPermitDetailsByEphId?ephId={0}", cancellationToken, QueryString.Value(ephId));
        }

        public Task<object> GetEPermitsMaintainerList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetEPermitsMaintainerList", request, cancellationToken);
        }

        public Task<object> GetEformTemplatesEntity(string eformTemplateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetEformTemplatesEntity?eformTemplateId={0}", cancellationToken, QueryString.Value(eformTemplateId));
        }

        public Task<object> GetFleetLookupSearchPaged(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetFleetLookupSearchPaged", searchRequest, cancellationToken);
        }

        public Task<object> GetHODOverviewWorkBasket(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetHODOverviewWorkBasket", searchRequest, cancellationToken);
        }

        public Task<object> GetHazOccPendingActions(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetHazOccPendingActions", searchRequest, cancellationToken);
        }

        public Task<object> GetHazOccStatDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetHazOccStatDetail", request, cancellationToken);
        }

        public Task<object> GetHazoccDashboardDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetHazoccDashboardDetail", request, cancellationToken);
        }

        public Task<object> GetHazoccLastTwelveMonthSummary(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetHazoccLastTwelveMonthSummary", request, cancellationToken);
        }

        public Task<object> GetHotelDefectAttribute(List<string> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>("api/v1/SSMarineAPI/GetHotelDefectAttribute", items, cancellationToken);
        }

        public Task<object> GetHotelDefectDashboardDetail(HotelDefectManagerStartParameter request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, HotelDefectManagerStartParameter>("api/v1/SSMarineAPI/GetHotelDefectDashboardDetail", request, cancellationToken);
        }

        public Task<object> GetHotelDefectDetailById(string vesId, object hdwId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetHotelDefectDetailById?vesId={0}&hdwId={1}", cancellationToken, QueryString.Value(vesId), QueryString.Value(hdwId));
        }

        public Task<object> GetHotelDefectWorkBasket(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetHotelDefectWorkBasket", searchRequest, cancellationToken);
        }

        public Task<object> GetInspectionManagerDashboardDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetInspectionManagerDashboardDetail", request, cancellationToken);
        }

        public Task<object> GetJSADashboardDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetJSADashboardDetail", request, cancellationToken);
        }

        public Task<object> GetJSALinkedWorkOrders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetJSALinkedWorkOrders", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetJsaAttributeDetail(List<string> lookupcodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<string>>("api/v1/SSMarineAPI/GetJsaAttributeDetail", lookupcodes, cancellationToken);
        }

        public Task<object> GetJsaLinkedWoDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetJsaLinkedWoDetail", request, cancellationToken);
        }

        public Task<object> GetJsaPossibleScenarios(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetJsaPossibleScenarios", request, cancellationToken);
        }

        public Task<object> GetJsaStatusTracker(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetJsaStatusTracker", request, cancellationToken);
        }

        public Task<int> GetLinkOrdersTotalCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, object>("api/v1/SSMarineAPI/GetLinkOrdersTotalCount", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetLinkedBreakInPassageDetails(DefectManagerStartParameter request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DefectManagerStartParameter>("api/v1/SSMarineAPI/GetLinkedBreakInPassageDetails", request, cancellationToken);
        }

        public Task<object> GetLinkedDefectWorkOrders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetLinkedDefectWorkOrders", request, cancellationToken);
        }

        public Task<object> GetLinkedEPermit(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetLinkedEPermit", request, cancellationToken);
        }

        public Task<object> GetLinkedEPermitDetailsByEphId(object ephId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetLinkedEPermitDetailsByEphId?ephId={0}&vesselId={1}", cancellationToken, QueryString.Value(ephId), QueryString.Value(vesselId));
        }

        public Task<object> GetLinkedJsaDefectDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetLinkedJsaDefectDetails", request, cancellationToken);
        }

        public Task<object> GetLinkedMocTasks(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetLinkedMocTasks", request, cancellationToken);
        }

        public Task<object> GetLinkedOrdersCertificates(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetLinkedOrdersCertificates", request, cancellationToken);
        }

        public Task<object> GetLinkedOrdersFindings(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetLinkedOrdersFindings", request, cancellationToken);
        }

        public Task<object> GetLinkedOrdersMocTask(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetLinkedOrdersMocTask", request, cancellationToken);
        }

        public Task<object> GetMaintainerMappedRiskAssessmentDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetMaintainerMappedRiskAssessmentDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetMaintenanceAttributeDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSMarineAPI/GetMaintenanceAttributeDetail", request, cancellationToken);
        }

        public Task<List<string>> GetMappedRolesAndRanksByInspectionTypeId(string inspectiontypeId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/SSMarineAPI/GetMappedRolesAndRanksByInspectionTypeId?inspectiontypeId={0}", cancellationToken, QueryString.Value(inspectiontypeId));
        }

        public Task<object> GetMappedVesselListPaged(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetMappedVesselListPaged", searchRequest, cancellationToken);
        }

        public Task<object> GetMarineCausationDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetMarineCausationDetail", request, cancellationToken);
        }

        public Task<object> GetMarineCorrectiveActionDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetMarineCorrectiveActionDetail", request, cancellationToken);
        }

        public Task<object> GetMarineMappedVessel(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetMarineMappedVessel", request, cancellationToken);
        }

        public Task<object> GetMarketPlaceText(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetMarketPlaceText", cancellationToken);
        }

        public Task<object> GetMaxRisk(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetMaxRisk", request, cancellationToken);
        }

        public Task<object> GetMyTasksStatisticsHeader(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetMyTasksStatisticsHeader", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetSeaPassageHeaderDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSMarineAPI/GetSeaPassageHeaderDetails", request, cancellationToken);
        }

        public Task<bool> GetSecRoles(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSMarineAPI/GetSecRoles", request, cancellationToken);
        }

        public Task<object> GetSeempPlanningGeneralDetails(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetSeempPlanningGeneralDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVRulesEditList(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVRulesEditList?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        public Task<object> GetVRulesList(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVRulesList", cancellationToken);
        }

        public Task<object> GetVesselAttributeLookup(List<string> enumList, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<object, List<string>>("api/v1/SSMarineAPI/GetVesselAttributeLookup", enumList, cancellationToken);
        }

        public Task<object> GetVesselBilgeTank(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselBilgeTank?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselBunkerList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselBunkerList", request, cancellationToken);
        }

        public Task<object> GetVesselCommunicationById(string vesselCommunicationId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselCommunicationById?vesselCommunicationId={0}", cancellationToken, QueryString.Value(vesselCommunicationId));
        }

        public Task<object> GetVesselCommunications(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselCommunications?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetVesselCurrentOwnerDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselCurrentOwnerDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselDashboardEngineLogbookDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselDashboardEngineLogbookDetail", request, cancellationToken);
        }

        public Task<object> GetVesselDashboartalteFenDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselDashboartalteFenDetail", request, cancellationToken);
        }

        public Task<object> GetVesselDimensionById(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselDimensionById?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetVesselDischargeStatistics(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselDischargeStatistics", request, cancellationToken);
        }

        public Task<object> GetVesselEPermitLegends(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselEPermitLegends", request, cancellationToken);
        }

        public Task<object> GetVesselEPermitSectionsByEpmId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselEPermitSectionsByEpmId", request, cancellationToken);
        }

        public Task<object> GetVesselEPermitStatusTrackers(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselEPermitStatusTrackers", request, cancellationToken);
        }

        public Task<object> GetVesselGeneralDetails(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselGeneralDetails?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetVesselHeaderDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselHeaderDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselInsuranceDetails(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselInsuranceDetails?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetVesselInsuranceTabDetails(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselInsuranceTabDetails?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetVesselLookupSearch(object vesselFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselLookupSearch", vesselFilter, cancellationToken);
        }

        public Task<object> GetVesselManagementCrewProfileDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselManagementCrewProfileDetail", request, cancellationToken);
        }

        public Task<object> GetVesselManagementOfficeHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselManagementOfficeHistory", request, cancellationToken);
        }

        public Task<object> GetVesselManagementProcurementProfileDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselManagementProcurementProfileDetail", request, cancellationToken);
        }

        public Task<object> GetVesselResponsibilityUserList(object vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselResponsibilityUserList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselSludgeOilTank(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselSludgeOilTank?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselSpecificAttributeValues(object vesselSpecificAttributes, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselSpecificAttributeValues?vesselSpecificAttributes={0}", cancellationToken, QueryString.Value(vesselSpecificAttributes));
        }

        public Task<object> GetVesselTankBallList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselTankBallList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselTankLubeOilList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselTankLubeOilList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselTechnicalFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselTechnicalFleet", request, cancellationToken);
        }

        public Task<object> GetVesselTechnicalOffice(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselTechnicalOffice", request, cancellationToken);
        }

        public Task<object> GetVesselVoiRating(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVesselVoiRating?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselVoiRatingDetails(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVesselVoiRatingDetails", searchRequest, cancellationToken);
        }

        public Task<object> GetVoiRatingBySourceId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/GetVoiRatingBySourceId", request, cancellationToken);
        }

        public Task<object> GetVoiRatingDetailByRatingId(string ratingId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVoiRatingDetailByRatingId?ratingId={0}", cancellationToken, QueryString.Value(ratingId));
        }

        public Task<object> GetVoiRatings(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineAPI/GetVoiRatings", cancellationToken);
        }

        public Task<bool> RemoveComponentsAcrossCabinArea(List<string> selectedComponentId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>("api/v1/SSMarineAPI/RemoveComponentsAcrossCabinArea", selectedComponentId, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveApplicableBunkerFuelTypes(object attributeList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSMarineAPI/SaveApplicableBunkerFuelTypes", attributeList, cancellationToken);
        }

        public Task<bool> SaveAuthorizeVesContractSupplierDetail(object authorise, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/SSMarineAPI/SaveAuthorizeVesContractSupplierDetail?authorise={0}", cancellationToken, QueryString.Value(authorise));
        }

        public Task<object> SaveCIIFuelCorrectionDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveCIIFuelCorrectionDetails", entity, cancellationToken);
        }

        public Task<object> SaveCharterCruiseDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveCharterCruiseDetail", entity, cancellationToken);
        }

        public Task<object> SaveCorrectiveActionDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveCorrectiveActionDetail", request, cancellationToken);
        }

        public Task<object> SaveEditedVRules(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveEditedVRules", request, cancellationToken);
        }

        public Task<object> SaveMOCLibraryDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveMOCLibraryDetail", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveMaintainerRiskAssessmentDetail(object value, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/SSMarineAPI/SaveMaintainerRiskAssessmentDetail?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> SaveMarineCausationDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveMarineCausationDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveSparesBarcodeDetail(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSMarineAPI/SaveSparesBarcodeDetail", req, cancellationToken);
        }

        public Task<object> SaveVesContractSupplierDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVesContractSupplierDetail", request, cancellationToken);
        }

        public Task<object> SaveVessel(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVessel", request, cancellationToken);
        }

        public Task<object> SaveVesselBilgeTanks(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVesselBilgeTanks", request, cancellationToken);
        }

        public Task<object> SaveVesselBunkerOil(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVesselBunkerOil", request, cancellationToken);
        }

        public Task<object> SaveVesselCommunication(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVesselCommunication", request, cancellationToken);
        }

        public Task<object> SaveVesselDimension(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVesselDimension", request, cancellationToken);
        }

        public Task<object> SaveVesselEPermitDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVesselEPermitDetails", entity, cancellationToken);
        }

        public Task<object> SaveVesselInsurance(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVesselInsurance", request, cancellationToken);
        }

        public Task<object> SaveVesselManagementDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVesselManagementDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveVesselModuleAssociationMapping(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSMarineAPI/SaveVesselModuleAssociationMapping", request, cancellationToken);
        }

        public Task<object> SaveVesselSludgeOilTank(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVesselSludgeOilTank", request, cancellationToken);
        }

        public Task<object> SaveVesselTankBall(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVesselTankBall", request, cancellationToken);
        }

        public Task<object> SaveVesselTankLubeOil(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVesselTankLubeOil", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveVesselTypeMapping(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSMarineAPI/SaveVesselTypeMapping", request, cancellationToken);
        }

        public Task<object> SaveVoiRating(object voiRatingDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveVoiRating", voiRatingDetail, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateVesselEPermitStatus(PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, PagedRequest>("api/v1/SSMarineAPI/UpdateVesselEPermitStatus", request, cancellationToken);
        }

        public Task<bool> ValidateHotelDefectReportWorkDone(object hdwId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/SSMarineAPI/ValidateHotelDefectReportWorkDone?hdwId={0}", cancellationToken, QueryString.Value(hdwId));
        }
    }
}

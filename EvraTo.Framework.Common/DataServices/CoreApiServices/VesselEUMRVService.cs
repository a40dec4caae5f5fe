/*
 * Client for the VesselEUMRVAPI web API: each method maps one call onto one route under
 * api/v1/VesselEUMRVAPI and returns the base class's task directly, without awaiting it. Reads go
 * through the inherited Get, which takes a route format string and the query values separately.
 * Writes, and queries that carry a body, go through PostAsJSon, which receives a finished route
 * and the typed object to send as JSON. The base address, token requirement, access token and
 * logger are set once in the constructor and shared by every call. No method keeps state of its
 * own, so calls need no set order, and each caller's cancellation token is passed straight
 * through.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Contracts.DtoClasses.EUMRVVoyageTypes;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Model.VesselEUMRV;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselEUMRVAPI web API at the address in appSettings["VesselEUMRVService"].
    /// </summary>
    public class VesselEUMRVService : WebApiService, IVesselEUMRVService
    {
        /// <summary>
        /// The service address is read from configuration when the instance is built, so a changed
        /// appSettings value only affects instances created afterwards. If the key is absent,
        /// AppSettings yields null and the base receives that null. requiresToken is true, which
        /// tells the base that these routes need the supplied token.
        /// </summary>
        public VesselEUMRVService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselEUMRVService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Posts the same criteria type that the paged detail search wraps, but sends it bare, with
        /// no paging wrapper, and returns the server's boolean as the answer.
        /// </summary>
        public Task<bool> CheckEUMRVReportExists(EumrvDetailSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, EumrvDetailSearchRequest>("api/v1/VesselEUMRVAPI/CheckEUMRVReportExists", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteEUMRVReport(object evhId, CancellationToken cancellationToken)
        {
            // The id is typed object, so any value can be passed; it goes through
            // QueryString.Value into the evhId slot, and the deletion result comes back as an
            // UpdateResponse from a GET call with no body.
            return this.Get<UpdateResponse<bool>>("api/v1/VesselEUMRVAPI/DeleteEUMRVReport?evhId={0}", cancellationToken, QueryString.Value(evhId));
        }

        public Task<List<EumrvAttributeLookup>> GetEUMRVAttributeLookup(List<EumrvAttributeEnum> items, CancellationToken cancellationToken)
        {
            // The requested attribute codes travel as the JSON body, so an empty list still
            // produces a call, with an empty array as its body.
            return this.PostAsJSon<List<EumrvAttributeLookup>, List<EumrvAttributeEnum>>("api/v1/VesselEUMRVAPI/GetEUMRVAttributeLookup", items, cancellationToken);
        }

        public Task<List<EUMRVDashboardResponse>> GetEUMRVDashboardDetail(EUMRVDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EUMRVDashboardResponse>, EUMRVDashboardRequest>("api/v1/VesselEUMRVAPI/GetEUMRVDashboardDetail", request, cancellationToken);
        }

        public Task<PagedResponse<List<EumrvDetailSearchResponse>>> GetEUMRVDetailSearch(CorePagedRequest<EumrvDetailSearchRequest> request, CancellationToken cancellationToken)
        {
            // The criteria are wrapped in CorePagedRequest and the rows come back inside
            // PagedResponse, so paging information travels both ways alongside the data.
            return this.PostAsJSon<PagedResponse<List<EumrvDetailSearchResponse>>, CorePagedRequest<EumrvDetailSearchRequest>>("api/v1/VesselEUMRVAPI/GetEUMRVDetailSearch", request, cancellationToken);
        }

        public Task<EumrvPerformanceDetailResponse> GetEUMRVPerformanceDetail(EumrvPerformanceDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EumrvPerformanceDetailResponse, EumrvPerformanceDetailRequest>("api/v1/VesselEUMRVAPI/GetEUMRVPerformanceDetail", request, cancellationToken);
        }

        public Task<string> GetEUMRVReportComment(string evhId, CancellationToken cancellationToken)
        {
            // Unlike DeleteEUMRVReport, the id here is a string, and the comment is read back as a
            // plain string response.
            return this.Get<string>("api/v1/VesselEUMRVAPI/GetEUMRVReportComment?evhId={0}", cancellationToken, QueryString.Value(evhId));
        }

        public Task<List<EUMRVVoyageDetail>> GetEUMRVVoyageDetail(EumrvVoyageDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EUMRVVoyageDetail>, EumrvVoyageDetailRequest>("api/v1/VesselEUMRVAPI/GetEUMRVVoyageDetail", request, cancellationToken);
        }

        /// <summary>
        /// Takes the performance request type rather than the voyage request type, so the route
        /// alone sets this apart from GetEUMRVPerformanceDetail, which posts the same type.
        /// </summary>
        public Task<List<EUMRVVoyageDetail>> GetEUMRVVoyageSummary(EumrvPerformanceDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EUMRVVoyageDetail>, EumrvPerformanceDetailRequest>("api/v1/VesselEUMRVAPI/GetEUMRVVoyageSummary", request, cancellationToken);
        }

        public Task<List<EmissionSourceDetails>> GetEmissionSources(string vesseld, CancellationToken cancellationToken)
        {
            // The query key here is spelled vesseld, matching the parameter name, as in
            // GetMeasuringEquipment, while the other vessel routes use vesselId. Editing the key
            // in either route string changes the query the server receives.
            return this.Get<List<EmissionSourceDetails>>("api/v1/VesselEUMRVAPI/GetEmissionSources?vesseld={0}", cancellationToken, QueryString.Value(vesseld));
        }

        public Task<List<ExportEumrvXMLResponse>> GetEumrvXmlData(ExportEumrvXMLRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ExportEumrvXMLResponse>, ExportEumrvXMLRequest>("api/v1/VesselEUMRVAPI/GetEumrvXmlData", request, cancellationToken);
        }

        public Task<List<FuelTypeEmissionFactor>> GetFuelTypeAndEmissionFactor(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<FuelTypeEmissionFactor>>("api/v1/VesselEUMRVAPI/GetFuelTypeAndEmissionFactor?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<MeasuringEquipment>> GetMeasuringEquipment(string vesseld, CancellationToken cancellationToken)
        {
            return this.Get<List<MeasuringEquipment>>("api/v1/VesselEUMRVAPI/GetMeasuringEquipment?vesseld={0}", cancellationToken, QueryString.Value(vesseld));
        }

        public Task<List<MeasuringEquipment>> GetMeasuringEquipmentBySource(GetMeasuringEquipmentBySourceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MeasuringEquipment>, GetMeasuringEquipmentBySourceRequest>("api/v1/VesselEUMRVAPI/GetMeasuringEquipmentBySource", request, cancellationToken);
        }

        /// <summary>
        /// This route and GetVesselFuelTanks both return MonitoringPlanFuelTank lists and differ
        /// only by route; SaveMonitoringPlanFuelTank accepts the same type back.
        /// </summary>
        public Task<List<MonitoringPlanFuelTank>> GetMonitoringPlanFuelTank(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<MonitoringPlanFuelTank>>("api/v1/VesselEUMRVAPI/GetMonitoringPlanFuelTank?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<ProcedureAnnexure>> GetProcedures(string vesselId, List<EumrvAttributeEnum> lookupCodes, CancellationToken cancellationToken)
        {
            // The vessel id is formatted into the route before the call because PostAsJSon takes a
            // finished route, while the lookup codes become the JSON body.
            return this.PostAsJSon<List<ProcedureAnnexure>, List<EumrvAttributeEnum>>(string.Format("api/v1/VesselEUMRVAPI/GetProcedures?vesselId={0}", QueryString.Value(vesselId)), lookupCodes, cancellationToken);
        }

        public Task<VerifierAndMonitoringMethods> GetVerifierAndMonitoringInfo(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<VerifierAndMonitoringMethods>("api/v1/VesselEUMRVAPI/GetVerifierAndMonitoringInfo?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<ShipInformationDetail> GetVesselDetailForEUMRV(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<ShipInformationDetail>("api/v1/VesselEUMRVAPI/GetVesselDetailForEUMRV?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<MonitoringPlanFuelTank>> GetVesselFuelTanks(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<MonitoringPlanFuelTank>>("api/v1/VesselEUMRVAPI/GetVesselFuelTanks?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<UpdateResponse<bool>> SaveEUMRVReportComment(SaveEUMRVReportCommentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SaveEUMRVReportCommentRequest>("api/v1/VesselEUMRVAPI/SaveEUMRVReportComment", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveEUMRVVoyageDetails(EumrvVoyageDetailRequest request, bool value, CancellationToken cancellationToken)
        {
            // The boolean flag goes in the query string and the voyage request in the body;
            // GetEUMRVVoyageDetail posts the same request type, so a request used for reading can
            // be sent back here with the flag.
            return this.PostAsJSon<UpdateResponse<bool>, EumrvVoyageDetailRequest>(string.Format("api/v1/VesselEUMRVAPI/SaveEUMRVVoyageDetails?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveEmissionSources(EmissionSourceRequest equipmentDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EmissionSourceRequest>("api/v1/VesselEUMRVAPI/SaveEmissionSources", equipmentDetails, cancellationToken);
        }

        public Task<UpdateResponse<FuelTypeEmissionFactor>> SaveFuelTypeAndEmissionFactor(FuelTypeEmissionFactor entity, CancellationToken cancellationToken)
        {
            // Unlike the other save calls, the update response carries a FuelTypeEmissionFactor
            // instead of a bool, giving the caller the entity as the server returns it.
            return this.PostAsJSon<UpdateResponse<FuelTypeEmissionFactor>, FuelTypeEmissionFactor>("api/v1/VesselEUMRVAPI/SaveFuelTypeAndEmissionFactor", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveMeasuringEquipment(MeasuringEquipmentRequest equipmentDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, MeasuringEquipmentRequest>("api/v1/VesselEUMRVAPI/SaveMeasuringEquipment", equipmentDetails, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveMonitoringPlanFuelTank(string vesselId, List<MonitoringPlanFuelTank> fuelTankList, CancellationToken cancellationToken)
        {
            // The whole tank list is posted for the one vessel id in the query string; an empty
            // list is still sent as a body.
            return this.PostAsJSon<UpdateResponse<bool>, List<MonitoringPlanFuelTank>>(string.Format("api/v1/VesselEUMRVAPI/SaveMonitoringPlanFuelTank?vesselId={0}", QueryString.Value(vesselId)), fuelTankList, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveProcedures(string vesselId, List<ProcedureAnnexure> procedures, CancellationToken cancellationToken)
        {
            // Same shape as SaveMonitoringPlanFuelTank: vessel id in the route, procedure list as
            // body, the reverse of the GetProcedures read.
            return this.PostAsJSon<UpdateResponse<bool>, List<ProcedureAnnexure>>(string.Format("api/v1/VesselEUMRVAPI/SaveProcedures?vesselId={0}", QueryString.Value(vesselId)), procedures, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveVerifierAndMonitoringInfo(object entity, CancellationToken cancellationToken)
        {
            // The entity is typed object, so the request type argument is object as well, and
            // whatever value the caller passes is handed to PostAsJSon as the body.
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselEUMRVAPI/SaveVerifierAndMonitoringInfo", entity, cancellationToken);
        }
    }
}

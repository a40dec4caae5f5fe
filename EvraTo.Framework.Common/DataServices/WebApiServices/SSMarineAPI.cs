/*
 * Exposes the marine back end as typed C# methods, one per route under api/v1/SSMarineAPI, each
 * returning the base class's task directly without awaiting or altering it. Calls that need only
 * an id or two go through Get, with each value passed as a QueryString.Value argument matched by
 * position to the {0} and {1} placeholders in the route; the rest go through PostAsJSon, whose
 * first type argument is the response and second the body type. The class keeps no state of its
 * own beyond what the constructor hands to WebApiService. Many Save methods take or return the
 * same model type their matching Get returns, so fetched data can be edited and posted back, and
 * each call forwards the caller's cancellation token unchanged.
 */
using System.Collections.Generic;
using System.Configuration;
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
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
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
    /// Calls the SSMarineAPI web API at the address in appSettings["SSMarineAPI"].
    /// </summary>
    public class SSMarineAPI : WebApiService, ISSMarineAPI
    {
        /// <summary>
        /// The SSMarineAPI key is read each time an instance is built; if the key is missing,
        /// AppSettings yields null and that is what the base constructor receives.
        /// </summary>
        public SSMarineAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Sends only the defect id, in the query string through Get, and yields the server's
        /// UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> CancelTechnicalDefect(string hdwId, CancellationToken cancellationToken)
        {
            // The single {0} placeholder is filled from the single QueryString.Value argument;
            // adding a parameter means adding a placeholder and an argument at the same position.
            return this.Get<UpdateResponse<bool>>("api/v1/SSMarineAPI/CancelTechnicalDefect?hdwId={0}", cancellationToken, QueryString.Value(hdwId));
        }

        /// <summary>
        /// The result is bool?, so callers must handle null as well as true and false.
        /// </summary>
        public Task<bool?> CheckIfItemAlreadyAssociatedInModule(CheckVesModuleAssociationRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, CheckVesModuleAssociationRequest>("api/v1/SSMarineAPI/CheckIfItemAlreadyAssociatedInModule", request, cancellationToken);
        }

        /// <summary>
        /// The result echoes the request type inside UpdateResponse, so the caller gets a
        /// CloseVoiRatingRequest-shaped value back rather than a rating model.
        /// </summary>
        public Task<UpdateResponse<CloseVoiRatingRequest>> CloseVoiRating(CloseVoiRatingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CloseVoiRatingRequest>, CloseVoiRatingRequest>("api/v1/SSMarineAPI/CloseVoiRating", request, cancellationToken);
        }

        /// <summary>
        /// Shares CopyComponentAcrossCabinRequest and a plain bool result with
        /// CopyMultipleComponentsAcrossCabins; only the route differs, so the compiler cannot catch
        /// a call to the wrong one.
        /// </summary>
        public Task<bool> CopyComponentsAcrossCabinArea(CopyComponentAcrossCabinRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CopyComponentAcrossCabinRequest>("api/v1/SSMarineAPI/CopyComponentsAcrossCabinArea", request, cancellationToken);
        }

        /// <summary>
        /// Same request type and bool result as CopyComponentsAcrossCabinArea; swapping the two
        /// methods changes only which route is hit.
        /// </summary>
        public Task<bool> CopyMultipleComponentsAcrossCabins(CopyComponentAcrossCabinRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CopyComponentAcrossCabinRequest>("api/v1/SSMarineAPI/CopyMultipleComponentsAcrossCabins", request, cancellationToken);
        }

        /// <summary>
        /// Posts a single VesselSpecificAttribute, whereas SaveApplicableBunkerFuelTypes posts a
        /// list of the same type.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteBunkeringFuel(VesselSpecificAttribute request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, VesselSpecificAttribute>("api/v1/SSMarineAPI/DeleteBunkeringFuel", request, cancellationToken);
        }

        /// <summary>
        /// Each Delete method in this class returns UpdateResponse&lt;bool&gt;, so their results
        /// can be handled by one code path.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteInspectionTemplateSectionDetail(DeleteInspectionTemplateSectionDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteInspectionTemplateSectionDetailRequest>("api/v1/SSMarineAPI/DeleteInspectionTemplateSectionDetail", request, cancellationToken);
        }

        /// <summary>
        /// The document is identified by one string sent in the query string; nothing else about it
        /// is sent.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteSupportingDocument(string cloudDocumentIdentifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/SSMarineAPI/DeleteSupportingDocument?cloudDocumentIdentifier={0}", cancellationToken, QueryString.Value(cloudDocumentIdentifier));
        }

        /// <summary>
        /// The request type is written fully qualified, which pins it to the VesselEPermit model
        /// namespace regardless of what the many imports bring into scope.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteVesselEPermits(EvraTo.Framework.Common.Model.Marine.VesselEPermit.DeleteVesselEPermitRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EvraTo.Framework.Common.Model.Marine.VesselEPermit.DeleteVesselEPermitRequest>("api/v1/SSMarineAPI/DeleteVesselEPermits", request, cancellationToken);
        }

        /// <summary>
        /// Yields the supplier details wrapped in UpdateResponse, the same shape
        /// SaveVesContractSupplierDetail returns.
        /// </summary>
        public Task<UpdateResponse<VesselContractSupplierDetails>> DetachVesselContractSupplier(string vcsId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<VesselContractSupplierDetails>>("api/v1/SSMarineAPI/DetachVesselContractSupplier?vcsId={0}", cancellationToken, QueryString.Value(vcsId));
        }

        /// <summary>
        /// Returns PosFuelCorrectionDetail, the very type SaveCIIFuelCorrectionDetails posts, so a
        /// fetched correction can be edited and saved back.
        /// </summary>
        public Task<PosFuelCorrectionDetail> GetCIIFuelCorrectionDetails(PosFuelCorrectionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PosFuelCorrectionDetail, PosFuelCorrectionRequest>("api/v1/SSMarineAPI/GetCIIFuelCorrectionDetails", request, cancellationToken);
        }

        /// <summary>
        /// One of four calls that post HDMComponentStructureRequest and get
        /// List&lt;HDMComponentStructureResponse&gt;; only the route tells them apart, so choosing
        /// the wrong one returns a list of the same shape without any compile error.
        /// </summary>
        public Task<List<HDMComponentStructureResponse>> GetCabinListWithChildSystemArea(HDMComponentStructureRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HDMComponentStructureResponse>, HDMComponentStructureRequest>("api/v1/SSMarineAPI/GetCabinListWithChildSystemArea", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless Get: no query arguments follow the token, and the route carries no
        /// placeholders.
        /// </summary>
        public Task<List<CommunicationTypeDetail>> GetCommunicationTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<CommunicationTypeDetail>>("api/v1/SSMarineAPI/GetCommunicationTypes", cancellationToken);
        }

        /// <summary>
        /// Same request and response types as GetCabinListWithChildSystemArea; the route alone
        /// selects this list.
        /// </summary>
        public Task<List<HDMComponentStructureResponse>> GetComponentListToCopy(HDMComponentStructureRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HDMComponentStructureResponse>, HDMComponentStructureRequest>("api/v1/SSMarineAPI/GetComponentListToCopy", request, cancellationToken);
        }

        /// <summary>
        /// Same types again; differs from GetComponentListToCopy only by route.
        /// </summary>
        public Task<List<HDMComponentStructureResponse>> GetComponentListToCopyAcrossCabins(HDMComponentStructureRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HDMComponentStructureResponse>, HDMComponentStructureRequest>("api/v1/SSMarineAPI/GetComponentListToCopyAcrossCabins", request, cancellationToken);
        }

        /// <summary>
        /// Returns the same component shape as the copy lists, while
        /// RemoveComponentsAcrossCabinArea takes List&lt;string&gt; rather than this response type.
        /// </summary>
        public Task<List<HDMComponentStructureResponse>> GetComponentListToRemove(HDMComponentStructureRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HDMComponentStructureResponse>, HDMComponentStructureRequest>("api/v1/SSMarineAPI/GetComponentListToRemove", request, cancellationToken);
        }

        /// <summary>
        /// Takes one component id in the query string but returns a list of supplier entries.
        /// </summary>
        public Task<List<ComponentSupplierDetails>> GetComponentSupplierDetailById(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<List<ComponentSupplierDetails>>("api/v1/SSMarineAPI/GetComponentSupplierDetailById?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        /// <summary>
        /// HotelDefectComponentDetailRequest travels as the JSON body.
        /// </summary>
        public Task<List<HotelDefectComponentDetailResponse>> GetComponentsBySection(HotelDefectComponentDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HotelDefectComponentDetailResponse>, HotelDefectComponentDetailRequest>("api/v1/SSMarineAPI/GetComponentsBySection", request, cancellationToken);
        }

        /// <summary>
        /// The search criteria go in the JSON body; the result is a plain list, not a
        /// PagedResponse.
        /// </summary>
        public Task<List<CertificateDocumentForMappingResponse>> GetDocumentDetailForMapping(CertificateDocumentForMappingRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CertificateDocumentForMappingResponse>, CertificateDocumentForMappingRequest>("api/v1/SSMarineAPI/GetDocumentDetailForMapping", searchRequest, cancellationToken);
        }

        /// <summary>
        /// ephId is a string here but an object in GetLinkedEPermitDetailsByEphId; the result type
        /// is the one SaveVesselEPermitDetails posts back.
        /// </summary>
        public Task<VesselEPermitDetails> GetEPermitDetailsByEphId(string ephId, CancellationToken cancellationToken)
        {
            return this.Get<VesselEPermitDetails>("api/v1/SSMarineAPI/GetEPermitDetailsByEphId?ephId={0}", cancellationToken, QueryString.Value(ephId));
        }

        /// <summary>
        /// Typed request body, unpaged list result.
        /// </summary>
        public Task<List<EPermitMaintainerResponse>> GetEPermitsMaintainerList(EPermitMaintainerRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EPermitMaintainerResponse>, EPermitMaintainerRequest>("api/v1/SSMarineAPI/GetEPermitsMaintainerList", request, cancellationToken);
        }

        /// <summary>
        /// Single id in the query string, single template object back.
        /// </summary>
        public Task<EformTemplateResponse> GetEformTemplatesEntity(string eformTemplateId, CancellationToken cancellationToken)
        {
            return this.Get<EformTemplateResponse>("api/v1/SSMarineAPI/GetEformTemplatesEntity?eformTemplateId={0}", cancellationToken, QueryString.Value(eformTemplateId));
        }

        /// <summary>
        /// Paged search: the list arrives inside PagedResponse, so callers unwrap it before reading
        /// fleet details.
        /// </summary>
        public Task<PagedResponse<List<FleetDetailResponse>>> GetFleetLookupSearchPaged(FleetLookupSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<FleetDetailResponse>>, FleetLookupSearchRequest>("api/v1/SSMarineAPI/GetFleetLookupSearchPaged", searchRequest, cancellationToken);
        }

        /// <summary>
        /// The request is typed as object, so any value compiles and is serialised as given; a
        /// wrong shape is not caught by the compiler. Same paged response type as
        /// GetHotelDefectWorkBasket.
        /// </summary>
        public Task<PagedResponse<List<HotelDefectWorkBasketResponse>>> GetHODOverviewWorkBasket(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HotelDefectWorkBasketResponse>>, object>("api/v1/SSMarineAPI/GetHODOverviewWorkBasket", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Also an untyped object body, with a paged list result like the work baskets.
        /// </summary>
        public Task<PagedResponse<List<HazOccPendingActionResponse>>> GetHazOccPendingActions(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HazOccPendingActionResponse>>, object>("api/v1/SSMarineAPI/GetHazOccPendingActions", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Typed request, unpaged list result.
        /// </summary>
        public Task<List<HazOccStatDetailResponse>> GetHazOccStatDetail(HazOccStatDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HazOccStatDetailResponse>, HazOccStatDetailRequest>("api/v1/SSMarineAPI/GetHazOccStatDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns one dashboard object, unlike the hotel defect and JSA dashboards, which return
        /// lists.
        /// </summary>
        public Task<HazOccDashboardDetail> GetHazoccDashboardDetail(HazoccDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HazOccDashboardDetail, HazoccDashboardRequest>("api/v1/SSMarineAPI/GetHazoccDashboardDetail", request, cancellationToken);
        }

        /// <summary>
        /// The list is passed through as received; this method checks neither its length nor its
        /// order.
        /// </summary>
        public Task<List<IncidentMonthSummary>> GetHazoccLastTwelveMonthSummary(HazoccLastTwelveMonthSummaryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<IncidentMonthSummary>, HazoccLastTwelveMonthSummaryRequest>("api/v1/SSMarineAPI/GetHazoccLastTwelveMonthSummary", request, cancellationToken);
        }

        /// <summary>
        /// Posts a bare List&lt;string&gt;, which goes out as a JSON array body, as in
        /// GetJsaAttributeDetail and GetVesselAttributeLookup.
        /// </summary>
        public Task<List<HotelDefectAttributeDetail>> GetHotelDefectAttribute(List<string> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HotelDefectAttributeDetail>, List<string>>("api/v1/SSMarineAPI/GetHotelDefectAttribute", items, cancellationToken);
        }

        /// <summary>
        /// This dashboard comes back as a list of entries.
        /// </summary>
        public Task<List<HotelDefectDashboardResponse>> GetHotelDefectDashboardDetail(HotelDefectDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HotelDefectDashboardResponse>, HotelDefectDashboardRequest>("api/v1/SSMarineAPI/GetHotelDefectDashboardDetail", request, cancellationToken);
        }

        /// <summary>
        /// vesId is a string and hdwId an object; they fill {0} and {1} in argument order, so
        /// swapping the arguments swaps the values in the URL.
        /// </summary>
        public Task<HotelDefectWorkBasketResponse> GetHotelDefectDetailById(string vesId, object hdwId, CancellationToken cancellationToken)
        {
            return this.Get<HotelDefectWorkBasketResponse>("api/v1/SSMarineAPI/GetHotelDefectDetailById?vesId={0}&hdwId={1}", cancellationToken, QueryString.Value(vesId), QueryString.Value(hdwId));
        }

        /// <summary>
        /// Same untyped request and paged response as GetHODOverviewWorkBasket; only the route
        /// differs.
        /// </summary>
        public Task<PagedResponse<List<HotelDefectWorkBasketResponse>>> GetHotelDefectWorkBasket(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HotelDefectWorkBasketResponse>>, object>("api/v1/SSMarineAPI/GetHotelDefectWorkBasket", searchRequest, cancellationToken);
        }

        /// <summary>
        /// The response type is pinned to the InspectionManager model namespace by full
        /// qualification; the request type comes through the imports.
        /// </summary>
        public Task<EvraTo.Framework.Common.Model.Marine.InspectionManager.InspectionManagerDashboardDetail> GetInspectionManagerDashboardDetail(InspectionManagerDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.Framework.Common.Model.Marine.InspectionManager.InspectionManagerDashboardDetail, InspectionManagerDashboardRequest>("api/v1/SSMarineAPI/GetInspectionManagerDashboardDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns a list of dashboard entries.
        /// </summary>
        public Task<List<JobSafetyAnalysisDashboardResponse>> GetJSADashboardDetail(JobSafetyAnalysisDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JobSafetyAnalysisDashboardResponse>, JobSafetyAnalysisDashboardRequest>("api/v1/SSMarineAPI/GetJSADashboardDetail", request, cancellationToken);
        }

        /// <summary>
        /// Shares the element type JsaLinkedWoDetailResponse with GetJsaLinkedWoDetail, but with
        /// its own request type and route.
        /// </summary>
        public Task<List<JsaLinkedWoDetailResponse>> GetJSALinkedWorkOrders(JSALinkedWorkOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JsaLinkedWoDetailResponse>, JSALinkedWorkOrderRequest>("api/v1/SSMarineAPI/GetJSALinkedWorkOrders", request, cancellationToken);
        }

        /// <summary>
        /// The lookup codes go out as a JSON array body.
        /// </summary>
        public Task<List<JsaAttributeLookupDetailResponse>> GetJsaAttributeDetail(List<string> lookupcodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JsaAttributeLookupDetailResponse>, List<string>>("api/v1/SSMarineAPI/GetJsaAttributeDetail", lookupcodes, cancellationToken);
        }

        /// <summary>
        /// Same element type as GetJSALinkedWorkOrders, reached through JsaLinkedWoRequest and its
        /// own route.
        /// </summary>
        public Task<List<JsaLinkedWoDetailResponse>> GetJsaLinkedWoDetail(JsaLinkedWoRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JsaLinkedWoDetailResponse>, JsaLinkedWoRequest>("api/v1/SSMarineAPI/GetJsaLinkedWoDetail", request, cancellationToken);
        }

        /// <summary>
        /// Untyped object body, typed list result.
        /// </summary>
        public Task<List<JsaPossibleScenarioResponse>> GetJsaPossibleScenarios(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JsaPossibleScenarioResponse>, object>("api/v1/SSMarineAPI/GetJsaPossibleScenarios", request, cancellationToken);
        }

        /// <summary>
        /// Untyped object body, typed list result, like GetJsaPossibleScenarios.
        /// </summary>
        public Task<List<JsaStatusTrackerResponse>> GetJsaStatusTracker(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<JsaStatusTrackerResponse>, object>("api/v1/SSMarineAPI/GetJsaStatusTracker", request, cancellationToken);
        }

        /// <summary>
        /// Returns a bare int, a value type, so the client type has no null or wrapper case to
        /// handle.
        /// </summary>
        public Task<int> GetLinkOrdersTotalCount(OrderTotalLinkCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, OrderTotalLinkCountRequest>("api/v1/SSMarineAPI/GetLinkOrdersTotalCount", request, cancellationToken);
        }

        /// <summary>
        /// The body is VesModuleAssociationDetail, a detail model used directly as the request.
        /// </summary>
        public Task<List<BreakInHeaderResponse>> GetLinkedBreakInPassageDetails(VesModuleAssociationDetail request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<BreakInHeaderResponse>, VesModuleAssociationDetail>("api/v1/SSMarineAPI/GetLinkedBreakInPassageDetails", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, list of linked defect work orders back.
        /// </summary>
        public Task<List<LinkedDefectWorkOrderDetail>> GetLinkedDefectWorkOrders(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedDefectWorkOrderDetail>, LinkedModuleDetailRequest>("api/v1/SSMarineAPI/GetLinkedDefectWorkOrders", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, list of linked e-permit entries back.
        /// </summary>
        public Task<List<LinkedEPermitDetailResponse>> GetLinkedEPermit(LinkedEpermitDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedEPermitDetailResponse>, LinkedEpermitDetailRequest>("api/v1/SSMarineAPI/GetLinkedEPermit", request, cancellationToken);
        }

        /// <summary>
        /// Two query arguments, ephId then vesselId, fill {0} and {1} in that order; ephId is
        /// object-typed here.
        /// </summary>
        public Task<LinkedEPermitDetails> GetLinkedEPermitDetailsByEphId(object ephId, string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<LinkedEPermitDetails>("api/v1/SSMarineAPI/GetLinkedEPermitDetailsByEphId?ephId={0}&vesselId={1}", cancellationToken, QueryString.Value(ephId), QueryString.Value(vesselId));
        }

        /// <summary>
        /// Typed request, list result.
        /// </summary>
        public Task<List<LinkedJsaDefectDetailResponse>> GetLinkedJsaDefectDetails(LinkedJsaDefectDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedJsaDefectDetailResponse>, LinkedJsaDefectDetailRequest>("api/v1/SSMarineAPI/GetLinkedJsaDefectDetails", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, list result.
        /// </summary>
        public Task<List<LinkedMocTaskDetailResponse>> GetLinkedMocTasks(LinkedMocTaskDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedMocTaskDetailResponse>, LinkedMocTaskDetailRequest>("api/v1/SSMarineAPI/GetLinkedMocTasks", request, cancellationToken);
        }

        /// <summary>
        /// One of three calls sharing LinkedOrdersModuleDetailRequest; the route picks
        /// certificates, findings or MOC tasks, so one request object can be reused across them.
        /// </summary>
        public Task<List<LinkedOrdersCertificateResponse>> GetLinkedOrdersCertificates(LinkedOrdersModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedOrdersCertificateResponse>, LinkedOrdersModuleDetailRequest>("api/v1/SSMarineAPI/GetLinkedOrdersCertificates", request, cancellationToken);
        }

        /// <summary>
        /// Same request type as GetLinkedOrdersCertificates; the findings route decides the
        /// content.
        /// </summary>
        public Task<List<LinkedOrdersFindingResponse>> GetLinkedOrdersFindings(LinkedOrdersModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedOrdersFindingResponse>, LinkedOrdersModuleDetailRequest>("api/v1/SSMarineAPI/GetLinkedOrdersFindings", request, cancellationToken);
        }

        /// <summary>
        /// Same request type again, reaching the MOC task route.
        /// </summary>
        public Task<List<LinkedOrdersMOCTaskResponse>> GetLinkedOrdersMocTask(LinkedOrdersModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedOrdersMOCTaskResponse>, LinkedOrdersModuleDetailRequest>("api/v1/SSMarineAPI/GetLinkedOrdersMocTask", request, cancellationToken);
        }

        /// <summary>
        /// Reads one mapped detail; the matching save, SaveMaintainerRiskAssessmentDetail, uses its
        /// own request type and returns a wrapped bool rather than this model.
        /// </summary>
        public Task<MappedMaintainerRiskAssessmentDetail> GetMaintainerMappedRiskAssessmentDetail(GetMappedMaintainerRiskAssessmentDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<MappedMaintainerRiskAssessmentDetail, GetMappedMaintainerRiskAssessmentDetailRequest>("api/v1/SSMarineAPI/GetMaintainerMappedRiskAssessmentDetail", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, list of lookup entries back.
        /// </summary>
        public Task<List<MaintenanceAttributeLookup>> GetMaintenanceAttributeDetail(MaintenanceAttributeDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MaintenanceAttributeLookup>, MaintenanceAttributeDetailRequest>("api/v1/SSMarineAPI/GetMaintenanceAttributeDetail", request, cancellationToken);
        }

        /// <summary>
        /// The parameter keeps its lowercase spelling as both the C# name and the query key; the
        /// result is plain strings.
        /// </summary>
        public Task<List<string>> GetMappedRolesAndRanksByInspectionTypeId(string inspectiontypeId, CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/SSMarineAPI/GetMappedRolesAndRanksByInspectionTypeId?inspectiontypeId={0}", cancellationToken, QueryString.Value(inspectiontypeId));
        }

        /// <summary>
        /// Paged counterpart to GetVesselLookupSearch; the list arrives inside PagedResponse.
        /// </summary>
        public Task<PagedResponse<List<MarineVesselDetailResponse>>> GetMappedVesselListPaged(MarineVesselDetailRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<MarineVesselDetailResponse>>, MarineVesselDetailRequest>("api/v1/SSMarineAPI/GetMappedVesselListPaged", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Causation data is read with a typed request; its save, SaveMarineCausationDetail, is
        /// also typed and returns UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<List<MarineCausationDetail>> GetMarineCausationDetail(MarineCausationDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MarineCausationDetail>, MarineCausationDetailRequest>("api/v1/SSMarineAPI/GetMarineCausationDetail", request, cancellationToken);
        }

        /// <summary>
        /// Corrective actions are read with a typed request, but their save,
        /// SaveCorrectiveActionDetail, takes an untyped object.
        /// </summary>
        public Task<List<MarineCorrectiveActionDetail>> GetMarineCorrectiveActionDetail(MarineCorrectiveActionDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MarineCorrectiveActionDetail>, MarineCorrectiveActionDetailRequest>("api/v1/SSMarineAPI/GetMarineCorrectiveActionDetail", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, single mapping object back.
        /// </summary>
        public Task<MarineVesselMappingDetail> GetMarineMappedVessel(MarineVesselMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<MarineVesselMappingDetail, MarineVesselMappingRequest>("api/v1/SSMarineAPI/GetMarineMappedVessel", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless Get returning a list.
        /// </summary>
        public Task<List<MarketPlaceTextResponse>> GetMarketPlaceText(CancellationToken cancellationToken)
        {
            return this.Get<List<MarketPlaceTextResponse>>("api/v1/SSMarineAPI/GetMarketPlaceText", cancellationToken);
        }

        /// <summary>
        /// Both the request and response types are pinned to Model.Marine.Common by full
        /// qualification.
        /// </summary>
        public Task<EvraTo.Framework.Common.Model.Marine.Common.MaxRiskResponse> GetMaxRisk(EvraTo.Framework.Common.Model.Marine.Common.GetMaxRiskRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.Framework.Common.Model.Marine.Common.MaxRiskResponse, EvraTo.Framework.Common.Model.Marine.Common.GetMaxRiskRequest>("api/v1/SSMarineAPI/GetMaxRisk", request, cancellationToken);
        }

        /// <summary>
        /// Untyped object body, typed list of statistics headers back.
        /// </summary>
        public Task<List<StatisticsHeaderResponse>> GetMyTasksStatisticsHeader(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<StatisticsHeaderResponse>, object>("api/v1/SSMarineAPI/GetMyTasksStatisticsHeader", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, single header object back.
        /// </summary>
        public Task<SeaPassageHeaderDetailResponse> GetSeaPassageHeaderDetails(SeaPassageHeaderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SeaPassageHeaderDetailResponse, SeaPassageHeaderRequest>("api/v1/SSMarineAPI/GetSeaPassageHeaderDetails", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, list of roles back.
        /// </summary>
        public Task<List<SecRoleResponse>> GetSecRoles(SecRoleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SecRoleResponse>, SecRoleRequest>("api/v1/SSMarineAPI/GetSecRoles", request, cancellationToken);
        }

        /// <summary>
        /// vesselId goes in the query string; the result is one planning detail object.
        /// </summary>
        public Task<SeempPlanningVesselDetails> GetSeempPlanningGeneralDetails(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<SeempPlanningVesselDetails>("api/v1/SSMarineAPI/GetSeempPlanningGeneralDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Adds an incident id to the query string; it shares IncManVRulesResponse with
        /// GetVRulesList, and edits go back through SaveEditedVRules as an untyped object.
        /// </summary>
        public Task<List<IncManVRulesResponse>> GetVRulesEditList(string incidentId, CancellationToken cancellationToken)
        {
            return this.Get<List<IncManVRulesResponse>>("api/v1/SSMarineAPI/GetVRulesEditList?incidentId={0}", cancellationToken, QueryString.Value(incidentId));
        }

        /// <summary>
        /// Parameterless form of the rules lookup.
        /// </summary>
        public Task<List<IncManVRulesResponse>> GetVRulesList(CancellationToken cancellationToken)
        {
            return this.Get<List<IncManVRulesResponse>>("api/v1/SSMarineAPI/GetVRulesList", cancellationToken);
        }

        /// <summary>
        /// The only method here with a default token: callers may omit it, in which case
        /// default(CancellationToken) is passed, and that token can never be cancelled.
        /// </summary>
        public Task<List<VesselAttributeLookupResponse>> GetVesselAttributeLookup(List<string> enumList, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<List<VesselAttributeLookupResponse>, List<string>>("api/v1/SSMarineAPI/GetVesselAttributeLookup", enumList, cancellationToken);
        }

        /// <summary>
        /// Each tank list is read by vesselId through Get and saved by POST. The save methods
        /// return UpdateResponse around the same list type, and three of the four saves take an
        /// untyped object.
        /// </summary>
        public Task<List<VesselTankBilgeDetails>> GetVesselBilgeTank(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselTankBilgeDetails>>("api/v1/SSMarineAPI/GetVesselBilgeTank?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// The bunker list is read with an untyped POST body instead of a vesselId query;
        /// SaveVesselBunkerOil returns the same list type wrapped in UpdateResponse.
        /// </summary>
        public Task<List<VesselBunkerDetails>> GetVesselBunkerList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselBunkerDetails>, object>("api/v1/SSMarineAPI/GetVesselBunkerList", request, cancellationToken);
        }

        /// <summary>
        /// A single communication is looked up by a string under the key vesselCommunicationId, and
        /// its type matches what SaveVesselCommunication returns.
        /// </summary>
        public Task<VesselCommunicationDetails> GetVesselCommunicationById(string vesselCommunicationId, CancellationToken cancellationToken)
        {
            return this.Get<VesselCommunicationDetails>("api/v1/SSMarineAPI/GetVesselCommunicationById?vesselCommunicationId={0}", cancellationToken, QueryString.Value(vesselCommunicationId));
        }

        /// <summary>
        /// Takes an object id under the query key id and returns a list, unlike
        /// GetVesselCommunicationById.
        /// </summary>
        public Task<List<VesselCommunicationDetails>> GetVesselCommunications(object id, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselCommunicationDetails>>("api/v1/SSMarineAPI/GetVesselCommunications?id={0}", cancellationToken, QueryString.Value(id));
        }

        /// <summary>
        /// The result type is pinned by full qualification and is the same type
        /// SaveVesselManagementDetail returns inside UpdateResponse.
        /// </summary>
        public Task<EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail> GetVesselCurrentOwnerDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail>("api/v1/SSMarineAPI/GetVesselCurrentOwnerDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Both vessel dashboard calls post VesselDashboardRequest; this one returns the engine
        /// logbook response.
        /// </summary>
        public Task<VesselDashboardEngineLogbookResponse> GetVesselDashboardEngineLogbookDetail(VesselDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselDashboardEngineLogbookResponse, VesselDashboardRequest>("api/v1/SSMarineAPI/GetVesselDashboardEngineLogbookDetail", request, cancellationToken);
        }

        /// <summary>
        /// Same request type as the engine logbook call, but it returns the VoyageReporting model.
        /// </summary>
        public Task<VoyageReporting> GetVesselDashboartalteFenDetail(VesselDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VoyageReporting, VesselDashboardRequest>("api/v1/SSMarineAPI/GetVesselDashboartalteFenDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns VesselDetail from an object id under the query key id, the same type
        /// GetVesselGeneralDetails returns and SaveVesselDimension wraps.
        /// </summary>
        public Task<VesselDetail> GetVesselDimensionById(object id, CancellationToken cancellationToken)
        {
            return this.Get<VesselDetail>("api/v1/SSMarineAPI/GetVesselDimensionById?id={0}", cancellationToken, QueryString.Value(id));
        }

        /// <summary>
        /// Typed request, list of discharge statistics back.
        /// </summary>
        public Task<List<VesselDischargeResponse>> GetVesselDischargeStatistics(VesselDischargeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselDischargeResponse>, VesselDischargeRequest>("api/v1/SSMarineAPI/GetVesselDischargeStatistics", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, single legends object back.
        /// </summary>
        public Task<VesselEPermitLegendsResponse> GetVesselEPermitLegends(VesselEPermitLegendsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselEPermitLegendsResponse, VesselEPermitLegendsRequest>("api/v1/SSMarineAPI/GetVesselEPermitLegends", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, list of permit sections back.
        /// </summary>
        public Task<List<VesselEPermitSectionDetail>> GetVesselEPermitSectionsByEpmId(VesselEPermitDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselEPermitSectionDetail>, VesselEPermitDetailsRequest>("api/v1/SSMarineAPI/GetVesselEPermitSectionsByEpmId", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, list of status tracker entries back.
        /// </summary>
        public Task<List<VesselEPermitStatusTrackerResponse>> GetVesselEPermitStatusTrackers(VesselEPermitStatusTrackerRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselEPermitStatusTrackerResponse>, VesselEPermitStatusTrackerRequest>("api/v1/SSMarineAPI/GetVesselEPermitStatusTrackers", request, cancellationToken);
        }

        /// <summary>
        /// Same id handling and return type as GetVesselDimensionById; only the route differs.
        /// </summary>
        public Task<VesselDetail> GetVesselGeneralDetails(object id, CancellationToken cancellationToken)
        {
            return this.Get<VesselDetail>("api/v1/SSMarineAPI/GetVesselGeneralDetails?id={0}", cancellationToken, QueryString.Value(id));
        }

        /// <summary>
        /// vesselId goes in the query string; returns a VesselPreview rather than VesselDetail.
        /// </summary>
        public Task<VesselPreview> GetVesselHeaderDetail(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<VesselPreview>("api/v1/SSMarineAPI/GetVesselHeaderDetail?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Returns VesselExtraInfoDetails, the type SaveVesselInsurance returns inside
        /// UpdateResponse.
        /// </summary>
        public Task<VesselExtraInfoDetails> GetVesselInsuranceDetails(object id, CancellationToken cancellationToken)
        {
            return this.Get<VesselExtraInfoDetails>("api/v1/SSMarineAPI/GetVesselInsuranceDetails?id={0}", cancellationToken, QueryString.Value(id));
        }

        /// <summary>
        /// Same object id under key id, but a separate tab response type.
        /// </summary>
        public Task<VesselInsuranceTabDetailsResponse> GetVesselInsuranceTabDetails(object id, CancellationToken cancellationToken)
        {
            return this.Get<VesselInsuranceTabDetailsResponse>("api/v1/SSMarineAPI/GetVesselInsuranceTabDetails?id={0}", cancellationToken, QueryString.Value(id));
        }

        /// <summary>
        /// The filter is posted as the body; the result is an unpaged list, unlike
        /// GetMappedVesselListPaged.
        /// </summary>
        public Task<List<ManagementVesselDetail>> GetVesselLookupSearch(VesselLookupSearchRequest vesselFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ManagementVesselDetail>, VesselLookupSearchRequest>("api/v1/SSMarineAPI/GetVesselLookupSearch", vesselFilter, cancellationToken);
        }

        /// <summary>
        /// Typed request, single crew profile back.
        /// </summary>
        public Task<VesselCrewProfileResponse> GetVesselManagementCrewProfileDetail(VesselCrewProfileRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselCrewProfileResponse, VesselCrewProfileRequest>("api/v1/SSMarineAPI/GetVesselManagementCrewProfileDetail", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, list of office history entries back.
        /// </summary>
        public Task<List<VesselManagementOfficeHistoryResponse>> GetVesselManagementOfficeHistory(VesselManagementOfficeHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselManagementOfficeHistoryResponse>, VesselManagementOfficeHistoryRequest>("api/v1/SSMarineAPI/GetVesselManagementOfficeHistory", request, cancellationToken);
        }

        /// <summary>
        /// The procurement profile is read with an untyped object body, while the crew profile uses
        /// a typed request.
        /// </summary>
        public Task<VesselManagementProcurementProfileResponse> GetVesselManagementProcurementProfileDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselManagementProcurementProfileResponse, object>("api/v1/SSMarineAPI/GetVesselManagementProcurementProfileDetail", request, cancellationToken);
        }

        /// <summary>
        /// vesselId goes in the query string; returns a list of responsibility users.
        /// </summary>
        public Task<List<VesselResponsibilityUserDetail>> GetVesselResponsibilityUserList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselResponsibilityUserDetail>>("api/v1/SSMarineAPI/GetVesselResponsibilityUserList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Sludge oil tanks read by vesselId; saved through SaveVesselSludgeOilTank with an untyped
        /// body.
        /// </summary>
        public Task<List<VesselTankSludgeOilDetails>> GetVesselSludgeOilTank(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselTankSludgeOilDetails>>("api/v1/SSMarineAPI/GetVesselSludgeOilTank?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Typed request body, list of attribute values back.
        /// </summary>
        public Task<List<VesselAttributeSpecificValue>> GetVesselSpecificAttributeValues(VesselAttributeSpecificValueReq vesselSpecificAttributes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselAttributeSpecificValue>, VesselAttributeSpecificValueReq>("api/v1/SSMarineAPI/GetVesselSpecificAttributeValues", vesselSpecificAttributes, cancellationToken);
        }

        /// <summary>
        /// Ballast tanks are read by vesselId; their save is the only tank save with a typed
        /// request, VesselTankBallastRequest.
        /// </summary>
        public Task<List<VesselTankBallDetails>> GetVesselTankBallList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselTankBallDetails>>("api/v1/SSMarineAPI/GetVesselTankBallList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Lube oil tanks read by vesselId; saved through SaveVesselTankLubeOil with an untyped
        /// body.
        /// </summary>
        public Task<List<VesselTankLubeOilDetails>> GetVesselTankLubeOilList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselTankLubeOilDetails>>("api/v1/SSMarineAPI/GetVesselTankLubeOilList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Shares the untyped body and the fully qualified response list with
        /// GetVesselTechnicalOffice; only the route differs.
        /// </summary>
        public Task<List<EvraTo.Framework.Common.Model.Marine.InspectionManager.VesselTechnicalDetailResponse>> GetVesselTechnicalFleet(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Framework.Common.Model.Marine.InspectionManager.VesselTechnicalDetailResponse>, object>("api/v1/SSMarineAPI/GetVesselTechnicalFleet", request, cancellationToken);
        }

        /// <summary>
        /// Office variant of GetVesselTechnicalFleet: same types, different route.
        /// </summary>
        public Task<List<EvraTo.Framework.Common.Model.Marine.InspectionManager.VesselTechnicalDetailResponse>> GetVesselTechnicalOffice(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Framework.Common.Model.Marine.InspectionManager.VesselTechnicalDetailResponse>, object>("api/v1/SSMarineAPI/GetVesselTechnicalOffice", request, cancellationToken);
        }

        /// <summary>
        /// vesselId goes in the query string; returns one vessel rating summary.
        /// </summary>
        public Task<VesselVoiRatingResponse> GetVesselVoiRating(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<VesselVoiRatingResponse>("api/v1/SSMarineAPI/GetVesselVoiRating?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Paged search of rating details; the list arrives inside PagedResponse.
        /// </summary>
        public Task<PagedResponse<List<VesselVoiRatingDetail>>> GetVesselVoiRatingDetails(VesselVoiRatingDetailRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselVoiRatingDetail>>, VesselVoiRatingDetailRequest>("api/v1/SSMarineAPI/GetVesselVoiRatingDetails", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Returns VoiRatingDetailResponse, the same type SaveVoiRating posts, so a fetched rating
        /// can be edited and saved back.
        /// </summary>
        public Task<VoiRatingDetailResponse> GetVoiRatingBySourceId(VoiRatingDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VoiRatingDetailResponse, VoiRatingDetailRequest>("api/v1/SSMarineAPI/GetVoiRatingBySourceId", request, cancellationToken);
        }

        /// <summary>
        /// Returns VoiRatingResponse, not the detail type that SaveVoiRating takes.
        /// </summary>
        public Task<VoiRatingResponse> GetVoiRatingDetailByRatingId(string ratingId, CancellationToken cancellationToken)
        {
            return this.Get<VoiRatingResponse>("api/v1/SSMarineAPI/GetVoiRatingDetailByRatingId?ratingId={0}", cancellationToken, QueryString.Value(ratingId));
        }

        /// <summary>
        /// Parameterless Get returning all ratings as VoiRatingResponse entries.
        /// </summary>
        public Task<List<VoiRatingResponse>> GetVoiRatings(CancellationToken cancellationToken)
        {
            return this.Get<List<VoiRatingResponse>>("api/v1/SSMarineAPI/GetVoiRatings", cancellationToken);
        }

        /// <summary>
        /// The ids go out as a JSON array, and the result is a plain bool like the copy calls.
        /// </summary>
        public Task<bool> RemoveComponentsAcrossCabinArea(List<string> selectedComponentId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>("api/v1/SSMarineAPI/RemoveComponentsAcrossCabinArea", selectedComponentId, cancellationToken);
        }

        /// <summary>
        /// List form of the VesselSpecificAttribute that DeleteBunkeringFuel sends singly.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveApplicableBunkerFuelTypes(List<VesselSpecificAttribute> attributeList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<VesselSpecificAttribute>>("api/v1/SSMarineAPI/SaveApplicableBunkerFuelTypes", attributeList, cancellationToken);
        }

        /// <summary>
        /// Returns a plain bool, not the UpdateResponse that SaveVesContractSupplierDetail returns.
        /// </summary>
        public Task<bool> SaveAuthorizeVesContractSupplierDetail(AuthorizeVesselDetailsRequest authorise, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, AuthorizeVesselDetailsRequest>("api/v1/SSMarineAPI/SaveAuthorizeVesContractSupplierDetail", authorise, cancellationToken);
        }

        /// <summary>
        /// The body is the same type GetCIIFuelCorrectionDetails returns, and the result wraps it
        /// again in UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<PosFuelCorrectionDetail>> SaveCIIFuelCorrectionDetails(PosFuelCorrectionDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PosFuelCorrectionDetail>, PosFuelCorrectionDetail>("api/v1/SSMarineAPI/SaveCIIFuelCorrectionDetails", entity, cancellationToken);
        }

        /// <summary>
        /// Echoes the saved entity type inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<CharterCruiseDetail>> SaveCharterCruiseDetail(CharterCruiseDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CharterCruiseDetail>, CharterCruiseDetail>("api/v1/SSMarineAPI/SaveCharterCruiseDetail", entity, cancellationToken);
        }

        /// <summary>
        /// The input is untyped, yet the result wraps SaveMarineCorrectiveActionRequest.
        /// </summary>
        public Task<UpdateResponse<SaveMarineCorrectiveActionRequest>> SaveCorrectiveActionDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SaveMarineCorrectiveActionRequest>, object>("api/v1/SSMarineAPI/SaveCorrectiveActionDetail", request, cancellationToken);
        }

        /// <summary>
        /// Both request and response are object, so the caller gets a result with no compile-time
        /// shape.
        /// </summary>
        public Task<object> SaveEditedVRules(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineAPI/SaveEditedVRules", request, cancellationToken);
        }

        /// <summary>
        /// Echoes the saved library entity inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<MOCLibraryDetail>> SaveMOCLibraryDetail(MOCLibraryDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<MOCLibraryDetail>, MOCLibraryDetail>("api/v1/SSMarineAPI/SaveMOCLibraryDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Typed request, wrapped bool result.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveMaintainerRiskAssessmentDetail(SaveMaintainerRiskAssessmentDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SaveMaintainerRiskAssessmentDetailRequest>("api/v1/SSMarineAPI/SaveMaintainerRiskAssessmentDetail", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, wrapped bool result.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveMarineCausationDetail(SaveMarineCausationRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SaveMarineCausationRequest>("api/v1/SSMarineAPI/SaveMarineCausationDetail", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, wrapped bool result.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveSparesBarcodeDetail(BarcodeGenerationRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, BarcodeGenerationRequest>("api/v1/SSMarineAPI/SaveSparesBarcodeDetail", req, cancellationToken);
        }

        /// <summary>
        /// Returns the same wrapped supplier details as DetachVesselContractSupplier.
        /// </summary>
        public Task<UpdateResponse<VesselContractSupplierDetails>> SaveVesContractSupplierDetail(VesselContractSupplierRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselContractSupplierDetails>, VesselContractSupplierRequest>("api/v1/SSMarineAPI/SaveVesContractSupplierDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns VesselDetail inside UpdateResponse, the type the general and dimension reads
        /// return.
        /// </summary>
        public Task<UpdateResponse<VesselDetail>> SaveVessel(VesselRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselDetail>, VesselRequest>("api/v1/SSMarineAPI/SaveVessel", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the result wraps the same list type GetVesselBilgeTank returns.
        /// </summary>
        public Task<UpdateResponse<List<VesselTankBilgeDetails>>> SaveVesselBilgeTanks(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselTankBilgeDetails>>, object>("api/v1/SSMarineAPI/SaveVesselBilgeTanks", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the result wraps the same list type GetVesselBunkerList returns.
        /// </summary>
        public Task<UpdateResponse<List<VesselBunkerDetails>>> SaveVesselBunkerOil(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselBunkerDetails>>, object>("api/v1/SSMarineAPI/SaveVesselBunkerOil", request, cancellationToken);
        }

        /// <summary>
        /// Returns the communication type GetVesselCommunicationById reads, wrapped in
        /// UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<VesselCommunicationDetails>> SaveVesselCommunication(VesselCommunicationRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselCommunicationDetails>, VesselCommunicationRequest>("api/v1/SSMarineAPI/SaveVesselCommunication", request, cancellationToken);
        }

        /// <summary>
        /// Typed dimension request; the result is VesselDetail inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<VesselDetail>> SaveVesselDimension(VesselDimensionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselDetail>, VesselDimensionRequest>("api/v1/SSMarineAPI/SaveVesselDimension", request, cancellationToken);
        }

        /// <summary>
        /// Posts the type GetEPermitDetailsByEphId returns and gets it back inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<VesselEPermitDetails>> SaveVesselEPermitDetails(VesselEPermitDetails entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselEPermitDetails>, VesselEPermitDetails>("api/v1/SSMarineAPI/SaveVesselEPermitDetails", entity, cancellationToken);
        }

        /// <summary>
        /// Returns the type GetVesselInsuranceDetails reads, wrapped in UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<VesselExtraInfoDetails>> SaveVesselInsurance(VesselInsuranceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselExtraInfoDetails>, VesselInsuranceRequest>("api/v1/SSMarineAPI/SaveVesselInsurance", request, cancellationToken);
        }

        /// <summary>
        /// The response type is pinned by full qualification to match GetVesselCurrentOwnerDetail's
        /// result.
        /// </summary>
        public Task<UpdateResponse<EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail>> SaveVesselManagementDetail(SaveVesselManagementRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail>, SaveVesselManagementRequest>("api/v1/SSMarineAPI/SaveVesselManagementDetail", request, cancellationToken);
        }

        /// <summary>
        /// Typed association request, wrapped bool result; CheckIfItemAlreadyAssociatedInModule is
        /// a separate call with a nullable bool result.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveVesselModuleAssociationMapping(VesselModuleAssociationRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, VesselModuleAssociationRequest>("api/v1/SSMarineAPI/SaveVesselModuleAssociationMapping", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the result wraps the sludge oil list type.
        /// </summary>
        public Task<UpdateResponse<List<VesselTankSludgeOilDetails>>> SaveVesselSludgeOilTank(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselTankSludgeOilDetails>>, object>("api/v1/SSMarineAPI/SaveVesselSludgeOilTank", request, cancellationToken);
        }

        /// <summary>
        /// Typed ballast request; the result wraps the ballast list type read by
        /// GetVesselTankBallList.
        /// </summary>
        public Task<UpdateResponse<List<VesselTankBallDetails>>> SaveVesselTankBall(VesselTankBallastRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselTankBallDetails>>, VesselTankBallastRequest>("api/v1/SSMarineAPI/SaveVesselTankBall", request, cancellationToken);
        }

        /// <summary>
        /// Untyped body; the result wraps the lube oil list type.
        /// </summary>
        public Task<UpdateResponse<List<VesselTankLubeOilDetails>>> SaveVesselTankLubeOil(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<VesselTankLubeOilDetails>>, object>("api/v1/SSMarineAPI/SaveVesselTankLubeOil", request, cancellationToken);
        }

        /// <summary>
        /// Typed request, wrapped bool result.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveVesselTypeMapping(VesselTypeMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, VesselTypeMappingRequest>("api/v1/SSMarineAPI/SaveVesselTypeMapping", request, cancellationToken);
        }

        /// <summary>
        /// Takes the detail type GetVoiRatingBySourceId returns and gets it back wrapped in
        /// UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<VoiRatingDetailResponse>> SaveVoiRating(VoiRatingDetailResponse voiRatingDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VoiRatingDetailResponse>, VoiRatingDetailResponse>("api/v1/SSMarineAPI/SaveVoiRating", voiRatingDetail, cancellationToken);
        }

        /// <summary>
        /// Status change sent as an untyped object body, with a wrapped bool result.
        /// </summary>
        public Task<UpdateResponse<bool>> UpdateVesselEPermitStatus(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSMarineAPI/UpdateVesselEPermitStatus", request, cancellationToken);
        }

        /// <summary>
        /// hdwId is object-typed here, while CancelTechnicalDefect takes it as a string; the result
        /// is a plain bool from a Get.
        /// </summary>
        public Task<bool> ValidateHotelDefectReportWorkDone(object hdwId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/SSMarineAPI/ValidateHotelDefectReportWorkDone?hdwId={0}", cancellationToken, QueryString.Value(hdwId));
        }
    }
}

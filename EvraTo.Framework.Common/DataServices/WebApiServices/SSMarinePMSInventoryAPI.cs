/*
 * Forwards planned-maintenance inventory queries to a remote web API, one method per endpoint,
 * each using a route of api/v1/SSMarinePMSInventoryAPI/ followed by the method's own name. The
 * constructor takes the base address from application settings and hands it, with the access token
 * and logger, to WebApiService with requiresToken set. The class keeps no state of its own.
 * Lookups keyed by a single id go through Get with the id placed into the query string. Calls that
 * carry a model go through PostAsJSon, which takes the response type first and the request type
 * second. Each method returns the base call's task directly, so nothing here awaits, inspects or
 * reshapes a result.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Sentinel;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Spare;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.IO;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarinePMSInventoryAPI web API at the address in appSettings["SSMarinePMSInventoryAPI"].
    /// </summary>
    public class SSMarinePMSInventoryAPI : WebApiService, ISSMarinePMSInventoryAPI
    {
        /// <summary>
        /// ConfigurationManager.AppSettings yields null when the SSMarinePMSInventoryAPI key is
        /// absent, and that null is what the base constructor receives; this is the only place the
        /// class reads the key.
        /// </summary>
        public SSMarinePMSInventoryAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarinePMSInventoryAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Unlike most methods here, this one takes no CancellationToken and calls the Get overload
        /// without one, so a caller cannot cancel the request through this method.
        /// </summary>
        public Task<List<InventoryConsumptionData>> GetInventoryConsumptionData(string vesselInventoryId)
        {
            // The {0} placeholder is filled from QueryString.Value(vesselInventoryId); the
            // id-based lookups below follow the same template pattern, with the token placed
            // before the values.
            return this.Get<List<InventoryConsumptionData>>("api/v1/SSMarinePMSInventoryAPI/GetInventoryConsumptionData?vesselInventoryId={0}", QueryString.Value(vesselInventoryId));
        }

        /// <summary>
        /// The cancellationToken parameter defaults to CancellationToken.None, which is never
        /// cancelled, so a caller that omits it gets a request that cannot be cancelled through
        /// this argument.
        /// </summary>
        public Task<List<LocationGroupTree>> GetInventoryLocationGroupTree(InventoryLocationGroupRequest request, CancellationToken cancellationToken = default)
        {
            // The request object is sent as the JSON body, and the reply is read as a list of
            // LocationGroupTree nodes.
            return this.PostAsJSon<List<LocationGroupTree>, InventoryLocationGroupRequest>("api/v1/SSMarinePMSInventoryAPI/GetInventoryLocationGroupTree", request, cancellationToken);
        }

        public Task<List<LandingFormOverviewResponse>> GetLandingFormDashboardDetail(LandingFormOverviewRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LandingFormOverviewResponse>, LandingFormOverviewRequest>("api/v1/SSMarinePMSInventoryAPI/GetLandingFormDashboardDetail", request, cancellationToken);
        }

        public Task<List<LinkedPartResponse>> GetLinkedPartDetails(LinkedPartRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedPartResponse>, LinkedPartRequest>("api/v1/SSMarinePMSInventoryAPI/GetLinkedPartDetails", request, cancellationToken);
        }

        public Task<List<VesselInventoryLocationDetail>> GetLocationInventoryCount(LocationCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselInventoryLocationDetail>, LocationCountRequest>("api/v1/SSMarinePMSInventoryAPI/GetLocationInventoryCount", request, cancellationToken);
        }

        /// <summary>
        /// The list comes back inside a PagedResponse, so paging information travels with the
        /// LocationGroupTree results instead of arriving as a bare list.
        /// </summary>
        public Task<PagedResponse<List<LocationGroupTree>>> GetLocationQRDetailPaged(LocationQRDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<LocationGroupTree>>, LocationQRDetailRequest>("api/v1/SSMarinePMSInventoryAPI/GetLocationQRDetailPaged", request, cancellationToken);
        }

        /// <summary>
        /// The identifier is typed object, so any value compiles here; QueryString.Value turns it
        /// into the value for {0}.
        /// </summary>
        public Task<List<LocationGroupTree>> GetLocationTreeForVessel(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<LocationGroupTree>>("api/v1/SSMarinePMSInventoryAPI/GetLocationTreeForVessel?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// Same shape as GetUnmappedInventoryLocations: both send vesselId as the only query value
        /// and return VesselInventoryLocationDetail lists, differing only in the route.
        /// </summary>
        public Task<List<VesselInventoryLocationDetail>> GetMappedInventoryLocations(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselInventoryLocationDetail>>("api/v1/SSMarinePMSInventoryAPI/GetMappedInventoryLocations?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Takes no query values and no CancellationToken, so the fixed path is the only argument
        /// given to Get.
        /// </summary>
        public Task<List<MeasurementUnitResponse>> GetMeasurementUnits()
        {
            return this.Get<List<MeasurementUnitResponse>>("api/v1/SSMarinePMSInventoryAPI/GetMeasurementUnits");
        }

        public Task<List<VesselInventoryLocationDetail>> GetUnmappedInventoryLocations(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselInventoryLocationDetail>>("api/v1/SSMarinePMSInventoryAPI/GetUnmappedInventoryLocations?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<VesselInventoryResponse> GetVesselInventoryDetail(VesselInventoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselInventoryResponse, VesselInventoryRequest>("api/v1/SSMarinePMSInventoryAPI/GetVesselInventoryDetail", request, cancellationToken);
        }

        /// <summary>
        /// Batch form of GetVesselInventoryDetail: the whole list is posted as one JSON body and
        /// one list of responses comes back for the call.
        /// </summary>
        public Task<List<VesselInventoryResponse>> GetVesselInventoryDetails(List<VesselInventoryRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselInventoryResponse>, List<VesselInventoryRequest>>("api/v1/SSMarinePMSInventoryAPI/GetVesselInventoryDetails", request, cancellationToken);
        }

        /// <summary>
        /// Posts the same VesselInventoryRequest type as GetVesselInventoryDetail, but to a
        /// different route, and reads a paged list instead of a single response.
        /// </summary>
        public Task<PagedResponse<List<VesselInventoryResponse>>> SearchSparePartDetail(VesselInventoryRequest requestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselInventoryResponse>>, VesselInventoryRequest>("api/v1/SSMarinePMSInventoryAPI/SearchSparePartDetail", requestParameters, cancellationToken);
        }

        /// <summary>
        /// The result is typed as IEnumerable, so callers that need indexing or a count must
        /// materialise it themselves.
        /// </summary>
        public Task<IEnumerable<ValidateSpareBulkImportResponse>> ValidateSpareBulkImport(ValidateSpareBulkImportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IEnumerable<ValidateSpareBulkImportResponse>, ValidateSpareBulkImportRequest>("api/v1/SSMarinePMSInventoryAPI/ValidateSpareBulkImport", request, cancellationToken);
        }
    }
}

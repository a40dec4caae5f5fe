using System;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarinePMSInventoryAPI web API at the address in appSettings["SSMarinePMSInventoryAPI"].
    /// </summary>
    public class SSMarinePMSInventoryAPI : WebApiService, ISSMarinePMSInventoryAPI
    {
        public SSMarinePMSInventoryAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarinePMSInventoryAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetInventoryConsumptionData(String vesselInventoryId)
        {
            return this.PostAsJSon<object, String>("api/v1/SSMarinePMSInventoryAPI/GetInventoryConsumptionData", vesselInventoryId);
        }

        public Task<object> GetInventoryLocationGroupTree(object request, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarinePMSInventoryAPI/GetInventoryLocationGroupTree", request, cancellationToken);
        }

        public Task<object> GetLandingFormDashboardDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarinePMSInventoryAPI/GetLandingFormDashboardDetail", request, cancellationToken);
        }

        public Task<object> GetLinkedPartDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarinePMSInventoryAPI/GetLinkedPartDetails", request, cancellationToken);
        }

        public Task<object> GetLocationInventoryCount(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarinePMSInventoryAPI/GetLocationInventoryCount?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetLocationQRDetailPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarinePMSInventoryAPI/GetLocationQRDetailPaged", request, cancellationToken);
        }

        public Task<object> GetLocationTreeForVessel(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarinePMSInventoryAPI/GetLocationTreeForVessel?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMappedInventoryLocations(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarinePMSInventoryAPI/GetMappedInventoryLocations?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetMeasurementUnits()
        {
            return this.Get<object>("api/v1/SSMarinePMSInventoryAPI/GetMeasurementUnits");
        }

        public Task<object> GetUnmappedInventoryLocations(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarinePMSInventoryAPI/GetUnmappedInventoryLocations?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselInventoryDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarinePMSInventoryAPI/GetVesselInventoryDetail", request, cancellationToken);
        }

        public Task<object> GetVesselInventoryDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarinePMSInventoryAPI/GetVesselInventoryDetails", request, cancellationToken);
        }

        public Task<object> SearchSparePartDetail(object requestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarinePMSInventoryAPI/SearchSparePartDetail", requestParameters, cancellationToken);
        }

        public Task<object> ValidateSpareBulkImport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarinePMSInventoryAPI/ValidateSpareBulkImport", request, cancellationToken);
        }
    }
}

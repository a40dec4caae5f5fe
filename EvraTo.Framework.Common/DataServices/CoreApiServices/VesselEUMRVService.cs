using System;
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
    /// Calls the VesselEUMRVAPI web API at the address in appSettings["VesselEUMRVService"].
    /// </summary>
    public class VesselEUMRVService : WebApiService, IVesselEUMRVService
    {
        public VesselEUMRVService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselEUMRVService"], requiresToken: true, token, logger)
        {
        }

        public Task<bool> CheckEUMRVReportExists(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselEUMRVAPI/CheckEUMRVReportExists", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteEUMRVReport(object evhId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselEUMRVAPI/DeleteEUMRVReport?evhId={0}", cancellationToken, QueryString.Value(evhId));
        }

        public Task<List<TableAttribute>> GetEUMRVAttributeLookup(object items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TableAttribute>, object>("api/v1/VesselEUMRVAPI/GetEUMRVAttributeLookup", items, cancellationToken);
        }

        public Task<object> GetEUMRVDashboardDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselEUMRVAPI/GetEUMRVDashboardDetail", request, cancellationToken);
        }

        public Task<object> GetEUMRVDetailSearch(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselEUMRVAPI/GetEUMRVDetailSearch", request, cancellationToken);
        }

        public Task<object> GetEUMRVPerformanceDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselEUMRVAPI/GetEUMRVPerformanceDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetEUMRVReportComment(string evhId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselEUMRVAPI/GetEUMRVReportComment?evhId={0}", cancellationToken, QueryString.Value(evhId));
        }

        public Task<UpdateResponse<bool>> GetEUMRVVoyageDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselEUMRVAPI/GetEUMRVVoyageDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetEUMRVVoyageSummary(object request, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselEUMRVAPI/GetEUMRVVoyageSummary?request={0}", cancellationToken, QueryString.Value(request));
        }

        public Task<object> GetEmissionSources(string vesseld, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselEUMRVAPI/GetEmissionSources?vesseld={0}", cancellationToken, QueryString.Value(vesseld));
        }

        public Task<object> GetEumrvXmlData(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselEUMRVAPI/GetEumrvXmlData", request, cancellationToken);
        }

        public Task<object> GetFuelTypeAndEmissionFactor(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselEUMRVAPI/GetFuelTypeAndEmissionFactor?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetMeasuringEquipment(string vesseld, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselEUMRVAPI/GetMeasuringEquipment?vesseld={0}", cancellationToken, QueryString.Value(vesseld));
        }

        public Task<List<TableAttribute>> GetMeasuringEquipmentBySource(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TableAttribute>, object>("api/v1/VesselEUMRVAPI/GetMeasuringEquipmentBySource", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetMonitoringPlanFuelTank(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselEUMRVAPI/GetMonitoringPlanFuelTank?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetProcedures(String vesselId, object lookupCodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, String>(string.Format("api/v1/VesselEUMRVAPI/GetProcedures?lookupCodes={0}", QueryString.Value(lookupCodes)), vesselId, cancellationToken);
        }

        public Task<object> GetVerifierAndMonitoringInfo(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselEUMRVAPI/GetVerifierAndMonitoringInfo?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselDetailForEUMRV(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselEUMRVAPI/GetVesselDetailForEUMRV?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselFuelTanks(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselEUMRVAPI/GetVesselFuelTanks?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<UpdateResponse<bool>> SaveEUMRVReportComment(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselEUMRVAPI/SaveEUMRVReportComment", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveEUMRVVoyageDetails(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselEUMRVAPI/SaveEUMRVVoyageDetails?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveEmissionSources(object equipmentDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselEUMRVAPI/SaveEmissionSources", equipmentDetails, cancellationToken);
        }

        public Task<object> SaveFuelTypeAndEmissionFactor(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselEUMRVAPI/SaveFuelTypeAndEmissionFactor", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveMeasuringEquipment(object equipmentDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselEUMRVAPI/SaveMeasuringEquipment", equipmentDetails, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveMonitoringPlanFuelTank(string vesselId, object fuelTankList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselEUMRVAPI/SaveMonitoringPlanFuelTank?vesselId={0}", QueryString.Value(vesselId)), fuelTankList, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveProcedures(string vesselId, object procedures, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/VesselEUMRVAPI/SaveProcedures?vesselId={0}&procedures={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(procedures));
        }

        public Task<UpdateResponse<bool>> SaveVerifierAndMonitoringInfo(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselEUMRVAPI/SaveVerifierAndMonitoringInfo", entity, cancellationToken);
        }
    }
}

/*
 * Reads vessel routing data from RoutingForVesselAPI: alerts, noon reports, journey weather and
 * position, keyed by the vessel's imo value. It also asks whether a journey was updated. Each
 * method is a single Get through WebApiService. None of these methods takes a CancellationToken,
 * unlike the other services in this document, so they use the Get overloads without one.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselRoutingInfo;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the RoutingForVesselAPI web API at the address in appSettings["RoutingForVesselService"].
    /// </summary>
    public class RoutingForVesselService : WebApiService, IRoutingForVesselService
    {
        public RoutingForVesselService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["RoutingForVesselService"], requiresToken: true, token, logger)
        {
        }

        public Task<List<RouteForecastAlert>> GetAlertData(string imo)
        {
            return this.Get<List<RouteForecastAlert>>("api/v1/RoutingForVesselAPI/GetAlertData?imo={0}", QueryString.Value(imo));
        }

        public Task<List<RouteForecastAlert>> GetAlertData()
        {
            // Delegates to the imo overload with a null imo. QueryString.Value decides what that
            // null becomes in the query.
            return this.GetAlertData(default(string));
        }

        public Task<List<NoonReportInfo>> GetAllNoonReports(string imo)
        {
            return this.Get<List<NoonReportInfo>>("api/v1/RoutingForVesselAPI/GetAllNoonReports?imo={0}", QueryString.Value(imo));
        }

        public Task<List<JourneyRoutesWeather>> GetCompleteJourney(string imo)
        {
            return this.Get<List<JourneyRoutesWeather>>("api/v1/RoutingForVesselAPI/GetCompleteJourney?imo={0}", QueryString.Value(imo));
        }

        public Task<VesselInsightInfo> GetCurrentLocation(string imo)
        {
            return this.Get<VesselInsightInfo>("api/v1/RoutingForVesselAPI/GetCurrentLocation?imo={0}", QueryString.Value(imo));
        }

        public Task<List<InsightInfo>> GetCurrentLocationByDate(string imo, DateTime fromDate, DateTime dateTo)
        {
            // Three values fill {0}, {1} and {2} in argument order: imo, fromDate, then dateTo.
            // The DateTime values go through QueryString.Value, so their text form is decided
            // there rather than here.
            return this.Get<List<InsightInfo>>("api/v1/RoutingForVesselAPI/GetCurrentLocationByDate?imo={0}&fromDate={1}&dateTo={2}", QueryString.Value(imo), QueryString.Value(fromDate), QueryString.Value(dateTo));
        }

        public Task<List<JourneyRoutesWeather>> GetRemainingWeather(string imo)
        {
            return this.Get<List<JourneyRoutesWeather>>("api/v1/RoutingForVesselAPI/GetRemainingWeather?imo={0}", QueryString.Value(imo));
        }

        public Task<bool> JourneyUpdated(object pOS_ID)
        {
            // pOS_ID is typed as object, so any value can be passed, and QueryString.Value turns
            // it into query text for {0}.
            return this.Get<bool>("api/v1/RoutingForVesselAPI/JourneyUpdated?pOS_ID={0}", QueryString.Value(pOS_ID));
        }
    }
}

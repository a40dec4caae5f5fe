using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.VesselRoutingInfo;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the RoutingForVesselAPI web API.
    /// </summary>
    public interface IRoutingForVesselService
    {
        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/GetAlertData
        /// </summary>
        Task<List<RouteForecastAlert>> GetAlertData(string imo);

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/GetAlertData
        /// </summary>
        Task<List<RouteForecastAlert>> GetAlertData();

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/GetAllNoonReports
        /// </summary>
        Task<List<NoonReportInfo>> GetAllNoonReports(string imo);

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/GetCompleteJourney
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.JourneyRoutesWeather>> GetCompleteJourney(string imo);

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/GetCurrentLocation
        /// </summary>
        Task<VesselInsightInfo> GetCurrentLocation(string imo);

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/GetCurrentLocationByDate
        /// </summary>
        Task<List<InsightInfo>> GetCurrentLocationByDate(string imo, DateTime fromDate, DateTime dateTo);

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/GetRemainingWeather
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.JourneyRoutesWeather>> GetRemainingWeather(string imo);

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/JourneyUpdated
        /// </summary>
        Task<bool> JourneyUpdated(object pOS_ID);
    }
}

using System;
using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetAlertData(object imo = null);

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/GetAllNoonReports
        /// </summary>
        Task<object> GetAllNoonReports(object imo);

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/GetCompleteJourney
        /// </summary>
        Task<object> GetCompleteJourney(object imo);

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/GetCurrentLocation
        /// </summary>
        Task<object> GetCurrentLocation(object imo);

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/GetCurrentLocationByDate
        /// </summary>
        Task<object> GetCurrentLocationByDate(object imo, DateTime fromDate, DateTime dateTo);

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/GetRemainingWeather
        /// </summary>
        Task<object> GetRemainingWeather(object imo);

        /// <summary>
        /// GET api/v1/RoutingForVesselAPI/JourneyUpdated
        /// </summary>
        Task<bool> JourneyUpdated(object pOS_ID);
    }
}

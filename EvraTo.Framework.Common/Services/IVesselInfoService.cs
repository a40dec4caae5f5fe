using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Controls.Map;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Gives vessel positions, images and weather.
    /// </summary>
    public interface IVesselInfoService
    {
        /// <summary>
        /// Gets the great-circle distance between two positions (degrees), in kilometres ('K'),
        /// nautical miles ('N') or statute miles (any other unit).
        /// </summary>
        double DistanceTo(double latitude1, double longitude1, double latitude2, double longitude2, char unit);

        /// <summary>
        /// Gets the picture of the vessel with the IMO number <paramref name="imo"/> as a frozen
        /// image, or null when there is none.
        /// </summary>
        Task<object> GetVesseImage(string imo, CancellationToken cancellationToken);

        /// <summary>
        /// Gets the latest reported position of the vessel with the IMO number <paramref name="imo"/>,
        /// or null when none is known.
        /// </summary>
        Task<VesselPositionInfo> GetVesselInfo(string imo, CancellationToken cancellationToken);

        /// <summary>
        /// Gets the forecast weather at <paramref name="location"/>, or null when none is known.
        /// </summary>
        Task<VesselWeatherInfo> GetWeatherInfo(Location location, CancellationToken cancellationToken);

        /// <summary>
        /// Gets the positions reported by the vessel <paramref name="vesselId"/> (the id of
        /// <see cref="VesselPositionInfo"/>) between <paramref name="dateFrom"/> and
        /// <paramref name="dateTo"/>, oldest first.
        /// </summary>
        Task<List<PolestarVesselPosition>> GetVesselPositionsInRange(string vesselId, DateTime dateFrom, DateTime dateTo, CancellationToken cancellationToken);
    }
}

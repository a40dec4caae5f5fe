using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselWeeklyMinuteAPI web API.
    /// </summary>
    public interface IVesselWeeklyMinuteService
    {
        /// <summary>
        /// GET api/v1/VesselWeeklyMinuteAPI/GetWeeklyMinutesAuditlLogs
        /// </summary>
        Task<object> GetWeeklyMinutesAuditlLogs(string wmnId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselWeeklyMinuteAPI/SaveVesselWeeklyMinutes
        /// </summary>
        Task<object> SaveVesselWeeklyMinutes(object entity, CancellationToken cancellationToken);
    }
}

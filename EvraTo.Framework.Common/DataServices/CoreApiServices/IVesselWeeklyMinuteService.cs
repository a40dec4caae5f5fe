using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WeeklyMinutes;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<List<WeeklyMinuteAuditLog>> GetWeeklyMinutesAuditlLogs(string wmnId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselWeeklyMinuteAPI/GetVesselWeeklyMinutes
        /// </summary>
        Task<WeeklyMinutesDetails> GetVesselWeeklyMinutes(string vesselId, DateTime weekDate, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselWeeklyMinuteAPI/SaveVesselWeeklyMinutes
        /// </summary>
        Task<UpdateResponse<WeeklyMinutesDetails>> SaveVesselWeeklyMinutes(WeeklyMinutesDetails entity, CancellationToken cancellationToken);
    }
}

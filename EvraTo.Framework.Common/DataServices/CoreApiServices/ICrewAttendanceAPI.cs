using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewAttendanceAPI web API.
    /// </summary>
    public interface ICrewAttendanceAPI
    {
        /// <summary>
        /// POST api/v1/CrewAttendanceAPI/GetAttendanceSessionTimesheetDetails
        /// </summary>
        Task<object> GetAttendanceSessionTimesheetDetails(object timesheetDetailRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAttendanceAPI/GetAttendanceSessionTimesheets
        /// </summary>
        Task<object> GetAttendanceSessionTimesheets(object timesheetRequest, CancellationToken cancellationToken);
    }
}

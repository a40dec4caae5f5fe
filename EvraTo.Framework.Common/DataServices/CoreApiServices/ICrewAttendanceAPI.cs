using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.CrewAttendance;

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
        Task<List<AttendanceSessionTimesheetDetailResponse>> GetAttendanceSessionTimesheetDetails(AttendanceSessionTimesheetDetailRequest timesheetDetailRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAttendanceAPI/GetAttendanceSessionTimesheets
        /// </summary>
        Task<List<AttendanceSessionTimesheetResponse>> GetAttendanceSessionTimesheets(AttendanceSessionTimesheetRequest timesheetRequest, CancellationToken cancellationToken);
    }
}

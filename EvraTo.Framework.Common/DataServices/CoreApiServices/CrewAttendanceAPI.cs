/*
 * A client for crew attendance timesheets. Both methods post a request object as JSON to a route
 * under api/v1/CrewAttendanceAPI, using the address in the CrewAttendanceAPI app setting and the
 * required access token. Each returns the base's task for a list of responses without awaiting it.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewAttendance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewAttendanceAPI web API at the address in appSettings["CrewAttendanceAPI"].
    /// </summary>
    public class CrewAttendanceAPI : WebApiService, ICrewAttendanceAPI
    {
        /// <summary>
        /// A missing CrewAttendanceAPI key gives null from AppSettings, which the base receives as
        /// is.
        /// </summary>
        public CrewAttendanceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewAttendanceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<AttendanceSessionTimesheetDetailResponse>> GetAttendanceSessionTimesheetDetails(AttendanceSessionTimesheetDetailRequest timesheetDetailRequest, CancellationToken cancellationToken)
        {
            // This takes a detail request and returns detail rows. It is separate from the
            // session-level GetAttendanceSessionTimesheets below, which uses its own request and
            // response types.
            return this.PostAsJSon<List<AttendanceSessionTimesheetDetailResponse>, AttendanceSessionTimesheetDetailRequest>("api/v1/CrewAttendanceAPI/GetAttendanceSessionTimesheetDetails", timesheetDetailRequest, cancellationToken);
        }

        public Task<List<AttendanceSessionTimesheetResponse>> GetAttendanceSessionTimesheets(AttendanceSessionTimesheetRequest timesheetRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AttendanceSessionTimesheetResponse>, AttendanceSessionTimesheetRequest>("api/v1/CrewAttendanceAPI/GetAttendanceSessionTimesheets", timesheetRequest, cancellationToken);
        }
    }
}

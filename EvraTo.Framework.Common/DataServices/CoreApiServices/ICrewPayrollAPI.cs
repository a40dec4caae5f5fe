using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.CrewAttendance;
using EvraTo.Framework.Common.Model.GrossPayroll;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewPayrollAPI web API.
    /// </summary>
    public interface ICrewPayrollAPI
    {
        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetCrewPayscaleItemNames
        /// </summary>
        Task<List<CrewPayscaleItemNamesResponse>> GetCrewPayscaleItemNames(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetCrewPayscaleItemNamesV2
        /// </summary>
        Task<object> GetCrewPayscaleItemNamesV2(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetPayrollPayscaleHeaders
        /// </summary>
        Task<object> GetPayrollPayscaleHeaders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetPayrollPayscaleItems
        /// </summary>
        Task<object> GetPayrollPayscaleItems(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetPayrollPeriodInputs
        /// </summary>
        Task<object> GetPayrollPeriodInputs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetPayrollPeriodTranHeaders
        /// </summary>
        Task<object> GetPayrollPeriodTranHeaders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetPayrollSeniorityRates
        /// </summary>
        Task<object> GetPayrollSeniorityRates(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/SyncTimeAndAttendanceOTHoursToPayroll
        /// </summary>
        Task<bool> SyncTimeAndAttendanceOTHoursToPayroll(SyncTimeAttendanceOTHoursPayrollRequest request, CancellationToken cancellationToken);
    }
}

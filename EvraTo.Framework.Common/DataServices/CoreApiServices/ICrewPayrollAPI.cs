using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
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
        Task<List<CrewPayscaleItemNamesResponse>> GetCrewPayscaleItemNames(CrewPayscaleItemNamesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetCrewPayscaleItemNamesV2
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Crew.CrewPayscaleItemNamesResponseV2>> GetCrewPayscaleItemNamesV2(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetPayrollPayscaleHeaders
        /// </summary>
        Task<List<PayrollPayscaleHeaderResponse>> GetPayrollPayscaleHeaders(PayrollPayscaleHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetPayrollPayscaleItems
        /// </summary>
        Task<List<PayrollPayscaleItemsResponse>> GetPayrollPayscaleItems(PayrollPayscaleItemsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetPayrollPeriodInputs
        /// </summary>
        Task<List<PayrollPeriodInputsResponse>> GetPayrollPeriodInputs(PayrollPeriodInputsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetPayrollPeriodTranHeaders
        /// </summary>
        Task<List<PayrollPeriodTranHeaderResponse>> GetPayrollPeriodTranHeaders(PayrollPeriodTranHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/GetPayrollSeniorityRates
        /// </summary>
        Task<List<PayrollSeniorityRatesResponse>> GetPayrollSeniorityRates(PayrollSeniorityRatesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewPayrollAPI/SyncTimeAndAttendanceOTHoursToPayroll
        /// </summary>
        Task<bool> SyncTimeAndAttendanceOTHoursToPayroll(SyncTimeAttendanceOTHoursPayrollRequest request, CancellationToken cancellationToken);
    }
}

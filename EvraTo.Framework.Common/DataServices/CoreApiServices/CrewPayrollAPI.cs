/*
 * Turns crew payroll queries into calls on the CrewPayrollAPI routes. Every method hands a request
 * object to PostAsJSon and returns its task directly, so filters always travel in a body rather
 * than in the query string. Seven methods read payscale and period data as lists, and one pushes
 * time-and-attendance overtime hours and returns only a bool.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewAttendance;
using EvraTo.Framework.Common.Model.GrossPayroll;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewPayrollAPI web API at the address in appSettings["CrewPayrollAPI"].
    /// </summary>
    public class CrewPayrollAPI : WebApiService, ICrewPayrollAPI
    {
        /// <summary>
        /// The base address comes from the CrewPayrollAPI setting; AppSettings returns null when
        /// that key is missing.
        /// </summary>
        public CrewPayrollAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewPayrollAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Typed request and typed list result; the V2 call below reaches a separate route with an
        /// untyped body.
        /// </summary>
        public Task<List<CrewPayscaleItemNamesResponse>> GetCrewPayscaleItemNames(CrewPayscaleItemNamesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewPayscaleItemNamesResponse>, CrewPayscaleItemNamesRequest>("api/v1/CrewPayrollAPI/GetCrewPayscaleItemNames", request, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Common.Model.Crew.CrewPayscaleItemNamesResponseV2>> GetCrewPayscaleItemNamesV2(object request, CancellationToken cancellationToken)
        {
            // The V2 body is an untyped object, and its result type carries the full
            // EvraTo.Framework.Common.Model.Crew namespace, which no using directive here imports.
            return this.PostAsJSon<List<EvraTo.Framework.Common.Model.Crew.CrewPayscaleItemNamesResponseV2>, object>("api/v1/CrewPayrollAPI/GetCrewPayscaleItemNamesV2", request, cancellationToken);
        }

        public Task<List<PayrollPayscaleHeaderResponse>> GetPayrollPayscaleHeaders(PayrollPayscaleHeaderRequest request, CancellationToken cancellationToken)
        {
            // Payscale headers are read with a request body and returned as a list.
            return this.PostAsJSon<List<PayrollPayscaleHeaderResponse>, PayrollPayscaleHeaderRequest>("api/v1/CrewPayrollAPI/GetPayrollPayscaleHeaders", request, cancellationToken);
        }

        public Task<List<PayrollPayscaleItemsResponse>> GetPayrollPayscaleItems(PayrollPayscaleItemsRequest request, CancellationToken cancellationToken)
        {
            // The items read follows the same pattern as the headers read, with its own request
            // and response types.
            return this.PostAsJSon<List<PayrollPayscaleItemsResponse>, PayrollPayscaleItemsRequest>("api/v1/CrewPayrollAPI/GetPayrollPayscaleItems", request, cancellationToken);
        }

        public Task<List<PayrollPeriodInputsResponse>> GetPayrollPeriodInputs(PayrollPeriodInputsRequest request, CancellationToken cancellationToken)
        {
            // Period inputs come back as a list built from the request body's filter.
            return this.PostAsJSon<List<PayrollPeriodInputsResponse>, PayrollPeriodInputsRequest>("api/v1/CrewPayrollAPI/GetPayrollPeriodInputs", request, cancellationToken);
        }

        public Task<List<PayrollPeriodTranHeaderResponse>> GetPayrollPeriodTranHeaders(PayrollPeriodTranHeaderRequest request, CancellationToken cancellationToken)
        {
            // Transaction headers for a payroll period are returned as a list.
            return this.PostAsJSon<List<PayrollPeriodTranHeaderResponse>, PayrollPeriodTranHeaderRequest>("api/v1/CrewPayrollAPI/GetPayrollPeriodTranHeaders", request, cancellationToken);
        }

        public Task<List<PayrollSeniorityRatesResponse>> GetPayrollSeniorityRates(PayrollSeniorityRatesRequest request, CancellationToken cancellationToken)
        {
            // Seniority rates are fetched with a request body, like every read in this class.
            return this.PostAsJSon<List<PayrollSeniorityRatesResponse>, PayrollSeniorityRatesRequest>("api/v1/CrewPayrollAPI/GetPayrollSeniorityRates", request, cancellationToken);
        }

        public Task<bool> SyncTimeAndAttendanceOTHoursToPayroll(SyncTimeAttendanceOTHoursPayrollRequest request, CancellationToken cancellationToken)
        {
            // The only write in this class; the bool is the whole answer, so the caller cannot
            // tell from here which hours were synced.
            return this.PostAsJSon<bool, SyncTimeAttendanceOTHoursPayrollRequest>("api/v1/CrewPayrollAPI/SyncTimeAndAttendanceOTHoursToPayroll", request, cancellationToken);
        }
    }
}

/*
 * Client for the SSMarineWorkAndRestAPI web service, handling crew drills, drill hours and medical
 * leave. Every method posts its argument as a JSON body through PostAsJSon and returns the base
 * call's task; this class makes no Get calls. Two methods take plain object arguments, so the
 * caller alone decides what their request looks like. The constructor passes the configured
 * address, the token and the logger to WebApiService with requiresToken set.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkAndRestHours;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineWorkAndRestAPI web API at the address in appSettings["SSMarineWorkAndRestAPI"].
    /// </summary>
    public class SSMarineWorkAndRestAPI : WebApiService, ISSMarineWorkAndRestAPI
    {
        /// <summary>
        /// A missing SSMarineWorkAndRestAPI key makes AppSettings return null, which is passed on
        /// unchanged to the base constructor.
        /// </summary>
        public SSMarineWorkAndRestAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineWorkAndRestAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<RemoveDrillHoursResponse>> GetDrillHoursBetweenDateRange(object request, CancellationToken cancellationToken)
        {
            // The date range request is typed object, so any value compiles and nothing here
            // checks its shape.
            return this.PostAsJSon<List<RemoveDrillHoursResponse>, object>("api/v1/SSMarineWorkAndRestAPI/GetDrillHoursBetweenDateRange", request, cancellationToken);
        }

        public Task<List<WorkAndRestDrillResponse>> GetDrillsBetweenDates(WorkAndRestDrillsRequest request, CancellationToken cancellationToken)
        {
            // Unlike GetDrillHoursBetweenDateRange, this call takes a typed
            // WorkAndRestDrillsRequest and returns drills rather than drill hours.
            return this.PostAsJSon<List<WorkAndRestDrillResponse>, WorkAndRestDrillsRequest>("api/v1/SSMarineWorkAndRestAPI/GetDrillsBetweenDates", request, cancellationToken);
        }

        public Task<List<MedicalLeaveResponse>> GetIllnessReports(MedicalLeaveRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MedicalLeaveResponse>, MedicalLeaveRequest>("api/v1/SSMarineWorkAndRestAPI/GetIllnessReports", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveImportDrill(SaveImportDrillRequest request, CancellationToken cancellationToken)
        {
            // Both saves read back UpdateResponse<bool>, so the payload is only a bool and no
            // saved entity comes back.
            return this.PostAsJSon<UpdateResponse<bool>, SaveImportDrillRequest>("api/v1/SSMarineWorkAndRestAPI/SaveImportDrill", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveMedicalLeave(SaveMedicalLeaveRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SaveMedicalLeaveRequest>("api/v1/SSMarineWorkAndRestAPI/SaveMedicalLeave", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveRemovedDrillHoursWithReason(object requests, CancellationToken cancellationToken)
        {
            // The requests argument is typed object and posted as a single body, so any value
            // compiles here and nothing in this class checks it.
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSMarineWorkAndRestAPI/SaveRemovedDrillHoursWithReason", requests, cancellationToken);
        }
    }
}

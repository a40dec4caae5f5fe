/*
 * Exposes a vessel weekly-minutes web API. Two GET calls build their query strings by filling
 * numbered placeholders in the route, and one POST sends a WeeklyMinutesDetails entity. The class
 * holds no fields of its own, so calls do not depend on each other's order.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WeeklyMinutes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselWeeklyMinuteAPI web API at the address in appSettings["VesselWeeklyMinuteService"].
    /// </summary>
    public class VesselWeeklyMinuteService : WebApiService, IVesselWeeklyMinuteService
    {
        /// <summary>
        /// Reads its base address from the appSettings key VesselWeeklyMinuteService and marks the
        /// passed token as required.
        /// </summary>
        public VesselWeeklyMinuteService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselWeeklyMinuteService"], requiresToken: true, token, logger)
        {
        }

        public Task<List<WeeklyMinuteAuditLog>> GetWeeklyMinutesAuditlLogs(string wmnId, CancellationToken cancellationToken)
        {
            return this.Get<List<WeeklyMinuteAuditLog>>("api/v1/VesselWeeklyMinuteAPI/GetWeeklyMinutesAuditlLogs?wmnId={0}", cancellationToken, QueryString.Value(wmnId));
        }

        public Task<WeeklyMinutesDetails> GetVesselWeeklyMinutes(string vesselId, DateTime weekDate, CancellationToken cancellationToken)
        {
            // Arguments fill the placeholders by position, so vesselId lands in {0} and weekDate
            // in {1}; reordering the QueryString.Value calls would swap them in the URL.
            return this.Get<WeeklyMinutesDetails>("api/v1/VesselWeeklyMinuteAPI/GetVesselWeeklyMinutes?vesselId={0}&weekDate={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(weekDate));
        }

        public Task<UpdateResponse<WeeklyMinutesDetails>> SaveVesselWeeklyMinutes(WeeklyMinutesDetails entity, CancellationToken cancellationToken)
        {
            // The saved entity comes back wrapped in UpdateResponse rather than as a bare
            // WeeklyMinutesDetails.
            return this.PostAsJSon<UpdateResponse<WeeklyMinutesDetails>, WeeklyMinutesDetails>("api/v1/VesselWeeklyMinuteAPI/SaveVesselWeeklyMinutes", entity, cancellationToken);
        }
    }
}

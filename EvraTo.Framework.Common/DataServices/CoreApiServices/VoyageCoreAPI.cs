/*
 * A client for the voyage web API that issues two GETs keyed by a vessel id and five POSTs
 * carrying request objects. Each method returns the base Get or PostAsJSon task directly, without
 * awaiting it or inspecting the result, so all response handling stays with the caller and the
 * base class.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.VoyageReporting;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VoyageAPI web API at the address in appSettings["VoyageCoreAPI"].
    /// </summary>
    public class VoyageCoreAPI : WebApiService, IVoyageCoreAPI
    {
        /// <summary>
        /// The base address comes from the appSettings key VoyageCoreAPI; requiresToken is true, so
        /// the token passed here is handed to the base as required.
        /// </summary>
        public VoyageCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VoyageCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<bool> CheckForFutureConfirmedPortCallExists(string vesselId, CancellationToken cancellationToken)
        {
            // The single placeholder {0} takes vesselId, and the response is read as a plain bool.
            return this.Get<bool>("api/v1/VoyageAPI/CheckForFutureConfirmedPortCallExists?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<VoyActivityDetailsResponse>> GetAwaitingConfirmationsOnPortCallForVessel(string vesselId, CancellationToken cancellationToken)
        {
            // This uses the same vessel-id query shape as the check above, but returns a list of
            // activity details rather than a yes or no answer.
            return this.Get<List<VoyActivityDetailsResponse>>("api/v1/VoyageAPI/GetAwaitingConfirmationsOnPortCallForVessel?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<LinkedBreakInPassageWithComponentResponse>> GetBreakInPassagesList(LinkedBreakInPassageWithComponentRequest request, CancellationToken cancellationToken)
        {
            // Request and response types differ per endpoint, and the generic arguments must match
            // the route's contract, since nothing here converts between them.
            return this.PostAsJSon<List<LinkedBreakInPassageWithComponentResponse>, LinkedBreakInPassageWithComponentRequest>("api/v1/VoyageAPI/GetBreakInPassagesList", request, cancellationToken);
        }

        /// <summary>
        /// This method and GetLinkedPortCallHeaderDetails send the same LinkedModuleDetailRequest
        /// type and expect the same PortcallHeaderDetailResponse list. Only the route differs, so a
        /// change to either shared type affects both calls.
        /// </summary>
        public Task<List<PortcallHeaderDetailResponse>> GetLinkedPortCallBreakDetails(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortcallHeaderDetailResponse>, LinkedModuleDetailRequest>("api/v1/VoyageAPI/GetLinkedPortCallBreakDetails", request, cancellationToken);
        }

        public Task<List<PortcallHeaderDetailResponse>> GetLinkedPortCallHeaderDetails(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortcallHeaderDetailResponse>, LinkedModuleDetailRequest>("api/v1/VoyageAPI/GetLinkedPortCallHeaderDetails", request, cancellationToken);
        }

        public Task<List<GetOffHireVoyageReportRespose>> GetOffHireVoyageReportList(GetOffHireVoyageReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<GetOffHireVoyageReportRespose>, GetOffHireVoyageReportRequest>("api/v1/VoyageAPI/GetOffHireVoyageReportList", request, cancellationToken);
        }

        /// <summary>
        /// The request is typed as object, like the untyped requests in the vessel client, so
        /// callers can pass any shape and the compiler checks nothing about it.
        /// </summary>
        public Task<List<VoyageDashboardDetailResponse>> GetVoyageDashboardExtraInfoDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VoyageDashboardDetailResponse>, object>("api/v1/VoyageAPI/GetVoyageDashboardExtraInfoDetails", request, cancellationToken);
        }
    }
}

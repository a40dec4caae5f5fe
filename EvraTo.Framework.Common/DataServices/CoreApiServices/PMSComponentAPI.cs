/*
 * Queries planned-maintenance component data from the PMS component web API. Two POST calls return
 * alternative-number and linked-component lists. Three GET calls return an integer count of
 * defects or findings for one component on one vessel. The count calls share one route shape, with
 * componentId filling {0} and vesselId filling {1}.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the PMSComponentAPI web API at the address in appSettings["PMSComponentAPI"].
    /// </summary>
    public class PMSComponentAPI : WebApiService, IPMSComponentAPI
    {
        /// <summary>
        /// Reads appSettings["PMSComponentAPI"] for the base address and passes requiresToken:
        /// true.
        /// </summary>
        public PMSComponentAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["PMSComponentAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<ComponentAlternativeNumberResponse>> GetAlternativeNumberDetail(ComponentAlternativeNumberRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ComponentAlternativeNumberResponse>, ComponentAlternativeNumberRequest>("api/v1/PMSComponentAPI/GetAlternativeNumberDetail", request, cancellationToken);
        }

        public Task<int> GetDefectsClosedInLast30DaysCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken)
        {
            // componentId fills {0} and vesselId fills {1}. Both are strings, so swapping the two
            // QueryString.Value arguments would still compile but query the wrong pair. The 30-day
            // window is not sent from here; only the two ids are.
            return this.Get<int>("api/v1/PMSComponentAPI/GetDefectsClosedInLast30DaysCountForComponent?componentId={0}&vesselId={1}", cancellationToken, QueryString.Value(componentId), QueryString.Value(vesselId));
        }

        public Task<List<LinkedComponentResponse>> GetLinkedComponentDetails(LinkedComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedComponentResponse>, LinkedComponentRequest>("api/v1/PMSComponentAPI/GetLinkedComponentDetails", request, cancellationToken);
        }

        public Task<int> GetOpenDefectsCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken)
        {
            // Same placeholder order as the other count calls: componentId first, then vesselId.
            return this.Get<int>("api/v1/PMSComponentAPI/GetOpenDefectsCountForComponent?componentId={0}&vesselId={1}", cancellationToken, QueryString.Value(componentId), QueryString.Value(vesselId));
        }

        public Task<int> GetOpenFindingsCountForComponent(string componentId, string vesselId, CancellationToken cancellationToken)
        {
            // The result is a bare int taken straight from the server response; nothing is checked
            // or adjusted here.
            return this.Get<int>("api/v1/PMSComponentAPI/GetOpenFindingsCountForComponent?componentId={0}&vesselId={1}", cancellationToken, QueryString.Value(componentId), QueryString.Value(vesselId));
        }
    }
}

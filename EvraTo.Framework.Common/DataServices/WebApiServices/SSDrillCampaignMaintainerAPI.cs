/*
 * Gives callers one typed method, GetLinkedDrillCampaignDetails, which posts a
 * LinkedDrillCampaignRequest as JSON to a fixed route and returns the base helper's task. The base
 * address comes from configuration, and the token and logger are passed to the base class.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSDrillCampaignMaintainerAPI web API at the address in appSettings["SSDrillCampaignMaintainerAPI"].
    /// </summary>
    public class SSDrillCampaignMaintainerAPI : WebApiService, ISSDrillCampaignMaintainerAPI
    {
        /// <summary>
        /// The SSDrillCampaignMaintainerAPI appSettings key is read once, here. A missing key gives
        /// null, which is forwarded to the base constructor together with requiresToken: true.
        /// </summary>
        public SSDrillCampaignMaintainerAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSDrillCampaignMaintainerAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<LinkedDrillCampaignResponse>> GetLinkedDrillCampaignDetails(LinkedDrillCampaignRequest request, CancellationToken cancellationToken)
        {
            // The helper's task is returned without await, so any deserialization of the
            // LinkedDrillCampaignResponse list happens inside the base class.
            return this.PostAsJSon<List<LinkedDrillCampaignResponse>, LinkedDrillCampaignRequest>("api/v1/SSDrillCampaignMaintainerAPI/GetLinkedDrillCampaignDetails", request, cancellationToken);
        }
    }
}

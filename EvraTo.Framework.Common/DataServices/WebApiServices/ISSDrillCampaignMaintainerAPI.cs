using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSDrillCampaignMaintainerAPI web API.
    /// </summary>
    public interface ISSDrillCampaignMaintainerAPI
    {
        /// <summary>
        /// POST api/v1/SSDrillCampaignMaintainerAPI/GetLinkedDrillCampaignDetails
        /// </summary>
        Task<List<LinkedDrillCampaignResponse>> GetLinkedDrillCampaignDetails(LinkedDrillCampaignRequest request, CancellationToken cancellationToken);
    }
}

using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetLinkedDrillCampaignDetails(object request, CancellationToken cancellationToken);
    }
}

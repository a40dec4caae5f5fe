using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.VHelp;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VHelpAPI web API.
    /// </summary>
    public interface IVHelpAPI
    {
        /// <summary>
        /// POST api/v1/VHelpAPI/GetHelpURL
        /// </summary>
        Task<VHelpUpdateRequest> GetHelpURL(VHelpRequest request);

        /// <summary>
        /// POST api/v1/VHelpAPI/MapHelpURL
        /// </summary>
        Task<bool> MapHelpURL(VHelpRequest request);

        /// <summary>
        /// POST api/v1/VHelpAPI/UpdateHelpURL
        /// </summary>
        Task<bool> UpdateHelpURL(VHelpUpdateRequest request);
    }
}

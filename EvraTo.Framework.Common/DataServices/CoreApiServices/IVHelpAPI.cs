using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetHelpURL(object request);

        /// <summary>
        /// POST api/v1/VHelpAPI/MapHelpURL
        /// </summary>
        Task<bool> MapHelpURL(object request);

        /// <summary>
        /// POST api/v1/VHelpAPI/UpdateHelpURL
        /// </summary>
        Task<bool> UpdateHelpURL(object request);
    }
}

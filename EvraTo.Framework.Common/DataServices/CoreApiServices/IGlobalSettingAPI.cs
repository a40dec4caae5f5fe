using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the GlobalSettingAPI web API.
    /// </summary>
    public interface IGlobalSettingAPI
    {
        /// <summary>
        /// GET api/v1/GlobalSettingAPI/GetGlobalSetting
        /// </summary>
        Task<GlobalSettings> GetGlobalSetting(CancellationToken cancellationToken);
    }
}

using System.Threading;
using System.Threading.Tasks;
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
        Task<global::EvraTo.DataServices.Shared.Contracts.Common.GlobalSettings> GetGlobalSetting(CancellationToken cancellationToken);
    }
}

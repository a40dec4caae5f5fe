using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSShipsureBI web API.
    /// </summary>
    public interface ISSShipsureBI
    {
        /// <summary>
        /// GET api/v1/SSShipsureBI/GetBiReportConfigurations
        /// </summary>
        Task<object> GetBiReportConfigurations(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSShipsureBI/SaveBiReportConfigurations
        /// </summary>
        Task<object> SaveBiReportConfigurations(object bIReportConfigurations, CancellationToken cancellationToken);
    }
}

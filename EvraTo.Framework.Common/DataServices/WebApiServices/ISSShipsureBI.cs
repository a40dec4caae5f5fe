using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<List<BiReportConfiguration>> GetBiReportConfigurations(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSShipsureBI/SaveBiReportConfigurations
        /// </summary>
        Task<UpdateResponse<List<BiReportConfiguration>>> SaveBiReportConfigurations(List<BiReportConfiguration> bIReportConfigurations, CancellationToken cancellationToken);
    }
}

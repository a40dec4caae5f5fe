/*
 * Reads and saves BI report configurations through a web service. The constructor passes a
 * configured base address, the caller's access token and the logger to WebApiService. After that,
 * each method supplies only a relative path, an optional body and the caller's cancellation token.
 * The read is a bodiless GET, and the save posts the whole list at once.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSShipsureBI web API at the address in appSettings["SSShipsureBI"].
    /// </summary>
    public class SSShipsureBI : WebApiService, ISSShipsureBI
    {
        /// <summary>
        /// The address is looked up in appSettings each time an instance is built. A missing key
        /// makes AppSettings return null, and that null is handed to the base unchanged.
        /// </summary>
        public SSShipsureBI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSShipsureBI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<BiReportConfiguration>> GetBiReportConfigurations(CancellationToken cancellationToken)
        {
            return this.Get<List<BiReportConfiguration>>("api/v1/SSShipsureBI/GetBiReportConfigurations", cancellationToken);
        }

        public Task<UpdateResponse<List<BiReportConfiguration>>> SaveBiReportConfigurations(List<BiReportConfiguration> bIReportConfigurations, CancellationToken cancellationToken)
        {
            // The full list travels as one POST body. The reply wraps a list of configurations in
            // UpdateResponse rather than returning a bare flag.
            return this.PostAsJSon<UpdateResponse<List<BiReportConfiguration>>, List<BiReportConfiguration>>("api/v1/SSShipsureBI/SaveBiReportConfigurations", bIReportConfigurations, cancellationToken);
        }
    }
}

/*
 * Posts an entity to a route named after its type, at the base address stored in appSettings, and
 * returns the typed update response. DataService creates it with the current token and the shared
 * log.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices
{
    /// <summary>
    /// Calls the generic entity routes behind <see cref="IDataService.AddEntity{T}"/>, at the address
    /// in appSettings["EntityServiceCoreAPI"].
    /// </summary>
    internal class EntityServiceClient : WebApiService
    {
        /// <summary>
        /// The base address is read from appSettings each time a client is constructed.
        /// </summary>
        public EntityServiceClient(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["EntityServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// POST api/v1/EntityAPI/Add{type name}
        /// </summary>
        public Task<UpdateResponse<T>> AddEntity<T>(T entity, CancellationToken cancellationToken)
        {
            // Type.Name gives the route suffix without namespace, e.g. a Vessel entity posts to
            // api/v1/EntityAPI/AddVessel, and a List<Vessel> would give AddList`1.
            return this.PostAsJSon<UpdateResponse<T>, T>("api/v1/EntityAPI/Add" + typeof(T).Name, entity, cancellationToken);
        }
    }
}

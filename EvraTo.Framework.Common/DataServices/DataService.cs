/*
 * Hands out web-API clients for the current user, keeping one instance per client type in a
 * dictionary guarded by a lock. GetClient reads the current token, empties the cache when that
 * token object changes, then builds or resolves any client it lacks. AddEntity goes through
 * GetClient to EntityServiceClient.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using Unity;

namespace EvraTo.Framework.Common.DataServices
{
    /// <summary>
    /// The default <see cref="IDataService"/>: holds the web-API clients. A client is resolved from
    /// the container on first use and kept until the signed-in user's token changes, so that every
    /// client calls with the current token.
    /// </summary>
    public partial class DataService : IDataService
    {
        private readonly IUnityContainer _container;
        private readonly ISecurityService _securityService;
        private readonly Dictionary<Type, object> _clients = new Dictionary<Type, object>();
        private readonly object _clientsLock = new object();
        private AccessToken _clientsToken;

        public DataService(IUnityContainer container, ISecurityService securityService)
        {
            _container = container;
            _securityService = securityService;
        }

        /// <inheritdoc/>
        public Task<UpdateResponse<T>> AddEntity<T>(T entity)
        {
            return GetClient<EntityServiceClient>().AddEntity(entity, CancellationToken.None);
        }

        private TClient GetClient<TClient>() where TClient : class
        {
            // Read outside the lock. A null security service gives a null token, which still works
            // as a cache key.
            var token = _securityService?.GetCurrentJWTToken();
            lock (_clientsLock)
            {
                // Compared by reference, so a new token object with equal contents still empties
                // the cache; null followed by null keeps it.
                if (!ReferenceEquals(token, _clientsToken))
                {
                    _clients.Clear();
                    _clientsToken = token;
                }

                if (!_clients.TryGetValue(typeof(TClient), out var client))
                {
                    // EntityServiceClient is built here with this token. Every other type comes
                    // from the container's factory, which reads the token itself.
                    client = typeof(TClient) == typeof(EntityServiceClient)
                        ? new EntityServiceClient(_container.Resolve<LogMonitoring>(), token)
                        : _container.Resolve<TClient>();
                    _clients[typeof(TClient)] = client;
                }

                return (TClient)client;
            }
        }
    }
}

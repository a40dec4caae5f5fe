using System;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using Unity;
using Unity.Lifetime;

namespace EvraTo.Framework.Common.DataServices
{
    /// <summary>
    /// Registers the web-API clients in the container. Each client is created on resolve with the
    /// signed-in user's token (<see cref="ISecurityService.GetCurrentJWTToken"/>) and the shared
    /// <see cref="LogMonitoring"/>; its address is the appSettings entry named after the client.
    /// </summary>
    public static partial class DataServiceClients
    {
        /// <summary>
        /// The name of the clients' log file.
        /// </summary>
        public const string LogName = "DataServiceLog";

        /// <summary>
        /// Registers the log and every client; an earlier registration of either is kept.
        /// </summary>
        public static void Register(IUnityContainer container)
        {
            if (!container.IsRegistered<LogMonitoring>())
            {
                container.RegisterFactory<LogMonitoring>(c => new LogMonitoring(LogName), new ContainerControlledLifetimeManager());
            }

            RegisterClients(container);
        }

        private static void Register<TClient>(IUnityContainer container, Func<LogMonitoring, AccessToken, TClient> create)
        {
            if (container.IsRegistered<TClient>())
            {
                return;
            }

            container.RegisterFactory<TClient>(c => create(c.Resolve<LogMonitoring>(), CurrentToken(c)));
        }

        private static AccessToken CurrentToken(IUnityContainer container)
        {
            return container.IsRegistered<ISecurityService>() ? container.Resolve<ISecurityService>().GetCurrentJWTToken() : null;
        }
    }
}

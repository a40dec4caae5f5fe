using EvraTo.Framework.Common.Core.Application.Bootstrappers;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Makes sure the services exist where no start has run (the designer, a view model locator used on
    /// its own): the first call creates the container and registers the framework's services; in the
    /// running program, where the bootstrapper has already done so, it does nothing.
    /// </summary>
    public static class ServiceRegistry
    {
        private static readonly object Sync = new object();

        /// <summary>
        /// Registers the framework's services unless a container already exists.
        /// </summary>
        public static void RegisterDesignTimeServices()
        {
            lock (Sync)
            {
                var bootstrapper = Bootstrapper.Instance;
                if (bootstrapper.Container != null)
                {
                    return;
                }

                bootstrapper.CreateContainer();
                bootstrapper.RegisterServices(bootstrapper.Container);
            }
        }
    }
}

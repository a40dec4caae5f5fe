/*
 * Wires the data services into a Unity container: the given security service instance, the clients
 * from DataServiceClients.Register, and DataService as the singleton IDataService. One test checks
 * by reflection that each IDataService property type is registered, without resolving it. The
 * other shows that DataService hands back the same client until SetLogin changes the token.
 */
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using Unity;
using Xunit;

namespace EvraTo.Tests.DataServices
{
    /// <summary>
    /// The clients reached through <see cref="IDataService"/> as the view models reach them.
    /// </summary>
    public class DataServiceTests
    {
        private static IUnityContainer CreateContainer(ISecurityService security)
        {
            var container = new UnityContainer();
            // Registered as an instance, so the test can change the token on the same object
            // DataService uses.
            container.RegisterInstance(security);
            DataServiceClients.Register(container);
            // A singleton, so repeated property reads go through one DataService.
            container.RegisterSingleton<IDataService, DataService>();
            return container;
        }

        /// <summary>
        /// Checks the registrations only: a few clients return WPF types, which Mono can't load.
        /// </summary>
        [Fact]
        public void EveryClientIsRegistered()
        {
            var container = CreateContainer(new SecurityService());

            foreach (var property in typeof(IDataService).GetProperties())
            {
                // The property name is the failure message, which identifies the missing client.
                Assert.True(container.IsRegistered(property.PropertyType), property.Name);
            }
        }

        [Fact]
        public void AClientIsKeptUntilTheTokenChanges()
        {
            var security = new SecurityService();
            var dataService = CreateContainer(security).Resolve<IDataService>();

            IVesselServiceCoreAPI first = dataService.VesselServiceCoreAPI;
            Assert.Same(first, dataService.VesselServiceCoreAPI);

            // Setting a new token is what must make the next property read build a fresh client.
            security.SetLogin("user", new AccessToken { Token = "t" }, null);

            Assert.NotSame(first, dataService.VesselServiceCoreAPI);
            // IsType requires the exact concrete type, not a subclass.
            Assert.IsType<VesselServiceCoreAPI>(dataService.VesselServiceCoreAPI);
        }
    }
}

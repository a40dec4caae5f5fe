using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Core.Application.Bootstrappers;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Services;
using EvraTo.Tests.Modules;
using EvraTo.Tests.Updater;
using Unity;
using Xunit;

namespace EvraTo.Tests.Core
{
    /// <summary>
    /// The login view's check (<see cref="ISecurityService.CheckValidLogin"/>) as the start's bootstrapper wires it:
    /// a sign-in at the address in the "SignInService" setting, whose token every client then carries.
    /// </summary>
    public class SignInTests
    {
        [Fact]
        public async Task SigningInGivesTheClientsTheIssuedToken()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SignIn", "{\"Url\":\"http://127.0.0.1:5392/\",\"Token\":\"issued\",\"TokenType\":\"Bearer\"}");
                var security = ServiceLocator.Current.GetInstance<ISecurityService>();

                Assert.True(security.CheckValidLogin("captain", "secret"));

                var signIn = host.Requests.Last();
                Assert.Equal("/api/v1/SignInService/SignIn", signIn.PathAndQuery);
                Assert.Contains("\"UserName\":\"captain\"", signIn.Body);
                Assert.Contains("\"Password\":\"secret\"", signIn.Body);
                Assert.Equal("captain", security.LoggedInUser);

                await ServiceLocator.Current.GetInstance<IDataService>().VesselServiceCoreAPI.CheckCanCreateUserFleet(new object(), CancellationToken.None);
                Assert.Equal("Bearer issued", host.Requests.Last().Authorization);
            }
        }

        [Fact]
        public void ARefusedPasswordOrAnEmptyUserNameSignsNobodyIn()
        {
            var container = Bootstrapper.Instance.CreateContainer();
            Bootstrapper.Instance.RegisterServices(container);
            var security = container.Resolve<ISecurityService>();
            using (var server = new LoopbackServer("http://127.0.0.1:5392/"))
            {
                // The sign-in service refuses an empty password as the stand-in does.
                server.Serve(2, HttpStatusCode.Unauthorized, string.Empty);

                Assert.False(security.CheckValidLogin("captain", string.Empty));
                Assert.False(security.CheckValidLogin(string.Empty, "secret"));

                // An empty user name is not sent.
                Assert.Single(server.Requests);
                Assert.False(security.IsLoggedIn);
                Assert.Null(security.GetCurrentJWTToken());
            }
        }
    }
}

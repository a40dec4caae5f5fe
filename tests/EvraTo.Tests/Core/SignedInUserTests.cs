using System;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Core.Application.Bootstrappers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Start;
using EvraTo.Tests.Modules;
using Unity;
using Xunit;

namespace EvraTo.Tests.Core
{
    /// <summary>
    /// The signed-in user as the start wires it: asked of the data service after a sign-in and kept until the
    /// login changes, sent by the screens that load for it; and the login's name before any sign-in.
    /// </summary>
    public class SignedInUserTests
    {
        [Fact]
        public async Task ASignInAsksOnceForItsUserAndSiteWithItsTokenAndTheNextSignInAsksAgain()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SignIn", "{\"Url\":\"http://127.0.0.1:5392/\",\"Token\":\"issued\",\"TokenType\":\"Bearer\"}")
                    .Answer("GetCurrentUser", "{\"UserId\":\"U7\"}").Answer("GetCurrentSiteInfo", "{\"SITID\":\"S1\"}");
                var security = ServiceLocator.Current.GetInstance<ISecurityService>();
                var session = ServiceLocator.Current.GetInstance<IUserSessionDataService>();
                Assert.True(security.CheckValidLogin("captain", "secret"));

                var user = await session.GetCurrentUser();
                Assert.Same(user, await session.GetCurrentUser());
                Assert.Equal("U7", user.UserId);
                Assert.Single(host.Requests, r => r.PathAndQuery == "/api/v1/SSSharedAPI/GetCurrentUser" && r.Authorization == "Bearer issued");
                Assert.Equal("S1", (await session.GetCurrentSiteInfo()).SITID);

                host.Answer("GetCurrentUser", "{\"UserId\":\"U8\"}");
                Assert.True(security.CheckValidLogin("mate", "secret"));
                Assert.Equal("U8", (await session.GetCurrentUser()).UserId);
            }
        }

        [Fact]
        public async Task TheRiskAnalyzerAsksForTheSignedInUsersVesselsOnOpening()
        {
            using (var host = new ModuleHost())
            {
                // The list's rows are left unanswered: clearing a shown list needs WPF's dispatcher.
                host.SignIn("{\"UserId\":\"U7\"}");
                var start = new OperationalRiskAnalyzerStartViewModel();
                start.HookContext(new NavigationContext("OperationalRiskAnalyzer", "OperationalRiskAnalyzerStartView"));

                await start.OnNavigatedTo(null);
                await ModuleHost.Until(() => host.BodyOf("GetInspSummaryRiskAnalysis") != null && start.RiskAnalysisVesselList != null);

                Assert.Contains("userId=U7", host.Requests.Last(r => r.PathAndQuery.Contains("/GetInspSummaryRiskAnalysis")).PathAndQuery);
                Assert.Empty(start.RiskAnalysisVesselList);
            }
        }

        [Fact]
        public void BeforeAnySignInTheLoginIsPrefilledWithTheAccountsUserName()
        {
            var container = Bootstrapper.Instance.CreateContainer();
            Bootstrapper.Instance.RegisterServices(container);

            // What 001's UserLoginViewModel.Initialise prefills and its CanLogin asks to be not blank; the view model
            // itself doesn't load without WPF (its command's parameter is a PasswordBox).
            var name = container.Resolve<ISecurityService>().LoggedInUser;
            Assert.Equal(Environment.UserName, name);
            Assert.False(string.IsNullOrWhiteSpace(name));
        }
    }
}

using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Signs a user in at the sign-in service at the address in appSettings["SignInService"]; its one
    /// call needs no token, as it is the call that gets one. <see cref="SecurityService.Authenticate"/> calls it.
    /// </summary>
    public class SignInService : WebApiService
    {
        public SignInService(LogMonitoring logger)
            : base(ConfigurationManager.AppSettings["SignInService"], requiresToken: false, null, logger)
        {
        }

        /// <summary>
        /// Posts <paramref name="userName"/> and <paramref name="password"/> and waits for the user's token,
        /// whose Url is the address of the service host; null when the service refuses them or gives no answer.
        /// </summary>
        public AccessToken SignIn(string userName, string password)
        {
            // Run on the thread pool so that waiting here cannot block the caller's synchronisation context.
            return Task.Run(() => this.PostAsJSon<AccessToken, object>(
                "api/v1/SignInService/SignIn",
                new { UserName = userName, Password = password },
                CancellationToken.None)).GetAwaiter().GetResult();
        }
    }
}

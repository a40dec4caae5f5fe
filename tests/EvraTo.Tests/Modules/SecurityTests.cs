/*
 * Walks the password reset view model through one reset. It loads the display name for the
 * SelectedId and refuses a short password with a validation message and no request. It then sends
 * a long enough password and waits for the view to close. ModuleHost answers both server calls.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Security.ViewModel.User;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 034: resetting a user's password.
    /// </summary>
    public class SecurityTests
    {
        [Fact]
        public async Task APasswordIsResetOnlyOnceLongEnoughAndTheViewClosesWithTheServersAnswer()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselUserDetailById", "{\"UserDisplayName\":\"Ann Lee\"}").Answer("ResetUserPassword", "true");
                var reset = new ResetUserPasswordViewModel();
                var closed = false;
                reset.Closed += (s, e) => closed = true;
                await reset.OnNavigatedTo(new Dictionary<string, object> { { "SelectedId", "U7" } });
                Assert.Equal("Ann Lee", reset.UserDisplayName);
                // Save is disabled while no password has been entered.
                Assert.False(reset.SaveCommand.CanExecute(null));

                reset.Password = "short";
                // Execute is called directly, past CanExecute, so the length rule must also hold
                // inside the command. "short" has 5 characters and is refused, while "longenough"
                // has 10 and is sent.
                reset.SaveCommand.Execute(null);
                Assert.Equal("Password should be greater than 8 character.", reset["Password"]);
                // BodyOf gives null when no request of that name was recorded, which shows nothing
                // was sent.
                Assert.Null(host.BodyOf("ResetUserPassword"));

                reset.Password = "longenough";
                reset.SaveCommand.Execute(null);
                await ModuleHost.Until(() => closed);

                // The user id travels in the query string, not in a body.
                Assert.Contains(host.Requests, r => r.PathAndQuery.Contains("ResetUserPassword?selectedUserId=U7"));
                Assert.Contains("Success: Password updated successfully.", host.Dialogs.Alerts);
                Assert.True(closed);
            }
        }
    }
}

using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.CrewRiskAssessment.ViewModel;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 021: re-opening a TORVALIX job sends the job, its new status and the remarks, and tells the caller.
    /// </summary>
    public class CrewRiskAssessmentTests
    {
        [Fact]
        public async Task ReopeningAJobSendsItsRemarksAndTellsTheCaller()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("ReOpenedTorvalixJobDetails", "true");
                bool? saved = null;
                var dialog = new ReopenCancelTorvalixJobDetailsViewModel();
                dialog.HookContext(new NavigationContext("CrewRiskAssessment", "Re-open"));
                await dialog.OnNavigatedTo(new TorvalixNavigationParameter { JobId = "J42", Status = TorvalixJobStatus.Reopened, SaveExecuted = s => saved = saved ?? s });

                dialog.Remarks = "Crew changed";
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => saved != null);

                Assert.Equal("Re-open TORVALIX", dialog.Title);
                Assert.True(saved);
                var body = host.BodyOf("ReOpenedTorvalixJobDetails");
                Assert.Contains("\"TorvalixJobId\":\"J42\"", body);
                Assert.Contains("\"Remarks\":\"Crew changed\"", body);
                Assert.StartsWith("Success", host.Dialogs.Alerts.Single());
            }
        }
        [Fact]
        public async Task BlankRemarksSendNothing()
        {
            using (var host = new ModuleHost())
            {
                var dialog = new ReopenCancelTorvalixJobDetailsViewModel();
                dialog.HookContext(new NavigationContext("CrewRiskAssessment", "Cancel"));
                await dialog.OnNavigatedTo(new TorvalixNavigationParameter { JobId = "J42", Status = TorvalixJobStatus.CancelByOffice });

                dialog.Remarks = "   ";
                Assert.True(dialog.SaveCommand.CanExecute(null));
                dialog.SaveCommand.Execute(null);
                await Task.Delay(300);

                Assert.Null(host.BodyOf("ReOpenedTorvalixJobDetails"));
                Assert.Empty(host.Dialogs.Alerts);
            }
        }
    }
}

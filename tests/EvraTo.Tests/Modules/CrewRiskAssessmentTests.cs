/*
 * Drives the TORVALIX job dialogs and risk assessment steps through their commands and messages.
 * The re-open/cancel dialog's save must send a request and report back only when remarks are
 * present. The hazard details dialog must follow each hazard selected, and the wizard step must
 * keep its hazard count when a mapped risk assessment brings no hazards. The analysis tab, saved
 * again after a failed save, must send an added hazard only once. Messages go through
 * Messenger.Default, addressed by the context ID or by a string token. Tests that need no service
 * calls still create a ModuleHost, without keeping a reference to it.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.TorvalixSafetyAnalysisDetails;
using GalaSoft.MvvmLight.Messaging;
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
                // The service answers true, which is what the caller's callback is expected to
                // receive.
                host.Answer("ReOpenedTorvalixJobDetails", "true");
                // Null until the dialog calls back, so the wait below can tell that the call
                // happened.
                bool? saved = null;
                var dialog = new ReopenCancelTorvalixJobDetailsViewModel();
                dialog.HookContext(new NavigationContext("CrewRiskAssessment", "Re-open"));
                // The callback keeps only the first value it gets (saved ?? s), so a later call
                // cannot overwrite it.
                await dialog.OnNavigatedTo(new TorvalixNavigationParameter { JobId = "J42", Status = TorvalixJobStatus.Reopened, SaveExecuted = s => saved = saved ?? s });

                dialog.Remarks = "Crew changed";
                dialog.SaveCommand.Execute(null);
                // Saving runs asynchronously, so the test waits for the callback instead of
                // asserting at once.
                await ModuleHost.Until(() => saved != null);

                Assert.Equal("Re-open TORVALIX", dialog.Title);
                Assert.True(saved);
                var body = host.BodyOf("ReOpenedTorvalixJobDetails");
                Assert.Contains("\"TorvalixJobId\":\"J42\"", body);
                Assert.Contains("\"Remarks\":\"Crew changed\"", body);
                // Exactly one alert is shown, and it reports success.
                Assert.StartsWith("Success", host.Dialogs.Alerts.Single());
            }
        }
        [Fact]
        public async Task BlankRemarksSendNothing()
        {
            using (var host = new ModuleHost())
            {
                // No reply is stubbed; the test checks that no request goes out at all.
                var dialog = new ReopenCancelTorvalixJobDetailsViewModel();
                dialog.HookContext(new NavigationContext("CrewRiskAssessment", "Cancel"));
                await dialog.OnNavigatedTo(new TorvalixNavigationParameter { JobId = "J42", Status = TorvalixJobStatus.CancelByOffice });

                // Remarks made only of spaces count as blank.
                dialog.Remarks = "   ";
                // The command stays enabled for blank remarks, so the blank check has to happen
                // when the save runs.
                Assert.True(dialog.SaveCommand.CanExecute(null));
                dialog.SaveCommand.Execute(null);
                // Nothing changes that could be awaited, so a fixed delay gives a send the time to
                // happen if it were going to.
                await Task.Delay(300);

                Assert.Null(host.BodyOf("ReOpenedTorvalixJobDetails"));
                Assert.Empty(host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task SelectingASecondHazardShowsItsDetails()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("CrewRiskAssessment", "Hazards");
                var details = new TORVALIXHazardDetailsDialogViewModel(context, false);
                var first = new TorvalixHazardDetailViewModel(new TorvalixHazardDetail { Description = "Slippery deck" }, context, false);
                var second = new TorvalixHazardDetailViewModel(new TorvalixHazardDetail { Description = "Hot work" }, context, false);

                // As the risk assessment step does for each hazard row it selects.
                details.IsVisible = true;
                // Messages are addressed with the context's ID, so only view models on this
                // context receive them.
                Messenger.Default.Send(new SelectionMessage<TorvalixHazardDetailViewModel>(first, context.ID));
                details.IsVisible = true;
                Messenger.Default.Send(new SelectionMessage<TorvalixHazardDetailViewModel>(second, context.ID));
                // The dialog handles selections asynchronously, so the test waits until it holds
                // the second hazard.
                await ModuleHost.Until(() => details.SelectedHazard != null && details.SelectedHazard.Entity == second.Entity);

                // After the second selection the dialog is still visible and shows the second
                // hazard, not the first.
                Assert.True(details.IsVisible);
                Assert.Same(second.Entity, details.SelectedHazard.Entity);
                details.Cleanup();
            }
        }

        [Fact]
        public async Task MappingARiskAssessmentWithoutHazardsKeepsTheHazardCount()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("CrewRiskAssessment", "Create TORVALIX");
                var step = new TORVALIXRiskAssessmentWizardStepViewModel(context, () => { }, new TorvalixJobDetailViewModel(new TorvalixJobDetail(), context), 2);
                // Building the step starts a load, and rows added before it ends could be
                // disturbed by it.
                await ModuleHost.Until(() => !step.IsBusy);
                var hazard = new TorvalixHazardDetailViewModel(new TorvalixHazardDetail { Description = "Slippery deck" }, context, false);
                // One work activity with a single active hazard gives the step a hazard count of 1
                // before the mapping.
                step.WorkActivityList.Add(new TorvalixHazardDetailViewModel(context)
                {
                    RiskArea = "1 Mooring",
                    ActiveHazards = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel> { hazard }
                });

                // The mapped risk assessment has no hazard list at all.
                Messenger.Default.Send(new TorvalixRiskAssessmentDetailViewModel(new TorvalixRiskAssessmentDetail { RagId = "R2" }, context), "TORVALIX_RiskAssessmentMapped");

                // The mapped assessment becomes a second row, yet the hazard count stays at 1
                // because it brings no hazards.
                Assert.Equal(2, step.WorkActivityList.Count);
                Assert.Equal(1, step.HazardCount);
                step.Cleanup();
            }
        }

        [Fact]
        public async Task SavingAgainAfterAFailedSaveSendsANewAdditionalHazardOnce()
        {
            using (var host = new ModuleHost())
            {
                // No reply is stubbed for SaveTORVALIXRiskAssessmentDetails itself.
                host.Answer("GetGenericHazardAnswerTypes", "[]");
                host.Answer("GetTORVALIXJobDetailById", "{\"JobId\":\"J1\",\"CrewList\":[],\"RiskAssessments\":[{\"RagId\":\"R1\",\"Originator\":\"ABC\",\"RefNumber\":1,\"WorkActivityDescription\":\"Welding\",\"HazardList\":[{\"Description\":\"Burns\"}]}],\"AdditionalHazardList\":[]}");
                var context = new NavigationContext("CrewRiskAssessment", "Risk assessment");
                var tab = new TorvalixSafetyAnalysisRiskAssessmentTabViewModel(context);
                // The status is given as its numeric key, through GetKeyValue.
                tab.Refresh(new TorvalixJobDetailResponseViewModel(new TorvalixJobDetailResponse { JobId = "J1", StatusId = TorvalixJobStatus.TorvalixPendingOfficeRAApproval.GetKeyValue() }, context)
                {
                    SelectedVessel = new UserMenuItem { Identifier = "V1", DisplayText = "Ami" }
                });
                // The load ends by selecting its first row.
                await ModuleHost.Until(() => tab.SelectedWorkActivity != null);

                // The added hazard arrives on the analysis tab's token, just as the add-hazard
                // step sends it.
                Messenger.Default.Send(new TorvalixHazardDetail { Description = "Slippery deck", InitialRiskFactorDescription = "1 - Low" }, "TORVALIX_HazardAddedInAnalysisTab");
                tab.SaveRiskAssessmentDetailsCommand.Execute(null);
                // A failed save ends with its alert.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());
                // The second save comes after the first has ended with its alert.
                tab.SaveRiskAssessmentDetailsCommand.Execute(null);
                // The test waits for the second request and for the tab to finish, so the body
                // read next comes from a save that has completed.
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("SaveTORVALIXRiskAssessmentDetails")) == 2 && !tab.IsBusy);

                var body = host.BodyOf("SaveTORVALIXRiskAssessmentDetails");
                Assert.Equal(2, host.Requests.Count(r => r.PathAndQuery.Contains("SaveTORVALIXRiskAssessmentDetails")));
                // Splitting on the text gives n + 1 pieces for n occurrences, so 1 means the retry
                // sent "Slippery deck" once and not twice.
                Assert.Equal(1, body.Split(new[] { "Slippery deck" }, System.StringSplitOptions.None).Length - 1);
                tab.Cleanup();
            }
        }
    }
}

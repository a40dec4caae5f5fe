/*
 * Each test wires a view model to answered host calls and checks that a change made on one object
 * reaches whatever depends on it. In the TORVALIX wizard, a crew's travel time drives that crew's
 * hazard answer. The approvers screen counts ticked roles, starts an edited job's approvers ticked
 * and sends unticked ones as cancelled. The company child mapping screen clears its busy flag
 * after a search, and a port break raises its deletion event once. Asserts placed right after a
 * property set expect the effect to be synchronous.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies;
using EvraTo.Framework.Common.Module.ViewModel.CrewRiskAssessment;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Callbacks that screens subscribe to and their class never raised. 021's crew travel time never reached
    /// the crew's hazard answers; a TORVALIX approver's tick never reached the approvers' count, and an edited job's
    /// approvers never started ticked; the link-child screen of a company stayed busy after its search; a port break's
    /// deletion never reached its listeners.
    /// </summary>
    public class RaisedCallbacksATests
    {
        [Fact]
        public async Task ACrewMembersTravelTimeChangesThatCrewsHazardAnswer()
        {
            using (var host = new ModuleHost())
            {
                // H1 and H2 are the two travel-time answer types; the generic hazard answers below
                // give a likelihood and severity for each.
                host.Answer("GetGenericHazardAnswerTypes", "[{\"RhtId\":\"H1\",\"RhtType\":\"Hours\",\"RhtValue\":\"Under 4\"},{\"RhtId\":\"H2\",\"RhtType\":\"Hours\",\"RhtValue\":\"Over 12\"}]");
                host.Answer("GetSystemAreaDetail", "[]");
                host.Answer("GetMobilisationManagersByVesselId", "[]");
                // Crew C1 starts on H1, and its hazard answer holds H1's generic L1 and S1; H2's
                // generic values are L4 and S3.
                host.Answer("GetTORVALIXJobDetailById", "{\"JobId\":\"J1\",\"CrewList\":[{\"JclId\":\"C1\",\"SetId\":\"S1\"}],\"RiskAssessments\":[{\"JraId\":\"R1\",\"RagId\":\"G1\","
                    + "\"HazardList\":[{\"JahId\":\"A1\",\"IsApplicableForCrew\":true,\"GenericHazardAnswerDetails\":[{\"RhtId\":\"H1\",\"RhaLikelihood\":\"L1\",\"RhaSeverity\":\"S1\"},"
                    + "{\"RhtId\":\"H2\",\"RhaLikelihood\":\"L4\",\"RhaSeverity\":\"S3\"}],\"HazardAnswerDetails\":[{\"JclId\":\"C1\",\"RhtId\":\"H1\",\"JchLikelihood\":\"L1\",\"JchSeverity\":\"S1\"}]}]}]}");
                var wizard = new CreateTORVALIXWizardViewModel();
                wizard.HookContext(new NavigationContext("CrewRiskAssessment", "CreateTORVALIXWizardView"));
                await wizard.OnNavigatedTo(new TorvalixNavigationParameter { JobId = "J1", VesselId = "V1", IsInEditMode = true });
                // The risk step may be built after navigation, so it is looked up afresh each time
                // and is null until it exists.
                TORVALIXRiskAssessmentWizardStepViewModel Risk() => wizard.Steps.OfType<TORVALIXRiskAssessmentWizardStepViewModel>().SingleOrDefault();
                // Waits for the crew's travel time to load as H1 and for the risk step to hold its
                // work activity before changing anything.
                await ModuleHost.Until(() => wizard.SharedData?.CrewDetailsList != null && wizard.SharedData.CrewDetailsList.Any(c => c.TravelTimeRhtId == "H1")
                    && Risk() != null && Risk().WorkActivityList.Any());
                var crew = wizard.SharedData.CrewDetailsList.Single();
                var answer = Risk().WorkActivityList.Single().ActiveHazards.Single().Entity.HazardAnswerDetails.Single();

                // Switching C1 to H2 must move the crew's answer to H2 with H2's generic L4 and
                // S3, checked with no await in between.
                crew.TravelTimeRhtId = "H2";

                Assert.Equal("H2", answer.RhtId);
                Assert.Equal("L4", answer.JchLikelihood);
                Assert.Equal("S3", answer.JchSeverity);
            }
        }

        [Fact]
        public async Task TickingAnApproverCountsIt()
        {
            using (var host = new ModuleHost())
            {
                // Only the Master role carries a VjrId, which is why one approver counts as
                // selected on load.
                host.Answer("GetTorvalixApplicableApproversDetails", "[{\"VjrId\":\"R1\",\"RoleName\":\"Master\"},{\"RoleName\":\"Superintendent\"}]");
                var screen = new AddEditTorvalixJobApproversViewModel();
                screen.HookContext(new NavigationContext("Common", "AddEditTorvalixJobApproversView"));
                await screen.OnNavigatedTo(new TorvalixNavigationParameter { JobId = "J1", VesselId = "V1" });
                await ModuleHost.Until(() => screen.ApplicableRoles != null);
                Assert.Equal(1, screen.SelectedApproversCount);

                // Ticking the second role raises the count from 1 to 2 at once.
                screen.ApplicableRoles[1].IsSelected = true;

                Assert.Equal(2, screen.SelectedApproversCount);
            }
        }

        [Fact]
        public async Task AnEditedJobsApproversStartTickedAndAnUntickedOneIsSentCancelled()
        {
            using (var host = new ModuleHost())
            {
                // Both roles carry a JjpId, as approvers of an edited job, so both start ticked.
                host.Answer("GetTorvalixApplicableApproversDetails", "[{\"JjpId\":\"P1\",\"VjrId\":\"R1\"},{\"JjpId\":\"P2\",\"VjrId\":\"R2\"}]");
                host.Answer("SubmitTorvalixJobDetailsForApproval", "true");
                var screen = new AddEditTorvalixJobApproversViewModel();
                screen.HookContext(new NavigationContext("Common", "AddEditTorvalixJobApproversView"));
                await screen.OnNavigatedTo(new TorvalixNavigationParameter { JobId = "J1", VesselId = "V1", IsInEditMode = true });
                await ModuleHost.Until(() => screen.ApplicableRoles != null);
                Assert.Equal(2, screen.SelectedApproversCount);
                // With nothing changed yet Save is disabled; unticking one role enables it.
                Assert.False(screen.SaveCommand.CanExecute(null));

                screen.ApplicableRoles[1].IsSelected = false;
                Assert.True(screen.SaveCommand.CanExecute(null));
                screen.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SubmitTorvalixJobDetailsForApproval") != null);

                var body = host.BodyOf("SubmitTorvalixJobDetailsForApproval");
                // [^}]* keeps each match within one approver's JSON object, so P1 must be sent
                // kept and P2 cancelled.
                Assert.Matches("\"JjpId\":\"P1\"[^}]*\"IsCancelled\":false", body);
                Assert.Matches("\"JjpId\":\"P2\"[^}]*\"IsCancelled\":true", body);
            }
        }

        [Fact]
        public async Task ACompanysLinkChildSearchEndsBusy()
        {
            using (var host = new ModuleHost())
            {
                // The lookup lists are answered empty because they are not checked here.
                host.Answer("GetCompanyTypeList", "[]");
                host.Answer("GetCountriesForLookup", "[]");
                host.Answer("GetRelatedCompanies", "{\"CompanyId\":\"P1\",\"CompanyName\":\"Parent\"}");
                host.Answer("SearchCompaniesPaged", "{\"Result\":[{\"CompanyId\":\"K1\",\"CompanyName\":\"Acme\"}],\"TotalPages\":1,\"TotalRecords\":1,\"PageSize\":50,\"PageNumber\":1}");
                var screen = new CompanyChildMappingViewModel();
                screen.HookContext(new NavigationContext("Common", "CompanyChildMappingView"));
                await screen.OnNavigatedTo(new CompanyLookupParameters { SelectedCompanyId = "P1" });
                // Navigation's own load must finish before searching, so both the list and the
                // idle state are awaited.
                await ModuleHost.Until(() => screen.CompanyList != null && !screen.IsBusy);

                screen.SearchText = "Acme";
                screen.SearchCommand.Execute(null);
                // The busy flag must clear once the search returns; the final assert checks it
                // again after the wait.
                await ModuleHost.Until(() => screen.CompanyList.Any() && !screen.IsBusy);

                Assert.Equal("K1", screen.CompanyList.Single().CompanyId);
                Assert.False(screen.IsBusy);
            }
        }

        [Fact]
        public void DeletingAPortBreakTellsItsListenersOnce()
        {
            using (new ModuleHost())
            {
                var portBreak = new EvraTo.Framework.Common.Module.ViewModel.Voyage.POSPortBreakViewModel(new NavigationContext("Common", "PortCallView"), false);
                var told = 0;
                portBreak.IsDeletedChanged += (sender, e) => told++;

                portBreak.IsDeleted = true;
                // Setting the same value again is no change, so the counter must stay at one.
                portBreak.IsDeleted = true;

                Assert.Equal(1, told);
            }
        }
    }
}

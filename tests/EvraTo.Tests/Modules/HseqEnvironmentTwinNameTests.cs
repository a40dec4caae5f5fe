/*
 * Checks that HSEQ and environment view models hand a state to the next step under the name and
 * key that step tests. They do this through a dialog title, a Messenger request, a save callback
 * and a paged request body. Each test runs inside a ModuleHost, and the one test that registers
 * with the global Messenger unregisters in a finally block.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// HSEQ and environment screens that named a state by another spelling than the one the next
    /// screen tests: 048's SEEMP reject dialog (opened only: its save goes to the SEEMP service, which
    /// the tests' configuration does not point at the loopback server) and its voyage weekly ROB
    /// summary's submit for approval, 009's reopen of a closed finding action, and 005's landing page
    /// count of jobs overdue for closure.
    /// </summary>
    public class HseqEnvironmentTwinNameTests
    {
        /// <summary>
        /// A SeempNavParameter with Status Rejected must open the dialog in its reject form, which
        /// shows as the title "Reject SEEMP".
        /// </summary>
        [Fact]
        public async Task TheSeempListsRejectOpensTheRejectDialog()
        {
            using (new ModuleHost())
            {
                var reject = new ReopenRejectNavigationViewModel();
                reject.HookContext(new NavigationContext("EnvironmentalManagement", "ReopenRejectNavigationView"));
                // The parameter the SEEMP list's Reject command opens the dialog with.
                await reject.OnNavigatedTo(new SeempNavParameter { SphId = "S1", Status = SeempStatus.Rejected, CanEditView = true });

                Assert.Equal("Reject SEEMP", reject.Title);
            }
        }

        /// <summary>
        /// The submit command sends a ChangeWasteDischargeStatusRequest synchronously under
        /// "SubmitForApprovalToken". Its WasteId is the row's DischargeId and its status is
        /// Pending, and that status's key must equal the literal the receiver expects.
        /// </summary>
        [Fact]
        public void AVoyageWeeklyRobReportIsSubmittedForApprovalAsPending()
        {
            using (new ModuleHost())
            {
                ChangeWasteDischargeStatusRequest submitted = null;
                var browsePage = new object();
                Messenger.Default.Register<ChangeWasteDischargeStatusRequest>(browsePage, "SubmitForApprovalToken", r => submitted = r);
                // The finally block unregisters the token even when an assertion fails, so no
                // later test receives this handler.
                try
                {
                    var context = new NavigationContext("EnvironmentalManagement", "SummaryTabView");
                    // The row is a VoyageWeeklyRob discharge with HasSubmitRight set, and it is
                    // the row the summary submits.
                    var row = new VesselDischargeDetailsResponseViewModel(new VesselDischargeDetailsResponse { DischargeId = "D1", DischargeType = DischargeType.VoyageWeeklyRob }, context) { HasSubmitRight = true };
                    var summary = new VoyageWeeklyRobReportSummaryViewModel(row, context);

                    summary.SubmitCommand.Execute(null);

                    Assert.Equal("D1", submitted.WasteId);
                    Assert.Equal(EnvironmentalStatus.Pending, submitted.Status);
                    Assert.Equal("GLAS00000002", submitted.Status.GetKeyValue());
                }
                finally
                {
                    Messenger.Default.Unregister(browsePage);
                }
            }
        }

        /// <summary>
        /// Reopening a closed action passes it to OnSaveChanged with VlkIdStatus moved to the open
        /// key and Status set to "Open".
        /// </summary>
        [Fact]
        public async Task AReopenedFindingActionIsHandedBackOpen()
        {
            using (new ModuleHost())
            {
                InspectionFindingActionDetailViewModel reopened = null;
                var context = new NavigationContext("Inspection", "FindingActionReopenDialogView");
                var closed = new InspectionFindingActionDetailViewModel(new MarineCorrectiveActionDetail
                {
                    MacId = "A1", ActionTitle = "Replace hose", Description = "Hose cracked", DueDate = new DateTime(2026, 3, 2),
                    VlkIdResponsibility = "R1", VlkIdStatus = "GLAS00000549", Status = "Closed"
                }, context);
                var reopen = new FindingActionReopenDialogViewModel();
                reopen.HookContext(context);
                // The closed action goes in as SharedObject, and the callback stores whatever the
                // dialog hands back, cast to the same detail type.
                await reopen.OnNavigatedTo(new InspectionNavigationParameter { VesselId = "V1", SharedObject = closed, OnSaveChanged = a => reopened = (InspectionFindingActionDetailViewModel)a });

                reopen.MarineCorrectiveAction.ReopenReason = "Leak found again";
                reopen.ReopenCommand.Execute(null);

                Assert.Equal("GLAS00000548", reopened.VlkIdStatus);
                Assert.Equal("Open", reopened.Status);
            }
        }

        /// <summary>
        /// Clicking the overdue-for-closure count asks GetJsaJobDetailPaged for jobs with
        /// IsOverdueForClosure set and a StatusIdList holding only the ClosureOverDue key.
        /// </summary>
        [Fact]
        public async Task AClickedCountOfJobsOverdueForClosureListsThoseJobs()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetJSADashboardDetail", "[{\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"OverdueForClosureCount\":2}]");
                var landing = new JobSafetyAnalysisLandingViewModel();
                landing.HookContext(new NavigationContext("JobSafetyAnalysis", "JobSafetyAnalysisLandingView"));
                await landing.OnNavigatedTo(null);
                var overdue = landing.VesselJobSafetyAnalysis[0].ClosureOverdue;

                // The count's CommandData is invoked with the count itself, as a click on it would
                // do.
                overdue.CommandData(overdue);
                await ModuleHost.Until(() => host.BodyOf("GetJsaJobDetailPaged") != null);

                var sent = JObject.Parse(host.BodyOf("GetJsaJobDetailPaged"))["RequestEntity"];
                Assert.True((bool)sent["IsOverdueForClosure"]);
                Assert.Equal(new[] { JSAStatus.ClosureOverDue.GetKeyValue() }, sent["StatusIdList"].Select(s => (string)s));
            }
        }
    }
}

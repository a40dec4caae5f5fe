/*
 * Drives the job safety analysis view models through a ModuleHost that is given JSON answers for
 * named service calls and keeps the request body sent for each one. Most tests seed those answers
 * first, then build a view model and hook it to a NavigationContext. Each test then triggers
 * navigation, a refresh, a command or a Messenger message. Because loading and saving run
 * asynchronously, tests wait with ModuleHost.Until before checking the view model state. They also
 * check the JSON read back with BodyOf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Data;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 005: the job safety analysis landing page's vessel counts, and the work orders behind a clicked count.
    /// </summary>
    public class JobSafetyAnalysisTests
    {
        /// <summary>
        /// The first two tests share this helper. The dashboard answer holds two vessels, and only
        /// V1 has open and pending counts. The sentinel answer scores only V2, so navigating shows
        /// how the two lists are merged per vessel.
        /// </summary>
        private static async Task<JobSafetyAnalysisLandingViewModel> Open(ModuleHost host)
        {
            host.Answer("GetJSADashboardDetail", "[{\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"OpenCount\":3,\"PendingWorkOrderWithRequiredJSACount\":2},{\"VesselId\":\"V2\",\"VesselName\":\"Borealis\"}]")
                .Answer("GetVesselSentinelScore", "[{\"VesselId\":\"V2\",\"SentinelTotalValue\":81.5}]");
            var landing = new JobSafetyAnalysisLandingViewModel();
            // In each test here the context is hooked before navigation or refresh.
            landing.HookContext(new NavigationContext("JobSafetyAnalysis", "JobSafetyAnalysisLandingView"));
            // The landing page loads from a null navigation parameter.
            await landing.OnNavigatedTo(null);
            return landing;
        }

        [Fact]
        public async Task TheLandingPageListsTheVesselsOfTheUsersResponsibilitiesWithTheirSentinelScores()
        {
            using (var host = new ModuleHost())
            {
                var landing = await Open(host);

                // The dashboard request carries menu type R and three vessel ratings, although the
                // answer lists only two vessels.
                var sent = JObject.Parse(host.BodyOf("GetJSADashboardDetail"));
                Assert.Equal("R", (string)sent["MenuType"]);
                Assert.Equal(3, sent["VesselRatings"].Count());
                // Sentinel scores are requested as a plain JSON string array of the vessel ids
                // from the dashboard answer, kept in their order.
                Assert.Equal(new[] { "V1", "V2" }, JArray.Parse(host.BodyOf("GetVesselSentinelScore")).Select(v => (string)v));
                Assert.Equal(2, landing.VesselCount);
                // The first vessel starts checked, and its open count of 3 comes straight from
                // OpenCount.
                Assert.True(landing.VesselJobSafetyAnalysis[0].IsChecked);
                Assert.Equal(3, landing.VesselJobSafetyAnalysis[0].Open.ValueData);
                // V1 has no entry in the sentinel answer, so its value stays null rather than
                // becoming a zero score, while V2 gets 81.5.
                Assert.Null(landing.VesselJobSafetyAnalysis[0].VesselSentinelValue);
                Assert.Equal(81.5m, landing.VesselJobSafetyAnalysis[1].VesselSentinelValue.Entity.SentinelTotalValue);
            }
        }

        [Fact]
        public async Task AClickedPendingWorkOrderCountOpensThatVesselsPendingWorkOrdersAndASecondClickClosesThem()
        {
            using (var host = new ModuleHost())
            {
                // This is seeded before Open so the answer is already there when the pending
                // count's command fires.
                host.Answer("GetJsaLinkedWoDetail", "[{\"WorkOrderId\":\"W1\"},{\"WorkOrderId\":\"W2\"}]");
                var landing = await Open(host);
                var pending = landing.VesselJobSafetyAnalysis[0].PendingWO;

                // The count view model is passed as its own command argument, and the first call
                // opens V1's details collection.
                pending.CommandData(pending);
                var details = Assert.IsType<JsaPendingAndLinkedWoDetailsCollectionViewModel>(landing.DashboradDetails);
                // The details arrive asynchronously, so the test polls until both work orders, W1
                // and W2, are in the collection.
                await ModuleHost.Until(() => details.Count == 2);
                var sent = JObject.Parse(host.BodyOf("GetJsaLinkedWoDetail"));
                Assert.Equal("V1", (string)sent["VesselId"]);
                // The request names V1 and sets IsPendingWo, and the selected count matches the
                // two rows returned.
                Assert.True((bool)sent["IsPendingWo"]);
                Assert.Equal(2, landing.SelectedValueCount);
                Assert.True(landing.VesselJobSafetyAnalysis[0].IsSelected);

                // A second call on the same count toggles it back: the arrow flag clears and the
                // vessel is deselected.
                pending.CommandData(pending);
                Assert.False(pending.ArrowFlag);
                Assert.False(landing.VesselJobSafetyAnalysis[0].IsSelected);
            }
        }

        [Fact]
        public async Task TheResponsibleUsersToolboxTalkAcknowledgementIsSavedForAJobWithNoAttendees()
        {
            using (var host = new ModuleHost())
            {
                // No crew come back for the job, so the saved request must carry an empty
                // CrewDetails list.
                host.Answer("GetJSACrewDetail", "[]").Answer("SaveJsaCrewDetail", "{}");
                var dialog = new JSAAcknowledgeToolBoxTalkDialogViewModel();
                dialog.HookContext(new NavigationContext("JobSafetyAnalysis", "JSAAcknowledgeToolBoxTalkDialogView"));
                // SelectedCrew supplies the job id J1 and the crew id C1, which the save sends as
                // the responsibility user.
                await dialog.OnNavigatedTo(new JSANavigationParameter
                {
                    vesselId = "V1",
                    SelectedCrew = new AcknowledgeCrewDetailRequest { CrewId = "C1", JobId = "J1", ProposedStartDate = new DateTime(2024, 3, 10), EstimatedEndDate = new DateTime(2024, 3, 14) }
                });

                // The acknowledged-on date set here falls between the proposed start and the
                // estimated end given above.
                dialog.HasResponsibilityUserAcknowledged = true;
                dialog.AcknowledgedOnDate = new DateTime(2024, 3, 12);
                dialog.SaveCommand.Execute(null);
                // The save runs asynchronously, and the first alert marks that it has finished.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // Exactly one alert is expected, and it is the success message.
                Assert.Equal("Success: Toolbox talk acknowledgement saved successfully.", host.Dialogs.Alerts.Single());
                var sent = JObject.Parse(host.BodyOf("SaveJsaCrewDetail"));
                Assert.Equal("J1", (string)sent["JobId"]);
                Assert.Equal("C1", (string)sent["ResponsibilityUserCrwId"]);
                Assert.Empty(sent["CrewDetails"]);
            }
        }

        [Fact]
        public async Task CrewAddedToTheSummaryOfAJobWithNoCrewAreSaved()
        {
            using (var host = new ModuleHost())
            {
                // The crew answer returns C2 with link id L1, and the refreshed list must show L1
                // after the save.
                host.Answer("SaveJsaCrewDetail", "{}").Answer("GetJSACrewDetail", "[{\"JobId\":\"J1\",\"JclId\":\"L1\",\"CrewId\":\"C2\",\"FirstName\":\"Ann\"}]");
                var context = new NavigationContext("JobSafetyAnalysis", "JobSafetyAnalysisListDetailView");
                // The job starts with an empty crew list, which is the case under test.
                var job = new JSAJobDetailViewModel(new JSAJobDetail { JobId = "J1", CrewList = new List<JSACrewDetail>() }, context, false);
                // The remaining three dependencies are passed as null; the save and refresh path
                // works without them.
                var crewList = new SummaryTabCrewListDetailsViewModel(context, job, null, null, null);

                var added = new SpecialisedObservableCollection<JSACrewDetailViewModel>(context) { new JSACrewDetailViewModel(new JSACrewDetail { CrewId = "C2", FirstName = "Ann" }, context) };
                // The selection reaches the crew list through the default Messenger, on a token
                // built from the list's ID followed by SelectedCrewMembers.
                Messenger.Default.Send(added, crewList.ID + "SelectedCrewMembers");
                // The added item has no JclId, so waiting for L1 shows that the list was reloaded
                // from GetJSACrewDetail after the save.
                await ModuleHost.Until(() => crewList.CrewItems != null && crewList.CrewItems.Any(c => c.JclId == "L1"));

                var sent = JObject.Parse(host.BodyOf("SaveJsaCrewDetail"));
                // The saved crew carries the job's id J1, although the added crew view model was
                // built without one.
                Assert.Equal(new[] { "C2" }, sent["CrewDetails"].Select(c => (string)c["CrewId"]));
                Assert.Equal("J1", (string)sent["CrewDetails"][0]["JobId"]);
                Assert.Equal("C2", crewList.CrewItems.Single().CrewId);
            }
        }

        [Fact]
        public async Task AStoredTaskEditedInTheEditDialogIsSavedWithItsCompletionKept()
        {
            using (var host = new ModuleHost())
            {
                // The loaded job has one task that is already completed, with a completion date, a
                // completer and a remark.
                host.Answer("GetJSAJobDetailById", "{\"JobId\":\"J1\",\"JobName\":\"Pump overhaul\",\"Reason\":\"Wear\",\"Details\":\"Replace seals\",\"CrewId\":\"C1\","
                        + "\"StartDateTime\":\"2024-03-10T08:00:00\",\"EndDateTime\":\"2024-03-14T09:00:00\",\"AttributeList\":[],\"ComponentList\":[],"
                        + "\"CrewList\":[{\"JobId\":\"J1\",\"JclId\":\"L1\",\"CrewId\":\"C1\"}],"
                        + "\"TaskBreakdownList\":[{\"JobId\":\"J1\",\"JtdId\":\"T1\",\"TaskSequenceNo\":1,\"StepDescription\":\"Isolate\",\"TaskDescription\":\"Isolate the pump\","
                        + "\"EstCompletionDateTime\":\"2024-03-12T10:00:00\",\"CrewId\":\"C1\",\"ActualCompletionDate\":\"2024-03-11T16:00:00\",\"CompletedBy\":\"Ann\",\"CompletionRemark\":\"Done\"}]}")
                    .Answer("UpdateJSAJobDetail", "{\"Result\":{\"JobId\":\"J1\"}}");
                var context = new NavigationContext("JobSafetyAnalysis", "EditSummaryDialogView");
                var dialog = new EditSummaryDialogViewModel();
                dialog.HookContext(context);
                // Navigation takes a dictionary holding the job id and a vessel view model that
                // carries the selected vessel.
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "JobId", "J1" },
                    { "VesselDetail", new JsaJobDetailResponseViewModel(context) { SelectedVessel = new UserMenuItem { Identifier = "V1", DisplayText = "Aurora" } } }
                });
                // The edit task loads asynchronously after navigation.
                await ModuleHost.Until(() => dialog.EditTask != null);

                dialog.EditTask.TaskBreakdownItems.Single().TaskDescription = "Isolate and drain the pump";
                // The context is marked dirty after the edit, as a user change would do.
                context.AddIsDirty();
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal("Success: Job details updated successfully.", host.Dialogs.Alerts.Single());
                // Only the description was edited, so JtdId, CompletedBy, CompletionRemark and
                // JobId must be sent unchanged from the loaded task.
                var task = JObject.Parse(host.BodyOf("UpdateJSAJobDetail"))["TaskBreakdownList"].Single();
                Assert.Equal("Isolate and drain the pump", (string)task["TaskDescription"]);
                Assert.Equal("T1", (string)task["JtdId"]);
                Assert.Equal("Ann", (string)task["CompletedBy"]);
                Assert.Equal("Done", (string)task["CompletionRemark"]);
                Assert.Equal("J1", (string)task["JobId"]);
            }
        }

        [Fact]
        public async Task AJobTheServerDoesNotCloseTellsTheUserItWasNotUpdated()
        {
            using (var host = new ModuleHost())
            {
                // No answer is seeded for JSACloseJob, and the test expects the not-updated alert
                // instead of a success message.
                var context = new NavigationContext("JobSafetyAnalysis", "CloseJobSafetyAnalysisView");
                var dialog = new CloseJobSafetyAnalysisDialogViewModel();
                dialog.HookContext(context);
                var job = new JsaJobDetailResponseViewModel(new JsaJobDetailResponse { JobId = "J1", VesselId = "V1", EstimatedStartDate = new DateTime(2026, 3, 1, 8, 0, 0), EstimatedEndDate = new DateTime(2026, 3, 2, 17, 0, 0) }, context, false);
                // This dialog is loaded with RefreshAsync and a job view model instead of
                // OnNavigatedTo.
                await dialog.RefreshAsync(job);
                dialog.Remarks = "Work done.";

                dialog.SaveCommand.Execute(null);
                // The test checks with Contains rather than Single, so other alerts alongside this
                // one do not fail it.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Contains("Job details not updated."));

                // The close request is still sent, and it carries the job id J1.
                Assert.Equal("J1", (string)JObject.Parse(host.BodyOf("JSACloseJob"))["JobId"]);
                Assert.Contains("Job details not updated.", host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task TheLibraryDialogShowsTheLibraryJobsOnceWhenRefreshedAgain()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetJsaLibraryDetailsListForVesselJsa", "[{\"JobId\":\"L1\",\"JobName\":\"Enclosed space entry\"},{\"JobId\":\"L2\",\"JobName\":\"Hot work\"}]");
                var dialog = new CreateJsaFromLibraryDialogViewModel();
                dialog.HookContext(new NavigationContext("JobSafetyAnalysis", "CreateJsaFromLibraryDialogView"));

                // Refreshing twice for the same vessel must not add the library jobs a second
                // time.
                await dialog.RefreshAsync(new JSANavigationParameter { vesselId = "V1" });
                await dialog.RefreshAsync(new JSANavigationParameter { vesselId = "V1" });

                // L1 and L2 appear once each, in the order the answer gives them.
                Assert.Equal(new[] { "L1", "L2" }, dialog.JsaLibrary.Select(x => x.JobId));
            }
        }

        [Fact]
        public async Task AJsonNullNavigationParameterGivesAnEmptyParameterSet()
        {
            using (new ModuleHost())
            {
                // The string is the JSON literal null, not an empty string.
                var result = await new ParameterTransform().Transform("null");

                Assert.Empty(result);
            }
        }

        [Fact]
        public void AComponentMappedTwiceToANewJobAndThenRemovedIsNoLongerSaved()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("JobSafetyAnalysis", "CreateJobWizardView");
                // Built without a vessel (its vessel branch loads hazard images, which need WPF), then given the
                // component lists that branch builds.
                var job = new JSAJobDetailViewModel(new JSAJobDetail { ComponentList = new List<JSAComponentDetail>(), AttributeList = new List<JSAAttributeDetail>() }, context, false);
                // An empty action and a null last argument are enough for the step. The
                // initializer gives it a vessel-bound component collection and an empty scroll
                // list.
                var step = new JobDetailsWizardStepViewModel(context, () => { }, job, null)
                {
                    ComponentCollectionList = new EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data.ComponentCollectionViewModel(context, "V1", "Aurora"),
                    ComponentList = new ComponentDetailsScrollCollectionViewModel(context, ""),
                };
                // The mapped list holds a single component, P1.
                var mapped = new ComponentDetailsScrollCollectionViewModel(context, "") { new SearchJobMapComponentResponseViewModel(context) { ComponentId = "P1" } };

                // The same mapping is sent twice, so a repeated ComponentMapped message must not
                // leave a duplicate behind.
                Messenger.Default.Send(mapped, "ComponentMapped");
                Messenger.Default.Send(mapped, "ComponentMapped");
                // The remove command runs with a null parameter.
                step.RemoveComponentCommand.Execute(null);

                // Both lists must be empty, so neither the scroll list nor the vessel collection
                // keeps a copy of P1.
                Assert.Empty(step.ComponentList);
                Assert.Empty(step.ComponentCollectionList);
                // Cleanup runs last, because the step took its ComponentMapped messages from the
                // process-wide Messenger.Default.
                step.Cleanup();
            }
        }
    }
}

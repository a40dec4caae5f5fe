/*
 * Tests a vessel's work orders being postponed, closed and reported: the postpone dialog's limits
 * and request, closing a reported work order, symptoms in the report wizard, a copied HTML
 * description, linked permits, a reactivation row and a JSA's permits. OpenPostpone and OpenClose
 * register the detail answer, navigate the dialog with the shared Order parameters and wait for
 * the detail before returning, so the tests can register further answers before running a command.
 * Saves are checked through the recorded bodies, alerts and a bool message sent on the ParentId
 * token P1.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CloseWorkOrder;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PostponeWO;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.UnplannedWorkOrder;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 047: a vessel's work orders as the user postpones, reports and closes them.
    /// </summary>
    public class PlannedMaintenanceWorkOrderTests
    {
        /// <summary>
        /// These are the navigation parameters shared by the postpone and close dialogs. ParentId
        /// P1 is the token the postpone screen reports its save on, and ValidDays 30 sets the
        /// allowed postponement.
        /// </summary>
        private static readonly PMSNavigationParameter Order = new PMSNavigationParameter
        {
            VesselId = "V1", VesselName = "Aurora", WorkOrderId = "W1", ScheduleTaskId = "T1", ComponentId = "C1", ParentId = "P1", ValidDays = 30
        };

        private static async Task<PostponeDialogViewModel> OpenPostpone(ModuleHost host)
        {
            // The due date includes a time of day, 14:30 on 10 March 2026, and this is kept as the
            // original due date.
            host.Answer("GetWorkOrderHeaderDetail", "{\"DueDate\":\"2026-03-10T14:30:00\",\"DueDateIntervalTypeId\":null,\"ComponentName\":\"Main Engine\"}");
            var postpone = new PostponeDialogViewModel();
            postpone.HookContext(new NavigationContext("PlannedMaintenance", "PostponeDialogView"));
            await postpone.OnNavigatedTo(Order);
            await ModuleHost.Until(() => postpone.WorkOrderDetail != null && !postpone.IsBusy);
            return postpone;
        }

        [Fact]
        public async Task AWorkOrderIsPostponedWithinItsAllowedDaysAndTheListThatOpenedItIsTold()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("PostponeWorkorder", "{\"Result\":null}");
                var told = false;
                var recipient = new object();
                // A separate recipient object is used so it can be unregistered on its own in the
                // finally block.
                Messenger.Default.Register<bool>(recipient, "P1", b => told = b);
                try
                {
                    var postpone = await OpenPostpone(host);

                    Assert.Contains("workOrderId=W1", host.Requests.First(r => r.PathAndQuery.Contains("GetWorkOrderHeaderDetail")).PathAndQuery);
                    // The postpone detail is requested with the work order even though no answer
                    // is registered for it.
                    Assert.Equal("W1", (string)JObject.Parse(host.BodyOf("GetPostponeWorkOrderDetail"))["WorkOrderId"]);
                    Assert.Equal(new DateTime(2026, 3, 10, 14, 30, 0), postpone.WorkOrderDetail.OriginalDueDate);
                    Assert.Contains("maximum of 30 days", postpone.ImportantNote);
                    Assert.False(postpone.SaveCommand.CanExecute(null));

                    postpone.WorkOrderDetail.Reason = "Dry dock";
                    // 9 April is 30 days after 10 March, the last day allowed by ValidDays.
                    postpone.WorkOrderDetail.RequestedDueDate = new DateTime(2026, 4, 9);
                    Assert.True(postpone.SaveCommand.CanExecute(null));
                    postpone.SaveCommand.Execute(null);
                    await ModuleHost.Until(() => told);

                    var sent = JObject.Parse(host.BodyOf("PostponeWorkorder"));
                    Assert.Equal(new[] { "W1", "V1", "Dry dock" }, new[] { "PwoId", "VesselId", "Reason" }.Select(k => (string)sent[k]));
                    Assert.Equal(new DateTime(2026, 4, 9), (DateTime)sent["RequestedDueDate"]);
                    Assert.True(told);
                }
                finally
                {
                    Messenger.Default.Unregister(recipient);
                }
            }
        }

        /// <summary>
        /// Three cases, one per rule: a blank reason, a date equal to the due date's day, and 10
        /// April, which is 31 days after the due date.
        /// </summary>
        [Theory]
        [InlineData("", "2026-04-01", "Reason and Justification cannot be blank.")]
        [InlineData("Dry dock", "2026-03-10", "New due date should be greater than original due date.")]
        [InlineData("Dry dock", "2026-04-10", "Work Order can be postponed for a maximum of 30 days beyond its due date.")]
        public async Task APostponementWithoutAReasonOrOutsideItsDaysIsNotSent(string reason, string requested, string error)
        {
            using (var host = new ModuleHost())
            {
                var postpone = await OpenPostpone(host);

                postpone.WorkOrderDetail.Reason = reason;
                postpone.WorkOrderDetail.RequestedDueDate = DateTime.Parse(requested);
                postpone.SaveCommand.Execute(null);
                // The pause gives any request time to be sent before the test asserts that none
                // was.
                await Task.Delay(200);

                // No answer was registered for the postpone, so a null body means it was never
                // sent.
                Assert.Null(host.BodyOf("PostponeWorkorder"));
                Assert.Equal(error, postpone.WorkOrderDetail.Error);
            }
        }

        private static async Task<CloseWorkOrderDialogViewModel> OpenClose(ModuleHost host, string detail)
        {
            host.Answer("GetReportedWODetail", detail);
            var close = new CloseWorkOrderDialogViewModel();
            close.HookContext(new NavigationContext("PlannedMaintenance", "CloseWorkOrderDialogView"));
            await close.OnNavigatedTo(Order);
            // The wait is for the reported detail only, so callers can register the status update
            // answer afterwards.
            await ModuleHost.Until(() => close.ReportedWODetails != null);
            return close;
        }

        [Fact]
        public async Task AReportedWorkOrderShowsItsSymptomsAndPartsAndIsClosed()
        {
            using (var host = new ModuleHost())
            {
                // Two symptoms are reported. The second one uses the key value of the Other
                // symptom and carries a comment, which is what makes the other-symptoms text
                // appear.
                var close = await OpenClose(host, "{\"WorkOrderSymptoms\":[{\"PwsId\":\"S1\",\"SymptomDescription\":\"Leak\"},"
                    + "{\"PwsId\":\"" + WorkOrderSymptom.Other.GetKeyValue() + "\",\"SymptomDescription\":\"Other\",\"SymptomComment\":\"Smell\"}],"
                    + "\"PartsUsed\":[{\"PartName\":\"Gasket\"}],\"RelatedJobs\":[]}");
                host.Answer("UpdateWorkOrderStatus", "{\"Result\":true}");

                Assert.Equal(new[] { "V1", "W1" }, new[] { "VesselId", "WorkOrderId" }.Select(k => (string)JObject.Parse(host.BodyOf("GetReportedWODetail"))[k]));
                // The symptom descriptions are joined with a comma and a space, in the order they
                // were reported.
                Assert.Equal("Leak, Other", close.SymptomsObeserved);
                Assert.True(close.ShowOtherSymptoms);
                Assert.Equal("Smell", close.OtherSymptomsObserved);
                Assert.Single(close.PartsUsed);
                Assert.False(close.HasRelatedJobs);

                // After the close succeeds, the test waits for the info alert.
                close.CloseWorkOrderCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                var sent = JObject.Parse(host.BodyOf("UpdateWorkOrderStatus"));
                Assert.Equal("W1", (string)sent["WorkOrderIds"].Single());
                // The status is sent as the integer value of JobStatus.Closed.
                Assert.Equal((int)JobStatus.Closed, (int)sent["JobStatus"]);
                Assert.Equal("Info: Work order closed successfully.", host.Dialogs.Alerts.Single());
            }
        }

        [Fact]
        public async Task AWorkOrderTheServerDoesNotCloseStaysOpenWithoutAMessage()
        {
            using (var host = new ModuleHost())
            {
                // The detail is empty and no status answer is registered, so the close gets no
                // result from the server.
                var close = await OpenClose(host, "{}");

                close.CloseWorkOrderCommand.Execute(null);
                // The test waits for the update to be sent and the dialog to finish before
                // checking that no alert was shown.
                await ModuleHost.Until(() => host.BodyOf("UpdateWorkOrderStatus") != null && !close.IsBusy);
                await Task.Delay(200);

                Assert.Empty(host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task ASymptomUntickedOnTheWayBackThroughTheReportIsNotKeptOnTheWorkOrder()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetWorkOrderSymptoms", "[{\"Identifier\":\"S1\",\"Description\":\"Leak\"},{\"Identifier\":\"S2\",\"Description\":\"Noise\"}]");
                var context = new NavigationContext("PlannedMaintenance", "ReportWorkDoneWizardView");
                var order = new ReportWorkOrderViewModel(new ReportWorkOrder { PwoId = "W1", PstId = "T1", VesId = "V1" }, context);
                // The details step as 047's report work done wizard builds it for a new report.
                var details = new JobDescriptionWizardStepViewModel(context, () => { }, order, new UserMenuItem { Identifier = "V1" }, false);
                // The symptom list loads asynchronously when the step is built.
                await ModuleHost.Until(() => details.Symptoms != null && !details.IsBusy);
                // A work done date is set before leaving the step.
                details.WorkDoneDate = new DateTime(2026, 3, 1);

                // Leaving the step with every symptom ticked writes both symptoms onto the work
                // order.
                details.Symptoms.ToList().ForEach(s => s.IsSelected = true);
                details.GoNext();
                details.Symptoms.Single(s => s.Symptom.Identifier == "S2").IsSelected = false;
                // Leaving the step again after unticking S2 has to remove it from the work order,
                // not keep it from the first pass.
                details.GoNext();

                Assert.Equal(new[] { "S1" }, order.Entity.WorkOrderSymptoms.Select(s => s.PwsId));
                // The observed-symptoms text is rebuilt from the symptoms that remain.
                Assert.Equal("Leak", order.SymptomsObserved);
            }
        }

        [Fact]
        public async Task ADescriptionCopiedIntoAShipsWorkOrderThatIsAlreadyHtmlReplacesTheOldText()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetJobDescriptionGuideline", "[{\"Identifier\":\"G1\",\"Description\":\"Overhaul\",\"LongDescription\":\"Open and inspect\"}]");
                var context = new NavigationContext("PlannedMaintenance", "UnplannedWorkOrderView");
                var order = new UnplannedWorkOrderDetailViewModel(new UnplannedWorkOrderDetail { VesselId = "V1", JobDescription = new JobDescription { Description = "Old text" } }, context);
                // The details tab as 047's ship work order screen builds it and hands it the order.
                var details = new ShipWorkOrderDetailsTabViewModel(context, () => { }, "P1", "W1") { IsSelected = true };
                // The work order is handed to the tab through NavigateRefresh, and the guideline
                // list then loads.
                details.NavigateRefresh(order);
                await ModuleHost.Until(() => details.GuidelineTemplateList != null && !details.IsBusy);

                // The copy description dialog answers on the tab's id.
                const string copied = "<!DOCTYPE html><html><body>Clean the filter</body></html>";
                // The copied description arrives as a message on the tab's ID. It is a full HTML
                // document.
                Messenger.Default.Send(new JobDescriptionResponseViewModel(new JobDescriptionResponse { JobDescription = copied, JobDescriptionId = "J2", JobGuidelineTemplateId = "G1" }, context), details.ID);

                Assert.Equal(copied, details.StandardDescription);
                // The copied text replaces the old description on the work order instead of being
                // added to it.
                Assert.Equal(copied, order.JobDescription.Description);
                // The work order takes the job description identifier J2 from the copied response.
                Assert.Equal("J2", order.JobDescription.PjdId);
            }
        }

        [Fact]
        public async Task AReportedWorkOrdersLinkedPermitsLoadedAgainAreListedOnce()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetLinkedEPermit", "[{\"EphId\":\"E1\",\"VmaId\":\"M1\",\"PermitNo\":\"PTW-1\"},{\"EphId\":\"E2\",\"VmaId\":\"M2\",\"PermitNo\":\"PTW-2\"}]");
                // The report work order screen keeps its permit list and loads it again on each refresh.
                var permits = new EvraTo.Framework.Common.Module.ViewModel.VesselEPermit.CommonLinkedEPermitsCollectionViewModel(new NavigationContext("PlannedMaintenance", "ReportWorkOrderView"));
                var parameter = new EvraTo.Framework.Common.ModuleNavigation.Common.LinkEPermitNavigationParameter
                {
                    VesselId = "V1", SourceId = "H1", VlkIdAssociationType = "WHEP", SourceName = "PMH", IsViewMode = true
                };

                await permits.RefreshAsync(parameter);
                // Loading a second time with the same parameters must not add the permits again.
                await permits.RefreshAsync(parameter);

                Assert.Equal(new[] { "E1", "E2" }, permits.Select(p => p.EphId));
                // The count stays at two after both loads.
                Assert.Equal(2, permits.PermitsCount);
            }
        }

        [Fact]
        public void AReactivationRowWithoutADueDateTakesANewDueDate()
        {
            using (new ModuleHost())
            {
                // The row has no dates and no navigation context, and it is selected.
                var row = new PostponementDetailViewModel(new PostponementDetail(), null) { IsSelected = true };
                row.NewDueDate = new DateTime(2026, 5, 1);

                // A selected row with a new due date is valid even though it has no original due
                // date.
                Assert.True(row.IsValid);
            }
        }

        [Fact]
        public async Task AReportedWorkOrdersJsaWithAPermitValidFromWithinTheJobsDatesHasValidPermits()
        {
            using (var host = new ModuleHost())
            {
                // The job runs from 08:00 on 1 May to 17:00 on 3 May. The permit is valid from
                // 09:00 on 1 May to 17:00 on 2 May, so its start falls within the job's dates.
                host.Answer("GetJsaDetailForWorkOrder", "{\"JobId\":\"J1\",\"ProposedStartDate\":\"2026-05-01T08:00:00\",\"EstimatedEndDate\":\"2026-05-03T17:00:00\","
                    + "\"JsaPermitList\":[{\"PermitNumber\":\"PTW-1\",\"PermitRequestDateTime\":\"2026-04-30T10:00:00\",\"ValidityFromDateTime\":\"2026-05-01T09:00:00\",\"ValidityToDateTime\":\"2026-05-02T17:00:00\"}]}");
                var jsa = new EvraTo.Framework.Common.Module.ViewModelBase.Vessel.MappedJsaCalloutViewModel(new NavigationContext("PlannedMaintenance", "ReportWorkOrderView"), "W1", "H1", "J1", true, true, true);

                // The details load asynchronously after construction.
                await ModuleHost.Until(() => jsa.Details != null);

                Assert.Equal("J1", jsa.Details.JobId);
                Assert.True(jsa.Details.HasValidPermits);
            }
        }
    }
}

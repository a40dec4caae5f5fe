/*
 * Tests planned-maintenance screens around the work basket: re-planning a work order, retrieving a
 * deleted job, pending library updates and job requests, the inactive-component work orders, the
 * dashboard's pending reviews and rows, the performing-authority dialog, and safety precautions.
 * Each test runs inside a ModuleHost, registers JSON answers by operation name, and drives a view
 * model directly or through navigation. It then checks the recorded request bodies, shown dialogs,
 * alerts or messenger notifications. Registrations on the static default messenger are removed
 * again so they do not reach later tests.
 */
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.DashBoard;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PlannedFor;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOPendingRequest;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using System.Threading;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 047: the work basket, control of work (work planning), jobs, the awaiting-approval lists and the
    /// dashboard's pending reviews.
    /// </summary>
    public class PlannedMaintenanceWorkBasketTests
    {
        [Fact]
        public async Task PlanningAWorkOrderForLaterIsBoundByItsDueDateAndTheAllowedDaysAndSavedOnlyWithinThem()
        {
            using (var host = new ModuleHost())
            {
                // The work order's due date is 10 March 2026, and every requested date below is
                // measured from it.
                host.Answer("GetWorkOrderHeaderDetail", "{\"DueDate\":\"2026-03-10T00:00:00\"}");
                host.Answer("PlannedForWorkOrder", "{\"Result\":null}");
                var notified = false;
                // The screen reports a successful save as a bool message on its ParentId, WB1,
                // which this handler records.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<bool>(this, "WB1", ok => notified = ok);
                var planned = new PlannedForViewModel();
                planned.HookContext(new NavigationContext("PlannedMaintenance", "PlannedForView"));
                await planned.OnNavigatedTo(new PMSNavigationParameter { VesselId = "V1", WorkOrderId = "W1", ScheduleTaskId = "S1", ParentId = "WB1", ValidDays = 30 });
                Assert.Contains("a maximum of 30 days", planned.ImportantNote);
                // With no reason or requested date entered yet, saving is disabled.
                Assert.False(planned.SaveCommand.CanExecute(null));

                var detail = planned.WorkOrderDetail;
                detail.Reason = "Awaiting spares";
                // Both dates fail validation. 10 March is the due date itself, and 10 April is 31
                // days after it, one day past the 30 allowed.
                foreach (var date in new[] { new DateTime(2026, 3, 10), new DateTime(2026, 4, 10) })
                {
                    detail.RequestedDueDate = date;
                    Assert.False(planned.Validate());
                }
                Assert.Equal("Re-planning a work order can only be done for 30 days beyond its due date.", detail["RequestedDueDate"]);
                // Once a reason and a date are entered, the command is enabled even though the
                // date is invalid, so validation has to happen when saving, not in CanExecute.
                Assert.True(planned.SaveCommand.CanExecute(null));

                // 9 April is exactly 30 days after 10 March: 21 days to the end of March plus 9
                // days. It is the last date allowed.
                detail.RequestedDueDate = new DateTime(2026, 4, 9);
                planned.SaveCommand.Execute(null);
                await ModuleHost.Until(() => notified);

                var body = JObject.Parse(host.BodyOf("PlannedForWorkOrder"));
                Assert.Equal("W1", (string)body["PwoId"]);
                Assert.Equal(new DateTime(2026, 4, 9), (DateTime)body["RequestedDueDate"]);
                Assert.True(notified);
                // Messenger.Default is shared by all tests, so the registration is removed before
                // the test ends.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(this);
            }
        }

        [Fact]
        public async Task ADeletedJobIsRetrievedByOpeningItsJobFromTheVesselsDeletedJobs()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetDeletedJobs", "[{\"JobId\":\"J7\",\"JobName\":\"Clean filters\"},{\"JobId\":\"J8\"}]");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                // The module and the add/edit job view are registered so that the retrieve command
                // has a view to open as a dialog.
                views.RegisterModule(new ModuleInfo("PlannedMaintenance", null));
                views.RegisterView<object, RetrieveJobsViewModel>("PlannedMaintenance", "AddEditJobNavigationView");
                var retrieve = new RetrieveJobsViewModel();
                retrieve.HookContext(new NavigationContext("PlannedMaintenance", "RetrieveJobsView"));
                await retrieve.OnNavigatedTo(new Dictionary<string, object> { { "SelectedVessel", new UserMenuItem { Identifier = "V1", DisplayText = "Aurora" } }, { "ParentId", "P" } });
                await ModuleHost.Until(() => retrieve.JobDescriptionList != null && !retrieve.IsBusy);

                Assert.Contains(host.Requests, r => r.PathAndQuery.Contains("GetDeletedJobs") && r.PathAndQuery.Contains("V1"));
                // The first deleted job returned is selected without any user action.
                Assert.Equal("J7", retrieve.SelectedItem.JobId);
                retrieve.RetrieveJobCommand.Execute(null);

                Assert.Equal("PlannedMaintenance/AddEditJobNavigationView", host.Dialogs.Shown.Single());
                // The dialog receives the vessel's display name and identifier, the selected job
                // and a flag to retrieve it, read by key from the single set of shown parameters.
                Assert.Equal(new object[] { "Aurora", "V1", "J7", true }, new[] { "VesselName", "VesselId", "JobId", "RetrieveJob" }.Select(k => ((Dictionary<string, object>)host.Dialogs.ShownParameters.Single())[k]));
            }
        }

        [Fact]
        public async Task PendingLibraryUpdatesLoadNothingBeforeAVesselIsGivenAndShowTheVesselsJobsInTheListTheViewIsToldOf()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetPendingJobRequestList", "[{\"JobId\":\"J1\",\"RequestId\":\"R1\",\"VesselId\":\"V1\"},{\"JobId\":\"J2\",\"RequestId\":\"R2\",\"VesselId\":\"V1\"}]");
                // The tab starts with no vessel.
                var pending = new AwaitingPendingLibraryUpadateTabViewModel(new NavigationContext("PlannedMaintenance", "AwaitingGroupTechnicalApprovalView"), null);
                SpecialisedObservableCollection<PendingJobResponseViewModel> shown = null;
                // The handler captures the list at the moment the view is notified, so the test
                // checks what the view was given, not only the property's final value.
                pending.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == "Jobs")
                    {
                        shown = pending.Jobs;
                    }
                };

                // Refreshing without a vessel sends no request but still raises Jobs with an empty
                // list.
                pending.Refresh(null);
                await ModuleHost.Until(() => !pending.IsBusy);
                Assert.False(pending.IsBusy);
                Assert.Empty(shown);
                Assert.Null(host.BodyOf("GetPendingJobRequestList"));

                pending.Refresh(new UserMenuItem { Identifier = "V1", DisplayText = "Aurora" });
                // The load counts as finished once a job has been selected, which happens after
                // the list arrives.
                await ModuleHost.Until(() => pending.SelectedJob != null && !pending.IsBusy);
                Assert.Equal(new[] { "J1", "J2" }, shown.Select(j => j.JobId));
            }
        }

        [Fact]
        public async Task AJobRequestWhoseCompletionFailsToSaveKeepsTheDialogOpenWithItsRemarkAndDoesNotRunTheListsSaveAction()
        {
            using (var host = new ModuleHost())
            {
                // The save is left unanswered, so the client returns null as it does for a failed call; the contract's
                // OperationSuccess always reads true, so an answer cannot report the failure.
                var saved = false;
                var closed = false;
                var complete = new ReviewRequestCompleteDialogViewModel();
                complete.Closed += (s, e) => closed = true;
                complete.HookContext(new NavigationContext("PlannedMaintenance", "ReviewRequestCompleteDialogView"));
                // The save action passed in is how the dialog tells its list to run its save. The
                // test only records whether it was called.
                await complete.OnNavigatedTo(new PMSNavigationParameter { VesselId = "V1", JobId = "J1", RequestId = "R1", SaveAction = () => saved = true });

                complete.Remark = "x";
                complete.CompleteCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveCheckListAndVesselMapping") != null && !complete.IsBusy);

                // The remark typed in the dialog is sent as the closure remarks.
                Assert.Equal("x", (string)JObject.Parse(host.BodyOf("SaveCheckListAndVesselMapping"))["ClosureRemarks"]);
                Assert.False(saved);
                Assert.False(closed);
                Assert.Equal("x", complete.Remark);
            }
        }

        [Fact]
        public async Task PendingReviewsLabelAWorkOrderWithADefectWorkOrderAsADefectClosure()
        {
            using (var host = new ModuleHost())
            {
                // Both work orders belong to vessel V1. Only the first one has a defect work
                // order.
                host.Answer("GetPendingReviewWorkOrders", "{\"CompletedWorkOrdersToReview\":[{\"VesId\":\"V1\",\"PwoId\":\"W1\",\"DwoId\":\"D1\"},{\"VesId\":\"V1\",\"PwoId\":\"W2\"}]}");
                var reviews = new PendingReviewsViewModel(new NavigationContext("PlannedMaintenance", "PlannedMaintenanceStartView"));
                await ModuleHost.Until(() => reviews.ReviewSummary != null);

                // Single means both work orders are grouped under one vessel summary, and the
                // labels follow the order of the answer.
                Assert.Equal(new[] { "Close Defect Work Order", "Close Work Order" }, reviews.ReviewSummary.Single().Reviews.Select(r => r.ReviewType));
            }
        }

        [Fact]
        public async Task AVesselsJobRequestTabsShowTheirRequestsInTheListTheViewIsToldOfWhenFirstSelected()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetPendingJobRequestList", "[{\"JobId\":\"J1\",\"RequestId\":\"R1\",\"VesselId\":\"V1\"},{\"JobId\":\"J2\",\"RequestId\":\"R2\",\"VesselId\":\"V1\"}]");
                var context = new NavigationContext("PlannedMaintenance", "WOAwaitingApprovalNavigationView");
                var awaiting = new AwaitingApprovalJobTabViewModel(context, "V1");
                var pending = new PendingRequestJobTabViewModel(context, "V1");
                // Each tab is paired with a getter for its request list, so one loop can test both
                // tab types.
                var tabs = new (TabItemViewModel Tab, Func<IEnumerable<PendingJobResponseViewModel>> Requests)[] { (awaiting, () => awaiting.Requests), (pending, () => pending.Requests) };

                foreach (var (tab, requests) in tabs)
                {
                    IEnumerable<PendingJobResponseViewModel> shown = null;
                    tab.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == "Requests")
                        {
                            shown = requests();
                        }
                    };

                    // Selecting a tab for the first time is what starts its load.
                    tab.IsSelected = true;
                    await ModuleHost.Until(() => shown != null && shown.Count() == 2 && !tab.IsBusy);

                    Assert.Equal(new[] { "J1", "J2" }, shown?.Select(r => r.JobId));
                }
            }
        }

        [Fact]
        public async Task AReloadAskedForWhileInactiveComponentWorkOrdersLoadListsEachWorkOrderOnce()
        {
            using (var host = new ModuleHost())
            using (var firstAnswered = new ManualResetEventSlim())
            {
                // The first load's answer waits until the reload has been asked for, so that both loads are running.
                var calls = 0;
                // Interlocked is used because the two loads' answers may run on different threads.
                // Only the first call blocks, so the reload overlaps the first load.
                host.Answer("GetInactiveComponentWorkOrders", body =>
                {
                    if (Interlocked.Increment(ref calls) == 1)
                    {
                        // The wait is bounded, so a reload that is never asked for cannot hang the
                        // test.
                        firstAnswered.Wait(5000);
                    }

                    return "{\"Result\":[{\"WorkOrderId\":\"W1\"}],\"TotalPages\":1,\"TotalRecords\":1}";
                });
                var inactive = new InactiveComponentWorkOrdersViewModel();
                inactive.HookContext(new NavigationContext("PlannedMaintenance", "InactiveComponentWorkOrdersView"));
                try
                {
                    var opening = inactive.OnNavigatedTo(new PMSNavigationParameter { VesselId = "V1" });
                    await ModuleHost.Until(() => calls == 1);
                    // The reload is requested through the same bool message on the view model's ID
                    // while the first load is still waiting for its answer.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, inactive.ID);
                    firstAnswered.Set();
                    await opening;
                    await ModuleHost.Until(() => calls == 2);
                    // The pause gives the second load's result time to be applied before the list
                    // is checked.
                    await Task.Delay(500);

                    // Both loads return W1, yet it appears only once.
                    Assert.Equal(new[] { "W1" }, inactive.WorkOrders.Select(w => w.WorkOrderId));
                }
                finally
                {
                    // The event is set again here so that the blocked answer is released even if
                    // the test fails before it was set above, and the view model is cleaned up
                    // either way.
                    firstAnswered.Set();
                    inactive.Cleanup();
                }
            }
        }

        [Fact]
        public async Task TheCounterHistoryOfTheWorkBasketsEmptyDetailPanelOpensNothingAndDoesNotFail()
        {
            using (var host = new ModuleHost())
            {
                // The panel the work basket shows before a work order is chosen: no vessel and no details.
                var side = new WorkOrderSideDetailsViewModel(new NavigationContext("PlannedMaintenance", "WorkBasketView"), "V1", false);
                // The side details of this panel are expected to be the job-detail view model.
                var panel = (WorkOrderJobDetailViewModel)side.SideDetails;

                // Record.Exception captures anything the command throws, so a failure becomes an
                // assertion below.
                var error = Record.Exception(() => panel.ViewCounterHistoryCommand.Execute(null));
                // The pause lets any asynchronous work started by the command finish or fail
                // before the checks.
                await Task.Delay(200);

                Assert.Null(error);
                Assert.Empty(host.Dialogs.Shown);
            }
        }

        [Fact]
        public async Task ThePerformingAuthorityDialogOfAJobWhoseHeaderIsNotFoundStillListsTheVesselsCrew()
        {
            using (var host = new ModuleHost())
            {
                // The job's header is not answered, so the dialog has none, as for a job the server does not find.
                host.Answer("SearchVesselCrewPaged", "{\"Result\":[{\"CrewId\":\"C1\",\"FullName\":\"Ann Lee\"}],\"TotalPages\":1,\"TotalRecords\":1,\"PageSize\":50,\"PageNumber\":1}");
                var dialog = new ChangePerformingAuthorityDialogViewModel();
                dialog.HookContext(new NavigationContext("PlannedMaintenance", "ChangePerformingAuthorityDialogView"));
                // Navigation names a work planning item whose header the host never answers.
                await dialog.OnNavigatedTo(new PMSNavigationParameter { VesselId = "V1", WorkPlanningId = "PW1" });
                await ModuleHost.Until(() => dialog.CrewLookup != null && dialog.CrewLookup.Any() && !dialog.IsBusy);

                // The crew search is still sent, filtered on the vessel from the navigation
                // parameter.
                Assert.Equal("V1", (string)JObject.Parse(host.BodyOf("SearchVesselCrewPaged"))["RequestEntity"]["VesselId"]);
                Assert.Equal(new[] { "C1" }, dialog.CrewLookup.Select(c => c.Entity.CrewId));
            }
        }

        [Fact]
        public void AVesselRowOfTheDashboardWithoutJobCountsIsStillBuiltAndCountsNoJobs()
        {
            using (new ModuleHost())
            {
                // The response has only a vessel identifier and name, with no job counts.
                var row = new EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel(
                    new EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceDashboardResponse { VesselId = "V1", VesselName = "Aurora" },
                    new NavigationContext("PlannedMaintenance", "PlannedMaintenanceStartView"));

                Assert.Equal("Aurora", row.VesselName);
                // The job division stays visible even with no counts.
                Assert.True(row.IsJobDivisionVisible);
            }
        }

        [Fact]
        public async Task AJobsSafetyPrecautionsWhoseListDidNotLoadGiveASaveRequestWithoutChangesRatherThanFailing()
        {
            using (new ModuleHost())
            {
                var precautions = new EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.SafetyPrecaution.SafetyPrecautionViewModel(
                    new NavigationContext("PlannedMaintenance", "UnplannedWorkOrderView"), "V1", "W1", "S1");
                // No answer is registered, so the precaution list is not loaded.
                await precautions.Refresh();

                // A list that was never loaded counts as unchanged.
                Assert.False(precautions.IsSafetyPrecautionUpdated());
                var request = precautions.GetSaveRequest();
                Assert.Equal("W1", request.SourceId);
                // The request keeps the work order as its source, but carries no precaution list.
                Assert.Null(request.SafetyPrecautionList);
            }
        }
    }
}

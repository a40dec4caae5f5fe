using System;
using System.Collections.Generic;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.ApprovalViews;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PlannedFor;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderPlanning;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 047: the work basket, control of work (work planning), jobs and the awaiting-approval lists.
    /// </summary>
    public class PlannedMaintenanceWorkBasketTests
    {
        [Fact]
        public async Task StoppingAPlannedJobsWorkSendsTheReasonAndTheCrewAndWarnsThatItGoesBackToPlanning()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("StopWorkPlanningJob", "{\"Result\":true}");
                var saved = false;
                var stop = new StopAdhocJobViewModel();
                stop.HookContext(new NavigationContext("PlannedMaintenance", "StopAdhocJobView"));
                await stop.OnNavigatedTo(new PMSNavigationParameter
                {
                    VesselId = "V1",
                    WorkPlanningId = "P1",
                    SourceTypeId = "Planned",
                    UserAuthorityDetail = new WorkPlanningCurrentUserDetail { CrwId = "C1", RankId = "R1" },
                    OnWorkPlanningJobSaved = ok => saved = ok,
                });
                Assert.StartsWith("Stopping work on the COW for a planned work order", stop.Note);

                stop.Reason = "Weather";
                stop.StopWorkCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                var body = JObject.Parse(host.BodyOf("StopWorkPlanningJob"));
                Assert.Equal(new[] { "P1", "V1", "Weather", "C1", "R1" }, new[] { "PpwId", "VesselId", "Remarks", "CrwId", "RankId" }.Select(k => (string)body[k]));
                Assert.StartsWith("Success", host.Dialogs.Alerts.Single());
                Assert.True(saved);
            }
        }

        [Fact]
        public async Task CancellingAJobNeedsAReasonAndARefusedCancelIsShownAsAFailure()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("CancelWorkPlanningJob", "{\"Result\":false}");
                var saved = false;
                var cancel = new CancelWorkPlanningJobViewModel();
                cancel.HookContext(new NavigationContext("PlannedMaintenance", "CancelWorkPlanningJobView"));
                await cancel.OnNavigatedTo(new PMSNavigationParameter { VesselId = "V1", WorkPlanningId = "P1", SourceTypeId = "SYST00000300", OnWorkPlanningJobSaved = ok => saved = ok });
                Assert.Equal("Canceling the COW for an Adhoc job will cancel the Adhoc job.", cancel.Note);

                cancel.Reason = "   ";
                cancel.SaveCommand.Execute(null);
                await Task.Delay(300);
                Assert.Null(host.BodyOf("CancelWorkPlanningJob"));

                cancel.Reason = "Not needed";
                cancel.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal("Not needed", (string)JObject.Parse(host.BodyOf("CancelWorkPlanningJob"))["Remarks"]);
                Assert.Equal(new[] { "Error: Failed to cancel work." }, host.Dialogs.Alerts);
                Assert.False(saved);
            }
        }

        [Fact]
        public async Task PlanningAWorkOrderForLaterIsBoundByItsDueDateAndTheAllowedDaysAndSavedOnlyWithinThem()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetWorkOrderHeaderDetail", "{\"DueDate\":\"2026-03-10T00:00:00\"}");
                host.Answer("PlannedForWorkOrder", "{\"Result\":null}");
                var notified = false;
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<bool>(this, "WB1", ok => notified = ok);
                var planned = new PlannedForViewModel();
                planned.HookContext(new NavigationContext("PlannedMaintenance", "PlannedForView"));
                await planned.OnNavigatedTo(new PMSNavigationParameter { VesselId = "V1", WorkOrderId = "W1", ScheduleTaskId = "S1", ParentId = "WB1", ValidDays = 30 });
                Assert.Contains("a maximum of 30 days", planned.ImportantNote);
                Assert.False(planned.SaveCommand.CanExecute(null));

                var detail = planned.WorkOrderDetail;
                detail.Reason = "Awaiting spares";
                foreach (var date in new[] { new DateTime(2026, 3, 10), new DateTime(2026, 4, 10) })
                {
                    detail.RequestedDueDate = date;
                    Assert.False(planned.Validate());
                }
                Assert.Equal("Re-planning a work order can only be done for 30 days beyond its due date.", detail["RequestedDueDate"]);
                Assert.True(planned.SaveCommand.CanExecute(null));

                detail.RequestedDueDate = new DateTime(2026, 4, 9);
                planned.SaveCommand.Execute(null);
                await ModuleHost.Until(() => notified);

                var body = JObject.Parse(host.BodyOf("PlannedForWorkOrder"));
                Assert.Equal("W1", (string)body["PwoId"]);
                Assert.Equal(new DateTime(2026, 4, 9), (DateTime)body["RequestedDueDate"]);
                Assert.True(notified);
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(this);
            }
        }

        [Fact]
        public async Task TheOfficesAwaitingApprovalOpensOnItsFirstCategoryTheJobRequestsWithAddedJobsThenEveryPageOfEditedJobs()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetPendingJobRequestList", "[{\"JobId\":\"J-added\"}]");
                host.Answer("GetWorkOrderUpdatePendingList", body => "{\"TotalPages\":2,\"Result\":[{\"JobId\":\"J-edited-" + (int)JObject.Parse(body)["PageNumber"] + "\"}]}");
                var basket = new WorkBasketAwaitingApprovalViewModel();
                basket.HookContext(new NavigationContext("PlannedMaintenance", "WorkBasketAwaitingApprovalView"));
                await basket.OnNavigatedTo(new PMSNavigationParameter
                {
                    VesselId = "V1",
                    AwatingApprovalDetails = new List<PMSAwatingApprovalDetail>
                    {
                        new PMSAwatingApprovalDetail { GroupHeader = "Awaiting Office Approvals", Category = "OfficeAwaitingApprovalComponent", SortIndex = 2 },
                        new PMSAwatingApprovalDetail { GroupHeader = "Awaiting Office Approvals", Category = "OfficeAwaitingApprobalJob", SortIndex = 1 },
                        new PMSAwatingApprovalDetail { GroupHeader = "Vessel Pending Request", Category = "VesselPendingRequestJob", SortIndex = 0 },
                    },
                });

                Assert.True(basket.IsOfficeExpanderOpen);
                Assert.Equal(new[] { "OfficeAwaitingApprobalJob", "OfficeAwaitingApprovalComponent" }, basket.AwaitingOfficeApprovalDetail.Select(c => c.Category));
                Assert.Null(basket.VesselApprovalDetail.SelectedItem);
                var jobs = Assert.IsType<AwaitingApprovalJobTabViewModel>(basket.Context);
                await ModuleHost.Until(() => jobs.Requests.Count == 3 && !jobs.IsBusy);

                Assert.Equal(new[] { "J-added", "J-edited-1", "J-edited-2" }, jobs.Requests.Select(r => r.Entity.JobId));
                var sent = JObject.Parse(host.BodyOf("GetPendingJobRequestList"));
                Assert.Equal("V1", (string)sent["VesselId"]);
                Assert.True((bool)sent["IsPendingRequest"]);
            }
        }

        [Fact]
        public async Task ADeletedJobIsRetrievedByOpeningItsJobFromTheVesselsDeletedJobs()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetDeletedJobs", "[{\"JobId\":\"J7\",\"JobName\":\"Clean filters\"},{\"JobId\":\"J8\"}]");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("PlannedMaintenance", null));
                views.RegisterView<object, RetrieveJobsViewModel>("PlannedMaintenance", "AddEditJobView");
                var retrieve = new RetrieveJobsViewModel();
                retrieve.HookContext(new NavigationContext("PlannedMaintenance", "RetrieveJobsView"));
                await retrieve.OnNavigatedTo(new Dictionary<string, object> { { "SelectedVessel", new UserMenuItem { Identifier = "V1", DisplayText = "Aurora" } }, { "ParentId", "P" } });
                await ModuleHost.Until(() => retrieve.JobDescriptionList != null && !retrieve.IsBusy);

                Assert.Contains(host.Requests, r => r.PathAndQuery.Contains("GetDeletedJobs") && r.PathAndQuery.Contains("V1"));
                Assert.Equal("J7", retrieve.SelectedItem.JobId);
                retrieve.RetrieveJobCommand.Execute(null);

                Assert.Equal("PlannedMaintenance/AddEditJobView", host.Dialogs.Shown.Single());
                Assert.Equal(new object[] { "Aurora", "V1", "J7" }, ((object[])host.Dialogs.ShownParameters.Single()).Take(3));
            }
        }

        [Fact]
        public async Task WorkOrderPlanningListsTheVesselsUnplannedWorkOrdersOfTheMonthByResponsibleRankWithTheirHours()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselWorkBasketDetail", body => (int)JObject.Parse(body)["PageNumber"] == 1
                    ? "{\"TotalPages\":2,\"TotalRecords\":3,\"Result\":[{\"ResponsibleRankId\":\"R1\",\"EstimatedManHours\":2},{\"ResponsibleRankId\":\"R2\",\"EstimatedManHours\":4}]}"
                    : "{\"TotalPages\":2,\"TotalRecords\":3,\"Result\":[{\"ResponsibleRankId\":\"R1\"}]}");
                var planning = new WorkOrderPlanningNavigationViewModel();
                planning.HookContext(new NavigationContext("PlannedMaintenance", "WorkOrderPlanningNavigationView"));
                await planning.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" } });

                Assert.Equal(3, planning.TotalWorkOrders);
                Assert.Equal(new[] { "R1:2:2", "R2:1:4" }, planning.CrewRanks.Select(r => r.RankId + ":" + r.WorkOrders.Count + ":" + r.TotalHours));
                var sent = JObject.Parse(host.BodyOf("GetVesselWorkBasketDetail"));
                Assert.Equal("V1", (string)sent["VesselId"]);
                Assert.Equal(1, ((DateTime)sent["FromDate"]).Day);
                Assert.Equal(2, sent["WorkOrderStatusIds"].Count());
            }
        }
    }
}

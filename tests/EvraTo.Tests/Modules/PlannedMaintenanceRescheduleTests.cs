/*
 * Tests a planned-maintenance approver rejecting a work order's reschedule request, a range work
 * order's performance report saved again as a draft, the pending-reschedule tab's loading,
 * refreshing and rules request, and a counter job's requested date. Each test opens a ModuleHost
 * in a using block. The host answers named server operations with the JSON given to Answer and
 * records every request, which BodyOf and Requests read back. Answers are registered before the
 * view model that calls them is created or navigated. ModuleHost.Until waits out the asynchronous
 * loads and saves before the recorded bodies are parsed with JObject and checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RangeWOReportPerformance;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOPendingRequest;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 047: a work order's reschedule request as the approver decides it, and a range work order's
    /// performance report as it is saved again.
    /// </summary>
    public class PlannedMaintenanceRescheduleTests
    {
        [Fact]
        public async Task ARescheduleRequestRejectedOneBelowTheRescheduleLimitIsSavedAsRejected()
        {
            using (var host = new ModuleHost())
            {
                // The test sets a limit of 5 here and passes a count of 4 at navigation, one below
                // the limit, which is the case the test name describes.
                ServiceLocator.Current.GetInstance<IModuleService>().GlobalSettings.PMWORescheduleMaxLimit = 5;
                host.Answer("GetRescheduleWOForEdit", "{\"PorId\":\"R1\",\"PwoId\":\"W1\",\"RescheduleStatusId\":\"" + WorkOrderRescheduleStatus.Pending.GetKeyValue() + "\","
                    + "\"NewDueDate\":\"2030-01-10T00:00:00\",\"OriginalDueDate\":\"2029-12-01T00:00:00\"}");
                // The view model is internal to 047; its view's registration in ModuleInit names it.
                var type = typeof(EvraTo.Framework.PlannedMaintenance.ModuleInit).Assembly.GetType("EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder.ApproveRescheduleWorkOrderViewModel");
                // The second argument lets Activator call a non-public constructor. The cast to
                // BaseNavigationViewModel gives access to the navigation members common to all
                // screens, because the concrete type is only known by reflection.
                var approval = (BaseNavigationViewModel)Activator.CreateInstance(type, true);
                // The command is read by reflection because the view model's type cannot be named
                // at compile time.
                var reject = (RelayCommand)type.GetProperty("RejectRequestCommand").GetValue(approval);
                approval.HookContext(new NavigationContext("PlannedMaintenance", "ApproveRescheduleWorkOrderView"));
                await approval.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" }, { "WorkOrderId", "W1" }, { "ParentId", "P1" }, { "RescheduleCount", (int?)4 } });
                // The edit data loads asynchronously after navigation, so the test waits until the
                // reject command is enabled and the view model is no longer busy.
                await ModuleHost.Until(() => reject.CanExecute(null) && !approval.IsBusy);

                reject.Execute(null);
                // Executing the command only starts the save, so the test waits until the host has
                // recorded a body for the status update.
                await ModuleHost.Until(() => host.BodyOf("UpdateWORescheduleStatus") != null);

                // If no body was recorded, the empty object makes the assertions below fail
                // instead of an exception being thrown from parsing null.
                var saved = JObject.Parse(host.BodyOf("UpdateWORescheduleStatus") ?? "{}");
                Assert.Equal("R1", (string)saved["PorId"]);
                Assert.Equal(WorkOrderRescheduleStatus.Rejected.GetKeyValue(), (string)saved["RescheduleStatusId"]);
            }
        }

        [Fact]
        public async Task ASavedPerformanceReportsAdditionalHazardStillListedInItsRiskAssessmentIsNotSentAsDeleted()
        {
            using (var host = new ModuleHost())
            {
                var draft = WorkOrderRescheduleStatus.Draft.GetKeyValue();
                // This is one risk assessment RA1 holding a single hazard H1 in group G1. The same
                // text is put into both the edit answer and the mapped-assessment answer, so both
                // loads describe the same assessment.
                const string risk = "{\"RraId\":\"RA1\",\"RagId\":\"G1\",\"WorkActivityDescription\":\"Overhaul\",\"HazardList\":[{\"RghId\":\"H1\",\"RraId\":\"RA1\",\"RagId\":\"G1\","
                    + "\"Description\":\"Hot surface\",\"RiskFactorDescription\":\"2 - Low\",\"RiskCount\":2,\"IsActive\":true}]}";
                // This is an additional hazard Z1 tied to the same assessment RA1. It is the row
                // whose deleted flag the save is checked for.
                const string hazard = "{\"RraId\":\"RA1\",\"PrzId\":\"Z1\",\"Description\":\"Slippery deck\",\"RiskFactorDescription\":\"2 - Low\",\"RiskCount\":2,\"IsActive\":true}";
                host.Answer("GetWORescheduleHeaderDetail", "{\"PwoId\":\"W1\",\"IntervalValue\":180,\"IntervalToValue\":180}");
                // The report being edited is a draft whose saved data already lists the assessment
                // and the additional hazard. Hazard Z1 therefore starts out as saved, not as new.
                host.Answer("GetRescheduleWorkOrderForEdit", "{\"PorId\":\"R1\",\"PorRequestId\":\"R1\",\"PwoId\":\"W1\",\"VesselId\":\"V1\",\"RescheduleStatusId\":\"" + draft + "\","
                    + "\"ExtendedBy\":10,\"ApprovedExtendedBy\":10,\"RiskAssessment\":[" + risk + "],\"AdditionalHazardList\":[" + hazard + "]}");
                host.Answer("GetMappedRiskAssessmentDetail", "{\"RiskAssessments\":[" + risk + "],\"AdditionalHazardList\":[" + hazard + "]}");
                var wizard = new ReportPerformanceWizardViewModel();
                wizard.HookContext(new NavigationContext("PlannedMaintenance", "ReportPerformanceWizardView"));
                await wizard.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "WorkOrderId", "W1" }, { "ParentId", "P1" }, { "DueDate", new DateTime(2030, 1, 10) }, { "ScheduleTaskId", "T1" },
                    { "VesselId", "V1" }, { "RescheduleStatus", draft }, { "PorId", "R1" }, { "PercentageValue", 10 },
                });
                // Navigation starts the header and edit loads, and the wizard's steps are only
                // driven after they finish.
                await ModuleHost.Until(() => !wizard.IsBusy);

                // Details, supporting jobs, then the risk assessment, which loads the report's saved assessment.
                wizard.NextCommand.Execute(null);
                // After the second Next the wizard must stand on the risk assessment step, which
                // the type assertion below checks.
                wizard.NextCommand.Execute(null);
                var assessment = Assert.IsType<ReportPerformanceRAWizardStepViewModel>(wizard.CurrentStep);
                // The draft is only saved after the assessment's activity list has filled and the
                // assessment has stopped loading, so the save reflects the reloaded assessment.
                await ModuleHost.Until(() => assessment.RiskAssessment.WorkActivityList.Count == 2 && !assessment.RiskAssessment.IsBusy);
                wizard.SaveAsDraftCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("UpdateRangeWOReportedPerformanceStatus") != null);

                // Single requires exactly one additional hazard in the saved body, so Z1 must be
                // neither dropped nor sent twice.
                var sent = JObject.Parse(host.BodyOf("UpdateRangeWOReportedPerformanceStatus") ?? "{}")["AdditionalHazardList"].Single();
                Assert.Equal("Z1", (string)sent["PrzId"]);
                Assert.False((bool)sent["IsDeleted"]);
            }
        }

        /// <summary>
        /// This builds one reschedule request as JSON text. PwoId is "W" followed by porId, so "R1"
        /// gives "WR1". The extra argument is appended unchanged after the status, so it must start
        /// with a comma and hold complete JSON members.
        /// </summary>
        private static string RescheduleRequest(string porId, string statusId, string extra = "")
        {
            return "{\"PorId\":\"" + porId + "\",\"PwoId\":\"W" + porId + "\",\"RescheduleStatusId\":\"" + statusId + "\"" + extra + "}";
        }

        [Fact]
        public async Task AWeeklyReportPerformanceRequestAsksForTheRulesOfItsIntervalInMonths()
        {
            using (var host = new ModuleHost())
            {
                var pending = WorkOrderRescheduleStatus.PendingApproval.GetKeyValue();
                // There is one pending request of the report-performance type, with a weekly
                // interval ranging from 8 to 12.
                host.Answer("GetRescheduleRequestList", "[" + RescheduleRequest("R1", pending, ",\"PjiId\":\"" + JobIntervalType.Calendarweeks.GetKeyValue()
                    + "\",\"IntervalValue\":8,\"IntervalToValue\":12,\"RescheduleTypeId\":\"" + Enumerations.RescheduleType.ReportPerformance.GetKeyValue() + "\"") + "]");
                // The tab is only constructed and never navigated, so the test relies on the
                // constructor to start the list load.
                var tab = new PendingRequestRescheduleTabViewModel(new NavigationContext("PlannedMaintenance", "WOPendingRequestsNavigationView"), "V1");
                await ModuleHost.Until(() => tab.JobDescriptionList?.Count == 1 && !tab.IsBusy);

                // Choosing a job is what sends the rules request that is checked below.
                tab.SelectedJob = tab.JobDescriptionList.Single();
                await ModuleHost.Until(() => host.BodyOf("GetRescheduleWorkOrderRules") != null);

                // Twelve weeks, the upper end of the request's range, are asked for as three calendar months.
                var rules = JObject.Parse(host.BodyOf("GetRescheduleWorkOrderRules") ?? "{}");
                // The request carries the calendar-based interval type, not the request's weekly
                // one.
                Assert.Equal(JobIntervalType.CalendarBased.GetKeyValue(), (string)rules["IntervalTypeId"]);
                Assert.Equal(3, (int?)rules["IntervalValue"]);
            }
        }

        [Fact]
        public async Task ThePendingReschedulesShowTheRequestsTheServerHasWhenOpenedAndAgainAfterARefresh()
        {
            using (var host = new ModuleHost())
            {
                var pending = WorkOrderRescheduleStatus.PendingApproval.GetKeyValue();
                host.Answer("GetRescheduleRequestList", "[" + RescheduleRequest("R1", pending) + "]");
                var tab = new PendingRequestRescheduleTabViewModel(new NavigationContext("PlannedMaintenance", "WOPendingRequestsNavigationView"), "V1");
                await ModuleHost.Until(() => tab.JobDescriptionList?.Count == 1 && !tab.IsBusy);

                // This answer replaces the first one, so only the refresh sees two requests.
                host.Answer("GetRescheduleRequestList", "[" + RescheduleRequest("R1", pending) + "," + RescheduleRequest("R2", pending) + "]");
                // A true bool sent with the tab's ID as the token asks the tab to load its list
                // again.
                Messenger.Default.Send(true, tab.ID);
                // The test waits for the second list request, not just for the tab to be idle,
                // because the tab may already be idle before the refresh starts.
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("/GetRescheduleRequestList")) == 2 && !tab.IsBusy);

                // The list is replaced rather than appended to: R1, which both answers contain,
                // appears once, and the order follows the answer.
                Assert.Equal(new[] { "R1", "R2" }, tab.JobDescriptionList.Select(r => r.PorId));
            }
        }

        [Fact]
        public void ACounterJobWithNoCounterReadingGetsItsRequestedDateFromItsLastCompletion()
        {
            using (new ModuleHost())
            {
                // The job has an hours-based interval, a last completion on 1 January 2026, no
                // counter reading, and a requested extension of 500 with counter extension
                // switched on.
                var job = new EvraTo.Framework.Common.Module.ViewModelBase.RescheduleMappedWODetailViewModel(
                    new EvraTo.Contracts.Custom.PlannedMaintenance.RescheduleMappedWODetail { IntervalTypeId = JobIntervalType.Hours.GetKeyValue(), LastCompletedDate = new DateTime(2026, 1, 1) },
                    new NavigationContext("PlannedMaintenance", "RescheduleWorkOrderView")) { ExtendCounterInterval = true, RequestedInterval = 500 };

                job.UpdateRequestedDate();

                // Only the direction is checked: the requested date falls after the last
                // completion, not on any exact day.
                Assert.True(job.RequestedDueDate > new DateTime(2026, 1, 1));
            }
        }
    }
}

/*
 * xUnit tests that drive the inspection view models against a ModuleHost. The host answers named
 * service calls with canned JSON, records each request body and collects the alerts that dialogs
 * raise. Each test builds a view model, hooks it to a NavigationContext, and navigates or runs a
 * command. It then waits with ModuleHost.Until for the asynchronous work to finish before
 * asserting on request bodies, alerts or view-model state. Several tests feed an answer that
 * records nothing (RecordsAffected 0 or Result false) to check that failure is reported and that
 * no success message, closing callback or cleared date follows. EditAction is shared by two of the
 * action-save tests.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Inspection.ViewModel.Start.AddInspections;
using EvraTo.Framework.Inspection.ViewModel.Start.AdvancedSearch;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Inspection.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Start;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using EvraTo.Framework.Inspection.ViewModel.Start.ImageViewer;
using EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings;
using EvraTo.Framework.Inspection.ViewModel.Start.Reports;
using EvraTo.Framework.Inspection.ViewModel.Start.SubViewModels;
using Newtonsoft.Json.Linq;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 009: the inspection manager's list of a vessel's inspections, a finding's actions, reopening and linked requisitions, and image captions.
    /// </summary>
    public class InspectionTests
    {
        /// <summary>
        /// Opens the start view for vessel V1 with a date range. It checks that the list request
        /// carries that vessel id, that both answered inspections appear in order under the
        /// vessel's name, and that only the one carrying a screening status shows it.
        /// </summary>
        [Fact]
        public async Task TheListShowsTheInspectionsOfTheVesselItIsOpenedForWithTheirScreeningOutcome()
        {
            using (var host = new ModuleHost())
            {
                // Two inspections of Aurora are answered, and only I2 has a ScreeningStatusId, set
                // to the Rejected key, so the two rows take different screening branches.
                host.Answer("GetVesselInspectionDetailList", "{\"Result\":[{\"InspectionId\":\"I1\",\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"InspectionTypeName\":\"Port State\"},"
                    + "{\"InspectionId\":\"I2\",\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"InspectionTypeName\":\"Vetting\",\"ScreeningStatusId\":\"" + InspectionScreeningStatus.Rejected.GetKeyValue() + "\"}],\"PageNumber\":1,\"PageSize\":500,\"TotalPages\":1,\"TotalRecords\":2}");
                // A maintainer attribute answer, whose lookup code is the DetentionStatus key, is
                // registered alongside the list answer.
                host.Answer("GetInspectionMaintainerAttribute", "[{\"IalId\":\"D1\",\"Description\":\"Detained\",\"LookupCode\":\"" + InspectionMaintainerAttribute.DetentionStatus.GetKeyValue() + "\"}]");
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("Inspection", "StartView"));
                // Navigation parameters arrive as a JSON string, and the list fills
                // asynchronously, so the test waits for both rows before asserting.
                await start.OnNavigatedTo("{\"VesselId\":\"V1\",\"FromDate\":\"2026-01-01\",\"ToDate\":\"2026-06-30\"}");
                var inspections = (StartItemsViewModel)start.SideList;
                await ModuleHost.Until(() => inspections.Count() == 2);

                // The vessel filter travels inside RequestEntity of the posted body, not at its
                // top level.
                var request = JObject.Parse(host.BodyOf("GetVesselInspectionDetailList"))["RequestEntity"];
                Assert.Equal("V1", (string)request["VesselId"]);
                Assert.Equal(new[] { "I1", "I2" }, inspections.Select(i => i.Entity.InspectionId));
                Assert.Equal("Aurora", inspections.DashboardSideView.MenuLabel);
                // I1 has no screening status, so its status stays hidden, while I2's Rejected key
                // is shown as the description Screening Rejected.
                Assert.False(inspections[0].IsVisibleScreeningStatus);
                Assert.Equal("Screening Rejected", inspections[1].ScreeningStatusDescription);
            }
        }

        /// <summary>
        /// Turns the JSON a menu link carries into the inspection search parameters, then checks
        /// the defaults that an empty object yields.
        /// </summary>
        [Fact]
        public async Task AMenuLinksStartIsTakenFromItsTextWithAnIntervalBeforeTheEndDateAndOnlyKnownCategories()
        {
            using (new ModuleHost())
            {
                // Worked case: ToDate 2026-06-30 with interval type Months and interval -6 moves
                // six months back to a FromDate of 2025-12-30. Of the comma-separated filters,
                // Other matches no InspectionsFilter and is dropped, leaving only PortState.
                var parameters = await new ParameterTransform().Transform("{\"VesselId\":\"V1\",\"ToDate\":\"2026-06-30\",\"FromDateIntervalType\":\"" + JobIntervalType.Months.GetKeyValue()
                    + "\",\"FromDateInterval\":-6,\"InspectionFilterList\":\"" + InspectionsFilter.PortState.GetKeyValue() + ",Other\",\"Status\":\"Never Done\"}");

                Assert.Equal(new DateTime(2025, 12, 30), parameters.FromDate);
                Assert.Equal("V1", parameters.Filter.Identifier);
                Assert.Equal(InspectionsFilter.PortState, Assert.Single(parameters.InspectionFilterList));
                // The Never Done status is sent in this case, and OpenPanningDialog is expected to
                // be set.
                Assert.True(parameters.OpenPanningDialog);

                // With no fields at all, FromDate falls three months before today and four
                // inspection filters are selected.
                var defaults = await new ParameterTransform().Transform("{}");
                Assert.Equal(DateTime.Today.AddMonths(-3), defaults.FromDate);
                Assert.Equal(4, defaults.InspectionFilterList.Count);
            }
        }

        /// <summary>
        /// Opens the action dialog on existing action A1 with reporter U1, waits for the reporter
        /// and the clear checkbox, changes the description and saves. recordsAffected is what
        /// SaveFindingAction answers, so 1 drives the success path and 0 the failure path. The
        /// helper returns once any alert is raised, which marks the end of the save in both
        /// outcomes.
        /// </summary>
        private static async Task<ActionsDialogViewModel> EditAction(ModuleHost host, int recordsAffected)
        {
            host.Answer("GetUserSearchResponseById", "{\"UserId\":\"U1\",\"UserName\":\"Ann Lee\"}")
                .Answer("SaveFindingAction", "{\"RecordsAffected\":" + recordsAffected + "}");
            var action = new ActionsDialogViewModel();
            action.HookContext(new NavigationContext("Inspection", "ActionsAddEditView"));
            await action.OnNavigatedTo(new FindingActionLite { DacId = "A1", FindingId = "F1", ReportedByUserId = "U1", ActionDescription = "Replace hose", ActionDate = new DateTime(2026, 3, 2) });
            // Editing and saving wait until the asynchronous load has filled ReportedById from the
            // user lookup, so the saved body carries U1.
            await ModuleHost.Until(() => action.ReportedById == "U1" && action.IsActionClearCheckBoxEnable);
            action.ActionDescription = "Replace hose and clamp";
            action.SaveCommand.Execute(null);
            await ModuleHost.Until(() => host.Dialogs.Alerts.Any());
            return action;
        }

        /// <summary>
        /// One affected record counts as saved. The posted body keeps the edited description
        /// together with the original reporter and date, the title shows edit mode, and a single
        /// information alert is raised.
        /// </summary>
        [Fact]
        public async Task AnEditedFindingActionIsSavedWithItsReporterAndDate()
        {
            using (var host = new ModuleHost())
            {
                var action = await EditAction(host, 1);

                Assert.Equal("Edit Action", action.Title);
                var saved = JObject.Parse(host.BodyOf("SaveFindingAction"));
                Assert.Equal("Replace hose and clamp", (string)saved["ActionDescription"]);
                Assert.Equal("U1", (string)saved["ReportedByUserId"]);
                Assert.Equal(new DateTime(2026, 3, 2), (DateTime)saved["ActionDate"]);
                Assert.Equal("Information: Action Saved Successfully", host.Dialogs.Alerts.Single());
            }
        }

        /// <summary>
        /// When SaveFindingAction reports zero affected records, the dialog raises an error alert
        /// instead of the success message.
        /// </summary>
        [Fact]
        public async Task AnActionSaveTheServiceDoesNotRecordIsReportedAsFailed()
        {
            using (var host = new ModuleHost())
            {
                await EditAction(host, 0);

                Assert.Equal("Error: Action Save Failed", host.Dialogs.Alerts.Single());
            }
        }

        /// <summary>
        /// A whitespace-only reason sends no reopen request. A real reason posts the finding,
        /// inspection and vessel ids with the reason, then calls the OnSaveAction passed in, which
        /// the test uses as its refresh signal.
        /// </summary>
        [Fact]
        public async Task AFindingIsReopenedOnlyWithAReasonAndTheFindingsAreThenRefreshed()
        {
            using (var host = new ModuleHost())
            {
                var refreshed = false;
                var reopen = new ReopenFindingDialogViewModel();
                reopen.HookContext(new NavigationContext("Inspection", "ReopenFindingDialogView"));
                await reopen.OnNavigatedTo(new FindingsDialogParameters { DefId = "F1", InspectionId = "I1", VesselId = "V1", OnSaveAction = () => refreshed = true });

                reopen.ReopenReason = " ";
                reopen.ReopenCommand.Execute(null);
                Assert.Null(host.BodyOf("ReopenInspectionFinding"));

                reopen.ReopenReason = "Defect found again";
                reopen.ReopenCommand.Execute(null);
                // The request body is read only after the OnSaveAction flag has been set.
                await ModuleHost.Until(() => refreshed);
                var request = JObject.Parse(host.BodyOf("ReopenInspectionFinding"));
                // The four keys are read from the posted body in the same order as the expected
                // values.
                Assert.Equal(new[] { "F1", "I1", "V1", "Defect found again" }, new[] { "FindingId", "InspectionId", "VesselId", "ReopenReason" }.Select(k => (string)request[k]));
            }
        }

        /// <summary>
        /// The caption dialog starts from the caption passed in and hands a new caption to
        /// OnCaptionChanged only when it is not blank. Two spaces leave the callback unset, while
        /// Hull, port side reaches it unchanged.
        /// </summary>
        [Fact]
        public async Task AnImagesCaptionIsHandedBackOnlyWhenItIsNotBlank()
        {
            using (new ModuleHost())
            {
                string caption = null;
                var update = new UpdateCaptionViewModel();
                update.HookContext(new NavigationContext("Inspection", "UpdateCaptionView"));
                await update.OnNavigatedTo(new InspectionNavigationParameter { Caption = "Hull", OnCaptionChanged = c => caption = c });

                Assert.Equal("Hull", update.Caption);
                update.Caption = "  ";
                update.UpdateCaptionCommand.Execute(null);
                Assert.Null(caption);
                update.Caption = "Hull, port side";
                update.UpdateCaptionCommand.Execute(null);
                Assert.Equal("Hull, port side", caption);
            }
        }

        /// <summary>
        /// Action A1 of finding F1 is open (IsClear 0). The service answers the action's clear with
        /// zero records but still saves the finding. The finding save goes out with no DateCleared,
        /// and the action keeps IsClear 0.
        /// </summary>
        [Fact]
        public async Task AFindingIsNotSavedAsClearedWhenClearingItsLastActionFails()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetInspectionFindingById", "{\"DefId\":\"F1\"}")
                    .Answer("GetFindingActionsByFindingId", "[{\"DacId\":\"A1\",\"FindingId\":\"F1\",\"IsClear\":0}]")
                    .Answer("SaveFindingAction", "{\"RecordsAffected\":0}")
                    .Answer("SaveInspectionFinding", "{\"RecordsAffected\":1}");
                var manage = new ManageActionsDialogViewModel();
                manage.HookContext(new NavigationContext("Inspection", "ManageActionsDialogView"));
                await manage.OnNavigatedTo(new InspectionNavigationParameter { FindingId = "F1", InspectionId = "I1", VesselId = "V1" });
                // The clear call is made with the only loaded action selected.
                manage.SelectedAction = manage.Actions.Single();

                manage.ClearUnlcearSingleAction();
                // The test waits for the finding save to be posted before reading its DateCleared.
                await ModuleHost.Until(() => host.BodyOf("SaveInspectionFinding") != null);

                Assert.Null((DateTime?)JObject.Parse(host.BodyOf("SaveInspectionFinding"))["DateCleared"]);
                Assert.Equal((byte)0, manage.Actions.Single().IsClear);
            }
        }

        /// <summary>
        /// Opens the report confirmation for inspection I1 with IsSendToOffice set, and registers
        /// no answer for SaveInspectionNew. Once its request is posted and the view is idle, the
        /// send-to-office success message must be absent from the alerts.
        /// </summary>
        [Fact]
        public async Task AReportWhoseSaveFailsIsNotReportedAsSentToOffice()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetInspectionByInspectionId", "{\"InspectionId\":\"I1\",\"VesselId\":\"V1\",\"FromDate\":\"2026-01-05\",\"EndDate\":\"2026-01-06\","
                    + "\"InspectorForename\":\"Ann\",\"InspectorSurname\":\"Lee\",\"IsInspectedByShipStaff\":true}");
                var confirm = new ConfirmCompleteReportNavigationViewModel();
                confirm.HookContext(new NavigationContext("Inspection", "ConfirmCompleteReportNavigationView"));
                await confirm.OnNavigatedTo(new InspectionNavigationParameter { InspectionId = "I1", IsSendToOffice = true });
                // Saving starts only after the inspection detail has loaded and the view is no
                // longer busy.
                await ModuleHost.Until(() => confirm.InspectionDetail != null && !confirm.IsBusy);

                confirm.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveInspectionNew") != null && !confirm.IsBusy);

                Assert.DoesNotContain("Success: Report sent to office successfully.", host.Dialogs.Alerts);
            }
        }

        /// <summary>
        /// Fills the add dialog's fields and saves with no answer registered for SaveInspectionNew.
        /// The request is still posted, a danger alert reports the failure, and the closing
        /// callback handed to AddInspectionParameters is never called.
        /// </summary>
        [Fact]
        public async Task AnInspectionTheServiceDoesNotSaveIsReportedAsFailedAndTheDialogStaysOpen()
        {
            using (var host = new ModuleHost())
            {
                var closed = false;
                var add = new AddInspectionViewModel(new AddInspectionParameters(new Inspection(), i => closed = true));
                add.HookContext(new NavigationContext("Inspection", "AddInspectionView"));
                add.SelectedVessel = new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V1", VesselName = "Aurora" });
                add.SelectedPort = new PortDetail { PortIdentifier = "P1", PortName = "Rotterdam" };
                add.InspectionType = new InspectionTypeDetailResponse { InspectiontypeId = "01", InspectionType = "Internal Audit" };
                // Both dates lie in the past, two days and one day before today, with FromDate
                // before ToDate.
                add.FromDate = DateTime.Today.AddDays(-2);
                add.ToDate = DateTime.Today.AddDays(-1);
                add.InspectorName = "Ann Lee";
                // Saving waits until the dialog is no longer busy after the fields are set.
                await ModuleHost.Until(() => !add.IsBusy);

                add.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.NotNull(host.BodyOf("SaveInspectionNew"));
                Assert.Equal("Danger: Inspection Save Failed", host.Dialogs.Alerts.Single());
                Assert.False(closed);
            }
        }

        /// <summary>
        /// Setting ToDate to null after both dates are set keeps FromDate at 2026-01-01 and does
        /// not switch the search to all dates.
        /// </summary>
        [Fact]
        public void ClearingOneDateOfTheAdvancedSearchKeepsTheOther()
        {
            using (new ModuleHost())
            {
                var search = new AdvancedSearchViewModel();
                search.FromDate = new DateTime(2026, 1, 1);
                search.ToDate = new DateTime(2026, 3, 31);
                search.ToDate = null;

                Assert.Equal(new DateTime(2026, 1, 1), search.FromDate);
                Assert.False(search.IsAllDates);
            }
        }

        /// <summary>
        /// This is the same zero-record save as EditAction, but it navigates with
        /// ActionsDialogParameters, which carries a close callback. A failed save must raise the
        /// error alert without calling that callback.
        /// </summary>
        [Fact]
        public async Task AnActionSaveTheServiceDoesNotRecordLeavesTheDialogOpen()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetUserSearchResponseById", "{\"UserId\":\"U1\",\"UserName\":\"Ann Lee\"}")
                    .Answer("SaveFindingAction", "{\"RecordsAffected\":0}");
                var closed = false;
                var action = new ActionsDialogViewModel();
                action.HookContext(new NavigationContext("Inspection", "ActionsAddEditView"));
                await action.OnNavigatedTo(new ActionsDialogParameters(() => closed = true, new FindingActionLite { DacId = "A1", FindingId = "F1", ReportedByUserId = "U1", ActionDescription = "Replace hose", ActionDate = new DateTime(2026, 3, 2) }, false));
                await ModuleHost.Until(() => action.ReportedById == "U1" && action.IsActionClearCheckBoxEnable);
                action.ActionDescription = "Replace hose and clamp";
                action.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal("Error: Action Save Failed", host.Dialogs.Alerts.Single());
                Assert.False(closed);
            }
        }

        /// <summary>
        /// Unmapping link L1 posts its VmaId to DeleteVesModuleAssociationLink. A Result of false
        /// leads to two alerts, and the unmapping error is expected as the last of them.
        /// </summary>
        [Fact]
        public async Task ARequisitionUnmapTheServiceDoesNotRecordIsReportedAsFailed()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("DeleteVesModuleAssociationLink", "{\"Result\":false}");
                var requisition = new EvraTo.Framework.Common.Module.ViewModelBase.LinkedOrderRequisitionDetailViewModel(
                    new EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail { VmaId = "L1" }, new NavigationContext("Inspection", "FindingLinksTabView")) { VesselId = "V1" };

                requisition.UnMapCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Count == 2);

                Assert.Equal("L1", (string)JObject.Parse(host.BodyOf("DeleteVesModuleAssociationLink"))["VmaId"]);
                Assert.Equal("Error: Unmapping Requisition failed", host.Dialogs.Alerts.Last());
            }
        }

        /// <summary>
        /// seen starts at -1, so an unchanged value would show that the callback never ran. The
        /// callback reads Count when it runs, and 2 shows that both answered questions were added
        /// before OnRefreshComplete fired.
        /// </summary>
        [Fact]
        public async Task ARatingRefreshRaisesCompletionAfterItsQuestionsAreAdded()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetRatingQuestionList", "[{\"QuestionId\":\"Q1\"},{\"QuestionId\":\"Q2\"}]");
                var questions = new EvraTo.Framework.Inspection.ViewModel.Data.RatingQuestionCollectionViewModel(new NavigationContext("Inspection", "InspectionDetailsDialogView"), "V1", "R1");
                var seen = -1;
                questions.OnRefreshComplete = () => seen = questions.Count;

                await questions.RefreshAsync();

                Assert.Equal(2, seen);
            }
        }

        /// <summary>
        /// As with the rating questions, the single answered summary must already be in the
        /// collection when OnRefreshComplete reads Count.
        /// </summary>
        [Fact]
        public async Task AReportSummaryRefreshRaisesCompletionAfterItsSummariesAreAdded()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetReportSummaryList", "[{\"Header\":\"Hull\"}]");
                var summaries = new EvraTo.Framework.Inspection.ViewModel.Data.ReportSummaryCollectionViewModel(new NavigationContext("Inspection", "InspectionDetailsDialogView"), "V1", "I1");
                var seen = -1;
                summaries.OnRefreshComplete = () => seen = summaries.Count;

                await summaries.RefreshAsync();

                Assert.Equal(1, seen);
            }
        }

        /// <summary>
        /// Counts requests to GetInspPSCRiskAnalysis by path. The initial refresh makes one request
        /// and the favourite refresh command a second, whose query string must contain fltType=F.
        /// </summary>
        [Fact]
        public async Task APscRiskVesselFilterPickedFromTheDropDownIsSentWithTheQuery()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetInspPSCRiskAnalysis", "[]");
                Func<int> queries = () => host.Requests.Count(r => r.PathAndQuery.Contains("/GetInspPSCRiskAnalysis?"));
                var analysis = EvraTo.Framework.Inspection.ViewModel.Start.Analysis.PSCRiskAnalysisViewModel.Create();
                analysis.HookContext(new NavigationContext("Inspection", "PSCRiskAnalysisView"));
                // RefreshAsync is not awaited here; the test waits on the request count and the
                // busy flag instead.
                analysis.RefreshAsync(null);
                await ModuleHost.Until(() => queries() == 1 && !analysis.IsBusy);

                analysis.RefreshMyFavCommand.Execute(null);
                await ModuleHost.Until(() => queries() == 2 && !analysis.IsBusy);

                Assert.Contains("fltType=F", host.Requests.Last(r => r.PathAndQuery.Contains("/GetInspPSCRiskAnalysis?")).PathAndQuery);
            }
        }
    }
}

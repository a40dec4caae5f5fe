/*
 * Follows crew screens from a navigation call to the screen it opens. The navigation service
 * records the parameter it passes, in host.Dialogs.ShownParameters or in the list that UseShell
 * returns. The test hands that parameter to IModuleService.CreateViewModel for a module and view
 * it registered beforehand, then waits for the screen's load and checks what it shows and sends.
 * The HOB groups test drives the list's selection from a separate dialog's save and from a message
 * on the detail pane's token.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Crew parts' own joins: 015's monthly summary opened for a vessel, 016's approval of the payrolls
    /// awaiting review, 041's saved HOB group reselected in its list.
    /// </summary>
    public class CrewScreensJoinTests
    {
        [Fact]
        public async Task TheMonthlySummaryOpensForTheVesselAndListsItsDepartments()
        {
            using (var host = new ModuleHost())
            {
                // Two departments and the vessel header are stubbed; the summary should list "All"
                // ahead of the two departments.
                host.Answer("GetDepartmentList", "[{\"Identifier\":\"D1\",\"Description\":\"Deck\"},{\"Identifier\":\"D2\",\"Description\":\"Engine\"}]")
                    .Answer("GetVesselHeaderDetail", "{\"Name\":\"Aurora\"}");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("WorkAndRest", null));
                // The module and view are registered first, so CreateViewModel can build the view
                // model type named here.
                views.RegisterView<object, CrewMonthlySummaryViewModel>("WorkAndRest", "CrewMonthlySummaryView");
                var context = new NavigationContext("WorkAndRest", "WorkAndRestAdminView");

                ServiceLocator.Current.GetInstance<IModuleNavigationService>().WorkAndRest.WorkAndRestCrewMonthlySummary(context, "V1");
                // The dialog service keeps the single parameter the navigation call passed, and
                // that parameter opens the summary.
                var summary = (CrewMonthlySummaryViewModel)views.CreateViewModel("WorkAndRest", "CrewMonthlySummaryView", context, host.Dialogs.ShownParameters.Single());
                await ModuleHost.Until(() => summary.DepartmentList != null && summary.VesselName != null);

                Assert.Equal(new[] { "All", "Deck", "Engine" }, summary.DepartmentList.Select(d => d.Description));
                Assert.Equal("Aurora", summary.VesselName);
                // The vessel id V1 given to the navigation call has to reach the header request's
                // path or query.
                Assert.Contains(host.Requests, r => r.PathAndQuery.Contains("GetVesselHeaderDetail") && r.PathAndQuery.Contains("V1"));
            }
        }

        [Fact]
        public async Task ApprovingInTheAwaitingReviewScreenSendsTheSelectedPayrollsToBeProcessed()
        {
            using (var host = new ModuleHost())
            {
                // Three payrolls; the contract and previous-period checks come back empty, so
                // approval can go on to the batch call.
                host.Answer("GetPayrollSummaryPagedList", "{\"Result\":[{\"PayId\":\"P1\"},{\"PayId\":\"P2\"},{\"PayId\":\"P3\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":3}")
                    .Answer("GetInvalidCrewContractDetails", "[]")
                    .Answer("CheckPreviousPayPeriodClosed", "[]")
                    .Answer("ProcessPayrollBatch", "[{\"Identifier\":\"R1\",\"Description\":\"Queued\"}]");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("GrossPayroll", null));
                views.RegisterView<object, AwaitingReviewInOfficeViewModel>("GrossPayroll", "AwaitingReviewInOfficeView");
                var opened = host.UseShell();

                ServiceLocator.Current.GetInstance<IModuleNavigationService>().GrossPayroll.OpenAwaitingReviewInOffice("F1", PayrollStatus.AwaitingReview, new DateTime(2026, 3, 1));
                // UseShell recorded exactly one opened view, and its parameter builds the screen.
                var screen = (AwaitingReviewInOfficeViewModel)views.CreateViewModel("GrossPayroll", "AwaitingReviewInOfficeView", new NavigationContext("GrossPayroll", "AwaitingReviewInOfficeView"), opened.Single().Item2);
                await ModuleHost.Until(() => screen.EarningDeductionList != null && screen.EarningDeductionList.Count() == 3);
                // Marking the first and last rows selects P1 and P3 and leaves P2 out.
                screen.EarningDeductionList.MarkSelectedItems(new[] { screen.EarningDeductionList.First(), screen.EarningDeductionList.Last() });
                screen.ApprovedTransactionCommand.Execute(null);
                // Approval ends with an alert, so the test waits for it before reading the batch
                // request.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // Only the selected payrolls are sent, in list order.
                Assert.Equal(new[] { "P1", "P3" }, JObject.Parse(host.BodyOf("ProcessPayrollBatch"))["PayperiodList"].Select(p => (string)p));
                Assert.StartsWith("Success: The process for valid payroll(s) will be complete shortly.", host.Dialogs.Alerts.Single());
            }
        }

        [Fact]
        public async Task AGroupSavedInItsDialogOrItsDetailIsReselectedInTheList()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SearchCrewPool", "[{\"CrewPoolId\":\"P1\",\"CrewPoolDescription\":\"North\"},{\"CrewPoolId\":\"P2\",\"CrewPoolDescription\":\"South\"}]")
                    .Answer("GetGlobalSiteOffices", "[{\"CompanyId\":\"O1\",\"CompanyName\":\"London\"}]")
                    .Answer("SaveHobGroupDetails", "{\"OperationSuccess\":true,\"Result\":{\"CrewPoolId\":\"P2\"}}");
                var groups = new HOBSystemMaintainerStartItemsViewModel(new NavigationContext("CrewHOB", "HOBSystemMaintainerStartView"));
                // Refreshing selects the first group, P1.
                groups.Refresh();
                await ModuleHost.Until(() => groups.SelectedItem != null);
                Assert.Equal("P1", groups.SelectedItem.CrewPoolId);

                var dialog = new AddEditHOBGroupDialogViewModel();
                dialog.HookContext(new NavigationContext("CrewHOB", "AddEditHOBGroupDialogView"));
                await dialog.OnNavigatedTo(null);
                dialog.HOBGroupDetail.CrewPoolDescription = "South";
                // The stub returns one office, which the save needs to have picked.
                dialog.SelectedOffice = dialog.Offices.Single();
                dialog.SaveCommand.Execute(null);
                // The list picks up the saved group's id, P2, from the save's result and selects
                // it.
                await ModuleHost.Until(() => groups.SelectedItem.CrewPoolId == "P2");
                Assert.Equal("P2", groups.SelectedItem.CrewPoolId);

                // The detail pane's save announces its group as changed (Updated).
                Messenger.Default.Send(new EntityChangedMessage<CrewPoolDetail>(new CrewPoolDetail { CrewPoolId = "P1" }, ChangeTypes.Updated, string.Empty), "HOBGroupSaveDetailsToken");
                // An Updated message for P1 moves the selection back to P1.
                await ModuleHost.Until(() => groups.SelectedItem.CrewPoolId == "P1");
                Assert.Equal("P1", groups.SelectedItem.CrewPoolId);
                // Cleanup runs at the end, once the list has handled the last message.
                groups.Cleanup();
            }
        }
    }
}

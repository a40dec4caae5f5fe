/*
 * Three tests each start a ModuleHost, give it canned JSON answers keyed by service call name, and
 * drive a screen's view model the way its view would. Each test then waits with ModuleHost.Until
 * for the background load to land before it asserts. The asserts check the view model's state, the
 * dialogs the host records, and the requests or bodies the host captured. The cash invoice test
 * also swaps an answer partway through, so one command runs against two server replies.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountOverview;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket;
using Newtonsoft.Json.Linq;
using Unity;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Loaders and senders of parts 039, 045 and 047 that their screens run: the cash invoice's check of
    /// its transaction types, the HSEQ overview's TORVALIX tile, and a standing work order's related jobs.
    /// </summary>
    public class LoadersPartsBTests
    {
        [Fact]
        public async Task ACashAccountLinesInvoiceIsGeneratedOnlyOnceItsTransactionTypesAllHaveAccountCodes()
        {
            using (var host = new ModuleHost())
            {
                // The paged reply holds a single line, OAH1 of company C01, and the test waits for
                // the list to select it before generating, because the command works on the
                // selected line.
                host.Answer("GetVesselCashAccountOverviewDetailsPaged", "{\"Result\":[{\"AccountHeaderId\":\"OAH1\",\"VesselId\":\"V1\",\"ApprovalStatusId\":\"GLAS00000100\","
                    + "\"AccountingCompanyId\":\"C01\",\"YearDesc\":\"2025\"}],\"TotalPages\":1,\"TotalRecords\":1,\"PageSize\":20,\"PageNumber\":1}");
                // The first validation reply names one transaction type with no account code, so
                // generating must stop at the code validation dialog with that list as its
                // parameter.
                host.Answer("ValidateVCAInvoiceGenerationV2", "{\"AccCodes\":[\"Bonded stores\"]}");
                var overview = new VesselCashAccountOverviewDetailsViewModel(new NavigationContext("Invoicing", "VesselCashAccountOverviewStartView"));
                overview.Initialise();
                // Refreshing with a vessel filter item for V1 starts the paged load of that
                // vessel's overview lines.
                overview.Refresh(new VesselFilterItem(overview.NavigationContext, null, new UserMenuItem { Identifier = "V1", DisplayText = "Aurora", UserMenuItemType = UserMenuItemType.Vessel }, false));
                var lines = overview.VesselCashAccountOverviewDetailsList;
                await ModuleHost.Until(() => lines.SelectedItem != null);

                lines.GenerateCashInvoiceCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Shown.Any());
                Assert.Equal("Invoicing/VesselCashAccountCodeValidationDialog", host.Dialogs.Shown.Single());
                Assert.Equal(new[] { "Bonded stores" }, (IEnumerable<string>)host.Dialogs.ShownParameters.Single());
                // The check is made for the selected line: its AccountHeaderId and
                // AccountingCompanyId travel as the oahId and coyId query values.
                Assert.Contains(host.Requests, r => r.PathAndQuery.Contains("ValidateVCAInvoiceGenerationV2?oahId=OAH1&coyId=C01"));

                // An empty AccCodes list lets the second run pass validation. The host keeps the
                // first dialog in its record, so the wait is for two shown dialogs and the invoice
                // editor is at index 1.
                host.Answer("ValidateVCAInvoiceGenerationV2", "{\"AccCodes\":[]}");
                lines.GenerateCashInvoiceCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Shown.Count == 2);
                Assert.Equal("Invoicing/EditNonPOInvoiceDialogView", host.Dialogs.Shown[1]);
            }
        }

        [Fact]
        public async Task TheHSEQOverviewsRefreshFillsTheTORVALIXTileWithTheFleetsCounts()
        {
            using (var host = new ModuleHost())
            {
                // The two fleet rows are summed per count: High 2+0=2, Approval 1+2=3, All 5+3=8,
                // which is the triple asserted below.
                host.Answer("GetOfficeSafetyDashboardCountHSEQ", "[{\"AllTorvalixCount\":5,\"AwaitingApprovalTorvalixCount\":1,\"HighRiskTorvalixCount\":2},"
                    + "{\"AllTorvalixCount\":3,\"AwaitingApprovalTorvalixCount\":2,\"HighRiskTorvalixCount\":0}]");
                // The overview tile's view model, as its view's locator resolves it (the class is internal to 045).
                var overview = ServiceLocator.Current.GetInstance<IUnityContainer>().Resolve(typeof(StartViewModel).Assembly.GetType(typeof(OverviewTORVALIXViewModel).Namespace + ".OverviewViewModel"));
                // The overview class is internal to its part, so its tile list is read through
                // reflection on the resolved instance.
                var tiles = overview.GetType().GetProperty("SelectedOSAs");

                // The start view model's first action is the refresh under test, and it fills the
                // overview's tiles.
                ServiceLocator.Current.GetInstance<StartViewModel>().Actions.Actions.Items[0].Command.Execute(null);
                await ModuleHost.Until(() => tiles.GetValue(overview) != null);

                // Both fleet rows fold into one TORVALIX tile, so Single would throw if a tile
                // were built per row.
                var tile = ((IEnumerable)tiles.GetValue(overview)).Cast<OverviewTORVALIXViewModel>().Single();
                Assert.Equal(new int?[] { 2, 3, 8 }, new[] { tile.High, tile.Approval, tile.All });
            }
        }

        [Fact]
        public async Task AStandingWorkOrdersDetailsShowTheRelatedJobsOfItsComponent()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetStandingWorkOrder", "[{\"PwoId\":\"W1\",\"PstId\":\"S1\",\"PtrId\":\"C1\",\"JobName\":\"Clean filters\",\"JobTypeDescription\":\"Standing\"}]");
                host.Answer("GetRelatedJobsDetail", "[{\"JobName\":\"Overhaul\"},{\"JobName\":\"Inspect\"}]");
                var dialog = new StandingWorkOrdersDialogViewModel();
                dialog.HookContext(new NavigationContext("PlannedMaintenance", "StandingWorkOrdersDialogView"));
                // The vessel handed in as SelectedVessel is the one whose standing work orders the
                // dialog loads, and it later becomes the request's VesselId.
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "SelectedVessel", new UserMenuItem { Identifier = "V1", DisplayText = "Aurora", UserMenuItemType = UserMenuItemType.Vessel } } });
                await ModuleHost.Until(() => dialog.ScheduleTasks.Any());

                // Selecting the task before running the only details menu command matters, because
                // the side panel loads related jobs for the selected task.
                dialog.ScheduleTasks.Single().IsSelected = true;
                dialog.SideDetails.ShowDetailsMenu.Single().Command.Execute(null);
                await ModuleHost.Until(() => dialog.SideDetails.RelatedJobsDetailList?.Count == 2);

                Assert.Equal(new[] { "Overhaul", "Inspect" }, dialog.SideDetails.RelatedJobsDetailList.Select(j => j.Entity.JobName));
                var request = JObject.Parse(host.BodyOf("GetRelatedJobsDetail"));
                // The request body maps the work order's PtrId to ComponentId and its PwoId to
                // WorkOrderId, and carries the dialog's vessel as VesselId.
                Assert.Equal(new[] { "C1", "W1", "V1" }, new[] { "ComponentId", "WorkOrderId", "VesselId" }.Select(k => (string)request[k]));
            }
        }
    }
}

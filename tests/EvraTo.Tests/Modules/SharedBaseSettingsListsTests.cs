/*
 * Exercises shared bases that many screens build on, each through one concrete screen fed canned
 * service answers. The global settings loaded after sign-in steer an invoice's overdue status, a
 * change to a header total recomputes its balance, a save raises a success alert, a side list
 * picks up and selects a newly saved record, a port collection numbers its rows, and choosing a
 * search template loads its details. Each test creates a ModuleHost, registers answers by service
 * call name, opens the screen through HookContext and OnNavigatedTo or a refresh, and waits on
 * ModuleHost.Until for the asynchronous load before asserting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.AttributeMaintainer;
using EvraTo.Framework.Dashboard.EntityP2P.Data;
using EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Overview;
using EvraTo.Framework.PositionList.ViewModel.Start.PositionList;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The shared bases that hundreds of screens build on: the global settings of a sign-in, a wrapper's
    /// after-initialised step and success message, and the lists that hear saved records, number their rows and
    /// tell their selection.
    /// </summary>
    public class SharedBaseSettingsListsTests
    {
        [Fact]
        public async Task AnInvoiceIsWarnedOfWithinTheServersOverdueThresholdOnceSignedIn()
        {
            using (var host = new ModuleHost())
            {
                // Answer returns the host, so sign-in chains on; GetGlobalSettings is then called
                // directly so the threshold of 5 is loaded before the invoice is built.
                host.Answer("GetGlobalSettings", "{\"AccountPayableOverdueThreshold\":5}").SignIn("{\"UserId\":\"U9\"}");
                await ServiceLocator.Current.GetInstance<IUserSessionDataService>().GetGlobalSettings();

                // With the due date five days ahead, inside the threshold of 5 answered above, the
                // status is expected to be KPI.Warning.
                var invoice = new InvoiceDetailsCollectionViewModel(new InvoiceDetailsOverviewModel { InvoiceSupplyDate = DateTime.Today.AddDays(-40), InvoiceDueDate = DateTime.Today.AddDays(5) });

                Assert.Equal(KPI.Warning, invoice.OverDueStatus);
            }
        }

        [Fact]
        public async Task ChangingAnInvoicesHeaderAmountKeepsTheBalanceAgainstItsStartingTotal()
        {
            using (var host = new ModuleHost())
            {
                // Only the header is answered; its starting total of 100.0 is the base the balance
                // is measured against.
                host.Answer("GetEntityInvoiceByCoyAndVoucher", "{\"InhId\":\"H1\",\"InhTotalCurr\":100.0,\"InhDateSupInv\":\"2026-01-01T00:00:00\",\"InhDateSupPay\":\"2026-01-31T00:00:00\"}");
                var dialog = new EntityAllocateAccountDialogViewModel();
                dialog.HookContext(new NavigationContext("Invoicing", "EntityAllocateAccountDialogView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "CoyId", "C1" }, { "VoucherNumber", "V1" }, { "InvoiceNumber", "I1" }, { "InvoiceApprovalStatus", "New" }, { "InvoiceSourceType", AwaitingApprovalInvoiceTypeEnum.NonPo } });
                // The header's starting total is set as it is built; its detail lines (which end by setting
                // DeletedInvoiceDetails) reach a WPF grouping list, which Mono cannot load.
                await ModuleHost.Until(() => dialog.InvoiceHeader != null);

                dialog.InvoiceHeader.InhTotalCurr = 150m;

                // Worked: raising the total from its starting 100 to 150 gives a balance of 150 −
                // 100 = 50.
                Assert.Equal(50m, dialog.InvoiceHeader.Balance);
            }
        }

        [Fact]
        public async Task SavingARecordTellsTheUserItWasSaved()
        {
            using (var host = new ModuleHost())
            {
                // Three answers chain here: the attribute groups for the picker, a validation call
                // answering true, and a save result carrying the new AttributeTypeId.
                host.Answer("GetAttributeGroups", "[{\"AttributeGroupId\":\"G1\"}]").Answer("ValidateAttributeDetail", "true").Answer("SaveAttributeTypeDetail", "{\"Result\":{\"AttributeTypeId\":\"A1\"}}");
                var dialog = new AddEditAttributeTypeViewModel();
                dialog.HookContext(new NavigationContext("CrewMaintenance", "AddEditAttributeTypeView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "AttributeGroupId", "G1" } });
                // Waits both for the group G1 from the navigation parameters to reach the record
                // and for the busy flag to clear, so the edits below land on the loaded record.
                await ModuleHost.Until(() => dialog.AttributeTypeDetail?.AttributeGroupId == "G1" && !dialog.IsBusy);
                dialog.AttributeTypeDetail.AttributeTypeDesc = "Shoe size";
                dialog.AttributeTypeDetail.AttributeTypeDataTypeId = 1;

                dialog.SaveAttributeTypeCommand.Execute(null);
                // The save's success message arrives as an alert, so the first alert marks the end
                // of the save.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.NotNull(host.BodyOf("SaveAttributeTypeDetail"));
                // Single also checks that the save raised exactly one alert.
                Assert.Equal("Success: Attribute details has been saved successfully", host.Dialogs.Alerts.Single());
            }
        }

        [Fact]
        public async Task TheInsuranceSideListShowsASavedPolicy()
        {
            using (var host = new ModuleHost())
            {
                // The save answer flips this flag, so the preview call answers one policy before
                // the save and two after it.
                var saved = false;
                host.Answer("GetInsuranceMaintainerPreview", body => saved
                        ? "[{\"PviId\":\"PV1\",\"VesId\":\"V9\"},{\"PviId\":\"PV2\",\"VesId\":\"V9\"}]"
                        : "[{\"PviId\":\"PV1\",\"VesId\":\"V9\"}]")
                    .Answer("GetInsuranceMaintainerDetails", "{\"PviId\":\"PV1\",\"VesId\":\"V9\",\"PviInsBy\":\"C\","
                        + "\"PURCHInsuranceHullMachineries\":[{\"PviId\":\"PV1\",\"PhmId\":\"H1\",\"CurId\":\"USD\",\"CmpIdHmlead\":\"L1\",\"PhmStartDate\":\"2026-01-01T00:00:00\",\"PhmEndDate\":\"2026-12-31T00:00:00\"}],"
                        + "\"PURCHInsurancePiclubs\":[]}")
                    .Answer("SaveInsuranceMaintainerDetails", body =>
                    {
                        saved = true;
                        return "{\"RecordsAffected\":1,\"Result\":{\"PviId\":\"PV2\",\"VesId\":\"V9\"}}";
                    });
                var sideList = new InsuranceMaintainerStartItemsViewModel(new NavigationContext("Insurance", "InsuranceMaintainerStartView"));
                // The side list loads for vessel V9, the VesId of every answered row, and starts
                // with PV1 alone.
                sideList.Refresh(new Dictionary<string, object> { { "VesselId", "V9" } });
                await ModuleHost.Until(() => sideList.Count == 1);
                var renew = new AddEditInsuranceDetailsViewModel();
                renew.HookContext(new NavigationContext("Insurance", "AddEditInsuranceDetailsView"));
                // The renew screen loads PV1's details with hull and machinery selected; the save
                // answer returns PV2 as the saved record.
                await renew.OnNavigatedTo(new Dictionary<string, object> { { "DetailsId", "PV1" }, { "IsCopy", true }, { "IsHMSelected", true }, { "IsPISelected", false } });

                renew.SaveCommand.Execute(null);
                // The side list is never refreshed by the test after this point, so its count
                // reaching 2 shows it reloaded on hearing the save.
                await ModuleHost.Until(() => sideList.Count == 2);

                Assert.True(saved);
                Assert.Equal(new[] { "PV1", "PV2" }, sideList.Select(p => p.PviId));
                // The newly saved record also becomes the side list's selection.
                Assert.Equal("PV2", sideList.SelectedItem.PviId);
            }
        }

        [Fact]
        public async Task ThePortsOfAVesselAreNumberedInTheirOrder()
        {
            using (var host = new ModuleHost())
            {
                // Three positions arrive on a single page in arrival order, P1 to P3.
                host.Answer("GetVesPosListRangePaged", "{\"Result\":[{\"PosId\":\"P1\",\"DateOfArrival\":\"2026-01-01T00:00:00\"},{\"PosId\":\"P2\",\"DateOfArrival\":\"2026-01-05T00:00:00\"},"
                    + "{\"PosId\":\"P3\",\"DateOfArrival\":\"2026-01-09T00:00:00\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":3}");
                // The last argument is a callback taking location, height and width; the test
                // passes one that does nothing.
                var ports = new VesselPortCollection(new NavigationContext("PositionList", "PositionListStartView"), new DateTime(2026, 1, 1), new DateTime(2026, 2, 1), "V1", (location, height, width) => { });

                await ports.RefreshAsync();

                // Rows are numbered from 1 in the order received: P1 is 1, P2 is 2, P3 is 3.
                Assert.Equal(new[] { 1, 2, 3 }, ports.Select(p => p.Number));
            }
        }

        [Fact]
        public async Task ChoosingASearchTemplateLoadsItsDetails()
        {
            using (var host = new ModuleHost())
            {
                // One template, T1, is answered; its detail answer is an empty object.
                host.Answer("GetUserPreferenceTemplate", "[{\"PcdId\":\"T1\",\"Name\":\"Baltic ports\"}]")
                    .Answer("GetPortPlanningTemplateDetail", "{}");
                var dialog = new LoadSearchTemplatesViewModel();
                dialog.HookContext(new NavigationContext("PortPlanning", "LoadSearchTemplatesView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "ParentId", "P1" }, { "UserIdentifier", "U9" } });

                // The detail load follows the template choice asynchronously, so the test waits
                // for a template name to appear.
                await ModuleHost.Until(() => dialog.TemplateDetails?.TemplateName != null);

                // The detail request names the chosen template's id in its query, templateId=T1.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetPortPlanningTemplateDetail?templateId=T1"));
                // The name appears even though the detail answer was empty, so it comes from the
                // chosen template row.
                Assert.Equal("Baltic ports", dialog.TemplateDetails.TemplateName);
                // Once a template is loaded, Load can run.
                Assert.True(dialog.LoadCommand.CanExecute(null));
            }
        }
    }
}

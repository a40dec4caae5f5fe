/*
 * Drives three finance view models against a module host that answers named service calls with
 * canned JSON, then checks what each screen sent or chose. Each test registers answers, hooks a
 * navigation context, navigates, and polls with ModuleHost.Until until the screen settles. It then
 * triggers a command and waits again before asserting. The two dashboard tests read AccrualType
 * from the accrual request body and compare it with the accounts enumeration, so a clicked
 * dashboard flag must map to the accrual type of the same meaning.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.SystemAdmin.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedger;
using Newtonsoft.Json.Linq;
using Xunit;
using EntityFinanceFlag = EvraTo.Framework.Dashboard.EntityFinance.Data.Enumerations.PeriodEndProcessOverviewEnum;
using EntityFinanceStartViewModel = EvraTo.Framework.Dashboard.EntityFinance.ViewModel.StartViewModel;
using SystemAdminFlag = EvraTo.Framework.Dashboard.SystemAdmin.Data.Enumerations.Enums.PeriodEndProcessOverviewEnum;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Finance screens where a state had two member names: 024's system admin dashboard and 038's entity
    /// finance dashboard ask for a clicked accrual count's rows, and 040's vessel sales ledger search
    /// chooses its outstanding invoices. Each sent or tested a value its other side did not know. (039's
    /// commitments tab holds a tree whose fields name WPF controls, so it runs only where WPF does.)
    /// </summary>
    public class FinanceAuxiliaryTwinNameTests
    {
        [Fact]
        public async Task TheSystemAdminDashboardAsksForOtherAccrualsWhenTheirCountIsClicked()
        {
            using (var host = new ModuleHost())
            {
                // The sign-in payload and the empty activities answer let the dashboard's start-up
                // calls complete. The one-row accrual answer gives the ListTotalCount of 1 that
                // the test later waits for.
                host.SignIn("{\"UserId\":\"U9\"}").Answer("GetSystemAdminActivitiesCount", "{}").Answer("UpdateAuxControlAccount", "0")
                    .Answer("FetchEntityAccrualDetailsOverview", "[{\"AccountingCompanyId\":\"C1\"}]");
                var dashboard = new SystemAdminDashboardStartViewModel();
                dashboard.HookContext(new NavigationContext("SystemAdminDashboard", "SystemAdminDashboardStartView"));
                await dashboard.OnNavigatedTo(null);
                // Waiting for the inter-company totals request and for IsBusy to clear keeps the
                // click from overlapping the navigation load.
                await ModuleHost.Until(() => host.BodyOf("GetGroupInterCompanyTotals") != null && !dashboard.IsBusy);

                // The command receives the system admin dashboard's own flag, not the accounts
                // enumeration, so the view model must translate it before sending.
                dashboard.PendingActiviesCountClickCommand.Execute(SystemAdminFlag.OtherAccruals);
                await ModuleHost.Until(() => dashboard.ListTotalCount == 1);

                // Both sides are cast to int because they are different enumeration types; only
                // their numeric values can be compared.
                Assert.Equal((int)AccrualTypes.OtherAccruals, (int)JObject.Parse(host.BodyOf("FetchEntityAccrualDetailsOverview"))["AccrualType"]);
            }
        }

        [Fact]
        public async Task TheEntityFinanceDashboardAsksForPOAccrualsWhenTheirCountIsClicked()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetEntityPendingActivitiesOverviewCount", "{}").Answer("FetchEntityAccrualDetailsOverview", "[{\"AccountingCompanyId\":\"C1\"}]");
                var start = new EntityFinanceStartViewModel();
                start.HookContext(new NavigationContext("EntityFinanceDashboard", "EntityFinanceDashboardStartView"));
                await start.OnNavigatedTo(null);
                // The wait needs both the pending count and the invoice overview request, so the
                // start-up loads have run before the click.
                await ModuleHost.Until(() => start.PendingActivitiesCount != null && host.BodyOf("GetEntityInvoiceOverviewCount") != null);

                start.PendingActiviesCountClickCommand.Execute(EntityFinanceFlag.POAccruals);
                await ModuleHost.Until(() => start.ListTotalCount == 1);

                // The flag and the expected accrual type have different member names (POAccruals
                // against POAccrual), and only their integer values are compared.
                Assert.Equal((int)AccrualTypes.POAccrual, (int)JObject.Parse(host.BodyOf("FetchEntityAccrualDetailsOverview"))["AccrualType"]);
            }
        }

        [Fact]
        public async Task AVesselSalesLedgersOutstandingSearchAsksForItsDateAndOffersTheSalesInvoiceStatuses()
        {
            using (var host = new ModuleHost())
            {
                // The two statuses carry different StatusCategory values; only the SalesInvoice
                // row should survive the outstanding filter.
                host.Answer("GetInvoiceLedgerStatusCode", "[{\"StatusCode\":10,\"StatusDescription\":\"Open\",\"StatusCategory\":\"SalesInvoice\"},"
                    + "{\"StatusCode\":20,\"StatusDescription\":\"Credited\",\"StatusCategory\":\"CreditNote\"}]");
                var search = new VesselSalesLedgerSearchRequestViewModel(new NavigationContext("Ledger", "VesselSalesLedgerStartView"), "C1", "CH1");
                // The category is set before the command runs, because the command chooses its
                // status rows from it.
                search.SelectedClientInvoiceStatus = SalesInvoiceStatusViewCategory.Outstanding;

                search.ShowClientInvoiceStatusDetailsCommand.Execute(null);
                await ModuleHost.Until(() => search.SelectedclientInvoiceStatusCategoryList != null);

                // An outstanding search must also show its at-date field, not only filter the
                // statuses.
                Assert.True(search.IsAtDateVisible);
                Assert.Equal(new[] { "Open" }, search.SelectedclientInvoiceStatusCategoryList.Select(s => s.StatusDescription));
            }
        }
    }
}

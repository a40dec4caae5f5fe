using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.Framework.Security.ViewModel.Fleet.SubViewModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Ledger and fleet screens where one state went by two member names: the ledger data entry's save
    /// dialog maps a saved fund request journal to its fund request, a grouped vessel purchase ledger's
    /// Paid view offers the paid statuses, and the security fleet list's user tab searches the user
    /// fleets. Each stopped where one screen set a member and the next compared its twin.
    /// </summary>
    public class LedgerStatusTwinNameTests
    {
        [Fact]
        public async Task SavingAFundRequestJournalMapsTheSavedVoucherToItsFundRequest()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SaveGeneralLedgerVoucher", "{\"Result\":{\"VoucherNumber\":\"JV100\"}}");
                host.Answer("SaveFRVoucherMapping", "true");
                var context = new NavigationContext("Ledger", "SaveDataEntryDialogView");
                // The data entry tab's new fund request voucher and its fund request, as the tab hands them to the dialog.
                var voucher = new GeneralLedgerVoucherHeaderViewModel(context, JournalType.FundRequest, "C1");
                var summary = new SaveDataEntryDialogDetailsViewModel(0, "USD", 100, 100, 1, 0, voucher)
                {
                    AccountingCompanyType = AccountingCompanyType.Managed,
                    FundRequestDetail = new FrJournalVesDetRes { FrmId = "FRM1", FrdId = "FRD1" },
                };
                string saved = null;
                var dialog = new SaveDataEntryDialogViewModel();
                dialog.HookContext(context);
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "Summary", summary },
                    { "ClosedAction", new Action<string, bool, bool>((voucherNumber, export, batch) => saved = voucherNumber) },
                    { "ExportAction", new Action<bool>(export => { }) },
                });

                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => saved != null);

                var mapping = JObject.Parse(host.BodyOf("SaveFRVoucherMapping") ?? "{}");
                Assert.Equal("FRM1", (string)mapping["FrmId"]);
                Assert.Equal("JV100", (string)mapping["VoucherNo"]);
            }
        }

        [Fact]
        public async Task AGroupedVesselPurchaseLedgersPaidViewOffersThePaidStatuses()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetInvoiceLedgerStatusCode", "[{\"StatusCode\":30,\"StatusDescription\":\"Paid\",\"StatusCategory\":\"Paid\"},"
                    + "{\"StatusCode\":20,\"StatusDescription\":\"Posted\",\"StatusCategory\":\"Posted\"}]");
                var search = new VesPurLedgerGroupedInvConsSearchRequestViewModel(new NavigationContext("Ledger", "VesPurchaseLedgerConsolidatedStartView"), "C1", "CH1", () => { });
                // The Paid view as the status picker offers it.
                search.SelectedClientInvoiceStatus = InvoiceStatusViewCategory.Paid;

                search.ShowClientInvoiceStatusDetailsCommand.Execute(null);
                await ModuleHost.Until(() => search.SelectedclientInvoiceStatusCategoryList != null);

                Assert.Equal(new[] { "Paid" }, search.SelectedclientInvoiceStatusCategoryList?.Select(s => s.StatusDescription));
            }
        }

        [Fact]
        public async Task TheFleetListsUserTabSearchesTheUserFleets()
        {
            using (var host = new ModuleHost())
            {
                var tab = new UserTabViewModel(new NavigationContext("Security", "FleetListView")) { IsSelected = true };
                tab.NavigateRefresh(null);
                tab.FleetDescription = "North";

                tab.SearchFleetCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("GetUserFleets")?.Contains("North") == true);

                Assert.Equal("North", (string)JObject.Parse(host.BodyOf("GetUserFleets") ?? "{}")["FleetName"]);
            }
        }
    }
}

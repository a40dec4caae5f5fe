using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.CreateInvoiceMemo;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Added enumeration members that shared their twin's value where a screen lists every value or uses
    /// a member's name: 001's invoice memo department picker, 040's grouped vessel purchase ledger status
    /// picker, 033's vessel profile (a drop-down parameter from the client portfolio) and 040's notes and
    /// attachments tab (the journal type of an auto-numbered voucher's line documents request).
    /// </summary>
    public class AliasedEnumTests
    {
        [Fact]
        public async Task AnInvoiceMemosDepartmentPickerListsTechnicalOnce()
        {
            using (var host = new ModuleHost())
            {
                var dialog = new CreateInvoiceMemoDialogViewModel();
                dialog.HookContext(new NavigationContext("Common", "CreateInvoiceMemoDialogView"));
                await dialog.OnNavigatedTo(new InvoiceHeader { InvoiceHeaderId = "INV1", AccountingCompanyID = "AC1", CoyId = "C2", VoucherNumber = "V1" });

                dialog.CreateMemoView.UsersLookup.SearchCommand.Execute(null);

                var picker = host.Dialogs.ShownParameters.OfType<UserLookupViewModel>().Single();
                Assert.Single(picker.DepartmentList, d => d.Entity == Departments.Technical);
            }
        }

        [Fact]
        public void AGroupedVesselPurchaseLedgersStatusPickerListsPaidOnce()
        {
            using (new ModuleHost())
            {
                var search = new VesPurLedgerGroupedInvConsSearchRequestViewModel(new NavigationContext("Ledger", "VesPurchaseLedgerConsolidatedStartView"), "C1", "CH1", () => { });

                Assert.Single(search.ClientInvoiceStatusList, s => s == InvoiceStatusViewCategory.Paid);
            }
        }

        [Fact]
        public async Task TheVesselProfileShowsADropDownParametersName()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetSparePartTypes", "[{\"SptId\":\"SPT7\",\"SptName\":\"Critical spares\"}]")
                    .Answer("GetVesselClientPortfolio", "\"<Portfolio><SparePartType DataType=\\\"DropDown\\\">SPT7</SparePartType></Portfolio>\"");
                var context = new NavigationContext("Vessel", "ManagementView");
                // The vessel profile section's portfolio list, as the section creates it for the management picked
                // (the section's own refresh, right after, cancels the spare part types when they come late).
                var portfolio = new ClientPortfolioCollectionViewModel(context, "M1");
                await ModuleHost.Until(() => portfolio.Any());

                Assert.Equal("Critical spares", portfolio.First().Value);
            }
        }

        [Fact]
        public async Task AnAutoVouchersLineDocumentsAreAskedForByTheJournalTypesName()
        {
            using (var host = new ModuleHost())
            {
                var context = new NavigationContext("Ledger", "CreateConsolidatedJournalEntryView");
                var tab = new AttachmentsAndNotesTabViewModel(context, null, null) { IsSelected = true };
                // An inter-vessel voucher not yet numbered, its journal type read from the voucher's "IV".
                var ledger = new LedgerViewModel(new LedgerCustomEntity
                {
                    AccoutingCompanyDetails = new AccCompanyDetail { CoyId = "C1", CoyCoyType = AccountingCompanyType.Vessel },
                    VoucherNo = "Auto",
                    TransactionDate = new DateTime(2024, 3, 1),
                    EntryType = JournalType.InterVessel,
                }, context);

                tab.NavigateRefresh(ledger);
                await ModuleHost.Until(() => host.Requests.Any(r => r.PathAndQuery.Contains("/GetGltransactionAutoVoucherLineLevelDocs")));

                var request = host.Requests.Last(r => r.PathAndQuery.Contains("/GetGltransactionAutoVoucherLineLevelDocs"));
                Assert.Contains("journalType=InterVessel", request.PathAndQuery);
            }
        }
    }
}

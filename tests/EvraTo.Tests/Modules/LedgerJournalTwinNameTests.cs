using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Screens where a journal type or currency went by two member names: 040's intercompany journal entry
    /// offers its line menu for an Interco Voucher, and 028's sales invoice lines convert their amounts at
    /// the USD and EUR rates. Each tested or sent a member its other side did not know. (040's data entry tabs and 028's
    /// quote approve wizard hold WPF types, so they run only where WPF does.)
    /// </summary>
    public class LedgerJournalTwinNameTests
    {
        [Fact]
        public void ANewIntercoVouchersLinesOfferAddRemoveEditDateAndDuplication()
        {
            using (var host = new ModuleHost())
            {
                var context = new NavigationContext("Ledger", "CreateInterCompanyJournalEntryView");
                // The journal the company listing opens for an interco voucher, with the type the entry tab names it by.
                var journal = new LedgerViewModel(new LedgerCustomEntity
                {
                    EntryType = JournalType.IntercoVoucher,
                    AccoutingCompanyDetails = new AccCompanyDetail { CoyId = "C1", CoyCurr = "USD" },
                }, context);
                journal.VoucherType = EnumsHelper.GetDescription(journal.Entity.EntryType.Value);

                var lines = new GeneralLedgerInterCompanyCollectionViewModel(context, null, journal, "IC100", () => { }, () => { }, true);

                Assert.Equal(new[] { "Add", "Remove", "Edit Date", "Line Duplication" }, lines.LedgerContextMenu?.Select(m => m.Label));
            }
        }

        [Fact]
        public async Task ASalesInvoiceLineConvertsItsAmountAtTheUsdAndEurRates()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetEffectiveCurrHistoryByDate", "[{\"CurId\":\"USD\",\"CrhRate\":1.25},{\"CurId\":\"EUR\",\"CrhRate\":1.15},{\"CurId\":\"GBP\",\"CrhRate\":1}]");
                var lines = new InvoiceLinesEditableCollectionViewModel(new NavigationContext("SalesInvoicing", "CreateSalesInvoiceWizardView"),
                    null, "C1", "CH1", () => { }, "GBP", "GBP", DateTime.Today, () => { }, () => { });
                var line = (EvraTo.Framework.SalesInvoicing.ViewModel.Data.InvoiceDetailTemporaryMainWrapperViewModel)lines.Create();

                line.CurrencyId = "GBP";
                line.Quantity = 4;
                line.Rate = 25;
                await ModuleHost.Until(() => line.AmountInUsd == 125m && line.AmountInEuro == 115m);

                Assert.Equal(125m, line.AmountInUsd);
                Assert.Equal(115m, line.AmountInEuro);
            }
        }
    }
}

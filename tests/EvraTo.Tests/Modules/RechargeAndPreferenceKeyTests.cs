/*
 * Checks that company types on ledger recovery lines, invoice recovery and recharge dialogs are
 * read from and written back as code strings. It also checks that port planning's template list is
 * loaded by its category. Ledger lines are built directly from a saved recovery record. The
 * invoicing and port planning dialogs go through HookContext and OnNavigatedTo with the parameter
 * dictionaries those screens read. Each test then waits for the load and asserts on the selected
 * type, the company lookup, the stored code or the request body the service received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Overview;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The recharge and recovery type codes of the company types (parts 039 and 040) and the preference
    /// category of port planning's search templates (part 020): the screens that pick a type or list the
    /// templates read them at once.
    /// </summary>
    public class RechargeAndPreferenceKeyTests
    {
        [Fact]
        public void ALedgerRecoveryLineShowsItsSavedTypeAndAnotherTypePickedIsStoredByItsCode()
        {
            // The ledger's recovery dialog is internal and needs a whole voucher line; its lines are built
            // here as it builds them.
            using (new ModuleHost())
            {
                // RecoveryType holds the code string Management2nd. The line is expected to turn
                // it into CompanyTypeEnum.Management2nd and show the stored company name in its
                // lookup.
                var saved = new GeneralLedgerTransactionDetailRecoveryMain { GlrId = "R1", RecoveryType = "Management2nd", RecoverFromCmpId = "CMP1", RecoverFromCmpName = "Second Management Ltd" };
                // Only the saved record is under test; the other arguments are the fixed ids and
                // nulls the collection's constructor takes.
                var lines = new LedgerRecoveriesDetailCollection(new NavigationContext("Ledger", "AddEditLedgerRecoveryDialogView"),
                    new List<GeneralLedgerTransactionDetailRecoveryMain> { saved }, "CH1", "C1", null, "USD", null, "CUST1");
                var line = lines.Single();

                Assert.Equal(CompanyTypeEnum.Management2nd, line.SelectedCompanyType);
                Assert.Equal("Second Management Ltd", line.CompanyLookup.SelectedItem.Entity.CompanyName);

                // Picking a type writes its code back into the very record object passed in, and
                // points the company lookup's search at that type.
                line.SelectedCompanyType = CompanyTypeEnum.Finance;

                Assert.Equal("Finance", saved.RecoveryType);
                Assert.Equal(CompanyTypeEnum.Finance, line.CompanyLookup.CompanySearchParameters.CompanyType);
            }
        }

        [Fact]
        public async Task AnInvoiceLinesRecoveryShowsItsSavedTypeAndAnotherTypePickedIsStoredByItsCode()
        {
            using (var host = new ModuleHost())
            {
                // One recovery line, stored with recharge type Office and company OFF1, which the
                // line must show as CompanyTypeEnum.Office with that company's name.
                host.Answer("GetEntityInvoiceRecoveryLinesByIndId", "[{\"IdrId\":\"R1\",\"IdrRechargeType\":\"Office\",\"IdrRecoverFromCmpId\":\"OFF1\",\"CompanyName\":\"Athens Office\",\"CurId\":\"USD\",\"IndAmountCurr\":40}]");
                var dialog = new EntityAddEditRecoveryLinesDialogViewModel();
                dialog.HookContext(new NavigationContext("Invoicing", "EntityAddEditRecoveryLinesDialogView"));
                // HasRecoveryLines is true while the RecoveryLines list passed is empty, so the
                // single line asserted on below can only come from the answered service call.
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "ChartHeaderId", "CH1" }, { "CoyId", "C1" }, { "SelectedDetailLineId", "D1" }, { Constants.RecoveryLines, new List<RecoveryEditEntityResponse>() },
                    { Constants.InvoiceCurrencyId, "USD" }, { Constants.CoyCurrencyId, "USD" }, { "Description", "Crew travel" }, { "Amount", (decimal?)40m },
                    { "CustomerCompany", "CUST1" }, { "Action", (Action<List<string>>)(ids => { }) }, { "HasRecoveryLines", true },
                    { "CrewSpecificAccountType", null }, { "LineDetails", null },
                });
                await ModuleHost.Until(() => dialog.RecoveryLineCollection != null && dialog.RecoveryLineCollection.Any());
                var line = dialog.RecoveryLineCollection.Single();

                Assert.Equal(CompanyTypeEnum.Office, line.SelectedCompanyType);
                Assert.Equal("Athens Office", line.CompanyLookup.SelectedItem.Entity.CompanyName);

                // Switching to Vessel stores the code Vessel and drops the previously chosen
                // company id OFF1.
                line.SelectedCompanyType = CompanyTypeEnum.Vessel;

                Assert.Equal("Vessel", line.IdrRechargeType);
                Assert.Null(line.IdrRecoverFromCmpId);
            }
        }

        [Fact]
        public async Task TheSavedPortPlanningSearchTemplatesOfTheUserAreListedFromTheirCategory()
        {
            using (var host = new ModuleHost())
            {
                // Two templates are answered in a set order, and the dialog's list must keep that
                // order.
                host.Answer("GetUserPreferenceTemplate", "[{\"PcdId\":\"T1\",\"Name\":\"Med ports\"},{\"PcdId\":\"T2\",\"Name\":\"Baltic\"}]");
                var dialog = new LoadSearchTemplatesViewModel();
                dialog.HookContext(new NavigationContext("PortPlanning", "LoadSearchTemplatesView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "ParentId", "overview-1" }, { "UserIdentifier", "U1" } });
                await ModuleHost.Until(() => dialog.TemplateList != null && dialog.TemplateList.Count == 2);

                // The body sent is parsed to check the category code and the user id passed in
                // navigation as UserIdentifier.
                var sent = JObject.Parse(host.BodyOf("GetUserPreferenceTemplate"));
                Assert.Equal("PortPlanningSearchTemplate", (string)sent["UpcIdentifier"]);
                Assert.Equal("U1", (string)sent["UserId"]);
                Assert.Equal(new[] { "Med ports", "Baltic" }, dialog.TemplateList.Select(t => t.Name));
                dialog.Cleanup();
            }
        }

        [Fact]
        public async Task AnInvoiceLinesRechargeWhoseTypeIsChangedWithoutPickingACompanyStaysOpenAskingForTheCompany()
        {
            using (var host = new ModuleHost())
            {
                // Only the company's name is answered; the dialog resolves the passed code SUP1
                // through this call to fill its lookup entity.
                host.Answer("GetCompanyEntityDetails", "{\"CmpName\":\"Piraeus Supplies\"}");
                var dialog = new EntityAddEditRechargeLinesDialogViewModel();
                dialog.HookContext(new NavigationContext("Invoicing", "EntityAddEditRechargeLinesDialogView"));
                var closed = false;
                dialog.Closed += (s, e) => closed = true;
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "RechargeCompanyCode", "SUP1" }, { "RechargeCompanyType", "Supplier" }, { "AllowRecharge", true }, { "CustomerCompany", "CUST1" },
                });
                // The wait lasts until the lookup holds an item with its entity loaded, and the
                // name check proves SUP1 was resolved.
                await ModuleHost.Until(() => dialog.CompanyLookupSelectedItem != null && dialog.CompanyLookupSelectedItem.Entity != null);
                Assert.Equal("Piraeus Supplies", dialog.CompanyLookupSelectedItem.Entity.CompanyName);

                // After the type changes no company is picked for the new type, so Save fails
                // validation. The dialog stays open and its indexer reports the error against
                // CompanyLookupSelectedItem.
                dialog.SelectedCompanyType = CompanyTypeEnum.Customer;
                dialog.SaveCommand.Execute(null);

                Assert.False(closed);
                Assert.Equal("Company is missing.", dialog[nameof(dialog.CompanyLookupSelectedItem)]);
            }
        }
    }
}

using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.GrossPayroll.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Overview;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The base classes that many screens share. A chosen tab loads (016's gross payroll tabs). The
    /// wizard (005's Create JSA) and the attachment rows (029's crew attachments) build WPF image types on
    /// their way, which don't load under Mono.
    /// </summary>
    public class SharedBaseTabsWizardsTests
    {
        [Fact]
        public async Task ChoosingATabDeselectsTheShownTabAndLoadsTheChosenOne()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetPayrollMenuTree", "[{\"Identifier\":\"F1\",\"Description\":\"North Fleet\",\"MenuItemType\":1}]");
                var start = ViewModelLocator.GrossPayrollStartViewModel;
                ViewModelBinder.Attach(start, new NavigationContext("GrossPayroll", "GrossPayrollStartView"), null);
                await ModuleHost.Until(() => start.Items != null);
                var overview = start.Items.OfType<GrossPayrollOverviewTabViewModel>().Single();
                var transactions = start.Items.OfType<GrossPayrollOnboardTransactionsTabViewModel>().Single();
                Assert.Null(host.BodyOf("GetOnboardTransactionsList"));

                start.Items.SelectedItem = transactions;
                await ModuleHost.Until(() => host.BodyOf("GetOnboardTransactionsList") != null);

                Assert.True(transactions.IsSelected);
                Assert.False(overview.IsSelected);
                Assert.NotNull(host.BodyOf("GetOnboardTransactionsList"));
            }
        }
    }
}

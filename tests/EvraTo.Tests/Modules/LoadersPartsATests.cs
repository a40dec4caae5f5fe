using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated;
using Newtonsoft.Json.Linq;
using Xunit;
using HSEQManager = EvraTo.Framework.Dashboard.HSEQManager.ViewModel;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Parts 004–033: loaders of the first commit that nothing ran. The HSEQ manager's overview never loaded
    /// its TORVALIX tile, and a new consolidated sales invoice offered no invoice routing to choose.
    /// </summary>
    public class LoadersPartsATests
    {
        [Fact]
        public async Task TheHSEQManagersRefreshLoadsTheTORVALIXTile()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetOfficeSafetyDashboardCountHSEQ", "[{\"HighRiskTorvalixCount\":2,\"AwaitingApprovalTorvalixCount\":1},{\"HighRiskTorvalixCount\":3,\"AwaitingApprovalTorvalixCount\":4}]");
                // The overview is internal to its part: it is resolved as its part's locator does, from this host's
                // container (the locator keeps the first container it meets), and its tile list read as its view binds it.
                var overview = ServiceLocator.Current.GetInstance(typeof(HSEQManager.StartViewModel).Assembly.GetType(typeof(HSEQManager.StartViewModel).Namespace + ".Overview.OverviewViewModel"));
                IList<HSEQManager.Overview.OverviewTORVALIXViewModel> Tiles() => (IList<HSEQManager.Overview.OverviewTORVALIXViewModel>)overview.GetType().GetProperty("SelectedOSAs").GetValue(overview);

                ServiceLocator.Current.GetInstance<HSEQManager.StartViewModel>().Actions.Actions.Items[0].Command.Execute(null);
                await ModuleHost.Until(() => Tiles()?.FirstOrDefault()?.High == 5);

                var tile = Assert.Single(Tiles());
                Assert.Equal("Active TORVALIX", tile.Title);
                Assert.Equal(5, tile.High);
                Assert.Equal(5, tile.Approval);
                GC.KeepAlive(overview);
            }
        }

        [Fact]
        public async Task ANewConsolidatedSalesInvoiceOffersTheInvoiceRoutingsValidForInvoices()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetAccCompanyHierarchyDetail", "[]")
                    .Answer("GetDepartmentList", "[{\"Identifier\":\"D2\",\"Description\":\"Marine\"},{\"Identifier\":\"D1\",\"Description\":\"Accounts\"}]");
                var invoice = new CreateVesselSalesInvoiceConsolidatedViewModel();
                invoice.HookContext(new NavigationContext("SalesInvoicing", "CreateVesselSalesInvoiceConsolidatedView"));
                await invoice.OnNavigatedTo(new Dictionary<string, object> { { "SupplierCoyID", "C01" }, { "BaseCurrency", "USD" } });
                await ModuleHost.Until(() => invoice.VesselSalesInvoiceDetail?.InvoiceRouting?.Count == 2);

                Assert.Equal(new[] { "Accounts", "Marine" }, invoice.VesselSalesInvoiceDetail.InvoiceRouting.Select(r => r.Description));
                Assert.True((bool)JObject.Parse(host.BodyOf("GetDepartmentList") ?? "{}")["IsValidAPInvoice"]);
            }
        }
    }
}

/*
 * Two detail view models are refreshed with an id, then checked against the request path they send
 * and the list they fill. The first is the client underfunding detail for one client. The second
 * is the upcoming port detail, refreshed twice for one vessel and then for another vessel that has
 * no ports.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Start;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 002: the client underfunding detail loads the unpaid invoices of the client it is opened for.
    /// </summary>
    public class OperationalRiskAnalyzerTests
    {
        [Fact]
        public async Task TheUnderfundingDetailListsTheInvoicesOfTheClientItIsOpenedFor()
        {
            using (var host = new ModuleHost())
            {
                // One invoice row; its AmountInUSD of 1250.5 must arrive as the decimal 1250.5m.
                host.Answer("GetClientUnderfundingDetail", "[{\"Identifier\":\"C1\",\"InvoiceNumber\":\"INV-7\",\"AmountInUSD\":1250.5}]");
                var detail = new ClientUnderfundingViewModel();

                await detail.RefreshAsync("C1");

                // The client id goes out as the value of the query's parameter.
                Assert.Contains("parameter=C1", host.Requests.Single(r => r.PathAndQuery.Contains("GetClientUnderfundingDetail")).PathAndQuery);
                Assert.Equal("INV-7", detail.ClientUnderfundingDetailList.Single().InvoiceNumber);
                Assert.Equal(1250.5m, detail.ClientUnderfundingDetailList.Single().AmountInUSD);
            }
        }

        [Fact]
        public async Task ThePortDetailRefreshedForAnotherVesselListsOnlyThatVesselsPorts()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetUpcomingPorts", "[{}]");
                var detail = new UpcomingPortDetailViewModel();

                await detail.RefreshAsync("V1");
                // After a second refresh for the same vessel, the list must still hold one row,
                // not two.
                await detail.RefreshAsync("V1");
                Assert.Single(detail.UpcomingPortDetailsList);

                // The answer is swapped to an empty list before the refresh for V2, so V1's row
                // must be gone afterwards.
                host.Answer("GetUpcomingPorts", "[]");
                await detail.RefreshAsync("V2");

                Assert.Contains("parameter=V2", host.Requests.Last(r => r.PathAndQuery.Contains("GetUpcomingPorts")).PathAndQuery);
                Assert.Empty(detail.UpcomingPortDetailsList);
            }
        }
    }
}

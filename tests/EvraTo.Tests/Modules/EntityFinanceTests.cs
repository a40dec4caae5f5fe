/*
 * Loads company C01's awaiting-approval journal vouchers from a canned reply. It checks that the
 * company id goes into the query string and that both vouchers are listed in reply order.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Dashboard.EntityFinance.ViewModel;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 038: the journal vouchers of an entity awaiting approval.
    /// </summary>
    public class EntityFinanceTests
    {
        [Fact]
        public async Task TheCompanysAwaitingVouchersAreListed()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetGeneralLedgerAwaitingApprovalVoucherDetails", "[{\"CoyId\":\"C01\",\"GltVoucher\":\"J100\",\"JrnType\":\"GJ\"},{\"CoyId\":\"C01\",\"GltVoucher\":\"J101\",\"JrnType\":\"GJ\"}]");
                // The company id is given to the constructor, so navigation needs no parameter.
                var vouchers = new EntityAwaitingJournalVoucherDetailsViewModel("C01");
                await vouchers.OnNavigatedTo(null);

                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetGeneralLedgerAwaitingApprovalVoucherDetails?coyId=C01"));
                Assert.Equal(new[] { "J100", "J101" }, vouchers.VoucherCollection.Select(v => v.GltVoucher));
            }
        }
    }
}

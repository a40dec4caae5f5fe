/*
 * Drives the work and rest violations tile through one refresh against a canned service answer. It
 * then checks the request the tile sent and the header it built from the rows that came back.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.WorkAndRest;
using Microsoft.Practices.Prism.PubSubEvents;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 045: the work and rest violations of a month.
    /// </summary>
    public class HSEQSuperintendentTests
    {
        [Fact]
        public async Task AMonthsViolationsAreAskedForThatDayAndCountedInTheHeader()
        {
            using (var host = new ModuleHost())
            {
                // Two rows are answered, which is the count the header must show in brackets.
                host.Answer("GetWorkAndRestVoilationDetailsList", "[{\"WrkId\":\"W1\"},{\"WrkId\":\"W2\"}]");
                var tile = new HSEQWorkAndRestDetailsViewModel(null, new EventAggregator());
                tile.Refresh(new DashboardContentParameters { ViewKey = "HSEQWorkAndRestDetailsView", TypeId = 2, SelectedFilterId = "F1", AdditionalProperty = "2026-03-15", IsLeftMgmt = true });
                // Refresh loads in the background, so the test waits until Header is set before it
                // asserts anything.
                await ModuleHost.Until(() => tile.Header != null);

                var body = host.BodyOf("GetWorkAndRestVoilationDetailsList");
                var sent = JObject.Parse(body);
                Assert.Equal("F1", (string)sent["Identifier"]);
                Assert.Equal(2, (int)sent["TypeId"]);
                Assert.True((bool)sent["IsLeftMgmt"]);
                // The day arrives as the string in AdditionalProperty and must be sent as midnight
                // of that day. It is matched on the raw body so that the time part is checked as
                // text. Its month, March, is the one named in the header.
                Assert.Contains("\"SelectedDate\":\"2026-03-15T00:00:00", body);
                Assert.Equal(2, tile.Voilations.Count);
                Assert.Equal("Work And Rest Violations For March (2)", tile.Header);
            }
        }
    }
}

/*
 * Tests the office's overdue certificates tile. The host answers the certificate service with two
 * rows. The tile is refreshed for office OF1, user U1 and a count of three vessels. The test then
 * reads back both the request body it sent and the header it builds from the rows.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 035: the overdue certificates tile of an office.
    /// </summary>
    public class OfficeAnalyticsTests
    {
        [Fact]
        public async Task TheOfficesOverdueCertificatesAreListedUnderACountingHeader()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetTMDBOverdueCertificateDetails", "[{\"CertificateId\":\"C1\",\"VesselId\":\"V1\"},{\"CertificateId\":\"C2\",\"VesselId\":\"V2\"}]");
                // VesselCount 3 goes into the header as it stands, while the certificate count 2
                // comes from the two returned rows, giving "2 Certificate(s) ... on 3 vessel(s)".
                var tile = new CertificateOverdueViewModel(new TechnicalManagerNavigationParameter { OfficeId = "OF1", UserId = "U1", VesselCount = 3 });
                tile.Refresh(null);
                // The test waits until the header is set, then checks the request and the list,
                // which it reads only after the load.
                await ModuleHost.Until(() => tile.Header != null);

                var sent = JObject.Parse(host.BodyOf("GetTMDBOverdueCertificateDetails"));
                Assert.Equal("OF1", (string)sent["OfficeId"]);
                Assert.Equal("U1", (string)sent["UserId"]);
                Assert.Equal(2, tile.CertificateDetailsDataList.Count);
                Assert.Equal("2 Certificate(s) are currently overdue on 3 vessel(s)", tile.Header);
            }
        }
    }
}

/*
 * Loads the overdue certificates tile for one office and user, then checks both the request it
 * sends and the header it builds from the answered rows.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 031: the overdue certificates tile of the technical manager dashboard.
    /// </summary>
    public class TechnicalManagerTests
    {
        [Fact]
        public async Task TheManagersOverdueCertificatesAreListedUnderACountingHeader()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetTMDBOverdueCertificateDetails", "[{\"CertificateId\":\"C1\",\"VesselId\":\"V1\"},{\"CertificateId\":\"C2\",\"VesselId\":\"V2\"},{\"CertificateId\":\"C3\",\"VesselId\":\"V2\"}]");
                var tile = new CertificateOverdueViewModel(new TechnicalManagerNavigationParameter { OfficeId = "OF7", UserId = "U7", VesselCount = 2 });
                tile.Refresh(null);
                // The header is set only when the load finishes, so its presence marks the end of
                // the refresh.
                await ModuleHost.Until(() => tile.Header != null);

                var sent = JObject.Parse(host.BodyOf("GetTMDBOverdueCertificateDetails"));
                Assert.Equal("OF7", (string)sent["OfficeId"]);
                Assert.Equal("U7", (string)sent["UserId"]);
                Assert.Equal(3, tile.CertificateDetailsDataList.Count);
                // Worked: three rows across vessels V1 and V2, with VesselCount 2 on the
                // parameter, give "3 … on 2 vessel(s)"; both sources give 2, so this test cannot
                // tell which one supplies the vessel count.
                Assert.Equal("3 Certificate(s) are currently overdue on 2 vessel(s)", tile.Header);
            }
        }
    }
}

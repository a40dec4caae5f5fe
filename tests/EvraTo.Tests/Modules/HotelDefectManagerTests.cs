using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.HotelDefectManager.ViewModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 019: the hotel defect dashboard of the user's vessels for this month.
    /// </summary>
    public class HotelDefectManagerTests
    {
        [Fact]
        public async Task TheDashboardShowsThisMonthsVesselsWithTheFirstChecked()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHotelDefectDashboardDetail", "[{\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"DueCount\":1,\"OverdueCount\":0},{\"VesselId\":\"V2\",\"VesselName\":\"Borealis\",\"DueCount\":0,\"OverdueCount\":2}]");
                var start = new HotelDefectManagerStartViewModel();
                start.HookContext(new NavigationContext("HotelDefectManager", "HotelDefectManagerStartView"));
                await start.OnNavigatedTo(null);

                var request = JObject.Parse(host.BodyOf("GetHotelDefectDashboardDetail"));
                var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                Assert.Equal(month, (DateTime)request["StartDate"]);
                Assert.Equal(month.AddMonths(1).AddDays(-1), (DateTime)request["EndDate"]);
                Assert.Equal(new[] { "Aurora", "Borealis" }, start.VesselDefectDetails.Select(v => v.Entity.VesselName));
                Assert.Equal(new[] { true, false }, start.VesselDefectDetails.Select(v => v.IsChecked));
                Assert.Equal(2, start.VesselCount);
            }
        }
    }
}

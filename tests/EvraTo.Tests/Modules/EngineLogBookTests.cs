using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ModuleNavigation.EngineLogBook;
using EvraTo.Framework.EngineLogBook.ViewModel.Start;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 004: the engine log book's days of a vessel, opened for a date.
    /// </summary>
    public class EngineLogBookTests
    {
        private static async Task<EngineLogBookSideListViewModel> Open(ModuleHost host, string prerequisites)
        {
            host.Answer("GetEngineLogBookInitiatedDate", prerequisites);
            var start = new EngineLogBookStartViewModel();
            start.HookContext(new NavigationContext("EngineLogBook", "EngineLogBookStartView"));
            await start.OnNavigatedTo(new EngineLogbookNavigationParameter { VesselId = "V1", SelectedDate = new DateTime(2026, 3, 10, 14, 30, 0) });
            var days = (EngineLogBookSideListViewModel)start.SideList;
            await ModuleHost.Until(() => days.Count() == 2 && days.SelectedItem != null || host.Dialogs.Alerts.Any());
            return days;
        }

        [Fact]
        public async Task AVesselsLogBookOpensOnTheChosenDayAndOnlyDaysFromItsStartCanBeOpened()
        {
            using (var host = new ModuleHost())
            {
                var days = await Open(host, "{\"InitiatedDate\":\"2026-03-11T08:00:00\",\"LogBookStatus\":\"Generated\"}");

                Assert.Contains("vesId=V1", host.Requests.First(r => r.PathAndQuery.Contains("GetEngineLogBookInitiatedDate")).PathAndQuery);
                Assert.Equal(new[] { new DateTime(2026, 3, 11), new DateTime(2026, 3, 10) }, days.Select(d => d.Entity.LogDate));
                Assert.Equal(new DateTime(2026, 3, 10), days.SelectedItem.Entity.LogDate);
                Assert.Equal(new[] { true, false }, days.Select(d => d.Entity.IsLogDateSelectable));
                Assert.Empty(host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task AVesselWithoutAGeneratedLogBookIsToldSoAndNoDayCanBeOpened()
        {
            using (var host = new ModuleHost())
            {
                var days = await Open(host, "null");

                Assert.Equal("Logbook has not been generated for this vessel.", host.Dialogs.Alerts.Single());
                await ModuleHost.Until(() => days.Count() == 2);
                Assert.All(days, d => Assert.False(d.Entity.IsLogDateSelectable));
            }
        }
    }
}

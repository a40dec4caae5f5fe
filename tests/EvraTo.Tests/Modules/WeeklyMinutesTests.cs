/*
 * Checks the weekly minutes side list against a ModuleHost that answers the user menu request.
 * Both dates are set before RefreshAsync fills the list. The order of the weeks, each week's
 * previous week and the title are then read from the list itself.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.WeeklyMinutes.ViewModel.Start.WeeklyMinutes;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 026: the side list of weeks (the Mondays of the chosen months, newest first) and its title.
    /// </summary>
    public class WeeklyMinutesTests
    {
        [Fact]
        public async Task TheListHoldsEveryMondayOfTheChosenMonthsEachWithThePreviousWeek()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetUserMenu", "[{\"SMNId\":\"GLAS00000285\",\"MenuName\":\"Handover Notes\"}]");
                var weeks = new WeeklyMinutesSideListViewModel(new NavigationContext("Weekly Minutes or Handover Notes", "Weekly Minutes"));

                // The range covers only part of two months, yet the whole of both is expected.
                // That means every Monday of the later month (25, 18, 11, 4), then every Monday of
                // the earlier one (26, 19, 12, 5), newest first.
                weeks.ToDate = new DateTime(2024, 3, 10);
                weeks.FromDate = new DateTime(2024, 2, 20);
                await weeks.RefreshAsync();

                Assert.Equal(new[] { 25, 18, 11, 4 }.Select(d => new DateTime(2024, 3, d)).Concat(new[] { 26, 19, 12, 5 }.Select(d => new DateTime(2024, 2, d))),
                    weeks.Select(w => w.WeekDate));
                Assert.Equal(new DateTime(2024, 2, 26), weeks.Single(w => w.WeekDate == new DateTime(2024, 3, 4)).PrevWeekDate);
                // The oldest week has no earlier Monday in the list, so its previous week is
                // DateTime.MinValue. For the 4th, the previous week is the 26th of the month
                // before.
                Assert.Equal(DateTime.MinValue, weeks.Last().PrevWeekDate);
                // The title comes from the MenuName in the user menu answer.
                Assert.Equal("Handover Notes", weeks.Title);
            }
        }
    }
}

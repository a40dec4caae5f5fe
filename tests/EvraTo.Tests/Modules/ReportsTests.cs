/*
 * Drives the reports start screen with answered favourites and role folders. It checks the folder
 * list, the items shown for the selected folder, the word search across the tree, and the reload
 * after a favourite is removed. Items follows SelectedFolder and TreeSearchText, so each assertion
 * reads it straight after the setter. Removal is observed through the requests the host records
 * and the alert it shows.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Reports.ViewModel;
using Newtonsoft.Json;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 022: the report tree (favourites first, then the role's folders), its word search, and its reload
    /// after a report is removed from the favourites.
    /// </summary>
    public class ReportsTests
    {
        [Fact]
        public async Task TheTreeOpensOnTheFavouritesAndASearchFindsReportsHoldingEveryWord()
        {
            using (var host = new ModuleHost())
            {
                // Favourites answer one folder with one report. The role answer nests a Sub folder
                // under Technical, giving three more reports for the search to reach.
                host.Answer("GetMyFavouriteReportList", JsonConvert.SerializeObject(new { Description = "My Reports", Reports = new[] { new { ReportName = "Crew list" } } }))
                    .Answer("GetReportsByUserRole", JsonConvert.SerializeObject(new[]
                    {
                        new
                        {
                            Description = "Technical",
                            Reports = new[] { new { ReportName = "Defect list" } },
                            Children = new[] { new { Description = "Sub", Reports = new[] { new { ReportName = "Open defect summary" }, new { ReportName = "Crew summary" } } } }
                        }
                    }));
                var reports = new StartViewModel();

                await reports.OnNavigatedTo(null);
                await ModuleHost.Until(() => reports.Items != null && reports.Items.Any());
                Assert.Equal(new[] { "My Reports", "Technical" }, reports.Folders.Select(f => f.Description));
                Assert.Equal(new[] { "Crew list" }, reports.Items.Select(i => i.Label));

                reports.SelectedFolder = reports.Folders[1];
                // A folder's items list its child folders before its own reports.
                Assert.Equal(new[] { "Sub", "Defect list" }, reports.Items.Select(i => i.Label));

                // Matching ignores case and searches the subfolder too. With "summary, crew" only
                // Crew summary holds both words.
                reports.TreeSearchText = "DEFECT";
                Assert.Equal(new[] { "Defect list", "Open defect summary" }, reports.Items.Select(i => i.Label));
                reports.TreeSearchText = "summary, crew";
                Assert.Equal(new[] { "Crew summary" }, reports.Items.Select(i => i.Label));
                // A text with no letters leaves search mode, and Items falls back to the selected
                // folder's two entries.
                reports.TreeSearchText = "--";
                Assert.False(reports.IsTreeSearch);
                Assert.Equal(2, reports.Items.Count());
            }
        }

        [Fact]
        public async Task AReportRemovedFromAFavouritesSubfolderReloadsTheTree()
        {
            using (var host = new ModuleHost())
            {
                // The favourite sits in a subfolder, and the existence check answers true, so the
                // remove goes ahead.
                host.Answer("GetMyFavouriteReportList", JsonConvert.SerializeObject(new { Description = "My Reports", Children = new[] { new { Description = "Engine", Reports = new[] { new { ReportName = "Crew list", RptId = "R1" } } } } }))
                    .Answer("GetReportsByUserRole", "[]")
                    .Answer("CheckIfReportExistsInMyFavourites", "true")
                    .Answer("RemoveReportFromMyFavouriteList", "true");
                var reports = new StartViewModel();
                await reports.OnNavigatedTo(null);
                await ModuleHost.Until(() => reports.Folders.Any() && !reports.IsBusy);

                reports.Folders[0].Children.Single().Reports.Single().RemoveFromMyReport();
                // A second GetReportsByUserRole request marks the tree's reload after the remove.
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetReportsByUserRole")) == 2);

                Assert.Equal("Info: Report successfully removed from My Reports.", host.Dialogs.Alerts.Single());
                Assert.Equal(2, host.Requests.Count(r => r.PathAndQuery.Contains("GetReportsByUserRole")));
            }
        }
    }
}

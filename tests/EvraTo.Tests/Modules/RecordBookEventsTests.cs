/*
 * Exercises the environmental record book screens by ticking rows and checking how the owning
 * screen reacts. The static Rows helper builds three answered records, dated one to three days
 * after Day and all in one status. Book builds the navigation parameter with approve, reopen or
 * sign-off mode set. Each test registers that answer, navigates, waits for the rows, sets a row's
 * tick, and then asserts on counts, the start date, undone ticks, recorded alerts or the ticks set
 * in response.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// 048's record books act on a row's tick: the row raises its sign-off, approve or reopen callback when the tick
    /// changes, and the record book counts, refuses or extends the ticks; the unique identifier list follows its
    /// rows' ticks in its select-all box.
    /// </summary>
    public class RecordBookEventsTests
    {
        /// <summary>
        /// Fixed base date; row i is dated Day plus i days, so the first row carries
        /// Day.AddDays(1).
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 3, 1);

        /// <summary>
        /// dateName picks the JSON name of the date field, which differs between books, and extra
        /// is appended raw, so it must start with a comma when not empty. For example,
        /// Rows("StartDate", s, "") gives R1 to R3 with StartDate one, two and three days after Day
        /// in the sortable "s" format and StatusId s.
        /// </summary>
        private static string Rows(string dateName, string status, string extra)
        {
            return "[" + string.Join(",", Enumerable.Range(1, 3).Select(i => "{\"RecordId\":\"R" + i + "\",\"" + dateName + "\":\""
                + Day.AddDays(i).ToString("s") + "\",\"StatusId\":\"" + status + "\"" + extra + "}")) + "]";
        }

        /// <summary>
        /// Only the flags passed as true are set; V1 is the menu item identifier the book is
        /// navigated with.
        /// </summary>
        private static EnvironmentalManagementParameter Book(bool approve = false, bool reopen = false, bool signOff = false)
        {
            return new EnvironmentalManagementParameter
            {
                MenuItem = new UserMenuItem { Identifier = "V1" }, IsForApprove = approve, IsForReopen = reopen, IsForSignOff = signOff
            };
        }

        [Fact]
        public async Task TickingTheFirstOpenRowOfORBPartACountsItForApprovalAndALaterRowIsRefused()
        {
            using (var host = new ModuleHost())
            {
                // All three rows are open and show their tick box.
                host.Answer("GetEnvironmentORBPartALogbookReport", Rows("LogbookDate", EnumsHelper.GetKeyValue(EnvironmentalStatus.Open), ",\"IsCheckBoxVisible\":true"));
                var book = new ORBPartAActionsNavigationViewModel();
                book.HookContext(new NavigationContext("EnvironmentalManagement", "ORBPartAActionsNavigationView"));
                await book.OnNavigatedTo(Book(approve: true));
                await ModuleHost.Until(() => book.SignOffEvents?.Count == 3);
                var rows = book.SignOffEvents.ToList();

                // Ticking the first open row counts one for approval, leaves two ready, and takes
                // the start date from that row, Day plus one.
                rows[0].IsApproveSelected = true;
                Assert.Equal(1, book.ApprovalCount);
                Assert.Equal(2, book.ReadyForApproval);
                Assert.Equal(Day.AddDays(1), book.StartDateTime);
                Assert.True(book.ApproveCommand.CanExecute(null));

                // The third row still has the open second row before it, so its tick is undone, an
                // alert is recorded, and the count and start date keep their values.
                rows[2].IsApproveSelected = true;
                Assert.False(rows[2].IsApproveSelected);
                Assert.Contains("Cannot approve this record as the previous one is still open.", host.Dialogs.Alerts);
                Assert.Equal(1, book.ApprovalCount);
                Assert.Equal(Day.AddDays(1), book.StartDateTime);
            }
        }

        [Fact]
        public async Task TickingAnORBPartBRowForReopenTicksTheRowsAfterIt()
        {
            using (var host = new ModuleHost())
            {
                // Rows in Verify status, not deleted, with their tick boxes shown.
                host.Answer("GetEnvironmentORBPartBLogbookReport", Rows("LogbookDate", EnumsHelper.GetKeyValue(EnvironmentalStatus.Verify), ",\"IsCheckBoxVisible\":true,\"DeletedRecord\":false"));
                var book = new ORBPartBActionsNavigationViewModel();
                book.HookContext(new NavigationContext("EnvironmentalManagement", "ORBPartBActionsNavigationView"));
                await book.OnNavigatedTo(Book(reopen: true));
                await ModuleHost.Until(() => book.SignOffEvents?.Count == 3);
                var rows = book.SignOffEvents.ToList();

                // Ticking the middle row for reopen also ticks every row after it but leaves the
                // row before it unticked.
                rows[1].IsReopenSelected = true;
                Assert.Equal(new[] { false, true, true }, rows.Select(x => x.IsReopenSelected));
            }
        }

        [Fact]
        public async Task GarbageSignOffRefusesAGapAndTicksItsHeaderWhenEveryRowIsTicked()
        {
            using (var host = new ModuleHost())
            {
                // Completed rows with no extra fields; this book's date field is StartDate.
                host.Answer("GetEnvironmentGarbageLogbookReport", Rows("StartDate", EnumsHelper.GetKeyValue(EnvironmentalStatus.Completed), ""));
                var book = new GarbageRecordBookActionsNavigationViewModel();
                book.HookContext(new NavigationContext("EnvironmentalManagement", "GarbageRecordBookActionsNavigationView"));
                await book.OnNavigatedTo(Book(signOff: true));
                await ModuleHost.Until(() => book.GarbageEventDataList?.Count == 3);
                var rows = book.GarbageEventDataList.ToList();

                // Ticking the second row while the first is unticked leaves a gap, so the tick is
                // undone and an alert is recorded.
                rows[1].IsEventSelected = true;
                Assert.False(rows[1].IsEventSelected);
                Assert.Contains("Cannot sign off this record as the previous one is still open.", host.Dialogs.Alerts);

                // Ticking in list order passes the gap check each time, and once every row is
                // ticked the header box turns on.
                rows.ForEach(x => x.IsEventSelected = true);
                Assert.True(book.IsSignOffSelected);
            }
        }

        [Fact]
        public async Task TickingEveryBottleToLinkTicksTheListsSelectAll()
        {
            using (var host = new ModuleHost())
            {
                // Two bottles to link are answered for the requested gas type.
                host.Answer("GetUniqueIdentifierSerialNumberDetailToLink", "[{\"SsnId\":\"S1\",\"SerialNumber\":\"B1\"},{\"SsnId\":\"S2\",\"SerialNumber\":\"B2\"}]");
                var link = new LinkUniqueIdentifierNavigationViewModel();
                link.HookContext(new NavigationContext("EnvironmentalManagement", "LinkUniqueIdentifierNavigationView"));
                await link.OnNavigatedTo(new EnvironmentalManagementParameter { MenuItem = new UserMenuItem { Identifier = "V1" }, GasTypeId = "G1" });
                await ModuleHost.Until(() => link.PartList?.Count == 2);

                // With one of the two rows ticked, select-all stays off; the second tick turns it
                // on.
                link.PartList[0].IsSelected = true;
                Assert.False(link.PartList.IsAllSelected);
                link.PartList[1].IsSelected = true;
                Assert.True(link.PartList.IsAllSelected);
            }
        }
    }
}

/*
 * Checks how the paging helper cuts a list into one-based pages of a given size, what totals it
 * reports, and that a null list gives an empty page.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Helpers;
using Xunit;

namespace EvraTo.DataServices.Shared.Tests
{
    public class PagingHelperTests
    {
        [Fact]
        public void PagesCountUpAndPastTheEndStayEmpty()
        {
            var items = Enumerable.Range(1, 25).ToList();

            // Page 3 of size 10 skips (3 - 1) * 10 = 20 items, which leaves the last 5, and 25
            // items over pages of 10 make 3 pages.
            var third = PagingHelper<int>.GetPagedResponse(items, 3, 10);
            Assert.Equal(new List<int> { 21, 22, 23, 24, 25 }, third.Result);
            Assert.Equal(25, third.TotalRecords);
            Assert.Equal(3, third.TotalPages);

            // Page 4 would start at item 31, past all 25 items: the page is empty and the record
            // total still counts every item, but the page count comes back as 0.
            var fourth = PagingHelper<int>.GetPagedResponse(items, 4, 10);
            Assert.Empty(fourth.Result);
            Assert.Equal(25, fourth.TotalRecords);
            Assert.Equal(0, fourth.TotalPages);

            Assert.Empty(PagingHelper<int>.GetPagedResponse(null, 1, 10).Result);
        }
    }
}

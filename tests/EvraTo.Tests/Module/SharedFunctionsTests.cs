/*
 * Drives SharedFunctions.GetTotalItemsByPagedServiceAsync with callbacks that build pages in
 * memory. In the first test, page n holds n*10 and n*10+1, and the page numbers asked for are
 * recorded. With TotalPages 3, the requests go 1, 2, 3 and the items come back in page order. The
 * second test returns null after page 1 and checks that what was already read is kept.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.Model;
using Xunit;

namespace EvraTo.Framework.Common.Module.Tests
{
    public class SharedFunctionsTests
    {
        [Fact]
        public async Task PagedServiceIsReadPageByPageUpToTheLastPageTheServerReports()
        {
            var asked = new List<int>();

            var items = await SharedFunctions.GetTotalItemsByPagedServiceAsync<int>(2, request =>
            {
                asked.Add(request.PageNumber);
                return Task.FromResult(new PagedResponse<List<int>>
                {
                    Result = new List<int> { request.PageNumber * 10, request.PageNumber * 10 + 1 },
                    PageNumber = request.PageNumber,
                    PageSize = request.PageSize,
                    TotalPages = 3,
                    TotalRecords = 6
                });
            });

            // Numbering starts at 1 and ends at the TotalPages the reply reports.
            Assert.Equal(new List<int> { 1, 2, 3 }, asked);
            Assert.Equal(new List<int> { 10, 11, 20, 21, 30, 31 }, items);
        }

        [Fact]
        public async Task PagingStopsAtAMissingPageAndKeepsWhatWasRead()
        {
            var items = await SharedFunctions.GetTotalItemsByPagedServiceAsync<int>(2, request =>
                Task.FromResult(request.PageNumber == 1
                    ? new PagedResponse<List<int>> { Result = new List<int> { 1, 2 }, PageNumber = 1, PageSize = 2, TotalPages = 3 }
                    : null));

            Assert.Equal(new List<int> { 1, 2 }, items);
        }
    }
}

/*
 * Tests two collection base classes through small subclasses. One is a scroll collection over the
 * numbers 1 to 25, served in pages of ten, that logs every page it is asked for. The other is an
 * editable collection that loads "a" and "b" on refresh. The tests check that pages load only on
 * request unless AutoPage is on, and that the added, updated and removed lists are measured from
 * the refreshed state and cancel out when an edit is undone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using Xunit;

namespace EvraTo.Tests.Core
{
    /// <summary>
    /// The paging of the scroll collections and the change tracking of the editable collections.
    /// </summary>
    public class CollectionTests
    {
        private sealed class PagedNumbers : BaseScrollCollection<int>
        {
            private readonly List<int> _all = Enumerable.Range(1, 25).ToList();

            public PagedNumbers() : base(true)
            {
                PageSize = 10;
            }

            public List<int> RequestedPages { get; } = new List<int>();

            /// <summary>
            /// Serves 1-based pages. For example, page 3 skips (3 − 1) × 10 = 20 numbers and takes
            /// the last five, 21 to 25. Each request is logged so the test can see which pages the
            /// base class asked for.
            /// </summary>
            protected override Task<ScrollResult<List<int>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
            {
                RequestedPages.Add(request.PageNumber);
                var page = _all.Skip((request.PageNumber - 1) * request.PageSize).Take(request.PageSize).ToList();
                return Task.FromResult(new ScrollResult<List<int>>(page, 3, _all.Count, request.PageSize, request.PageNumber));
            }
        }

        private sealed class EditableNames : BaseEditableCollection<string>
        {
            public EditableNames() : base(null)
            {
            }

            /// <summary>
            /// Adds through the collection itself, so the test can check that items added during a
            /// refresh count as loaded state rather than as additions.
            /// </summary>
            public override Task RefreshItems(CancellationToken token)
            {
                Add("a");
                Add("b");
                return Task.FromResult<object>(null);
            }
        }

        [Fact]
        public async Task PagesLoadOnDemandUntilTheLastOne()
        {
            var numbers = new PagedNumbers();

            await numbers.RefreshAsync();
            Assert.Equal(10, numbers.Count);
            Assert.Equal(1, numbers.PageNumber);
            Assert.Equal(3, numbers.TotalPages);
            Assert.False(numbers.IsAllPagesLoaded);

            // Three calls after page 1. RequestedPages shows that the third call finds every page
            // loaded and asks for no fourth page.
            await numbers.LoadNextPageAsync();
            await numbers.LoadNextPageAsync();
            await numbers.LoadNextPageAsync();
            Assert.Equal(Enumerable.Range(1, 25), numbers);
            Assert.True(numbers.IsAllPagesLoaded);
            Assert.Equal(new[] { 1, 2, 3 }, numbers.RequestedPages);

            // With AutoPage on, one refresh fetches pages 1 to 3 again. The count stays 25, so the
            // refresh replaced the earlier items instead of appending to them.
            numbers.AutoPage = true;
            await numbers.RefreshAsync();
            Assert.Equal(25, numbers.Count);
            Assert.Equal(new[] { 1, 2, 3, 1, 2, 3 }, numbers.RequestedPages);
        }

        [Fact]
        public async Task EditsAreTrackedFromTheLoadedState()
        {
            var names = new EditableNames();
            await names.RefreshAsync();
            Assert.Empty(names.AddedItems);
            Assert.False(names.IsDirty);

            names.Add("c");
            names.Update("a");
            names.Remove("b");
            Assert.Equal(new[] { "c" }, names.AddedItems);
            Assert.Equal(new[] { "a" }, names.UpdatedItems);
            Assert.Equal(new[] { "b" }, names.RemovedItems);
            Assert.True(names.IsDirty);

            // Undoing edits: removing the added "c" leaves no trace, removing the updated "a"
            // turns it into a removal, and re-adding the removed "b" cancels its removal.
            names.Remove("c");
            names.Remove("a");
            names.Add("b");
            Assert.Empty(names.AddedItems);
            Assert.Empty(names.UpdatedItems);
            Assert.Equal(new[] { "a" }, names.RemovedItems);

            names.ClearIsDirty();
            Assert.Empty(names.RemovedItems);
            Assert.False(names.IsDirty);
        }
    }
}

// Stand-in for Telerik's fixed-document library: a bookmark (outline entry) of a fixed document.
using System.Collections.Generic;

namespace Telerik.Windows.Documents.Fixed.Model.Navigation
{
    public class BookmarkItem
    {
        public BookmarkItem(string title, int? pageIndex)
        {
            Title = title ?? string.Empty;
            PageIndex = pageIndex;
        }

        public string Title { get; }

        /// <summary>The zero-based page the bookmark points to, when it points to one.</summary>
        public int? PageIndex { get; }

        public IList<BookmarkItem> Children { get; } = new List<BookmarkItem>();
    }
}

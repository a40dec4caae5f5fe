// Stand-in for Telerik's fixed-document library: a fixed (PDF) document: pages, bookmarks, page mode.
using System.Collections.Generic;
using Telerik.Windows.Documents.Fixed.Model.Common;
using Telerik.Windows.Documents.Fixed.Model.Navigation;

namespace Telerik.Windows.Documents.Fixed.Model
{
    public class RadFixedDocument
    {
        /// <summary>The top-level bookmarks in document order.</summary>
        public IList<BookmarkItem> Bookmarks { get; } = new List<BookmarkItem>();

        public PageMode PageMode { get; set; }

        /// <summary>Page sizes in points, in page order.</summary>
        internal IList<PageSize> Pages { get; } = new List<PageSize>();

        internal struct PageSize
        {
            public PageSize(double width, double height)
            {
                Width = width;
                Height = height;
            }

            public double Width { get; }

            public double Height { get; }
        }
    }
}

// Stand-in for Spire.PDF's page collection: the pages of a document by 0-based index; adding appends a blank page.
using System;
using System.Collections.Generic;
using PdfSharp.Pdf;

namespace Spire.Pdf
{
    /// <summary>
    /// Unlike Spire.PDF's page collection, this stub cannot be walked with foreach and has no
    /// RemoveAt, so pages can only be read by index or appended.
    /// </summary>
    public class PdfPageCollection
    {
        private readonly PdfDocument _owner;
        private readonly Dictionary<PdfPage, PdfPageBase> _pages = new Dictionary<PdfPage, PdfPageBase>();

        internal PdfPageCollection(PdfDocument owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _owner.Document.PageCount; }
        }

        public PdfPageBase this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                {
                    throw new ArgumentOutOfRangeException(nameof(index), "The document has " + Count + " page(s).");
                }

                return Wrap(_owner.Document.Pages[index]);
            }
        }

        public PdfPageBase Add()
        {
            return Wrap(_owner.Document.AddPage());
        }

        internal PdfPageBase Wrap(PdfPage page)
        {
            PdfPageBase wrapped;
            if (!_pages.TryGetValue(page, out wrapped))
            {
                wrapped = new PdfPageBase(_owner, page, _owner.Sections.Current);
                _pages.Add(page, wrapped);
            }

            return wrapped;
        }

        internal int IndexOf(PdfPageBase page)
        {
            PdfPages pages = _owner.Document.Pages;
            for (int i = 0; i < pages.Count; i++)
            {
                if (ReferenceEquals(pages[i], page.Page))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}

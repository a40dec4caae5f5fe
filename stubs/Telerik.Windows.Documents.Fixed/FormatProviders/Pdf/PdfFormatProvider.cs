// Stand-in for Telerik's fixed-document library: reads a PDF's pages, page mode and bookmarks with PDFsharp.
using System;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Import;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Common;
using Telerik.Windows.Documents.Fixed.Model.Navigation;

namespace Telerik.Windows.Documents.Fixed.FormatProviders.Pdf
{
    public class PdfFormatProvider
    {
        /// <summary>
        /// These settings are never read here: the input is always copied and read whole, while
        /// Telerik's provider with ReadingMode.OnDemand reads pages lazily from the stream.
        /// </summary>
        public PdfImportSettings ImportSettings { get; set; } = new PdfImportSettings();

        /// <summary>Reads the whole document at once (the reading mode only matters to a renderer); the stream may be closed afterwards.</summary>
        public RadFixedDocument Import(Stream input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            using (var copy = new MemoryStream())
            {
                input.CopyTo(copy);
                copy.Position = 0;
                using (var pdf = PdfReader.Open(copy, PdfDocumentOpenMode.Import))
                {
                    return ToFixedDocument(pdf);
                }
            }
        }

        private static RadFixedDocument ToFixedDocument(PdfDocument pdf)
        {
            var document = new RadFixedDocument();
            // Only each page's size is kept; Telerik's provider also imports page content such as
            // text and images.
            foreach (var page in pdf.Pages)
            {
                document.Pages.Add(new RadFixedDocument.PageSize(page.Width.Point, page.Height.Point));
            }

            document.PageMode = ToPageMode(pdf.PageMode);
            foreach (var outline in pdf.Outlines)
            {
                document.Bookmarks.Add(ToBookmark(pdf, outline));
            }

            return document;
        }

        private static BookmarkItem ToBookmark(PdfDocument pdf, PdfOutline outline)
        {
            int? pageIndex = null;
            var page = outline.DestinationPage;
            if (page != null)
            {
                for (var i = 0; i < pdf.PageCount; i++)
                {
                    if (ReferenceEquals(pdf.Pages[i], page))
                    {
                        pageIndex = i;
                        break;
                    }
                }
            }

            var item = new BookmarkItem(outline.Title, pageIndex);
            foreach (var child in outline.Outlines)
            {
                item.Children.Add(ToBookmark(pdf, child));
            }

            return item;
        }

        private static PageMode ToPageMode(PdfSharp.Pdf.PdfPageMode mode)
        {
            switch (mode)
            {
                case PdfSharp.Pdf.PdfPageMode.UseOutlines:
                    return PageMode.UseOutlines;
                case PdfSharp.Pdf.PdfPageMode.UseThumbs:
                    return PageMode.UseThumbs;
                case PdfSharp.Pdf.PdfPageMode.FullScreen:
                    return PageMode.FullScreen;
                case PdfSharp.Pdf.PdfPageMode.UseOC:
                    return PageMode.UseOC;
                case PdfSharp.Pdf.PdfPageMode.UseAttachments:
                    return PageMode.UseAttachments;
                default:
                    return PageMode.UseNone;
            }
        }
    }
}

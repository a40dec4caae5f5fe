// Stand-in for Telerik's fixed-document library: a PDF document source read from a file URI or path.
using System;
using System.IO;

namespace Telerik.Windows.Documents.Fixed
{
    public class PdfDocumentSource : FixedDocumentStreamSource
    {
        public PdfDocumentSource(Uri uri)
            : base(() => File.OpenRead(ToPath(uri)), true)
        {
            Uri = uri ?? throw new ArgumentNullException(nameof(uri));
        }

        public Uri Uri { get; }

        private static string ToPath(Uri uri)
        {
            return uri.IsAbsoluteUri ? uri.LocalPath : Path.GetFullPath(uri.OriginalString);
        }
    }
}

// Stand-in for Telerik's fixed-document library: settings for reading a PDF.
namespace Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Import
{
    public class PdfImportSettings
    {
        public ReadingMode ReadingMode { get; set; }

        /// <summary>Read from a copy of the stream, so the caller may close the stream after Import.</summary>
        public bool CopyStream { get; set; }

        public bool UseOldRendering { get; set; }
    }
}

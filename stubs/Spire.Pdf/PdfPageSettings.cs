// Stand-in for Spire.PDF's page settings of a section: the margins of its pages.
using Spire.Pdf.Graphics;

namespace Spire.Pdf
{
    public class PdfPageSettings
    {
        public PdfMargins Margins { get; set; } = new PdfMargins(0);
    }
}

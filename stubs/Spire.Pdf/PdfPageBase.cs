// Stand-in for Spire.PDF's PdfPageBase: one page of a document, with its section and a canvas to draw on.
using PdfSharp.Pdf;
using Spire.Pdf.Graphics;

namespace Spire.Pdf
{
    public class PdfPageBase
    {
        internal PdfPageBase(PdfDocument owner, PdfPage page, PdfSection section)
        {
            Owner = owner;
            Page = page;
            Section = section;
            Canvas = new PdfCanvas(this);
        }

        public PdfSection Section { get; }

        public PdfCanvas Canvas { get; }

        internal PdfDocument Owner { get; }

        internal PdfPage Page { get; }
    }
}

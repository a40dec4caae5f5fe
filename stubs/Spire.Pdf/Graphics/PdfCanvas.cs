// Stand-in for Spire.PDF's page canvas: the area inside the section's margins, drawn on through PDFsharp.
using System.Drawing;
using PdfSharp.Drawing;

namespace Spire.Pdf.Graphics
{
    public class PdfCanvas
    {
        private readonly PdfPageBase _page;

        internal PdfCanvas(PdfPageBase page)
        {
            _page = page;
        }

        /// <summary>The page's size in points less the section's margins.</summary>
        public SizeF ClientSize
        {
            get
            {
                PdfMargins margins = Margins;
                return new SizeF(
                    (float)_page.Page.Width.Point - margins.Left - margins.Right,
                    (float)_page.Page.Height.Point - margins.Top - margins.Bottom);
            }
        }

        /// <summary>Draws the image with its top left at (x, y) of the client area, scaled to the given size in points.</summary>
        public void DrawImage(PdfImage image, float x, float y, float width, float height)
        {
            PdfMargins margins = Margins;
            using (XGraphics graphics = XGraphics.FromPdfPage(_page.Page))
            {
                graphics.DrawImage(image.Image, x + margins.Left, y + margins.Top, width, height);
            }
        }

        private PdfMargins Margins
        {
            get { return _page.Section.PageSettings.Margins ?? new PdfMargins(0); }
        }
    }
}

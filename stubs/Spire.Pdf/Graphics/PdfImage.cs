// Stand-in for Spire.PDF's PdfImage: an image file to draw on a page, loaded through PDFsharp.
using System.Drawing;
using PdfSharp.Drawing;

namespace Spire.Pdf.Graphics
{
    public class PdfImage
    {
        private PdfImage(XImage image)
        {
            Image = image;
        }

        /// <summary>The image's size in points.</summary>
        public SizeF PhysicalDimension
        {
            get { return new SizeF((float)Image.PointWidth, (float)Image.PointHeight); }
        }

        internal XImage Image { get; }

        public static PdfImage FromFile(string fileName)
        {
            return new PdfImage(XImage.FromFile(fileName));
        }
    }
}

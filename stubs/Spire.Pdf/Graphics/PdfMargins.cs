// Stand-in for Spire.PDF's PdfMargins: page margins in points.
namespace Spire.Pdf.Graphics
{
    public class PdfMargins
    {
        public PdfMargins(float margin)
        {
            Left = margin;
            Top = margin;
            Right = margin;
            Bottom = margin;
        }

        /// <summary>
        /// Read-only and internal in this stub, whereas Spire.PDF's margin sides are public and can
        /// be set.
        /// </summary>
        internal float Left { get; }

        internal float Top { get; }

        internal float Right { get; }

        internal float Bottom { get; }
    }
}

// Stand-in for Spire.PDF's PdfSection: a group of pages sharing page settings.
namespace Spire.Pdf
{
    public class PdfSection
    {
        internal PdfSection()
        {
        }

        public PdfPageSettings PageSettings { get; } = new PdfPageSettings();
    }
}

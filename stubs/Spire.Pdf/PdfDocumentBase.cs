// Stand-in for Spire.PDF's PdfDocumentBase: a PDF document that can be saved and closed, held as a PDFsharp document.
using System;

namespace Spire.Pdf
{
    public abstract class PdfDocumentBase : IDisposable
    {
        internal PdfDocumentBase(PdfSharp.Pdf.PdfDocument document)
        {
            Document = document;
        }

        internal PdfSharp.Pdf.PdfDocument Document { get; set; }

        public void Save(string fileName)
        {
            Document.Save(fileName);
        }

        public void Save(string fileName, FileFormat fileFormat)
        {
            Document.Save(fileName);
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            Document?.Dispose();
            Document = null;
        }
    }
}

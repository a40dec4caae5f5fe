// Stand-in for Patagames' PdfDocument: a loaded PDF with its form; opening and saving hand on to PDFsharp.
using System;
using System.IO;
using Patagames.Pdf.Enums;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Patagames.Pdf.Net
{
    public class PdfDocument : IDisposable
    {
        private readonly PdfSharp.Pdf.PdfDocument _document;

        private PdfDocument(PdfSharp.Pdf.PdfDocument document, PdfForms forms)
        {
            _document = document;
            if (forms != null)
            {
                forms.Attach(document);
                FormFill = forms;
            }
        }

        public PdfForms FormFill { get; }

        public static PdfDocument Load(byte[] content, PdfForms forms)
        {
            if (content == null)
            {
                throw new ArgumentNullException(nameof(content));
            }

            using (var stream = new MemoryStream(content))
            {
                return Load(stream, forms);
            }
        }

        public static PdfDocument Load(string path, PdfForms forms)
        {
            using (var stream = File.OpenRead(path))
            {
                return Load(stream, forms);
            }
        }

        private static PdfDocument Load(Stream stream, PdfForms forms)
        {
            PdfSharp.Pdf.PdfDocument document = PdfReader.Open(stream, PdfDocumentOpenMode.Modify);
            // Values are stored without drawing the fields, so the form asks viewers to draw them.
            PdfDictionary form = PdfInteractiveForms.Resolve(document.Internals.Catalog.Elements["/AcroForm"]) as PdfDictionary;
            if (form != null)
            {
                form.Elements["/NeedAppearances"] = new PdfBoolean(true);
            }

            return new PdfDocument(document, forms);
        }

        /// <summary>Writes the whole document; PDFsharp writes no incremental updates, and the version argument is not used.</summary>
        public void Save(Stream stream, SaveFlags flags, int version)
        {
            _document.Save(stream, false);
        }

        public void Save(string path, SaveFlags flags, int version)
        {
            _document.Save(path);
        }

        public void Dispose()
        {
            _document.Dispose();
        }
    }
}

// Stand-in for Spire.PDF's PdfDocument: load, page list, sections, merge, split, page copy, encryption and save over PDFsharp; rendering pages to images is not available.
using System;
using System.Drawing;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Spire.Pdf.Security;

namespace Spire.Pdf
{
    public class PdfDocument : PdfDocumentBase
    {
        private byte[] _content;
        private string _password;
        private PdfPageCollection _pages;

        public PdfDocument()
            : base(new PdfSharp.Pdf.PdfDocument())
        {
            Reset();
        }

        public PdfDocument(string fileName)
            : this(fileName, null)
        {
        }

        public PdfDocument(string fileName, string password)
            : base(null)
        {
            Open(fileName, password);
        }

        private PdfDocument(PdfSharp.Pdf.PdfDocument document)
            : base(document)
        {
            Reset();
        }

        public PdfPageCollection Pages
        {
            get { return _pages; }
        }

        public PdfSectionCollection Sections { get; private set; }

        public PdfSecurity Security { get; private set; }

        /// <summary>Joins the pages of the given files, in order, into a new document.</summary>
        public static PdfDocumentBase MergeFiles(string[] inputFiles)
        {
            if (inputFiles == null)
            {
                throw new ArgumentNullException(nameof(inputFiles));
            }

            var merged = new PdfSharp.Pdf.PdfDocument();
            foreach (string inputFile in inputFiles)
            {
                using (PdfSharp.Pdf.PdfDocument source = PdfReader.Open(inputFile, PdfDocumentOpenMode.Import))
                {
                    for (int i = 0; i < source.PageCount; i++)
                    {
                        merged.AddPage(source.Pages[i]);
                    }
                }
            }

            return new PdfDocument(merged);
        }

        public void LoadFromFile(string fileName)
        {
            Open(fileName, null);
        }

        public void SaveToFile(string fileName)
        {
            Save(fileName);
        }

        /// <summary>Appends a copy of a page of another document and returns the copy.</summary>
        public PdfPageBase InsertPage(PdfDocument document, PdfPageBase page)
        {
            int index = document.Pages.IndexOf(page);
            if (index < 0)
            {
                throw new ArgumentException("The page does not belong to the given document.", nameof(page));
            }

            using (PdfSharp.Pdf.PdfDocument source = document.OpenForImport())
            {
                return Pages.Wrap(Document.AddPage(source.Pages[index]));
            }
        }

        /// <summary>Writes each page to its own file, named by formatting <paramref name="destFilePattern"/> with the page number counted from <paramref name="startNumber"/>.</summary>
        public void Split(string destFilePattern, int startNumber)
        {
            using (PdfSharp.Pdf.PdfDocument source = OpenForImport())
            {
                for (int i = 0; i < source.PageCount; i++)
                {
                    using (var single = new PdfSharp.Pdf.PdfDocument())
                    {
                        single.AddPage(source.Pages[i]);
                        single.Save(string.Format(destFilePattern, i + startNumber));
                    }
                }
            }
        }

        /// <summary>There is no PDF renderer here, so a page cannot be turned into an image.</summary>
        public Image SaveAsImage(int pageIndex)
        {
            throw new NotSupportedException("Rendering PDF pages to images is not available in this build.");
        }

        private void Open(string fileName, string password)
        {
            byte[] content = File.ReadAllBytes(fileName);
            PdfSharp.Pdf.PdfDocument document;
            try
            {
                document = Read(content, password, PdfDocumentOpenMode.Modify);
            }
            catch (PdfReaderException)
            {
                // PDFsharp changes a protected document only when given its owner password; with the user password
                // alone its pages are copied into a new, unprotected document instead.
                document = new PdfSharp.Pdf.PdfDocument();
                using (PdfSharp.Pdf.PdfDocument source = Read(content, password, PdfDocumentOpenMode.Import))
                {
                    for (int i = 0; i < source.PageCount; i++)
                    {
                        document.AddPage(source.Pages[i]);
                    }
                }
            }

            Document?.Dispose();
            Document = document;
            _content = content;
            _password = password;
            Reset();
        }

        private void Reset()
        {
            Sections = new PdfSectionCollection();
            Security = new PdfSecurity(this);
            _pages = new PdfPageCollection(this);
        }

        private PdfSharp.Pdf.PdfDocument OpenForImport()
        {
            byte[] content = _content;
            if (content == null)
            {
                using (var saved = new MemoryStream())
                {
                    Document.Save(saved, false);
                    content = saved.ToArray();
                }
            }

            return Read(content, _password, PdfDocumentOpenMode.Import);
        }

        private static PdfSharp.Pdf.PdfDocument Read(byte[] content, string password, PdfDocumentOpenMode openMode)
        {
            var stream = new MemoryStream(content, false);
            return password == null
                ? PdfReader.Open(stream, openMode)
                : PdfReader.Open(stream, password, openMode);
        }
    }
}

// Stand-in for Telerik's HTML format provider: HTML in and out of a flow document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public class HtmlFormatProvider : ITextBasedDocumentFormatProvider
    {
        public string Name => "Html";

        public IEnumerable<string> SupportedExtensions => new[] { ".html", ".htm" };

        public bool CanImport => true;

        public bool CanExport => true;

        /// <summary>
        /// HTML import here keeps only paragraphs, list kinds and character formats, while
        /// Telerik's provider also imports tables and images.
        /// </summary>
        public RadDocument Import(string input)
        {
            return HtmlReader.Read(input);
        }

        public RadDocument Import(Stream input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            using (var reader = new StreamReader(input, Encoding.UTF8, true, 4096, true))
            {
                return Import(reader.ReadToEnd());
            }
        }

        public string Export(RadDocument document)
        {
            return HtmlWriter.Write(document);
        }

        public void Export(RadDocument document, Stream output)
        {
            if (output == null)
            {
                throw new ArgumentNullException(nameof(output));
            }

            var bytes = Encoding.UTF8.GetBytes(Export(document));
            output.Write(bytes, 0, bytes.Length);
        }
    }
}

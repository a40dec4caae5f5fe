// Stand-in for Telerik's flow-document library: plain text in and out of a flow document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Txt
{
    public class TxtFormatProvider : ITextBasedDocumentFormatProvider
    {
        public string Name => "Txt";

        public IEnumerable<string> SupportedExtensions => new[] { ".txt" };

        public bool CanImport => true;

        public bool CanExport => true;

        public RadDocument Import(string input)
        {
            return RadDocument.FromPlainText(input);
        }

        /// <summary>Reads the stream's text (UTF-8 unless it has a byte-order mark) from its current position.</summary>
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
            return document == null ? string.Empty : document.GetPlainText();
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

// Stand-in for Telerik's fixed-document library: a source a PDF viewer loads its document from.
using System;
using System.IO;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
using Telerik.Windows.Documents.Fixed.Model;

namespace Telerik.Windows.Documents.Fixed
{
    public class FixedDocumentStreamSource
    {
        private readonly Func<Stream> _openStream;
        private readonly bool _ownsStream;

        /// <summary>Reads from the caller's stream, which the caller keeps and closes.</summary>
        public FixedDocumentStreamSource(Stream stream)
            : this(() => stream, false)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }
        }

        /// <summary>Opens a stream on each load; an owned stream is closed after reading.</summary>
        protected FixedDocumentStreamSource(Func<Stream> openStream, bool ownsStream)
        {
            _openStream = openStream;
            _ownsStream = ownsStream;
        }

        /// <summary>Reads the document from the source.</summary>
        public RadFixedDocument LoadDocument()
        {
            var stream = _openStream();
            try
            {
                return new PdfFormatProvider().Import(stream);
            }
            finally
            {
                if (_ownsStream)
                {
                    stream.Dispose();
                }
            }
        }
    }
}

// Stand-in for Telerik's spreadsheet document library: image data with its file extension.
using System;
using System.IO;

namespace Telerik.Windows.Documents.Media
{
    public class ImageSource
    {
        /// <summary>Copies the stream's bytes, so the stream may be closed afterwards.</summary>
        public ImageSource(Stream stream, string extension)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                Data = copy.ToArray();
            }

            Extension = extension;
        }

        public byte[] Data { get; }

        public string Extension { get; }
    }
}

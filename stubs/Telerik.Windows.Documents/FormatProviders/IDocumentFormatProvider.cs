// Stand-in for Telerik's flow-document library: a reader/writer of a flow-document file format.
using System.Collections.Generic;
using System.IO;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders
{
    public interface IDocumentFormatProvider
    {
        string Name { get; }

        IEnumerable<string> SupportedExtensions { get; }

        bool CanImport { get; }

        bool CanExport { get; }

        RadDocument Import(Stream input);

        void Export(RadDocument document, Stream output);
    }
}

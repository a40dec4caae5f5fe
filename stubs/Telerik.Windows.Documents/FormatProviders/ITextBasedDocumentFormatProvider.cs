// Stand-in for Telerik's flow-document library: a flow-document format held in a string.
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders
{
    public interface ITextBasedDocumentFormatProvider : IDocumentFormatProvider
    {
        RadDocument Import(string input);

        string Export(RadDocument document);
    }
}

// Stand-in for Telerik's flow-document library: the list kind of a paragraph (internal model).
namespace Telerik.Windows.Documents.Model
{
    internal enum DocumentListType
    {
        None,
        Bulleted,
        Numbered
    }
}

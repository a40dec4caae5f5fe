// Stand-in for Telerik's flow-document library: how a rich text box lays out its document.
namespace Telerik.Windows.Documents.Model
{
    public enum DocumentLayoutMode
    {
        Flow,
        Paged
    }
}

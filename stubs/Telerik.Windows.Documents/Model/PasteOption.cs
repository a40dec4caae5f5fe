// Stand-in for Telerik's flow-document library: how pasted content is taken in.
namespace Telerik.Windows.Documents.Model
{
    public enum PasteOption
    {
        Default,
        None
    }
}

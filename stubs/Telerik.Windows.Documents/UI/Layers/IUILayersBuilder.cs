// Stand-in for Telerik's flow-document library: builds the decoration layers of a rich text box.
namespace Telerik.Windows.Documents.UI.Layers
{
    public interface IUILayersBuilder
    {
    }
}

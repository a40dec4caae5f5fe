// Stand-in for Telerik's flow-document library: the default decoration layers of a rich text box (the stand-in draws none of its own).
namespace Telerik.Windows.Documents.UI.Layers
{
    public class UILayersBuilder : IUILayersBuilder
    {
    }
}

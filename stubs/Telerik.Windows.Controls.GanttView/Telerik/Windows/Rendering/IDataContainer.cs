// Stand-in for Telerik UI for WPF's IDataContainer: a visual that shows a time line item.

namespace Telerik.Windows.Rendering
{
    public interface IDataContainer
    {
        object DataItem { get; set; }
    }
}

// Stand-in for Telerik UI for WPF's RowHighlightContainer: the highlight of a Gantt row.
using System.Windows.Controls;

namespace Telerik.Windows.Rendering
{
    public class RowHighlightContainer : Control
    {
    }
}

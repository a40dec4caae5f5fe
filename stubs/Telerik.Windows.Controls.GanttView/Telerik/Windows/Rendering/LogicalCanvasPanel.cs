// Stand-in for Telerik UI for WPF's LogicalCanvasPanel: the panel the Gantt view draws its time line items on.
using System.Windows.Controls;

namespace Telerik.Windows.Rendering
{
    public class LogicalCanvasPanel : Canvas
    {
    }
}

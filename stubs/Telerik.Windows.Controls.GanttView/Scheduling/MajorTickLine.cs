// Stand-in for Telerik UI for WPF's MajorTickLine: the line of major ticks of a time ruler.

namespace Telerik.Windows.Controls.Scheduling
{
    public class MajorTickLine : TimeRulerLine
    {
    }
}

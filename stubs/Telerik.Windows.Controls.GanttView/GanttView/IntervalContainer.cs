// Stand-in for Telerik UI for WPF's IntervalContainer: the visual of an interval line.
using System.Windows.Controls;
using Telerik.Windows.Rendering;

namespace Telerik.Windows.Controls.GanttView
{
    public class IntervalContainer : Control, IDataContainer
    {
        public object DataItem { get; set; }
    }
}

// Stand-in for Telerik UI for WPF's ColumnDefinition: a column of a Gantt view's grid part.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GanttView
{
    public class ColumnDefinition
    {
        public object Header { get; set; }
    }
}

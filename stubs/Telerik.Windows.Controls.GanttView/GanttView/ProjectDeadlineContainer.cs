// Stand-in for Telerik UI for WPF's ProjectDeadlineContainer: the visual of the project deadline.
using System.Windows.Controls;
using Telerik.Windows.Rendering;

namespace Telerik.Windows.Controls.GanttView
{
    public class ProjectDeadlineContainer : Control, IDataContainer
    {
        public object DataItem { get; set; }
    }
}

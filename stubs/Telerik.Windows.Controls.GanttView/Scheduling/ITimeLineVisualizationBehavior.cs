// Stand-in for Telerik UI for WPF's ITimeLineVisualizationBehavior: the behaviour that lays out a Gantt view's time line bars.
namespace Telerik.Windows.Controls.Scheduling
{
    public interface ITimeLineVisualizationBehavior
    {
    }
}

// Stand-in for Telerik UI for WPF's TimeRulerLine: a line of a Gantt view's time ruler.
using System.Collections.Generic;

namespace Telerik.Windows.Controls.Scheduling
{
    public abstract class TimeRulerLine
    {
        public IList<object> Intervals { get; } = new List<object>();
    }
}

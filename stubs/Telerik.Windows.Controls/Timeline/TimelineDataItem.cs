// Stand-in for Telerik UI for WPF's TimelineDataItem: an item shown by a timeline.

namespace Telerik.Windows.Controls.Timeline
{
    public class TimelineDataItem
    {
        public object DataItem { get; set; }
    }
}

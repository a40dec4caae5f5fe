// Stand-in for Telerik UI for WPF's DefaultTimeLineContainerSelector: picks the visual for a time line item.
using Telerik.Windows.Rendering;

namespace Telerik.Windows.Controls.GanttView
{
    public class DefaultTimeLineContainerSelector
    {
        private static readonly ContainerTypeIdentifier EventContainerType = ContainerTypeIdentifier.FromType<BorderContainer>();

        public virtual ContainerTypeIdentifier GetContainerType(object item)
        {
            return EventContainerType;
        }
    }
}

// Stand-in for Telerik UI for WPF's DefaultTimeRulerContainerSelector: picks the visual for a time ruler item.
using System.Windows.Controls;
using Telerik.Windows.Rendering;

namespace Telerik.Windows.Controls.GanttView
{
    public class DefaultTimeRulerContainerSelector
    {
        private static readonly ContainerTypeIdentifier TickContainerType = ContainerTypeIdentifier.FromType<Border>();

        public virtual ContainerTypeIdentifier GetContainerType(object item)
        {
            return TickContainerType;
        }
    }
}

// Stand-in for Telerik UI for WPF's RadRibbonTab: a ribbon tab holding ribbon groups side by side.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadRibbonTab : HeaderedItemsControl
    {
        public RadRibbonTab()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            ItemsPanel = new ItemsPanelTemplate(panel);
        }
    }
}

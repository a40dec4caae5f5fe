// Stand-in for Telerik UI for WPF's ControlPanelItem: an item of a grid's control panel.

namespace Telerik.Windows.Controls.GridView
{
    [System.Windows.Markup.ContentProperty(nameof(Content))]
    public class ControlPanelItem
    {
        public object Content { get; set; }
    }
}

// Stand-in for Telerik UI for WPF's RadTreeViewItemPreparedEventArgs: a tree item that has been prepared for its data.
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class RadTreeViewItemPreparedEventArgs : RadRoutedEventArgs
    {
        public RadTreeViewItemPreparedEventArgs(RoutedEvent routedEvent, RadTreeViewItem preparedItem)
            : base(routedEvent, preparedItem)
        {
            PreparedItem = preparedItem;
        }

        public RadTreeViewItem PreparedItem { get; }
    }
}

/*
 * Code-behind for a user control that selects each tree view item raising a load-on-demand event.
 */
using System.Windows.Controls;
using Telerik.Windows;

namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
    /// <summary>
    /// Interaction logic for LinkWorkOrdersHistoryDialogView.xaml
    /// </summary>
    public partial class LinkWorkOrdersHistoryDialogView : UserControl
    {
        #region "Event Handlers"

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The "as" cast yields null when the event comes from anything other than a
            // RadTreeViewItem, and such events are then ignored.
            var item = eventArgs.OriginalSource as Telerik.Windows.Controls.RadTreeViewItem;
            if (item != null)
            {
                item.IsSelected = true;
            }
        }

        #endregion
    }
}

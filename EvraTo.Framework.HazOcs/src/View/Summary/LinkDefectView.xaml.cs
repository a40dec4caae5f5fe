/*
 * Code-behind for a user control whose tree-view handler selects the RadTreeViewItem that raised
 * the event.
 */
using Telerik.Windows;
using Telerik.Windows.Controls;
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Summary
{
    /// <summary>
    /// Interaction logic for LinkDefectView.xaml
    /// </summary>
    public partial class LinkDefectView : UserControl
    {
        public LinkDefectView()
        {
            InitializeComponent();
        }

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The as-cast yields null when the event came from some other element, and such events
            // are then ignored.
            RadTreeViewItem treeViewItem = eventArgs.OriginalSource as RadTreeViewItem;
            if (treeViewItem != null)
            {
                treeViewItem.IsSelected = true;
            }
        }
    }
}

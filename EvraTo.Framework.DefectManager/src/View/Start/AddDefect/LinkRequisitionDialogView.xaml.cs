/*
 * Code-behind for a WPF user control that selects each Telerik tree item as soon as it asks to
 * load its children on demand.
 */
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for LinkRequisitionDialogView.xaml
    /// </summary>
    public partial class LinkRequisitionDialogView : UserControl
    {
        public LinkRequisitionDialogView()
        {
            InitializeComponent();
        }

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            RadTreeViewItem container = eventArgs.OriginalSource as RadTreeViewItem;
            // A source that is not a tree item casts to null and changes nothing.
            if (container != null)
            {
                container.IsSelected = true;
            }
        }
    }
}

/*
 * Code-behind for a WPF user control that handles one Telerik tree view event: when a node loads
 * its children on demand, that node is selected.
 */
using System.Windows.Controls;
using System.Windows;


using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob
{
    /// <summary>
    /// SystemAreaTreeDialogView.xaml の相互作用ロジック
    /// </summary>
    public partial class SystemAreaTreeDialogView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Primary constructor
        /// </summary>
        public SystemAreaTreeDialogView()
        {
            InitializeComponent();
        }

        #endregion Constructors

        /// <summary>
        /// Runs when a tree node requests its children; the node comes from the event's original
        /// source.
        /// </summary>
        private void TreeView_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs eventArgs)
        {
            var item = eventArgs.OriginalSource as RadTreeViewItem;
            // Makes the node being loaded the tree's current selection.
            item.IsSelected = true;
        }
    }
}

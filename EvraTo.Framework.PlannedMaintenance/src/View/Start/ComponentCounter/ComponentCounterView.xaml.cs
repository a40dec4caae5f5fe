/*
 * Code-behind for a WPF user control that loads its XAML layout and has one Telerik tree-view
 * handler. When a tree item loads its children on demand, the handler selects that item.
 */
using System.Windows;
using System.Windows.Controls;

using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Module;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter
{
    /// <summary>
    /// Interaction logic for ComponentCounterView.xaml
    /// </summary>
    public partial class ComponentCounterView :  UserControl
    {
        #region Constructor
        /// <summary>
        /// Component Counter View class
        /// </summary>
        public ComponentCounterView()
        {
            InitializeComponent();
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// Marks the item that raised load-on-demand as selected, so expanding a node in the vessel
        /// filter tree also selects it.
        /// </summary>
        private void TreeViewVesselFilter_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            RadTreeViewItem treeView = eventArgs.OriginalSource as RadTreeViewItem;
            treeView.IsSelected = true;
        }
        #endregion
    }
}

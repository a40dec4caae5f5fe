/*
 * Code-behind for a wizard-step control defined in XAML, using Telerik controls. Its one piece of
 * logic runs when a tree view item requests its children on demand and marks that item as
 * selected.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    /// <summary>
    /// Interaction logic for LubeOilSupplyOrdersWizardStepView.xaml
    /// </summary>
    public partial class LubeOilSupplyOrdersWizardStepView : UserControl
    {
        public LubeOilSupplyOrdersWizardStepView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Receives the Telerik routed load-on-demand event.
        /// </summary>
        private void TreeView_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs eventArgs)
        {
            var treeViewItem = eventArgs.OriginalSource as RadTreeViewItem;
            // Makes the node whose children are being loaded the current selection.
            treeViewItem.IsSelected = true;
        }
    }
}

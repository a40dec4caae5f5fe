using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddConsumablesOrderLinesWizardStepView.xaml
    /// </summary>
    public partial class AddConsumablesOrderLinesWizardStepView
    {
        #region Constructor

        /// <summary>
        /// Initialize the Instance(s) of AddConsumablesOrderLinesWizardStepView.
        /// </summary>
        public AddConsumablesOrderLinesWizardStepView()
        {
            InitializeComponent();
        }
        #endregion

        #region Events

        /// <summary>
        /// Selecting LoadonDemand TreeViewItem and loading corresponding components
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void TreeViewSection_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // OriginalSource is the tree item whose children are being requested; the cast yields
            // null for any other source, which would throw below.
            RadTreeViewItem treeViewItem = eventArgs.OriginalSource as RadTreeViewItem;
            // Selecting the expanding item lets the selection logic load that node's components,
            // so expanding a node also selects it.
            treeViewItem.IsSelected = true;
        }

        #endregion
    }
}

/*
 * Code-behind for a WPF user control whose only added behaviour selects a Telerik tree view item
 * when that item raises a load-on-demand event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Navigation;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    ///     Interaction logic for AddSparesOrderLinesWizardStepView.xaml
    /// </summary>
    public partial class AddSparesOrderLinesWizardStepView : UserControl
    {
        public AddSparesOrderLinesWizardStepView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The event's original source, taken as a RadTreeViewItem, is marked selected, so a node
        /// that loads its children on demand also becomes the selected item.
        /// </summary>
        private void TreeViewSection_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            var item = eventArgs.OriginalSource as RadTreeViewItem;
            item.IsSelected = true;
        }
    }
}

/*
 * Code-behind for a WPF user control that builds its XAML-defined content and keeps the Backspace
 * key away from the berth type combo box.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls.TreeListView;

namespace EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner
{
    /// <summary>
    /// Interaction logic for MasterPlannerRunOptimiserView.xaml
    /// </summary>
    public partial class MasterPlannerRunOptimiserView : System.Windows.Controls.UserControl
    {
        public MasterPlannerRunOptimiserView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PreviewKeyDown tunnels before KeyDown, so marking Backspace handled here stops the combo
        /// box and its inner text box from ever acting on it; other keys pass through untouched.
        /// </summary>
        private void ComboBoxBerthType_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Back) e.Handled = true;
        }

    }
}

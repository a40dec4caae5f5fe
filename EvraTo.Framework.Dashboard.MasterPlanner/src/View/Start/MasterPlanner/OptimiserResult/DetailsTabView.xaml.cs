/*
 * WPF user control code-behind whose only logic is building its markup-defined layout when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner.OptimiserResult
{
    /// <summary>
    /// Interaction logic for DetailsTabView.xaml
    /// </summary>
    public partial class DetailsTabView : UserControl
    {
        public DetailsTabView()
        {
            // Loads the paired XAML markup; without this call the control shows nothing.
            this.InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control; its constructor does nothing but load the control's XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner.OptimiserResult
{
    /// <summary>
    /// Interaction logic for OptimiserResultStartItemView.xaml
    /// </summary>
    public partial class OptimiserResultStartItemView : UserControl
    {
        public OptimiserResultStartItemView()
        {
            // Any constructor code added later must follow this call.
            InitializeComponent();
        }
    }
}

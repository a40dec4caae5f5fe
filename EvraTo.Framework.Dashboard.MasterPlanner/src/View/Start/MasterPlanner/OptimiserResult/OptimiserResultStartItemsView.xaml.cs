/*
 * Code-behind for a WPF user control whose visual tree comes from its XAML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner.OptimiserResult
{
    /// <summary>
    /// Interaction logic for OptimiserResultStartItemsView.xaml
    /// </summary>
    public partial class OptimiserResultStartItemsView : UserControl
    {
        public OptimiserResultStartItemsView()
        {
            // Parses the XAML and connects named elements and event handlers declared there.
            InitializeComponent();
        }
    }
}

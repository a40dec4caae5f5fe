/*
 * Code-behind for a WPF user control that just loads its XAML-defined layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner.OptimiserResult
{
    /// <summary>
    /// Interaction logic for OptimiserResultStartView.xaml
    /// </summary>
    public partial class OptimiserResultStartView : UserControl
    {
        public OptimiserResultStartView()
        {
            // Loads the compiled markup into this instance.
            InitializeComponent();
        }
    }
}

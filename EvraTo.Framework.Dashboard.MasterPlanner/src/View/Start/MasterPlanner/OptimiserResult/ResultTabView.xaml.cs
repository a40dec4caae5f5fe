/*
 * Code-behind for a WPF user control; construction only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner.OptimiserResult
{
    /// <summary>
    /// Interaction logic for ResultTabView.xaml
    /// </summary>
    public partial class ResultTabView : UserControl
    {
        public ResultTabView()
        {
            // Must run before any code touches named elements.
            InitializeComponent();
        }
    }
}

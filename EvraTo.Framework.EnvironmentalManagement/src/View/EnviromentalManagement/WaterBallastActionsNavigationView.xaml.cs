/*
 * Code-behind for a WPF user control that carries no logic here; what it shows is declared
 * entirely in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement
{
    /// <summary>
    /// Interaction logic for WaterBallastActionsNavigationView.xaml
    /// </summary>
    public partial class WaterBallastActionsNavigationView : UserControl
    {
        public WaterBallastActionsNavigationView()
        {
            // Loads the markup-defined content; any later code touching named elements must run
            // after this line.
            InitializeComponent();

        }
    }
}

/*
 * WPF user control code-behind that adds nothing beyond loading the layout defined in its XAML.
 */
namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddDefectNavigationView.xaml
    /// </summary>
    public partial class AddDefectNavigationView : UserControl
    {
        public AddDefectNavigationView()
        {
            // Loads the XAML markup; named elements stay null until this call runs.
            this.InitializeComponent();
        }
    }
}

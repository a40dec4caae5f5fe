/*
 * Code-behind for a WPF user control whose layout comes from paired XAML.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    public partial class RENTEVIADetailsTabView : System.Windows.Controls.UserControl
    {
        public RENTEVIADetailsTabView()
        {
            // Loads the XAML markup; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}

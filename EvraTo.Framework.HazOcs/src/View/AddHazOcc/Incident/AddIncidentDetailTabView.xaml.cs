/*
 * WPF user control code-behind with no logic beyond building its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.AddHazOcc.Incident
{
    /// <summary>
    /// Interaction logic for AddIncidentDetailTabView.xaml
    /// </summary>
    public partial class AddIncidentDetailTabView : UserControl
    {
        public AddIncidentDetailTabView()
        {
            // Must run before any named XAML element is used.
            InitializeComponent();
        }

    }
}

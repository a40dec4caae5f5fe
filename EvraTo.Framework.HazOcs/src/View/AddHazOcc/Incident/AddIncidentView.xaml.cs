/*
 * Derives from UserControl rather than RadWindow; its constructor only loads the XAML-defined
 * layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.AddHazOcc.Incident
{
    /// <summary>
    /// Interaction logic for AddIncidentView.xaml
    /// </summary>
    public partial class AddIncidentView :UserControl
    {
        public AddIncidentView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control with no behaviour of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.EventDetails
{
    /// <summary>
    /// Interaction logic for IncidentOverviewView.xaml
    /// </summary>
    public partial class IncidentOverviewView : UserControl
    {
        public IncidentOverviewView()
        {
            // Loads the paired XAML markup that defines everything this control shows.
            InitializeComponent();
        }
    }
}

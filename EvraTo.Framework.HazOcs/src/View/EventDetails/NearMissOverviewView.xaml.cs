/*
 * Code-behind for a WPF user control whose content lives entirely in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.EventDetails
{
    /// <summary>
    /// Interaction logic for NearMissOverviewView.xaml
    /// </summary>
    public partial class NearMissOverviewView : UserControl
    {
        public NearMissOverviewView()
        {
            // Builds the elements declared in the matching XAML before the control is displayed.
            InitializeComponent();
        }
    }
}

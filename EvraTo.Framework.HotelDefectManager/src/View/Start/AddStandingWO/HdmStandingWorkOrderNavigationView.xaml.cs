/*
 * Code-behind for a WPF user control whose construction only loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddStandingWO
{
    /// <summary>
    /// Interaction logic for HdmStandingWorkOrderNavigationView.xaml
    /// </summary>
    public partial class HdmStandingWorkOrderNavigationView : UserControl
    {
        public HdmStandingWorkOrderNavigationView()
        {
            // Loads and connects the XAML markup for this control; without this call the control
            // would have no content.
            this.InitializeComponent();
        }
    }
}

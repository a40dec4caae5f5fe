/*
 * Code-behind for a WPF user control; all content and behavior come from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.VesselService
{
    /// <summary>
    /// Interaction logic for VesselServiceListingView.xaml
    /// </summary>
    public partial class VesselServiceListingView : UserControl
    {
        public VesselServiceListingView()
        {
            // Without this call the control renders empty.
            InitializeComponent();
        }
    }
}

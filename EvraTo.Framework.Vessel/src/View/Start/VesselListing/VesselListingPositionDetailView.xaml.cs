/*
 * Code-behind for a WPF user control; its content and bindings come entirely from the paired
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.VesselListing
{
    /// <summary>
    /// Interaction logic for VesselListingPositionDetailView.xaml
    /// </summary>
    public partial class VesselListingPositionDetailView : UserControl
    {
        public VesselListingPositionDetailView()
        {
            // Loads that markup when the control is created; nothing else runs here.
            InitializeComponent();
        }
    }
}

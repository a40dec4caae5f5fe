/*
 * Code-behind for a WPF user control that adds no behavior beyond loading its paired markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.VesselListing
{
    /// <summary>
    /// Interaction logic for VesselListingDetailView.xaml
    /// </summary>
    public partial class VesselListingDetailView : UserControl
    {
        public VesselListingDetailView()
        {
            // Builds the markup-defined content; without it the control stays empty.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control whose constructor only loads its paired markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.VesselListing
{
    /// <summary>
    /// Interaction logic for VesselListingSideView.xaml
    /// </summary>
    public partial class VesselListingSideView : UserControl
    {
        public VesselListingSideView()
        {
            // Creates the markup-defined elements for this control.
            InitializeComponent();
        }
    }
}

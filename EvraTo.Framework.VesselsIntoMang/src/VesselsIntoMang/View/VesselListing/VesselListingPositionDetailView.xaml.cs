using System.Windows.Controls;
using EvraTo.Framework.VesselsIntoMang.ViewModel;
using EvraTo.Framework.VesselsIntoMang.ViewModels;


namespace EvraTo.Framework.VesselsIntoMang.View.VesselListing
{
    /// <summary>
    /// Interaction logic for VesselListingPositionDetailView.xaml
    /// </summary>
    public partial class VesselListingPositionDetailView : UserControl
    {
        /// <summary>
        /// Vessel listing position detail view
        /// </summary>
        public VesselListingPositionDetailView()
        {
            // Only the XAML content is built here; the data context comes from whatever view hosts
            // this one.
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;
using EvraTo.Framework.VesselsIntoMang.ViewModel;
using EvraTo.Framework.VesselsIntoMang.ViewModels;
using System.Windows.Controls.Primitives;

namespace EvraTo.Framework.VesselsIntoMang.View.VesselListing
{
    /// <summary>
    /// Interaction logic for VesselListingDetailView.xaml
    /// </summary>
    public partial class VesselListingDetailView : UserControl
    {
        /// <summary>
        /// Vessel listing detail view
        /// </summary>
        public VesselListingDetailView()
        {
            // Only the XAML content is built here; the data context comes from whatever view hosts
            // this one.
            InitializeComponent();
           
        }
    }
}

using System.Windows.Controls;
using EvraTo.Framework.VesselsIntoMang.ViewModel;
using EvraTo.Framework.VesselsIntoMang.ViewModels;

namespace EvraTo.Framework.VesselsIntoMang.View.VesselListing
{
    /// <summary>
    /// Interaction logic for VesselListingSideView.xaml
    /// </summary>
    public partial class VesselListingSideView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the VesselListingSideView class.
        /// </summary>
        public VesselListingSideView()
        {
            // Only the XAML content is built here; the data context comes from whatever view hosts
            // this one.
            InitializeComponent();
        }
    }
}

using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for ValidateMarketPlaceCatalogView.xaml
    /// </summary>
    public partial class ValidateMarketPlaceCatalogView : UserControl
    {
        /// <summary>
        /// Initializes the new instance of the ValidateMarketPlaceCatalogView class
        /// </summary>
        public ValidateMarketPlaceCatalogView()
        {
            // View initialization
            InitializeComponent();
        }
    }
}

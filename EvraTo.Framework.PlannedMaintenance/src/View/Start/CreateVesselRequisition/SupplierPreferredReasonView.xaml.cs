using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for SupplierPreferredReasonView.xaml
    /// </summary>
    public partial class SupplierPreferredReasonView : UserControl
    {
        /// <summary>
        /// Initializes the new instance of the SupplierPreferredReasonView class
        /// </summary>
        public SupplierPreferredReasonView()
        {
            // View intialization
            InitializeComponent();
        }
    }
}

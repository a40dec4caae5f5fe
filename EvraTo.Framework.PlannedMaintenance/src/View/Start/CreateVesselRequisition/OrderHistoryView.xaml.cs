using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for OrderHistoryView.xaml
    /// </summary>
    public partial class OrderHistoryView : UserControl
    {
        /// <summary>
        /// Returns instance for OrderHistoryView
        /// </summary>
        public OrderHistoryView()
        {
            // InitializeComponent must run first, because the order grid and part detail text
            // blocks exist only after the XAML loads.
            this.InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control; everything it shows is defined in the paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for ConfirmOrderDeliveryLocationView.xaml
    /// </summary>
    public partial class ConfirmOrderDeliveryLocationView : UserControl
    {
        public ConfirmOrderDeliveryLocationView()
        {
            // Without this call the control renders empty.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control that only builds its visual tree from the XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.OrderConfirmation
{
    public partial class MarketPlaceOrderConfirmationView : UserControl
    {
        public MarketPlaceOrderConfirmationView()
        {
            // Creates the elements declared in the XAML.
            InitializeComponent();
        }
    }
}

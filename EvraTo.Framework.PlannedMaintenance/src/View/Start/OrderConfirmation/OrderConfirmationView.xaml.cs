/*
 * WPF user control code-behind whose constructor only builds the layout from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.OrderConfirmation
{
    public partial class OrderConfirmationView : UserControl
    {
        public OrderConfirmationView()
        {
            // Named elements become usable only after this returns.
            InitializeComponent();
        }
    }
}

/*
 * WPF user control whose constructor only loads its XAML, leaving its appearance and behavior to
 * the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.ConfirmShipment
{
    /// <summary>
    /// Interaction logic for ConfirmShipmentWizardView.xaml
    /// </summary>
    public partial class ConfirmShipmentWizardView : UserControl
    {

        public ConfirmShipmentWizardView()
        {
            // Generated from the XAML; named elements stay null until this call completes.
            InitializeComponent();
        }
    }
}

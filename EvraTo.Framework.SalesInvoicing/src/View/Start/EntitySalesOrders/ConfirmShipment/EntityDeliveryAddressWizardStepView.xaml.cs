/*
 * WPF user control with no code-behind logic; constructing it loads the layout defined in its XAML
 * file.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.ConfirmShipment
{
    /// <summary>
    /// Interaction logic for EntityDeliveryAddressWizardStepView.xaml
    /// </summary>
    public partial class EntityDeliveryAddressWizardStepView : UserControl
    {
        /// <summary>
        /// Public and parameterless, so the control can be created from XAML.
        /// </summary>
        public EntityDeliveryAddressWizardStepView()
        {
            // Loads the markup's elements and connects them to this instance.
            InitializeComponent();
        }
    }
}

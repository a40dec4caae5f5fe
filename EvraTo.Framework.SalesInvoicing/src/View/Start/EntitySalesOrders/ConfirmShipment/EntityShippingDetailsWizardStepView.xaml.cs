/*
 * WPF user control with no logic of its own; its constructor loads the layout defined in the XAML
 * file.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.ConfirmShipment
{
    /// <summary>
    /// Interaction logic for EntityShippingDetailsWizardStepView.xaml
    /// </summary>
    public partial class EntityShippingDetailsWizardStepView : UserControl
    {
        public EntityShippingDetailsWizardStepView()
        {
            // Generated method that parses the compiled markup and assigns the named element
            // fields.
            InitializeComponent();
        }
    }
}

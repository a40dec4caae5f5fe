/*
 * WPF user control whose code-behind just loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.ConfirmShipment
{
    /// <summary>
    /// Interaction logic for EntityNotesAttachmentWizardStepView.xaml
    /// </summary>
    public partial class EntityNotesAttachmentWizardStepView : UserControl
    {
        public EntityNotesAttachmentWizardStepView()
        {
            // Builds the control's content from the compiled XAML; code that touches named
            // elements belongs after this call.
            InitializeComponent();

        }
    }
}

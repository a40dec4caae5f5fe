/*
 * Code-behind for a WPF user control whose layout and bindings all live in its XAML; no extra
 * behavior here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselInvoiceManagement
{
    /// <summary>
    /// Interaction logic for VesselInvoiceManagementDetailsView.xaml
    /// </summary>
    public partial class VesselInvoiceManagementDetailsView : UserControl
    {
        public VesselInvoiceManagementDetailsView()
        {
            // Builds the control's elements from the XAML; anything touching named elements must
            // come after this call.
            this.InitializeComponent();
        }
    }
}

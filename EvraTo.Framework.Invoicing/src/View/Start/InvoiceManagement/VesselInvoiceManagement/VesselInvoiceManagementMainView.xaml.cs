/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined layout, with no
 * added logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselInvoiceManagement
{
    /// <summary>
    /// Interaction logic for VesselInvoiceManagementMainView.xaml
    /// </summary>
    public partial class VesselInvoiceManagementMainView : UserControl
    {
        public VesselInvoiceManagementMainView()
        {
            // Creates the elements declared in the XAML, so the control stays empty if this call
            // is removed.
            this.InitializeComponent();
        }
    }
}

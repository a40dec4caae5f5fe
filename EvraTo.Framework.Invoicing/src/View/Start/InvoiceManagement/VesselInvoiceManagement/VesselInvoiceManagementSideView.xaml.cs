/*
 * Code-behind for a WPF user control whose content comes wholly from XAML, loaded once in the
 * constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselInvoiceManagement
{
    /// <summary>
    /// Interaction logic for VesselInvoiceManagementSideView.xaml
    /// </summary>
    public partial class VesselInvoiceManagementSideView : UserControl
    {
        public VesselInvoiceManagementSideView()
        {
            // Parses the XAML and builds its elements; named fields stay null until this call has
            // run.
            this.InitializeComponent();
        }
    }
}

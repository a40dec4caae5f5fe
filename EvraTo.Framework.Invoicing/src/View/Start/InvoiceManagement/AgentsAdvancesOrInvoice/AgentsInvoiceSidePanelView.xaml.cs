/*
 * Code-behind for a WPF side-panel control; constructing it only loads its XAML markup, and it
 * keeps no state or handlers here.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.AgentsAdvancesOrInvoice
{
    /// <summary>
    /// Interaction logic for AgentsInvoiceSidePanelView.xaml
    /// </summary>
    public partial class AgentsInvoiceSidePanelView : UserControl
    {
        public AgentsInvoiceSidePanelView()
        {
            // Builds the elements declared in the markup.
            InitializeComponent();
        }
    }
}

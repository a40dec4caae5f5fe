/*
 * Code-behind for a WPF tab view that keeps no state or event handlers; constructing it just loads
 * the layout declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.AgentsAdvancesOrInvoice
{
    /// <summary>
    /// Interaction logic for AgentsInvoicesTabView.xaml
    /// </summary>
    public partial class AgentsInvoicesTabView : UserControl
    {
        public AgentsInvoicesTabView()
        {
            // Named elements exist only after this call.
            InitializeComponent();
        }
    }
}

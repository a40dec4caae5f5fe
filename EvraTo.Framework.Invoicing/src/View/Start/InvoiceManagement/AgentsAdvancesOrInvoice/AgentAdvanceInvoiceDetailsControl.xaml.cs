/*
 * Code-behind for a WPF user control that adds no logic; constructing it only loads the layout
 * declared in its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.AgentsAdvancesOrInvoice
{
    /// <summary>
    /// Interaction logic for AgentAdvanceInvoiceDetailsControl.xaml
    /// </summary>
    public partial class AgentAdvanceInvoiceDetailsControl : UserControl
    {
        public AgentAdvanceInvoiceDetailsControl()
        {
            // The XAML-generated method builds the element tree.
            InitializeComponent();
        }
    }
}

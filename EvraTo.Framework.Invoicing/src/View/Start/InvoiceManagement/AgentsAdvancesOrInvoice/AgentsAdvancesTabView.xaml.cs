/*
 * Code-behind for a WPF tab view whose constructor only loads its XAML markup. It sets no
 * DataContext, so its bindings depend on what the markup or the hosting element supplies.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.AgentsAdvancesOrInvoice;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.AgentsAdvancesOrInvoice
{
    /// <summary>
    /// Interaction logic for AgentsAdvancesTabView.xaml
    /// </summary>
    public partial class AgentsAdvancesTabView : UserControl
    {
        public AgentsAdvancesTabView()
        {
            // This must run before any named element from the markup is used, because those fields
            // are assigned here.
            InitializeComponent();
        }
    }
}

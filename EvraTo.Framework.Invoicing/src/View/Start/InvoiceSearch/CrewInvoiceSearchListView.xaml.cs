/*
 * Code-behind that only loads its XAML content; with no DataContext assigned here, bindings
 * resolve against whatever the container or markup supplies.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceSearch
{
    /// <summary>
    /// Interaction logic for CrewInvoiceSearchListView.xaml
    /// </summary>
    public partial class CrewInvoiceSearchListView : UserControl
    {
        public CrewInvoiceSearchListView()
        {
            InitializeComponent();
        }
    }
}

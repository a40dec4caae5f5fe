/*
 * WPF user control code-behind that adds no logic of its own; its content is declared in the
 * paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceSearch
{
    /// <summary>
    /// Interaction logic for InvoiceSearchListView.xaml
    /// </summary>
    public partial class InvoiceSearchListView : UserControl
    {
        public InvoiceSearchListView()
        {
            InitializeComponent();
        }
    }
}

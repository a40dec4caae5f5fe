/*
 * Code-behind for a WPF user control that only builds its markup-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.ProcessInvoice
{
    /// <summary>
    /// Interaction logic for ProcessEntityComparatorInvoiceView.xaml
    /// </summary>
    public partial class ProcessEntityComparatorInvoiceView : UserControl
    {
        public ProcessEntityComparatorInvoiceView()
        {
            // Builds the element tree from the XAML so the control has content to show.
            InitializeComponent();
        }
    }
}

/*
 * User control built purely from its XAML; the constructor only loads that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.Reports
{
    /// <summary>
    /// Interaction logic for InvoiceComparatorReportView.xaml
    /// </summary>
    public partial class InvoiceComparatorReportView : UserControl
    {
        public InvoiceComparatorReportView()
        {
            // Named child fields are assigned during this call.
            InitializeComponent();
        }
    }
}

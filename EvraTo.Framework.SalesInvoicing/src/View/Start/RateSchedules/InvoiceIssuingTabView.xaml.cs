/*
 * WPF user control built from its XAML markup; the constructor only loads that markup and adds
 * nothing else.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.RateSchedules
{
    /// <summary>
    /// Interaction logic for InvoiceIssuingTabView.xaml
    /// </summary>
    public partial class InvoiceIssuingTabView : UserControl
    {
        public InvoiceIssuingTabView()
        {
            InitializeComponent();
        }
    }
}

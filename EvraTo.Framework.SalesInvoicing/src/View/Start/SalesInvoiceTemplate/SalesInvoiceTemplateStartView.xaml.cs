/*
 * WPF user control defined in XAML; the constructor only loads that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.SalesInvoiceTemplate
{
    /// <summary>
    /// Interaction logic for SalesInvoiceTemplateStartView.xaml
    /// </summary>
    public partial class SalesInvoiceTemplateStartView : UserControl
    {
        public SalesInvoiceTemplateStartView()
        {
            // Skipping this leaves the control without its markup elements.
            this.InitializeComponent();
        }
    }
}

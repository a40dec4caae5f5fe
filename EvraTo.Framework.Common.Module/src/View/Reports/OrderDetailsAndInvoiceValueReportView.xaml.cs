/*
 * Code-behind for a WPF user control, adding no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    ///     Interaction logic for OrderDetailsAndInvoiceValueReportView.xaml
    /// </summary>
    public partial class OrderDetailsAndInvoiceValueReportView : UserControl
    {
        public OrderDetailsAndInvoiceValueReportView()
        {
            // This loads the XAML and creates the child elements, so it must run before any of
            // them are used.
            this.InitializeComponent();
        }
    }
}
